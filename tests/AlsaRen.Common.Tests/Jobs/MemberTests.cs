/*
 * Checks Member against the shared database transaction across several areas. These are membership
 * creation and lookup by phone within a unit, point changes, receive addresses and weekly sign-in.
 * They also cover wallet recharge, payment and cancel, the Redis caches for card and WeChat users,
 * and a company's shop block list. Most tests draw a random ID from 9000000 to 9899999 and build
 * phone numbers and units from it, so repeated runs use different values. Tests that fill Redis
 * clear their keys in finally blocks, because those writes are not part of the database
 * transaction.
 */
using System;
using System.Collections.Generic;
using AlsaRen.Common;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class MemberTests
    {
        private readonly Transaction _transaction;

        public MemberTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void MemberIsAddedFoundByPhoneInItsUnitAndItsPointsCannotGoBelowZero()
        {
            int unit = new Random().Next(9000000, 9900000);
            string phone = "139" + unit;
            // The last argument is the unit the member belongs to.
            MEMBERSHIP member = Member.AddMemberShip(_transaction, phone, "", "赵六", 1, null, "", "staff", "", unit);
            int id = member.MEMBERSHIP_ID.Value;
            Assert.Equal(id, Member.GetMemberInfoByMobile(_transaction, phone, unit).MEMBERSHIP_ID);
            // The same phone in another unit returns a model whose MEMBERSHIP_ID is null, not a
            // null model.
            Assert.Null(Member.GetMemberInfoByMobile(_transaction, phone, unit + 1).MEMBERSHIP_ID);

            // Points go from 0 to 50; taking 60 is refused with 104, while taking exactly 50 is
            // allowed and leaves 0.
            Assert.Equal(100, Member.RecordMembershipPoint(_transaction, id, MemberEnum.MemberPointType.注册赠送, 50, ref member).Result_Code);
            Assert.Equal(104, Member.RecordMembershipPoint(_transaction, id, MemberEnum.MemberPointType.积分兑换, -60, ref member).Result_Code);
            Assert.Equal(100, Member.RecordMembershipPoint(_transaction, id, MemberEnum.MemberPointType.积分兑换, -50, ref member).Result_Code);
            Assert.Equal(0, Member.GetMemberInfoById(_transaction, id).MEMBERSHIP_POINT);
        }

        [Fact]
        public void ReceiveAddressIsSavedChangedOnlyByItsOwnerAndDeleted()
        {
            int owner = new Random().Next(9000000, 9900000), other = owner + 1;
            // An empty key saves a new address; ADDRESS joins province, city and district without
            // the door plate.
            MEMBERADDRESS saved = Member.SaveReceiveAddress(_transaction, owner, "", "浙江省", "杭州市", "西湖区", "文三路1号", "钱七", 1, "13900000000", 1, 1);
            Assert.Equal("浙江省杭州市西湖区", saved.ADDRESS);

            // The encrypted address ID is the key that makes the next save update this address
            // instead of adding one.
            string key = saved.MEMBERADDRESS_ID.Value.ToEncrypt();
            Member.SaveReceiveAddress(_transaction, owner, key, "浙江省", "杭州市", "西湖区", "文三路2号", "钱七", 1, "13900000000", 1, 1);
            Assert.Equal("文三路2号", Assert.Single(Member.MemberAddressList(_transaction, owner)).DOORPLATE);
            // another member's save with this address's key makes an address of its own
            Assert.NotEqual(saved.MEMBERADDRESS_ID, Member.SaveReceiveAddress(_transaction, other, key, "江苏省", "南京市", "", "x", "y", 0, "1", 0, 1).MEMBERADDRESS_ID);
            Assert.Single(Member.MemberAddressList(_transaction, owner));

            // Another member's delete is refused with a message and leaves the address in place;
            // the owner's delete removes it from the list.
            Assert.Equal("没有权限删除!", Member.DelReceiveAddress(_transaction, other, saved.MEMBERADDRESS_ID.Value).Result_Desc);
            Member.DelReceiveAddress(_transaction, owner, saved.MEMBERADDRESS_ID.Value);
            Assert.Empty(Member.MemberAddressList(_transaction, owner));
        }
        [Fact]
        public void TodaysSignInShowsInTheWeekMondayFirstWithLaterDaysStillToCome()
        {
            int unit = new Random().Next(9000000, 9900000);
            MEMBERSHIP member = Member.AddMemberShip(_transaction, "138" + unit, "", "孙八", 1, null, "", "", "", unit);
            // Signing in with 10 bonus points returns those points.
            Assert.Equal(10, Member.InsertMemberSignInfo(_transaction, 10, member).BonusPoint);

            var week = Member.SignListOfWeek(_transaction, member.MEMBERSHIP_ID.Value);
            Assert.Equal(new[] { "周一", "周二", "周三", "周四", "周五", "周六", "周日" }, week.ConvertAll(d => d.WeekName));
            // DayOfWeek counts Sunday as 0, so it is mapped to 7 to give Monday-first positions 1
            // to 7. On a Wednesday today is 3, week[2] must be signed, and GetRange(3, 4) covers
            // Thursday to Sunday. On a Sunday the range is empty.
            int today = DateTime.Today.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)DateTime.Today.DayOfWeek;
            Assert.Equal(1, week[today - 1].IsSign);
            Assert.All(week.GetRange(today, 7 - today), d => Assert.Equal(0, d.IsSign));
            // the first page of the sign-in list starts with that sign-in
            Assert.Equal(10m, Member.GetMemberSignInList(_transaction, member.MEMBERSHIP_ID).Rows[0]["BONUS_POINT"]);
        }

        [Fact]
        public void FirstRechargeOpensAWalletThatAPaymentChargesOnceAndItsCancelRefunds()
        {
            var t = _transaction;
            int id = new Random().Next(9000000, 9900000);
            // Company that the recharges below name by ID.
            t.ExecuteNonQuery("INSERT INTO MEMBERSHIP_STORAGE.T_COMPANY (COMPANY_ID, COMPANY_NAME) VALUES (@id, 'c')", new Dictionary<string, object> { { "id", id } });
            int mid = Member.AddMemberShip(t, "136" + id, "", "钱八", 1, null, "", "", "", 1).MEMBERSHIP_ID.Value;
            // The first recharge, with a ticket code, opens the wallet at 100; a second of 30
            // without one takes it to 130.
            Assert.Equal(100, Member.MemberRecharge(t, mid, 100, companyId: id, ticketCode: "R" + id).Account_Balance);
            Assert.Equal(130, Member.MemberRecharge(t, mid, 30, companyId: id).Account_Balance);

            CONSUMPTIONRECORD record = null;
            // A payment of 40 succeeds; repeating the same ticket code is refused with 301, so the
            // wallet is charged once and reads 90.
            Assert.Equal(100, Member.RecordConsumption(t, mid, true, (int)RecodeType.交易, "T" + id, 40, 0, 40, DateTime.Now, "", "", "", 1, "", 1, "", "", "M1", 3000, ref record).Result_Code);
            Assert.Equal(301, Member.RecordConsumption(t, mid, true, (int)RecodeType.交易, "T" + id, 40, 0, 40, DateTime.Now, "", "", "", 1, "", 1, "", "", "M1", 3000, ref record).Result_Code);
            Assert.Equal(90, Member.GetMemberWalletById(t, mid).Account_Balance);

            // Cancelling by ticket succeeds once, a second cancel returns 305, and the 40 comes
            // back, giving 130.
            Assert.Equal(100, Member.ConsumptionCancel(t, "T" + id).Result_Code);
            Assert.Equal(305, Member.ConsumptionCancel(t, "T" + id).Result_Code);
            Assert.Equal(130, Member.GetMemberWalletById(t, mid).Account_Balance);
        }

        // The card and WeChat user caches are read back from the Redis databases their writers use.
        [Fact]
        public void CardMemberAndLinkedWeChatUserAreReadFromTheirCaches()
        {
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_OWNERUNIT (OWNERUNIT_ID, OWNERUNIT_NAME) VALUES (9719001, 'ou97')");
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_WECHATAPPSIGN (WECHATAPPSIGN_ID, WECHATAPP_APPID) VALUES (9719001, 'app9719')");
            // Database 0 holds the WeChat user under its open ID, and database 1 holds the card
            // member under unit:phone, as the keys cleared in finally show.
            var r0 = new RedisHelp.RedisHelper(0);
            var r1 = new RedisHelp.RedisHelper(1);
            try
            {
                // Adding by card for unit 9719001 gives a member that the phone lookup reports as
                // having a wallet.
                new Member().AddMemberByMemberCard(_transaction, "13997190001", "card97", 1, "", 9719001);
                Assert.True(Member.GetMemberByMobile(_transaction, 9719001, "13997190001").HasWallet);

                var user = Member.AddMinProUser(_transaction, "open9719", "app9719");
                // Linking member 9719009 to the WeChat user is then visible through the lookup by
                // open ID and app ID.
                Member.UpdateMinProUserInfo(_transaction, user.WeChat_UserId, new WechatUserInfo { openId = "open9719", gender = "1" }, 9719009, "13997190009");
                Assert.Equal(9719009, Member.GetMinProUserInfo(_transaction, "open9719", "app9719").WeChat_MemberId);
            }
            finally
            {
                r1.KeyDelete("9719001:13997190001");
                r0.KeyDelete("open9719");
                new RedisHelp.RedisHelper(5).HashDelete("OwnerUnit", "9719001");
                new RedisHelp.RedisHelper(5).HashDelete("WechatApp", "app9719");
            }
        }

        [Fact]
        public void ACompanyCannotPayAtAShopOnItsBlockList()
        {
            // An authorize row for company 9717201 at area S172 shop 01 blocks only that pair;
            // another shop or another company can still pay.
            _transaction.ExecuteNonQuery("INSERT INTO MEMBERSHIP_STORAGE.T_COMPANYAUTHORIZE (COMPANYAUTHORIZE_ID, COMPANY_ID, SERVERPART_CODE, SHOPCODE) VALUES (9717201, 9717201, 'S172', '01')");
            Assert.False(Member.CheckShopCanPay(_transaction, 9717201, "S172", "01"));
            Assert.True(Member.CheckShopCanPay(_transaction, 9717201, "S172", "02"));
            Assert.True(Member.CheckShopCanPay(_transaction, 9717202, "S172", "01"));
        }
    }
}
