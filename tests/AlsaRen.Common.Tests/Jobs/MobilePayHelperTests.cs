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
            // Expected value: keys sorted ascending and joined as key=value with &, with an empty
            // value kept as 'b='. Then '&key=' and the key are appended, and the MD5 of the UTF-8
            // bytes is written in lowercase hex.
            string expected = string.Concat(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("a=1&b=&c=x&key=K134")).Select(b => b.ToString("x2")));
            // The dictionary is given out of order, so the sorting has to happen inside
            // ApiParamSign.
            Assert.Equal(expected, MobilePayHelper.ApiParamSign(new Dictionary<string, string> { { "c", "x" }, { "a", "1" }, { "b", "" } }, "K134"));
        }

        [Fact]
        public void MerchantCodesAreFilteredByShopAndChannel()
        {
            // One merchant code for each pay channel 1, 2 and 3, all for the same area and shop.
            foreach (var (id, channel) in new[] { (9134001, 1), (9134002, 2), (9134003, 3) })
                _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_BUSINESSSHOPCODE (BUSINESSSHOPCODE_ID, SERVERPART_CODE, SERVERPARTSHOP_CODE, PAYMENT_CHANNEL, BUSINESS_CODE) VALUES (@id, 'sp134', 'sh134', @c, @code)",
                    new Dictionary<string, object> { { "id", id }, { "c", channel }, { "code", "bc" + channel } });

            Assert.Equal(3, MobilePayHelper.GetBusinessCodeList(_transaction, "sp134", "sh134").Rows.Count);
            // The channel filter is a comma list; the codes are sorted here because row order is
            // not part of the check.
            var codes = MobilePayHelper.GetBusinessCodeList(_transaction, "sp134", "sh134", "1,3").Rows.Cast<System.Data.DataRow>().Select(r => r["BUSINESS_CODE"].ToString()).OrderBy(c => c);
            Assert.Equal(new[] { "bc1", "bc3" }, codes);
            // A shop code carrying quotes and an OR clause matches none of the three rows.
            Assert.Equal(0, MobilePayHelper.GetBusinessCodeList(_transaction, "sp134", "sh134' OR '1'='1").Rows.Count);
        }

        /// <summary>
        /// Runs a setup statement with no parameters.
        /// </summary>
        private void Sql(string sql) { _transaction.ExecuteNonQuery(sql); }

        [Fact]
        public void DailyRoyaltyIsCheckedAgainstProjectAndTakings()
        {
            // Setup: one area in region 9134 with shop S1. Share rows give 1 March 1000 takings, 6
            // fee and 100 royalty, and 2 March 500, 3 and 50. A project for the whole year names
            // the shop by ID as text. There is a project split of 90 on 1 March, and till takings
            // of 900 plus 100 other pay on 1 March.
            Sql("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME, SERVERPART_CODE, SPREGIONTYPE_ID) VALUES (9134101, 'area 134', '913401', 9134)");
            Sql("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPCODE, SHOPNAME, SHOPSHORTNAME, ISVALID) VALUES (9134101, 9134101, 'S1', 'shop 134', 'short 134', 1)");
            Sql(@"INSERT INTO PLATFORM_DASHBOARD.T_MOBILEPAYSHARE (MOBILEPAYSHARE_ID, STATISTICS_DATE, SERVERPART_ID, SERVERPART_CODE, SERVERPARTSHOP_ID, SERVERPARTSHOP_CODE, TICKET_PRICE, TICKET_FEE, ROYALTY_PRICE, MOBILEPAYSHARE_STATE)
                VALUES (9134101, 20240301, 9134101, '913401', 9134101, 'S1', 1000, 6, 100, 1), (9134102, 20240302, 9134101, '913401', 9134101, 'S1', 500, 3, 50, 1)");
            Sql(@"INSERT INTO CONTRACT_STORAGE.T_BUSINESSPROJECT (BUSINESSPROJECT_ID, MERCHANTS_NAME, SERVERPARTSHOP_ID, PROJECT_VALID, PROJECT_STARTDATE, PROJECT_ENDDATE)
                VALUES (9134101, 'merchant 134', '9134101', 1, TO_DATE('2024/01/01','YYYY/MM/DD'), TO_DATE('2024/12/31','YYYY/MM/DD'))");
            Sql(@"INSERT INTO PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT (BUSINESSPROJECTSPLIT_ID, BUSINESSPROJECT_ID, SERVERPART_ID, STATISTICS_DATE, ROYALTYDAILY_PRICE, BUSINESSPROJECTSPLIT_STATE, ACCOUNT_TYPE)
                VALUES (9134101, 9134101, 9134101, 20240301, 90, 1, 1000)");
            Sql("INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY (SERVERPART_ID, SHOPCODE, STATISTICS_DATE, TICKETBILL, OTHERPAY, VALID) VALUES (9134101, 'S1', TO_DATE('2024/03/01','YYYY/MM/DD'), 900, 100, 1)");

            // Days come back newest first, with ACCOUNT_PRICE as takings minus fee: 1000 - 6 = 994
            // and 500 - 3 = 497.
            var days = MobilePayHelper.GetMobilePayRoyaltyDateList(_transaction, "9134101", "", "2024/03/01", "2024/03/02");
            Assert.Equal(new[] { "20240302", "20240301" }, days.Select(o => o.STATISTICS_DATE));
            Assert.Equal(new decimal?[] { 497, 994 }, days.Select(o => o.ACCOUNT_PRICE));
            // Both days report project price 90, mobile pay 1000 and the merchant name, though the
            // split and till rows exist only for 1 March.
            Assert.All(days, o => { Assert.Equal(90m, o.ROYALTYPROJECT_PRICE); Assert.Equal(1000m, o.MOBILEPAY_PRICE); Assert.Equal("merchant 134", o.BUSINESS_UNIT); });

            // PAY_DATE is a yyyyMMddHHmmss number; the 5 March record falls outside the 1 to 2
            // March range.
            Sql(@"INSERT INTO HIGHWAY_SELLDATA.T_MOBILEPAYRECORD (MOBILEPAYRECORD_ID, SERVERPART_ID, PAY_DATE, MOBILEPAYRECORD_STATE, TICKET_PRICE, TICKET_FEE)
                VALUES (9134101, 9134101, 20240301120000, 1, 100, 1), (9134102, 9134101, 20240305120000, 1, 100, 1)");
            int total = 0;
            var record = Assert.Single(MobilePayHelper.GetMobilePayRoyaltyRecordList(_transaction, ref total, new SearchModel<MobilePayRoyaltyRecordModel>
            { SearchParameter = new MobilePayRoyaltyRecordModel { Serverpart_IDS = "9134101", Pay_Date_Start = "2024/03/01", Pay_Date_End = "2024/03/02" }, PageIndex = 1, PageSize = 10 }));
            // Account_Price is price minus fee, 100 - 1 = 99, and state 1 is shown as '分账成功'.
            Assert.Equal(99m, record.Account_Price);
            Assert.Equal("分账成功", record.Record_State);
        }

        [Fact]
        public void BankDailyCollectsGiveTradeStatisticsWhenAnotherChannelFails()
        {
            // Three merchant codes for shop J1, on channels 1005, 1009 and 1011.
            Sql("INSERT INTO COOP_MERCHANT.T_BUSINESSSHOPCODE (BUSINESSSHOPCODE_ID, SERVERPART_CODE, SERVERPARTSHOP_CODE, PAYMENT_CHANNEL, BUSINESS_CODE) VALUES (9134200, '913402', 'J1', 1005, 'kwy'), (9134201, '913402', 'J1', 1009, 'jh'), (9134202, '913402', 'J1', 1011, 'gh')");
            // One bank table stores dates as DATE and the other as yyyyMMdd numbers. Each has one
            // row on 2 March and one outside the 1 to 2 March range.
            Sql(@"INSERT INTO HIGHWAY_SELLDATA.T_CCBCDAILYCOLLECT (CCBCDAILYCOLLECT_ID, SERVERPARTCODE, SHOPCODE, STATISTICS_DATE, TRADEAMOUNT, SERVICECHARGE, SETTLEMENTAMOUNT)
                VALUES (9134201, '913402', 'J1', TO_DATE('2024/03/02','YYYY/MM/DD'), 100, 1, 99), (9134202, '913402', 'J1', TO_DATE('2024/03/03','YYYY/MM/DD'), 7, 0, 7)");
            Sql("INSERT INTO HIGHWAY_SELLDATA.T_ICBCDAILYCOLLECT (SERVERPARTCODE, SHOPCODE, STATISTICS_DATE, TRADEAMOUNT, SERVICECHARGE, SETTLEMENTAMOUNT) VALUES ('913402', 'J1', 20240302, 200, 2, 198), ('913402', 'J1', 20240229, 5, 0, 5)");

            // The codes come from GetBusinessCodeList, so the statistics see all three channels of
            // the shop.
            var list = MobilePayHelper.GetTradeStatistics(_transaction, "2024/03/01", "2024/03/02", MobilePayHelper.GetBusinessCodeList(_transaction, "913402", "J1"));
            // Only the two in-range rows come back, each with its settlement amount. The DATE
            // source is written with dashes and the numeric one as stored. Sorting keeps the check
            // independent of row order.
            Assert.Equal(new[] { "工行 20240302 198", "建行 2024-03-02 99" }, list.Select(o => o.operators_name + " " + o.date + " " + o.account_amount).OrderBy(o => o));
        }

        [Fact]
        public void RoyaltyReportGroupsRegionAreaShopAndFiltersByMerchant()
        {
            // Same shape of data as the daily check, here in region 9135 with shop R1.
            Sql("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME, SERVERPART_CODE, SPREGIONTYPE_ID) VALUES (9134301, 'area 1343', '913403', 9135)");
            Sql("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPCODE, SHOPNAME, SHOPSHORTNAME, ISVALID) VALUES (9134301, 9134301, 'R1', 'shop 1343', 'short 1343', 1)");
            Sql(@"INSERT INTO PLATFORM_DASHBOARD.T_MOBILEPAYSHARE (MOBILEPAYSHARE_ID, STATISTICS_DATE, SERVERPART_ID, SERVERPART_CODE, SERVERPARTSHOP_ID, SERVERPARTSHOP_CODE, TICKET_PRICE, TICKET_FEE, ROYALTY_PRICE, MOBILEPAYSHARE_STATE)
                VALUES (9134301, 20240301, 9134301, '913403', 9134301, 'R1', 1000, 6, 100, 1), (9134302, 20240302, 9134301, '913403', 9134301, 'R1', 500, 3, 50, 1)");
            Sql(@"INSERT INTO CONTRACT_STORAGE.T_BUSINESSPROJECT (BUSINESSPROJECT_ID, MERCHANTS_NAME, SERVERPARTSHOP_ID, PROJECT_VALID, PROJECT_STARTDATE, PROJECT_ENDDATE)
                VALUES (9134301, 'merchant 1343', '9134301', 1, TO_DATE('2024/01/01','YYYY/MM/DD'), TO_DATE('2024/12/31','YYYY/MM/DD'))");
            Sql(@"INSERT INTO PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT (BUSINESSPROJECTSPLIT_ID, BUSINESSPROJECT_ID, SERVERPART_ID, STATISTICS_DATE, ROYALTYDAILY_PRICE, BUSINESSPROJECTSPLIT_STATE, ACCOUNT_TYPE)
                VALUES (9134301, 9134301, 9134301, 20240301, 90, 1, 1000)");

            // Level 1 with merchant filter 'merchant' gives one region node: royalty 100 + 50 =
            // 150, project 90, difference 150 - 90 = 60.
            var region = Assert.Single(MobilePayHelper.GetMobilePayRoyaltyList(_transaction, 1, "9134301", "", "2024/03/01", "2024/03/02", false, true, "merchant"));
            Assert.Equal(9135, region.node.SPRegionType_ID);
            Assert.Equal(new decimal?[] { 150, 90, 60 }, new[] { region.node.Royalty_Price, region.node.RoyaltyProject_Price, region.node.Royalty_DiffPrice });
            // The levels run region, then area, then shop; the shop's Account_Price sums both
            // days, 994 + 497 = 1491.
            var shop = Assert.Single(Assert.Single(region.children).children);
            Assert.Equal("merchant 1343", shop.node.Business_Unit);
            Assert.Equal(1491m, shop.node.Account_Price);

            // A merchant filter that matches no project leaves the region without children.
            Assert.Empty(Assert.Single(MobilePayHelper.GetMobilePayRoyaltyList(_transaction, 1, "9134301", "", "2024/03/01", "2024/03/02", false, true, "other")).children);
            // Level 2 with the two flags swapped gives an area whose single child lists dates
            // newest first in yyyy/MM/dd form.
            var area = Assert.Single(MobilePayHelper.GetMobilePayRoyaltyList(_transaction, 2, "9134301", "", "2024/03/01", "2024/03/02", true, false, ""));
            Assert.Equal(new[] { "2024/03/02", "2024/03/01" }, Assert.Single(area.children).children.Select(o => o.node.Statistics_Date));
        }

        [Fact]
        public void DailyReportPadsEveryDayOfMerchantShops()
        {
            // Shops P1 and P2; only P1 has a share row, on 2 March with royalty 100.
            Sql("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME, SERVERPART_CODE, SPREGIONTYPE_ID) VALUES (9134501, 'area 1345', '913405', 9136)");
            Sql("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPCODE, SHOPNAME, SHOPSHORTNAME, ISVALID) VALUES (9134501, 9134501, 'P1', 'shop p1', 'sp1', 1), (9134502, 9134501, 'P2', 'shop p2', 'sp2', 1)");
            Sql(@"INSERT INTO PLATFORM_DASHBOARD.T_MOBILEPAYSHARE (MOBILEPAYSHARE_ID, STATISTICS_DATE, SERVERPART_ID, SERVERPART_CODE, SERVERPARTSHOP_ID, SERVERPARTSHOP_CODE, TICKET_PRICE, TICKET_FEE, ROYALTY_PRICE, MOBILEPAYSHARE_STATE)
                VALUES (9134501, 20240302, 9134501, '913405', 9134501, 'P1', 1000, 6, 100, 1)");
            // Active sub-merchant M1345 is tied to shop P2 through its shop code row.
            Sql("INSERT INTO COOP_MERCHANT.T_BUSINESSMCH (BUSINESSMCH_ID, SUBMERCHANT_CODE, BUSINESSMCH_STATE) VALUES (9134501, 'M1345', 1)");
            Sql("INSERT INTO COOP_MERCHANT.T_BUSINESSSHOPCODE (BUSINESSSHOPCODE_ID, MERCHANT_CODE, SERVERPART_ID, SERVERPART_CODE, SERVERPARTSHOP_ID, SERVERPARTSHOP_CODE) VALUES (9134501, 'M1345', 9134501, '913405', 9134502, 'P2')");

            // Over 1 to 3 March every day appears, and days without shares are padded with 0,
            // giving 0, 100, 0.
            var report = MobilePayHelper.GetRoyaltyReport(_transaction, "9134501", "", "2024/03/01", "2024/03/03", false, "");
            Assert.Equal(new decimal?[] { 0, 100, 0 }, report.Select(o => o.node.Royalty_Price));
            // On 1 March the leaf list holds only P2, the shop reached through the merchant, under
            // its short name; P1, with no share that day, is absent.
            var day = report[0].children.Single().children.Single().children;
            Assert.Equal(new[] { "sp2" }, day.Select(o => o.node.ServerpartShop_Name));
        }

        [Fact]
        public void SellMastersAreResentOrClosed()
        {
            // Three sell masters: A and C in state 1, B in state 0, all with TRANSFER_STATE 1.
            Sql("INSERT INTO HIGHWAY_SELLDATA.T_YSSELLMASTER (SELLMASTER_CODE, SELLMASTER_STATE, TRANSFER_STATE) VALUES ('SM134A', 1, 1), ('SM134B', 0, 1), ('SM134C', 1, 1)");
            MobilePayHelper.CorrectSellMasterState(_transaction, new List<CommonModel> { new CommonModel { label = "SM134A", value = "0" },
                new CommonModel { label = "SM134B", value = "9" }, new CommonModel { label = "SM134C", value = "9" } });
            var states = _transaction.ExecuteDataTable("SELECT SELLMASTER_STATE, TRANSFER_STATE FROM HIGHWAY_SELLDATA.T_YSSELLMASTER WHERE SELLMASTER_CODE LIKE 'SM134%' ORDER BY SELLMASTER_CODE")
                .Rows.Cast<System.Data.DataRow>().Select(r => r[0] + "/" + r[1]);
            // Value '0' on A resets TRANSFER_STATE to 0 and keeps its state. Value '9' on B, whose
            // state was 0, sets both to 9. The same '9' on C, whose state was 1, changes nothing.
            Assert.Equal(new[] { "1/0", "9/9", "1/1" }, states);
        }
    }
}
