/*
 * Holds two tests of ASSETSPROFITSHelper. The first saves a monthly profit row, finds it by id
 * lists and a month range, updates it, and checks that delete sets its state to 0. The second
 * inserts daily revenue rows with raw SQL and checks that the revenue flow totals them per month
 * and trade. STATISTICS_DATE takes yyyymm values such as 202604 here and yyyymmdd values in the
 * daily table.
 */
using System;
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class ASSETSPROFITSHelperTests
    {
        private readonly Transaction _transaction;

        public ASSETSPROFITSHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void ProfitRowIsSavedFoundByIdListsAndDateRangeUpdatedAndMarkedDeleted()
        {
            int asset = new Random().Next(9000000, 9900000);
            var row = new ASSETSPROFITSModel { PROPERTYASSETS_ID = asset, SERVERPART_ID = asset, STATISTICS_DATE = 202604, REVENUE_AMOUNT = 5000, LOSS_AMOUNT = 120.5, ASSETSPROFITS_STATE = 1 };
            Assert.True(ASSETSPROFITSHelper.SynchroASSETSPROFITS(_transaction, row));

            int total = 0;
            var search = new SearchModel<ASSETSPROFITSExtendModel>
            {
                SearchParameter = new ASSETSPROFITSExtendModel { PROPERTYASSETS_IDS = asset + ", x", SERVERPART_IDS = asset.ToString(), Start_DATE = 202604, End_DATE = 202604 },
                PageIndex = 1, PageSize = 10
            };
            var found = Assert.Single(ASSETSPROFITSHelper.GetASSETSPROFITSList(_transaction, ref total, search));
            Assert.Equal(120.5, found.LOSS_AMOUNT);
            // Start 202605 now lies after End 202604, so nothing matches.
            search.SearchParameter.Start_DATE = 202605;
            Assert.Empty(ASSETSPROFITSHelper.GetASSETSPROFITSList(_transaction, ref total, search));
            // ids that are no numbers give no rows rather than bad SQL
            search.SearchParameter = new ASSETSPROFITSExtendModel { PROPERTYASSETS_IDS = "x" };
            Assert.Empty(ASSETSPROFITSHelper.GetASSETSPROFITSList(_transaction, ref total, search));

            row.REVENUE_AMOUNT = 6000;
            Assert.True(ASSETSPROFITSHelper.SynchroASSETSPROFITS(_transaction, row));
            Assert.Equal(6000, ASSETSPROFITSHelper.GetASSETSPROFITSDetail(_transaction, row.ASSETSPROFITS_ID.Value).REVENUE_AMOUNT);
            // Synchro with an id that matches no row returns false.
            Assert.False(ASSETSPROFITSHelper.SynchroASSETSPROFITS(_transaction, new ASSETSPROFITSModel { ASSETSPROFITS_ID = -1 }));

            Assert.True(ASSETSPROFITSHelper.DeleteASSETSPROFITS(_transaction, row.ASSETSPROFITS_ID));
            // The delete keeps the row and sets its state to 0.
            Assert.Equal((short)0, ASSETSPROFITSHelper.GetASSETSPROFITSDetail(_transaction, row.ASSETSPROFITS_ID.Value).ASSETSPROFITS_STATE);
        }
        [Fact]
        public void RevenueFlowGivesOneRowPerMonthAndTradeCountingDaysWithRevenue()
        {
            int sp = new Random().Next(9000000, 9900000);
            // April 餐饮 has 100 and 50 on the 1st and 25 on the 30th, May has 超市 10 on the 2nd, and
            // June 餐饮 has 99 on the 1st.
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_DASHBOARD.T_REVENUEDAILY (REVENUEDAILY_ID, SERVERPART_ID, BUSINESS_TRADE, STATISTICS_DATE, REVENUE_AMOUNT) VALUES
                (@sp, @sp, '餐饮', 20260401, 100), (@sp + 1, @sp, '餐饮', 20260401, 50), (@sp + 2, @sp, '餐饮', 20260430, 25),
                (@sp + 3, @sp, '超市', 20260502, 10), (@sp + 4, @sp, '餐饮', 20260601, 99)", new Dictionary<string, object> { { "sp", sp } });

            // The "x" in the service part list is skipped, and the range 202604 to 202605 leaves
            // out the June row.
            var rows = ASSETSPROFITSHelper.GetReveueFlowList(_transaction, sp + ",x", 202604, 202605);
            var april = Assert.Single(rows, r => r.STATISTICS_DATE == 202604);
            Assert.Equal("餐饮", april.BUSINESS_TRADE);
            // Three April rows fall on two distinct days, so the day count is 2 while the amount
            // is 100 + 50 + 25 = 175.
            Assert.Equal(2, april.ASSETSPROFITS_DAY);
            Assert.Equal(175, april.REVENUE_AMOUNT);
            Assert.Equal("超市", Assert.Single(rows, r => r.STATISTICS_DATE == 202605).BUSINESS_TRADE);
            // One April 餐饮 row and one May 超市 row make 2.
            Assert.Equal(2, rows.Count);
        }
    }
}
