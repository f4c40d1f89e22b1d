// PROPERTYSHOPHelper: an asset's shop link saved (a closed shop's link saved as cancelled), replaced and deleted.
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class PROPERTYSHOPHelperTests
    {
        private const int Asset = 9156001, Shop = 9156002, ClosedShop = 9156003;
        private readonly Transaction _transaction;

        public PROPERTYSHOPHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// Saves a link and returns the stored row; the result's Message is passed to the assertion
        /// so that a failure shows the helper's reason.
        /// </summary>
        private PROPERTYSHOPModel Link(int shop, string start)
        {
            var result = PROPERTYSHOPHelper.SynchroPROPERTYSHOP(_transaction, new PROPERTYSHOPModel { PROPERTYASSETS_ID = Asset, SERVERPARTSHOP_ID = shop, SERVERPART_ID = 9156, STARTDATE = start, ENDDATE = "20251231", PROPERTYSHOP_STATE = 1, OPERATOR_ID = 1, OPERATOR_NAME = "op" });
            Assert.True(result.Success, result.Message);
            return result.Data;
        }

        [Fact]
        public void LinksAreReplacedPerShopAndClosedShopsAreCancelled()
        {
            // The two shops differ only in BUSINESS_STATE; the header calls the 3000 shop closed.
            foreach (var (id, state) in new[] { (Shop, 1000), (ClosedShop, 3000) })
                _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPNAME, BUSINESS_STATE) VALUES (@id, 9156, 'shop', @s)", new Dictionary<string, object> { { "id", id }, { "s", state } });

            // The second link for the same asset and shop replaces the first, so the list below
            // finds only the newer one.
            Link(Shop, "20230101");
            var current = Link(Shop, "20240101");
            // The link to the closed shop comes back with state 2.
            Assert.Equal(2, Link(ClosedShop, "20240101").PROPERTYSHOP_STATE);
            // An unknown shop id makes the save fail.
            Assert.False(PROPERTYSHOPHelper.SynchroPROPERTYSHOP(_transaction, new PROPERTYSHOPModel { PROPERTYASSETS_ID = Asset, SERVERPARTSHOP_ID = -9156 }).Success);

            int total = 0;
            var found = PROPERTYSHOPHelper.GetPROPERTYSHOPList(_transaction, ref total, new SearchModel<PROPERTYSHOPModel>
            {
                SearchParameter = new PROPERTYSHOPModel { PROPERTYASSETS_IDS = Asset.ToString(), SERVERPARTSHOP_IDS = Shop.ToString() }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(current.PROPERTYSHOP_ID, Assert.Single(found).PROPERTYSHOP_ID);
            // STARTDATE was saved as yyyyMMdd and is read back as yyyy/MM/dd.
            Assert.Equal("2024/01/01", found[0].STARTDATE);

            string message = "";
            // The arguments are the asset, the link id, the operator and a ref message; the delete
            // sets the link's state to 0.
            Assert.True(PROPERTYSHOPHelper.DeletePROPERTYSHOP(_transaction, Asset, current.PROPERTYSHOP_ID, null, 1, "op", null, ref message));
            Assert.Equal(0, PROPERTYSHOPHelper.GetPROPERTYSHOPDetail(_transaction, current.PROPERTYSHOP_ID.Value).PROPERTYSHOP_STATE);
            // Without an asset id the delete returns false.
            Assert.False(PROPERTYSHOPHelper.DeletePROPERTYSHOP(_transaction, null, current.PROPERTYSHOP_ID, null, 1, "op", null, ref message));
        }
        [Fact]
        public void StatusChangeIsLoggedAndAssetLookupKeepsToItsState()
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPNAME, BUSINESS_STATE) VALUES (9156012, 9156, 'shop12', 1000)");
            // No dates are given; the link is still saved.
            var saved = PROPERTYSHOPHelper.SynchroPROPERTYSHOP(_transaction, new PROPERTYSHOPModel { PROPERTYASSETS_ID = 9156011, SERVERPARTSHOP_ID = 9156012, SERVERPART_ID = 9156, PROPERTYSHOP_STATE = 1, OPERATOR_ID = 1, OPERATOR_NAME = "op" }).Data;
            // The lookup by asset id also fills in the linked shop, so its name is available.
            Assert.Equal("shop12", PROPERTYSHOPHelper.GetPROPERTYSHOPDetailByAssetsId(_transaction, 9156011).ServerpartShop.SHOPNAME);

            // This sets the link for the area and shop to state 3, recording operator 5.
            Assert.True(PROPERTYSHOPHelper.UpdatePROPERTYSHOPStatus(_transaction, 5, "op5", 9156, 9156012, 3));
            // The default lookup skips a state-3 link: it returns an object whose id is null, not
            // null itself.
            Assert.Null(PROPERTYSHOPHelper.GetPROPERTYSHOPDetailByAssetsId(_transaction, 9156011).PROPERTYSHOP_ID);
            // Passing state 3 finds the same link.
            Assert.Equal(saved.PROPERTYSHOP_ID, PROPERTYSHOPHelper.GetPROPERTYSHOPDetailByAssetsId(_transaction, 9156011, 3).PROPERTYSHOP_ID);
            // One log row names the asset and operator 5; TABLE_ID is compared as text.
            Assert.Equal(1m, _transaction.ExecuteScalar("SELECT COUNT(1) FROM HIGHWAY_STORAGE.T_PROPERTYASSETSLOG WHERE TABLE_ID = '9156011' AND OPERATE_ID = 5"));
            // Without a service area id the status update returns false.
            Assert.False(PROPERTYSHOPHelper.UpdatePROPERTYSHOPStatus(_transaction, 5, "op5", null, 9156012, 3));
        }
    }
}
