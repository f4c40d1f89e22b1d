/*
 * Checks PERIODMONTHPROFITHelper against the shared database transaction. Monthly profit rows are
 * saved, filtered by project, area, month range and name keyword, then edited. They are also
 * grouped into a region, area and project tree. Random project and area ids keep each run's rows
 * apart from older data. The tree test inserts its own two service areas first, so the grouping
 * has names and a shared region to work with.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class PERIODMONTHPROFITHelperTests
    {
        private readonly Transaction _transaction;

        public PERIODMONTHPROFITHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void MonthlyProfitIsSavedFilteredByMonthAndEdited()
        {
            int project = new Random().Next(9000000, 9900000);
            var may = new PERIODMONTHPROFITModel { BUSINESSPROJECT_ID = project, SERVERPART_ID = 143, SERVERPART_NAME = "area 143", STATISTICS_MONTH = "2026/05/01", PROJECT_STARTDATE = "2025/01/15", REVENUE_AMOUNT = 1000, PROFIT_AMOUNT = 250.5 };
            Assert.True(PERIODMONTHPROFITHelper.SynchroPERIODMONTHPROFIT(_transaction, may));
            // A March row for the same project, without a name, gives the month-start filter and
            // the keyword below a row they must leave out.
            Assert.True(PERIODMONTHPROFITHelper.SynchroPERIODMONTHPROFIT(_transaction, new PERIODMONTHPROFITModel { BUSINESSPROJECT_ID = project, SERVERPART_ID = 143, STATISTICS_MONTH = "2026/03/01" }));

            int total = 0;
            var found = PERIODMONTHPROFITHelper.GetPERIODMONTHPROFITList(_transaction, ref total, new SearchModel<PERIODMONTHPROFITModel>
            {
                SearchParameter = new PERIODMONTHPROFITModel { BUSINESSPROJECT_IDS = project.ToString(), SERVERPART_IDS = "143,x", STATISTICS_MONTH_Start = "2026/04/01" },
                keyWord = new KeyWord { Key = "SERVERPART_NAME", Value = "area" }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(1, total);
            PERIODMONTHPROFITModel row = Assert.Single(found);
            Assert.Equal(may.PERIODMONTHPROFIT_ID, row.PERIODMONTHPROFIT_ID);
            Assert.Equal(250.5, row.PROFIT_AMOUNT);
            // Reads the raw column to show that the slash date of the May row is stored as the
            // number 202605, that is 2026 × 100 + 5.
            Assert.Equal(202605, Convert.ToInt32(_transaction.ExecuteScalar("SELECT STATISTICS_MONTH FROM PLATFORM_DASHBOARD.T_PERIODMONTHPROFIT WHERE PERIODMONTHPROFIT_ID = " + may.PERIODMONTHPROFIT_ID)));

            may.PROFIT_AMOUNT = -20;
            // Setting PROJECT_STARTDATE to null on an update must clear the stored value; the
            // detail read then returns it as null or empty.
            may.PROJECT_STARTDATE = null;
            Assert.True(PERIODMONTHPROFITHelper.SynchroPERIODMONTHPROFIT(_transaction, may));
            PERIODMONTHPROFITModel detail = PERIODMONTHPROFITHelper.GetPERIODMONTHPROFITDetail(_transaction, may.PERIODMONTHPROFIT_ID.Value);
            Assert.Equal(-20, detail.PROFIT_AMOUNT);
            Assert.True(string.IsNullOrEmpty(detail.PROJECT_STARTDATE));
            // An id that matches no row makes the save return false.
            Assert.False(PERIODMONTHPROFITHelper.SynchroPERIODMONTHPROFIT(_transaction, new PERIODMONTHPROFITModel { PERIODMONTHPROFIT_ID = -1 }));
        }

        [Fact]
        public void MonthlyTreeGroupsRegionAreaProjectForAreasWithThisMonthsRows()
        {
            int sp = new Random().Next(9000000, 9900000);
            // Both areas share region id sp and region name r143. The second area gets only an
            // April row below, so it has nothing in May.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME, SERVERPART_CODE, SPREGIONTYPE_ID, SPREGIONTYPE_NAME) VALUES (@sp, 'a143', 'X', @sp, 'r143'), (@sp + 1, 'b143', 'X', @sp, 'r143')", new System.Collections.Generic.Dictionary<string, object> { { "sp", sp } });
            Assert.True(PERIODMONTHPROFITHelper.SynchroPERIODMONTHPROFIT(_transaction, new PERIODMONTHPROFITModel { BUSINESSPROJECT_ID = sp, SERVERPART_ID = sp, STATISTICS_MONTH = "2026/05/01", REVENUE_AMOUNT = 1000, PROFIT_AMOUNT = 250.5 }));
            Assert.True(PERIODMONTHPROFITHelper.SynchroPERIODMONTHPROFIT(_transaction, new PERIODMONTHPROFITModel { BUSINESSPROJECT_ID = sp + 1, SERVERPART_ID = sp + 1, STATISTICS_MONTH = "2026/04/01", PROFIT_AMOUNT = 9 }));

            // Asks for month 202605 over both areas. Only area sp has a May row, so the tree holds
            // one region, one area and one project. The region's PROFIT_AMOUNT equals that single
            // row's 250.5.
            var region = Assert.Single(PERIODMONTHPROFITHelper.GetPeriodMonthlyList(_transaction, "202605", sp + "," + (sp + 1), null, null, null, null, null, false));
            Assert.Equal("r143", region.node.SPREGIONTYPE_NAME);
            Assert.Equal(250.5m, region.node.PROFIT_AMOUNT);
            var area = Assert.Single(region.children);
            Assert.Equal("a143", area.node.SERVERPART_NAME);
            Assert.Equal(sp, Assert.Single(area.children).node.BUSINESSPROJECT_ID);
        }
    }
}
