/*
 * Checks how the user-role helper keeps one role's user list: single links are saved, then the
 * whole list is replaced from a detail list. Users in the new list that are already linked keep
 * their existing link row, missing users are dropped, and new users are added. The test also
 * covers a zero role id, deleting a link, and saving under an unknown link id.
 */
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class USERSYSTEMROLEHelperTests
    {
        private readonly Transaction _transaction;

        public USERSYSTEMROLEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// Lists the links of role 9235001 in USER_ID order.
        /// </summary>
        private List<USERSYSTEMROLEModel> RoleUsers()
        {
            int total = 0;
            return USERSYSTEMROLEHelper.GetUSERSYSTEMROLEList(_transaction, ref total, new SearchModel<USERSYSTEMROLEModel>
            {
                SearchParameter = new USERSYSTEMROLEModel { SYSTEMROLE_IDS = "9235001" }, PageIndex = 1, PageSize = 10, SortStr = "USER_ID"
            });
        }

        [Fact]
        public void RoleUserListIsReplacedByAddingNewUsersAndDroppingMissingOnes()
        {
            foreach (int user in new[] { 9235101, 9235102 })
                Assert.True(USERSYSTEMROLEHelper.SynchroUSERSYSTEMROLE(_transaction, new USERSYSTEMROLEModel { USER_ID = user, SYSTEMROLE_ID = 9235001, SYSTEMROLE_TYPE = 1 }));
            // Keeps the link id of user 9235102 so it can be compared after the list is replaced.
            int kept = RoleUsers().Single(r => r.USER_ID == 9235102).USERSYSTEMROLE_ID.Value;

            Assert.True(USERSYSTEMROLEHelper.SynchroDetailList(_transaction, new SynchroDetailListModel
            {
                SYSTEMROLE_ID = 9235001,
                DetailList = new List<USERSYSTEMROLEModel> { new USERSYSTEMROLEModel { USER_ID = 9235102 }, new USERSYSTEMROLEModel { USER_ID = 9235103 } }
            }));
            var after = RoleUsers();
            // User 9235101 is dropped and 9235103 added, giving exactly the two users of the new
            // list.
            Assert.Equal(new int?[] { 9235102, 9235103 }, after.Select(r => r.USER_ID));
            // The surviving user keeps its original link id, so existing links are kept, not
            // recreated.
            Assert.Equal(kept, after[0].USERSYSTEMROLE_ID);

            // A zero role id is refused.
            Assert.False(USERSYSTEMROLEHelper.SynchroDetailList(_transaction, new SynchroDetailListModel { SYSTEMROLE_ID = 0 }));
            Assert.True(USERSYSTEMROLEHelper.DeleteUSERSYSTEMROLE(_transaction, kept));
            // After deletion the detail comes back as a model whose id is null, not as null.
            Assert.Null(USERSYSTEMROLEHelper.GetUSERSYSTEMROLEDetail(_transaction, kept).USERSYSTEMROLE_ID);
            Assert.False(USERSYSTEMROLEHelper.SynchroUSERSYSTEMROLE(_transaction, new USERSYSTEMROLEModel { USERSYSTEMROLE_ID = 999999935 }));
        }
    }
}
