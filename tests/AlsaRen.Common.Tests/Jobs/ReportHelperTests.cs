/*
 * Seeds purchase, bill, acceptance and delivery rows straight through the shared transaction, then
 * checks what ReportHelper's report queries build from them. Every id and the seller 9255 start
 * with 9255, which keeps these rows apart from other classes' rows. The purchase report sums
 * detail lines per purchase and filters by state, whole-day dates and the id string naming user
 * 9255001. The bill, settlement and delivery reports are checked for per-supplier or per-line rows
 * followed by a total row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod.Seller;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class ReportHelperTests
    {
        private readonly Transaction _transaction;

        public ReportHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void PurchaseReportSumsOrderLinesAndAppliesStateDateAndUserRules()
        {
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_FRAMEWORK.T_USER (USER_ID, USER_NAME) VALUES (9255001, 'u255')");
            _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_WAREHOUSE (WAREHOUSE_ID, WAREHOUSE_NAME, WAREHOUSE_TYPE) VALUES (9255001, 'wh255', 1)");
            // There are three purchases: 'in' on the 5th at state 2, 'late' on the 6th at 23:00 at
            // state 2, and 'state' on the 5th at state 9. Only 'in' gets detail lines.
            _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_PURCHASE (PURCHASE_ID, PURCHASE_DATE, PURCHASE_STATE, SELLER_ID, WAREHOUSE_ID, PURCHASE_DESC)
                SELECT 9255001, TO_DATE('2024/03/05 10:00:00','YYYY/MM/DD HH24:MI:SS'), 2, 9255, 9255001, 'in' FROM DUAL UNION ALL
                SELECT 9255002, TO_DATE('2024/03/06 23:00:00','YYYY/MM/DD HH24:MI:SS'), 2, 9255, 9255001, 'late' FROM DUAL UNION ALL
                SELECT 9255003, TO_DATE('2024/03/05 11:00:00','YYYY/MM/DD HH24:MI:SS'), 9, 9255, 9255001, 'state' FROM DUAL");
            _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_PURCHASEDETAIL (PURCHASEDETAIL_ID, PURCHASE_ID, TOTAL_TAXPRICE)
                SELECT 9255001, 9255001, 10.5 FROM DUAL UNION ALL SELECT 9255002, 9255001, 4 FROM DUAL");

            // With state "2" and a range from the 5th to the 5th, 'state' fails the state filter
            // and 'late' fails the date, leaving 'in'. Its two lines add up to 10.5 + 4 = 14.5.
            var list = ReportHelper.GetPurchaseReportList(_transaction, 9255, 9255001, 1000, 1, "9255001", null, null, "2",
                new DateTime(2024, 3, 5), new DateTime(2024, 3, 5), null, null);
            var row = Assert.Single(list);
            Assert.Equal("in", row.PurchaseDesc);
            Assert.Equal("wh255", row.WarehouseName);
            Assert.Equal(14.5m, row.OrderAmount);
            // Widening the end to the 6th takes in 'late' at 23:00, so the end date covers its
            // whole day.
            Assert.Equal(2, ReportHelper.GetPurchaseReportList(_transaction, 9255, 9255001, 1000, null, "9255001", null, null, "2",
                new DateTime(2024, 3, 5), new DateTime(2024, 3, 6), null, null).Count);

            // 4000 in place of 1000 returns nothing, even with the later filters left null.
            Assert.Empty(ReportHelper.GetPurchaseReportList(_transaction, 9255, 9255001, 4000, null, "9255001", null, null, null, null, null, null, null));
            // An empty id string returns nothing rather than every user's purchases.
            Assert.Empty(ReportHelper.GetPurchaseReportList(_transaction, 9255, 9255001, 1000, null, "", null, null, null, null, null, null, null));
        }

        [Fact]
        public void AccountedBillsOfOneWarehouseAreSummedPerSupplierWithATotalRow()
        {
            // Two identical bills are seeded. Each has its own warehouse with the bill's id, an
            // acceptance of supplier sup255, a tail-difference link, and one line with
            // ACCOUNT_AMOUNT 100 and ACCOUNT_TAXAMOUNT 113.
            foreach (int b in new[] { 9255011, 9255012 })
            {
                // Each id is bound as @b, so one set of statements serves both bills.
                var p = new Dictionary<string, object> { { "b", b } };
                _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_BILL (BILL_ID, ACCOUNTED_TYPE, WAREHOUSE_ID, SUPPLIER_NAME, SETTLEMENT_PERIOD) VALUES (@b, 1, @b, 'unit255', '2024-03-01')", p);
                _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_ACCEPTANCE (ACCEPTANCE_ID, SUPPLIER_ID, SUPPLIER_NAME) VALUES (@b, 9255, 'sup255')", p);
                _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_TAILDIFFERENCE (TAILDIFFERENCE_ID, BILL_ID, TABLE_NAME, TABLE_ID) VALUES (@b, @b, 'T_ACCEPTANCE', @b)", p);
                _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_ACCEPTANCEDETAIL (ACCEPTANCEDETAIL_ID, ACCEPTANCE_ID, ACCOUNT_AMOUNT, ACCOUNT_TAXAMOUNT) VALUES (@b, @b, 100, 113)", p);
            }

            // Filtering on warehouse 9255011 keeps only the first bill, which gives one supplier
            // row and the total row.
            var list = ReportHelper.GetAccountedBillList(_transaction, "1", 9255011, null, "unit255", "2024-03", "2024-03-31");
            Assert.Equal(2, list.Count);
            Assert.Equal("sup255", list[0].SupplierName);
            // The stored '2024-03-01' period comes back cut to '2024-03'.
            Assert.Equal("2024-03", list[0].SettlementPeriod);
            Assert.Equal("9255011", list[0].BillIds);
            // TaxAmount is 113 - 100 = 13. The total row's BillTaxAmount is the single bill's 113,
            // so the second bill is left out.
            Assert.Equal(13m, list[0].TaxAmount);
            Assert.Equal("合计", list[1].CustomerUnit);
            Assert.Equal(113m, list[1].BillTaxAmount);
        }

        [Fact]
        public void SettlementPrintTakesInvoiceAmountsOfTailDifferenceAcceptancesAndAddsTotals()
        {
            // Supplier sup has one commodity type. The bill links through two tail-difference rows
            // to acceptances GD1 and GD2, each with one detail line: cola and tea.
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_SELLERCOMMODITYTYPE (SELLERCOMMODITYTYPE_ID, TYPE_NAME) VALUES (9255101, 'food')");
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_SUPPLIER (SUPPLIER_ID, SUPPLIER_NAME, SUPPLIER_TYPE) VALUES (9255101, 'sup', 9255101)");
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_BILL (BILL_ID, ACCOUNTED_TYPE, SUPPLIER_NAME, SETTLEMENT_PERIOD) VALUES (9255101, 1, 'unit', '2024-03-01')");
            _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_ACCEPTANCE (ACCEPTANCE_ID, SUPPLIER_ID, SUPPLIER_NAME, ACCEPTANCE_STATE, GOODSDELIVER_CODE)
                VALUES (9255101, 9255101, 'sup', 1, 'GD1'), (9255102, 9255101, 'sup', 1, 'GD2')");
            _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_TAILDIFFERENCE (TAILDIFFERENCE_ID, BILL_ID, TABLE_NAME, TABLE_ID, TAIL_DIFFERENCE)
                VALUES (9255101, 9255101, 'T_ACCEPTANCE', 9255101, 2000), (9255102, 9255101, 'T_ACCEPTANCE', 9255102, 1000)");
            _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_ACCEPTANCEDETAIL (ACCEPTANCEDETAIL_ID, ACCEPTANCE_ID, COMMODITY_NAME, TOTAL_COUNT, STORAGE_COUNT, STORAGE_PRICE,
                STORAGE_PURCHASEPRICE, INVOICE_TAXAMOUNT, INVOICE_AMOUNT, DUTY_PARAGRAPH, SELLDUTY_PARAGRAPH, ACCOUNT_AMOUNT, ACCOUNT_TAXAMOUNT)
                VALUES (9255101, 9255101, 'cola', 2, 2, 113, 100, 120, 110, 13, 9, 100, 113), (9255102, 9255102, 'tea', 1, 1, 50, 40, 60, 55, 13, 9, 40, 50)");

            Assert.Equal("sup", ReportHelper.GetAccountedBillDetail(_transaction, "9255101", 9255101).SupplierName);
            var tax = ReportHelper.GetTaxStatisticsList(_transaction, "9255101", 9255101);
            Assert.Equal(new[] { 170m, 170m }, tax.Select(t => t.BillTaxAmount));
            Assert.Equal(20m, tax[1].TaxAmount);
            // The goods list gives the cola and tea lines in order, then a total row named 合计
            // whose StoragePrice is a numeric string.
            var goods = ReportHelper.GetAcceptanceGoodsList(_transaction, "9255101", 9255101);
            Assert.Equal(new[] { "cola", "tea", "合计" }, goods.Select(g => g.CommodityName));
            Assert.Equal(new[] { 9m, 13m }, goods.Take(2).Select(g => g.DutyParagraph));
            Assert.Equal(170m, decimal.Parse(goods[2].StoragePrice));
            var projects = ReportHelper.GetPaymentProjectList(_transaction, "9255101", 9255101);
            Assert.Equal(3, projects.Count);
            Assert.Equal(140m, projects[2].BillAmount);
            // The acceptance bill list gives GD1 and GD2, then a total row. Its BillTaxAmount of
            // 163 is the two detail lines' 113 + 50.
            var bills = ReportHelper.GetAcceptanceBillList(_transaction, "9255101", 9255101);
            Assert.Equal(new[] { "GD1", "GD2", "合计" }, bills.Select(b => b.GoodsDeliverCode));
            Assert.Equal(163m, bills[2].BillTaxAmount);
        }

        [Fact]
        public void DeliverReportOfASupplierWarehouseAlsoListsItsUnorderedGoods()
        {
            // One warehouse and supplier, two deliveries on the 5th at states 3000 and 9000 with 3
            // and 7 colas, and role prices that tie both cola and water to this supplier and
            // warehouse.
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_WAREHOUSE (WAREHOUSE_ID, WAREHOUSE_NAME, WAREHOUSE_TYPE) VALUES (9255201, 'wh', 1)");
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_SUPPLIER (SUPPLIER_ID, SUPPLIER_NAME) VALUES (9255201, 'sup2')");
            _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_GOODSDELIVER (GOODSDELIVER_ID, DELIVER_DATE, DELIVER_STATE, SELLER_ID, WAREHOUSE_ID)
                VALUES (9255201, TO_DATE('2024/03/05','YYYY/MM/DD'), 3000, 9255, 9255201), (9255202, TO_DATE('2024/03/05','YYYY/MM/DD'), 9000, 9255, 9255201)");
            _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_GOODSDELIVERDETAIL (GOODSDELIVERDETAIL_ID, GOODSDELIVER_ID, SUPPLIER_ID, SUPPLIER_NAME, COMMODITY_NAME, COMMODITY_BARCODE, DELIVER_TOTALCOUNT, DELIVER_PRICE)
                VALUES (9255201, 9255201, 9255201, 'sup2', 'cola', 'B9255201', 3, 9.5), (9255202, 9255202, 9255201, 'sup2', 'cola', 'B9255201', 7, 20)");
            _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_SELLERCOMMODITY (SELLERCOMMODITY_ID, COMMODITY_NAME, COMMODITY_BARCODE, COMMODITY_STATE)
                VALUES (9255201, 'cola', 'B9255201', 1), (9255202, 'water', 'B9255202', 1)");
            _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_ROLEPRICE (ROLEPRICE_ID, SELLERCOMMODITY_ID, SUPPLIER_ID, WAREHOUSE_ID, UPPER_STATE)
                VALUES (9255201, 9255201, 9255201, 9255201, 1), (9255202, 9255202, 9255201, 9255201, 1)");

            // Rows come back as cola, water, then a total row with a null name. Only the 3 colas
            // of the state-3000 delivery are counted, not the 7 of the state-9000 one. Water
            // appears with 0 because it has a role price but no delivery.
            var list = ReportHelper.GetDeliverReportList(_transaction, 9255, null, 9255201, null, "9255201", "1", "2024/03/01", "2024/03/31");
            Assert.Equal(new[] { "cola", "water", null }, list.Select(r => r.CommodityName));
            Assert.Equal(new[] { 3m, 0m, 3m }, list.Select(r => r.OrderCount));
            Assert.Equal(9.5m, list[2].OrderAmount);
        }
    }
}
