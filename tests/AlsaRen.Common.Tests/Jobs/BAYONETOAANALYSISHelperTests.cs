// BAYONETOAANALYSISHelper: toll-station key-vehicle flow analyses saved, listed by service areas with
// a keyword, edited only when they exist.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BAYONETOAANALYSISHelperTests
    {
        private readonly Transaction _transaction;

        public BAYONETOAANALYSISHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void AnalysesAreSavedListedAndEdited()
        {
            // Two gates in the area list with counts 100 and 50; a third row also named "north"
            // lies in area 9529003, outside the list.
            var north = new BAYONETOAANALYSISModel { SERVERPART_ID = 9529001, SERVERPART_NAME = "north gate", VEHICLE_COUNT = 100 };
            var south = new BAYONETOAANALYSISModel { SERVERPART_ID = 9529002, SERVERPART_NAME = "south gate", VEHICLE_COUNT = 50 };
            // Each insert fills the model's BAYONETOAANALYSIS_ID, which the checks below use.
            Assert.True(BAYONETOAANALYSISHelper.SynchroBAYONETOAANALYSIS(_transaction, north));
            Assert.True(BAYONETOAANALYSISHelper.SynchroBAYONETOAANALYSIS(_transaction, south));
            Assert.True(BAYONETOAANALYSISHelper.SynchroBAYONETOAANALYSIS(_transaction, new BAYONETOAANALYSISModel { SERVERPART_ID = 9529003, SERVERPART_NAME = "north other" }));

            int total = 0;
            // The non-numeric "x" in the id list is tolerated; the keyword drops south and the
            // area list drops "north other", leaving only north.
            var found = BAYONETOAANALYSISHelper.GetBAYONETOAANALYSISList(_transaction, ref total, new SearchModel<BAYONETOAANALYSISModel>
            {
                SearchParameter = new BAYONETOAANALYSISModel { SERVERPART_IDS = "9529001,9529002,x" },
                keyWord = new KeyWord { Key = "SERVERPART_NAME", Value = "north" }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(north.BAYONETOAANALYSIS_ID, Assert.Single(found).BAYONETOAANALYSIS_ID);

            // south already holds its id from the insert, so this save updates the count to 60.
            south.VEHICLE_COUNT = 60;
            Assert.True(BAYONETOAANALYSISHelper.SynchroBAYONETOAANALYSIS(_transaction, south));
            Assert.Equal(60, BAYONETOAANALYSISHelper.GetBAYONETOAANALYSISDetail(_transaction, south.BAYONETOAANALYSIS_ID.Value).VEHICLE_COUNT);
            // An id with no row makes the save return false.
            Assert.False(BAYONETOAANALYSISHelper.SynchroBAYONETOAANALYSIS(_transaction, new BAYONETOAANALYSISModel { BAYONETOAANALYSIS_ID = -9529001 }));
        }
    }
}
