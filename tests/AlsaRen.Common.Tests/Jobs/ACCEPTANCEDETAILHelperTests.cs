// ACCEPTANCEDETAILHelper: acceptance lines saved, listed by their acceptance with a keyword,
// edited only when they exist, and disabled on delete; a delivery's order detail totals its lines.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class ACCEPTANCEDETAILHelperTests
    {
        private readonly Transaction _transaction;

        public ACCEPTANCEDETAILHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void LinesAreSavedListedEditedAndDisabled()
        {
            // Both lines belong to acceptance 9521001. The third line, under 9521002, also has tea
            // in its name, so the search below must filter by acceptance as well as by keyword.
            var tea = new ACCEPTANCEDETAILModel { ACCEPTANCE_ID = 9521001, COMMODITY_NAME = "green tea", TOTAL_COUNT = 3, STORAGE_PRICE = 30 };
            var water = new ACCEPTANCEDETAILModel { ACCEPTANCE_ID = 9521001, COMMODITY_NAME = "water", TOTAL_COUNT = 5 };
            Assert.True(ACCEPTANCEDETAILHelper.SynchroACCEPTANCEDETAIL(_transaction, tea));
            Assert.True(ACCEPTANCEDETAILHelper.SynchroACCEPTANCEDETAIL(_transaction, water));
            Assert.True(ACCEPTANCEDETAILHelper.SynchroACCEPTANCEDETAIL(_transaction, new ACCEPTANCEDETAILModel { ACCEPTANCE_ID = 9521002, COMMODITY_NAME = "tea too" }));

            int total = 0;
            // The keyword's Key names a column and its Value is matched as part of that column:
            // tea finds green tea but not water.
            var found = ACCEPTANCEDETAILHelper.GetACCEPTANCEDETAILList(_transaction, ref total, new SearchModel<ACCEPTANCEDETAILModel>
            {
                SearchParameter = new ACCEPTANCEDETAILModel { ACCEPTANCE_ID = 9521001 },
                keyWord = new KeyWord { Key = "COMMODITY_NAME", Value = "tea" }, PageIndex = 1, PageSize = 10
            });
            // SynchroACCEPTANCEDETAIL writes the new key back into the model it was given, which
            // lets the test compare the line and later update it.
            Assert.Equal(tea.ACCEPTANCEDETAIL_ID, Assert.Single(found).ACCEPTANCEDETAIL_ID);
            Assert.Equal(30.0, found[0].STORAGE_PRICE);

            water.TOTAL_COUNT = 6;
            // Saving a model that carries its id again updates that row, so the count goes from 5
            // to 6.
            Assert.True(ACCEPTANCEDETAILHelper.SynchroACCEPTANCEDETAIL(_transaction, water));
            Assert.Equal(6.0, ACCEPTANCEDETAILHelper.GetACCEPTANCEDETAILDetail(_transaction, water.ACCEPTANCEDETAIL_ID.Value).TOTAL_COUNT);
            // An id that matches no row makes the save return false.
            Assert.False(ACCEPTANCEDETAILHelper.SynchroACCEPTANCEDETAIL(_transaction, new ACCEPTANCEDETAILModel { ACCEPTANCEDETAIL_ID = -9521001 }));

            Assert.True(ACCEPTANCEDETAILHelper.DeleteACCEPTANCEDETAIL(_transaction, water.ACCEPTANCEDETAIL_ID));
            // Delete leaves the row in place with ACCEPTANCEDETAIL_STATE 0, so the test reads it
            // back with plain SQL.
            Assert.Equal(0m, System.Convert.ToDecimal(_transaction.ExecuteDataTable("SELECT ACCEPTANCEDETAIL_STATE FROM SELLER_STORAGE.T_ACCEPTANCEDETAIL WHERE ACCEPTANCEDETAIL_ID = " + water.ACCEPTANCEDETAIL_ID).Rows[0][0]));
        }

        [Fact]
        public void OrderDetailOfADeliveryTotalsItsAcceptanceLines()
        {
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_GOODSDELIVER (GOODSDELIVER_ID, SHOPNAME, SUPPLIER_NAME) VALUES (9521101, 'shop 21', 'supplier 21')");
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_ACCEPTANCE (ACCEPTANCE_ID, GOODSDELIVER_ID, ACCEPTANCE_STATE) VALUES (9521101, 9521101, 2000)");
            // Two lines under acceptance 9521101 of delivery 9521101: tea, 3 at storage price 30,
            // and water, 2 at 4.
            _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_ACCEPTANCEDETAIL (ACCEPTANCEDETAIL_ID, ACCEPTANCE_ID, SELLERCOMMODITY_ID, COMMODITY_NAME, TOTAL_COUNT, STORAGE_PRICE) VALUES
                (9521101, 9521101, 9521101, 'tea', 3, 30), (9521102, 9521101, 9521102, 'water', 2, 4)");
            MallOrderModel order = ACCEPTANCEDETAILHelper.GetAccetanceOrderDetail(_transaction, null, 9521101);
            // TOTAL_COUNT is 3 + 2 = 5 and ORDER_AMOUNT is 30 + 4 = 34, the lines' storage prices
            // added rather than multiplied by their counts.
            Assert.Equal(new object[] { "shop 21", "supplier 21", 5m, 34m }, new object[] { order.SHOPNAME, order.SUPPLIER_NAME, order.TOTAL_COUNT, order.ORDER_AMOUNT });
            Assert.Equal(new[] { "tea", "water" }, order.CommodityList.Select(c => c.COMMODITY_NAME));
            // A delivery with no acceptance gives null.
            Assert.Null(ACCEPTANCEDETAILHelper.GetAccetanceOrderDetail(_transaction, null, 9521102));
        }
    }
}
