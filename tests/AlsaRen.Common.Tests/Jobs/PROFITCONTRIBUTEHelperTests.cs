// PROFITCONTRIBUTEHelper: monthly profit-contribution scores saved, listed by month range, nested by parent.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class PROFITCONTRIBUTEHelperTests
    {
        /// <summary>
        /// A service area id no other test uses, which keeps the month-range count exact.
        /// </summary>
        private const int Serverpart = 9151001;
        private readonly Transaction _transaction;

        public PROFITCONTRIBUTEHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// Saves one score under the given parent and returns the same model; the callers then read
        /// PROFITCONTRIBUTE_ID from it, so the save must write the new id back into the model.
        /// </summary>
        private PROFITCONTRIBUTEModel Add(int parent, string month, string shop)
        {
            var score = new PROFITCONTRIBUTEModel { PROFITCONTRIBUTE_PID = parent, SERVERPART_ID = Serverpart, SERVERPARTSHOP_ID = shop, STATISTICS_DATE = month, EVALUATE_SCORE = 88.5, PROFITCONTRIBUTE_STATE = 1 };
            Assert.True(PROFITCONTRIBUTEHelper.SynchroPROFITCONTRIBUTE(_transaction, score));
            return score;
        }

        [Fact]
        public void ScoresAreListedByMonthAndNestUnderTheirParent()
        {
            // Two May rows, the area at the top (parent -1) and its shop beneath it, plus a June
            // top-level row that the range must leave out.
            var area = Add(-1, "2023/05/01", "");
            var shop = Add(area.PROFITCONTRIBUTE_ID.Value, "2023/05/01", "s151");
            Add(-1, "2023/06/01", "");

            int total = 0;
            // The end date falls mid-May but the rows carry the first of the month, so both May
            // rows match and the June row does not, giving a total of 2.
            var found = PROFITCONTRIBUTEHelper.GetPROFITCONTRIBUTEList(_transaction, ref total, new SearchModel<PROFITCONTRIBUTEModel>
            {
                SearchParameter = new PROFITCONTRIBUTEModel { SERVERPART_IDS = Serverpart.ToString(), STATISTICS_DATE_Start = "2023/05/01", STATISTICS_DATE_End = "2023/05/20" }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(2, total);
            Assert.All(found, f => Assert.Equal(88.5, f.EVALUATE_SCORE));

            // Asking for the tree rooted at the area gives one root, and its only child is the
            // shop row saved under it.
            var tree = PROFITCONTRIBUTEHelper.GetNestingPROFITCONTRIBUTEList(_transaction, area.PROFITCONTRIBUTE_ID.ToString(), null);
            Assert.Equal(shop.PROFITCONTRIBUTE_ID, Assert.Single(Assert.Single(tree).children).node.PROFITCONTRIBUTE_ID);

            // The delete only sets the state to 0, so the detail lookup still finds the row.
            Assert.True(PROFITCONTRIBUTEHelper.DeletePROFITCONTRIBUTE(_transaction, shop.PROFITCONTRIBUTE_ID));
            Assert.Equal((short)0, PROFITCONTRIBUTEHelper.GetPROFITCONTRIBUTEDetail(_transaction, shop.PROFITCONTRIBUTE_ID.Value).PROFITCONTRIBUTE_STATE);
            Assert.False(PROFITCONTRIBUTEHelper.SynchroPROFITCONTRIBUTE(_transaction, new PROFITCONTRIBUTEModel { PROFITCONTRIBUTE_ID = -9151001 }));
        }

        [Fact]
        public void SyncAddsAProjectParentOnceAndThenUpdatesTheScore()
        {
            // The same score row is synced twice, first with 80 and then with 90; the second pass
            // must update the rows from the first pass and add nothing.
            foreach (var score in new[] { 80.0, 90.0 })
                PROFITCONTRIBUTEHelper.SyncPROFITCONTRIBUTEList(_transaction, new System.Collections.Generic.List<PROFITCONTRIBUTEModel> { new PROFITCONTRIBUTEModel {
                    SERVERPART_ID = 9151002, SERVERPARTSHOP_ID = "5,6", BUSINESSPROJECT_ID = 9151003, EVALUATE_TYPE = 1, STATISTICS_DATE = "2023/05/01", EVALUATE_SCORE = score, PROFITCONTRIBUTE_STATE = 1 } });
            // This overload has no ref total and returns the list itself.
            var rows = PROFITCONTRIBUTEHelper.GetPROFITCONTRIBUTEList(_transaction, new SearchModel<PROFITCONTRIBUTEModel> {
                SearchParameter = new PROFITCONTRIBUTEModel { SERVERPART_IDS = "9151002", STATISTICS_DATE_Start = "2023/05/01", STATISTICS_DATE_End = "2023/05/01" }, PageIndex = 1, PageSize = 10 });
            Assert.Equal(2, rows.Count);
            // The sync created a parent of EVALUATE_TYPE 0 at the top (PID -1) and hung the type-1
            // row beneath it, one of each even after two passes.
            var parent = Assert.Single(rows, r => r.EVALUATE_TYPE == 0);
            var child = Assert.Single(rows, r => r.EVALUATE_TYPE == 1);
            Assert.Equal(-1, parent.PROFITCONTRIBUTE_PID);
            Assert.Equal(parent.PROFITCONTRIBUTE_ID, child.PROFITCONTRIBUTE_PID);
            Assert.Equal(90.0, child.EVALUATE_SCORE);
            // The comma-separated shop list is stored as given.
            Assert.Equal("5,6", child.SERVERPARTSHOP_ID);
        }

        [Fact]
        public void ShopSabfiWeighsTheMonthsCategoryScores()
        {
            // The service area row gives GetShopSABFIList an area to build the tree from.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SPREGIONTYPE_ID, STATISTIC_TYPE) VALUES (9151501, 'S1515', 91515, 1000)", null);
            // Three category rows with EVALUATE_TYPE 1, 2 and 3 hold the scores 90, 80 and 70 for
            // one project and month.
            PROFITCONTRIBUTEHelper.SyncPROFITCONTRIBUTEList(_transaction, new[] { 90, 80, 70 }.Select((score, i) => new PROFITCONTRIBUTEModel {
                SERVERPART_ID = 9151501, BUSINESSPROJECT_ID = 9151502, EVALUATE_TYPE = (short)(i + 1), SABFI_SCORE = score, CALCULATE_SELFSHOP = 2, STATISTICS_DATE = "2023/05/01", PROFITCONTRIBUTE_STATE = 1 }).ToList());
            // The month is passed as yyyyMM; the shop node sits two levels below the single root.
            var shop = Assert.Single(Assert.Single(Assert.Single(PROFITCONTRIBUTEHelper.GetShopSABFIList(_transaction, "9151501", "202305", false)).children).children);
            // The expected 73.5 is not the plain mean of 80, so this pins the helper's weighting
            // of the three categories; six decimal places of precision absorb floating-point
            // rounding.
            Assert.Equal(73.5, shop.node.SABFI_SCORE.Value, 6);
            // The shop node has seven children, although only three category rows were saved.
            Assert.Equal(7, shop.children.Count);
        }
    }
}
