/*
 * Exercises the seller goods helper in three steps. First comes pure barcode arithmetic. Then
 * goods saved through SynchroSELLERCOMMODITY are read back by list, by detail and by plain SQL on
 * the storage and history schemas. Last, a warehouse's shelved goods are built from rows inserted
 * directly. Each saved model gets its generated SELLERCOMMODITY_ID back for later calls.
 */
using System.Linq;
// SELLERCOMMODITYHelper: a seller's goods saved, listed by state list, archived on change, soft-deleted; barcodes with their check digit.
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SELLERCOMMODITYHelperTests
    {
        /// <summary>
        /// Every saved good belongs to seller 9198001, which the list filters on.
        /// </summary>
        private const int Seller = 9198001;
        private readonly Transaction _transaction;

        public SELLERCOMMODITYHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void BarcodeGetsThePrefixAndCheckDigit()
        {
            // An 8-digit code gets 2600 in front, making 12 digits, plus a check digit. For
            // 260000000123, the odd positions sum to 4 and the even ones to 10, which times 3 is
            // 30. 34 needs 6 to reach 40. All zeros give 2 + 18 = 20, so the check digit is 0. The
            // results agree with the EAN-13 check digit.
            Assert.Equal("2600000001236", SELLERCOMMODITYHelper.CreateBarCode("00000123"));
            Assert.Equal("2600000000000", SELLERCOMMODITYHelper.CreateBarCode("00000000"));
            // A code that isn't 8 digits gets no prefix, and 1 + 2×3 + 3 = 10 gives 0.
            Assert.Equal("1230", SELLERCOMMODITYHelper.CreateBarCode("123"));
            // The generated code has 8 characters, the length that gets the prefix.
            Assert.Equal(8, SELLERCOMMODITYHelper.GetCommodityCode(_transaction).Length);
        }

        [Fact]
        public void GoodsAreListedByStateArchivedOnChangeAndSoftDeleted()
        {
            var cola = new SELLERCOMMODITYModel { SELLER_ID = Seller, COMMODITY_NAME = "cola198", COMMODITY_STATE = 1, SELLPRICE = 3.5 };
            Assert.True(SELLERCOMMODITYHelper.SynchroSELLERCOMMODITY(_transaction, cola));
            Assert.True(SELLERCOMMODITYHelper.SynchroSELLERCOMMODITY(_transaction, new SELLERCOMMODITYModel { SELLER_ID = Seller, COMMODITY_NAME = "tea198", COMMODITY_STATE = 2 }));
            Assert.True(SELLERCOMMODITYHelper.SynchroSELLERCOMMODITY(_transaction, new SELLERCOMMODITYModel { SELLER_ID = Seller, COMMODITY_NAME = "gum198", COMMODITY_STATE = 0 }));

            int total = 0;
            // The state list 1,2 keeps cola198 and tea198 and drops gum198. By name, cola198 comes
            // first.
            var found = SELLERCOMMODITYHelper.GetSELLERCOMMODITYList(_transaction, ref total, new SearchModel<SELLERCOMMODITYModel>
            {
                SearchParameter = new SELLERCOMMODITYModel { SELLER_ID = Seller, COMMODITY_STATES = "1,2" }, SortStr = "COMMODITY_NAME", PageIndex = 1, PageSize = 10
            });
            Assert.Equal(2, total);
            Assert.Equal(3.5, found[0].SELLPRICE);

            cola.SELLPRICE = 4;
            // After the price change, storage holds 4 and SELLER_HISTORY holds the earlier 3.5.
            Assert.True(SELLERCOMMODITYHelper.SynchroSELLERCOMMODITY(_transaction, cola));
            Assert.Equal(4, SELLERCOMMODITYHelper.GetSELLERCOMMODITYDetail(_transaction, cola.SELLERCOMMODITY_ID.Value).SELLPRICE);
            Assert.Equal(3.5m, _transaction.ExecuteScalar("SELECT SELLPRICE FROM SELLER_HISTORY.T_SELLERCOMMODITY WHERE SELLERCOMMODITY_ID = " + cola.SELLERCOMMODITY_ID));
            // Deletion is soft: the storage row remains, with state 0.
            Assert.True(SELLERCOMMODITYHelper.DeleteSELLERCOMMODITY(_transaction, cola.SELLERCOMMODITY_ID));
            Assert.Equal(0m, _transaction.ExecuteScalar("SELECT SELLERCOMMODITY_STATE FROM SELLER_STORAGE.T_SELLERCOMMODITY WHERE SELLERCOMMODITY_ID = " + cola.SELLERCOMMODITY_ID));
            Assert.False(SELLERCOMMODITYHelper.SynchroSELLERCOMMODITY(_transaction, new SELLERCOMMODITYModel { SELLERCOMMODITY_ID = -9198001 }));
        }

        [Fact]
        public void ShelvedGoodsOfAWarehouseAreGroupedUnderTheirTypeWithoutTheOnesAlreadySorted()
        {
            // Warehouse 9198301 shelves three goods of type tea under drinks. old tea has state 0,
            // and black tea is already sorted into auto type 9198.
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_WAREHOUSE (WAREHOUSE_ID, WAREHOUSE_NAME, WAREHOUSE_TYPE) VALUES (9198301, 'shop198', 1)");
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_SELLERCOMMODITYTYPE (SELLERCOMMODITYTYPE_ID, TYPE_NAME, TYPE_PID, TYPE_INDEX) VALUES (9198301, 'drinks', -1, 1), (9198302, 'tea', 9198301, 1)");
            _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_SELLERCOMMODITY (SELLERCOMMODITY_ID, COMMODITY_NAME, COMMODITY_CODE, SELLERCOMMODITYTYPE_ID, COMMODITY_STATE)
                VALUES (9198301, 'green tea', '02', 9198302, 1), (9198302, 'black tea', '01', 9198302, 1), (9198303, 'old tea', '03', 9198302, 0)");
            _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_ROLEPRICE (ROLEPRICE_ID, SELLERCOMMODITY_ID, WAREHOUSE_ID, UPPER_STATE, COSTTAXPRICE)
                VALUES (9198301, 9198301, 9198301, 1, 6.5), (9198302, 9198302, 9198301, 1, 5), (9198303, 9198303, 9198301, 1, 4)");
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_RTGOODSAUTOTYPE (RTGOODSAUTOTYPE_ID, SELLERCOMMODITY_ID, WAREHOUSE_ID, GOODSAUTOTYPE_ID, RTGOODSAUTOTYPE_STATUS) VALUES (9198301, 9198302, 9198301, 9198, 1)");

            // Goods group under their own type, tea, not under its parent. old tea drops out
            // because of its state. black tea (code 01) comes before green tea (02), which carries
            // its warehouse cost price of 6.5.
            var type = Assert.Single(SELLERCOMMODITYHelper.GetTypeAndGoodsList(_transaction, "9198301", 1, "", "", "", ""));
            Assert.Equal("tea", type.TYPE_NAME);
            Assert.Equal(new[] { "black tea", "green tea" }, type.CommodityList.Select(c => c.COMMODITY_NAME));
            Assert.Equal(6.5m, type.CommodityList[1].COSTTAXPRICE);
            // Passing auto type 9198 leaves out black tea, which is already sorted into it.
            Assert.Equal("green tea", Assert.Single(Assert.Single(SELLERCOMMODITYHelper.GetTypeAndGoodsList(_transaction, "9198301", 1, "", "", "", "", 9198)).CommodityList).COMMODITY_NAME);
            // A warehouse with no goods gives an empty list.
            Assert.Empty(SELLERCOMMODITYHelper.GetTypeAndGoodsList(_transaction, "9198309", 1, "", "", "", ""));
        }
    }
}
