// APPROVALROUTEHelper: routes saved once per operation type and state, listed with their staff
// names, matched to a user by whole staff id, and disabled on delete.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class APPROVALROUTEHelperTests
    {
        private readonly Transaction _transaction;

        public APPROVALROUTEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void RoutesAreUniquePerStateListedAndMatchedToUsers()
        {
            // All three users have pattern 1000. Staff id 9523099 in the first route has no user
            // row.
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USER (USER_ID, USER_NAME, USER_PATTERN) VALUES (9523001, 'ann', 1000), (9523015, 'bob', 1000), (9523005, 'cy', 1000)");
            string msg = "";
            var first = new APPROVALROUTEModel { OPERATION_TYPE = 9523, APPROVALROUTE_STATE = 1, APPROVALSTAFF_ID = "9523001,9523099" };
            var second = new APPROVALROUTEModel { OPERATION_TYPE = 9523, APPROVALROUTE_STATE = 2, APPROVALSTAFF_ID = "9523015" };
            Assert.True(APPROVALROUTEHelper.SynchroAPPROVALROUTE(_transaction, first, ref msg));
            Assert.True(APPROVALROUTEHelper.SynchroAPPROVALROUTE(_transaction, second, ref msg));
            // A new route with the same operation type and state as first is refused, and msg
            // explains why.
            Assert.False(APPROVALROUTEHelper.SynchroAPPROVALROUTE(_transaction, new APPROVALROUTEModel { OPERATION_TYPE = 9523, APPROVALROUTE_STATE = 1 }, ref msg));
            Assert.Equal("当前业务类型下面存在相同的业务状态", msg);
            // Saving first again with its own id succeeds, so the duplicate check does not count
            // the route's own row.
            Assert.True(APPROVALROUTEHelper.SynchroAPPROVALROUTE(_transaction, first, ref msg));

            int total = 0;
            // The "x" in the type list does not break the query. State "1" keeps only first.
            var list = APPROVALROUTEHelper.GetAPPROVALROUTEList(_transaction, ref total, new SearchModel<APPROVALROUTEModel>
            {
                SearchParameter = new APPROVALROUTEModel { OPERATION_TYPES = "9523,x", APPROVALROUTE_STATES = "1" }, PageIndex = 1, PageSize = 10
            });
            // Each staff id with a user row gives that user's name followed by a comma. 9523099
            // has no user, so only "ann," remains.
            Assert.Equal("ann,", Assert.Single(list).APPROVALSTAFF_NAME);

            int? pattern = null;
            // bob's id is in second, and pattern is set to his USER_PATTERN of 1000.
            Assert.Equal(second.APPROVALROUTE_ID, Assert.Single(APPROVALROUTEHelper.GetUserApprovalRoute(_transaction, 9523015, "9523", ref pattern)).APPROVALROUTE_ID);
            Assert.Equal(1000, pattern);
            // No route lists cy's id 9523005, so he gets no route.
            Assert.Empty(APPROVALROUTEHelper.GetUserApprovalRoute(_transaction, 9523005, "9523", ref pattern));

            Assert.True(APPROVALROUTEHelper.DeleteAPPROVALROUTE(_transaction, second.APPROVALROUTE_ID));
            // After the delete, bob's route no longer matches him.
            Assert.Empty(APPROVALROUTEHelper.GetUserApprovalRoute(_transaction, 9523015, "9523", ref pattern));
        }
    }
}
