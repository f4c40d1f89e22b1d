/*
 * Records member consumption, binds members to partner-platform users, caches each member's
 * province and shop permissions in Redis, and maintains delivery addresses, with the database work
 * running on the caller's Transaction. RecordConsumption first rejects a duplicate ticket code and
 * optionally validates and writes off a coupon, pushing owner-unit-50 coupons to Base.PiccAction.
 * It then inserts the consumption record and moves balance and points according to recodeType.
 * GetUserByBusinessMember creates a missing binding through BusinessPlatformLicenses, so later
 * calls find the stored row. GetUserServerPartShop reads a Redis hash and fills it through
 * GetShopPermission and AddShopPermissionToRedis on a miss.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RedisHelp;
using SuperMap.RealEstate.Enums;
using SuperMap.RealEstate.FrameWork.Business;
using SuperMap.RealEstate.FrameWork.Interface;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.MobileServicePlatform.Interface;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Utility;
using System;
using System.Collections.Generic;
using System.Data;

namespace AlsaRen.Common
{
    public partial class Member
    {

        /// <summary>
        /// 记录会员消费
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="memberShipId"></param>
        public static Result RecordConsumption(Transaction transaction, int memberShipId, bool IsCompanyUser, int recodeType, string ticketCode,
            double consumeAmount, double consumePoint, double factAmount, DateTime consumeDate, string Recode_Desc, string couponCode, string wechatAppAppId, int? ownerUnitId, string consumptionDesc,
            int consumeType, string serverPartCode, string serverPartShopCode, string machineCode, int BalanceChangeType,
            ref CONSUMPTIONRECORD consumptionRecordModel, string membershipPhone = "", string membershipCard = "")
        {
            // Steps run in this order: duplicate-ticket check, optional coupon write-off, record
            // insert, one balance or point branch picked by recodeType, then consumption points.
            // The later branches use consumptionRecordModel.CONSUMPTIONRECORD_ID, so the insert
            // must come before them. The method returns early on a duplicate ticket, on a failed
            // coupon check, or on a balance code other than 100, 300, or 101 with a coupon.
            var result = new Result();
            var couponMoney = (double)0;
            string useCouponName = "";
            // && binds tighter than || and ?: binds loosest, so this reads: 交易, or 充值 by a company
            // user, earns 0 points. Anything else earns the truncated amount, e.g. consumeAmount
            // 99.9 gives 99. A coupon below overrides this value.
            var currentPoint = recodeType == (int)AlsaRen.Common.Model.RecodeType.交易 || recodeType == (int)AlsaRen.Common.Model.RecodeType.充值 && IsCompanyUser ? 0 : (int)consumeAmount;
            //获取商家信息（单位类型、单位积分，是否显示'超时消费及处理'按钮，）    1：商家自己处理
            OwnerUnit ownerUnit = Base.GetOwnerUnitInfo(transaction, ownerUnitId.TryParseToInt());
            //对ticketCode进行查询，防止订单号重复
            CONSUMPTIONRECORD con = new CONSUMPTIONRECORD(transaction);
            // A record with the same ticket code stops the call with 301 before anything is
            // written.
            con.AddSearchParameter(TableSchema_CONSUMPTIONRECORD.TICKET_CODE, ticketCode);
            if (con.Search())
            {
                result.Result_Code = 301;
                result.Result_Desc = "交易失败，订单号重复";
                return result;
            }
            //获取消费记录
            int? couponID = null;
            int? sendID = null;
            string couponName = "";
            double usedAmountTemp = 0;
            Result couponRst;
            //先判断优惠券
            if (!string.IsNullOrEmpty(couponCode))
            {
                couponRst = new Result();
                // The check runs against the full consumeAmount and the shop codes. Its Result
                // carries the send id and coupon price that the write-off call needs.
                couponRst = Coupon.CouponCheck(transaction, couponCode, consumeAmount, null, serverPartCode, serverPartShopCode);
                if (couponRst.Result_Code != 100)
                {
                    // A failed coupon check passes its own code and description straight back,
                    // before any record is written.
                    result.Result_Code = couponRst.Result_Code;
                    result.Result_Desc = couponRst.Result_Desc;
                    return result;
                }
                //优惠券核销
                couponRst = Coupon.CouponWriteOffRecord(transaction, couponRst.CouponSend_ID, couponRst.ConponPrice, consumeAmount, couponRst, null, serverPartCode, serverPartShopCode);

                //自动同步核销人保凭证			
                string ORDER_ID = "";
                string BUSINESS_NUMBER = "";
                string username = "";
                string postUrl = "";
                // The external sync is best effort. Any exception, including Split('_')[1] on a
                // SendMethodText without an underscore, goes to the catch, and the method carries
                // on with the coupon already written off.
                try
                {
                    // Only write-off results that report owner unit 50 are synced. The query
                    // string joins the redeem code, the second '_' segment of SendMethodText, the
                    // staff name and this ticket code.
                    if (couponRst.OwnerUnitId == 50)
                    {
                        ORDER_ID = couponRst.RedeemCode;
                        BUSINESS_NUMBER = couponRst.SendMethodText.Split('_')[1];
                        username = couponRst.CreateStaffName;
                        postUrl = "?orderNo=" + BUSINESS_NUMBER + "&cuponNo=" + ORDER_ID + "&username=" + username + "&outerOrderId=" + ticketCode;
                        HZQR.Common.LogUtil.WriteLog(null, "人保卡券核销参数:" + postUrl, DateTime.Now.ToString("yyyyMMdd_") + "picc");
                        //锁定人保凭证
                        Result result1 = Base.PiccAction("PiccClub/cuponNoLockBobj", postUrl);
                        // The confirm call with status=1 is sent only after a successful lock. A
                        // failed lock is logged, but a failed confirm is not.
                        if (result1.Result_Code == 100)
                        {
                            //同步人保凭证状态
                            postUrl = "?orderNo=" + BUSINESS_NUMBER + "&cuponNo=" + ORDER_ID + "&username=" + username + "&outerOrderId=" + ticketCode + "&status=1";
                            result1 = Base.PiccAction("PiccClub/cuponConfirmBobj", postUrl);
                            if (result1.Result_Code == 100)
                            {
                                HZQR.Common.LogUtil.WriteLog(null, "同步凭证:" + result1.Result_Code + "," + result1.Result_Desc, DateTime.Now.ToString("yyyyMMdd_") + "picc");
                            }
                        }
                        else
                        {
                            HZQR.Common.LogUtil.WriteLog(null, "锁定凭证:" + result1.Result_Code + "," + result1.Result_Desc, DateTime.Now.ToString("yyyyMMdd_") + "picc");
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorLogHelper.Write(ex, "RecordConsumption", "卡券使用同步人保接口");
                }
                // From here the coupon result drives the rest: the member id is replaced by the
                // coupon's member, so balance and points below go to that member.
                memberShipId = couponRst.CouponMember_ID.TryParseToInt();
                couponMoney = couponRst.ConponPrice.TryParseToDouble();
                // The coupon price comes off factAmount and the truncated remainder becomes the
                // earned points. E.g. factAmount 100 with a 20 coupon gives factAmount 80 and
                // currentPoint 80, even for 交易, where currentPoint started at 0.
                currentPoint = (int)(factAmount = factAmount - couponMoney.TryParseToDouble());
                useCouponName = couponRst.Coupon_Name;
                couponID = couponRst.Coupon_ID;
                sendID = couponRst.CouponSend_ID;
                couponName = couponRst.Coupon_Name;
                usedAmountTemp = couponRst.UsedAmount.TryParseToDouble();
            }

            int transactionType = (int)RecordTypeEnum.Transaction;
            // The record is always inserted with the Transaction record type, whatever recodeType
            // is. It gets factAmount and currentPoint as they stand now; factAmount is a double
            // passed by value, so later changes to it do not reach this call.
            consumptionRecordModel = Member.AddConsumptionRecord(transaction, memberShipId, membershipCard, consumeType, consumeDate, serverPartCode, serverPartShopCode, machineCode, ticketCode,
                                                                                            transactionType, consumeAmount, consumePoint, currentPoint, couponMoney,
                                                                                            factAmount, couponID, sendID, consumptionDesc);
            // The final status is success unless this holds 300 from the last BalanceChanges call.
            // Branches that never call BalanceChanges leave it as a fresh Result.
            var balanceChangeResult = new Result();
            //根据recordType判断是充值还是消费
            if (recodeType == (int)AlsaRen.Common.Model.RecodeType.交易 || recodeType == (int)AlsaRen.Common.Model.RecodeType.充值 && IsCompanyUser)
            {
                // The balance is charged with factAmount, already net of any coupon. Only this
                // branch passes the phone and description on to BalanceChanges.
                balanceChangeResult = Member.BalanceChanges(transaction, memberShipId, factAmount, serverPartCode, serverPartShopCode, machineCode, ticketCode, consumeDate, BalanceChangeType, membershipCard, false, membershipPhone, consumptionDesc);

                //余额不足
                if (balanceChangeResult.Result_Code == 300)
                {
                    // Code 300 does not return here. factAmount is zeroed, points are still
                    // processed, and 300 is reported at the end.
                    factAmount = 0;
                }
                //余额不足但适用优惠券，不测试余额变更
                else if ((balanceChangeResult.Result_Code == 101 && couponID.HasValue))
                {
                    factAmount = 0;
                }
                else
                {
                    // Any other non-100 code returns that code and description, after the
                    // consumption record has already been added.
                    if (balanceChangeResult.Result_Code != 100)
                    {
                        result.Result_Code = balanceChangeResult.Result_Code;
                        result.Result_Desc = balanceChangeResult.Result_Desc;
                        return result;
                    }
                }
            }
            else if (recodeType == (int)AlsaRen.Common.Model.RecodeType.积分取现)
            {
                //消费记录添加积分扣除日志
                MEMBERSHIP memberShip = null;
                // Points are deducted by passing -consumePoint. The membership handed back through
                // ref supplies the point balance written to the point log.
                Member.RecordMembershipPoint(transaction, memberShipId, MemberEnum.MemberPointType.消费赠送, -consumePoint, ref memberShip, consumptionRecordModel.CONSUMPTIONRECORD_ID, MemberEnum.MemberPointType.消费赠送.ToString());
                //会员积分记录
                Member.AddPointRecord(transaction, memberShipId, memberShip.MEMBERSHIP_POINT.TryParseToDouble(), consumptionRecordModel, (int)PointRecordType.loggingType, wechatAppAppId, ownerUnitId);
            }
            else if (recodeType == (int)AlsaRen.Common.Model.RecodeType.协议折扣)
            {
                // Balance and points are each touched only when non-zero. Here consumePoint is
                // passed as given, not negated, and the balance result is looked at only by the
                // final 300 test.
                if (factAmount != 0)
                {
                    balanceChangeResult = Member.BalanceChanges(transaction, memberShipId, factAmount, serverPartCode, serverPartShopCode, machineCode, ticketCode, consumeDate, BalanceChangeType, membershipCard, false, "", "");
                }
                //积分扣减
                if (consumePoint != 0)
                {
                    MEMBERSHIP member = null;
                    Member.RecordMembershipPoint(transaction, memberShipId, MemberEnum.MemberPointType.消费赠送, consumePoint, ref member, consumptionRecordModel.CONSUMPTIONRECORD_ID, MemberEnum.MemberPointType.消费赠送.ToString());
                    //会员积分记录
                    Member.AddPointRecord(transaction, memberShipId, member.MEMBERSHIP_POINT.TryParseToDouble(), consumptionRecordModel, (int)PointRecordType.loggingType, wechatAppAppId, ownerUnitId);
                }
            }
            else if (recodeType == (int)AlsaRen.Common.Model.RecodeType.统一方式)
            {
                factAmount = 0;
                // Recode_Desc is a comma list of type:value pairs. E.g. "2000:50,3000:20" charges
                // 50 to the balance and deducts 20 points. An entry without ':' throws on the [1]
                // index, and with several 2000 entries factAmount keeps the last value.
                var descs = Recode_Desc.Split(',');
                foreach (var desc in descs)
                {
                    var moneyType = desc.Split(':')[0].TryParseToInt();
                    var moneyValue = desc.Split(':')[1].TryParseToDouble();
                    //余额
                    if (moneyType == 2000)
                    {
                        factAmount = moneyValue;
                        balanceChangeResult = Member.BalanceChanges(transaction, memberShipId, factAmount, serverPartCode, serverPartShopCode, machineCode, ticketCode, consumeDate, BalanceChangeType, membershipCard, false, "", "");
                    }
                    //积分
                    if (moneyType == 3000)
                    {
                        //积分扣减
                        consumePoint = moneyValue;
                        MEMBERSHIP member = null;
                        // Unlike the 积分取现 branch, this deduction passes an empty description to
                        // RecordMembershipPoint.
                        Member.RecordMembershipPoint(transaction, memberShipId, MemberEnum.MemberPointType.消费赠送, -consumePoint, ref member, consumptionRecordModel.CONSUMPTIONRECORD_ID, "");
                        //会员积分记录
                        Member.AddPointRecord(transaction, memberShipId, member.MEMBERSHIP_POINT.TryParseToDouble(), consumptionRecordModel, (int)PointRecordType.loggingType, wechatAppAppId, ownerUnitId);
                    }
                }
            }

            //商户端是否配置会员积分
            var point = (double)0;
            string MemberName = "";

            HZQR.Common.LogUtil.WriteLog("recodeType=" + recodeType + ",isSupportPoint=" + ownerUnit.isSupportPoint + ",IsCompanyUser=" + IsCompanyUser);
            // For non-company users the reported Fact_Amount is always 0. This runs after the
            // branches, so any balance change above already used the non-zero value.
            if (IsCompanyUser == false)
            {
                factAmount = 0;
            }

            //判断商户是否配置积分设置
            if (ownerUnit.isSupportPoint == 1 || IsCompanyUser)
            {
                //不是积分兑换的时候才能计算积分
                if (recodeType != (int)AlsaRen.Common.Model.RecodeType.积分取现 && recodeType != (int)AlsaRen.Common.Model.RecodeType.协议折扣)
                {
                    // Consumption points (currentPoint) are added for every recodeType except 积分取现
                    // and 协议折扣, so 统一方式 gets them too. The membership handed back supplies the
                    // point balance and name for the result.
                    MEMBERSHIP mb = null;
                    Member.RecordMembershipPoint(transaction, memberShipId, MemberEnum.MemberPointType.消费赠送, currentPoint, ref mb, consumptionRecordModel.CONSUMPTIONRECORD_ID, MemberEnum.MemberPointType.消费赠送.ToString());
                    point = mb.MEMBERSHIP_POINT.TryParseToDouble();
                    MemberName = mb.MEMBERSHIP_NAME;
                    //会员积分记录
                    Member.AddPointRecord(transaction, memberShipId, point, consumptionRecordModel, (int)PointRecordType.loggingType, wechatAppAppId, ownerUnitId);
                }
            }
            // A 300 code still returns every record detail filled in below, with Fact_Amount at 0.
            if (balanceChangeResult.Result_Code == 300)
            {
                result.Result_Code = balanceChangeResult.Result_Code;
                result.Result_Desc = balanceChangeResult.Result_Desc;
            }
            else
            {
                result.Result_Code = (int)PayEnum.commandType.交易成功;
                result.Result_Desc = "交易成功";
            }

            // Most result fields come from the inserted record. Fact_Amount, Current_Point and the
            // coupon fields instead reflect the adjustments made in this method.
            result.PlatformCode = consumptionRecordModel.PLATFORM_CODE;
            result.Fact_Amount = factAmount;
            result.Current_Point = currentPoint;
            result.OrderDate = Convert.ToDateTime(consumptionRecordModel.CONSUMPTIONRECORD_DATE);
            result.ServerpartName = consumptionRecordModel.SERVERPART_NAME;
            result.ServerpartShopName = consumptionRecordModel.SHOPNAME;
            result.MachineCode = consumptionRecordModel.MACHINECODE;
            result.RecodeType = consumptionRecordModel.CONSUMPTIONRECORD_TYPE.TryParseToInt();
            result.RecodeAmount = consumptionRecordModel.CONSUME_AMOUNT.TryParseToDouble();
            result.ConsumePoint = consumptionRecordModel.CONSUME_SCORE.TryParseToDouble();
            result.PayState = "Success";
            result.MemberPoint = point;
            result.MemberName = MemberName;
            // This is the effective member id, which is the coupon's member when a coupon was
            // used.
            result.CouponMember_ID = memberShipId;
            result.Coupon_ID = couponID;
            result.CouponSend_ID = sendID;
            result.Coupon_Name = useCouponName;
            result.ConponPrice = couponMoney;
            result.UsedAmount = usedAmountTemp;
            return result;
        }

        /// <summary>
        /// 获取会员绑定的合作商户平台用户
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="memberShipId"></param>
        /// <returns></returns>
        public static Result GetUserByBusinessMember(Transaction transaction, int memberShipId)
        {
            // A stored binding for the member is used first. Otherwise the member's mobile phone
            // is matched to a platform user and the binding is created. The member name is then
            // overwritten with the platform user name when the two differ.
            Result result = new Result();
            int? userId = null;
            //首先判断是否存在平台授权绑定信息
            var rtPassportInfoBzLogic = new RTPASSPORTINFO(transaction);
            rtPassportInfoBzLogic.AddSearchParameter(TableSchema_RTPASSPORTINFO.MEMBERSHIP_ID, memberShipId);
            // PROVINCE_CODE 0 matches the value BusinessPlatformLicenses writes, so a binding
            // created there is found here on the next call.
            rtPassportInfoBzLogic.AddSearchParameter(TableSchema_RTPASSPORTINFO.PROVINCE_CODE, 0);
            if (rtPassportInfoBzLogic.Search())
            {
                userId = rtPassportInfoBzLogic.USER_ID;
            }
            else
            {
                var memberBzLogic = new MEMBERSHIP(transaction);
                memberBzLogic.MEMBERSHIP_ID = memberShipId;
                if (!memberBzLogic.Select())
                {
                    result.Result_Code = (int)WechatLogin.usernameError;
                    result.Result_Desc = "会员信息有误";
                    return result;
                }
                var userBzLogic = new SuperMap.RealEstate.FrameWork.Business.User(memberBzLogic);
                userBzLogic.AddSearchParameter(TableSchema_User.USER_MOBILEPHONE, memberBzLogic.MEMBERSHIP_MOBILEPHONE);
                // Fails with usernameError when no platform user has the member's phone number; no
                // binding is created then.
                if (!userBzLogic.Search())
                {
                    result.Result_Code = (int)WechatLogin.usernameError;
                    result.Result_Desc = "您的手机号" + memberBzLogic.MEMBERSHIP_MOBILEPHONE + "未找到合作商户平台账号";
                    return result;
                }
                userId = userBzLogic.User_ID;
                // The binding is inserted before the name sync. The stored-binding path above
                // never refreshes the name.
                BusinessPlatformLicenses(transaction, userId.TryParseToInt(), userBzLogic.User_Name, userBzLogic.User_Passport, memberShipId);
                //修改昵称
                if (userBzLogic.User_Name != memberBzLogic.MEMBERSHIP_NAME)
                {
                    memberBzLogic.MEMBERSHIP_ID = memberBzLogic.MEMBERSHIP_ID;
                    memberBzLogic.MEMBERSHIP_NAME = userBzLogic.User_Name;
                    memberBzLogic.Update();
                }
            }
            // Both paths end with code 100 and the resolved UserId.
            result.Result_Code = 100;
            result.Result_Desc = "查询成功";
            result.UserId = userId;
            return result;
        }

        /// <summary>
        /// 生成会员在合作商户平台的授权
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="membershipId"></param>
        /// <returns></returns>
        public static void BusinessPlatformLicenses(Transaction transaction, int userId, string userName, string userPassport, int memberShipId)
        {
            //商家授权添加
            var rtpassportBizLogic = new RTPASSPORTINFO(transaction);
            // No existing binding is checked here. GetUserByBusinessMember calls this only after
            // its binding search found nothing.
            rtpassportBizLogic.USER_ID = userId;
            rtpassportBizLogic.USER_NAME = userName;
            rtpassportBizLogic.USER_PASSPORT = userPassport;
            rtpassportBizLogic.MEMBERSHIP_ID = memberShipId;
            rtpassportBizLogic.RTPASSPORTINFO_DESC = "小程序授权自动绑定合作商户平台账号";
            rtpassportBizLogic.PROVINCE_CODE = 0;
            rtpassportBizLogic.Insert();
        }

        /// <summary>
        ///获取用户的片区省份与门店权限
        /// </summary>
        /// <param name="membershipId"></param>
        /// <param name="_Transaction"></param>
        /// <param name="provinceCodes"></param>
        /// <param name="serverpartShopCodes"></param>
        public static void GetUserServerPartShop(int membershipId, Transaction _Transaction, ref string provinceCodes, ref string serverpartShopCodes)
        {
            // The outputs are reset to empty first, so they stay empty when no cached or computed
            // permissions exist.
            string redisMemberShipShop = "";
            provinceCodes = "";
            serverpartShopCodes = "";
            // Redis db 5 holds the "MemberShipShop" hash. It has one field per membership id,
            // whose JSON value carries the two comma lists built by AddShopPermissionToRedis.
            var ds = new RedisHelper(5);//用于redis
            var field = membershipId.ToString();
            //如果Redis无数据，那么重新获取。
            if (!ds.HashExists("MemberShipShop", field))
            {
                // On a miss, the platform user id comes from Redis db 3, where a string key equal
                // to the membership id holds a BusinessUserInfo. Failing that, it comes from the
                // binding row with PROVINCE_CODE 0, the same lookup GetUserByBusinessMember uses.
                var rs = new RedisHelper(3);
                MEMBERSHIP memberShopModel = new MEMBERSHIP(_Transaction);
                BusinessUserInfo businessUserModel = new BusinessUserInfo();
                if (rs.KeyExists(membershipId.ToString()))
                {
                    // The cached BusinessUserInfo is used as it is; its UserId may still be empty.
                    businessUserModel = rs.StringGet<BusinessUserInfo>(membershipId.ToString());
                }
                else
                {
                    RTPASSPORTINFO rtPassportInfoBzLogic = new RTPASSPORTINFO(_Transaction);
                    rtPassportInfoBzLogic.AddSearchParameter(TableSchema_RTPASSPORTINFO.MEMBERSHIP_ID, membershipId);
                    rtPassportInfoBzLogic.AddSearchParameter(TableSchema_RTPASSPORTINFO.PROVINCE_CODE, 0);
                    if (rtPassportInfoBzLogic.Search())
                    {
                        businessUserModel.UserId = rtPassportInfoBzLogic.USER_ID.Value;
                    }
                }
                DataTable dt = null;
                // With no user id, or when GetShopPermission returns null, nothing is cached and
                // the read below finds no field.
                if (businessUserModel.UserId.HasValue)
                {
                    dt = Member.GetShopPermission(_Transaction, businessUserModel.UserId.Value);
                }
                if (dt != null)
                {
                    Member.AddShopPermissionToRedis(dt, membershipId);
                }
            }
            // The read runs in both cases, so an entry cached just above is returned by this same
            // call.
            redisMemberShipShop = ds.HashGet("MemberShipShop", field);
            if (redisMemberShipShop != null)
            {
                JObject o = new JObject();
                o = JObject.Parse(redisMemberShipShop);
                provinceCodes = o["provinceCodes"].ToString();
                serverpartShopCodes = o["serverpartShopCodes"].ToString();
            }
        }
        /// <summary>
        /// 添加店铺权限到Redis
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="memberShipId"></param>
        public static void AddShopPermissionToRedis(DataTable dt, int memberShipId)
        {
            // Builds two comma lists from the permission rows: provinces without repeats, and one
            // entry per row joining SERVERPART_CODE and SHOPCODE. E.g. rows (33, 001, 02) and (33,
            // 001, 05) give "33" and "00102,00105".
            string provinceCodes = "";
            string serverpartShopCodes = "";
            foreach (DataRow dr in dt.Rows)
            {
                // Repeats are detected by a substring test on the text built so far, not by an
                // exact match per code.
                if (!provinceCodes.Contains(dr["PROVINCE_CODE"].ToString()))
                {
                    provinceCodes += dr["PROVINCE_CODE"].ToString() + ",";
                }
                serverpartShopCodes += dr["SERVERPART_CODE"].ToString() + dr["SHOPCODE"].ToString() + ",";
            }
            // Trailing commas are trimmed; an empty table yields two empty strings.
            provinceCodes = provinceCodes.TrimEnd(',');
            serverpartShopCodes = serverpartShopCodes.TrimEnd(',');
            JObject x = new JObject();
            x["provinceCodes"] = provinceCodes;
            x["serverpartShopCodes"] = serverpartShopCodes;
            var ds = new RedisHelper(5);//用于redis
            ds.HashSet<string>("MemberShipShop", memberShipId.ToString(), x.ToString());
            // The 12-hour expiry is set on the whole hash key, so every write restarts it for all
            // members' fields.
            ds.KeyExpire("MemberShipShop", new TimeSpan(12, 0, 0));
        }

        /// <summary>
        /// 取会员收货地址列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="membershipId"></param>
        /// <returns></returns>
        public static List<MEMBERADDRESS> MemberAddressList(Transaction transaction, int membershipId)
        {
            // membershipId is an int, so the concatenated WHERE clause holds only its digits.
            // Every address row of the member is returned, whatever its ISVALID.
            var bizLogic = new MEMBERADDRESS(transaction);
            var resultCollection = "WHERE " + TableSchema_MEMBERADDRESS.MEMBERSHIP_ID + " = " + membershipId;
            return bizLogic.FillCollection(resultCollection, null);
        }

        /// <summary>
        /// 保存或修改会员收货地址
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="membershipId"></param>
        /// <param name="receiveAddressId"></param>
        /// <param name="receiveProvince"></param>
        /// <param name="receiveCity"></param>
        /// <param name="receiveCounty"></param>
        /// <param name="receiveAddress"></param>
        /// <param name="receiveLinkerName"></param>
        /// <param name="receiveLinkerSex"></param>
        /// <param name="linkerMobilePhone"></param>
        /// <param name="isDefault"></param>
        /// <param name="targetType"></param>
        public static MEMBERADDRESS SaveReceiveAddress(Transaction transaction, int membershipId, string receiveAddressId, string receiveProvince, string receiveCity, string receiveCounty,
            string receiveAddress, string receiveLinkerName, int receiveLinkerSex, string linkerMobilePhone, int isDefault, int targetType)
        {
            MEMBERADDRESS memberAddressModel = null;
            var addressBzLogic = new MEMBERADDRESS(transaction);
            // An encrypted id that resolves to an address of this member is updated in place. An
            // id that is empty, unknown, or owned by another member leads to a new address instead
            // of an error.
            if (!string.IsNullOrEmpty(receiveAddressId))
            {
                addressBzLogic.MEMBERADDRESS_ID_Encrypt = receiveAddressId;//根据加密编号查找对象
                if (addressBzLogic.Select() && addressBzLogic.MEMBERSHIP_ID == membershipId)
                {
                    addressBzLogic.RECEIVE_PROVINCE = receiveProvince;
                    addressBzLogic.RECEIVE_CITY = receiveCity;
                    addressBzLogic.RECEIVE_COUNTY = receiveCounty;
                    // ADDRESS stores province, city and county joined with no separator, while
                    // DOORPLATE keeps the detailed address text.
                    addressBzLogic.ADDRESS = receiveProvince + receiveCity + receiveCounty;
                    addressBzLogic.DOORPLATE = receiveAddress;
                    addressBzLogic.ISDEFAULT = isDefault;
                    // Saving through this path always marks the address valid again.
                    addressBzLogic.ISVALID = 1;
                    addressBzLogic.TAGTYPE = targetType;
                    addressBzLogic.USER_NAME = receiveLinkerName;
                    addressBzLogic.USER_SEX = (short)receiveLinkerSex;
                    addressBzLogic.MOBILEPHONE = linkerMobilePhone;
                    addressBzLogic.MEMBERSHIP_ID = membershipId;
                    addressBzLogic.Update();
                    memberAddressModel = addressBzLogic;
                }
                else
                {
                    // receiveAddressId is not passed on, so the added address does not reuse the
                    // rejected id.
                    memberAddressModel = Member.AddReceiveAddress(transaction, membershipId, receiveProvince, receiveCity, receiveCounty, receiveAddress, receiveLinkerName, receiveLinkerSex,
                        linkerMobilePhone, isDefault, targetType);
                }
            }
            else
            {
                memberAddressModel = Member.AddReceiveAddress(transaction, membershipId, receiveProvince, receiveCity, receiveCounty, receiveAddress, receiveLinkerName, receiveLinkerSex,
                    linkerMobilePhone, isDefault, targetType);
            }
            return memberAddressModel;
        }

        /// <summary>
        /// 删除会员收货地址
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="membershipId"></param>
        /// <param name="receiveAddressId"></param>
        public static Result DelReceiveAddress(Transaction transaction, int membershipId, int receiveAddressId)
        {
            var result = new Result();
            MEMBERADDRESS memberAddressModel = new MEMBERADDRESS(transaction);
            memberAddressModel.MEMBERADDRESS_ID = receiveAddressId;
            // Both failures share the 删除收货地址失败 code and differ only in description: the id does
            // not exist, or it belongs to another member.
            if (!memberAddressModel.Select())
            {
                result.Result_Code = (int)PayEnum.commandType.删除收货地址失败;
                result.Result_Desc = "地址信息有误!";
                return result;
            }
            if (memberAddressModel.MEMBERSHIP_ID != membershipId)
            {
                result.Result_Code = (int)PayEnum.commandType.删除收货地址失败;
                result.Result_Desc = "没有权限删除!";
                return result;
            }
            // Delete runs only after both the existence and the ownership checks pass.
            memberAddressModel.Delete();
            result.Result_Code = (int)PayEnum.commandType.删除收货地址成功;
            result.Result_Desc = "删除成功!";
            return result;
        }
    }
}
