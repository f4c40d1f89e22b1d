// ACCEPTANCEHelper: acceptances saved with their dates as numbers, listed by date range and
// state (deleted ones hidden unless asked for), found by delivery, and soft-deleted; priced by
// the supplier's discount in force on the acceptance date, or at storage prices without one; a
// delivery is checked in once, a short line flagging its purchase.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class ACCEPTANCEHelperTests
    {
        private readonly Transaction _transaction;

        public ACCEPTANCEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// Lists the acceptances matching the filter, first page of ten sorted by ACCEPTANCE_ID. It
        /// returns only their ids, so whole result sets can be compared.
        /// </summary>
        private int?[] Ids(ACCEPTANCEModel filter)
        {
            int total = 0;
            return ACCEPTANCEHelper.GetACCEPTANCEList(_transaction, ref total, new SearchModel<ACCEPTANCEModel> { SearchParameter = filter, PageIndex = 1, PageSize = 10, SortStr = "ACCEPTANCE_ID" })
                .Select(a => a.ACCEPTANCE_ID).ToArray();
        }

        [Fact]
        public void AcceptancesAreSavedListedByDateAndStateAndSoftDeleted()
        {
            // Both acceptances share supplier 9522001 but differ in delivery, date and state, so
            // each filter below picks out one of them.
            var march5 = new ACCEPTANCEModel { SUPPLIER_ID = 9522001, GOODSDELIVER_ID = 9522001, ACCEPTANCE_DATE = "2024/03/05 14:07:09", ACCEPTANCE_STATE = 1000 };
            var march7 = new ACCEPTANCEModel { SUPPLIER_ID = 9522001, GOODSDELIVER_ID = 9522002, ACCEPTANCE_DATE = "2024/03/07 08:00:00", ACCEPTANCE_STATE = 2000 };
            Assert.True(ACCEPTANCEHelper.SynchroACCEPTANCE(_transaction, march5));
            Assert.True(ACCEPTANCEHelper.SynchroACCEPTANCE(_transaction, march7));
            // Dates are kept as yyyyMMddHHmmss numbers.
            Assert.Equal(20240305140709m, System.Convert.ToDecimal(_transaction.ExecuteDataTable("SELECT ACCEPTANCE_DATE FROM SELLER_STORAGE.T_ACCEPTANCE WHERE ACCEPTANCE_ID = " + march5.ACCEPTANCE_ID).Rows[0][0]));

            // The day range 03/05 to 03/06 takes the 03/05 14:07 acceptance but not the 03/07 one.
            Assert.Equal(new[] { march5.ACCEPTANCE_ID }, Ids(new ACCEPTANCEModel { SUPPLIER_ID = 9522001, ACCEPTANCE_DATE_Start = "2024/03/05", ACCEPTANCE_DATE_End = "2024/03/06" }));
            // ACCEPTANCE_STATES is a comma list; the stray x entry and the space don't stop 2000
            // from matching.
            Assert.Equal(new[] { march7.ACCEPTANCE_ID }, Ids(new ACCEPTANCEModel { SUPPLIER_ID = 9522001, ACCEPTANCE_STATES = "2000, x" }));
            // With null as the second argument, the acceptance is found by its delivery id,
            // 9522002.
            Assert.Equal(march7.ACCEPTANCE_ID, ACCEPTANCEHelper.GetACCEPTANCEDetail(_transaction, null, 9522002).ACCEPTANCE_ID);

            Assert.True(ACCEPTANCEHelper.DeleteACCEPTANCE(_transaction, march5.ACCEPTANCE_ID));
            Assert.Equal(new[] { march7.ACCEPTANCE_ID }, Ids(new ACCEPTANCEModel { SUPPLIER_ID = 9522001 }));
            // Delete sets the state to 0. The default list then hides the acceptance, and asking
            // for state 0 brings it back.
            Assert.Equal(new[] { march5.ACCEPTANCE_ID }, Ids(new ACCEPTANCEModel { SUPPLIER_ID = 9522001, ACCEPTANCE_STATES = "0" }));
            // An id that matches no row makes the save fail.
            Assert.False(ACCEPTANCEHelper.SynchroACCEPTANCE(_transaction, new ACCEPTANCEModel { ACCEPTANCE_ID = -9522001 }));
        }

        [Fact]
        public void AcceptancesArePricedByTheSupplierDiscountInForceThen()
        {
            // Supplier 9526001 has a rate of 90 effective from 2024-01-01 and a rate of 80 from
            // 2024-04-01, so on the 2024-03-05 acceptance date only the 90 is in force. Supplier
            // 9526002 has no rate at all.
            _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_SUPPLIERSETTLEMENT (SUPPLIERSETTLEMENT_ID, SUPPLIER_ID, DISCOUNT_RATE, EFFECTIVE_DATE, SUPPLIERPRICE_TYPE)
                VALUES (9526001, 9526001, 90, 20240101000000, 2000), (9526002, 9526001, 80, 20240401000000, 1000)");
            var discounted = new ACCEPTANCEModel { SUPPLIER_ID = 9526001, ACCEPTANCE_DATE = "2024/03/05 14:00:00", ACCEPTANCE_STATE = 1000 };
            var plain = new ACCEPTANCEModel { SUPPLIER_ID = 9526002, ACCEPTANCE_DATE = "2024/03/05 14:00:00", ACCEPTANCE_STATE = 1000 };
            Assert.True(ACCEPTANCEHelper.SynchroACCEPTANCE(_transaction, discounted));
            Assert.True(ACCEPTANCEHelper.SynchroACCEPTANCE(_transaction, plain));
            // Both lines get the same figures, so the supplier's discount is their only
            // difference: unit prices 10, 8 and 5, a count of 3, and storage amounts 30 and 24.
            _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_ACCEPTANCEDETAIL (ACCEPTANCEDETAIL_ID, ACCEPTANCE_ID, AVERAGE_PRICE, AVERAGE_PURCHASEPRICE, BILL_AVERAGEPRICE, TOTAL_COUNT, STORAGE_PRICE, STORAGE_PURCHASEPRICE)
                VALUES (9526001, @a, 10, 8, 5, 3, 30, 24), (9526002, @b, 10, 8, 5, 3, 30, 24)", new System.Collections.Generic.Dictionary<string, object> { { "a", discounted.ACCEPTANCE_ID }, { "b", plain.ACCEPTANCE_ID } });

            // The two overloads take either an acceptance id with a supplier id, or a supplier id
            // with a date range. Each one prices the lines of its acceptance.
            ACCEPTANCEHelper.CalculatePrice(_transaction, discounted.ACCEPTANCE_ID, 9526001);
            ACCEPTANCEHelper.CalculatePrice(_transaction, "9526002", "2024/03/05", "2024/03/05");
            var rows = _transaction.ExecuteDataTable("SELECT ACCOUNT_TAXPRICE, ACCOUNT_PRICE, ACCOUNT_TAXAMOUNT, ACCOUNT_AMOUNT FROM SELLER_STORAGE.T_ACCEPTANCEDETAIL WHERE ACCEPTANCEDETAIL_ID IN (9526001, 9526002) ORDER BY ACCEPTANCEDETAIL_ID").Rows;
            // At a rate of 90, 10 × 0.9 = 9 and 5 × 0.9 = 4.5 per unit, and multiplied by the
            // count of 3 these give 27 and 13.5.
            Assert.Equal(new[] { 9m, 4.5m, 27m, 13.5m }, rows[0].ItemArray.Select(System.Convert.ToDecimal));
            // Without a discount, the account prices and amounts equal the storage ones: 10, 8, 30
            // and 24.
            Assert.Equal(new[] { 10m, 8m, 30m, 24m }, rows[1].ItemArray.Select(System.Convert.ToDecimal));
        }

        [Fact]
        public void DeliveryIsAcceptedOnceWithShortLinesFlaggingThePurchase()
        {
            // This test uses its own transaction and commits its setup, so these rows outlive it
            // and the finally block has to remove them.
            var t = new Transaction();
            try
            {
                t.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_PURCHASE (PURCHASE_ID, PURCHASE_CODE, PURCHASE_STATE) VALUES (9526101, 'P9526101', 3000)");
                t.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_WAREHOUSE (WAREHOUSE_ID, WAREHOUSE_TYPE) VALUES (9526101, 1)");
                t.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USER (USER_ID, USER_NAME) VALUES (9526101, 'checker')");
                // Delivery 9526101, in state 3050, points at purchase 9526101, warehouse 9526101
                // and supplier 9526101. That supplier's rate of 90 from 2024-01-01 prices the
                // acceptance.
                t.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_GOODSDELIVER (GOODSDELIVER_ID, PURCHASE_ID, SUPPLIER_ID, WAREHOUSE_ID, DELIVER_STATE) VALUES (9526101, '9526101', 9526101, 9526101, 3050)");
                t.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_GOODSDELIVERDETAIL (GOODSDELIVERDETAIL_ID, GOODSDELIVER_ID, DELIVER_TOTALCOUNT, AVERAGE_PRICE, AVERAGE_SELLPRICE)
                    VALUES (9526101, 9526101, 10, 3, 2.5), (9526102, 9526101, 5, 4, 3)");
                t.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_SUPPLIERSETTLEMENT (SUPPLIERSETTLEMENT_ID, SUPPLIER_ID, DISCOUNT_RATE, EFFECTIVE_DATE, SUPPLIERPRICE_TYPE) VALUES (9526101, 9526101, 90, 20240101000000, 2000)");
                t.Commit();
                // The first line takes all 10 delivered; the second takes 4 of 5 and is the short
                // line.
                var check = new CheckOrderDataModel { MemberShipId = 9526101, OrderId = 9526101, checkOrderDetailList = new System.Collections.Generic.List<CheckOrderDetailModel> {
                    new CheckOrderDetailModel { OrderDetailId = 9526101, STORAGE_COUNT = 10 }, new CheckOrderDetailModel { OrderDetailId = 9526102, STORAGE_COUNT = 4 } } };
                ACCEPTANCEModel accepted = null;
                Assert.True(ACCEPTANCEHelper.CheckOrder(t, check, ref accepted));
                // STAFF_NAME comes from the T_USER row whose id is the MemberShipId, and
                // PURCHASE_CODE comes from the delivery's purchase.
                Assert.Equal("checker/P9526101", accepted.STAFF_NAME + "/" + accepted.PURCHASE_CODE);
                var rows = t.ExecuteDataTable("SELECT STORAGE_PRICE, ACCOUNT_TAXAMOUNT, ACCOUNT_AMOUNT FROM SELLER_STORAGE.T_ACCEPTANCEDETAIL WHERE GOODSDELIVER_ID = 9526101 ORDER BY GOODSDELIVERDETAIL_ID").Rows;
                // Lines are priced by stored counts, not delivered ones. The first line gives 10 ×
                // 3 = 30, 30 × 0.9 = 27 and 10 × 2.5 × 0.9 = 22.5. The second gives 4 × 4 = 16, 16
                // × 0.9 = 14.4 and 4 × 3 × 0.9 = 10.8.
                Assert.Equal(new[] { 30m, 27m, 22.5m, 16m, 14.4m, 10.8m }, rows.Cast<System.Data.DataRow>().SelectMany(r => r.ItemArray).Select(System.Convert.ToDecimal));
                // After the check, the delivery and the purchase are both at state 4000, and with
                // one line short the purchase's PASSPORT_GUID is 2.
                Assert.Equal("4000/4000/2", t.ExecuteDataTable(@"SELECT D.DELIVER_STATE || '/' || P.PURCHASE_STATE || '/' || P.PASSPORT_GUID FROM SELLER_STORAGE.T_GOODSDELIVER D, SELLER_STORAGE.T_PURCHASE P
                    WHERE D.GOODSDELIVER_ID = 9526101 AND P.PURCHASE_ID = 9526101").Rows[0][0]);
                ACCEPTANCEModel again = null;
                // A second check of the same delivery returns false, yet it hands back the
                // acceptance made by the first check.
                Assert.False(ACCEPTANCEHelper.CheckOrder(t, check, ref again));
                Assert.Equal(accepted.ACCEPTANCE_ID, again.ACCEPTANCE_ID);
            }
            finally
            {
                // by key alone: the shared test transaction holds rows of these tables
                foreach (string table in new[] { "ACCEPTANCEDETAIL", "ACCEPTANCE", "GOODSDELIVERDETAIL", "GOODSDELIVER" })
                    foreach (System.Data.DataRow row in t.ExecuteDataTable($"SELECT {table}_ID FROM SELLER_STORAGE.T_{table} WHERE GOODSDELIVER_ID = 9526101").Rows)
                        t.ExecuteNonQuery($"DELETE FROM SELLER_STORAGE.T_{table} WHERE {table}_ID = {row[0]}");
                t.ExecuteNonQuery("DELETE FROM SELLER_STORAGE.T_PURCHASE WHERE PURCHASE_ID = 9526101");
                t.ExecuteNonQuery("DELETE FROM SELLER_STORAGE.T_WAREHOUSE WHERE WAREHOUSE_ID = 9526101");
                t.ExecuteNonQuery("DELETE FROM PLATFORM_FRAMEWORK.T_USER WHERE USER_ID = 9526101");
                t.ExecuteNonQuery("DELETE FROM SELLER_STORAGE.T_SUPPLIERSETTLEMENT WHERE SUPPLIERSETTLEMENT_ID = 9526101");
                // The deletes are committed before the transaction is released, which undoes the
                // committed setup.
                t.Commit();
                t.Release();
            }
        }
    }
}
