/*
 * Runs a mall order through SynchroOrderBill, which writes a sale bill and its detail lines, then
 * reads the bill back. It syncs the same order again with changes and finally soft-deletes it. The
 * app id on the order leads to the sign row whose owner unit name the bill copies. Every write
 * goes through the fixture's Transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using AlsaRen.Common.Model.WeChatMall;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SALEBILLHelperTests
    {
        private readonly Transaction _transaction;

        public SALEBILLHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// Lists bills by code with QueryType 1 and picks the exact code out of the result. Find
        /// gives null when none matches, as after deletion.
        /// </summary>
        private SALEBILLModel Bill(string code)
        {
            return SALEBILLHelper.GetSALEBILLList(_transaction, new SearchModel<SALEBILLModel> { SearchParameter = new SALEBILLModel { SALEBILL_CODE = code }, QueryType = 1 })
                .Find(b => b.SALEBILL_CODE == code);
        }

        [Fact]
        public void MallOrderIsSavedUpdatedAndSoftDeleted()
        {
            // A random id keeps the order code, the app id and the barcode apart from rows already
            // in the database.
            int id = new Random().Next(9000000, 9900000);
            string code = "SB" + id, appId = "wxJ" + id;
            // The app sign row supplies OWNERUNIT_NAME 'owner 193' to the bill through
            // WechatAppSignAppId.
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_WECHATAPPSIGN (WECHATAPPSIGN_ID, WECHATAPP_APPID, WECHATAPPSIGN_NAME, OWNERUNIT_ID, OWNERUNIT_NAME) VALUES (@id, @app, 'mall', 193, 'owner 193')",
                new Dictionary<string, object> { { "id", id }, { "app", appId } });
            var order = new OrderModel
            {
                OrderCode = code, WechatAppSignAppId = appId, PayMethod = "积分", OrderState = 1, OrderDate = "2026/05/01 10:00:00", OrderAmount = 30.5m, GoodsCount = 1, OrderCount = 2,
                ReceivePerson = "li", ReceiveAddress = "road 1", PayAmount = 30.5m, PayDate = "2026/05/01 10:01:00", PayState = 1,
                DetailList = new List<OrderDetailModel> { new OrderDetailModel { GoodsBarcode = "69" + id, GoodsName = "tea", OrderCount = 2, AveragePrice = 15.25m, OrderAmount = 30.5m } }
            };
            Assert.True(SALEBILLHelper.SynchroOrderBill(_transaction, order));
            SALEBILLModel bill = Bill(code);
            // Paid with 积分, the bill gets type 3010.
            Assert.Equal(3010, bill.SALEBILL_TYPE);
            Assert.Equal("owner 193", bill.OWNERUNIT_NAME);
            Assert.Equal(30.5, bill.ORDER_AMOUNT);

            order.PayMethod = "现金";
            order.OrderState = 2;
            order.DetailList[0].DeliverState = 1;
            // Syncing the same order again updates the existing bill. Cash payment gives type
            // 3000, OrderState 2 becomes SALEBILL_STATE 2, and the line's DeliverState 1 becomes
            // SALEDETAIL_STATE 1 on the one detail row.
            Assert.True(SALEBILLHelper.SynchroOrderBill(_transaction, order));
            bill = SALEBILLHelper.GetSALEBILLDetail(_transaction, bill.SALEBILL_ID.Value);
            Assert.Equal(3000, bill.SALEBILL_TYPE);
            Assert.Equal(2, bill.SALEBILL_STATE);
            var details = _transaction.ExecuteDataTable("SELECT SALEDETAIL_STATE FROM MOBILESERVICE_PLATFORM.T_SALEDETAIL WHERE SALEBILL_ID = @b", new Dictionary<string, object> { { "b", bill.SALEBILL_ID } });
            Assert.Equal(1, Assert.Single(details.Rows.Cast<System.Data.DataRow>())[0].TryParseToInt());

            Assert.True(SALEBILLHelper.DeleteSALEBILL(_transaction, bill.SALEBILL_ID));
            // A deleted bill leaves the QueryType 1 list, yet its detail still loads with state 0.
            Assert.Null(Bill(code));
            Assert.Equal(0, SALEBILLHelper.GetSALEBILLDetail(_transaction, bill.SALEBILL_ID.Value).SALEBILL_STATE);
            Assert.False(SALEBILLHelper.DeleteSALEBILL(_transaction, null));
        }
    }
}
