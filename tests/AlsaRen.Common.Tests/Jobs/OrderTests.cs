/*
 * Tests the Order workflows inside the shared transaction. It covers mall orders that reserve and
 * return stock, and paid mall orders that keep one pay record and split into one delivery bill per
 * supplier. It also covers dine-in orders priced from one owner unit's goods and paid once from a
 * member balance, and coupon sends updated by payment result. Each test seeds its own rows, then
 * calls Order in the order a client would: create the order, add details as JSON, then pay or
 * cancel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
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

        /// <summary>
        /// Reads stock through GetGoodsInfo; reading .Value throws if the stock is null.
        /// </summary>
        private int Stock(int goodsId)
        {
            return Order.GetGoodsInfo(_transaction, goodsId, null).MALLGOODS_STOCK.Value;
        }

        [Fact]
        public void MallOrderTakesStockIsPricedListedAndCancelledBack()
        {
            int id = new Random().Next(9000000, 9900000);
            new MALLGOODS(_transaction) { MALLGOODS_ID = id, MALLGOODS_NAME = "高速大礼包", MALLGOODS_RETAILPRICE = 12.5, MALLGOODS_PURCHASEPRICE = 8, MALLGOODS_STOCK = 10 }.Insert();

            // Creates only the order header. Goods are attached afterwards by
            // CreateMallOrderDetail, which takes a JSON array of commodity id and count.
            MALLORDER order = Order.CreateMallOrder(_transaction, id, "王五", "", "", "test", "", null, "", (int)OrderEnum.PayMethod.微信支付);
            Result added = Order.CreateMallOrderDetail(_transaction, order, null, "[{\"commodityId\":" + id + ",\"orderCount\":2}]");
            // Result code 100 means success, and taking 2 units lowers stock from 10 to 8.
            Assert.Equal(100, added.Result_Code);
            Assert.Equal(8, Stock(id));
            // Asking for 9 when 8 are left returns 102, and a zero count returns 101. Neither call
            // changes stock, which is why the later cancel brings it back to exactly 10.
            Assert.Equal(102, Order.CreateMallOrderDetail(_transaction, order, null, "[{\"commodityId\":" + id + ",\"orderCount\":9}]").Result_Code);
            Assert.Equal(101, Order.CreateMallOrderDetail(_transaction, order, null, "[{\"commodityId\":" + id + ",\"orderCount\":0}]").Result_Code);

            MallOrderInfo info = Order.GetMallOrderInfo(_transaction, order.MALLORDER_ID.Value);
            // The total is 2 × 12.5 = 25 at retail price; the purchase price of 8 plays no part.
            Assert.Equal(25, info.TotalPrice);
            Assert.Equal("待支付", info.OrderStateText);
            Assert.Equal(2, Assert.Single(info.OrderGoodsList).OrderCount);
            Assert.Equal(1, Order.GetMallOrderList(_transaction, id, "").Rows.Count);

            // Cancelling the mall order puts the 2 reserved units back (8 → 10) and sets the order
            // to the cancelled state.
            Order.CancelOrder(_transaction, order.MALLORDER_ID.Value, (int)OrderEnum.OrderType.商城订单);
            Assert.Equal(10, Stock(id));
            Assert.Equal((int)OrderEnum.OrderState.已取消, Order.GetMallOrderInfo(_transaction, order.MALLORDER_ID.Value).OrderState);
        }
        [Fact]
        public void PaidMallOrderKeepsOnePayRecordAndIsSplitIntoADeliveryBillPerSupplier()
        {
            int id = new Random().Next(9000000, 9900000);
            var p = new Dictionary<string, object> { { "id", id } };
            // Member address that AddSaleAddress copies onto the order. Its door plate comes back
            // in RecDoorPlate, and its user name becomes the delivery bills' receiver.
            _transaction.ExecuteNonQuery(@"INSERT INTO MOBILESERVICE_PLATFORM.T_MEMBERADDRESS (MEMBERADDRESS_ID, MEMBERSHIP_ID, USER_NAME, MOBILEPHONE, ADDRESS, DOORPLATE)
                VALUES (@id, @id, '收货人', '13700000000', '安徽省合肥市', '1号')", p);
            // Two goods from suppliers 1 and 2, so payment must produce two delivery bills. The
            // first good starts with 3 sold.
            new MALLGOODS(_transaction) { MALLGOODS_ID = id, SUPPLIER_ID = 1, SUPPLIER_NAME = "甲", MALLGOODS_RETAILPRICE = 5, MALLGOODS_STOCK = 9, MALLGOODS_SALE = 3 }.Insert();
            new MALLGOODS(_transaction) { MALLGOODS_ID = id + 1, SUPPLIER_ID = 2, SUPPLIER_NAME = "乙", MALLGOODS_RETAILPRICE = 7, MALLGOODS_STOCK = 9 }.Insert();
            MALLORDER order = Order.CreateMallOrder(_transaction, id, "王五", "", "", "", "", null, "", (int)OrderEnum.PayMethod.微信支付);
            Order.CreateMallOrderDetail(_transaction, order, null, "[{\"commodityId\":" + id + ",\"orderCount\":2},{\"commodityId\":" + (id + 1) + ",\"orderCount\":1}]");
            // Sale bills keep their address in the same table under ids of their own sequence: an
            // earlier test's bill may hold one under this order's id, so such rows are dropped by key.
            foreach (DataRow row in _transaction.ExecuteDataTable("SELECT SALEADDRESS_ID FROM MOBILESERVICE_PLATFORM.T_SALEADDRESS WHERE SALEBILL_ID = @o",
                new Dictionary<string, object> { { "o", order.MALLORDER_ID } }).Rows)
                _transaction.ExecuteNonQuery("DELETE FROM MOBILESERVICE_PLATFORM.T_SALEADDRESS WHERE SALEADDRESS_ID = @k", new Dictionary<string, object> { { "k", row[0] } });
            Order.AddSaleAddress(_transaction, order.MALLORDER_ID, id);

            string code = "MO" + id;
            // The same bill code is recorded twice. The second call is expected to return a record
            // with PAYRECORD_DESC 2, and the check after payment requires exactly one row for the
            // code.
            Order.AddPayRecorrd(_transaction, "wx", code, DateTime.Now, 17, 0, 17);
            PAYRECORD pay = Order.AddPayRecorrd(_transaction, "wx", code, DateTime.Now, 17, 0, 17);
            Assert.Equal("2", pay.PAYRECORD_DESC);
            // PaySuccess with the pay record and the mall order marks that record paid, sets the
            // order to paid, and creates the supplier delivery bills.
            Order.PaySuccess(_transaction, (int)OrderEnum.OrderType.商城订单, "T" + id, 17, (int)OrderEnum.PayMethod.微信支付, pay, null, order);

            Assert.Equal("1", _transaction.ExecuteDataTable("SELECT PAY_STATE FROM MOBILESERVICE_PLATFORM.T_PAYRECORD WHERE SALEBILL_CODE = @c",
                new Dictionary<string, object> { { "c", code } }).Rows.Cast<DataRow>().Single()[0]);
            MallOrderInfo info = Order.GetMallOrderInfo(_transaction, order.MALLORDER_ID.Value);
            Assert.Equal("已支付", info.OrderStateText);
            Assert.Equal("1号", info.RecDoorPlate);
            DataTable bills = _transaction.ExecuteDataTable("SELECT SUPPLIER_NAME, RECEIVER_NAME FROM COOP_MERCHANT.T_DELIVERYBILL WHERE MALLORDER_ID = @o ORDER BY SUPPLIER_ID",
                new Dictionary<string, object> { { "o", order.MALLORDER_ID } });
            Assert.Equal(new[] { "甲", "乙" }, bills.Rows.Cast<DataRow>().Select(r => r[0].ToString()));
            Assert.Equal("收货人", bills.Rows[0][1]);
            // The sales count rises by the 2 ordered, from 3 to 5.
            Assert.Equal(5, Order.GetGoodsInfo(_transaction, id, null).MALLGOODS_SALE);
        }

        [Fact]
        public void OrderIsPricedFromItsOwnerUnitsGoodsAndPaidFromTheWalletOnce()
        {
            int id = new Random().Next(9000000, 9900000);
            // Commodity of owner unit 1 with retail price 20 and member price 18, plus a second
            // commodity of unit 2 at 5.
            new COMMODITY(_transaction) { COMMODITY_ID = id, COMMODITY_NAME = "牛肉面", COMMODITY_RETAILPRICE = 20, COMMODITY_MEMBERPRICE = 18, OWNERUNIT_ID = 1 }.Insert();
            new COMMODITY(_transaction) { COMMODITY_ID = id + 1, COMMODITY_NAME = "其他", COMMODITY_RETAILPRICE = 5, OWNERUNIT_ID = 2 }.Insert();
            int mid = Member.AddMemberShip(_transaction, "132" + id, "", "点餐", 1, null, "", "", "", 1).MEMBERSHIP_ID.Value;
            // The order is bound to owner unit 1, so its details may use only that unit's goods.
            SALEBILL bill = Order.CreateOrder(_transaction, mid, "点餐", "132" + id, 3000, (int)OrderEnum.PayMethod.余额支付, 1, 1, ownerUnitId: 1);
            // The unit 2 commodity is refused with 101, while the unit 1 commodity below is
            // accepted with 100.
            Assert.Equal(101, Order.CreateOrderDetail(_transaction, bill, "[{\"commodityId\":" + (id + 1) + ",\"orderCount\":1}]", 1000, 1).Result_Code);
            Assert.Equal(100, Order.CreateOrderDetail(_transaction, bill, "[{\"commodityId\":" + id + ",\"orderCount\":2}]", 1000, 1).Result_Code);
            MALLORDER mall = null; SALEBILL loaded = null;
            // The pay amount is 2 × the member price 18 = 36, not 2 × the retail price 20.
            Assert.Equal(36, Order.GetOrderPayInfo(_transaction, bill.SALEBILL_ID.Value, (int)OrderEnum.OrderType.点餐订单, ref mall, ref loaded).payAmount);

            // Storage member row, linked to the new member through EXTERNALMEMBER_ID, that is
            // active and holds a balance of 50.
            _transaction.ExecuteNonQuery("INSERT INTO MEMBERSHIP_STORAGE.T_MEMBERSHIP (MEMBERSHIP_ID, EXTERNALMEMBER_ID, MEMBERSHIP_STATE, ACCOUNT_BALANCE) VALUES (@id, @m, 1, 50)",
                new Dictionary<string, object> { { "id", id }, { "m", mid } });
            CONSUMPTIONRECORD record = null;
            // The first balance payment of 36 under code S+id succeeds with 200. Repeating the
            // same code returns 201 and does not charge again, leaving 50 − 36 = 14.
            Assert.Equal(200, Order.OrderPay(_transaction, mid, (int)OrderEnum.PayMethod.余额支付, "S" + id, 36, 0, 36, DateTime.Now, "", 1, "", 6000, "", "", 2010, ref record).Result_Code);
            Assert.Equal(201, Order.OrderPay(_transaction, mid, (int)OrderEnum.PayMethod.余额支付, "S" + id, 36, 0, 36, DateTime.Now, "", 1, "", 6000, "", "", 2010, ref record).Result_Code);
            Assert.Equal(14m, _transaction.ExecuteScalar("SELECT ACCOUNT_BALANCE FROM MEMBERSHIP_STORAGE.T_MEMBERSHIP WHERE MEMBERSHIP_ID = @id", new Dictionary<string, object> { { "id", id } }));
        }

        [Fact]
        public void PaidCouponIsMarkedUsedAndCountedWhileAnUnpaidOneIsVoided()
        {
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_COUPON (COUPON_ID, USED_COUNT) VALUES (9520301, 2)");
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_COUPON_SEND (COUPON_SEND_ID, COUPON_ID, COUPON_STATE) VALUES (9520301, 9520301, 1), (9520302, 9520301, 1)");
            // A paid send keeps state 1, gets a used date, and raises the coupon's USED_COUNT from
            // 2 to 3.
            Order.UpdateCouponState(_transaction, 9520301, (int)OrderEnum.OrderResult.ChangeOrderStateToPayed);
            // Result 0 voids the send: its state goes to 0, it gets no used date, and the count is
            // not raised a second time.
            Order.UpdateCouponState(_transaction, 9520302, 0);
            DataTable sends = _transaction.ExecuteDataTable("SELECT COUPON_STATE, USED_DATE FROM COOP_MERCHANT.T_COUPON_SEND WHERE COUPON_ID = 9520301 ORDER BY COUPON_SEND_ID");
            Assert.Equal(1m, sends.Rows[0]["COUPON_STATE"]);
            Assert.NotEqual(DBNull.Value, sends.Rows[0]["USED_DATE"]);
            Assert.Equal(0m, sends.Rows[1]["COUPON_STATE"]);
            Assert.Equal(DBNull.Value, sends.Rows[1]["USED_DATE"]);
            Assert.Equal(3m, _transaction.ExecuteScalar("SELECT USED_COUNT FROM COOP_MERCHANT.T_COUPON WHERE COUPON_ID = 9520301"));
        }
    }
}
