// Commodity: the batch save that skips invalid items, inserts with defaults and updates by id,
// and the service area's commodity list filtered by business type; a scan-code shop's shelved goods.
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// The Database collection supplies the fixture, and its Transaction is kept here so that every
    /// insert and library call below goes through that one transaction.
    /// </summary>
    [Collection("Database")]
    public class CommodityTests
    {
        private readonly Transaction _transaction;

        public CommodityTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void BatchSaveInsertsUpdatesAndSkipsInvalidItems()
        {
            // Only tea is written. "no price" has no COMMODITY_RETAILPRICE and "no area" has no
            // SERVERPART_ID, so both are skipped. saved carries the COMMODITY_ID given to tea,
            // which is used below to update it.
            var saved = Commodity.SaveCommodity(_transaction, new List<CommodityModel>
            {
                new CommodityModel { SERVERPART_ID = 9513001, COMMODITY_NAME = "tea", COMMODITY_BARCODE = "95001", COMMODITY_RETAILPRICE = 3, BUSINESSTYPE = 1 },
                new CommodityModel { SERVERPART_ID = 9513001, COMMODITY_NAME = "no price", COMMODITY_BARCODE = "95002" },
                new CommodityModel { COMMODITY_NAME = "no area", COMMODITY_BARCODE = "95003", COMMODITY_RETAILPRICE = 1 },
            });
            // The area holds only tea, which was given no unit, rule or purchase price, so the
            // asserted "个", "1*1" and 1 are the values filled in on insert.
            var list = Commodity.GetCommodityList(_transaction, 9513001);
            var tea = Assert.Single(list);
            Assert.Equal("个", tea.COMMODITY_UNIT);
            Assert.Equal("1*1", tea.COMMODITY_RULE);
            Assert.Equal(1m, (decimal)tea.COMMODITY_PURCHASEPRICE);

            // The first item carries tea's id, so it updates that row instead of adding one: the
            // name, price and unit change and the business type goes from 1 to 2. The second item
            // has no id and is inserted.
            Commodity.SaveCommodity(_transaction, new List<CommodityModel>
            {
                new CommodityModel { COMMODITY_ID = saved.COMMODITY_ID, SERVERPART_ID = 9513001, COMMODITY_NAME = "green tea", COMMODITY_BARCODE = "95001", COMMODITY_RETAILPRICE = 4, COMMODITY_UNIT = "瓶", BUSINESSTYPE = 2 },
                new CommodityModel { SERVERPART_ID = 9513001, COMMODITY_NAME = "water", COMMODITY_BARCODE = "95004", COMMODITY_RETAILPRICE = 2, BUSINESSTYPE = 1 },
            });
            // Without a business type the list holds both rows. Type 2 gives only the updated tea,
            // still under its first id, and type 1 gives only the new water.
            Assert.Equal(2, Commodity.GetCommodityList(_transaction, 9513001).Count);
            tea = Assert.Single(Commodity.GetCommodityList(_transaction, 9513001, 2));
            Assert.Equal(saved.COMMODITY_ID, tea.COMMODITY_ID);
            Assert.Equal("green tea", tea.COMMODITY_NAME);
            Assert.Equal("瓶", tea.COMMODITY_UNIT);
            Assert.Equal("water", Commodity.GetCommodityList(_transaction, 9513001, 1).Single().COMMODITY_NAME);
        }

        [Fact]
        public void ScanCodeShopListsItsShelvedGoodsUnderTheirTypeWithImages()
        {
            // This sets up a shop, one of its scan-code types and two goods of that type, cola
            // with UPPER_STATE 1 and another with UPPER_STATE 0. The image row points at cola
            // through TABLE_NAME and TABLE_ID.
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, PROVINCE_CODE, SHOPSHORTNAME) VALUES (9513101, 951310, 'shop 95')");
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_USERDEFINEDTYPE (USERDEFINEDTYPE_ID, USERDEFINEDTYPE_NAME, GOODSTYPE, SCANCODE_ORDER, USERDEFINEDTYPE_INDEX) VALUES (9513101, 'drinks', 3000, 1, 1)");
            _transaction.ExecuteNonQuery(@"INSERT INTO COOP_MERCHANT.T_COMMODITY (COMMODITY_ID, USERDEFINEDTYPE_ID, PROVINCE_CODE, SERVERPARTSHOP_ID, UPPER_STATE, COMMODITY_NAME, COMMODITY_RETAILPRICE, COMMODITY_RULE) VALUES
                (9513101, 9513101, 951310, 9513101, 1, 'cola', 3.5, '1*1'), (9513102, 9513101, 951310, 9513101, 0, 'off shelf', 2, '1*1')");
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_IMAGE (IMAGE_ID, TABLE_NAME, TABLE_ID, IMAGE_TYPE, IMAGE_PATH) VALUES (9513101, 'T_COMMODITY', 9513101, 1000, '/cola.png')");

            // Only cola is listed, because the other item has UPPER_STATE 0.
            var goods = Assert.Single(Commodity.GetShopCommdityList(_transaction, 9513101, "951310"));
            Assert.Equal("cola", goods.CommodityName);
            // The path is compared by its ending, so a prefix placed before the stored '/cola.png'
            // still passes.
            Assert.EndsWith("/cola.png", goods.ImagePath);
            // The shop's types come back as a DataTable whose single row is the drinks type.
            Assert.Equal("drinks", Commodity.GetShopUserDefinedType(_transaction, 9513101, "951310").Rows.Cast<System.Data.DataRow>().Single()["USERDEFINEDTYPE_NAME"]);
            // The same shop under another province code lists nothing, so the province code must
            // match as well as the shop id.
            Assert.Empty(Commodity.GetShopCommdityList(_transaction, 9513101, "951311"));
        }
    }
}
