// PROJECTSPLITMONTHHelper: a project's monthly split saved as yyyyMM, listed by month range and project, soft-deleted.
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class PROJECTSPLITMONTHHelperTests
    {
        private const int Project = 9152001;
        private readonly Transaction _transaction;

        public PROJECTSPLITMONTHHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void MonthsAreListedByRangeAndProjectThenSoftDeleted()
        {
            // The month is given as a mid-month date; the header says it is stored as yyyyMM, so
            // the day is dropped.
            var may = new PROJECTSPLITMONTHModel { BUSINESSPROJECT_ID = Project, STATISTICS_MONTH = "2023/05/15", STARTDATE = "2023/05/01", ENDDATE = "2023/05/31", REVENUE_AMOUNT = 1000.5, PROJECTSPLITMONTH_STATE = 1 };
            Assert.True(PROJECTSPLITMONTHHelper.SynchroPROJECTSPLITMONTH(_transaction, may));
            // The June 1 row lies on the range end and the April 30 row just before its start.
            Assert.True(PROJECTSPLITMONTHHelper.SynchroPROJECTSPLITMONTH(_transaction, new PROJECTSPLITMONTHModel { BUSINESSPROJECT_ID = Project, STATISTICS_MONTH = "2023/06/01", PROJECTSPLITMONTH_STATE = 1 }));
            Assert.True(PROJECTSPLITMONTHHelper.SynchroPROJECTSPLITMONTH(_transaction, new PROJECTSPLITMONTHModel { BUSINESSPROJECT_ID = Project, STATISTICS_MONTH = "2023/04/30", PROJECTSPLITMONTH_STATE = 1 }));

            int total = 0;
            // The range is compared by month, so May and June match and April does not, giving 2.
            var found = PROJECTSPLITMONTHHelper.GetPROJECTSPLITMONTHList(_transaction, ref total, new SearchModel<PROJECTSPLITMONTHModel>
            {
                SearchParameter = new PROJECTSPLITMONTHModel { BUSINESSPROJECT_IDS = Project.ToString(), STATISTICS_MONTH_Start = "2023/05/01", STATISTICS_MONTH_End = "2023/06/01" }, SortStr = "STATISTICS_MONTH", PageIndex = 1, PageSize = 10
            });
            Assert.Equal(2, total);
            // Sorting by STATISTICS_MONTH makes May the first row, and that row carries the
            // revenue.
            Assert.Equal(1000.5, found[0].REVENUE_AMOUNT);

            // The delete is soft: the row stays readable with state 0.
            Assert.True(PROJECTSPLITMONTHHelper.DeletePROJECTSPLITMONTH(_transaction, may.PROJECTSPLITMONTH_ID));
            Assert.Equal((short)0, PROJECTSPLITMONTHHelper.GetPROJECTSPLITMONTHDetail(_transaction, may.PROJECTSPLITMONTH_ID.Value).PROJECTSPLITMONTH_STATE);
            // An unknown negative id makes the save return false.
            Assert.False(PROJECTSPLITMONTHHelper.SynchroPROJECTSPLITMONTH(_transaction, new PROJECTSPLITMONTHModel { PROJECTSPLITMONTH_ID = -9152001 }));
        }

        [Fact]
        public void StoredRecognitionUpdatesItsMonthRowAndSumsUp()
        {
            // One id serves as the service area, the project and the royalty, so the summary's
            // joins meet on a single value.
            var p = new Dictionary<string, object> { { "id", 9152002 } };
            // These rows give GetSummaryList the names it joins in; the "p152" check below depends
            // on the project row.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME, SERVERPART_CODE, SPREGIONTYPE_ID) VALUES (@id, 'sp152', 'X', @id)", p);
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_BUSINESSPROJECT (BUSINESSPROJECT_ID, BUSINESSPROJECT_NAME, PROJECT_STARTDATE, PROJECT_ENDDATE) VALUES (@id, 'p152', SYSDATE, SYSDATE)", p);
            var node = new RevenueRecognitionModel { STATISTICS_MONTH = "2023/07", SERVERPART_ID = 9152002, SERVERPART_NAME = "sp152", BUSINESSPROJECT_ID = 9152002, ShopRoyaltyId = 9152002, IndexDesc = "2023/07/01-2023/07/31", CurMonthRevenue = 500 };
            // The tree is one service-area node with a single child that carries the project month
            // to store.
            var tree = new List<NestingModel<RevenueRecognitionModel>> { new NestingModel<RevenueRecognitionModel> { node = new RevenueRecognitionModel { SERVERPART_NAME = "sp152", STATISTICS_MONTH = "2023/07" }, children = new List<NestingModel<RevenueRecognitionModel>> { new NestingModel<RevenueRecognitionModel> { node = node } } } };
            // Storing twice with revenue 500 and then 700 must update the one month row; the
            // single summary row and the amount of 700 prove that no second row was added.
            Assert.True(PROJECTSPLITMONTHHelper.StorageMonthProjectAccount(_transaction, null, tree));
            node.CurMonthRevenue = 700;
            Assert.True(PROJECTSPLITMONTHHelper.StorageMonthProjectAccount(_transaction, null, tree));

            // The month range is passed as yyyyMM strings and covers July.
            ProjectMonthSummaryModel row = Assert.Single(PROJECTSPLITMONTHHelper.GetSummaryList(_transaction, null, "9152002", null, null, "202301", "202312"));
            Assert.Equal("p152", row.BUSINESSPROJECT_NAME);
            Assert.Equal(700.0, PROJECTSPLITMONTHHelper.GetPROJECTSPLITMONTHDetail(_transaction, row.PROJECTSPLITMONTH_ID.Value).REVENUE_AMOUNT);
            // With "1" as the first argument and only an end month, the same project yields no
            // rows.
            Assert.Empty(PROJECTSPLITMONTHHelper.GetSummaryList(_transaction, "1", "9152002", null, null, null, "202307"));
            // After the node's month changes, storing returns false.
            node.STATISTICS_MONTH = "2024/05";
            Assert.False(PROJECTSPLITMONTHHelper.StorageMonthProjectAccount(_transaction, null, tree));
        }
    }
}
