// GOODSDELIVERHelper: delivery bills saved, listed by supplier, state and day with their tax total, soft-deleted.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class GOODSDELIVERHelperTests
    {
        private const int Supplier = 9115001;
        private readonly Transaction _transaction;

        public GOODSDELIVERHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// Saves a bill for the test supplier with the given code, state, delivery time and tax
        /// amount. The save fills GOODSDELIVER_ID on the returned model.
        /// </summary>
        private GOODSDELIVERModel Add(string code, short state, string date, double tax)
        {
            var bill = new GOODSDELIVERModel { GOODSDELIVER_CODE = code, SUPPLIER_ID = Supplier, DELIVER_STATE = state, DELIVER_DATE = date, ACTUAL_TAXAMOUNT = tax, ACTUAL_AMOUNT = 1 };
            Assert.True(GOODSDELIVERHelper.SynchroGOODSDELIVER(_transaction, bill));
            return bill;
        }

        [Fact]
        public void BillsAreFilteredByStateAndDayAndTotalTheirTax()
        {
            // Only gd115a (state 1, 10:00) and gd115b (state 2, 23:00) fit the search below.
            // gd115c has state 0, and gd115d falls on the next day.
            var first = Add("gd115a", 1, "2023/05/03 10:00:00", 10.5);
            Add("gd115b", 2, "2023/05/03 23:00:00", 4.25);
            Add("gd115c", 0, "2023/05/03 09:00:00", 100);
            Add("gd115d", 1, "2023/05/04 00:00:00", 100);

            int total = 0;
            decimal amount = 0;
            // The end bound "2023/05/03 10:00" still takes in gd115b at 23:00, so the day, not the
            // time, ends the range. Total and amount cover every match, while the page of size 1,
            // sorted by code, holds just gd115a.
            var found = GOODSDELIVERHelper.GetGOODSDELIVERList(_transaction, ref total, ref amount, new SearchModel<GOODSDELIVERModel>
            {
                SearchParameter = new GOODSDELIVERModel { SUPPLIER_ID = Supplier, DELIVER_DATE_Start = "2023/05/03", DELIVER_DATE_End = "2023/05/03 10:00" },
                PageIndex = 1, PageSize = 1, SortStr = "GOODSDELIVER_CODE"
            });
            Assert.Equal(2, total);
            // 14.75 = 10.5 + 4.25, the tax amounts of the two matching bills.
            Assert.Equal(14.75m, amount);
            Assert.Equal("gd115a", Assert.Single(found).GOODSDELIVER_CODE);
            // Naming states 0 and 2 explicitly returns gd115c and gd115b.
            Assert.Equal(2, GOODSDELIVERHelper.GetGOODSDELIVERList(_transaction, new SearchModel<GOODSDELIVERModel>
            {
                SearchParameter = new GOODSDELIVERModel { SUPPLIER_ID = Supplier, DELIVER_STATES = "0,2" }, PageIndex = 1, PageSize = 10
            }).Count);

            first.GOODSDELIVER_DESC = "changed";
            Assert.True(GOODSDELIVERHelper.SynchroGOODSDELIVER(_transaction, first));
            Assert.Equal("changed", GOODSDELIVERHelper.GetGOODSDELIVERDetail(_transaction, first.GOODSDELIVER_ID.Value).GOODSDELIVER_DESC);
            Assert.True(GOODSDELIVERHelper.DeleteGOODSDELIVER(_transaction, first.GOODSDELIVER_ID));
            // Deletion keeps the bill and sets GOODSDELIVER_STATE to 0.
            Assert.Equal(0m, _transaction.ExecuteScalar("SELECT GOODSDELIVER_STATE FROM SELLER_STORAGE.T_GOODSDELIVER WHERE GOODSDELIVER_ID = " + first.GOODSDELIVER_ID));
            Assert.False(GOODSDELIVERHelper.SynchroGOODSDELIVER(_transaction, new GOODSDELIVERModel { GOODSDELIVER_ID = -9115001 }));
            Assert.False(GOODSDELIVERHelper.DeleteGOODSDELIVER(_transaction, null));
        }

        [Fact]
        public void ShippingRepricesChangedLinesOnceAndRaisesThePurchase()
        {
            // This test uses its own Transaction and commits the seed, so DeliveryOrder works on
            // committed rows. The finally block deletes them and commits again, so nothing is left
            // behind.
            var t = new Transaction();
            try
            {
                t.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_PURCHASE (PURCHASE_ID, PURCHASE_CODE, PURCHASE_STATE, PASSPORT_GUID) VALUES (9115101, 'P9115101', 1000, '0')");
                t.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_GOODSDELIVER (GOODSDELIVER_ID, GOODSDELIVER_CODE, PURCHASE_ID, DELIVER_STATE) VALUES (9115101, 'gd9115101', '9115101', 1000)");
                // One line of 2 units, at average price 4.15 and average sell price 5.
                t.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_GOODSDELIVERDETAIL (GOODSDELIVERDETAIL_ID, GOODSDELIVER_ID, DELIVER_TOTALCOUNT, AVERAGE_PRICE, AVERAGE_SELLPRICE, DELIVER_PRICE, DELIVER_SELLPRICE) VALUES (9115101, 9115101, 2, 4.15, 5, 8.3, 10)");
                t.Commit();
                // The order ships 2.5 units of that line.
                var order = new CheckOrderDataModel { OrderId = 9115101, checkOrderDetailList = new System.Collections.Generic.List<CheckOrderDetailModel> { new CheckOrderDetailModel { OrderDetailId = 9115101, STORAGE_COUNT = 2.5m } } };
                string msg = "";
                Assert.True(GOODSDELIVERHelper.DeliveryOrder(t, order, ref msg));
                // The old count 2 moves to TOTAL_COUNT and DELIVER_TOTALCOUNT becomes 2.5. Prices
                // are redone from the averages: 2.5 × 4.15 = 10.375, stored as 10.38, and 2.5 × 5
                // = 12.5.
                Assert.Equal(new[] { 2m, 2.5m, 10.38m, 12.5m }, t.ExecuteDataTable("SELECT TOTAL_COUNT, DELIVER_TOTALCOUNT, DELIVER_PRICE, DELIVER_SELLPRICE FROM SELLER_STORAGE.T_GOODSDELIVERDETAIL WHERE GOODSDELIVERDETAIL_ID = 9115101").Rows[0].ItemArray.Select(System.Convert.ToDecimal));
                // Bill and purchase both reach state 3050. The bill's tax and plain totals equal
                // the repriced line's 10.38 and 12.5, and PASSPORT_GUID goes from '0' to 1.
                Assert.Equal(new[] { 3050m, 10.38m, 12.5m, 3050m, 1m }, t.ExecuteDataTable(@"SELECT D.DELIVER_STATE, D.ACTUAL_TAXAMOUNT, D.ACTUAL_AMOUNT, P.PURCHASE_STATE, P.PASSPORT_GUID
                    FROM SELLER_STORAGE.T_GOODSDELIVER D, SELLER_STORAGE.T_PURCHASE P WHERE D.GOODSDELIVER_ID = 9115101 AND P.PURCHASE_ID = 9115101").Rows[0].ItemArray.Select(System.Convert.ToDecimal));
                // A second delivery of the same order is refused, with the already-shipped message
                // in msg.
                Assert.False(GOODSDELIVERHelper.DeliveryOrder(t, order, ref msg));
                Assert.Equal("订单已发货", msg);
                order.OrderId = -9115101;
                // An order id with no bill gives the not-found message.
                Assert.False(GOODSDELIVERHelper.DeliveryOrder(t, order, ref msg));
                Assert.Equal("订单不存在", msg);
            }
            finally
            {
                t.ExecuteNonQuery("DELETE FROM SELLER_STORAGE.T_GOODSDELIVERDETAIL WHERE GOODSDELIVERDETAIL_ID = 9115101");
                t.ExecuteNonQuery("DELETE FROM SELLER_STORAGE.T_GOODSDELIVER WHERE GOODSDELIVER_ID = 9115101");
                t.ExecuteNonQuery("DELETE FROM SELLER_STORAGE.T_PURCHASE WHERE PURCHASE_ID = 9115101");
                t.Commit();
                t.Release();
            }
        }
    }
}
