/*
 * Tests SITUATIONANALYSISHelper on the shared transaction. Three analyses are saved and two are
 * listed back by a serverpart id list. One is then updated through the same save call and read
 * back by id.
 */
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SITUATIONANALYSISHelperTests
    {
        private readonly Transaction _transaction;

        public SITUATIONANALYSISHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void AnalysisIsListedByServerpartIdListAndUpdated()
        {
            // Only the first two ids are searched for, so "other" (9700003) must stay out of the
            // list.
            var first = new SITUATIONANALYSISModel { SERVERPART_ID = 9700001, SERVERPART_NAME = "north", MONTHLY_REVENUE = 1234.56m, HOLIDAY_RANK = 2 };
            var second = new SITUATIONANALYSISModel { SERVERPART_ID = 9700002, SERVERPART_NAME = "south", MONTHLY_REVENUE = 1 };
            var other = new SITUATIONANALYSISModel { SERVERPART_ID = 9700003, SERVERPART_NAME = "west" };
            foreach (var analysis in new[] { first, second, other })
                Assert.True(SITUATIONANALYSISHelper.SynchroSITUATIONANALYSIS(_transaction, analysis));

            int total = 0;
            // The model itself serves as the search parameter. The space after the comma in
            // SERVERPART_IDS is expected to be tolerated.
            var found = SITUATIONANALYSISHelper.GetSITUATIONANALYSISList(_transaction, ref total, new SearchModel<SITUATIONANALYSISModel>
            {
                SearchParameter = new SITUATIONANALYSISModel { SERVERPART_IDS = "9700001, 9700002" }, PageIndex = 1, PageSize = 10, SortStr = "SERVERPART_ID"
            });
            // Sorted by SERVERPART_ID, north comes before south.
            Assert.Equal(new[] { "north", "south" }, found.Select(a => a.SERVERPART_NAME));
            // The decimal revenue comes back exact.
            Assert.Equal(1234.56m, found[0].MONTHLY_REVENUE);

            // HOLIDAY_RANK moves from 2 to 5. Because first carries the id set on insert, the next
            // save updates that row instead of adding one.
            first.HOLIDAY_RANK = 5;
            Assert.True(SITUATIONANALYSISHelper.SynchroSITUATIONANALYSIS(_transaction, first));
            Assert.Equal((short)5, SITUATIONANALYSISHelper.GetSITUATIONANALYSISDetail(_transaction, first.SITUATIONANALYSIS_ID.Value).HOLIDAY_RANK);
        }
    }
}
