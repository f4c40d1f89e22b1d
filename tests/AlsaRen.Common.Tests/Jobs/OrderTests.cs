using System;
using AlsaRen.Common;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class OrderTests
    {
        private readonly Transaction _transaction;

        public OrderTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        private int Stock(int goodsId)
        {
            return Order.GetGoodsInfo(_transaction, goodsId, null).MALLGOODS_STOCK.Value;
        }

        [Fact]
        public void MallOrderTakesStockIsPricedListedAndCancelledBack()
        {
            int id = new Random().Next(9000000, 9900000);
            new MALLGOODS(_transaction) { MALLGOODS_ID = id, MALLGOODS_NAME = "高速大礼包", MALLGOODS_RETAILPRICE = 12.5, MALLGOODS_PURCHASEPRICE = 8, MALLGOODS_STOCK = 10 }.Insert();

            MALLORDER order = Order.CreateMallOrder(_transaction, id, "王五", "", "", "test", "", null, "", (int)OrderEnum.PayMethod.微信支付);
            Result added = Order.CreateMallOrderDetail(_transaction, order, null, "[{\"commodityId\":" + id + ",\"orderCount\":2}]");
            Assert.Equal(100, added.Result_Code);
            Assert.Equal(8, Stock(id));
            Assert.Equal(102, Order.CreateMallOrderDetail(_transaction, order, null, "[{\"commodityId\":" + id + ",\"orderCount\":9}]").Result_Code);
            Assert.Equal(101, Order.CreateMallOrderDetail(_transaction, order, null, "[{\"commodityId\":" + id + ",\"orderCount\":0}]").Result_Code);

            MallOrderInfo info = Order.GetMallOrderInfo(_transaction, order.MALLORDER_ID.Value);
            Assert.Equal(25, info.TotalPrice);
            Assert.Equal("待支付", info.OrderStateText);
            Assert.Equal(2, Assert.Single(info.OrderGoodsList).OrderCount);
            Assert.Equal(1, Order.GetMallOrderList(_transaction, id, "").Rows.Count);

            Order.CancelOrder(_transaction, order.MALLORDER_ID.Value, (int)OrderEnum.OrderType.商城订单);
            Assert.Equal(10, Stock(id));
            Assert.Equal((int)OrderEnum.OrderState.已取消, Order.GetMallOrderInfo(_transaction, order.MALLORDER_ID.Value).OrderState);
        }
    }
}
