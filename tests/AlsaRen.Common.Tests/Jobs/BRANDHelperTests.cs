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

        /// <summary>
        /// Returns the brand ids from the first page of ten, ordered by BRAND_ID, so assertions can
        /// compare exact arrays.
        /// </summary>
        private int?[] Ids(BRANDModel filter)
        {
            int total = 0;
            return BRANDHelper.GetBRANDList(_transaction, ref total, new SearchModel<BRANDModel> { SearchParameter = filter, PageIndex = 1, PageSize = 10, SortStr = "BRAND_ID" })
                .Select(b => b.BRAND_ID).ToArray();
        }

        [Fact]
        public void BrandsAreSavedUnderLeafIndustriesAndFiltered()
        {
            // Builds a small industry tree: food (9533001) is a root with one child, tea
            // (9533002), and fuel (9533003) is a root with no children.
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_AUTOSTATISTICS (AUTOSTATISTICS_ID, AUTOSTATISTICS_PID, AUTOSTATISTICS_NAME) VALUES (9533001, -1, 'food'), (9533002, 9533001, 'tea'), (9533003, -1, 'fuel')");
            string failure = "";
            // food has a child industry, so the save is refused and the reason is written into
            // failure, which is checked word for word next.
            Assert.False(BRANDHelper.SynchroBRAND(_transaction, new BRANDModel { BRAND_NAME = "x", BRAND_INDUSTRY = 9533001 }, ref failure));
            Assert.Equal("同步失败，请选择子级经营业态", failure);
            var tea = new BRANDModel { BRAND_NAME = "tea 33", BRAND_INDUSTRY = 9533002, PROVINCE_CODE = 9533, BRAND_STATE = 1 };
            // fuel has no parent but also no children, so it counts as a leaf and is accepted like
            // tea.
            var fuel = new BRANDModel { BRAND_NAME = "fuel 33", BRAND_INDUSTRY = 9533003, PROVINCE_CODE = 9533, BRAND_STATE = 1 };
            Assert.True(BRANDHelper.SynchroBRAND(_transaction, tea, ref failure));
            Assert.True(BRANDHelper.SynchroBRAND(_transaction, fuel, ref failure));
            // Filtering by food also matches brands under its child tea, so tea's brand is
            // returned; fuel's brand, under an unrelated root, is not.
            Assert.Equal(new[] { tea.BRAND_ID }, Ids(new BRANDModel { PROVINCE_CODE = 9533, BRAND_INDUSTRY = 9533001 }));

            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE) VALUES (9533001, 'S33')");
            // Both shops are valid and sit in the same area, but tea's shop has BUSINESS_STATE
            // 1000 and fuel's has 3000.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, ISVALID, BUSINESS_STATE, BUSINESS_BRAND) VALUES (9533001, 9533001, 1, 1000, @b), (9533002, 9533001, 1, 3000, @f)",
                new System.Collections.Generic.Dictionary<string, object> { { "b", tea.BRAND_ID }, { "f", fuel.BRAND_ID } });
            // Only the brand of the shop in state 1000 is returned for the area, so fuel is
            // dropped despite its valid shop.
            Assert.Equal(new[] { tea.BRAND_ID }, Ids(new BRANDModel { PROVINCE_CODE = 9533, SERVERPART_IDS = "9533001" }));
            // An area with no shops yields no brands, not every brand in the province.
            Assert.Empty(Ids(new BRANDModel { PROVINCE_CODE = 9533, SERVERPART_IDS = "9533009" }));

            Assert.True(BRANDHelper.DeleteBRAND(_transaction, fuel.BRAND_ID));
            // Deleting keeps the row and only sets BRAND_STATE to 0, so the detail is still
            // readable afterwards.
            Assert.Equal((short)0, BRANDHelper.GetBRANDDetail(_transaction, fuel.BRAND_ID.Value).BRAND_STATE);
            // Saving with an id that matches no row returns false.
            Assert.False(BRANDHelper.SynchroBRAND(_transaction, new BRANDModel { BRAND_ID = -9533001 }, ref failure));
        }

        [Fact]
        public void SeriesBrandsCombineBySignNestUnderTheirIndustryAndListPerShop()
        {
            // These industry rows also carry type 2000 and province 9064, unlike the ones in the
            // first test.
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_AUTOSTATISTICS (AUTOSTATISTICS_ID, AUTOSTATISTICS_PID, AUTOSTATISTICS_NAME, AUTOSTATISTICS_TYPE, PROVINCE_CODE) VALUES (9064001, -1, 'food', 2000, 9064), (9064002, 9064001, 'tea', 2000, 9064)");
            // The BRAND_TYPE dictionary entry is inserted only when it is absent, so an existing
            // entry is never duplicated.
            if (SuperMap.RealEstate.CoreFrameWork.DictionaryHelper.GetFieldExplain("BRAND_TYPE", _transaction) == null)
                _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_DICTIONARY.T_FIELDEXPLAIN (FIELDEXPLAIN_ID, FIELDEXPLAIN_FIELD) VALUES (9064900, 'BRAND_TYPE')");
            string failure = "";
            // Three brands under tea: the first two share WECHATAPPSIGN_ID 9064, and the third has
            // 9065.
            var brands = new[] { 9064, 9064, 9065 }.Select((sign, i) => new BRANDModel { BRAND_NAME = "b64 " + i, BRAND_INDUSTRY = 9064002, PROVINCE_CODE = 9064, BRAND_STATE = 1, BRAND_CATEGORY = 1000, WECHATAPPSIGN_ID = sign }).ToList();
            Assert.All(brands, b => Assert.True(BRANDHelper.SynchroBRAND(_transaction, b, ref failure)));

            var his = new System.Collections.Generic.List<BrandCombineModel>();
            // Brands are combined by sign: three brands give two entries. The shared-sign entry's
            // WECHATAPPSIGN_NAME holds the two brand ids joined by a comma, in save order.
            var combined = BRANDHelper.GetCombineBrandList(_transaction, 9064, null, null, null, null, "1", null, ref his);
            Assert.Equal(2, combined.Count);
            Assert.Equal(brands[0].BRAND_ID + "," + brands[1].BRAND_ID, combined.Single(c => c.WECHATAPPSIGN_ID == 9064).WECHATAPPSIGN_NAME);

            // The tree starting at parent -1 for province 9064 has the single root food. Its one
            // child, tea, lists all three brands uncombined.
            var root = Assert.Single(BRANDHelper.GetNestingTradeBrandTree(_transaction, -1, 9064, null, 1));
            Assert.Equal("food", root.node.BusinessTrade_Name);
            Assert.Equal(3, Assert.Single(root.children).node.BrandTreeList.Count);

            // Three shops in one area: two carry brand 0 and the third carries no brand.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SERVERPART_NAME, BUSINESS_BRAND, BRAND_NAME) VALUES (9064101, 9064100, '东区服务区', @b, 'b64 0'), (9064102, 9064100, '东区服务区', @b, 'b64 0'), (9064103, 9064100, '东区服务区', NULL, NULL)",
                new System.Collections.Generic.Dictionary<string, object> { { "b", brands[0].BRAND_ID } });
            // Brand 0 appears once even though two shops carry it, and the unbranded shop adds no
            // entry.
            var carried = Assert.Single(BRANDHelper.GetBusinessBrandList(_transaction, "9064101,9064102,9064103"));
            Assert.Equal(brands[0].BRAND_ID, carried.BRAND_ID);
            // The area is listed once, with the trailing 服务区 removed from 东区服务区 to give the label.
            Assert.Equal("东区", Assert.Single(carried.ServerpartList).label);
        }
    }
}
