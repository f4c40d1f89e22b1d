// PURCHASEHelper: purchase orders saved, listed by supplier, state list and whole-day range, soft-deleted;
// an order's lines split into one delivery bill a supplier, costed at the warehouse's role price.
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class PURCHASEHelperTests
    {
        private const int Supplier = 9158001;
        private readonly Transaction _transaction;

        public PURCHASEHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// Saves an order for the test supplier with a fixed amount of 12.5 and returns the model,
        /// which now holds its id.
        /// </summary>
        private PURCHASEModel Add(string code, int state, string date)
        {
            var order = new PURCHASEModel { PURCHASE_CODE = code, SUPPLIER_ID = Supplier, PURCHASE_STATE = state, PURCHASE_DATE = date, PURCHASE_AMOUNT = 12.5 };
            Assert.True(PURCHASEHelper.SynchroPURCHASE(_transaction, order));
            return order;
        }

        [Fact]
        public void OrdersAreListedByStateAndDayThenSoftDeleted()
        {
            // Of the four orders, c has a state outside the list and d falls on the next day, so
            // only a and b should match.
            var first = Add("p158a", 1, "2023/05/03 23:59:00");
            Add("p158b", 2, "2023/05/03 08:00:00");
            Add("p158c", 3, "2023/05/03 08:00:00");
            Add("p158d", 1, "2023/05/04 00:00:00");

            int total = 0;
            // The end value carries 12:00, yet order a at 23:59 is counted, so the end covers the
            // whole day; sorting by code puts p158a first.
            var found = PURCHASEHelper.GetPURCHASEList(_transaction, ref total, new SearchModel<PURCHASEModel>
            {
                SearchParameter = new PURCHASEModel { SUPPLIER_ID = Supplier, PURCHASE_STATES = "1,2", PURCHASE_DATE_Start = "2023/05/03", PURCHASE_DATE_End = "2023/05/03 12:00" },
                SortStr = "PURCHASE_CODE", PageIndex = 1, PageSize = 10
            });
            Assert.Equal(2, total);
            Assert.Equal("p158a", found[0].PURCHASE_CODE);
            Assert.Equal(12.5, found[0].PURCHASE_AMOUNT);
            // An empty search model returns no rows rather than all of them.
            Assert.Empty(PURCHASEHelper.GetPURCHASEList(_transaction, ref total, new SearchModel<PURCHASEModel> { SearchParameter = new PURCHASEModel(), PageIndex = 1, PageSize = 10 }));

            // The delete sets the state to 0; an unknown id fails both the save and the delete.
            Assert.True(PURCHASEHelper.DeletePURCHASE(_transaction, first.PURCHASE_ID));
            Assert.Equal(0, PURCHASEHelper.GetPURCHASEDetail(_transaction, first.PURCHASE_ID.Value).PURCHASE_STATE);
            Assert.False(PURCHASEHelper.SynchroPURCHASE(_transaction, new PURCHASEModel { PURCHASE_ID = -9158001 }));
            Assert.False(PURCHASEHelper.DeletePURCHASE(_transaction, -9158001));
        }
            [Fact]
        public void OrderLinesSplitIntoOneDeliveryBillASupplier()
        {
            // The order's state 1010 is copied onto every bill.
            var order = Add("p158e", 1010, "2023/05/05 09:00:00");
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_SUPPLIER (SUPPLIER_ID, SUPPLIER_NAME) VALUES (9158101, 'farm')");
            // Only commodity 9158101 has a role price at warehouse 9158101, with a taxed price of
            // 12.5.
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_ROLEPRICE (ROLEPRICE_ID, SELLERCOMMODITY_ID, WAREHOUSE_ID, SELLTAXPRICE, SELLPRICE) VALUES (9158101, 9158101, 9158101, 12.5, 11)");
            // The price table passed to CreateDeliverBill holds that single row.
            var prices = _transaction.ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_ROLEPRICE WHERE SELLERCOMMODITY_ID IN (9158101,9158102,9158103) AND WAREHOUSE_ID = 9158101");
            // Rice and salt come from supplier 9158101 and oil from 9158102, so two bills are
            // expected.
            var lines = new List<PURCHASEDETAILModel>
            {
                new PURCHASEDETAILModel { PURCHASE_ID = order.PURCHASE_ID, SUPPLIER_ID = 9158101, SELLERCOMMODITY_ID = 9158101, COMMODITY_NAME = "rice", TOTAL_COUNT = 2, TOTAL_TAXPRICE = 21, TOTAL_PRICE = 20 },
                new PURCHASEDETAILModel { PURCHASE_ID = order.PURCHASE_ID, SUPPLIER_ID = 9158101, SELLERCOMMODITY_ID = 9158102, COMMODITY_NAME = "salt", TOTAL_COUNT = 1, TOTAL_TAXPRICE = 3, TOTAL_PRICE = 3 },
                new PURCHASEDETAILModel { PURCHASE_ID = order.PURCHASE_ID, SUPPLIER_ID = 9158102, SELLERCOMMODITY_ID = 9158103, COMMODITY_NAME = "oil", TOTAL_COUNT = 1, TOTAL_TAXPRICE = 8, TOTAL_PRICE = 7 },
            };
            var bills = PURCHASEHelper.CreateDeliverBill(_transaction, order, lines, 1, "", "", prices);

            // One bill per supplier, ordered by supplier id.
            Assert.Equal(new int?[] { 9158101, 9158102 }, bills.Select(o => o.SUPPLIER_ID));
            Assert.Equal("farm", bills[0].SUPPLIER_NAME);
            // The bill total is the sum of the lines' TOTAL_TAXPRICE: rice 21 plus salt 3 gives
            // 24.
            Assert.Equal(24, bills[0].ACTUAL_TAXAMOUNT);
            Assert.All(bills, o => Assert.Equal((short?)1010, o.DELIVER_STATE));
            var detail = _transaction.ExecuteDataTable("SELECT COMMODITY_NAME, DELIVER_TAXCOST FROM SELLER_STORAGE.T_GOODSDELIVERDETAIL WHERE GOODSDELIVER_ID = " + bills[0].GOODSDELIVER_ID + " ORDER BY COMMODITY_NAME").Rows;
            // Rice is costed at the role price, 2 × 12.5 = 25, while salt has no role price, so
            // its cost is empty and the string join renders it as "salt:".
            Assert.Equal(new[] { "rice:25", "salt:" }, detail.Cast<System.Data.DataRow>().Select(r => r[0] + ":" + r[1]));
        }
    }
}
