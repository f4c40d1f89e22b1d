/*
 * A coupon is taken by a member once, and its code is then checked against order amounts. A
 * write-off records the price taken off, after which the code checks as used. A second test reads
 * a rule's shops grouped by service area and counts a seller's coupons. The rows are written
 * through the same fixture transaction that the library calls use.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class CouponTests
    {
        private readonly Transaction _transaction;

        public CouponTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void CouponIsTakenOncePerMemberCheckedAgainstTheOrderAndWrittenOff()
        {
            // Next's upper bound is exclusive, so id lies in 9000000..9899999. The same number
            // serves as the coupon id and as the member id in the checks below.
            int id = new Random().Next(9000000, 9900000);
            new COUPON(_transaction)
            {
                // WITH_AMOUNT 50 is the order amount the check requires. USED_AMOUNT 10 is the
                // most that is taken off. LIMIT_COUNT 1 allows one coupon per member.
                COUPON_ID = id, COUPON_NAME = "满50减10", COUPON_TYPE = 1000, WITH_AMOUNT = 50, USED_AMOUNT = 10, COUPON_ISVALID = 1, COUPON_QUOTA = -1,
                LIMIT_COUNT = 1, LIMIT_COUNT_PERDAY = -1, VALID_TYPE = 2000, VALID_DAYS = "7", START_TIME = DateTime.Today.AddDays(-1), END_TIME = DateTime.Today.AddDays(1)
            }.Insert();

            COUPON coupon = null;
            string err = "";
            // The check fills coupon by ref, and that object is then handed to CouponSend.
            Assert.True(Coupon.CouponSendCheck(_transaction, id, id, ref coupon, ref err));
            COUPON_SEND sent = Coupon.CouponSend(_transaction, "", coupon, id, 1, "test", null);
            // The sent coupon ends seven days from today, taken from VALID_DAYS "7" rather than
            // from END_TIME, which is tomorrow.
            Assert.Equal(DateTime.Today.AddDays(7), sent.VALID_END_TIME);
            // A second take by the same member fails because of LIMIT_COUNT 1, and err carries the
            // per-member limit message.
            Assert.False(Coupon.CouponSendCheck(_transaction, id, id, ref coupon, ref err));
            Assert.Equal("此优惠券每人限领1张!", err);

            // the code a member shows at the till is given to the sent coupon outside the library
            _transaction.ExecuteNonQuery("UPDATE COOP_MERCHANT.T_COUPON_SEND SET COUPON_CODE = @code WHERE COUPON_SEND_ID = @id",
                new Dictionary<string, object> { { "code", "CP" + id }, { "id", sent.COUPON_SEND_ID } });
            // "CPX" plus id matches no code and returns 208. With three zeros in front of the code
            // the coupon is still found, and since 30 is below WITH_AMOUNT 50 the amount message
            // is returned.
            Assert.Equal(208, Coupon.CouponCheck(_transaction, "CPX" + id, 80).Result_Code);
            Assert.Equal("此订单金额未满50元!", Coupon.CouponCheck(_transaction, "000CP" + id, 30).Result_Desc);
            // The exact code on an order of 80 returns 100 and the sent coupon's id.
            Result check = Coupon.CouponCheck(_transaction, "CP" + id, 80);
            Assert.Equal(100, check.Result_Code);
            Assert.Equal(sent.COUPON_SEND_ID, check.CouponSend_ID);

            // an order below the coupon's value takes off only its own amount
            Assert.Equal(8, Coupon.CouponWriteOffRecord(_transaction, check.CouponSend_ID, null, 8, check, null, "SP01", "SH01").ConponPrice);
            // The record row holds COUPON_PRICE 8 and the shop code passed as the last argument.
            Assert.Equal(8m, _transaction.ExecuteDataTable("SELECT COUPON_PRICE FROM COOP_MERCHANT.T_COUPONRECORD WHERE COUPON_SEND_ID = @id AND SHOPCODE = 'SH01'",
                new Dictionary<string, object> { { "id", sent.COUPON_SEND_ID } }).Rows[0][0]);
            // Once written off, the same code checks as 101.
            Assert.Equal(101, Coupon.CouponCheck(_transaction, "CP" + id, 80).Result_Code);
            // The member's list, read with "1", still shows the one sent coupon with its code.
            DataTable mine = Coupon.ConponListByMemberShipId(_transaction, id, "1");
            Assert.Equal("CP" + id, Assert.Single(mine.Rows.Cast<DataRow>())["COUPON_CODE"]);
        }
        [Fact]
        public void RuleShopsAreGroupedByServiceAreaAndSellersCountOnlyValidCouponsOfTheirShops()
        {
            // seller is the same number as rule, so the seller's shop below is the rule item with
            // id @rule.
            int rule = new Random().Next(9000000, 9900000), seller = rule;
            var p = new Dictionary<string, object> { { "rule", rule } };
            // There are four rule items. Two shops are in 北区 (area @rule). In 南区 (area @rule + 1)
            // there is one valid shop and one with ISVALID 0.
            _transaction.ExecuteNonQuery(@"INSERT INTO COOP_MERCHANT.T_COOPSHOP_RULE_ITEM (COOPSHOP_RULE_ITEM_ID, COOPSHOP_RULE_ID, ISVALID, PROVINCE_CODE, SERVERPART_ID, SERVERPART_NAME, SERVERPARTSHOP_ID, SHOPNAME) VALUES
                (@rule, @rule, 1, '340000', @rule, '北区', @rule, '便利店'), (@rule + 1, @rule, 1, '340000', @rule, '北区', @rule + 1, '餐厅'),
                (@rule + 2, @rule, 1, '340000', @rule + 1, '南区', @rule + 2, '超市'), (@rule + 3, @rule, 0, '340000', @rule + 1, '南区', @rule + 3, '停用店')", p);
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SELLER_ID) VALUES (@rule, @rule, @rule)", p);
            // All three coupons belong to the rule. The seller reaches them through its one shop,
            // which is an item of that rule.
            _transaction.ExecuteNonQuery(@"INSERT INTO COOP_MERCHANT.T_COUPON (COUPON_ID, COOPSHOP_RULE_ID, COUPON_TYPE, COUPON_ISVALID) VALUES
                (@rule, @rule, 1000, 1), (@rule + 1, @rule, 4000, 1), (@rule + 2, @rule, 1000, 0)", p);

            // Areas come back as 北区 then 南区, each with its shops. The ISVALID 0 shop is left out,
            // so 南区 has only 超市.
            var areas = Coupon.GetShopRuleList(_transaction, rule);
            Assert.Equal(new[] { "北区", "南区" }, areas.ConvertAll(a => a.ServerpartName));
            Assert.Equal(new[] { "便利店", "餐厅" }, areas[0].ServerpartShopList.ConvertAll(s => s.ServerpartShopName));
            Assert.Equal("超市", Assert.Single(areas[1].ServerpartShopList).ServerpartShopName);
            // coupons of type 4000 and invalid ones are not counted
            Assert.Equal(1, Coupon.CounponCountBySellerId(_transaction, seller));
        }
    }
}
