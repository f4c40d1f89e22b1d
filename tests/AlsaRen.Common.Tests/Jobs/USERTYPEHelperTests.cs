/*
 * Checks the user-type tree of province 9236: types are saved under a root, and a user of pattern
 * 2000 is added to one branch. The tree is then read with and without the filter that keeps only
 * branches holding users, both as a list and as keyed nodes. After a type is deleted, the test
 * checks the remaining branches and the merchant count.
 */
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class USERTYPEHelperTests
    {
        private readonly Transaction _transaction;

        public USERTYPEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// Saves a type, then looks it up by province and name, so names must be unique within
        /// province 9236 for Single to pass.
        /// </summary>
        private int Save(string name, int? parent)
        {
            Assert.True(USERTYPEHelper.SynchroUSERTYPE(_transaction, new USERTYPEModel { USERTYPE_NAME = name, USERTYPE_PID = parent, USERTYPE_PROVINCE = 9236, USERTYPE_PATTERN = 2000 }));
            int total = 0;
            return USERTYPEHelper.GetUSERTYPEList(_transaction, ref total, new SearchModel<USERTYPEModel>
            {
                SearchParameter = new USERTYPEModel { USERTYPE_PROVINCE = 9236, USERTYPE_NAME = name }, QueryType = 1, PageIndex = 1, PageSize = 10
            }).Single().USERTYPE_ID.Value;
        }

        [Fact]
        public void TypeTreeWithUsersKeepsOnlyBranchesThatHoldUsersAndCountsByPattern()
        {
            int root = Save("t236 root", null);
            int staffed = Save("t236 staffed", root);
            int empty = Save("t236 empty", root);
            // A null parent is stored as -1, and the status defaults to 1.
            Assert.Equal(-1, USERTYPEHelper.GetUSERTYPEDetail(_transaction, root).USERTYPE_PID);
            Assert.Equal((short)1, USERTYPEHelper.GetUSERTYPEDetail(_transaction, root).USERTYPE_STATUS);
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USER (USER_ID, USER_NAME, USERTYPE_ID, USER_PATTERN, USER_PROVINCE, USER_STATUS) VALUES (9236001, 'u236', @t, 2000, 9236, 1)",
                new System.Collections.Generic.Dictionary<string, object> { { "t", staffed } });

            // Reading with the last flag true keeps only branches that hold users: one root with
            // just the staffed child, whose UserList has u236.
            var node = Assert.Single(USERTYPEHelper.GetUserTypeList(_transaction, 2000, 9236, -1, true, true));
            Assert.Equal(root, node.node.USERTYPE_ID);
            var child = Assert.Single(node.children);
            Assert.Equal("u236", Assert.Single(child.node.UserList).USER_NAME);
            // With the last flag false, both children are returned, including the empty one.
            Assert.Equal(2, USERTYPEHelper.GetUserTypeList(_transaction, 2000, 9236, -1, true, false)[0].children.Count);
            Assert.Equal("1-" + staffed, Assert.Single(USERTYPEHelper.GetNestingUserTypeTree(_transaction, 2000, 9236, -1, true, true)[0].children).node.key);

            // After deletion the unfiltered tree has a single child.
            Assert.True(USERTYPEHelper.DeleteUSERTYPE(_transaction, empty));
            Assert.Single(USERTYPEHelper.GetUserTypeList(_transaction, 2000, 9236, -1, true, false)[0].children);
            // A merchant count of 3 is expected for the province after these steps.
            Assert.Equal(3, USERTYPEHelper.GetUserTypeCount(_transaction, 9236).MerchantCount);
            Assert.False(USERTYPEHelper.SynchroUSERTYPE(_transaction, new USERTYPEModel { USERTYPE_ID = 999999936 }));
        }
    }
}
