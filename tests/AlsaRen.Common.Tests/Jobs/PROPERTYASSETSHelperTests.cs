// PROPERTYASSETSHelper: assets saved with a code unique per service area, logged on every change, soft-deleted.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class PROPERTYASSETSHelperTests
    {
        /// <summary>
        /// A service area id reserved for this file, so the duplicate-code check sees only rows
        /// written here.
        /// </summary>
        private const int Serverpart = 9154001;
        private readonly Transaction _transaction;

        public PROPERTYASSETSHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// Counts the log rows for one asset; the cast relies on COUNT coming back as decimal,
        /// which the 1m, 2m and 3m checks also assume.
        /// </summary>
        private decimal Logs(int id)
        {
            return (decimal)_transaction.ExecuteScalar("SELECT COUNT(1) FROM HIGHWAY_STORAGE.T_PROPERTYASSETSLOG WHERE TABLE_NAME = 'T_PROPERTYASSETS' AND TABLE_ID = " + id);
        }

        [Fact]
        public void CodesAreUniquePerAreaAndChangesAreLogged()
        {
            // Both are ref outputs: id receives the saved row's id and message receives the reason
            // for a rejection.
            int id = 0;
            string message = "";
            var asset = new PROPERTYASSETSModel { SERVERPART_ID = Serverpart, PROPERTYASSETS_CODE = "A154", PROPERTYASSETS_NAME = "shop A", PROPERTYASSETS_TYPE = 1000, PROPERTYASSETS_STATE = 1, OPERATOR_ID = 1, OPERATOR_NAME = "op" };
            // An insert writes the id to both the model and the ref, and writes one log row.
            Assert.True(PROPERTYASSETSHelper.SynchroPROPERTYASSETS(_transaction, asset, ref id, ref message));
            Assert.Equal(asset.PROPERTYASSETS_ID, id);
            Assert.Equal(1m, Logs(id));

            int other = 0;
            // A second asset with the same code in the same area is rejected with a message.
            Assert.False(PROPERTYASSETSHelper.SynchroPROPERTYASSETS(_transaction, new PROPERTYASSETSModel { SERVERPART_ID = Serverpart, PROPERTYASSETS_CODE = "A154", PROPERTYASSETS_TYPE = 1000, PROPERTYASSETS_STATE = 1, OPERATOR_ID = 1 }, ref other, ref message));
            Assert.NotEqual("", message);
            // The message is cleared so the next check proves that the second rejection set it
            // again.
            message = "";
            // A model with no code, name or type is also rejected with a message.
            Assert.False(PROPERTYASSETSHelper.SynchroPROPERTYASSETS(_transaction, new PROPERTYASSETSModel { SERVERPART_ID = Serverpart }, ref other, ref message));
            Assert.NotEqual("", message);

            // Renaming goes through the update path and adds a second log row.
            asset.PROPERTYASSETS_NAME = "shop B";
            Assert.True(PROPERTYASSETSHelper.SynchroPROPERTYASSETS(_transaction, asset, ref id, ref message));
            Assert.Equal("shop B", PROPERTYASSETSHelper.GetPROPERTYASSETSDetail(_transaction, id).PROPERTYASSETS_NAME);
            Assert.Equal(2m, Logs(id));

            // The delete is soft, takes the operator's id and name, and adds a third log row; an
            // unknown id returns false.
            Assert.True(PROPERTYASSETSHelper.DeletePROPERTYASSETS(_transaction, id, 1, "op"));
            Assert.Equal(0, PROPERTYASSETSHelper.GetPROPERTYASSETSDetail(_transaction, id).PROPERTYASSETS_STATE);
            Assert.Equal(3m, Logs(id));
            Assert.False(PROPERTYASSETSHelper.DeletePROPERTYASSETS(_transaction, -9154001, 1, "op"));
        }

        [Fact]
        public void TreeNestsAssetsByTypeAddsUnclaimedShopsAndRevenueSumsValidRows()
        {
            // The PROPERTYASSETS_TYPE dictionary entry is created only if it is missing, so reruns
            // and shared databases do not insert it twice.
            var explain = SuperMap.RealEstate.CoreFrameWork.DictionaryHelper.GetFieldExplain("PROPERTYASSETS_TYPE", _transaction);
            if (explain == null)
                _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_DICTIONARY.T_FIELDEXPLAIN (FIELDEXPLAIN_ID, FIELDEXPLAIN_FIELD) VALUES (9154900, 'PROPERTYASSETS_TYPE')");
            // Two type values: '10' at the top (PID -1) and '1010' beneath it; the tree nests
            // assets by this parent link.
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_DICTIONARY.T_FIELDENUM (FIELDENUM_ID, FIELDEXPLAIN_ID, FIELDENUM_PID, FIELDENUM_VALUE, FIELDENUM_NAME, FIELDENUM_INDEX) VALUES (9154901, @e, -1, '10', 'hall', 1), (9154902, @e, 9154901, '1010', 'booth', 2)",
                new System.Collections.Generic.Dictionary<string, object> { { "e", explain?.FieldExplain_ID ?? 9154900 } });
            // A service area with two valid shops in region 10; one will be linked to an asset and
            // the other left free.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SPREGIONTYPE_ID, STATISTIC_TYPE) VALUES (9154100, 'S154', 91540, 1000)");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SERVERPART_CODE, SHOPNAME, SHOPREGION, BUSINESS_STATE, ISVALID) VALUES (9154101, 9154100, 'S154', 'claimed', 10, 1000, 1), (9154102, 9154100, 'S154', 'free', 10, 1000, 1)");
            int id = 0;
            string message = "";
            // Asset P1 has type 10 and area 100, C1 has type 1010 and area 12.5; after the loop id
            // holds C1's id, because it was saved last.
            foreach (var (code, type, size) in new[] { ("P1", (short)10, 100.0), ("C1", (short)1010, 12.5) })
                Assert.True(PROPERTYASSETSHelper.SynchroPROPERTYASSETS(_transaction, new PROPERTYASSETSModel { SERVERPART_ID = 9154100, PROPERTYASSETS_CODE = code, PROPERTYASSETS_NAME = code, PROPERTYASSETS_TYPE = type, PROPERTYASSETS_REGION = 10, PROPERTYASSETS_AREA = size, PROPERTYASSETS_STATE = 1, OPERATOR_ID = 1 }, ref id, ref message));
            // This links C1 to the first shop, with an end date far in the future.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_PROPERTYSHOP (PROPERTYSHOP_ID, PROPERTYSHOP_STATE, SERVERPARTSHOP_ID, SERVERPART_ID, PROPERTYASSETS_ID, ENDDATE) VALUES (9154110, 1, 9154101, 9154100, @a, 20991231)",
                new System.Collections.Generic.Dictionary<string, object> { { "a", id } });

            int total = 0;
            // The root has a single service-area child.
            var area = Assert.Single(Assert.Single(PROPERTYASSETSHelper.GetPROPERTYASSETSTreeList(_transaction, ref total, new SearchModel<PROPERTYASSETSModel> { SearchParameter = new PROPERTYASSETSModel { SERVERPART_ID = 9154100 }, PageIndex = 1, PageSize = 10 })).children);
            // The area node carries 12.5, C1's area, not P1's 100 or the sum of both.
            Assert.Equal(12.5, area.node.PROPERTYASSETS_AREA);
            var hall = Assert.Single(area.children);
            Assert.Equal("P1", hall.node.PROPERTYASSETS_CODE);
            // The hall lists both shops: the linked one and the free one, which the tree adds as
            // unclaimed.
            Assert.Equal(new[] { "9154101", "9154102" }, hall.children.Select(c => c.node.SERVERPARTSHOP_ID));
            Assert.Equal("C1", hall.children[0].node.PROPERTYASSETS_CODE);
            // Three rows are counted in total.
            Assert.Equal(3, total);

            // Only the first row counts: the second has state 0 and the third is for another
            // month.
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_DASHBOARD.T_REVENUEMONTHLY (REVENUEMONTHLY_ID, SERVERPART_ID, STATISTICS_MONTH, REVENUEMONTHLY_STATE, REVENUE_AMOUNT, REVENUE_AMOUNT_A, REVENUE_AMOUNT_B) VALUES (9154120, 9154100, 202305, 1, 300, 100, 200), (9154121, 9154100, 202305, 0, 999, 999, 999), (9154122, 9154100, 202306, 1, 999, 999, 999)");
            var revenue = Assert.Single(PROPERTYASSETSHelper.GetAssetsRevenueAmountList(_transaction, "202305", "9154100"));
            // The three amounts come from that single valid row.
            Assert.Equal((300m, 100m, 200m), (revenue.Revenue_Amount, revenue.Revenue_Amount_A, revenue.Revenue_Amount_B));
        }
    }
}
