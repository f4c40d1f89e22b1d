// RawMaterialHelper: service-area raw materials saved, listed by base material and area, soft-deleted.
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class RawMaterialHelperTests
    {
        /// <summary>
        /// Base material id shared by both rows saved in the first test.
        /// </summary>
        private const int Base = 9189001;
        private readonly Transaction _transaction;

        public RawMaterialHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void MaterialsAreListedByBaseAndAreaThenSoftDeleted()
        {
            // rice is in area 9189 with an OPERATE_DATE at 10:00. The next row has the same base
            // and name but area 9188 and no date.
            var rice = new RAWMATERIALModel { RAWMATERIALBASE_ID = Base, SERVERPART_ID = 9189, RAWMATERIAL_NAME = "rice189", RAWMATERIAL_PURCHASEPRICE = 3.5, RAWMATERIAL_STATE = 1, OPERATE_DATE = "2023/05/31 10:00:00" };
            Assert.True(RawMaterialHelper.SynchroRAWMATERIAL(_transaction, rice));
            Assert.True(RawMaterialHelper.SynchroRAWMATERIAL(_transaction, new RAWMATERIALModel { RAWMATERIALBASE_ID = Base, SERVERPART_ID = 9188, RAWMATERIAL_NAME = "rice189", RAWMATERIAL_STATE = 1 }));

            int total = 0;
            // A start and end on the same day still include the 10:00 row, and SERVERPART_IDS
            // "9189" leaves out the area-9188 row, so one row remains.
            var found = RawMaterialHelper.GetRAWMATERIALList(_transaction, ref total, new SearchModel<RAWMATERIALModel>
            {
                SearchParameter = new RAWMATERIALModel { RAWMATERIALBASE_IDS = Base.ToString(), SERVERPART_IDS = "9189", OPERATE_DATE_Start = "2023/05/31", OPERATE_DATE_End = "2023/05/31" }, PageIndex = 1, PageSize = 10
            });
            var row = Assert.Single(found);
            Assert.Equal(3.5, row.RAWMATERIAL_PURCHASEPRICE);

            // The delete is soft: the row stays readable by id, and its RAWMATERIAL_STATE drops
            // from 1 to 0.
            Assert.True(RawMaterialHelper.DeleteRAWMATERIAL(_transaction, row.RAWMATERIAL_ID));
            Assert.Equal((short)0, RawMaterialHelper.GetRAWMATERIALDetail(_transaction, row.RAWMATERIAL_ID.Value).RAWMATERIAL_STATE);
            // Synchro on an id with no row returns false.
            Assert.False(RawMaterialHelper.SynchroRAWMATERIAL(_transaction, new RAWMATERIALModel { RAWMATERIAL_ID = -9189001 }));
        }

        [Fact]
        public void ConfirmedPurchaseBecomesADispatchOrderSplitPerSupplierAndFinishesWithIt()
        {
            // The input is one shop, one purchase at state 1003, and two detail lines from
            // suppliers 9189105 (22.6) and 9189106 (3.39). The GOODSDELIVER list passed in is
            // empty.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SERVERPART_NAME, SHOPNAME) VALUES (9189101, 9189101, 'east服务区', 'kitchen')");
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_PURCHASE (PURCHASE_ID, PURCHASE_CODE, PURCHASE_STATE, SUPPLIER_ID, SELLER_ID, PURCHASE_DATE) VALUES (9189101, 'p189', 1003, 9189101, 9, TO_DATE('2024/03/05','YYYY/MM/DD'))");
            _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_PURCHASEDETAIL (PURCHASEDETAIL_ID, PURCHASE_ID, SELLERCOMMODITY_ID, COMMODITY_NAME, PURCHASE_COUNT, TOTAL_TAXPRICE, SUPPLIER_ID)
                VALUES (9189101, 9189101, 1, 'rice', 2, 22.6, 9189105), (9189102, 9189101, 2, 'salt', 1, 3.39, 9189106)");
            // Sorting by type and then supplier fixes the row order that the asserts below index
            // into.
            const string orders = "SELECT SENDRECPROINST_TYPE, SENDRECPROINST_STATE, SUPPLIER_ID, TOTAL_TAXPRICE FROM SENDREC_STORAGE.T_SENDRECPROINST WHERE SENDRECPROINST_CODE = 'p189' ORDER BY SENDRECPROINST_TYPE, SUPPLIER_ID";

            Assert.True(RawMaterialHelper.SynchroDataFromSPurchase(_transaction, 9189101, new System.Collections.Generic.List<GOODSDELIVERModel>()));
            var rows = _transaction.ExecuteDataTable(orders).Rows;
            // The purchase yields three orders. The first is of type 6000 at state 5000 for the
            // whole purchase, 22.6 + 3.39 = 25.99. Then comes one of type 7000 per detail
            // supplier, carrying that supplier's amount. The DataTable cells come back as decimal,
            // hence the m literals.
            Assert.Equal(3, rows.Count);
            Assert.Equal(new object[] { 6000m, 5000m }, new[] { rows[0][0], rows[0][1] });
            Assert.Equal(25.99m, rows[0][3]);
            Assert.Equal(new object[] { 7000m, 9189105m, 22.6m }, new[] { rows[1][0], rows[1][2], rows[1][3] });
            Assert.Equal(9189106m, rows[2][2]);

            // After the purchase moves to state 1010, syncing again sets the first order (type
            // 6000) to state 9000.
            _transaction.ExecuteNonQuery("UPDATE SELLER_STORAGE.T_PURCHASE SET PURCHASE_STATE = 1010 WHERE PURCHASE_ID = 9189101");
            Assert.True(RawMaterialHelper.SynchroDataFromSPurchase(_transaction, 9189101, new System.Collections.Generic.List<GOODSDELIVERModel>()));
            Assert.Equal(9000m, _transaction.ExecuteDataTable(orders).Rows[0][1]);
        }
    }
}
