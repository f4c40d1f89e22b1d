/*
 * Exercises the merchant and seller supplier helpers against the database. Each test seeds rows
 * with fixed high ids through raw SQL, calls the helper that writes or reads them, and checks
 * counts, order and derived names. The merchant test saves a supplier, which picks up its owner
 * unit's name. It then lists the supplier by the parent unit and counts its qualifications by
 * state. The seller tests cover the drop-down list, the per-day check-image report, id-list
 * filtering and a category tree of suppliers, all through the transaction taken from the shared
 * database fixture.
 */
using System;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;
using SellerImage = AlsaRen.Common.Model.Seller.IMAGEModel;
using SellerSupplier = AlsaRen.Common.Model.Seller.SUPPLIERModel;
using SellerSupplierHelper = AlsaRen.Common.GeneralMethod.Seller.SUPPLIERHelper;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// The Database collection gives every test class in it the same fixture instance, and xUnit
    /// runs the classes of one collection one after another rather than in parallel.
    /// </summary>
    [Collection("Database")]
    public class SUPPLIERHelperTests
    {
        /// <summary>
        /// Taken from the fixture in the constructor; every helper call and raw SQL statement in
        /// this class goes through it.
        /// </summary>
        private readonly Transaction _transaction;

        public SUPPLIERHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void MerchantSupplierTakesItsOwnerUnitAndCountsItsQualifications()
        {
            // Seeds a parent unit and a child unit under it. The supplier below points at the
            // child, while the later list query searches by the parent id, so the listing is
            // expected to reach suppliers of child units.
            _transaction.ExecuteNonQuery(@"INSERT INTO COOP_MERCHANT.T_OWNERUNIT (OWNERUNIT_ID, OWNERUNIT_PID, OWNERUNIT_NATURE, OWNERUNIT_STATE, OWNERUNIT_NAME)
                SELECT 9120001, -1, 2000, 1, 'parent unit' FROM DUAL UNION ALL SELECT 9120002, 9120001, 2000, 1, 'child unit' FROM DUAL");
            // BUSINESSMAN_ID is the child unit's id. SynchroSUPPLIER fills OWNERUNIT_NAME from it
            // and sets SUPPLIER_ID on the model, which the later inserts and calls use.
            var supplier = new SUPPLIERModel { SUPPLIER_NAME = "coop supplier", BUSINESSMAN_ID = 9120002, PROVINCE_CODE = 9120, SUPPLIER_STATE = 1, OPERATE_DATE = DateTime.Now };
            Assert.True(SUPPLIERHelper.SynchroSUPPLIER(_transaction, supplier));
            Assert.Equal("child unit", supplier.OWNERUNIT_NAME);
            // Four qualifications with states 1, 2, 2 and 0. The list expects 3 uploaded and 2
            // expired, so state 0 does not count as uploaded and the two rows in state 2 count as
            // expired.
            foreach (int state in new[] { 1, 2, 2, 0 })
                _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_QUALIFICATION (QUALIFICATION_ID, SUPPLIER_ID, QUALIFICATION_STATE) VALUES (COOP_MERCHANT.SEQ_QUALIFICATION.NEXTVAL, " + supplier.SUPPLIER_ID + ", " + state + ")");

            int total = 0;
            // Searching by the parent unit must return exactly this supplier; total is passed by
            // ref for the helper's paging count.
            SUPPLIERModel row = Assert.Single(SUPPLIERHelper.GetSUPPLIERList(_transaction, ref total, new SearchModel<SUPPLIERModel>
            {
                SearchParameter = new SUPPLIERModel { OWNERUNIT_ID = 9120001 }, PageIndex = 1, PageSize = 10
            }));
            Assert.Equal(3, row.UPLOAD_QUALIFICATION);
            Assert.Equal(2, row.EXPIRED_QUALIFICATION);
            // The detail read must report the same expired count as the list row.
            Assert.Equal(2, SUPPLIERHelper.GetSUPPLIERDetail(_transaction, supplier.SUPPLIER_ID.Value).EXPIRED_QUALIFICATION);
            // One uploaded supplier in province 9120 before the delete and none after it, so
            // deleting removes the supplier from the upload count.
            Assert.Equal(1, SUPPLIERHelper.GetUploadCount(_transaction, 9120));

            Assert.True(SUPPLIERHelper.DeleteSUPPLIER(_transaction, supplier.SUPPLIER_ID));
            Assert.Equal(0, SUPPLIERHelper.GetUploadCount(_transaction, 9120));
        }

        [Fact]
        public void SellerSupplierReportsCountTheCheckImagesOfEachDay()
        {
            // Seller in province 9130; all three suppliers below belong to it, and the drop-down
            // and report calls pass this province.
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_SELLER (SELLER_ID, PROVINCE, SELLER_NAME) VALUES (9130001, 9130, 'seller')");
            var late = new SellerSupplier { SUPPLIER_NAME = "zz supplier", SELLER_ID = 9130001, SUPPLIER_VALID = 1 };
            var early = new SellerSupplier { SUPPLIER_NAME = "aa supplier", SELLER_ID = 9130001, SUPPLIER_VALID = 1 };
            // Saved as valid and then deleted, so it must not appear in the drop-down or the
            // report.
            var invalid = new SellerSupplier { SUPPLIER_NAME = "off supplier", SELLER_ID = 9130001, SUPPLIER_VALID = 1 };
            foreach (var s in new[] { late, early, invalid })
                Assert.True(SellerSupplierHelper.SynchroSUPPLIER(_transaction, s));
            Assert.True(SellerSupplierHelper.DeleteSUPPLIER(_transaction, invalid.SUPPLIER_ID));
            // Two check images on the first day and one on the next, all attached to the early
            // supplier through TABLE_NAME and TABLE_ID. IMAGE_INDEX carries the day as an
            // eight-digit number.
            foreach (int day in new[] { 20240305, 20240305, 20240306 })
                Assert.True(AlsaRen.Common.GeneralMethod.Seller.IMAGEHelper.SynchroIMAGE(_transaction, new SellerImage
                {
                    IMAGE_TYPE = 2000, IMAGE_INDEX = day, TABLE_ID = early.SUPPLIER_ID, TABLE_NAME = "SELLER_STORAGE.T_SUPPLIER"
                }));

            // The values come late before early, the order they were saved, so the drop-down is
            // not sorted by name. Each key joins the seller id and supplier id with a hyphen.
            var ddl = SellerSupplierHelper.GetSupplierDDL(_transaction, 9130, null, 1);
            Assert.Equal(new[] { late.SUPPLIER_ID, early.SUPPLIER_ID }, ddl.Select(d => (int?)d.value));
            Assert.Equal("9130001-" + early.SUPPLIER_ID, ddl[1].key);

            // Two days yield one row per supplier per day, sorted by day and then by name. The
            // counts are 2 and 0 images on the first day and 1 and 0 on the second. The dates here
            // use slashes; the next test passes them with hyphens.
            var report = SellerSupplierHelper.GetCheckReportList(_transaction, 9130, null, "2024/03/05", "2024/03/06");
            Assert.Equal(new[] { "aa supplier", "zz supplier", "aa supplier", "zz supplier" }, report.Select(r => r.label));
            Assert.Equal(new int?[] { 2, 0, 1, 0 }, report.Select(r => (int?)r.index));
            // A province with no seller gives an empty report, not rows of zeros.
            Assert.Empty(SellerSupplierHelper.GetCheckReportList(_transaction, 9139, null, "2024/03/05", "2024/03/06"));

            // SUPPLIER_IDS holds a comma list; the non-numeric entry x is expected to be ignored
            // while the real id still matches.
            var byIds = SellerSupplierHelper.GetSUPPLIERList(_transaction, new SearchModel<SellerSupplier>
            {
                SearchParameter = new SellerSupplier { SUPPLIER_IDS = early.SUPPLIER_ID + ",x" }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal("aa supplier", Assert.Single(byIds).SUPPLIER_NAME);
        }

        [Fact]
        public void CheckReportsAreCountedPerSupplierAndDayOfTheProvinceSeller()
        {
            // Seller whose province and owner unit are both 9220301; the drop-down call passes
            // that value for both filters.
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_SELLER (SELLER_ID, PROVINCE, OWNERUNIT_ID) VALUES (9220301, 9220301, 9220301)");
            // Two valid suppliers and one with SUPPLIER_VALID 0, which must be left out of the
            // drop-down.
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_SUPPLIER (SUPPLIER_ID, SUPPLIER_NAME, SELLER_ID, SUPPLIER_VALID) VALUES (9220301, 'beta', 9220301, 1), (9220302, 'alpha', 9220301, 1), (9220303, 'gone', 9220301, 0)");
            // Two type-2000 images for beta on the same day and one type-1000 image for alpha;
            // only the type-2000 images show up in the counts.
            _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_IMAGE (IMAGE_ID, IMAGE_TYPE, TABLE_NAME, TABLE_ID, IMAGE_INDEX) VALUES
                (9220301, 2000, 'SELLER_STORAGE.T_SUPPLIER', 9220301, 20240302), (9220302, 2000, 'SELLER_STORAGE.T_SUPPLIER', 9220301, 20240302), (9220303, 1000, 'SELLER_STORAGE.T_SUPPLIER', 9220302, 20240302)");

            // The drop-down keeps insert order, beta before alpha, whereas the report sorts by
            // name.
            Assert.Equal(new[] { "beta", "alpha" }, SellerSupplierHelper.GetSupplierDDL(_transaction, 9220301, 9220301, 1).Select(s => s.label));
            var days = SellerSupplierHelper.GetCheckReportList(_transaction, 9220301, "", "2024-03-01", "2024-03-02");
            Assert.Equal(new[] { "alpha", "beta", "alpha", "beta" }, days.Select(d => d.label));
            // The first day has no images, so alpha and beta both get 0. On the second day alpha
            // gets 0 because its only image is type 1000, and beta gets 2.
            Assert.Equal(new int?[] { 0, 0, 0, 2 }, days.Select(d => d.index));
            // An unknown province yields no rows. An empty string is passed for the second filter
            // here, where the other test passes null.
            Assert.Empty(SellerSupplierHelper.GetCheckReportList(_transaction, 9220309, "", "2024-03-01", "2024-03-02"));
        }

        [Fact]
        public void SupplierTreeHangsSuppliersUnderTheirRootCategory()
        {
            // Three root categories of type 4000 in province 9221: food has index 2 and empty has
            // index 1, while off has state 0 and must be left out.
            _transaction.ExecuteNonQuery(@"INSERT INTO COOP_MERCHANT.T_AUTOSTATISTICS (AUTOSTATISTICS_ID, AUTOSTATISTICS_PID, AUTOSTATISTICS_NAME, AUTOSTATISTICS_STATE, AUTOSTATISTICS_TYPE, PROVINCE_CODE, AUTOSTATISTICS_INDEX)
                VALUES (9220101, -1, 'food', 1, 4000, 9221, 2), (9220102, -1, 'empty', 1, 4000, 9221, 1), (9220103, -1, 'off', 0, 4000, 9221, 3)");
            // The supplier hangs under the food category through MERCHANTTYPE_ID.
            Assert.True(SUPPLIERHelper.SynchroSUPPLIER(_transaction, new SUPPLIERModel { SUPPLIER_NAME = "baker", PROVINCE_CODE = 9221, SUPPLIER_STATE = 1, MERCHANTTYPE_ID = 9220101, OPERATE_DATE = DateTime.Now }));
            int total = 0;
            var tree = SUPPLIERHelper.GetSUPPLIERTreeList(_transaction, ref total, new SearchModel<SUPPLIERExtendModel> { SearchParameter = new SUPPLIERExtendModel { PROVINCE_CODE = 9221 }, PageIndex = 1, PageSize = 10 });
            // Roots come in AUTOSTATISTICS_INDEX order, so empty precedes food. A category without
            // suppliers has null children rather than an empty list.
            Assert.Equal(new[] { "empty", "food" }, tree.Select(n => n.node.AUTOSTATISTICS_NAME));
            Assert.Null(tree[0].children);
            Assert.Equal("baker", Assert.Single(tree[1].children).node.SUPPLIER_NAME);
        }
    }
}
