/*
 * Creates and reads membership records and WeChat mini-program user records, with every database
 * call running on the Transaction the caller passes in. UpdateMinProUserInfo merges profile and
 * member data into an existing mini-program record, then caches the resulting MinProUserInfo in
 * Redis under the user's openId. AddMemberShip inserts a member with default level and state.
 * AddMemberByMemberCard builds on AddMemberShip: it adds a stored-value card member, may award
 * points, and caches a summary in Redis. The lookup methods only query and return the entity
 * objects.
 */
using Newtonsoft.Json;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Data;
using System.Linq;
using HZQR.Common;
using AlsaRen.Common;
using AlsaRen.Common.Model;

namespace AlsaRen.Common
{
    public partial class Member
    {
        /// <summary>
        /// Each optional argument changes only its own group of columns. A null userInfo leaves the
        /// profile unchanged, and a null membershipId leaves the member link and phone unchanged.
        /// The state and operate date are always refreshed.
        /// </summary>
        public static MinProUserInfo UpdateMinProUserInfo(Transaction transaction, int rtWeChatAppId,WechatUserInfo userInfo = null, int? membershipId = null, string mobile = "")
        {
            MinProUserInfo minProUserInfo = new MinProUserInfo();
            RTWECHATAPP rTWECHATAPP = new RTWECHATAPP(transaction);
            rTWECHATAPP.RTWECHATAPP_ID = rtWeChatAppId;
            // Every change and the Update call happen only when a record with this ID exists; a
            // missing record is never inserted here.
            if (rTWECHATAPP.Select())
            {
                if (userInfo != null)
                {
                    rTWECHATAPP.WECHATAPP_OPENID = userInfo.openId;
                    rTWECHATAPP.NICK_NAME = userInfo.nickName;
                    // Gender arrives as a string and must be numeric text, because short.Parse
                    // throws on anything else.
                    rTWECHATAPP.USER_GENDER = short.Parse(userInfo.gender);
                    rTWECHATAPP.USER_CITY = userInfo.city;
                    rTWECHATAPP.USER_PROVINCE = userInfo.province;
                    rTWECHATAPP.USER_COUNTRY = userInfo.country;
                    rTWECHATAPP.USER_AVATARURL = userInfo.avatarUrl;
                    rTWECHATAPP.USER_UNIONID = userInfo.unionId;
                }
                if (membershipId != null)
                {
                    rTWECHATAPP.MEMBERSHIP_ID = membershipId;
                    rTWECHATAPP.PHONE_NUMBER = mobile;
                }
                rTWECHATAPP.RTWECHATAPP_STATE = 1;
                rTWECHATAPP.OPERATE_DATE = DateTime.Now;
                rTWECHATAPP.Update();

                
                // Member fields are filled from the stored record after the update, so a link
                // saved by an earlier call still appears when membershipId is omitted.
                if (rTWECHATAPP.MEMBERSHIP_ID.HasValue)
                {
                    if (!string.IsNullOrEmpty(rTWECHATAPP.MEMBERSHIP_ID.ToString()))
                    {
                        minProUserInfo.WeChat_MemberId = rTWECHATAPP.MEMBERSHIP_ID.Value;
                        minProUserInfo.WeChat_MemberName = rTWECHATAPP.NICK_NAME;
                        minProUserInfo.WeChat_Phone = rTWECHATAPP.PHONE_NUMBER;
                    }
                }
            }
            // These fields are filled even when Select found nothing; the user ID is still
            // available then because it was assigned before Select.
            minProUserInfo.WeChat_UserName = rTWECHATAPP.NICK_NAME;
            minProUserInfo.WeChat_UserHeadimage = rTWECHATAPP.USER_AVATARURL;
            minProUserInfo.WeChat_UserSex = rTWECHATAPP.USER_GENDER.TryParseToInt();
            minProUserInfo.WeChat_UserId = rTWECHATAPP.RTWECHATAPP_ID.Value;

            // The cache key is the openId of the supplied userInfo, and the cached value is the
            // same object that is returned.
            Redis.StringSet((short)EnumData.RedisDatabase.WechatUserMeaage, userInfo.openId, minProUserInfo, 7);
            return minProUserInfo;
        }
        /// <summary>
        /// A new member always starts at level 一星 with state 正常. The type is set only when
        /// membershipType is given.
        /// </summary>
        public static MEMBERSHIP AddMemberShip(Transaction transaction, string mobile, string headimage = "", string membershipName = "", int? membershipSex = 0, int? membershipType = null, string wechatAppAppId = "", string staffName = "", string recommendCode = "", int? ownerUnitId = null, string ownerName = "", int? provinceCode = null)
        {
            MEMBERSHIP model = new MEMBERSHIP(transaction);
            model.MEMBERSHIP_HEADIMAGEURL = headimage;
            model.MEMBERSHIP_NAME = membershipName;
            model.MEMBERSHIP_MOBILEPHONE = mobile;
            // The sex value is converted with TryParseToInt and stored as a short.
            model.MEMBERSHIP_SEX = (short?)membershipSex.TryParseToInt();
            if (membershipType != null)
            {
                model.MEMBERSHIP_TYPE = membershipType;
            }
            model.MEMBERSHIP_LEVEL = (int)EnumData.MemberLevel.一星;
            model.MEMBERSHIP_STATE = (short?)EnumData.MemberState.正常;
            model.ADDTIME = DateTime.Now;
            model.STAFF_NAME = staffName;

            // With an app ID, the sign details come from Base.GetWechatAppSignInfo. An owner unit
            // passed by the caller takes precedence over the app's own unit. For example, with
            // ownerUnitId null and an app whose unit is 7, the member gets unit 7.
            if (!string.IsNullOrEmpty(wechatAppAppId))
            {
                WeChatAppSign weChatAppData = Base.GetWechatAppSignInfo(transaction, wechatAppAppId);
                model.WECHATAPPSIGN_ID = weChatAppData.weChatAppSignId;
                model.WECHATAPPSIGN_NAME = weChatAppData.weChatAppSignName;
                model.WECHATAPP_APPID = weChatAppData.weChatAppSignAppId;
                ownerUnitId = ownerUnitId == null ? weChatAppData.ownerUnitId : ownerUnitId;
            }
            model.OWNERUNIT_ID = ownerUnitId;
            model.OWNERUNIT_NAME = ownerName;
            model.PROVINCE_CODE = provinceCode;
            if (!string.IsNullOrEmpty(recommendCode))
            {
                // The recommend code is decrypted to an integer ID, so it must be a value
                // ToDecryptInt32 accepts.
                model.RECOMMEND_ID = recommendCode.ToDecryptInt32();
            }
            model.Insert();
            return model;
        }

        /// <summary>
        /// 保存储值卡会员卡
        /// </summary>
        /// <param name="transaction">The transaction.</param>
        /// <param name="membershipPhone">The membership phone.</param>
        /// <param name="membershipName">Name of the membership.</param>
        /// <param name="membershipSex">The membership sex.</param>
        /// <param name="staffName">Name of the staff.</param>
        public void AddMemberByMemberCard(Transaction transaction, string membershipPhone, string membershipName, int membershipSex, string staffName, int ownerUnitId)
        {
            // The owner unit lookup provides the owner name and province code that are stored with
            // the member.
            int membershipType = (int)EnumData.MemberType.储值卡会员;
            OwnerUnit ownerUnitInfo = Base.GetOwnerUnitInfo(transaction, ownerUnitId);
            MEMBERSHIP member = AddMemberShip(transaction, membershipPhone, "", membershipName, membershipSex, membershipType, "", staffName, "", ownerUnitId, ownerUnitInfo.ownerName, ownerUnitInfo.provinceCode);

            // The 100 registration points are granted only when the owner unit supports points.
            if (ownerUnitInfo.isSupportPoint == (int)EnumData.YesOrNo.Yes)
            {
                // RecordMembershipPoint receives member by ref, so the point value that
                // AddPointRecord reads on the next line reflects any change that call made.
                RecordMembershipPoint(transaction, member.MEMBERSHIP_ID, MemberEnum.MemberPointType.注册赠送, 100, ref member, null, staffName);
                AddPointRecord(transaction, member.MEMBERSHIP_ID.TryParseToInt(), member.MEMBERSHIP_POINT.TryParseToDouble(), 100, (int)MemberEnum.MemberPointType.注册赠送, MemberEnum.MemberPointType.注册赠送.ToString(), staffName, "", ownerUnitId);
            }

            #region 同步MIninfo 储值卡缓存
            // Entries are keyed per owner unit and phone, for example unit 5 and phone "12345"
            // give "5:12345". HasWallet is marked true for these card members.
            string _stactKey = ownerUnitId + ":" + membershipPhone;
            MinProUserInfo ministUserInfo = new MinProUserInfo() { WeChat_Phone = membershipPhone, WeChat_MemberName = membershipName, WeChat_UserSex = membershipSex, WeChat_MemberId = member.MEMBERSHIP_ID.TryParseToInt(), HasWallet = true, RedisAddTime = DateTime.Now };
            Redis.StringSet((int)EnumData.RedisDatabase.StoreValueCardCache, _stactKey, ministUserInfo);
            #endregion
        }

        /// <summary>
        /// 获取会员信息
        /// </summary>
        /// <param name="transaction">The transaction.</param>
        /// <param name="memberShipId">memberShipId</param>
        /// <returns></returns>
        public static MEMBERSHIP GetMemberInfoById(Transaction transaction, int memberShipId)
        {
            // The Select result is discarded, so the object is returned whether or not a row
            // matched.
            MEMBERSHIP memberShip = new MEMBERSHIP(transaction) { MEMBERSHIP_ID = memberShipId };
            memberShip.Select();
            return memberShip;
        }

        /// <summary>
        /// Matches on both phone and owner unit, so the same phone can belong to separate members
        /// in different units.
        /// </summary>
        public static MEMBERSHIP GetMemberInfoByMobile(Transaction transaction, string mobile, int ownerUnitId)
        {
            MEMBERSHIP memberShip = new MEMBERSHIP(transaction);
            memberShip.AddSearchParameter("MEMBERSHIP_MOBILEPHONE", mobile);
            memberShip.AddSearchParameter("OWNERUNIT_ID", ownerUnitId);
            memberShip.Search();
            return memberShip;
        }

        /// <summary>
        /// Only rows with a PROVINCE_CODE of 0 for this user are searched.
        /// </summary>
        public static RTOWNERUNIT GetUserOwnerUnit(Transaction transaction, int UserId)
        {
            RTOWNERUNIT rTOWNERUNIT = new RTOWNERUNIT(transaction);
            rTOWNERUNIT.AddSearchParameter("USER_ID", UserId);
            rTOWNERUNIT.AddSearchParameter("PROVINCE_CODE", 0);
            rTOWNERUNIT.Search();
            return rTOWNERUNIT;
        }


    }
}
