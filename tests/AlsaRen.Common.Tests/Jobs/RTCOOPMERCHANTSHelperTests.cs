// RTCOOPMERCHANTSHelper: a franchisee's trade and brand links, named from the trade and brand
// tables, and the province list of franchisees with or without links.
using System;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class RTCOOPMERCHANTSHelperTests
    {
        private readonly Transaction _transaction;

        public RTCOOPMERCHANTSHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void LinksAreNamedAndMerchantsListedByProvince()
        {
            // Three merchants share province 9177: one to be linked with no linkman of its own,
            // one with linkman Li and no link, and one with state 0 that the province list must
            // leave out.
            _transaction.ExecuteNonQuery(@"INSERT INTO COOP_MERCHANT.T_COOPMERCHANTS (COOPMERCHANTS_ID, COOPMERCHANTS_NAME, PROVINCE_CODE, COOPMERCHANTS_STATE, COOPMERCHANTS_LINKMAN)
                VALUES (9177001, 'linked177', 9177, 1, NULL), (9177002, 'single177', 9177, 1, 'Li'), (9177003, 'closed177', 9177, 0, NULL)");
            // The contact row the province list should use as the linkman for merchant 9177001,
            // whose own linkman is NULL.
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_COOPMERCHANTS_LINKER (COOPMERCHANTS_LINKER_ID, COOPMERCHANTS_ID, LINKER_NAME, LINKER_MOBILEPHONE) VALUES (9177001, 9177001, 'Wang', '139177')");
            // Trade and brand rows that give the link its BUSINESSTRADE_NAME, BRAND_NAME and icon
            // path.
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_AUTOSTATISTICS (AUTOSTATISTICS_ID, AUTOSTATISTICS_NAME) VALUES (9177001, 'tea shop')");
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_BRAND (BRAND_ID, BRAND_NAME, BRAND_INTRO) VALUES (9177001, 'brand177', '/ico/177.png')");
            var link = new RTCOOPMERCHANTSModel { COOPMERCHANTS_ID = 9177001, BUSINESS_TRADE = 9177001, BUSINESS_BRAND = 9177001, OPERATE_DATE = new DateTime(2024, 3, 5) };
            Assert.True(RTCOOPMERCHANTSHelper.SynchroRTCOOPMERCHANTS(_transaction, link));

            int total = 0;
            // Lists the links of merchant 9177001; the single link takes its trade name from
            // T_AUTOSTATISTICS.
            RTCOOPMERCHANTSModel named = Assert.Single(RTCOOPMERCHANTSHelper.GetRTCOOPMERCHANTSList(_transaction, ref total, 9177001));
            Assert.Equal("tea shop", named.BUSINESSTRADE_NAME);
            // BRAND_ICO is expected to be a fixed base URL joined to the BRAND_INTRO path, not the
            // bare path.
            Assert.Equal("http://127.0.0.1:8080/CoopMerchant/ico/177.png", named.BRAND_ICO);

            var merchants = RTCOOPMERCHANTSHelper.GetTradeBrandMerchantsList(_transaction, ref total, new SearchModel<BrandMerchantsModel>
            {
                SearchParameter = new BrandMerchantsModel { PROVINCE_CODE = 9177 }, PageIndex = 1, PageSize = 10, SortStr = "COOPMERCHANTS_ID"
            });
            // The state-0 merchant 9177003 is absent, while the unlinked 9177002 is still listed;
            // the order follows SortStr.
            Assert.Equal(new int?[] { 9177001, 9177002 }, merchants.Select(m => m.COOPMERCHANTS_ID).ToArray());
            Assert.Equal("brand177", merchants[0].BRAND_NAME);
            // With COOPMERCHANTS_LINKMAN NULL, the linkman comes from the linker row, Wang.
            Assert.Equal("Wang", merchants[0].COOPMERCHANTS_LINKMAN);
            Assert.Equal("Li", merchants[1].COOPMERCHANTS_LINKMAN);
            // For a merchant with no link, RTCOOPMERCHANTS_ID is expected to equal the merchant
            // id.
            Assert.Equal(9177002, merchants[1].RTCOOPMERCHANTS_ID);

            // Reads the link id back from the list before deleting it.
            int id = RTCOOPMERCHANTSHelper.GetRTCOOPMERCHANTSList(_transaction, ref total, 9177001)[0].RTCOOPMERCHANTS_ID.Value;
            Assert.True(RTCOOPMERCHANTSHelper.DeleteRTCOOPMERCHANTS(_transaction, id));
            // The detail of a deleted link has a null id, so this delete removes the row.
            Assert.Null(RTCOOPMERCHANTSHelper.GetRTCOOPMERCHANTSDetail(_transaction, id).RTCOOPMERCHANTS_ID);
        }
    }
}
