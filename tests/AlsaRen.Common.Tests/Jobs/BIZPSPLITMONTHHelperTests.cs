using System;
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BIZPSPLITMONTHHelperTests
    {
        private readonly Transaction _transaction;

        public BIZPSPLITMONTHHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void MonthSplitIsSavedFoundByMonthShowsItsOpenApprovalAndIsMarkedDeleted()
        {
            int royalty = new Random().Next(9000000, 9900000);
            var split = new BIZPSPLITMONTHModel
            {
                SHOPROYALTY_ID = royalty, BUSINESSPROJECT_ID = royalty, STATISTICS_MONTH = "2026-04-01", STARTDATE = "2026-04-01", ENDDATE = "2026-04-30",
                REVENUE_AMOUNT = 1234.5, BIZPSPLITMONTH_STATE = 1
            };
            Assert.True(BIZPSPLITMONTHHelper.SynchroBIZPSPLITMONTH(_transaction, split));
            int id = split.BIZPSPLITMONTH_ID.Value;

            var search = new SearchModel<BIZPSPLITMONTHModel>
            {
                SearchParameter = new BIZPSPLITMONTHModel { SHOPROYALTY_IDS = royalty + ",x", STATISTICS_MONTH_Start = "2026-04-01", STATISTICS_MONTH_End = "2026-04-30" },
                PageIndex = 1, PageSize = 10
            };
            var found = Assert.Single(BIZPSPLITMONTHHelper.GetBIZPSPLITMONTHList(_transaction, search));
            Assert.Equal("2026/04", found.STATISTICS_MONTH);
            Assert.Equal(1234.5, found.REVENUE_AMOUNT);
            search.SearchParameter.STATISTICS_MONTH_Start = "2026-05-01";
            Assert.Empty(BIZPSPLITMONTHHelper.GetBIZPSPLITMONTHList(_transaction, search));

            Assert.Equal(0, BIZPSPLITMONTHHelper.GetBIZPSPLITMONTHDetail(_transaction, id).Approvalstate);
            // a correction under approval (operation type 12) marks the month as being approved
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL (BUSINESSAPPROVAL_ID, BUSINESSPROCESS_ID, OPERATION_TYPE, BUSINESSAPPROVAL_STATE)
                VALUES (@id, @id, 12, 1000)", new Dictionary<string, object> { { "id", id } });
            Assert.Equal(1, BIZPSPLITMONTHHelper.GetBIZPSPLITMONTHDetail(_transaction, id).Approvalstate);

            Assert.True(BIZPSPLITMONTHHelper.DeleteBIZPSPLITMONTH(_transaction, id));
            Assert.Equal((short)0, BIZPSPLITMONTHHelper.GetBIZPSPLITMONTHDetail(_transaction, id).BIZPSPLITMONTH_STATE);
            Assert.False(BIZPSPLITMONTHHelper.SynchroBIZPSPLITMONTH(_transaction, new BIZPSPLITMONTHModel { BIZPSPLITMONTH_ID = -1 }));
        }
    }
}
