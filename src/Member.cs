/*
 * Looks up mini-program user and member profiles, reading Redis first and falling back to the
 * RTWECHATAPP and MEMBERSHIP records on the caller's transaction. Each method builds a string key
 * from its parameters and uses its own Redis database index: 0 for OpenId lookups, 1 and 2 for
 * phone lookups, 4 for id lookups. GetMemberById also reconciles the stored member type against
 * wallet records, updating the MEMBERSHIP row before handing the result to MemberInfoToRedis.
 */
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.ServiceModel;
using HZQR.Common;
using System;
using System.Data;
using System.Linq;
using AlsaRen.Common.Model;


namespace AlsaRen.Common
{
    public partial class Member
    {

        /// <summary>
        /// 根据小程序用户OpenId获取用户信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="wechatAppSignId"></param>
        /// <param name="wechatAppOpenid"></param>
        /// <returns></returns>
        public static MinProUserInfo GetRtWechatAppByOpenId(Transaction transaction, int wechatAppSignId, string wechatAppOpenid)
        {
            // For example, sign id 5 and OpenId "abc" give the key "5:abc".
            string key = wechatAppSignId + ":" + wechatAppOpenid;
            MinProUserInfo userinfo = Redis.StringGet<MinProUserInfo>(0, key);
            if (userinfo == null)
            {
                RTWECHATAPP rtapp = new RTWECHATAPP(transaction);
                // The database search filters on OpenId alone, so the sign id only separates cache
                // entries.
                rtapp.AddSearchParameter("WECHATAPP_OPENID", wechatAppOpenid);
                if (rtapp.Search())
                {
                    userinfo = new MinProUserInfo();
                    // Member fields are filled only when the record links to a membership;
                    // otherwise they keep their defaults while the user fields below are still
                    // set.
                    if (rtapp.MEMBERSHIP_ID.HasValue)
                    {
                        if (!string.IsNullOrEmpty(rtapp.MEMBERSHIP_ID.ToString()))
                        {
                            userinfo.WeChat_MemberId = rtapp.MEMBERSHIP_ID.Value;
                            userinfo.WeChat_MemberName = rtapp.NICK_NAME;
                            userinfo.WeChat_Phone = rtapp.PHONE_NUMBER;
                        }
                    }
                    userinfo.WeChat_UseOpenId = wechatAppOpenid;
                    userinfo.WeChat_UserId = rtapp.RTWECHATAPP_ID.Value;
                    userinfo.WeChat_UserName = rtapp.NICK_NAME;
                    userinfo.WeChat_UserHeadimage = rtapp.USER_AVATARURL;
                    userinfo.WeChat_UserSex = rtapp.USER_GENDER.TryParseToInt();

                    int? expirationMinutes = 7;
                    // Only found records are cached, so an unknown OpenId queries the database
                    // again on every call.
                    Redis.StringSet(0, key, userinfo, expirationMinutes);
                }
            }
            // Null when neither the cache nor the database has a record.
            return userinfo;
        }

        /// <summary>
        /// 根据手机号码获取用户信息(联系人表或者联系人津贴表)
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ownerUnitId"></param>
        /// <param name="membershipPhone"></param>
        /// <returns></returns>
        public static MinProUserInfo GetMemberByMobile(Transaction transaction, int ownerUnitId, string membershipPhone)
        {
            string key = ownerUnitId + ":" + membershipPhone;

            // Database 1 is read before database 2, but this method writes only to database 2.
            MinProUserInfo userinfo = Redis.StringGet<MinProUserInfo>(1, key);
            if (userinfo == null)
            {
                //查询缓存
                userinfo = Redis.StringGet<MinProUserInfo>(2, key);
                if(userinfo == null)
                {

                    MEMBERSHIP membership = new MEMBERSHIP(transaction);
                    membership.AddSearchParameter("MEMBERSHIP_MOBILEPHONE", membershipPhone);
                    // Phone and owner unit must both match, so the same phone under another unit
                    // is a separate record and cache key.
                    membership.AddSearchParameter("OWNERUNIT_ID", ownerUnitId);
                    if (membership.Search())
                    {
                        userinfo = new MinProUserInfo();
                        userinfo.WeChat_Phone = membershipPhone;
                        userinfo.WeChat_MemberName = membership.MEMBERSHIP_NAME;
                        userinfo.WeChat_UserSex = membership.MEMBERSHIP_SEX;
                        userinfo.WeChat_MemberId = membership.MEMBERSHIP_ID.TryParseToInt();
                        // HasWallet is always false for entries built here, and RedisAddTime
                        // records when the entry was built.
                        userinfo.HasWallet = false;
                        userinfo.RedisAddTime = DateTime.Now;

                        // Stored with a null expiration argument, unlike the OpenId cache.
                        Redis.StringSet(2, key, userinfo, null);
                    }
                }


            }

            return userinfo;
        }
        /// <summary>
        /// 根据用户ID获取用户信息(联系人表或者联系人津贴表)
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="membershipId"></param>
        /// <returns></returns>

        public static RedisMember GetMemberById(Transaction transaction, int membershipId)
        {
            string key = membershipId.ToString();
            RedisMember userinfo = Redis.StringGet<RedisMember>(4, key);
            // A cached entry is reused only when its member type is 3000; any other cached type is
            // rebuilt from the database on each call.
            if ((userinfo == null) || (userinfo.WeChat_MemberType != 3000))
            { 
                MEMBERSHIP membership = new MEMBERSHIP(transaction);
                membership.MEMBERSHIP_ID = membershipId;
                // If Select finds no row, the method returns whatever came from the cache,
                // possibly null or a non-3000 entry.
                if (membership.Select())
                {
                    userinfo = new RedisMember();
                    userinfo.WeChat_MemberId = membership.MEMBERSHIP_ID.TryParseToInt();
                    userinfo.WeChat_MemberName = membership.MEMBERSHIP_NAME;
                    userinfo.WeChat_Headimage = membership.MEMBERSHIP_HEADIMAGEURL;
                    userinfo.WeChat_Phone = membership.MEMBERSHIP_MOBILEPHONE;
                    userinfo.WeChat_MemberType = membership.MEMBERSHIP_TYPE.TryParseToInt();
                    userinfo.WeChat_MemberAddress = membership.MEMBERSHIP_ADDRESS;
                    userinfo.UserOwnerUnitId = membership.OWNERUNIT_ID;
                    userinfo.UserOwnerUnitName = membership.OWNERUNIT_NAME;
                    userinfo.UserProvince = membership.PROVINCE_CODE;
                    //先不考虑多机构的

            
                    int? Company_Id = null;

                    // Any type other than 3000, including null, takes its company and point
                    // support from the owner unit; type 3000 gets point support 1.
                    if (membership.MEMBERSHIP_TYPE!=3000)
                    {
                        Company_Id = membership.OWNERUNIT_ID;
                        var ownerUnitInfo = Base.GetOwnerUnitInfo(transaction, membership.OWNERUNIT_ID.TryParseToInt());
                        userinfo.IsSupportPoint = ownerUnitInfo.isSupportPoint;

                    }
                    else
                    {
                        userinfo.IsSupportPoint = 1;
                    }

                    // The wallet record is looked up by id first, then by the member's phone.
                    var walletMembershipInfo = GetMemberWalletById(transaction, membershipId.TryParseToInt());
                    if (walletMembershipInfo == null)
                    {
                        walletMembershipInfo = GetMemberWalletByMobile(transaction, membership.MEMBERSHIP_MOBILEPHONE);
                    }
                    // A wallet record for the same owner unit makes the member type 3000 and
                    // persists it; otherwise a member stored as null or 3000 is demoted to 1000.
                    // Example: stored type 3000 with no wallet gives 1000 and company = owner
                    // unit; stored type 2000 with no wallet keeps 2000 and the company set above.
                    if (walletMembershipInfo != null && walletMembershipInfo.OwnerUnit_Id == userinfo.UserOwnerUnitId)
                    {
                        Company_Id = walletMembershipInfo.Company_Id;
                        if (membership.MEMBERSHIP_TYPE != 3000)
                        {
                            membership.MEMBERSHIP_TYPE = 3000;
                            membership.Update();
                        }
                        userinfo.WeChat_MemberType = 3000;
                    }
                    else if(membership.MEMBERSHIP_TYPE == null || membership.MEMBERSHIP_TYPE == 3000)
                    {
                        Company_Id = membership.OWNERUNIT_ID;
                        membership.MEMBERSHIP_TYPE = 1000;
                        membership.Update();
                        userinfo.WeChat_MemberType = 1000;
                    }
                   
                    // Company comes from the wallet record when it matched, otherwise from the
                    // owner unit, or stays null for a type-3000 member with no matching wallet
                    // that was not demoted.
                    userinfo.CompanyId = Company_Id;
                    //先不考虑多机构的
                    MemberInfoToRedis(userinfo);
                }
            }
            return userinfo;
        }


    }

}
