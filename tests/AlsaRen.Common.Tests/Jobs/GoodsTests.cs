// Goods: mall categories with their children, the goods list filtered by app, category tree
// and nature with the DATAFORMAT rule, and one goods' details with its images.
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class GoodsTests
    {
        private readonly Transaction _transaction;

        public GoodsTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// Adds a type under app 'app95' with index 1 and GOODSTYPE 4000; in this test a pid of -1
        /// marks the root.
        /// </summary>
        private void Type(int id, int pid, string name)
        {
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_USERDEFINEDTYPE (USERDEFINEDTYPE_ID, USERDEFINEDTYPE_PID, USERDEFINEDTYPE_NAME, USERDEFINEDTYPE_INDEX, GOODSTYPE, WECHATAPP_APPID) VALUES (@id, @p, @n, 1, 4000, 'app95')",
                new Dictionary<string, object> { { "id", id }, { "p", pid }, { "n", name } });
        }

        /// <summary>
        /// Adds goods in state 1 under 'app95' whose index equals its id, with stock 5, retail
        /// price 12.5 and the name "goods " plus the id.
        /// </summary>
        private void AddGoods(int id, int type, int format, string nature)
        {
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_MALLGOODS (MALLGOODS_ID, MALLGOODS_NAME, USERDEFINEDTYPE_ID, DATAFORMAT, MALLGOODS_NATURE, MALLGOODS_STATE, WECHATAPP_APPID, MALLGOODS_INDEX, MALLGOODS_STOCK, MALLGOODS_RETAILPRICE, PAY_METHOD) VALUES (@id, @n, @t, @f, @na, 1, 'app95', @id, 5, 12.5, 2)",
                new Dictionary<string, object> { { "id", id }, { "n", "goods " + id }, { "t", type }, { "f", format }, { "na", nature } });
        }

        [Fact]
        public void CategoriesAndGoodsAreListedWithTheirFilters()
        {
            Type(9512001, -1, "top");
            Type(9512002, 9512001, "child");
            Type(9512003, 9512002, "grandchild");
            // 9512001 sits under the grandchild, 9512002 under the child with nature "2", 9512003
            // has DATAFORMAT 0, and 9512004 points at a type outside the tree.
            AddGoods(9512001, 9512003, 1, "1");
            AddGoods(9512002, 9512002, 1, "2");
            AddGoods(9512003, 9512002, 0, "1");
            AddGoods(9512004, 9599999, 1, "1");
            // Image rows of type 2000 and 5000 for goods 9512001, which the details call splits
            // into a head list and an info list.
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_IMAGE (IMAGE_ID, TABLE_ID, TABLE_NAME, IMAGE_TYPE, IMAGE_URL) VALUES (9512001, 9512001, 'T_MALLGOODS', 2000, 'head.png'), (9512002, 9512001, 'T_MALLGOODS', 5000, 'info.png')");

            DataTable top = Goods.GetMallGoodsType(_transaction, "app95");
            // Only the root type comes back; the child and grandchild are not top-level rows.
            Assert.Equal("top", top.Rows.Cast<DataRow>().Single()["USERDEFINEDTYPE_NAME"]);
            var child = Assert.Single(Goods.GetChildUserDefinedTypeList(_transaction, 9512001));
            Assert.Equal("child", child.UserDefinedTypeName);
            Assert.Equal("grandchild", Assert.Single(child.UserDefinedTypes).UserDefinedTypeName);

            // Listing from the child type also picks up goods of the grandchild type, while
            // 9512003 (DATAFORMAT 0) and 9512004 (other type) drop out; the two rows come in id
            // order, which here is also index order.
            DataTable list = Goods.GetMallGoodsList(_transaction, "app95", "9512002");
            Assert.Equal(new[] { "goods 9512001", "goods 9512002" }, list.Rows.Cast<DataRow>().Select(r => r["MALLGOODS_NAME"].ToString()));
            list = Goods.GetMallGoodsList(_transaction, "app95", "9512002", goodsNature: "2");
            Assert.Equal("goods 9512002", list.Rows.Cast<DataRow>().Single()["MALLGOODS_NAME"]);

            var info = Goods.GetMallGoodsInfo(_transaction, 9512001);
            Assert.Equal("goods 9512001", info.GoodsName);
            // GoodsPrice is compared as a double against the 12.5 retail price.
            Assert.Equal(12.5, info.GoodsPrice);
            Assert.Equal("head.png", Assert.Single(info.HeadImagPathList).ImagPath);
            Assert.Equal("info.png", Assert.Single(info.InfoImagPathList).ImagPath);
        }
    }
}
