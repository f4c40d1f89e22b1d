// SENDRECPROINSTHelper: dispatch orders saved, listed by supplier, state list and whole-day range, soft-deleted.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SENDRECPROINSTHelperTests
    {
        /// <summary>
        /// Every order made by Add belongs to this supplier, which the list filter names.
        /// </summary>
        private const int Supplier = 9202001;
        private readonly Transaction _transaction;

        public SENDRECPROINSTHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// Saves an order with a fixed TOTAL_PRICE of 88.8 and returns the model, whose
        /// SENDRECPROINST_ID the save fills in for the delete step.
        /// </summary>
        private SENDRECPROINSTModel Add(string code, short state, string date)
        {
            var order = new SENDRECPROINSTModel { SENDRECPROINST_CODE = code, SUPPLIER_ID = Supplier, SENDRECPROINST_STATE = state, SENDRECPROINST_DATE = date, TOTAL_PRICE = 88.8 };
            Assert.True(SENDRECPROINSTHelper.SynchroSENDRECPROINST(_transaction, order));
            return order;
        }

        [Fact]
        public void OrdersAreListedByStateAndDayThenSoftDeleted()
        {
            // Only s202a and s202b should pass the filter below: s202c's state 9000 is outside the
            // list 1000,2000, and s202d falls on the next day. s202a at 23:30 passes although the
            // end bound reads 12:00, so the range is expected to cover whole days.
            var first = Add("s202a", 1000, "2023/05/03 23:30:00");
            Add("s202b", 2000, "2023/05/03 08:00:00");
            Add("s202c", 9000, "2023/05/03 08:00:00");
            Add("s202d", 1000, "2023/05/04 00:00:00");

            int total = 0;
            var found = SENDRECPROINSTHelper.GetSENDRECPROINSTList(_transaction, ref total, new SearchModel<SENDRECPROINSTModel>
            {
                SearchParameter = new SENDRECPROINSTModel { SUPPLIER_IDS = Supplier.ToString(), SENDRECPROINST_STATES = "1000,2000", SENDRECPROINST_DATE_Start = "2023/05/03", SENDRECPROINST_DATE_End = "2023/05/03 12:00" },
                SortStr = "SENDRECPROINST_CODE", PageIndex = 1, PageSize = 10
            });
            // total counts every matching row, and sorting by SENDRECPROINST_CODE puts s202a
            // first.
            Assert.Equal(2, total);
            Assert.Equal("s202a", found[0].SENDRECPROINST_CODE);
            Assert.Equal(88.8, found[0].TOTAL_PRICE);

            Assert.True(SENDRECPROINSTHelper.DeleteSENDRECPROINST(_transaction, first.SENDRECPROINST_ID));
            // After the delete the detail read still finds the order, now with state 0.
            Assert.Equal((short)0, SENDRECPROINSTHelper.GetSENDRECPROINSTDetail(_transaction, first.SENDRECPROINST_ID.Value).SENDRECPROINST_STATE);
            Assert.False(SENDRECPROINSTHelper.SynchroSENDRECPROINST(_transaction, new SENDRECPROINSTModel { SENDRECPROINST_ID = -9202001 }));
        }

        [Fact]
        public void SubmittedPurchaseIsCopiedOnceToTheAreaWarehouseAndShownAsAMallOrder()
        {
            // Seeds a shop, a type-1 warehouse of seller 9 and a raw material, all with id
            // 9202101. The expected purchase row takes WAREHOUSE_ID, SUPPLIER_NAME (the shop name)
            // and COMMODITY_RULE (the material's description) from them.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SERVERPART_NAME, SHOPNAME) VALUES (9202101, 9202101, 'area202', 'kitchen')");
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_WAREHOUSE (WAREHOUSE_ID, WAREHOUSE_NAME, WAREHOUSE_TYPE, SELLER_ID) VALUES (9202101, 'area202', 1, 9)");
            _transaction.ExecuteNonQuery("INSERT INTO SENDREC_STORAGE.T_RAWMATERIAL (RAWMATERIAL_ID, RAWMATERIAL_NAME, SERVERPART_ID, RAWMATERIAL_DESC) VALUES (9202101, 'flour', 9202101, '25kg')");
            var order = new SENDRECPROINSTModel { SENDRECPROINST_CODE = "p202", SENDRECPROINST_NAME = "buy【kitchen】", SENDRECPROINST_TYPE = 6000, SENDRECPROINST_STATE = 2000,
                SENDRECPROINST_DATE = "2024/03/05 10:00:00", SERVERPARTSHOP_ID = 9202101, TOTAL_TAXPRICE = 113 };
            Assert.True(SENDRECPROINSTHelper.SynchroSENDRECPROINST(_transaction, order));
            // The detail line refers to the id filled in by the save, so it can only be inserted
            // after SynchroSENDRECPROINST.
            _transaction.ExecuteNonQuery("INSERT INTO SENDREC_STORAGE.T_APPLYDETAIL (APPLYDETAIL_ID, SENDRECPROINST_ID, RAWMATERIAL_ID, RAWMATERIAL_NAME, OPERATE_COUNT, TOTAL_TAXPRICE) VALUES (9202101, @id, 9202101, 'flour', 2, 113)",
                new System.Collections.Generic.Dictionary<string, object> { { "id", order.SENDRECPROINST_ID } });

            // Copies the order into seller 9's purchase tables; the join must yield one row with
            // state 1001 and count 2 taken from OPERATE_COUNT.
            Assert.True(SENDRECPROINSTHelper.SynchroProinstToSeller(_transaction, order.SENDRECPROINST_ID.Value, false));
            var purchase = _transaction.ExecuteDataTable("SELECT P.PURCHASE_STATE, P.WAREHOUSE_ID, P.SUPPLIER_NAME, D.PURCHASE_COUNT, D.COMMODITY_RULE FROM SELLER_STORAGE.T_PURCHASE P, SELLER_STORAGE.T_PURCHASEDETAIL D WHERE P.PURCHASE_ID = D.PURCHASE_ID AND P.PURCHASE_CODE = 'p202' AND P.SELLER_ID = 9");
            // Numeric columns are compared as decimals, so the expected values use the m suffix
            // and follow the SELECT list order.
            Assert.Equal(new object[] { 1001m, 9202101m, "kitchen", 2m, "25kg" }, Assert.Single(purchase.Rows.Cast<System.Data.DataRow>()).ItemArray);
            // Copying the same order again returns false, so it is copied only once.
            Assert.False(SENDRECPROINSTHelper.SynchroProinstToSeller(_transaction, order.SENDRECPROINST_ID.Value, false));

            // Reads the order back as a mall order: SHOPNAME comes from the seeded shop, and the
            // one commodity has ORDER_AMOUNT 113, the tax-inclusive price on both order and
            // detail. An unknown id gives null.
            var mall = SENDRECPROINSTHelper.GetSendRecBillDetail(_transaction, order.SENDRECPROINST_ID.Value);
            Assert.Equal("kitchen", mall.SHOPNAME);
            Assert.Equal(113m, Assert.Single(mall.CommodityList).ORDER_AMOUNT);
            Assert.Null(SENDRECPROINSTHelper.GetSendRecBillDetail(_transaction, -9202101));
        }
    }
}
