// MobilePayHelper: the aggregate-pay signature and a shop's merchant codes by pay channel.
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using AlsaRen.Common.GeneralMethod;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class MobilePayHelperTests
    {
        private readonly Transaction _transaction;

        public MobilePayHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void SignatureIsLowerMd5OfSortedPairsAndKey()
        {
            string expected = string.Concat(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("a=1&b=&c=x&key=K134")).Select(b => b.ToString("x2")));
            Assert.Equal(expected, MobilePayHelper.ApiParamSign(new Dictionary<string, string> { { "c", "x" }, { "a", "1" }, { "b", "" } }, "K134"));
        }

        [Fact]
        public void MerchantCodesAreFilteredByShopAndChannel()
        {
            foreach (var (id, channel) in new[] { (9134001, 1), (9134002, 2), (9134003, 3) })
                _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_BUSINESSSHOPCODE (BUSINESSSHOPCODE_ID, SERVERPART_CODE, SERVERPARTSHOP_CODE, PAYMENT_CHANNEL, BUSINESS_CODE) VALUES (@id, 'sp134', 'sh134', @c, @code)",
                    new Dictionary<string, object> { { "id", id }, { "c", channel }, { "code", "bc" + channel } });

            Assert.Equal(3, MobilePayHelper.GetBusinessCodeList(_transaction, "sp134", "sh134").Rows.Count);
            var codes = MobilePayHelper.GetBusinessCodeList(_transaction, "sp134", "sh134", "1,3").Rows.Cast<System.Data.DataRow>().Select(r => r["BUSINESS_CODE"].ToString()).OrderBy(c => c);
            Assert.Equal(new[] { "bc1", "bc3" }, codes);
            Assert.Equal(0, MobilePayHelper.GetBusinessCodeList(_transaction, "sp134", "sh134' OR '1'='1").Rows.Count);
        }
    }
}
