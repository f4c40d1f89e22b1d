// MemberPayHelper: the coupon check's refusals, wallet payments that keep a record and refuse
// an overdraft, a coupon used once on a wallet payment, and member points that may not go below zero.
using System;
using System.Collections.Generic;
using AlsaRen.Common.Model;
using MemberEnum;
using SuperMap.RealEstate.ServiceModel;
using Xunit;
using MEMBERSHIP = SuperMap.RealEstate.MobileServicePlatform.Business.MEMBERSHIP;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class MemberPayHelperTests
    {
        private readonly Transaction _transaction;

        public MemberPayHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void CouponCheckRefusesUnknownUsedFutureAndTooSmallOrders()
        {
            // Three coupons of one member: C95001 unused with WITH_AMOUNT 50; C95002 already used
            // (state 1); C95003 valid only from two days ahead, passed as a parameter.
            _transaction.ExecuteNonQuery(@"INSERT INTO COOP_MERCHANT.T_COUPON_SEND (COUPON_SEND_ID, COUPON_CODE, COUPON_STATE, WITH_AMOUNT, VALID_START_TIME, COUPON_NAME, MEMBERSHIP_ID) VALUES
                (9516001, 'C95001', 0, 50, NULL, 'ok coupon', 9516001), (9516002, 'C95002', 1, 0, NULL, 'used', 9516001), (9516003, 'C95003', 0, 0, @future, 'future', 9516001)",
                new Dictionary<string, object> { { "future", DateTime.Now.AddDays(2) } });
            // Each refusal has its own code: 208 for an unknown code, 101 for used, 102 for not
            // yet valid, and 103 for an order of 40 under the 50 WITH_AMOUNT.
            Assert.Equal(208, CheckCode("C95009", 60));
            Assert.Equal(101, CheckCode("C95002", 60));
            Assert.Equal(102, CheckCode("C95003", 60));
            Assert.Equal(103, CheckCode("C95001", 40));
            // A code with three leading zeros still resolves to C95001, and the result carries the
            // coupon's name and send ID.
            Result ok = MemberPayHelper.CouponCheck(_transaction, "000C95001", 60);
            Assert.Equal("ok coupon", ok.Coupon_Name);
            Assert.Equal(9516001, ok.CouponSend_ID);
        }

        /// <summary>
        /// Returns only the result code of a coupon check.
        /// </summary>
        private int? CheckCode(string code, double pay) { return MemberPayHelper.CouponCheck(_transaction, code, pay).Result_Code; }

        [Fact]
        public void WalletPaymentIsRecordedAndOverdraftRefused()
        {
            // Member with card CARD95 and a wallet balance of 100.
            _transaction.ExecuteNonQuery("INSERT INTO MEMBERSHIP_STORAGE.T_MEMBERSHIP (MEMBERSHIP_ID, MEMBERSHIP_CARD, MEMBERSHIP_STATE, ACCOUNT_BALANCE, MEMBERSHIP_NAME) VALUES (9516001, 'CARD95', 1, 100, 'member 95')");
            var date = new DateTime(2024, 3, 5, 10, 0, 0);
            // Paying 30 by card succeeds (any code but 300) and takes the balance to 70. It also
            // writes the passed ID 9516011 into EXTERNALMEMBER_ID and leaves a record of 30 under
            // ticket T95.
            Result paid = MemberPayHelper.BalanceChanges(_transaction, 9516011, 30, "S95", "01", "M1", "T95", date, 3008, "CARD95");
            Assert.NotEqual(300, paid.Result_Code);
            var row = _transaction.ExecuteDataTable("SELECT ACCOUNT_BALANCE, EXTERNALMEMBER_ID FROM MEMBERSHIP_STORAGE.T_MEMBERSHIP WHERE MEMBERSHIP_ID = 9516001").Rows[0];
            Assert.Equal(70m, Convert.ToDecimal(row[0]));
            Assert.Equal(9516011m, Convert.ToDecimal(row[1]));
            Assert.Equal(30m, Convert.ToDecimal(_transaction.ExecuteDataTable("SELECT RECODE_AMOUNT FROM MEMBERSHIP_STORAGE.T_RECHARGERECORD WHERE TICKET_CODE = 'T95'").Rows[0][0]));

            // 80 against the remaining 70 is refused with 300.
            Assert.Equal(300, MemberPayHelper.BalanceChanges(_transaction, 9516011, 80, "S95", "01", "M1", "T96", date, 3008, "CARD95").Result_Code);
            // With the trailing true the same 80 is not refused; Fact_Amount reports 70, the whole
            // remaining balance.
            Result mixed = MemberPayHelper.BalanceChanges(_transaction, 9516011, 80, "S95", "01", "M1", "T97", date, 3008, "CARD95", true);
            Assert.Equal(70.0, mixed.Fact_Amount);
            // An unknown card number gives 105.
            Assert.Equal(105, MemberPayHelper.BalanceChanges(_transaction, 9516011, 1, "S95", "01", "M1", "T98", date, 3008, "NOCARD").Result_Code);
        }

        [Fact]
        public void PointsAreLoggedAndMayNotGoBelowZero()
        {
            // Member starts with 10 points.
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_MEMBERSHIP (MEMBERSHIP_ID, MEMBERSHIP_POINT) VALUES (9516001, 10)");
            MEMBERSHIP member = null;
            // Taking 11 would go below zero and returns 104. Taking 4 succeeds, fills the ref
            // member with 6 points, and logs the change -4 as CURRENT_POINT rather than the new
            // total.
            Assert.Equal(104, MemberPayHelper.RecordMembershipPoint(_transaction, 9516001, MemberPointType.积分兑换, -11, ref member).Result_Code);
            Assert.Equal(100, MemberPayHelper.RecordMembershipPoint(_transaction, 9516001, MemberPointType.积分兑换, -4, ref member, 95, "swap").Result_Code);
            Assert.Equal(6.0, (double)member.MEMBERSHIP_POINT);
            Assert.Equal(-4m, Convert.ToDecimal(_transaction.ExecuteDataTable("SELECT CURRENT_POINT FROM MOBILESERVICE_PLATFORM.T_POINTCHANGELOG WHERE MEMBERSHIP_ID = 9516001").Rows[0][0]));
        }

        [Fact]
        public void CouponTakesItsAmountOffAWalletPaymentOfItsOwnerOnce()
        {
            // Coupon owner with a wallet of 100 whose EXTERNALMEMBER_ID equals its MEMBERSHIP_ID.
            _transaction.ExecuteNonQuery("INSERT INTO MEMBERSHIP_STORAGE.T_MEMBERSHIP (MEMBERSHIP_ID, EXTERNALMEMBER_ID, MEMBERSHIP_STATE, ACCOUNT_BALANCE) VALUES (9516101, 9516101, 1, 100)");
            // Unused coupon of that member with WITH_AMOUNT 30 and USED_AMOUNT 20.
            _transaction.ExecuteNonQuery(@"INSERT INTO COOP_MERCHANT.T_COUPON_SEND (COUPON_SEND_ID, COUPON_CODE, COUPON_STATE, WITH_AMOUNT, MEMBERSHIP_ID, COUPON_TYPE, USED_AMOUNT)
                VALUES (9516101, 'C95101', 0, 30, 9516101, 1000, 20)");
            SuperMap.RealEstate.MobileServicePlatform.Business.CONSUMPTIONRECORD record = null;
            // No member ID is passed. Paying 50 with the coupon gives 20 off and 30 charged, and
            // the record takes the coupon's owner as its member. The wallet drops from 100 to 70,
            // and the coupon record holds 20.
            Result paid = MemberPayHelper.RecordConsumption(_transaction, 0, true, 3000, "T95101", 50, 0, 50, DateTime.Now, "", "C95101", "", 1, "", 1, "", "", "M1", 3000, ref record);
            Assert.Equal(new double?[] { 20, 30 }, new[] { paid.ConponPrice, paid.Fact_Amount });
            Assert.Equal(9516101, record.MEMBERSHIP_ID);
            Assert.Equal(70m, Convert.ToDecimal(_transaction.ExecuteScalar("SELECT ACCOUNT_BALANCE FROM MEMBERSHIP_STORAGE.T_MEMBERSHIP WHERE MEMBERSHIP_ID = 9516101")));
            Assert.Equal(20m, Convert.ToDecimal(_transaction.ExecuteScalar("SELECT COUPON_PRICE FROM COOP_MERCHANT.T_COUPONRECORD WHERE COUPON_SEND_ID = 9516101")));
            // The same coupon on a new ticket is refused with 101, the used-coupon code.
            Assert.Equal(101, MemberPayHelper.RecordConsumption(_transaction, 0, true, 3000, "T95102", 50, 0, 50, DateTime.Now, "", "C95101", "", 1, "", 1, "", "", "M1", 3000, ref record).Result_Code);
        }

        // A write-off without an area code is recorded under the owner unit of the staff member cached by Member.GetBusinessMember.
        [Fact]
        public void WriteOffRecordTakesTheCachedStaffMembersOwnerUnit()
        {
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_MEMBERSHIP (MEMBERSHIP_ID, MEMBERSHIP_NAME) VALUES (9720001, 's97')");
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_RTPASSPORTINFO (RTPASSPORTINFO_ID, MEMBERSHIP_ID, PROVINCE_CODE, USER_ID) VALUES (9720001, 9720001, 0, 9720001)");
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USER (USER_ID, USER_NAME, PROVINCE_UNIT) VALUES (9720001, 's97', '9720001')");
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_OWNERUNIT (OWNERUNIT_ID, OWNERUNIT_NAME) VALUES (9720001, 'ou97')");
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_COUPON_SEND (COUPON_SEND_ID, COUPON_STATE) VALUES (9720001, 0)");
            try
            {
                // Must run before the write-off so the staff member is in the cache the write-off
                // reads.
                Member.GetBusinessMember(_transaction, 9720001);
                MemberPayHelper.CouponWriteOffRecord(_transaction, 9720001, 5, 10, new Result(), 9720001);
                // The user's PROVINCE_UNIT '9720001' points to owner unit 9720001, whose name
                // 'ou97' ends up as SERVERPART_CODE.
                Assert.Equal("ou97", _transaction.ExecuteScalar("SELECT SERVERPART_CODE FROM COOP_MERCHANT.T_COUPONRECORD WHERE COUPON_SEND_ID = 9720001"));
            }
            finally
            {
                // Clears the cached member in Redis database 3 and the OwnerUnit hash entry in
                // database 5, so later runs start without them.
                new RedisHelp.RedisHelper(3).KeyDelete("9720001");
                new RedisHelp.RedisHelper(5).HashDelete("OwnerUnit", "9720001");
            }
        }
    }
}
