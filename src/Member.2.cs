/*
 * Loads and caches WeChat member profiles for mini-program logins. Each lookup reads Redis first
 * and falls back to database entities created on the caller's transaction. GetBusinessMember picks
 * Redis store 3 or 4 by app ID. When the cached member is missing or incomplete, it rebuilds it
 * from the membership row, its passport link and the linked platform user, may write that user's
 * real name back to the membership row, and caches the result with a day value of 1.
 * MemberInfoToRedis lets callers push a profile straight into store 4. GetMinProUserInfo and
 * AddMinProUser share store 0, keyed by openid: the first fills it from the subscription table,
 * and the second inserts a subscription row and overwrites the entry.
 */
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Utility;
using AlsaRen.Common;
using StackExchange.Redis;
using System;
using System.Linq;
using AlsaRen.Common.Model;
using GARNETO.Common;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.MobileServicePlatform.Interface;
using System.Data;
using SuperMap.RealEstate.Coop.Merchant.Model;
using SuperMap.RealEstate.MemberShip.Storage.Business;

namespace AlsaRen.Common
{
    public partial class Member
    {
        /// <summary>
        ///  获取企业会员信息
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="membershipId">会员ID</param>
        public static RedisMember GetBusinessMember(Transaction transaction, int membershipId, string WeChatAppId = "wx_logistics_appid_placeholder")
        {
            // The member ID string is the key in both stores, so only the store number keeps the
            // two apps' entries for the same member apart.
            var key = membershipId.ToString();
            RedisMember redisMember = null;
            // Only these two app IDs read the cache. For any other value redisMember stays null,
            // so the database path below runs on every call; since neither passport branch nor
            // cache write matches, it returns a member with no UserId.
            if (WeChatAppId == "wx_logistics_appid_placeholder")
            {
                redisMember = Redis.StringGet<RedisMember>(3, key);
            }
            else if (WeChatAppId == "wx_chemical_appid_placeholder")
            {
                redisMember = Redis.StringGet<RedisMember>(4, key);
            }

            //看看redis里有没有，如果没有要重新生成一份
            #region 这段是物流市场自己的
            try
            {
                // Extra tracing runs for member 2302 only. The empty catch means a failure while
                // logging never stops the lookup.
                if (membershipId == 2302)
                {
                    LogUtil.WriteLog("1：WeChatAppId=" + WeChatAppId + ",redisMember=" + (redisMember == null ? null : redisMember.ToString()));
                    if (redisMember != null)
                    {
                        LogUtil.WriteLog(
                              "userId=" + redisMember.UserId + ",UserOwnerUnitName=" + redisMember.UserOwnerUnitName
                            + ",UserProvince=" + redisMember.UserProvince + ",WeChat_MemberId=" + redisMember.WeChat_MemberId
                            + ",WeChat_Phone=" + redisMember.WeChat_Phone);
                    }
                }
            }
            catch
            {

            }

            // A cached entry also counts as missing when its member ID is 0 or its UserId is null.
            // A rebuild can itself leave UserId null when no passport link or user is found, so
            // such members are reloaded from the database on each call even though the rebuilt
            // copy is cached.
            if (redisMember == null || redisMember.WeChat_MemberId == 0 || redisMember.UserId == null)
            {
                SuperMap.RealEstate.MobileServicePlatform.Business.MEMBERSHIP membership = new SuperMap.RealEstate.MobileServicePlatform.Business.MEMBERSHIP(transaction);
                membership.MEMBERSHIP_ID = membershipId;
                // If no membership row matches, redisMember keeps what the cache returned (null or
                // the incomplete entry) and nothing is written to Redis.
                if (membership.Select())
                {
                    redisMember = new RedisMember();
                    redisMember.WeChat_MemberId = membershipId;
                    redisMember.WeChat_MemberName = membership.MEMBERSHIP_NAME;
                    redisMember.WeChat_Headimage = membership.MEMBERSHIP_HEADIMAGEURL;
                    redisMember.WeChat_Phone = membership.MEMBERSHIP_MOBILEPHONE;
                    redisMember.WeChat_MemberType = membership.MEMBERSHIP_TYPE.TryParseToInt();
                    redisMember.CompanyId = membership.OWNERUNIT_ID;
                    if (WeChatAppId == "wx_logistics_appid_placeholder")  //物流市场微信小程序
                    {
                        SuperMap.RealEstate.MobileServicePlatform.Business.RTPASSPORTINFO passportInfo = new SuperMap.RealEstate.MobileServicePlatform.Business.RTPASSPORTINFO(transaction);
                        passportInfo.AddSearchParameter("MEMBERSHIP_ID", membershipId);
                        // The logistics app searches the passport link with province code 0, while
                        // the chemical branch below uses the member's own province code.
                        passportInfo.AddSearchParameter("PROVINCE_CODE", 0);
                        if (passportInfo.Search())
                        {
                            LogUtil.WriteLog("关联合作商户membershipId=" + membershipId.ToString() + "||userId =" + passportInfo.USER_ID.ToString());
                            // USER_ID is an integer taken from the passport row and formatted
                            // directly into the query text.
                            string userSQL = string.Format(@"SELECT * FROM PLATFORM_FRAMEWORK.T_USER WHERE USER_ID={0}", passportInfo.USER_ID);
                            var dtUser = new SuperMap.RealEstate.Coop.Merchant.Business.AUTOTYPE(transaction).ExecuteDataTable(userSQL);
                            if (dtUser.Rows.Count > 0)
                            {
                                //会员配置了真实姓名，以这个为准,会员端没有维护真实姓名
                                if (dtUser.Rows[0]["USER_NAME"].ToString() != membership.MEMBERSHIP_NAME)
                                {
                                    // The platform user's name wins over the member's. The
                                    // membership row is updated through the entity built on the
                                    // caller's transaction, and the cached copy takes the new
                                    // name, so the caller's commit or rollback decides whether the
                                    // database change stays.
                                    LogUtil.WriteLog("修改真实姓名 =" + dtUser.Rows[0]["USER_NAME"].ToString());
                                    membership.MEMBERSHIP_NAME = dtUser.Rows[0]["USER_NAME"].ToString();
                                    membership.Update();
                                    redisMember.WeChat_MemberName = membership.MEMBERSHIP_NAME;

                                }
                                LogUtil.WriteLog("查询合作商户账号是否存在userId =" + passportInfo.USER_ID);
                                redisMember.UserId = passportInfo.USER_ID;
                                // SupplierName is filled only on the logistics path; the chemical
                                // branches never set it.
                                redisMember.SupplierName = dtUser.Rows[0]["USER_DESC"].ToString();
                                // Owner-unit fields are filled only when PROVINCE_UNIT has text;
                                // otherwise they keep their defaults in the cached member.
                                if (!string.IsNullOrEmpty(dtUser.Rows[0]["PROVINCE_UNIT"].TryParseToString()))
                                {
                                    LogUtil.WriteLog("PROVINCE_UNIT =" + dtUser.Rows[0]["PROVINCE_UNIT"].TryParseToString());
                                    int ownerUnitId = dtUser.Rows[0]["PROVINCE_UNIT"].TryParseToInt();
                                    LogUtil.WriteLog("ownerUnitId =" + ownerUnitId.ToString());
                                    // The owner unit comes from the user's PROVINCE_UNIT column
                                    // through Base.GetOwnerUnitInfo, unlike the chemical branches,
                                    // which search by province code.
                                    var ouint = Base.GetOwnerUnitInfo(transaction, ownerUnitId);
                                    redisMember.UserOwnerUnitId = ouint.ownerUnitId;
                                    redisMember.UserOwnerUnitName = ouint.ownerName;
                                    redisMember.UserProvince = ouint.provinceCode;
                                    LogUtil.WriteLog("ownerName =" + ouint.ownerName);
                                }
                            }
                        }
                    }
                    else if (WeChatAppId == "wx_chemical_appid_placeholder")  //医危化工
                    {
                        SuperMap.RealEstate.MobileServicePlatform.Business.RTPASSPORTINFO passportInfo = new SuperMap.RealEstate.MobileServicePlatform.Business.RTPASSPORTINFO(transaction);
                        passportInfo.AddSearchParameter("MEMBERSHIP_ID", membershipId);
                        // The passport search is scoped to the member's province code, converted
                        // to an integer.
                        passportInfo.AddSearchParameter("PROVINCE_CODE", membership.PROVINCE_CODE.TryParseToInt());
                        if (passportInfo.Search())
                        {
                            LogUtil.WriteLog("关联综管平台账号membershipId=" + membershipId.ToString() + "||userId =" + passportInfo.USER_ID.ToString());
                            SuperMap.RealEstate.MobileServicePlatform.Business.USER user = new SuperMap.RealEstate.MobileServicePlatform.Business.USER(transaction);
                            // The user must match both the member's province code and the
                            // passport's USER_ID.
                            user.AddSearchParameter("PROVINCE_CODE",membership.PROVINCE_CODE);
                            user.AddSearchParameter("USER_ID", passportInfo.USER_ID);
                            if (user.Search())
                            {
                                //会员配置了真实姓名，以这个为准,会员端没有维护真实姓名
                                if (user.USER_NAME != membership.MEMBERSHIP_NAME)
                                {
                                    LogUtil.WriteLog("修改真实姓名 =" + user.USER_NAME);
                                    membership.MEMBERSHIP_NAME = user.USER_NAME;
                                    membership.Update();
                                    redisMember.WeChat_MemberName = membership.MEMBERSHIP_NAME;
                                }
                                LogUtil.WriteLog("查询综管平台账号是否存在userId =" + passportInfo.USER_ID);
                                redisMember.UserId = user.USER_ID;
                                // The owner unit is chosen by matching PROVINCE_BUSINESSCODE to
                                // the member's province code, not by anything on the user record;
                                // the search result supplies ID, name and province.
                                var ouint = new SuperMap.RealEstate.Coop.Merchant.Business.OWNERUNIT(transaction);
                                ouint.AddSearchParameter("PROVINCE_BUSINESSCODE", membership.PROVINCE_CODE);
                                if (ouint.Search())
                                {
                                    redisMember.UserOwnerUnitId = ouint.OWNERUNIT_ID;
                                    redisMember.UserOwnerUnitName = ouint.OWNERUNIT_NAME;
                                    redisMember.UserProvince = ouint.PROVINCE_BUSINESSCODE;
                                }
                            }
                        }
                        else
                        {
                            // With no passport link, the platform user is matched by the member's
                            // mobile phone number alone, with no province filter.
                            SuperMap.RealEstate.MobileServicePlatform.Business.USER user = new SuperMap.RealEstate.MobileServicePlatform.Business.USER(transaction);
                            user.AddSearchParameter("USER_MOBILEPHONE", membership.MEMBERSHIP_MOBILEPHONE.TryParseToString());
                            if (user.Search())
                            {
                                //会员配置了真实姓名，以这个为准,会员端没有维护真实姓名
                                if (user.USER_NAME != membership.MEMBERSHIP_NAME)
                                {
                                    LogUtil.WriteLog("修改真实姓名 =" + user.USER_NAME);
                                    membership.MEMBERSHIP_NAME = user.USER_NAME;
                                    membership.Update();
                                    redisMember.WeChat_MemberName = membership.MEMBERSHIP_NAME;
                                }
                                LogUtil.WriteLog("查询综管平台账号是否存在userId =" + passportInfo.USER_ID);
                                redisMember.UserId = user.USER_ID;
                                var ouint = new SuperMap.RealEstate.Coop.Merchant.Business.OWNERUNIT(transaction);
                                ouint.AddSearchParameter("PROVINCE_BUSINESSCODE", membership.PROVINCE_CODE);
                                if (ouint.Search())
                                {
                                    redisMember.UserOwnerUnitId = ouint.OWNERUNIT_ID;
                                    redisMember.UserOwnerUnitName = ouint.OWNERUNIT_NAME;
                                    redisMember.UserProvince = ouint.PROVINCE_BUSINESSCODE;
                                }
                            }
                        }
                    }
                    // The day value of 1 goes to StringSet with the same store the read used, so
                    // the next call for this member and app finds the entry.
                    int day = 1;
                    //redis+
                    if (WeChatAppId == "wx_logistics_appid_placeholder")  //物流市场微信小程序
                    {
                        Redis.StringSet(3, key, redisMember, day);
                    }
                    else if (WeChatAppId == "wx_chemical_appid_placeholder")  //医危化工
                    {
                        Redis.StringSet(4, key, redisMember, day);
                    }
                }
            }
            #endregion
            if (membershipId == 2302)
            {
                LogUtil.WriteLog("2：WeChatAppId=" + WeChatAppId);
                if (redisMember != null)
                {
                    LogUtil.WriteLog(
                              "userId=" + redisMember.UserId + ",UserOwnerUnitName=" + redisMember.UserOwnerUnitName
                            + ",UserProvince=" + redisMember.UserProvince + ",WeChat_MemberId=" + redisMember.WeChat_MemberId
                            + ",WeChat_Phone=" + redisMember.WeChat_Phone);
                }
            }
            return redisMember;
        }


        /// <summary>
        /// Always writes to store 4, the store GetBusinessMember reads for the chemical app ID;
        /// store 3 entries are not touched. The key is WeChat_MemberId, so a model with ID 0 lands
        /// under key "0".
        /// </summary>
        public static void MemberInfoToRedis(RedisMember memberModel)
        {
            try
            {

                int day = 1;
                var key = memberModel.WeChat_MemberId.ToString();
                Redis.StringSet(4, key, memberModel, day);

            }
            catch (Exception ex)
            {
                // Failures, including a null model, are logged and not rethrown, so the caller
                // cannot tell whether the write succeeded.
                ErrorLogHelper.Write(ex, "方法【MemberInfoToRedis】", "会员信息写入redis失败");
            }
        }

        /// <summary>
        /// Builds a RedisMember from separate values and hands it to the model overload. Defaults
        /// are member type 1000 and IsSupportPoint 0; SupplierName is never set here.
        /// </summary>
        public static void MemberInfoToRedis(int membershipId, string membershipName, string membershipHeadImageUrl, string membershipMobilephone, int membershipType = 1000, int isSupportPoint = 0, int? companyId = null, int? userId = null, int? userOwnerUnitId = null, string userOwnerUnitName = "", int? userProvince = null)
        {
            try
            {
                MemberInfoToRedis(new RedisMember()
                {
                    WeChat_MemberId = membershipId,
                    WeChat_MemberName = membershipName,
                    WeChat_Headimage = membershipHeadImageUrl,
                    WeChat_Phone = membershipMobilephone,
                    WeChat_MemberType = membershipType,
                    CompanyId = companyId,
                    IsSupportPoint = isSupportPoint,
                    UserId = userId,
                    UserOwnerUnitId = userOwnerUnitId,
                    UserOwnerUnitName = userOwnerUnitName,
                    UserProvince = userProvince
                });
            }
            catch (Exception ex)
            {
                ErrorLogHelper.Write(ex, "方法【MemberInfoToRedis】", "会员信息写入redis失败");
            }
        }

        /// <summary>
        /// 微信会员登录，返回MinProUserInfo
        /// </summary>
        /// <param name="openid">微信会员openid</param>
        /// <param name="wechatAppAppId">应用微信应用ID</param>
        public static MinProUserInfo GetMinProUserInfo(Transaction transaction, string openid, string wechatAppAppId)
        {
            MinProUserInfo minProUserInfo = null;
            //先从redis中获取
            var key = openid;
            // Store 0 is keyed by openid alone, so one cached entry serves every app ID for that
            // openid; wechatAppAppId is used only on a miss.
            minProUserInfo = Redis.StringGet<MinProUserInfo>(0,key);
            if (minProUserInfo == null)
            {
                //获取应用微信小程序签约标识信息
                AlsaRen.Common.Model.WeChatAppSign weChatAppSign = Base.GetWechatAppSignInfo(transaction, wechatAppAppId);
                //根据用户openid未微信应用订阅ID查询微信应用订阅表，获取
                SuperMap.RealEstate.MobileServicePlatform.Business.RTWECHATAPP rTWECHATAPP = new SuperMap.RealEstate.MobileServicePlatform.Business.RTWECHATAPP(transaction);
                rTWECHATAPP.AddSearchParameter("WECHATAPP_OPENID", openid);
                // The subscription row must match the openid and both sign IDs from the app's sign
                // record.
                rTWECHATAPP.AddSearchParameter("WECHATAPPSIGN_ID", weChatAppSign.weChatAppSignId);
                rTWECHATAPP.AddSearchParameter("WECHATPUBLICSIGN_ID", weChatAppSign.weChatPublicSignId);
                if (rTWECHATAPP.Search())
                {
                    minProUserInfo = new MinProUserInfo();
                    // RTWECHATAPP_ID.Value throws if the found row has no ID.
                    minProUserInfo.WeChat_UserId = rTWECHATAPP.RTWECHATAPP_ID.Value;
                    minProUserInfo.WeChat_UserName = rTWECHATAPP.NICK_NAME;
                    minProUserInfo.WeChat_UserHeadimage = rTWECHATAPP.USER_AVATARURL;
                    minProUserInfo.WeChat_UserSex = rTWECHATAPP.USER_GENDER.TryParseToInt();
                    // Member fields are set only when the subscription row links to a membership,
                    // and the member name is the WeChat nickname, not the membership name.
                    if (rTWECHATAPP.MEMBERSHIP_ID.HasValue)
                    {
                        if (!string.IsNullOrEmpty(rTWECHATAPP.MEMBERSHIP_ID.ToString()))
                        {
                            minProUserInfo.WeChat_MemberId = rTWECHATAPP.MEMBERSHIP_ID.Value;
                            minProUserInfo.WeChat_MemberName = rTWECHATAPP.NICK_NAME;
                            minProUserInfo.WeChat_Phone = rTWECHATAPP.PHONE_NUMBER;
                        }
                    }

                    // A hit is cached with a day value of 7. A miss that finds no row caches
                    // nothing and returns null, which the caller must handle, for example by
                    // calling AddMinProUser.
                    var day = 7;
                    Redis.StringSet(0, key, minProUserInfo, day);
                }
            }
            return minProUserInfo;



        }


        /// <summary>
        /// 微信会员登录，新增微信会员
        /// </summary>
        public static MinProUserInfo AddMinProUser(Transaction transaction, string openid, string wechatAppAppId, WechatUserInfo userInfo = null)
        {
            MinProUserInfo minProUserInfo = new MinProUserInfo();
            //获取应用微信小程序签约标识信息
            AlsaRen.Common.Model.WeChatAppSign weChatAppSign = Base.GetWechatAppSignInfo(transaction, wechatAppAppId);
            //RTWECHATAPP 保存微信app用户
            SuperMap.RealEstate.MobileServicePlatform.Business.RTWECHATAPP rTWECHATAPP = new SuperMap.RealEstate.MobileServicePlatform.Business.RTWECHATAPP(transaction);
            rTWECHATAPP.WECHATAPPSIGN_ID = weChatAppSign.weChatAppSignId;
            rTWECHATAPP.WECHATPUBLICSIGN_ID = weChatAppSign.weChatPublicSignId;
            // With a profile, the stored openid is userInfo.openId, while the cache write at the
            // end uses the openid parameter; if the two differ, the entry is cached under a key
            // the row does not carry.
            if (userInfo != null)
            {
                rTWECHATAPP.WECHATAPP_OPENID = userInfo.openId;
                rTWECHATAPP.NICK_NAME = userInfo.nickName;
                // short.Parse throws FormatException for a non-numeric gender (and an exception
                // for null) before anything is inserted.
                rTWECHATAPP.USER_GENDER = short.Parse(userInfo.gender);
                rTWECHATAPP.USER_CITY = userInfo.city;
                rTWECHATAPP.USER_PROVINCE = userInfo.province;
                rTWECHATAPP.USER_COUNTRY = userInfo.country;
                rTWECHATAPP.USER_AVATARURL = userInfo.avatarUrl;
                rTWECHATAPP.USER_UNIONID = userInfo.unionId;
                minProUserInfo.WeChat_UserName = rTWECHATAPP.NICK_NAME;
                minProUserInfo.WeChat_UserHeadimage = rTWECHATAPP.USER_AVATARURL;
                minProUserInfo.WeChat_UserSex = rTWECHATAPP.USER_GENDER.TryParseToInt();
            }
            else
            {
                // Without a profile, only the openid is stored, so the returned object carries a
                // user ID but no name, image or sex.
                rTWECHATAPP.WECHATAPP_OPENID = openid;

            }
            // New subscriptions start in state 1 and are stamped with local server time.
            rTWECHATAPP.RTWECHATAPP_STATE = 1;
            rTWECHATAPP.ADDTIME = DateTime.Now;
            rTWECHATAPP.Insert();
            // This relies on Insert having filled RTWECHATAPP_ID; .Value throws if it did not.
            minProUserInfo.WeChat_UserId =rTWECHATAPP.RTWECHATAPP_ID.Value;
            // Overwrites the store 0 entry with a day value of 7. Until it expires,
            // GetMinProUserInfo returns this object without member fields, even after a membership
            // is linked to the row.
            Redis.StringSet(0, openid, minProUserInfo, 7);
            return minProUserInfo;

        }
    }
}
