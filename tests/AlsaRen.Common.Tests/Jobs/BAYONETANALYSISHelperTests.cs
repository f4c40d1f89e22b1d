// BAYONETANALYSISHelper: toll-station holiday flow rankings saved, listed by service areas with
// a keyword, edited only when they exist.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BAYONETANALYSISHelperTests
    {
        private readonly Transaction _transaction;

        public BAYONETANALYSISHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void RankingsAreSavedListedAndEdited()
        {
            // Two gates in the area list with flows 100 and 50; a third row also named "north"
            // lies in area 9528003, outside the list.
            var north = new BAYONETANALYSISModel { SERVERPART_ID = 9528001, SERVERPART_NAME = "north gate", SERVERPART_FLOW = 100 };
            var south = new BAYONETANALYSISModel { SERVERPART_ID = 9528002, SERVERPART_NAME = "south gate", SERVERPART_FLOW = 50 };
            // Each insert fills the model's BAYONETANALYSIS_ID, which the checks below use.
            Assert.True(BAYONETANALYSISHelper.SynchroBAYONETANALYSIS(_transaction, north));
            Assert.True(BAYONETANALYSISHelper.SynchroBAYONETANALYSIS(_transaction, south));
            Assert.True(BAYONETANALYSISHelper.SynchroBAYONETANALYSIS(_transaction, new BAYONETANALYSISModel { SERVERPART_ID = 9528003, SERVERPART_NAME = "north other" }));

            int total = 0;
            // The non-numeric "x" in the id list is tolerated; the keyword drops south and the
            // area list drops "north other", leaving only north.
            var found = BAYONETANALYSISHelper.GetBAYONETANALYSISList(_transaction, ref total, new SearchModel<BAYONETANALYSISModel>
            {
                SearchParameter = new BAYONETANALYSISModel { SERVERPART_IDS = "9528001,9528002,x" },
                keyWord = new KeyWord { Key = "SERVERPART_NAME", Value = "north" }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(north.BAYONETANALYSIS_ID, Assert.Single(found).BAYONETANALYSIS_ID);

            // south already holds the id filled on insert, so saving it again updates the flow.
            south.SERVERPART_FLOW = 60;
            Assert.True(BAYONETANALYSISHelper.SynchroBAYONETANALYSIS(_transaction, south));
            Assert.Equal(60, BAYONETANALYSISHelper.GetBAYONETANALYSISDetail(_transaction, south.BAYONETANALYSIS_ID.Value).SERVERPART_FLOW);
            // An unknown negative id makes the save return false.
            Assert.False(BAYONETANALYSISHelper.SynchroBAYONETANALYSIS(_transaction, new BAYONETANALYSISModel { BAYONETANALYSIS_ID = -9528001 }));
        }
    }
}
