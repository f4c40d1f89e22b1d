// COOPMERCHANTSHelper: merchants saved once per name and province, offered in the drop-down by
// province and state (ids encrypted) or by the contracts of a service area, and disabled.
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
            string msg = "";
            var zeta = new COOPMERCHANTSModel { COOPMERCHANTS_NAME = "zeta 47", PROVINCE_CODE = 9547, COOPMERCHANTS_STATE = 1 };
            var alpha = new COOPMERCHANTSModel { COOPMERCHANTS_NAME = "alpha 47", PROVINCE_CODE = 9547, COOPMERCHANTS_STATE = 1 };
            Assert.True(COOPMERCHANTSHelper.SynchroCOOPMERCHANTS(_transaction, zeta, ref msg));
            Assert.True(COOPMERCHANTSHelper.SynchroCOOPMERCHANTS(_transaction, alpha, ref msg));
            Assert.False(COOPMERCHANTSHelper.SynchroCOOPMERCHANTS(_transaction, new COOPMERCHANTSModel { COOPMERCHANTS_NAME = "zeta 47", PROVINCE_CODE = 9547 }, ref msg));
            Assert.Equal("商户信息已存在，请勿重复录入！", msg);

            var ddl = COOPMERCHANTSHelper.GetCoopMerchantsDDL(_transaction, 9547, null, 1, null, null);
            Assert.Equal(new[] { "alpha 47", "zeta 47" }, ddl.Select(d => d.label));
            Assert.Equal(alpha.COOPMERCHANTS_ID.ToString(), ddl[0].value.ToDecrypt());

            Assert.True(COOPMERCHANTSHelper.DeleteCOOPMERCHANTS(_transaction, zeta.COOPMERCHANTS_ID));
            Assert.Single(COOPMERCHANTSHelper.GetCoopMerchantsDDL(_transaction, 9547, null, 1, null, null));
            Assert.True(COOPMERCHANTSHelper.SynchroCOOPMERCHANTS(_transaction, new COOPMERCHANTSModel { COOPMERCHANTS_NAME = "zeta 47", PROVINCE_CODE = 9547, COOPMERCHANTS_STATE = 1 }, ref msg));

            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_REGISTERCOMPACT (REGISTERCOMPACT_ID, COMPACT_STATE, SECONDPART_ID, SECONDPART_NAME) VALUES (9547001, 1, 9547011, 'tenant b'), (9547002, 1, 9547012, 'tenant a'), (9547003, 0, 9547013, 'old tenant')");
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_RTREGISTERCOMPACT (RTREGISTERCOMPACT_ID, REGISTERCOMPACT_ID, SERVERPART_ID) VALUES (9547001, 9547001, 9547001), (9547002, 9547002, 9547001), (9547003, 9547003, 9547001)");
            var tenants = COOPMERCHANTSHelper.GetCoopMerchantsDDL(_transaction, null, null, null, 9547001, null);
            Assert.Equal(new[] { "tenant a", "tenant b" }, tenants.Select(t => t.label));
            Assert.Equal("9547011", tenants[1].value);
        }
    }
}
