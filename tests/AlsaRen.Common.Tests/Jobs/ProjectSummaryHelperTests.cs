// ProjectSummaryHelper: receivables due and not yet due this year, and contracts ending within half a year, for a shop.
using System;
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class ProjectSummaryHelperTests
    {
        /// <summary>
        /// Keys of the first test's rows; its SQL writes the same numbers as literals.
        /// </summary>
        private const int Shop = 9161001, Project = 9161002, Compact = 9161003;
        private readonly Transaction _transaction;

        public ProjectSummaryHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// values defaults to null for statements without parameters and is passed through
        /// unchanged.
        /// </summary>
        private void Run(string sql, Dictionary<string, object> values = null)
        {
            _transaction.ExecuteNonQuery(sql, values);
        }

        [Fact]
        public void ContractExpiryCountsDueAndPaidAmountsOfTheShop()
        {
            Run("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID) VALUES (9161001, 9161)");
            // SERVERPARTSHOP_ID holds a comma list, "1,9161001", and the shop is still expected to
            // find this project.
            Run("INSERT INTO CONTRACT_STORAGE.T_BUSINESSPROJECT (BUSINESSPROJECT_ID, SERVERPARTSHOP_ID, PROJECT_VALID) VALUES (9161002, '1,9161001', 1)");
            // The contract ends two months from today, inside the half-year window and in the 1-3
            // month bucket asserted below.
            Run("INSERT INTO CONTRACT_STORAGE.T_REGISTERCOMPACT (REGISTERCOMPACT_ID, COMPACT_STATE, COMPACT_ENDDATE) VALUES (9161003, 1000, @d)", new Dictionary<string, object> { { "d", DateTime.Today.AddMonths(2) } });
            Run("INSERT INTO CONTRACT_STORAGE.T_RTBUSINESSPROJECT (RTBUSINESSPROJECT_ID, REGISTERCOMPACT_ID, BUSINESSPROJECT_ID) VALUES (9161004, 9161003, 9161002)");
            int id = 9161010;
            // Three bills: an old due one of 40000 with 30000 paid, one falling due on the last
            // day of this year with nothing paid, and an old one of type 9000 that must be left
            // out.
            foreach (var (date, amount, paid, type) in new[] { ("20000101", 40000, 30000, 1000), (DateTime.Today.Year + "1231", 10000, 0, 1000), ("20000101", 99999, 0, 9000) })
                Run("INSERT INTO CONTRACT_STORAGE.T_PAYMENTCONFIRM (PAYMENTCONFIRM_ID, BUSINESSPROJECT_ID, MERCHANTS_ID, ACCOUNT_TYPE, ACCOUNT_DATE, ACCOUNT_AMOUNT, ACTUAL_PAYMENT, PAYMENTCONFIRM_VALID) VALUES (@id, 9161002, 1, @t, @d, @a, @p, 1)",
                    new Dictionary<string, object> { { "id", id++ }, { "t", type }, { "d", long.Parse(date) }, { "a", amount }, { "p", paid } });

            // The shop list is comma separated; the extra item "x" must not stop the match.
            var info = ProjectSummaryHelper.GetContractExpiredInfo(_transaction, Shop + ",x");
            // Amounts are in ten-thousands: due 40000 gives 4, paid 30000 gives 3, unpaid 1, total
            // 40000 + 10000 gives 5, and the 99999 of type 9000 adds nothing; the degree is 3 / 4
            // = 75 percent.
            Assert.Equal(4m, info.Expired_Amount);
            Assert.Equal(3m, info.Paid_Amount);
            Assert.Equal(1m, info.UnPaid_Amount);
            Assert.Equal(5m, info.Total_Amount);
            Assert.Equal(75, info.Complete_Degree);
            Assert.Equal(1, info.Expired_HalfYearCount);
            Assert.Equal("1-3个月内到期", Assert.Single(info.ContractHalfYearListExpired).Expired_Situation);
        }

        [Fact]
        public void SummarySplitsContractsByModeAndArrearsByAgeAndYearlyListPerAccountType()
        {
            Run("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID) VALUES (9161101, 9161)");
            Run("INSERT INTO CONTRACT_STORAGE.T_BUSINESSPROJECT (BUSINESSPROJECT_ID, SERVERPARTSHOP_ID, PROJECT_VALID, BUSINESS_TYPE) VALUES (9161102, '9161101', 1, 2000)");
            // Starting on the first day of this year makes it a new contract; COMPACT_AMOUNT
            // 500000 comes back unscaled, unlike the bills.
            Run("INSERT INTO CONTRACT_STORAGE.T_REGISTERCOMPACT (REGISTERCOMPACT_ID, COMPACT_STATE, COMPACT_AMOUNT, SECONDPART_ID, COMPACT_STARTDATE) VALUES (9161103, 1000, 500000, 77, @d)", new Dictionary<string, object> { { "d", new DateTime(DateTime.Today.Year, 1, 1) } });
            Run("INSERT INTO CONTRACT_STORAGE.T_REGISTERCOMPACTSUB (REGISTERCOMPACTSUB_ID, REGISTERCOMPACT_ID, BUSINESS_TYPE) VALUES (9161105, 9161103, 2000)");
            Run("INSERT INTO CONTRACT_STORAGE.T_RTBUSINESSPROJECT (RTBUSINESSPROJECT_ID, REGISTERCOMPACT_ID, BUSINESSPROJECT_ID) VALUES (9161104, 9161103, 9161102)");
            int id = 9161110;
            // Two bills of 40000 with 30000 paid: one dated a month ago with balance 20000 and an
            // old one with balance 10000, both managed in the third month of this year.
            foreach (var (merchant, date, balance) in new[] { (1, DateTime.Today.AddMonths(-1).ToString("yyyyMMdd"), 20000), (2, "20000101", 10000) })
                Run("INSERT INTO CONTRACT_STORAGE.T_PAYMENTCONFIRM (PAYMENTCONFIRM_ID, BUSINESSPROJECT_ID, MERCHANTS_ID, ACCOUNT_TYPE, ACCOUNT_DATE, ACCOUNT_AMOUNT, ACTUAL_PAYMENT, CURRENTBALANCE, PAYMENTCONFIRM_VALID, MANAGEMONTH) VALUES (@id, 9161102, @m, 1000, @d, 40000, 30000, @b, 1, @y)",
                    new Dictionary<string, object> { { "id", id++ }, { "m", merchant }, { "d", long.Parse(date) }, { "b", balance }, { "y", DateTime.Today.Year + "03" } });

            var info = ProjectSummaryHelper.GetProjectSummaryInfo(_transaction, "9161101", null);
            Assert.Equal(500000m, info.Contract_Amount);
            Assert.Equal(1, info.NewlyContract_Count);
            // Arrears come from CURRENTBALANCE, (20000 + 10000) / 10000 = 3, not from amount less
            // paid, which would give 2.
            Assert.Equal(3m, info.Arrearage_Amount);
            // One of the two business type entries carries all 3 and the other 0, in the order
            // listed.
            Assert.Equal(new decimal?[] { 0m, 3m }, info.BusinessTypeSummaryList.Select(b => b.Arrearage_Amount));
            // By age, the month-old 20000 falls in the first bucket as 2, nothing falls in the
            // second, and the old bill falls in the third as 1.
            Assert.Equal(new decimal?[] { 2m, 0m, 1m }, info.ArrearageList.Select(a => a.Arrearage_Amount));

            var explain = DictionaryHelper.GetFieldExplain("ACCOUNT_TYPE", _transaction);
            // The ACCOUNT_TYPE explanation may already exist; its id is then reused, otherwise
            // 9161900 is inserted and used.
            if (explain == null)
                Run("INSERT INTO PLATFORM_DICTIONARY.T_FIELDEXPLAIN (FIELDEXPLAIN_ID, FIELDEXPLAIN_FIELD) VALUES (9161900, 'ACCOUNT_TYPE')");
            Run("INSERT INTO PLATFORM_DICTIONARY.T_FIELDENUM (FIELDENUM_ID, FIELDEXPLAIN_ID, FIELDENUM_VALUE, FIELDENUM_NAME) VALUES (9161910, @e, '1000', 'rent'), (9161911, @e, '1100', 'hidden')", new Dictionary<string, object> { { "e", explain?.FieldExplain_ID ?? 9161900 } });
            // Both bills are managed this year, so there is one year, with unpaid 2 × (40000 -
            // 30000) = 20000, shown as 2.
            var year = Assert.Single(ProjectSummaryHelper.GetProjectYearlyArrearageList(_transaction, "9161101").ProjectMonthlyCompleteList);
            Assert.Equal(DateTime.Today.Year, year.Business_Year);
            Assert.Equal(2m, year.Unpaid_Amount);
            // Type 1000 is complete at 60000 / 80000 = 75 percent; type 1100 has an enum entry but
            // no bills and must not be listed.
            Assert.Equal(75, Assert.Single(year.ProjectCompleteDetailList, d => d.Account_Type == 1000).Complete_Degree);
            Assert.DoesNotContain(year.ProjectCompleteDetailList, d => d.Account_Type == 1100);
        }

        [Fact]
        public void ShopIncomeComparesTwoDatesPerRegionAreaAndShop()
        {
            Run("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME, SPREGIONTYPE_ID, SPREGIONTYPE_NAME) VALUES (9161201, 'S1612', 'sp1612', 91612, 'east')");
            Run("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPSHORTNAME) VALUES (9161202, 9161201, 'tea')");
            Run("INSERT INTO CONTRACT_STORAGE.T_BUSINESSPROJECT (BUSINESSPROJECT_ID, SERVERPARTSHOP_ID, PROJECT_VALID) VALUES (9161204, '9161202', 1)");
            Run("INSERT INTO CONTRACT_STORAGE.T_REGISTERCOMPACT (REGISTERCOMPACT_ID, COMPACT_STATE, COMPACT_TYPE) VALUES (9161205, 1000, 340001)");
            // Two type 1000 split rows for the same shop on the two dates compared, and a type
            // 9000 row on the current date that must not add to the figures.
            Run(@"INSERT INTO PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT (BUSINESSPROJECTSPLIT_ID, BUSINESSPROJECT_ID, REGISTERCOMPACT_ID, BUSINESSPROJECTSPLIT_STATE, ACCOUNT_TYPE, STATISTICS_DATE, BUSINESS_TYPE, REVENUEDAILY_AMOUNT, GUARANTEERATIO, ROYALTYDAILY_THEORY)
                VALUES (9161206, 9161204, 9161205, 1, 1000, 20230501, 3000, 1000, 20, 106), (9161207, 9161204, 9161205, 1, 1000, 20220501, 1000, 800, 15, 109), (9161208, 9161204, 9161205, 1, 9000, 20230501, 1000, 5, 1, 1)");

            // The result is a tree of region, area and shop, each with a single child here.
            var shop = Assert.Single(Assert.Single(Assert.Single(ProjectSummaryHelper.GetProjectShopIncome(_transaction, "2023-05-01", "2022-05-01", "9161201")).children).children).node;
            Assert.Equal("9161202", shop.Id);
            // Cur fields come from the first date passed and Cy fields from the second; the ratios
            // come back as percent strings.
            Assert.Equal((1000m, 800m), (shop.CurRevenueDailyAmount, shop.CyRevenueDailyAmount));
            Assert.Equal(("20%", "15%"), (shop.CurGuaranteeRatio, shop.CyGuaranteeRatio));
            // Both come to 100: 106 / 1.06 and 109 / 1.09, the two rows differing in
            // BUSINESS_TYPE, 3000 and 1000.
            Assert.Equal((100m, 100m), (shop.CurRoyaltyDailyTheoryTax, shop.CyRoyaltyDailyTheoryTax));
        }

        [Fact]
        public void BusinessTypeRatioCountsOpenShopsOfTheProvincePerMode()
        {
            // The province is found through the DIVISION_CODE enum: the area's PROVINCE_CODE holds
            // the enum id 9161921, whose value 916100 is the argument passed.
            var explain = DictionaryHelper.GetFieldExplain("DIVISION_CODE", _transaction);
            if (explain == null)
                Run("INSERT INTO PLATFORM_DICTIONARY.T_FIELDEXPLAIN (FIELDEXPLAIN_ID, FIELDEXPLAIN_FIELD) VALUES (9161920, 'DIVISION_CODE')");
            Run("INSERT INTO PLATFORM_DICTIONARY.T_FIELDENUM (FIELDENUM_ID, FIELDEXPLAIN_ID, FIELDENUM_VALUE, FIELDENUM_NAME) VALUES (9161921, @e, '916100', 'p161')", new Dictionary<string, object> { { "e", explain?.FieldExplain_ID ?? 9161920 } });
            Run("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, PROVINCE_CODE) VALUES (9161301, 'S1613', 9161921)");
            // Shop 9161306 (ISVALID 0) and shop 9161307 (BUSINESS_STATE 3000) must not be counted,
            // so type 2000 gets no entry.
            Run(@"INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, ISVALID, BUSINESS_STATE, BUSINESS_TYPE, SHOPTRADE, SHOPSHORTNAME) VALUES
                (9161302, 9161301, 1, 1000, 1000, '1', 'a'), (9161303, 9161301, 1, 1000, 1000, '1', 'a'), (9161304, 9161301, 1, 1000, 3000, '1', 'b'), (9161305, 9161301, 1, 1000, 3000, '1', 'c'), (9161306, 9161301, 0, 1000, 2000, '1', 'd'), (9161307, 9161301, 1, 3000, 2000, '1', 'e')");
            // Type 1000 counts 1 because its two shops share the short name a, and type 3000
            // counts 2 for b and c.
            Assert.Equal(new[] { "业主自营:1", "固定租金:2" }, ProjectSummaryHelper.GetShopBusinessTypeRatio(_transaction, 916100).Select(r => r.label + ":" + r.value));
        }
    }
}
