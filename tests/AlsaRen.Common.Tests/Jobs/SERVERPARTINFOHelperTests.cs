/*
 * Writes info rows for two service areas and filters by an id list that names only the first. It
 * then updates that row with a second save carrying its id. Finally it checks that a save for an
 * unknown id returns false.
 */
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SERVERPARTINFOHelperTests
    {
        private readonly Transaction _transaction;

        public SERVERPARTINFOHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void InfoIsWrittenAndListedByServerpartIdList()
        {
            var info = new SERVERPARTINFOModel { SERVERPART_ID = 9400001, TOILETCOUNT = 12, HASWIFI = 1, GREENSPACEAREA = 55.5 };
            // The second area, 9400002, is what the id filter has to leave out.
            var other = new SERVERPARTINFOModel { SERVERPART_ID = 9400002, TOILETCOUNT = 3 };
            Assert.True(SERVERPARTINFOHelper.SynchroSERVERPARTINFO(_transaction, info));
            Assert.True(SERVERPARTINFOHelper.SynchroSERVERPARTINFO(_transaction, other));

            var found = SERVERPARTINFOHelper.GetSERVERPARTINFOList(_transaction, new SearchModel<SERVERPARTINFOModel>
            {
                SearchParameter = new SERVERPARTINFOModel { SERVERPART_IDS = "9400001, 1;drop" }, PageIndex = 1, PageSize = 10
            });
            SERVERPARTINFOModel row = Assert.Single(found);
            Assert.Equal(info.SERVERPARTINFO_ID, row.SERVERPARTINFO_ID);
            Assert.Equal(55.5, row.GREENSPACEAREA);

            info.TOILETCOUNT = 20;
            Assert.True(SERVERPARTINFOHelper.SynchroSERVERPARTINFO(_transaction, info));
            Assert.Equal(20, SERVERPARTINFOHelper.GetSERVERPARTINFODetail(_transaction, info.SERVERPARTINFO_ID.Value).TOILETCOUNT);
            Assert.False(SERVERPARTINFOHelper.SynchroSERVERPARTINFO(_transaction, new SERVERPARTINFOModel { SERVERPARTINFO_ID = 999999991 }));
        }
    }
}
