/*
 * Tests a round trip through OWNERSERVERPARTSHOPHelper. Two shops are saved, then a search using
 * comma-separated id lists picks the one in province 340000. A second save of the same model
 * updates its name, delete removes the row, and saving that stale model afterwards reports false.
 */
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class OWNERSERVERPARTSHOPHelperTests
    {
        private readonly Transaction _transaction;

        public OWNERSERVERPARTSHOPHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void ShopsAreFoundByIdListsUpdatedAndDeleted()
        {
            var shop = new OWNERSERVERPARTSHOPModel { AUTOTYPE_ID = 9000139, PROVINCE_CODE = 340000, SERVERPART_ID = 9000139, SERVERPARTSHOP_ID = 1, SHOPNAME = "tea" };
            Assert.True(OWNERSERVERPARTSHOPHelper.SynchroOWNERSERVERPARTSHOP(_transaction, shop));
            Assert.True(OWNERSERVERPARTSHOPHelper.SynchroOWNERSERVERPARTSHOP(_transaction, new OWNERSERVERPARTSHOPModel { AUTOTYPE_ID = 9000139, PROVINCE_CODE = 510000, SERVERPART_ID = 9000139, SERVERPARTSHOP_ID = 2 }));

            // Both shops match every list except PROVINCE_CODES. The stray x entry is expected not
            // to break that filter, so only the first shop is returned.
            var found = OWNERSERVERPARTSHOPHelper.GetOWNERSERVERPARTSHOPList(_transaction, new SearchModel<OWNERSERVERPARTSHOPModel>
            {
                SearchParameter = new OWNERSERVERPARTSHOPModel { AUTOTYPE_IDS = "9000139", PROVINCE_CODES = "340000, x", SERVERPART_IDS = "9000139", SERVERPARTSHOP_IDS = "1,2" }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(new int?[] { shop.OWNERSERVERPARTSHOP_ID }, found.Select(s => s.OWNERSERVERPARTSHOP_ID));

            shop.SHOPNAME = "coffee";
            // Saving a model that already carries its OWNERSERVERPARTSHOP_ID updates that row
            // instead of adding one.
            Assert.True(OWNERSERVERPARTSHOPHelper.SynchroOWNERSERVERPARTSHOP(_transaction, shop));
            Assert.Equal("coffee", OWNERSERVERPARTSHOPHelper.GetOWNERSERVERPARTSHOPDetail(_transaction, shop.OWNERSERVERPARTSHOP_ID.Value).SHOPNAME);
            Assert.True(OWNERSERVERPARTSHOPHelper.DeleteOWNERSERVERPARTSHOP(_transaction, shop.OWNERSERVERPARTSHOP_ID));
            // The row is removed outright, so the detail comes back with a null id.
            Assert.Null(OWNERSERVERPARTSHOPHelper.GetOWNERSERVERPARTSHOPDetail(_transaction, shop.OWNERSERVERPARTSHOP_ID.Value).OWNERSERVERPARTSHOP_ID);
            // Once the row is gone, saving the model with its old id reports false instead of
            // inserting it again.
            Assert.False(OWNERSERVERPARTSHOPHelper.SynchroOWNERSERVERPARTSHOP(_transaction, shop));
        }
    }
}
