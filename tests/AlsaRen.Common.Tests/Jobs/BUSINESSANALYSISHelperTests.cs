/*
 * Checks BUSINESSANALYSISHelper's dashboard report as well as its save and list calls. The report
 * test seeds one service area with two shop analyses, a bayonet flow row and a period-warning row,
 * all keyed off one random id. It then reads the report unfiltered, filtered by trade type, and
 * filtered by a revenue band. The second test saves two analyses, lists them by area, end-date
 * range and shop-name keyword, then clears the end date with an update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BUSINESSANALYSISHelperTests
    {
        private readonly Transaction _transaction;

        public BUSINESSANALYSISHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void ReportTypesShopsAddsFlowAndFiltersByDailyRevenue()
        {
            // One random id serves as area, row, project and warning id, so the report's joins can
            // only reach the rows seeded here.
            int sp = new Random().Next(9000000, 9900000);
            var p = new Dictionary<string, object> { { "sp", sp } };
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME, SERVERPART_CODE) VALUES (@sp, 'sp', 'X')", p);
            // a contracted shop (type 3) and a self-run shop of trade 222 (type 1)
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_DASHBOARD.T_BUSINESSANALYSIS (BUSINESSANALYSIS_ID, SERVERPART_ID, HOLIDAY_TYPE, SHOPSHORTNAME, REVENUE_AMOUNT, STATISTICS_DAYS, PROJECT_ENDDATE, BUSINESSPROJECT_ID, RECORD_DATE)
                VALUES (@sp, @sp, 0, 'A', 3000, 30, 19871231, @sp, SYSDATE)", p);
            // B has neither project id nor end date, only parent trade 222, while A has a project
            // and end date 19871231.
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_DASHBOARD.T_BUSINESSANALYSIS (BUSINESSANALYSIS_ID, SERVERPART_ID, HOLIDAY_TYPE, SHOPSHORTNAME, REVENUE_AMOUNT, STATISTICS_DAYS, BUSINESS_PTRADE, RECORD_DATE)
                VALUES (@sp + 1, @sp, 0, 'B', 600, 30, 222, SYSDATE)", p);
            // The bayonet row stores a section flow of 100.
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_DASHBOARD.T_BAYONETANALYSIS (BAYONETANALYSIS_ID, SERVERPART_ID, SECTIONFLOW_NUM, SECTIONFLOW_DAYS, SERVERPART_TOTALFLOW, SERVERPART_FLOW, STATISTICS_DAYS, MINVEHICLE_COUNT) VALUES (@sp, @sp, 100, 30, 900, 30, 30, 10)", p);
            // The warning shares A's project id and end date, which is how its profit of 88
            // reaches A.
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_DASHBOARD.T_PERIODWARNING (PERIODWARNING_ID, SERVERPART_ID, BUSINESSPROJECT_ID, PROFIT_AMOUNT, ENDDATE) VALUES (@sp, @sp, @sp, 88, 19871231)", p);

            var all = BUSINESSANALYSISHelper.GetBusinessAnalysisReport(_transaction, sp.ToString(), null, null, null, null, null, null, null, null, null, 0);
            // Both shops come back unfiltered, in the order A then B.
            Assert.Equal(new[] { "A", "B" }, all.Select(m => m.SHOPSHORTNAME));
            // A, which has a project, is type 3, and B, which has only a trade, is type 1.
            Assert.Equal(new int?[] { 3, 1 }, all.Select(m => m.BUSINESS_TRADETYPE));
            // SECTIONFLOW_NUM is the stored flow of 100 times A's 30 statistics days, giving 3000.
            Assert.Equal(3000, all[0].SECTIONFLOW_NUM);
            // The average keeps the stored 100.
            Assert.Equal(100, all[0].SECTIONFLOW_AVGNUM);
            Assert.Equal(88, all[0].PROFIT_AMOUNT);

            // Trade types "1,2" keep only B, whose type is 1.
            Assert.Equal("B", Assert.Single(BUSINESSANALYSISHelper.GetBusinessAnalysisReport(_transaction, sp.ToString(), null, null, "1,2", null, null, null, null, null, null, 0)).SHOPSHORTNAME);
            // 30-day revenue: A 3000, B 600
            var band = BUSINESSANALYSISHelper.GetBusinessAnalysisReport(_transaction, sp.ToString(), null, null, null, null, null, null, null, "REVENUE_AMOUNT", "1000|5000", 0);
            // The pipe-separated band 1000|5000 on REVENUE_AMOUNT keeps A's 3000 and drops B's
            // 600.
            Assert.Equal("A", Assert.Single(band).SHOPSHORTNAME);
        }

        [Fact]
        public void AnalysisRowsAreSavedWithDatesAndListedByAreaAndDateRange()
        {
            int sp = new Random().Next(9000000, 9900000);
            // early's end date carries a time of 08:00 on the first day of the searched range.
            var early = new BUSINESSANALYSISModel { SERVERPART_ID = sp, SHOPSHORTNAME = "e068", PROJECT_ENDDATE = "2024/01/31 08:00:00" };
            Assert.True(BUSINESSANALYSISHelper.SynchroBUSINESSANALYSIS(_transaction, early));
            // The later row ends 2024/03/01, which is after the searched range.
            Assert.True(BUSINESSANALYSISHelper.SynchroBUSINESSANALYSIS(_transaction, new BUSINESSANALYSISModel { SERVERPART_ID = sp, SHOPSHORTNAME = "l068", PROJECT_ENDDATE = "2024/03/01" }));

            int total = 0;
            // "x" in the area list is skipped. The keyword "068" matches both names, so only the
            // date range separates the two rows.
            var found = BUSINESSANALYSISHelper.GetBUSINESSANALYSISList(_transaction, ref total, new SearchModel<BUSINESSANALYSISModel>
            {
                SearchParameter = new BUSINESSANALYSISModel { SERVERPART_IDS = sp + ",x", PROJECT_ENDDATE_Start = "2024/01/31", PROJECT_ENDDATE_End = "2024/02/29" },
                keyWord = new KeyWord { Key = "SHOPSHORTNAME", Value = "068" }, PageIndex = 1, PageSize = 10
            });
            // The total counts the filtered rows, not the page size.
            Assert.Equal(1, total);
            Assert.Equal(early.BUSINESSANALYSIS_ID, Assert.Single(found).BUSINESSANALYSIS_ID);

            // Saving with a null end date clears the stored date, and the new name is written in
            // the same update.
            early.PROJECT_ENDDATE = null;
            early.SHOPSHORTNAME = "u068";
            Assert.True(BUSINESSANALYSISHelper.SynchroBUSINESSANALYSIS(_transaction, early));
            var detail = BUSINESSANALYSISHelper.GetBUSINESSANALYSISDetail(_transaction, early.BUSINESSANALYSIS_ID.Value);
            Assert.Equal("u068", detail.SHOPSHORTNAME);
            Assert.True(string.IsNullOrEmpty(detail.PROJECT_ENDDATE));
            // Saving with an id that matches no row returns false.
            Assert.False(BUSINESSANALYSISHelper.SynchroBUSINESSANALYSIS(_transaction, new BUSINESSANALYSISModel { BUSINESSANALYSIS_ID = -9068001 }));
        }
    }
}
