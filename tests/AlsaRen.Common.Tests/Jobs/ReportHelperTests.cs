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
            _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_PURCHASE (PURCHASE_ID, PURCHASE_DATE, PURCHASE_STATE, SELLER_ID, WAREHOUSE_ID, PURCHASE_DESC)
                SELECT 9255001, TO_DATE('2024/03/05 10:00:00','YYYY/MM/DD HH24:MI:SS'), 2, 9255, 9255001, 'in' FROM DUAL UNION ALL
                SELECT 9255002, TO_DATE('2024/03/06 23:00:00','YYYY/MM/DD HH24:MI:SS'), 2, 9255, 9255001, 'late' FROM DUAL UNION ALL
                SELECT 9255003, TO_DATE('2024/03/05 11:00:00','YYYY/MM/DD HH24:MI:SS'), 9, 9255, 9255001, 'state' FROM DUAL");
            _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_PURCHASEDETAIL (PURCHASEDETAIL_ID, PURCHASE_ID, TOTAL_TAXPRICE)
                SELECT 9255001, 9255001, 10.5 FROM DUAL UNION ALL SELECT 9255002, 9255001, 4 FROM DUAL");

            var list = ReportHelper.GetPurchaseReportList(_transaction, 9255, 9255001, 1000, 1, "9255001", null, null, "2",
                new DateTime(2024, 3, 5), new DateTime(2024, 3, 5), null, null);
            var row = Assert.Single(list);
            Assert.Equal("in", row.PurchaseDesc);
            Assert.Equal("wh255", row.WarehouseName);
            Assert.Equal(14.5m, row.OrderAmount);
            Assert.Equal(2, ReportHelper.GetPurchaseReportList(_transaction, 9255, 9255001, 1000, null, "9255001", null, null, "2",
                new DateTime(2024, 3, 5), new DateTime(2024, 3, 6), null, null).Count);

            Assert.Empty(ReportHelper.GetPurchaseReportList(_transaction, 9255, 9255001, 4000, null, "9255001", null, null, null, null, null, null, null));
            Assert.Empty(ReportHelper.GetPurchaseReportList(_transaction, 9255, 9255001, 1000, null, "", null, null, null, null, null, null, null));
        }

        [Fact]
        public void AccountedBillsOfOneWarehouseAreSummedPerSupplierWithATotalRow()
        {
            foreach (int b in new[] { 9255011, 9255012 })
            {
                var p = new Dictionary<string, object> { { "b", b } };
                _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_BILL (BILL_ID, ACCOUNTED_TYPE, WAREHOUSE_ID, SUPPLIER_NAME, SETTLEMENT_PERIOD) VALUES (@b, 1, @b, 'unit255', '2024-03-01')", p);
                _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_ACCEPTANCE (ACCEPTANCE_ID, SUPPLIER_ID, SUPPLIER_NAME) VALUES (@b, 9255, 'sup255')", p);
                _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_TAILDIFFERENCE (TAILDIFFERENCE_ID, BILL_ID, TABLE_NAME, TABLE_ID) VALUES (@b, @b, 'T_ACCEPTANCE', @b)", p);
                _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_ACCEPTANCEDETAIL (ACCEPTANCEDETAIL_ID, ACCEPTANCE_ID, ACCOUNT_AMOUNT, ACCOUNT_TAXAMOUNT) VALUES (@b, @b, 100, 113)", p);
            }

            var list = ReportHelper.GetAccountedBillList(_transaction, "1", 9255011, null, "unit255", "2024-03", "2024-03-31");
            Assert.Equal(2, list.Count);
            Assert.Equal("sup255", list[0].SupplierName);
            Assert.Equal("2024-03", list[0].SettlementPeriod);
            Assert.Equal("9255011", list[0].BillIds);
            Assert.Equal(13m, list[0].TaxAmount);
            Assert.Equal("合计", list[1].CustomerUnit);
            Assert.Equal(113m, list[1].BillTaxAmount);
        }
    }
}
