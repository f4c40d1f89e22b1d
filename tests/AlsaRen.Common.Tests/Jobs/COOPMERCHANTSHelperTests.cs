// COOPMERCHANTSHelper: merchants saved once per name and province, offered in the drop-down by
// province and state (ids encrypted) or by the contracts of a service area, and disabled; a
// merchant's receivables are its projects' splits less its payments, with its signed contracts.
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class COOPMERCHANTSHelperTests
    {
        private readonly Transaction _transaction;

        public COOPMERCHANTSHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void MerchantsAreUniqueOfferedAndDisabled()
        {
            // msg receives the helper's text. It is read only after the duplicate save fails.
            string msg = "";
            var zeta = new COOPMERCHANTSModel { COOPMERCHANTS_NAME = "zeta 47", PROVINCE_CODE = 9547, COOPMERCHANTS_STATE = 1 };
            var alpha = new COOPMERCHANTSModel { COOPMERCHANTS_NAME = "alpha 47", PROVINCE_CODE = 9547, COOPMERCHANTS_STATE = 1 };
            // Each save writes the new COOPMERCHANTS_ID back into its model, and those ids are
            // used below.
            Assert.True(COOPMERCHANTSHelper.SynchroCOOPMERCHANTS(_transaction, zeta, ref msg));
            Assert.True(COOPMERCHANTSHelper.SynchroCOOPMERCHANTS(_transaction, alpha, ref msg));
            // A second merchant with zeta's name and province is refused, and msg holds the exact
            // duplicate message.
            Assert.False(COOPMERCHANTSHelper.SynchroCOOPMERCHANTS(_transaction, new COOPMERCHANTSModel { COOPMERCHANTS_NAME = "zeta 47", PROVINCE_CODE = 9547 }, ref msg));
            Assert.Equal("商户信息已存在，请勿重复录入！", msg);

            // Filtered by province 9547 and state 1, the list is sorted by name, so alpha comes
            // first although it was saved second. Each value is the encrypted id, which ToDecrypt
            // turns back into the plain id.
            var ddl = COOPMERCHANTSHelper.GetCoopMerchantsDDL(_transaction, 9547, null, 1, null, null);
            Assert.Equal(new[] { "alpha 47", "zeta 47" }, ddl.Select(d => d.label));
            Assert.Equal(alpha.COOPMERCHANTS_ID.ToString(), ddl[0].value.ToDecrypt());

            // Once zeta is disabled it drops out of the state-1 list. Its name and province can
            // then be saved again, so the duplicate check ignores the disabled row.
            Assert.True(COOPMERCHANTSHelper.DeleteCOOPMERCHANTS(_transaction, zeta.COOPMERCHANTS_ID));
            Assert.Single(COOPMERCHANTSHelper.GetCoopMerchantsDDL(_transaction, 9547, null, 1, null, null));
            Assert.True(COOPMERCHANTSHelper.SynchroCOOPMERCHANTS(_transaction, new COOPMERCHANTSModel { COOPMERCHANTS_NAME = "zeta 47", PROVINCE_CODE = 9547, COOPMERCHANTS_STATE = 1 }, ref msg));

            // Three contracts are placed on service area 9547001. The one with COMPACT_STATE 0 is
            // left out of the list.
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_REGISTERCOMPACT (REGISTERCOMPACT_ID, COMPACT_STATE, SECONDPART_ID, SECONDPART_NAME) VALUES (9547001, 1, 9547011, 'tenant b'), (9547002, 1, 9547012, 'tenant a'), (9547003, 0, 9547013, 'old tenant')");
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_RTREGISTERCOMPACT (RTREGISTERCOMPACT_ID, REGISTERCOMPACT_ID, SERVERPART_ID) VALUES (9547001, 9547001, 9547001), (9547002, 9547002, 9547001), (9547003, 9547003, 9547001)");
            // Asked by service area alone, the list is built from contracts. Names are sorted
            // ("tenant a" before "tenant b"), and each value is the SECONDPART_ID in plain text,
            // not encrypted.
            var tenants = COOPMERCHANTSHelper.GetCoopMerchantsDDL(_transaction, null, null, null, 9547001, null);
            Assert.Equal(new[] { "tenant a", "tenant b" }, tenants.Select(t => t.label));
            Assert.Equal("9547011", tenants[1].value);
        }

        [Fact]
        public void ReceivablesSumSplitsLessPaymentsPerMerchant()
        {
            // Two merchants in province 9589, but only coop 89 has a project, so idle 89 is not
            // listed.
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_COOPMERCHANTS (COOPMERCHANTS_ID, COOPMERCHANTS_NAME, PROVINCE_CODE, MERCHANTTYPE_ID) VALUES (9089101, 'coop 89', 9589, 2000), (9089102, 'idle 89', 9589, 2000)");
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_BUSINESSPROJECT (BUSINESSPROJECT_ID, MERCHANTS_ID, REGISTERCOMPACT_ID, PROJECT_VALID) VALUES (9089101, 9089101, 9089101, 1)");
            // The project has one split of 30000 and one payment of 10000. The amounts come back
            // in units of ten thousand: 30000 gives 3, 10000 gives 1, and the balance is 3 - 1 =
            // 2.
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT (BUSINESSPROJECTSPLIT_ID, BUSINESSPROJECT_ID, ACCOUNT_TYPE, DATE_TYPE, BUSINESSPROJECTSPLIT_STATE, ROYALTY_THEORY, STATISTICS_DATE)
                VALUES (9089101, 9089101, 1000, 2, 1, 30000, 20240331)");
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_PAYMENTCONFIRM (PAYMENTCONFIRM_ID, BUSINESSPROJECT_ID, ACCOUNT_TYPE, PAYMENTCONFIRM_VALID, CURRENTBALANCE) VALUES (9089101, 9089101, 9000, 1, 10000)");
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_REGISTERCOMPACT (REGISTERCOMPACT_ID, COMPACT_STATE, SECONDPART_ID) VALUES (9089102, 1000, 9089101)");
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_REGISTERCOMPACTSUB (REGISTERCOMPACTSUB_ID, REGISTERCOMPACT_ID) VALUES (9089102, 9089102)");

            int total = 0;
            // The merchant id in the result is encrypted and decrypts to 9089101.
            MerchantsReceivablesModel merchant = Assert.Single(COOPMERCHANTSHelper.GetMerchantsReceivablesList(_transaction, ref total, 9589, "", "", null, 1, 10, ""));
            Assert.Equal(9089101, merchant.COOPMERCHANTS_ID.ToDecrypt().TryParseToInt());
            Assert.Equal(3m, merchant.ACCOUNT_AMOUNT);
            Assert.Equal(1m, merchant.ACTUAL_PAYMENT);
            Assert.Equal(2m, merchant.CURRENTBALANCE);
            Assert.Equal(3, merchant.PROJECT_SIGNCOUNT);
        }

        [Fact]
        public void BrandReceivablesKeepAnExpiredProjectAsHistoryBehindTheBrandsCurrentOne()
        {
            // Brand 9089201 has a current project ending in 2099 and an expired one ending in
            // 2020. Brand 9089202 has only an expired project.
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_DASHBOARD.T_BRANDRECEIVABLE (BRANDRECEIVABLE_ID, SERVERPART_ID, BRAND_ID, DATA_TYPE, COOPMERCHANTS_ID, BUSINESSPROJECT_ID, BUSINESSPROJECT_NAME, SERVERPART_TYPE, PROJECT_ENDDATE, REVENUE_AMOUNT, BUSINESS_TYPE)
                VALUES (9089201, 9089201, 9089201, 1, 9089201, 9089201, 'current', 1000, 20991231000000, 100, 1), (9089202, 9089201, 9089201, 1, 9089201, 9089202, 'expired', 1000, 20201231000000, 50, 1),
                (9089203, 9089201, 9089202, 1, 9089201, 9089203, 'expired alone', 1000, 20201231000000, 50, 1)");
            var history = new List<AccountReceivablesModel>();
            // With the date 2024-03-01, both expired projects go to history. The list keeps the
            // current project, plus an expired one only where its brand has nothing current. Names
            // are sorted before comparing because the test does not check order.
            var list = COOPMERCHANTSHelper.GetBrandReceivables(_transaction, "", "9089201,9089202", "9089201", "2024-03-01", ref history, true);
            Assert.Equal(new[] { "current", "expired alone" }, list.Select(r => r.BUSINESSPROJECT_NAME).OrderBy(n => n));
            Assert.Equal(new[] { "expired", "expired alone" }, history.Select(r => r.BUSINESSPROJECT_NAME).OrderBy(n => n));
        }
    }
}
