/*
 * Tests OWNERSERVERPARTHelper. A server part is saved, then found by host id and a type-id list.
 * Deleting it must also remove the OWNERSERVERPARTSHOP rows that share both its AUTOTYPE_ID and
 * its SERVERPART_HOSTID. A shop under the same host but with another type id must survive. Deleted
 * rows show up as detail models whose id is null.
 */
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class OWNERSERVERPARTHelperTests
    {
        private readonly Transaction _transaction;

        public OWNERSERVERPARTHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void DeletingAPartRemovesTheShopsOfItsTypeAndHost()
        {
            var part = new OWNERSERVERPARTModel { AUTOTYPE_ID = 9000137, SERVERPART_HOSTID = 9000137, SERVERPART_NAME = "north", ShopList = new System.Collections.Generic.List<OWNERSERVERPARTSHOPModel>() };
            Assert.True(OWNERSERVERPARTHelper.SynchroOWNERSERVERPART(_transaction, part));
            var shop = new OWNERSERVERPARTSHOPModel { AUTOTYPE_ID = 9000137, SERVERPART_HOSTID = 9000137, SHOPNAME = "tea" };
            // Same host but a different type id: this is the control row that the delete must
            // leave alone.
            var other = new OWNERSERVERPARTSHOPModel { AUTOTYPE_ID = 9000138, SERVERPART_HOSTID = 9000137, SHOPNAME = "tea" };
            Assert.True(OWNERSERVERPARTSHOPHelper.SynchroOWNERSERVERPARTSHOP(_transaction, shop));
            Assert.True(OWNERSERVERPARTSHOPHelper.SynchroOWNERSERVERPARTSHOP(_transaction, other));

            // AUTOTYPE_IDS holds a non-numeric entry x beside the real id, and the search is still
            // expected to return the one part.
            var found = OWNERSERVERPARTHelper.GetOWNERSERVERPARTList(_transaction, new SearchModel<OWNERSERVERPARTModel>
            {
                SearchParameter = new OWNERSERVERPARTModel { SERVERPART_HOSTID = 9000137, AUTOTYPE_IDS = "9000137, x" }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal("north", Assert.Single(found).SERVERPART_NAME);

            Assert.True(OWNERSERVERPARTHelper.DeleteOWNERSERVERPART(_transaction, part.OWNERSERVERPART_ID));
            // Detail for a removed id returns a model with a null id rather than a null model, so
            // this delete removes the row itself.
            Assert.Null(OWNERSERVERPARTHelper.GetOWNERSERVERPARTDetail(_transaction, part.OWNERSERVERPART_ID.Value).OWNERSERVERPART_ID);
            Assert.Null(OWNERSERVERPARTSHOPHelper.GetOWNERSERVERPARTSHOPDetail(_transaction, shop.OWNERSERVERPARTSHOP_ID.Value).OWNERSERVERPARTSHOP_ID);
            Assert.Equal(other.OWNERSERVERPARTSHOP_ID, OWNERSERVERPARTSHOPHelper.GetOWNERSERVERPARTSHOPDetail(_transaction, other.OWNERSERVERPARTSHOP_ID.Value).OWNERSERVERPARTSHOP_ID);
            // A second delete of the same id reports false because no row is left.
            Assert.False(OWNERSERVERPARTHelper.DeleteOWNERSERVERPART(_transaction, part.OWNERSERVERPART_ID));
        }
    }
}
