// MobilePayHelper: the aggregate-pay signature, a shop's merchant codes by pay channel, the daily
// royalty check against the project split and the till takings, the split records and the sell-master repair.
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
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
            private void Sql(string sql) { _transaction.ExecuteNonQuery(sql); }

        [Fact]
        public void DailyRoyaltyIsCheckedAgainstProjectAndTakings()
        {
            Sql("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME, SERVERPART_CODE, SPREGIONTYPE_ID) VALUES (9134101, 'area 134', '913401', 9134)");
            Sql("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPCODE, SHOPNAME, SHOPSHORTNAME, ISVALID) VALUES (9134101, 9134101, 'S1', 'shop 134', 'short 134', 1)");
            Sql(@"INSERT INTO PLATFORM_DASHBOARD.T_MOBILEPAYSHARE (MOBILEPAYSHARE_ID, STATISTICS_DATE, SERVERPART_ID, SERVERPART_CODE, SERVERPARTSHOP_ID, SERVERPARTSHOP_CODE, TICKET_PRICE, TICKET_FEE, ROYALTY_PRICE, MOBILEPAYSHARE_STATE)
                VALUES (9134101, 20240301, 9134101, '913401', 9134101, 'S1', 1000, 6, 100, 1), (9134102, 20240302, 9134101, '913401', 9134101, 'S1', 500, 3, 50, 1)");
            Sql(@"INSERT INTO CONTRACT_STORAGE.T_BUSINESSPROJECT (BUSINESSPROJECT_ID, MERCHANTS_NAME, SERVERPARTSHOP_ID, PROJECT_VALID, PROJECT_STARTDATE, PROJECT_ENDDATE)
                VALUES (9134101, 'merchant 134', '9134101', 1, TO_DATE('2024/01/01','YYYY/MM/DD'), TO_DATE('2024/12/31','YYYY/MM/DD'))");
            Sql(@"INSERT INTO PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT (BUSINESSPROJECTSPLIT_ID, BUSINESSPROJECT_ID, SERVERPART_ID, STATISTICS_DATE, ROYALTYDAILY_PRICE, BUSINESSPROJECTSPLIT_STATE, ACCOUNT_TYPE)
                VALUES (9134101, 9134101, 9134101, 20240301, 90, 1, 1000)");
            Sql("INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY (SERVERPART_ID, SHOPCODE, STATISTICS_DATE, TICKETBILL, OTHERPAY, VALID) VALUES (9134101, 'S1', TO_DATE('2024/03/01','YYYY/MM/DD'), 900, 100, 1)");

            var days = MobilePayHelper.GetMobilePayRoyaltyDateList(_transaction, "9134101", "", "2024/03/01", "2024/03/02");
            Assert.Equal(new[] { "20240302", "20240301" }, days.Select(o => o.STATISTICS_DATE));
            Assert.Equal(new decimal?[] { 497, 994 }, days.Select(o => o.ACCOUNT_PRICE));
            Assert.All(days, o => { Assert.Equal(90m, o.ROYALTYPROJECT_PRICE); Assert.Equal(1000m, o.MOBILEPAY_PRICE); Assert.Equal("merchant 134", o.BUSINESS_UNIT); });

            Sql(@"INSERT INTO HIGHWAY_SELLDATA.T_MOBILEPAYRECORD (MOBILEPAYRECORD_ID, SERVERPART_ID, PAY_DATE, MOBILEPAYRECORD_STATE, TICKET_PRICE, TICKET_FEE)
                VALUES (9134101, 9134101, 20240301120000, 1, 100, 1), (9134102, 9134101, 20240305120000, 1, 100, 1)");
            int total = 0;
            var record = Assert.Single(MobilePayHelper.GetMobilePayRoyaltyRecordList(_transaction, ref total, new SearchModel<MobilePayRoyaltyRecordModel>
            { SearchParameter = new MobilePayRoyaltyRecordModel { Serverpart_IDS = "9134101", Pay_Date_Start = "2024/03/01", Pay_Date_End = "2024/03/02" }, PageIndex = 1, PageSize = 10 }));
            Assert.Equal(99m, record.Account_Price);
            Assert.Equal("分账成功", record.Record_State);
        }

        [Fact]
        public void SellMastersAreResentOrClosed()
        {
            Sql("INSERT INTO HIGHWAY_SELLDATA.T_YSSELLMASTER (SELLMASTER_CODE, SELLMASTER_STATE, TRANSFER_STATE) VALUES ('SM134A', 1, 1), ('SM134B', 0, 1), ('SM134C', 1, 1)");
            MobilePayHelper.CorrectSellMasterState(_transaction, new List<CommonModel> { new CommonModel { label = "SM134A", value = "0" },
                new CommonModel { label = "SM134B", value = "9" }, new CommonModel { label = "SM134C", value = "9" } });
            var states = _transaction.ExecuteDataTable("SELECT SELLMASTER_STATE, TRANSFER_STATE FROM HIGHWAY_SELLDATA.T_YSSELLMASTER WHERE SELLMASTER_CODE LIKE 'SM134%' ORDER BY SELLMASTER_CODE")
                .Rows.Cast<System.Data.DataRow>().Select(r => r[0] + "/" + r[1]);
            Assert.Equal(new[] { "1/0", "9/9", "1/1" }, states);
        }
    }
}
