/*
 * Seeds one seller commodity type, two commodities with role prices and one image in the shared
 * transaction. It then checks that GetGoodsDetail joins the name, type name, cost price, supplier
 * and images of the priced commodity. The commodity whose role price is NULL is expected back as a
 * model without a name rather than as null.
 */
using AlsaRen.Common.GeneralMethod.WeChatMall;
using AlsaRen.Common.Model.WeChatMall;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// Joining the "Database" collection gives this class the same DatabaseFixture, and so the same
    /// Transaction, as the other classes in it, and xUnit runs those classes one after another.
    /// </summary>
    [Collection("Database")]
    public class GetGoodsDetailHelperTests
    {
        private readonly Transaction _transaction;

        public GetGoodsDetailHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void GoodsDetailJoinsPriceTypeAndPictures()
        {
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_SELLERCOMMODITYTYPE (SELLERCOMMODITYTYPE_ID, TYPE_NAME) VALUES (9240001, 'drinks')");
            _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_SELLERCOMMODITY (SELLERCOMMODITY_ID, SELLERCOMMODITYTYPE_ID, COMMODITY_CODE, COMMODITY_NAME, COMMODITY_UNIT)
                SELECT 9240011, 9240001, 'C1', 'green tea', 'bottle' FROM DUAL UNION ALL SELECT 9240012, 9240001, 'C2', 'unpriced', 'bottle' FROM DUAL");
            _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_ROLEPRICE (ROLEPRICE_ID, SELLERCOMMODITY_ID, SUPPLIER_ID, COSTTAXPRICE)
                SELECT 9240021, 9240011, 9240031, 3.5 FROM DUAL UNION ALL SELECT 9240022, 9240012, 9240031, NULL FROM DUAL");
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_STORAGE.T_IMAGE (IMAGE_ID, TABLE_ID, IMAGE_URL, IMAGE_TYPE, IMAGE_DATE)
                VALUES (9240041, 9240011, '/tea.png', 1, TO_DATE('2024/03/05 10:00:00','YYYY/MM/DD HH24:MI:SS'))");

            GoodsDetailModel goods = GetGoodsDetailHelper.GetGoodsDetail(_transaction, 9240011);
            Assert.Equal("green tea", goods.COMMODITY_NAME);
            Assert.Equal("drinks", goods.TYPE_NAME);
            // SUPPLIER_ID comes back as a decimal, so the expected value carries the m suffix.
            Assert.Equal(3.5m, goods.COSTTAXPRICE);
            Assert.Equal(9240031m, goods.SUPPLIER_ID);
            Assert.Equal("/tea.png", Assert.Single(goods.List).IMAGE_URL);
            Assert.Null(GetGoodsDetailHelper.GetGoodsDetail(_transaction, 9240012).COMMODITY_NAME);
        }
    }
}
