// PERIODWARNINGHelper: period warnings saved with yyyyMMdd dates and listed by project and end-day range; summaries of profit and guarantees;
// a finished royalty period's revenue and profit fixed into a low-profit warning, grouped by area for the list.
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class PERIODWARNINGHelperTests
    {
        /// <summary>
        /// Every row the first test writes carries this project id, so the project filter isolates
        /// them from other data.
        /// </summary>
        private const int Project = 9144001;
        private readonly Transaction _transaction;

        public PERIODWARNINGHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void WarningsAreListedByProjectAndEndDay()
        {
            var may = new PERIODWARNINGModel { BUSINESSPROJECT_ID = Project, WARNING_TYPE = 1, ENDDATE = "2023/05/31 18:00:00", REVENUE_AMOUNT = 1000, PERIOD_PROGRESS = 50 };
            Assert.True(PERIODWARNINGHelper.SynchroPERIODWARNING(_transaction, may));
            // This type-2 warning ends one day after ENDDATE_End, so the end-day range below must
            // drop it. The May row still falls inside the range despite its 18:00 time, so the
            // range compares whole days.
            Assert.True(PERIODWARNINGHelper.SynchroPERIODWARNING(_transaction, new PERIODWARNINGModel { BUSINESSPROJECT_ID = Project, WARNING_TYPE = 2, ENDDATE = "2023/06/01" }));

            int total = 0;
            var found = PERIODWARNINGHelper.GetPERIODWARNINGList(_transaction, ref total, new SearchModel<PERIODWARNINGModel>
            {
                SearchParameter = new PERIODWARNINGModel { BUSINESSPROJECT_IDS = Project.ToString(), WARNING_TYPES = "1,2", ENDDATE_Start = "2023/05/01", ENDDATE_End = "2023/05/31" }, PageIndex = 1, PageSize = 10
            });
            var row = Assert.Single(found);
            Assert.Equal(1000, row.REVENUE_AMOUNT);
            Assert.Equal(may.PERIODWARNING_ID, row.PERIODWARNING_ID);

            // Saving again with the id filled in updates the same row, and the detail read returns
            // the new revenue.
            may.REVENUE_AMOUNT = 1200;
            Assert.True(PERIODWARNINGHelper.SynchroPERIODWARNING(_transaction, may));
            Assert.Equal(1200, PERIODWARNINGHelper.GetPERIODWARNINGDetail(_transaction, may.PERIODWARNING_ID.Value).REVENUE_AMOUNT);
            // No row has this id, so the save returns false.
            Assert.False(PERIODWARNINGHelper.SynchroPERIODWARNING(_transaction, new PERIODWARNINGModel { PERIODWARNING_ID = -9144001 }));
        }

        [Fact]
        public void SummaryTakesRentForRentedProjectsAndRatiosOfProfitToRevenue()
        {
            // Worked numbers: profit 10 + 30 = 40. The row rates are 10 and 30 percent, and 20 is
            // both 40 / 200 and their mean. The guarantee ratio average is (10 + 20) / 2 = 15. Of
            // the fees, only the first row's RENTFEE 5 plus the second row's GUARANTEE_PRICE 3
            // fits the expected 80000, as 8 × 10000.
            var summary = PERIODWARNINGHelper.CalcSummaryData(new List<PERIODWARNINGModel>
            {
                new PERIODWARNINGModel { PROFIT_AMOUNT = 10, REVENUE_AMOUNT = 100, BUSINESS_TYPE = 2000, RENTFEE = 5, GUARANTEE_PRICE = 99, GUARANTEERATIO = 10 },
                new PERIODWARNINGModel { PROFIT_AMOUNT = 30, REVENUE_AMOUNT = 100, BUSINESS_TYPE = 1000, RENTFEE = 99, GUARANTEE_PRICE = 3, GUARANTEERATIO = 20 },
            });
            Assert.Equal(40m, summary.ProfitAmount.summaryData);
            Assert.Equal(20m, summary.ProfitRate.summaryData);
            Assert.Equal(30m, summary.ProfitRate.maxData);
            Assert.Equal(10m, summary.ProfitRate.minData);
            Assert.Equal(80000m, summary.GuaranteePrice.summaryData);
            Assert.Equal(15m, summary.GuaranteeRatio.avgData);
        }
            [Fact]
        public void FinishedPeriodWithLowProfitIsWarnedOnce()
        {
            // Builds the chain the analysis reads: service area, shop, valid project, and a
            // royalty period that ends before the project does with guarantee ratio 10. It ends
            // with one split-month revenue row of 10000 tied to that project and period.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME, PROVINCE_CODE, SPREGIONTYPE_ID) VALUES (9144101, 'area 144', 3544, 9144)");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SERVERPART_CODE, SHOPCODE, BUSINESS_STATE) VALUES (9144101, 9144101, '349144', '01', 1000)");
            _transaction.ExecuteNonQuery(@"INSERT INTO CONTRACT_STORAGE.T_BUSINESSPROJECT (BUSINESSPROJECT_ID, SERVERPARTSHOP_ID, PROJECT_VALID, PROJECT_STARTDATE, PROJECT_ENDDATE, BUSINESS_TYPE)
                VALUES (9144101, '9144101', 1, TO_DATE('2024/01/01','YYYY/MM/DD'), TO_DATE('2025/12/31','YYYY/MM/DD'), 1000)");
            _transaction.ExecuteNonQuery(@"INSERT INTO CONTRACT_STORAGE.T_SHOPROYALTY (SHOPROYALTY_ID, BUSINESSPROJECT_ID, STARTDATE, ENDDATE, GUARANTEERATIO, MINTURNOVER, NATUREDAY)
                VALUES (9144101, 9144101, TO_DATE('2024/01/01','YYYY/MM/DD'), TO_DATE('2024/12/31','YYYY/MM/DD'), 10, 12, 366)");
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_DASHBOARD.T_BIZPSPLITMONTH (BIZPSPLITMONTH_ID, STATISTICS_MONTH, BUSINESSPROJECT_ID, SHOPROYALTY_ID, STARTDATE, ENDDATE, REVENUE_AMOUNT, BIZPSPLITMONTH_STATE, ACCOUNT_TYPE)
                VALUES (9144101, 202401, 9144101, 9144101, 20240101, 20240131, 10000, 1, 1000)");

            // The analysis runs twice on the same project. The single list row below shows that
            // the second run does not add a duplicate warning.
            PERIODWARNINGHelper.SolidPeriodAnalysis(_transaction, null, "9144101");
            PERIODWARNINGHelper.SolidPeriodAnalysis(_transaction, null, "9144101");
            int total = 0;
            var warning = Assert.Single(PERIODWARNINGHelper.GetPERIODWARNINGList(_transaction, ref total, new SearchModel<PERIODWARNINGModel>
            { SearchParameter = new PERIODWARNINGModel { BUSINESSPROJECT_IDS = "9144101" }, PageIndex = 1, PageSize = 10 }));
            // The period booked only 10000 of revenue; the warning is expected to be type 2 with
            // that revenue and a profit below 200000.
            Assert.Equal((short?)2, warning.WARNING_TYPE);
            Assert.Equal(10000, warning.REVENUE_AMOUNT);
            Assert.True(warning.PROFIT_AMOUNT < 200000);

            // Groups the one warning into region, area and project. The region node carries the
            // same 10000 revenue, and the project leaf is 9144101.
            var region = Assert.Single(PERIODWARNINGHelper.GetPeriodWarningList(_transaction, new List<PERIODWARNINGModel> { warning }, "9144101", true));
            Assert.Equal(10000m, region.node.REVENUE_AMOUNT);
            Assert.Equal(9144101, Assert.Single(Assert.Single(region.children).children).node.BUSINESSPROJECT_ID);
        }
    }
}
