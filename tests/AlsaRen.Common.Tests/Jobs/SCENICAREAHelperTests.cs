// SCENICAREAHelper: scenic areas listed by the province, type, level and state lists, their
// detail with its pictures, and the soft delete.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SCENICAREAHelperTests
    {
        private readonly Transaction _transaction;

        public SCENICAREAHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void AreasAreListedByTheListFiltersAndShownWithPictures()
        {
            // lake195 is kept so that its generated id can carry the picture and the delete.
            var lake = new SCENICAREAModel { SCENICAREA_NAME = "lake195", PROVINCE_CODE = 9195, SCENICAREA_TYPE = 1, SCENICAREA_LEVEL = "5A", SCENICAREA_STATE = 1, TICKET_PRICE = 80 };
            Assert.True(SCENICAREAHelper.SynchroSCENICAREA(_transaction, lake));
            Assert.True(SCENICAREAHelper.SynchroSCENICAREA(_transaction, new SCENICAREAModel { SCENICAREA_NAME = "hill195", PROVINCE_CODE = 9195, SCENICAREA_TYPE = 2, SCENICAREA_LEVEL = "4A", SCENICAREA_STATE = 1 }));
            // old195 matches every filter except the state list.
            Assert.True(SCENICAREAHelper.SynchroSCENICAREA(_transaction, new SCENICAREAModel { SCENICAREA_NAME = "old195", PROVINCE_CODE = 9195, SCENICAREA_TYPE = 1, SCENICAREA_LEVEL = "5A", SCENICAREA_STATE = 0 }));

            int total = 0;
            // Each filter is a comma list. The non-numeric 'x' among the province codes and the
            // stray quote after 4A don't stop the query, and hill195 at level 4A still matches.
            // Sorting by name puts hill195 before lake195.
            var found = SCENICAREAHelper.GetSCENICAREAList(_transaction, ref total, new SearchModel<SCENICAREAModel>
            {
                SearchParameter = new SCENICAREAModel { PROVINCE_CODES = "9195, x", SCENICAREA_TYPES = "1,2", SCENICAREA_LEVELS = "5A,4A'", SCENICAREA_STATES = "1" },
                PageIndex = 1, PageSize = 10, SortStr = "SCENICAREA_NAME"
            });
            Assert.Equal(new[] { "hill195", "lake195" }, found.Select(a => a.SCENICAREA_NAME).ToArray());

            // The picture is tied to the area by its id and the table name T_SCENICAREA, and it
            // comes back in the detail's ImageList.
            PictureHelper.SaveDataToOracle(_transaction, lake.SCENICAREA_ID.Value, "T_SCENICAREA", new PictureModel { ImageName = "gate", ImageUrl = "http://127.0.0.1/gate.jpg" });
            SCENICAREAModel detail = SCENICAREAHelper.GetSCENICAREADetail(_transaction, lake.SCENICAREA_ID.Value);
            Assert.Equal(80, detail.TICKET_PRICE);
            Assert.Equal("gate", Assert.Single(detail.ImageList).ImageName);

            // Delete is soft: the detail still loads, with SCENICAREA_STATE 0.
            Assert.True(SCENICAREAHelper.DeleteSCENICAREA(_transaction, lake.SCENICAREA_ID));
            Assert.Equal((short)0, SCENICAREAHelper.GetSCENICAREADetail(_transaction, lake.SCENICAREA_ID.Value).SCENICAREA_STATE);
            // An unknown negative id makes the save return false.
            Assert.False(SCENICAREAHelper.SynchroSCENICAREA(_transaction, new SCENICAREAModel { SCENICAREA_ID = -9195001 }));
        }
    }
}
