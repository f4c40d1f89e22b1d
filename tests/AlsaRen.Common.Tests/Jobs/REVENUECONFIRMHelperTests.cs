// REVENUECONFIRMHelper: a project's revenue confirmations saved, listed by project and period end, archived on delete.
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class REVENUECONFIRMHelperTests
    {
        /// <summary>
        /// Project id on every confirmation and in the BUSINESSPROJECT_IDS filter.
        /// </summary>
        private const int Project = 9172001;
        private readonly Transaction _transaction;

        public REVENUECONFIRMHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// Saves one confirmation for the project, starting 2023/05/01 with the given end and
        /// revenue, and asserts that the save succeeds.
        /// </summary>
        private REVENUECONFIRMModel Add(string end, double revenue)
        {
            var confirm = new REVENUECONFIRMModel { BUSINESSPROJECT_ID = Project, BUSINESSPROJECT_NAME = "shown only", BUSINESS_STARTDATE = "2023/05/01 00:00:00", BUSINESS_ENDDATE = end, ACTUAL_REVENUE = revenue, REVENUE_VALID = 1 };
            Assert.True(REVENUECONFIRMHelper.SynchroREVENUECONFIRM(_transaction, confirm));
            return confirm;
        }

        [Fact]
        public void ConfirmationsAreListedByPeriodEndAndArchivedOnDelete()
        {
            // One period ends 31 May at 23:00, the other at midnight on 1 June.
            var may = Add("2023/05/31 23:00:00", 1200.5);
            Add("2023/06/01 00:00:00", 99);

            int total = 0;
            // The end range is 2023/05/31 to 2023/05/31 10:00, yet the 23:00 record is expected.
            // So the upper bound covers the whole of that day, and 1 June is still left out.
            var found = REVENUECONFIRMHelper.GetREVENUECONFIRMList(_transaction, ref total, new SearchModel<REVENUECONFIRMModel>
            {
                SearchParameter = new REVENUECONFIRMModel { BUSINESSPROJECT_IDS = Project.ToString(), BUSINESS_ENDDATE_Start = "2023/05/31", BUSINESS_ENDDATE_End = "2023/05/31 10:00" }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(1200.5, Assert.Single(found).ACTUAL_REVENUE);

            // Delete is hard: the detail then has a null id, one copy is archived in
            // CONTRACT_HISTORY, and a second delete returns false.
            Assert.True(REVENUECONFIRMHelper.DeleteREVENUECONFIRM(_transaction, may.REVENUECONFIRM_ID));
            Assert.Null(REVENUECONFIRMHelper.GetREVENUECONFIRMDetail(_transaction, may.REVENUECONFIRM_ID.Value).REVENUECONFIRM_ID);
            Assert.Equal(1m, _transaction.ExecuteScalar("SELECT COUNT(1) FROM CONTRACT_HISTORY.T_REVENUECONFIRM WHERE REVENUECONFIRM_ID = " + may.REVENUECONFIRM_ID));
            Assert.False(REVENUECONFIRMHelper.DeleteREVENUECONFIRM(_transaction, may.REVENUECONFIRM_ID));
            // An id that matches no row makes the save return false.
            Assert.False(REVENUECONFIRMHelper.SynchroREVENUECONFIRM(_transaction, new REVENUECONFIRMModel { REVENUECONFIRM_ID = -9172001 }));
        }
    }
}
