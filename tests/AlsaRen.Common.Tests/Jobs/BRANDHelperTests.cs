// BRANDHelper: brands saved only under a leaf industry, listed by an industry with its
// sub-industries and by the service areas whose open shops carry them, and soft-deleted.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BRANDHelperTests
    {
        private readonly Transaction _transaction;

        public BRANDHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        private int?[] Ids(BRANDModel filter)
        {
            int total = 0;
            return BRANDHelper.GetBRANDList(_transaction, ref total, new SearchModel<BRANDModel> { SearchParameter = filter, PageIndex = 1, PageSize = 10, SortStr = "BRAND_ID" })
                .Select(b => b.BRAND_ID).ToArray();
        }

        [Fact]
        public void BrandsAreSavedUnderLeafIndustriesAndFiltered()
        {
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_AUTOSTATISTICS (AUTOSTATISTICS_ID, AUTOSTATISTICS_PID, AUTOSTATISTICS_NAME) VALUES (9533001, -1, 'food'), (9533002, 9533001, 'tea'), (9533003, -1, 'fuel')");
            string failure = "";
            Assert.False(BRANDHelper.SynchroBRAND(_transaction, new BRANDModel { BRAND_NAME = "x", BRAND_INDUSTRY = 9533001 }, ref failure));
            Assert.Equal("同步失败，请选择子级经营业态", failure);
            var tea = new BRANDModel { BRAND_NAME = "tea 33", BRAND_INDUSTRY = 9533002, PROVINCE_CODE = 9533, BRAND_STATE = 1 };
            var fuel = new BRANDModel { BRAND_NAME = "fuel 33", BRAND_INDUSTRY = 9533003, PROVINCE_CODE = 9533, BRAND_STATE = 1 };
            Assert.True(BRANDHelper.SynchroBRAND(_transaction, tea, ref failure));
            Assert.True(BRANDHelper.SynchroBRAND(_transaction, fuel, ref failure));
            Assert.Equal(new[] { tea.BRAND_ID }, Ids(new BRANDModel { PROVINCE_CODE = 9533, BRAND_INDUSTRY = 9533001 }));

            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE) VALUES (9533001, 'S33')");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, ISVALID, BUSINESS_STATE, BUSINESS_BRAND) VALUES (9533001, 9533001, 1, 1000, @b), (9533002, 9533001, 1, 3000, @f)",
                new System.Collections.Generic.Dictionary<string, object> { { "b", tea.BRAND_ID }, { "f", fuel.BRAND_ID } });
            Assert.Equal(new[] { tea.BRAND_ID }, Ids(new BRANDModel { PROVINCE_CODE = 9533, SERVERPART_IDS = "9533001" }));
            Assert.Empty(Ids(new BRANDModel { PROVINCE_CODE = 9533, SERVERPART_IDS = "9533009" }));

            Assert.True(BRANDHelper.DeleteBRAND(_transaction, fuel.BRAND_ID));
            Assert.Equal((short)0, BRANDHelper.GetBRANDDetail(_transaction, fuel.BRAND_ID.Value).BRAND_STATE);
            Assert.False(BRANDHelper.SynchroBRAND(_transaction, new BRANDModel { BRAND_ID = -9533001 }, ref failure));
        }
    }
}
