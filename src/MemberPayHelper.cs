/*
 * Records a member purchase inside a transaction supplied by the caller. RecordConsumption first
 * rejects a reused ticket code. It can then validate and redeem a coupon through CouponCheck and
 * CouponWriteOffRecord, and it inserts the consumption row through AddConsumptionRecord. After
 * that, depending on the record type, it debits the wallet through BalanceChanges and changes
 * points through RecordMembershipPoint plus AddPointRecord. Every helper writes through the same
 * transaction and none of them commits; several roll it back themselves when they catch an
 * exception. The consumption row is inserted before any balance or point change because its id and
 * shop details are copied into the point logs and point records.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using MemberEnum;
using SuperMap.RealEstate;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.FrameWork.Permission.Business;
using SuperMap.RealEstate.MemberShip.Storage.Business;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Utility;
using System;
using System.Data;
using System.Linq;
using System.Web.UI;
using MEMBERSHIP = SuperMap.RealEstate.MobileServicePlatform.Business.MEMBERSHIP;
using CONSUMPTIONRECORD = SuperMap.RealEstate.MobileServicePlatform.Business.CONSUMPTIONRECORD;

namespace AlsaRen.Common
{
    /// <summary>
    /// 会员消费辅助类
    /// </summary>
    public class MemberPayHelper
    {
        /// <summary>
        /// 会员消费记录
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="memberShipId">消费会员ID</param>
        /// <param name="IsCompanyUser">是否机构</param>
        /// <param name="recodeType">消费类型-----1000消费赠送 2000积分兑换  3000余额消费  3010混合支付  3020充值  3050兑换券核销  3060充值赠送 3070兑换优惠券</param>
        /// <param name="ticketCode">订单号</param>
        /// <param name="consumeAmount">消费金额</param>
        /// <param name="consumePoint">消费积分</param>
        /// <param name="factAmount">实际消费</param>
        /// <param name="consumeDate"> 消费时间</param>
        /// <param name="Recode_Desc">混合支付的详细信息 2000积分兑换 3000是余额消费</param>
        /// <param name="couponCode">优惠券码</param>
        /// <param name="wechatAppAppId">公众号id</param>
        /// <param name="ownerUnitId">运营商Id</param>
        /// <param name="consumptionDesc">消费记录描述</param>
        /// <param name="consumeType">消费类型 typeCode</param>
        /// <param name="serverPartCode">服务点Code</param>
        /// <param name="serverPartShopCode">服务点门店code</param>
        /// <param name="machineCode">设备编码</param>
        /// <param name="BalanceChangeType"></param>
        /// <param name="membershipPhone"></param>
        /// <param name="membershipCard"></param>        
        /// <returns></returns>
        public static Result RecordConsumption(Transaction transaction, int memberShipId, bool IsCompanyUser,
                                                int recodeType, string ticketCode, double consumeAmount,
                                                double consumePoint, double factAmount, DateTime consumeDate, string Recode_Desc, string couponCode, string wechatAppAppId, int? ownerUnitId,
                                                string consumptionDesc, int consumeType, string serverPartCode, string serverPartShopCode, string machineCode,int BalanceChangeType,
                                                ref CONSUMPTIONRECORD consumptionRecordModel,string membershipPhone="",string membershipCard="")
        {
            // recode_Model ends up holding either an early failure code or, at the end, details
            // read back from the inserted consumption row. consumptionRecordModel is replaced only
            // after the duplicate and coupon checks pass, so an early return leaves the caller's
            // object as it was.
            Result recode_Model = new Result();
            // couponPrice stays 0 unless a coupon is redeemed. The next line sets the points to
            // award. Record type 3000 gets none, and so does 3010 when the buyer is an
            // organization account. Every other case gets the whole-number part of consumeAmount,
            // so 88.9 gives 88.
            double couponPrice = 0;
            //余额消费赠送，使用优惠券时，
            int memberPoint = (recodeType == 3000 || (recodeType == 3010 && IsCompanyUser)) ? 0 : (int)consumeAmount;
            #region 获取运营商运营信息（集成第三方平台积分回传）
            // Only isSupportPoint is used from the owner unit, to decide whether the final point
            // award runs. ownerUnitId is converted with a fallback of 0 before the lookup.
            OwnerUnit ownerUnit = Base.GetOwnerUnitInfo(transaction, ownerUnitId.TryParseToInt(0));
            #endregion
            //防止订单重复
            CONSUMPTIONRECORD consumption_Record = new CONSUMPTIONRECORD(transaction);
            // Ticket codes must be unique. Any existing consumption row with the same TICKET_CODE
            // stops the call with 301 before anything is written.
            consumption_Record.AddSearchParameter("TICKET_CODE", ticketCode);
            if (consumption_Record.Search())
            {
                recode_Model.Result_Code = 301;
                recode_Model.Result_Desc = "交易失败，订单号重复";
                return recode_Model;
            }
            #region 优惠券抵扣
            // These fields keep their null or empty defaults when no coupon code is given, and
            // they are written as such into the consumption row and the result.
            int? couponID = null, couponSend_ID = null;
            string couponName = "";
            double usedAmount = 0;
            if (!string.IsNullOrEmpty(couponCode))
            {
                // CouponCheck fills coupon_Model with the coupon's owner, type, used amount and
                // send id. Any code other than 100 is passed back unchanged, and at that point
                // nothing has been written yet.
                Result coupon_Model = CouponCheck(transaction, couponCode, consumeAmount);
                if (coupon_Model.Result_Code != 100)
                {
                    recode_Model.Result_Code = coupon_Model.Result_Code;
                    recode_Model.Result_Desc = coupon_Model.Result_Desc;
                    return recode_Model;
                }
                #region 核销优惠券
                // CouponCheck does not set ConponPrice, so the write-off works out the discount
                // from the coupon type and consumeAmount. It writes that discount back into the
                // same Result and marks the coupon used. The membershipId argument is null, so no
                // member name or updater fields are set on the coupon.
                coupon_Model = CouponWriteOffRecord(transaction, coupon_Model.CouponSend_ID, coupon_Model.ConponPrice, consumeAmount, coupon_Model, null, serverPartCode, serverPartShopCode);
                // The buyer is replaced by the coupon's owner, so every later record, balance
                // change and point change goes to that member. A missing owner id becomes 0.
                memberShipId = coupon_Model.CouponMember_ID.TryParseToInt(0);
                couponPrice = coupon_Model.ConponPrice.TryParseToDouble(0).Round(2);
                // The discount comes off the actual amount, and points are recomputed from what is
                // left. For example, factAmount 50 with a 12.5 coupon leaves 37.5, which gives 37
                // points.
                factAmount = (factAmount - couponPrice.TryParseToDouble(0)).Round(2);
                memberPoint = (int)factAmount;
                couponName = coupon_Model.Coupon_Name;
                couponID = coupon_Model.Coupon_ID;
                couponSend_ID = coupon_Model.CouponSend_ID;
                usedAmount = coupon_Model.UsedAmount.TryParseToDouble().Round(2);
                #endregion
            }
            #endregion
            // No later step in this method changes the consumption state after it is set here.
            int consumeState = 1010;//交易成功
            #region 生成消费记录表
            // The row stores the original amount, the points spent, the points to award, the
            // coupon discount and the amount after the coupon. The returned object is reused below
            // for point logs and for the result fields.
            consumptionRecordModel = AddConsumptionRecord(transaction, memberShipId, membershipCard, consumeType, consumeDate, serverPartCode, serverPartShopCode,
                machineCode, ticketCode, consumeState, consumeAmount, consumePoint, memberPoint, couponPrice, factAmount, couponID, couponSend_ID, consumptionDesc);
            #endregion
            // consume_Model stays a fresh Result when no balance step runs. Only a 300 code in it
            // changes the final result.
            Result consume_Model = new Result();
            #region 余额操作
            if (recodeType == 3000 || (recodeType == 3010 && IsCompanyUser))
            {
                // isMix is false, so a short balance is refused instead of partly taken. The phone
                // lets BalanceChanges find the wallet when no card is given, and consumptionDesc
                // becomes the recharge row's description.
                consume_Model = BalanceChanges(transaction, memberShipId, factAmount, serverPartCode, serverPartShopCode,
                                               machineCode, ticketCode, consumeDate,BalanceChangeType,membershipCard,false,membershipPhone,consumptionDesc);
                // A 300 (insufficient balance) sets factAmount to 0 and the flow carries on. So
                // does a 101 zero-amount refusal when a coupon was used; for example, a 30.00
                // order fully covered by a coupon reaches here with factAmount 0 and nothing is
                // debited. Any other code except 100 stops the call.
                if (consume_Model.Result_Code == 300 || (consume_Model.Result_Code == 101 && couponID != null))
                {
                    factAmount = 0;
                }
                else if (consume_Model.Result_Code != 100)
                {
                    recode_Model.Result_Code = consume_Model.Result_Code;
                    recode_Model.Result_Desc = consume_Model.Result_Desc;
                    return recode_Model;
                }
            }
            #endregion

            #region 金额兑换赠送消费积分
            else if (recodeType == 3050)
            {
                // Record type 3050 spends consumePoint. The negated value is applied to the
                // member's points, then a point record is written with the member's resulting
                // total.
                MEMBERSHIP _MEMBERSHIP = null;
                RecordMembershipPoint(transaction, memberShipId, MemberPointType.消费赠送, -consumePoint, ref _MEMBERSHIP,
                                consumptionRecordModel.CONSUMPTIONRECORD_ID, MemberPointType.消费赠送.ToString());
                AddPointRecord(transaction, memberShipId, _MEMBERSHIP.MEMBERSHIP_POINT.TryParseToDouble(0).Round(2), consumptionRecordModel, 1000, wechatAppAppId, ownerUnitId);
            }
            #endregion

            #region 余额消费赠送和充值，原价消费和积分兑换只有积分，商品&现金充值 余额兑换积分
            else if (recodeType == 5000)
            {
                //余额消费赠送，余额充值时，完成余额变化动作
                if (factAmount != 0)
                {
                    // Record type 5000 can do both steps. A nonzero factAmount goes through
                    // BalanceChanges, which subtracts the amount it is given, so the sign of
                    // factAmount decides the direction. A nonzero consumePoint is then added as
                    // reward points.
                    consume_Model = BalanceChanges(transaction, memberShipId, factAmount, serverPartCode, serverPartShopCode,
                                                   machineCode, ticketCode, consumeDate, BalanceChangeType,membershipCard);
                }
                if (consumePoint != 0)
                {
                    MEMBERSHIP _MEMBERSHIP = null;
                    // Here a positive consumePoint adds points. The point record stores the
                    // member's total after the change.
                    RecordMembershipPoint(transaction, memberShipId, MemberPointType.消费赠送, consumePoint, ref _MEMBERSHIP, consumptionRecordModel.CONSUMPTIONRECORD_ID, MemberPointType.消费赠送.ToString());
                    AddPointRecord(transaction, memberShipId, _MEMBERSHIP.MEMBERSHIP_POINT.TryParseToDouble(0).Round(2), consumptionRecordModel, 1000, wechatAppAppId, ownerUnitId);
                }
            }
            #endregion

            #region 混合支付积分兑换
            else if (recodeType == 9000)
            {
                // Mixed payment resets factAmount and rebuilds it from Recode_Desc, a
                // comma-separated list of code:value pairs. Code 2000 debits the wallet by its
                // value, code 3000 deducts that many points, and other codes are ignored. For
                // example, "2000:20,3000:150" debits 20.00 and removes 150 points.
                factAmount = 0;
                foreach (var b in Recode_Desc.Split(','))
                {
                    // The part before the colon is read as an int code (0 if it cannot be parsed).
                    // The part after it is read as an amount rounded to two places. An entry
                    // without a colon makes the [1] index throw.
                    var b_index = b.Split(':')[0].TryParseToInt(0);
                    var b_value = b.Split(':')[1].TryParseToDouble(0).Round(2);
                    //余额消费
                    if (b_index == 2000)
                    {
                        // If several 2000 entries appear, each one is debited, and factAmount
                        // keeps only the last value.
                        factAmount = b_value;
                        consume_Model = BalanceChanges(transaction, memberShipId, factAmount, serverPartCode, serverPartShopCode,
                                                      machineCode, ticketCode, consumeDate,BalanceChangeType,membershipCard);
                    }
                    //积分兑换
                    if (b_index == 3000)
                    {
                        consumePoint = b_value;
                        MEMBERSHIP _MEMBERSHIP = null;
                        // Unlike the other point calls, this one passes no businessDesc, so its
                        // change log gets an empty description.
                        RecordMembershipPoint(transaction, memberShipId, MemberPointType.消费赠送, -consumePoint, ref _MEMBERSHIP, consumptionRecordModel.CONSUMPTIONRECORD_ID);
                        AddPointRecord(transaction, memberShipId, _MEMBERSHIP.MEMBERSHIP_POINT.TryParseToDouble(0).Round(2), consumptionRecordModel, 1000, wechatAppAppId, ownerUnitId);
                    }
                }
            }
            #endregion

            #region 余额变化处理节点回传金额
            // These hold the member's point total and name after the final award and are returned
            // as MemberPoint and MemberName. They stay 0 and empty when the award is skipped.
            double nodeRecodeAmount = 0;
            string nodeMemberName = "";
            // Logs the values that decide whether the final point award below runs.
            LogUtil.WriteLog("recodeType=" + recodeType + ",isSupportPoint=" + ownerUnit.isSupportPoint + ",IsCompanyUser=" + IsCompanyUser);
            // Only organization accounts get an amount back. For every other buyer the returned
            // Fact_Amount is forced to 0.
            if (!IsCompanyUser) factAmount = 0;
            // The standard award runs when the owner unit supports points or the buyer is an
            // organization, except for types 3050 and 5000, which handled points above. When
            // memberPoint is 0, as for type 3000, RecordMembershipPoint does not load the member.
            // The total and name read here then come from an unloaded object, and a point record
            // is still inserted.
            if ((ownerUnit.isSupportPoint == 1 || IsCompanyUser) && recodeType != 3050 && recodeType != 5000)
            {
                MEMBERSHIP _MEMBERSHIP = null;
                RecordMembershipPoint(transaction, memberShipId, MemberPointType.消费赠送, memberPoint, ref _MEMBERSHIP,
                               consumptionRecordModel.CONSUMPTIONRECORD_ID, MemberPointType.消费赠送.ToString());
                nodeRecodeAmount = _MEMBERSHIP.MEMBERSHIP_POINT.TryParseToDouble(0).Round(2);
                nodeMemberName = _MEMBERSHIP.MEMBERSHIP_NAME;
                AddPointRecord(transaction, memberShipId, nodeRecodeAmount, consumptionRecordModel, 1000, wechatAppAppId, ownerUnitId);
            }
            #endregion
            // Only a 300 from the last balance step reaches the caller. The rows written above
            // stay in the transaction either way, and every other path that gets here reports 100.
            if (consume_Model.Result_Code == 300)
            {
                recode_Model.Result_Code = consume_Model.Result_Code;
                recode_Model.Result_Desc = consume_Model.Result_Desc;
            }
            else
            {
                recode_Model.Result_Code = 100;
                recode_Model.Result_Desc = "交易成功";
            }
            // These fields are read back from the inserted consumption row rather than from the
            // arguments, so they carry its looked-up server-part and shop names and its generated
            // platform code.
            recode_Model.PlatformCode = consumptionRecordModel.PLATFORM_CODE;
            recode_Model.Fact_Amount = factAmount;
            // Current_Point is the points awarded for this order, not the member's total. The
            // member's total is in MemberPoint.
            recode_Model.Current_Point = memberPoint;
            recode_Model.OrderDate = Convert.ToDateTime(consumptionRecordModel.CONSUMPTIONRECORD_DATE);
            recode_Model.ServerpartName = consumptionRecordModel.SERVERPART_NAME;
            recode_Model.ServerpartShopName = consumptionRecordModel.SHOPNAME;
            recode_Model.MachineCode = consumptionRecordModel.MACHINECODE;
            recode_Model.RecodeType = consumptionRecordModel.CONSUMPTIONRECORD_TYPE.TryParseToInt();
            recode_Model.RecodeAmount = consumptionRecordModel.CONSUME_AMOUNT.TryParseToDouble(0).Round(2);
            recode_Model.ConsumePoint = consumptionRecordModel.CONSUME_SCORE.TryParseToDouble(0).Round(2);
            recode_Model.PayState = "Success";
            recode_Model.MemberPoint = nodeRecodeAmount;
            recode_Model.MemberName = nodeMemberName;
            //二期增加---优惠券增加审核
            recode_Model.CouponMember_ID = memberShipId;
            recode_Model.Coupon_ID = couponID;
            recode_Model.CouponSend_ID = couponSend_ID;
            recode_Model.Coupon_Name = couponName;
            recode_Model.ConponPrice = couponPrice;
            recode_Model.UsedAmount = usedAmount;

            return recode_Model;
        }

        /// <summary>
        /// 检查优惠券
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="couponCode">优惠券码</param>
        /// <param name="payAmount">支付金额</param>
        /// <returns></returns>
        public static Result CouponCheck(Transaction transaction, string couponCode, double payAmount)
        {
            // Checks a coupon in order: lookup, state, start date, then minimum spend. The first
            // check that fails returns its code, and nothing is written.
            Result result = new Result();
            // A leading "000" is stripped before the lookup, so "000123456" becomes "123456".
            if (couponCode.StartsWith("000"))
            {
                couponCode = couponCode.Substring(3, couponCode.Length - 3);
            }
            COUPON_SEND couponSend = new COUPON_SEND(transaction);
            couponSend.AddSearchParameter("COUPON_CODE", couponCode);
            if (!couponSend.Search())
            {

                result.Result_Code = 208;
                result.Result_Desc = "优惠券码错误!";
                return result;
            }
            // Only state 0 counts as usable. CouponWriteOffRecord sets 1 when a coupon is redeemed
            // and sets 0 again when given a negative or null price.
            if (couponSend.COUPON_STATE != 0)
            {
                result.Result_Code = 101;
                result.Result_Desc = "此优惠券已失效!";
                return result;
            }
            // The start date is compared by calendar day only, so a coupon that starts today is
            // accepted. A missing start date skips this check.
            if (couponSend.VALID_START_TIME.HasValue)
            {
                if (couponSend.VALID_START_TIME.Value.Date > DateTime.Now.Date)
                {
                    result.Result_Code = 102;
                    result.Result_Desc = "此优惠券未生效，无法使用!";
                    return result;
                }
            }
            // WITH_AMOUNT is the minimum order amount. A minimum of 100 against a 99.5 payment
            // fails with 103; equal amounts pass.
            if (couponSend.WITH_AMOUNT > payAmount)
            {
                result.Result_Code = 103;
                result.Result_Desc = "此订单金额未满" + couponSend.WITH_AMOUNT + "元!";
                return result;
            }
            // On success only the coupon details are filled. Result_Code and ConponPrice keep
            // whatever a new Result holds.
            result.CouponMember_ID = couponSend.MEMBERSHIP_ID;
            result.Coupon_ID = couponSend.COUPON_ID;
            result.Coupon_Name = couponSend.COUPON_NAME;
            result.CouponType = couponSend.COUPON_TYPE;
            result.UsedAmount = couponSend.USED_AMOUNT;
            result.CouponSend_ID = couponSend.COUPON_SEND_ID;
            result.OwnerUnitId = couponSend.OWNERUNIT_ID.TryParseToInt(0);
            return result;
        }

        /// <summary>
        /// 核销记录生成
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="couponSend_ID">优惠券interface_id</param>
        /// <param name="conponPrice">优惠金额</param>
        /// <param name="useAmount">使用金额 如果是折扣消费金额，如果是全免金额则订单金额</param>
        /// <returns></returns>
        public static Result CouponWriteOffRecord(Transaction transaction, int? couponSend_ID, double? conponPrice, double? payAmount, Result result, int? membershipId = null, string ServerpartCode = null, string ShopCode = null, string ticketCode = "")
        {
            // Redeems or reverses a sent coupon. It loads the COUPON_SEND row by id, writes a
            // COUPONRECORD saying who and where, and sets the coupon state from the sign of the
            // price. If the id matches no row, result comes back untouched and nothing is written.
            try
            {
                COUPON_SEND couponSend = new COUPON_SEND(transaction);
                couponSend.COUPON_SEND_ID = couponSend_ID;
                if (couponSend.Select())
                {
                    // Send method, redeem code and creator are copied onto the passed-in result so
                    // the caller can show them.
                    result.SendMethodText = couponSend.SEND_METHOD_TEXT;
                    result.RedeemCode = couponSend.REDEEM_CODE;
                    result.CreateStaffName = couponSend.CREATE_STAFF_NAME;
                    string memberName = string.Empty;
                    string serverpartName = string.Empty;
                    // Member details are looked up only when a membershipId is given.
                    // RecordConsumption passes null, so on that path memberName stays empty and
                    // the updater fields on the coupon are not touched here.
                    if (!string.IsNullOrEmpty(membershipId.TryParseToString()))
                    {
                        MEMBERSHIP mode = new MEMBERSHIP(transaction);
                        mode.MEMBERSHIP_ID = membershipId;
                        if (mode.Select())
                        {
                            memberName = mode.MEMBERSHIP_NAME;

                            // Redis.StringGet returns a cached member entry keyed by member type
                            // and the member's KeyID. Its owner unit name is used as the coupon
                            // record's server-part code when no ServerpartCode is given.
                            var memberHashentry = Redis.StringGet<RedisMember>((int)UserType.会员, mode.KeyID);
                            if (memberHashentry != null)
                            {
                                serverpartName = memberHashentry.UserOwnerUnitName;
                            }
                            // A price of 0 or more marks the member as the last updater. A
                            // negative price clears those fields, and so does a null price,
                            // because a lifted comparison with null is false.
                            if (conponPrice >= 0)
                            {
                                couponSend.UPDATE_STAFF_ID = mode.MEMBERSHIP_ID.Value;
                                couponSend.UPDATE_STAFF_NAME = mode.MEMBERSHIP_NAME;
                                couponSend.UPDATE_DATE = DateTime.Now;
                            }
                            else
                            {
                                couponSend.UPDATE_STAFF_ID = null;
                                couponSend.UPDATE_STAFF_NAME = null;
                                couponSend.UPDATE_DATE = null;
                            }
                        }
                    }
                    // With no price given, the discount comes from result.CouponType and
                    // result.UsedAmount. Types 1000 and 3000 take the smaller of payment and
                    // UsedAmount, so 8 against a 5 payment gives 5. Type 2000 treats UsedAmount as
                    // a rate, so a 100 payment at 0.85 gives 15. Type 5000 takes UsedAmount, or 0.
                    // A missing or unknown type leaves result.ConponPrice as it was.
                    if (string.IsNullOrEmpty(conponPrice.TryParseToString()))
                    {
                        //根据优惠券使用类型，原来优惠券金额生成
                        if (result.CouponType != null)
                        {
                            switch ((int)result.CouponType)
                            {
                                //满额直减
                                case 1000:
                                    //使用金额比优惠金额小/余额               
                                    if (payAmount < result.UsedAmount)
                                    {
                                        result.ConponPrice = payAmount;
                                    }
                                    else
                                    {
                                        result.ConponPrice = result.UsedAmount;
                                    }
                                    break;
                                //满额折扣
                                case 2000:
                                    result.ConponPrice = payAmount - (payAmount * result.UsedAmount);
                                    break;
                                //满低价
                                case 3000:
                                    //使用金额比优惠金额小/余额               
                                    if (payAmount < result.UsedAmount)
                                    {
                                        result.ConponPrice = payAmount;
                                    }
                                    else
                                    {
                                        result.ConponPrice = result.UsedAmount;
                                    }
                                    break;
                                //兑换券                            
                                case 5000:
                                    result.ConponPrice = result.UsedAmount ?? 0;
                                    break;
                            }
                        }
                        conponPrice = result.ConponPrice;
                    }
                    // The coupon record is written for reversals too, so every redemption and
                    // every reversal leaves its own row.
                    COUPONRECORD couponRecord = new COUPONRECORD(transaction);
                    if (!string.IsNullOrWhiteSpace(ServerpartCode))
                    {
                        couponRecord.SERVERPART_CODE = ServerpartCode;
                    }
                    else
                    {
                        couponRecord.SERVERPART_CODE = serverpartName;
                    }

                    couponRecord.SHOPCODE = ShopCode;
                    couponRecord.UPDATEMEMBER_ID = membershipId;
                    couponRecord.UPDATEMEMBER_NAME = memberName;
                    couponRecord.COUPON_PRICE = conponPrice;
                    couponRecord.COUPON_SEND_ID = couponSend_ID;
                    couponRecord.CREATE_DATE = DateTime.Now;
                    couponRecord.Insert();
                    // The state follows the sign of the price. A price of 0 or more marks the
                    // coupon used now. A negative or null price puts the state back to 0 and
                    // clears the used date.
                    if (conponPrice >= 0)
                    {
                        couponSend.COUPON_STATE = 1;
                        couponSend.USED_DATE = DateTime.Now;
                    }
                    else
                    {
                        couponSend.COUPON_STATE = 0;
                        couponSend.USED_DATE = null;
                    }
                    couponSend.Update();
                }
                return result;
            }
            catch (Exception ex)
            {
                // Any failure rolls back the shared transaction before rethrowing, which undoes
                // every earlier write made in it, including the caller's.
                transaction.Rollback();
                throw ex;
            }
        }
        /// <summary>
        /// 积分产生及消费变化
        /// </summary>
        /// <param name="membershipId">会员ID</param>
        /// <param name="memberPointType">积分修改对象</param>
        /// <param name="points">积分增加或者减少的点数</param>
        /// <param name="MEMBERSHIP">Out</param>
        /// <param name="businessTableID">业务表主键ID</param>
        /// <param name="businessDesc">积分描述</param>
        /// <returns></returns>
        public static Result RecordMembershipPoint(Transaction transaction, int? membershipId, MemberPointType memberPointType, double points, ref MEMBERSHIP _MEMBERSHIP, int? businessTableID = null, string businessDesc = "")
        {
            // Applies a signed point change to a member. A zero change writes nothing and hands
            // back a fresh, unloaded MEMBERSHIP through the ref parameter. Callers read the total
            // and name from that object in every case.
            Result result = new Result();
            _MEMBERSHIP = new MEMBERSHIP(transaction);
            if (points != 0)
            {
                try
                {
                    _MEMBERSHIP.MEMBERSHIP_ID = membershipId;
                    // If the member id matches no row, nothing is written, and the result keeps
                    // the codes a new Result has.
                    if (_MEMBERSHIP.Select())
                    {
                        // A deduction that would take the total below zero is refused with 104,
                        // and nothing is written. For example, 40 points minus 50 gives -10.
                        if (points < 0)
                        {
                            var temp = _MEMBERSHIP.MEMBERSHIP_POINT + points;
                            if (temp < 0)
                            {
                                LogUtil.WriteLog("积分不足" + points + "会员积分=" + _MEMBERSHIP.MEMBERSHIP_POINT.TryParseToDouble(0).Round(2));
                                result.Result_Code = 104;
                                result.Result_Desc = "积分不足";
                                return result;
                            }
                        }
                        // The change log row is written first. Each adjustment then has a
                        // POINTCHANGELOG entry with its signed amount, its point type and the
                        // business row it came from.
                        POINTCHANGELOG pointChOhangelog = new POINTCHANGELOG(transaction);
                        pointChOhangelog.MEMBERSHIP_ID = membershipId;
                        pointChOhangelog.BUSINESS_TYPE = (int)memberPointType;
                        pointChOhangelog.CURRENT_POINT = points;
                        pointChOhangelog.CREATE_DATE = DateTime.Now;
                        pointChOhangelog.BUSINESS_ID = businessTableID;
                        pointChOhangelog.BUSINESS_DESC = businessDesc;
                        pointChOhangelog.Insert();

                        // The stored total is read with a fallback of 0 and rounded to two places
                        // before the change is added. Callers read the new total from this same
                        // object.
                        _MEMBERSHIP.MEMBERSHIP_POINT = _MEMBERSHIP.MEMBERSHIP_POINT.TryParseToDouble(0).Round(2) + points;
                        _MEMBERSHIP.Update();
                        LogUtil.WriteLog("修改后point=" + _MEMBERSHIP.MEMBERSHIP_POINT.TryParseToDouble(0).Round(2));
                        //修改积分                    
                        result.Result_Code = 100;
                        result.Result_Desc = "操作成功";
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and the transaction is rolled back, not rethrown, so the
                    // caller gets code 999 back instead of an exception.
                    result.Result_Code = 999;
                    result.Result_Desc = "操作失败";
                    ErrorLogHelper.Write(ex, "方法【RecordMembershipPoint】错误:", "");
                    transaction.Rollback();
                }
            }
            return result;
        }

        /// <summary>
        /// 会员账户余额变化
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="membershipId">ID</param>
        /// <param name="changesAmount">变化金额</param>
        /// <param name="serverPartCode">服务点code</param>
        /// <param name="shopCode">服务点门店Code</param>
        /// <param name="machineCode">设备号</param>
        /// <param name="ticketCode">订单号</param>
        /// <param name="recorddate">消费时间</param>
        /// <param name="BalanceChangeType">充值类型 枚举BalanceChangeType 正式库12003,3008,3010,3012，预发布12003，3010，3012，3008</param>
        /// <param name="membershipCard">会员卡号</param>
        /// <param name="isMix">混合支付</param>
        /// <returns></returns>
        public static Result BalanceChanges(Transaction transaction, int membershipId, double changesAmount,
                                            string serverPartCode, string shopCode, string machineCode, string ticketCode,
                                            DateTime recorddate, int BalanceChangeType, string membershipCard, bool isMix = false, string membershipPhone = "", string recordDesc = "")
        {

            // Debits a member's wallet by changesAmount and writes a recharge row and an operation
            // log for it.
            Result result = new Result();
            // A zero amount is refused with 101 before any lookup. RecordConsumption treats that
            // code as harmless when a coupon was used.
            if (changesAmount == 0)
            {
                result.Result_Code = 101;
                result.Result_Desc = "支付金额为0";
                return result;
            }
            try
            {
                // The wallet is a different MEMBERSHIP type from the one used for points. It is
                // found by card, else by phone, else by EXTERNALMEMBER_ID matching the platform
                // member id. Each of these searches is limited to members in Normal state.
                SuperMap.RealEstate.MemberShip.Storage.Business.MEMBERSHIP _MEMBERSHIP = new SuperMap.RealEstate.MemberShip.Storage.Business.MEMBERSHIP(transaction);
                LogUtil.WriteLog("余额变化membershipPhone=" + membershipPhone + ",membershipCard=" + membershipCard + ",membershipId=" + membershipId);
                if (!string.IsNullOrEmpty(membershipCard))
                {
                    _MEMBERSHIP.AddSearchParameter("MEMBERSHIP_CARD", membershipCard);
                    _MEMBERSHIP.AddSearchParameter("MEMBERSHIP_STATE", (int)MemberShipState.Normal);
                }
                else if (!string.IsNullOrEmpty(membershipPhone))
                {
                    _MEMBERSHIP.AddSearchParameter("MEMBERSHIP_MOBILEPHONE", membershipPhone);
                    _MEMBERSHIP.AddSearchParameter("MEMBERSHIP_STATE", (int)MemberShipState.Normal);
                }
                else
                {
                    _MEMBERSHIP.AddSearchParameter("EXTERNALMEMBER_ID", membershipId);
                    _MEMBERSHIP.AddSearchParameter("MEMBERSHIP_STATE", (int)MemberShipState.Normal);
                }
                //用会员标识在免注册中心找
                if (!_MEMBERSHIP.Search())
                {
                    ///
                    /// 如果会员卡号查不到，再通过手机号查询
                    /// 
                    if (string.IsNullOrEmpty(membershipPhone)) {
                        // Whether or not a phone was given, a failed wallet lookup ends the
                        // payment with 105.
                        result.Result_Code = 105;
                        result.Result_Desc = "支付失败：未开通钱包功能";
                        return result;
                    }

                    _MEMBERSHIP.ResetProperty();
                    _MEMBERSHIP.AddSearchParameter("MEMBERSHIP_MOBILEPHONE", membershipPhone);
                    _MEMBERSHIP.Search();
                    result.Result_Code = 105;
                    result.Result_Desc = "支付失败：未开通钱包功能";
                    return result;
                }
                // Type 2010 skips the balance check, so the balance can go below zero. Every other
                // type needs a balance at least equal to the amount.
                if (BalanceChangeType != 2010)
                {
                    if (_MEMBERSHIP.ACCOUNT_BALANCE < changesAmount)
                    {
                        // Mixed mode caps the debit at the available balance and still reports
                        // 300, with the capped amount in Fact_Amount. For example, 30 requested
                        // against a 12.40 balance debits 12.40. Without mixed mode, 300 is
                        // returned and nothing is written.
                        if (isMix)
                        {
                            result.Result_Code = 300;
                            result.Result_Desc = "余额不足" + changesAmount;
                            changesAmount = _MEMBERSHIP.ACCOUNT_BALANCE.TryParseToDouble(0).Round(2);
                            result.Fact_Amount = changesAmount;
                        }
                        else
                        {
                            result.Result_Code = 300;
                            result.Result_Desc = "余额不足" + changesAmount;
                            return result;
                        }

                    }
                }
                // Each change writes a RECHARGERECORD with the amount as given, the ticket code
                // and a consume operate state. The wallet's stored card number is used when no
                // card was passed.
                RECHARGERECORD recharge_Record = new RECHARGERECORD(transaction);
                recharge_Record.MEMBERSHIP_ID = _MEMBERSHIP.MEMBERSHIP_ID;
                recharge_Record.RECODE_AMOUNT = changesAmount;
                recharge_Record.SERVERPARTCODE = serverPartCode;
                recharge_Record.SHOPCODE = shopCode;
                recharge_Record.MACHINECODE = machineCode;
                recharge_Record.RECODE_DATE = recorddate;
                recharge_Record.RECODE_TYPE = (short?)BalanceChangeType;
                recharge_Record.MEMBERSHIP_CARD = string.IsNullOrEmpty(membershipCard) ? _MEMBERSHIP.MEMBERSHIP_CARD : membershipCard;
                recharge_Record.MEMBERSHIP_NAME = _MEMBERSHIP.MEMBERSHIP_NAME;
                recharge_Record.OPERATE_DATE = DateTime.Now;
                recharge_Record.TICKET_CODE = ticketCode;
                recharge_Record.OPERATE_STATE = (int)BalanceOperateState.消费;
                recharge_Record.RECODE_DESC = recordDesc;
                recharge_Record.Insert();
                // A wallet not yet linked to a platform member is linked to membershipId on first
                // use.
                if (_MEMBERSHIP.EXTERNALMEMBER_ID == null)
                {
                    _MEMBERSHIP.EXTERNALMEMBER_ID = membershipId;
                }
                // The amount is subtracted as given, so a negative changesAmount raises the
                // balance.
                _MEMBERSHIP.ACCOUNT_BALANCE = _MEMBERSHIP.ACCOUNT_BALANCE - changesAmount;
                _MEMBERSHIP.Update();
                // An OPERATELOG row records the change against the wallet's id, dated with the
                // record date, with text giving the amount and the new balance.
                OPERATELOG _OPERATELOG = new OPERATELOG(transaction);
                _OPERATELOG.TABLE_NAME = "MEMBERSHIP";
                _OPERATELOG.TABLE_ID = _MEMBERSHIP.MEMBERSHIP_ID;
                //余额变化
                _OPERATELOG.CHANGE_TYPE = (int)OperateLogType.余额变化;
                _OPERATELOG.OPERATEDATE = recharge_Record.RECODE_DATE;
                _OPERATELOG.OPERATE_DESC = _MEMBERSHIP.MEMBERSHIP_NAME + "消费" + changesAmount + "元商品，余额" + _MEMBERSHIP.ACCOUNT_BALANCE;
                _OPERATELOG.Insert();
                // On success this method never sets Result_Code, so callers see whatever a new
                // Result holds, or 300 in mixed mode when the debit was capped.
                return result;
            }
            catch (Exception ex)
            {
                // The shared transaction is rolled back and the error is logged before rethrowing.
                transaction.Rollback();
                ErrorLogHelper.Write(ex, "方法【BalanceChanges】错误", "");
                throw ex;
            }
        }
        /// <summary>
        /// 添加消费记录表
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="memberShipId">会员ID</param>
        /// <param name="consumeType">消费类型 typeCode</param>
        /// <param name="consumeDate">消费时间</param>
        /// <param name="serverPartCode">服务点Code</param>
        /// <param name="serverPartShopCode">服务点门店code</param>
        /// <param name="machineCode">设备编码</param>
        /// <param name="ticketCode">订单号</param>
        /// <param name="consumeState">消费状态</param>
        /// <param name="consumeAmount">消费金额</param>
        /// <param name="consumeScore">消费积分</param>
        /// <param name="rewardPoint">奖励积分</param>
        /// <param name="couponAmount">优惠券抵扣金额</param>
        /// <param name="payAmount">实际支付</param>
        public static CONSUMPTIONRECORD AddConsumptionRecord(Transaction transaction, int memberShipId, string memberShipCard, int consumeType, DateTime consumeDate, string serverPartCode,
                                                   string serverPartShopCode, string machineCode, string ticketCode, int consumeState,
                                                   double consumeAmount, double consumeScore, double rewardPoint, double couponAmount, double payAmount, int? couponId = null, int? couponSendId = null, string consumptionRecordDesc = "")
        {
            try
            {
                // The platform code joins the server-part code, the shop code and the current time
                // in yyyyMMddHHmmss form. Two rows for the same shop created in the same second
                // therefore get the same code.
                string platformCode = serverPartCode + serverPartShopCode + System.DateTime.Now.ToString("yyyyMMddHHmmss");
                CONSUMPTIONRECORD consumptionRecord = new CONSUMPTIONRECORD(transaction);
                consumptionRecord.MEMBERSHIP_ID = memberShipId;
                consumptionRecord.MEMBERSHIP_CARD = memberShipCard;
                consumptionRecord.CONSUMPTIONRECORD_TYPE = consumeType;
                consumptionRecord.CONSUMPTIONRECORD_DATE = consumeDate;
                consumptionRecord.SERVERPART_CODE = serverPartCode;
                consumptionRecord.SHOPCODE = serverPartShopCode;
                // Server-part and shop ids, names and province code are filled only when both
                // codes are present. Otherwise those fields stay unset, and the names
                // RecordConsumption returns are blank.
                if (!string.IsNullOrEmpty(serverPartCode) && !string.IsNullOrEmpty(serverPartShopCode))
                {
                    ServerpartShop serverpartShopInfo = Serverpart.GetServerpartShopInfo(transaction, serverPartCode, serverPartShopCode);
                    consumptionRecord.SERVERPART_ID = serverpartShopInfo.ServerpartId;
                    consumptionRecord.SERVERPART_NAME = serverpartShopInfo.ServerpartName;
                    consumptionRecord.SERVERPARTSHOP_ID = serverpartShopInfo.ServerpartShopId;
                    consumptionRecord.SHOPNAME = serverpartShopInfo.ServerpartShopName;
                    consumptionRecord.PROVINCE_CODE = serverpartShopInfo.ProvinceCode.ToString();
                }
                consumptionRecord.MACHINECODE = machineCode;
                consumptionRecord.TICKET_CODE = ticketCode;
                // CONSUME_SCORE holds the points spent as passed in, and CURRENT_SCORE holds the
                // reward points. AddPointRecord later adds the two together for its CURRENT_POINT.
                consumptionRecord.CONSUME_AMOUNT = consumeAmount;
                consumptionRecord.CONSUME_SCORE = consumeScore;
                consumptionRecord.CURRENT_SCORE = rewardPoint;
                consumptionRecord.COUPON_AMOUNT = couponAmount;
                consumptionRecord.PAY_AMOUNT = payAmount;
                consumptionRecord.COUPON_ID = couponId;
                consumptionRecord.COUPON_SEND_ID = couponSendId;
                consumptionRecord.PLATFORM_CODE = platformCode;
                consumptionRecord.CONSUMPTIONRECORD_STATE = consumeState;
                consumptionRecord.CONSUMPTIONRECORD_DESC = consumptionRecordDesc;
                consumptionRecord.Insert();
                return consumptionRecord;
            }
            catch (Exception ex)
            {
                // A failed insert rolls back the shared transaction, logs the error and rethrows.
                transaction.Rollback();
                ErrorLogHelper.Write(ex, "方法【BalanceChanges】错误:", "");
                throw ex;
            }
        }
        /// <summary>
        /// 添加积分记录表
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="membershipId">会员ID</param>
        /// <param name="memberPoint">奖励积分</param>
        /// <param name="_CONSUMPTIONRECORD">消费记录</param>
        /// <param name="pointSource">积分来源 枚举（PreSaleOrderPay=1050,拼中公映预约消费积分）</param>
        /// <returns></returns>
        public static void AddPointRecord(Transaction transaction, int membershipId, double memberPoint, CONSUMPTIONRECORD _CONSUMPTIONRECORD, int? pointSource = 1000, string wechatAppAppId = "", int? ownerUnitId = null)
        {
            //增加公众号信息
            WeChatAppSign weChatAppSignModel = null;
            // When an app id is given, its sign record is loaded. Its owner unit is used when the
            // caller passed no ownerUnitId.
            if (!string.IsNullOrEmpty(wechatAppAppId))
            {
                weChatAppSignModel = Base.GetWechatAppSignInfo(transaction, wechatAppAppId);
                if (ownerUnitId == null)
                    ownerUnitId = weChatAppSignModel.ownerUnitId;
            }

            //通过商品的运营单位，以便于对三方平台进行对积分的回传
            OwnerUnit ownerUnitModel = Base.GetOwnerUnitInfo(transaction, ownerUnitId.TryParseToInt(0));
            // The owner unit looked up just above, with a fallback id of 0, supplies OWNERUNIT_ID
            // and its name. Server-part and shop details are copied from the consumption row, so
            // no second shop lookup is needed.
            POINTRECORD pointRecord = new POINTRECORD(transaction);
            pointRecord.MEMBERSHIP_ID = membershipId;
            pointRecord.CONSUMPTIONRECORD_ID = _CONSUMPTIONRECORD.CONSUMPTIONRECORD_ID;
            pointRecord.PROVINCE_CODE = _CONSUMPTIONRECORD.PROVINCE_CODE;
            pointRecord.SERVERPART_ID = _CONSUMPTIONRECORD.SERVERPART_ID;
            pointRecord.SERVERPART_CODE = _CONSUMPTIONRECORD.SERVERPART_CODE;
            pointRecord.SERVERPART_NAME = _CONSUMPTIONRECORD.SERVERPART_NAME;
            pointRecord.SERVERPARTSHOP_ID = _CONSUMPTIONRECORD.SERVERPARTSHOP_ID;
            pointRecord.SHOPCODE = _CONSUMPTIONRECORD.SHOPCODE;
            pointRecord.SHOPNAME = _CONSUMPTIONRECORD.SHOPNAME;
            // Every row gets PointType.现加 whatever the sign of the change. CURRENT_POINT is the
            // reward score plus the spent score from the consumption row. MEMBERSHIP_POINT is the
            // member total passed in by the caller.
            pointRecord.POINT_TYPE = (int)PointType.现加;
            pointRecord.POINT_SOURCE = pointSource;
            pointRecord.CURRENT_POINT = _CONSUMPTIONRECORD.CURRENT_SCORE + _CONSUMPTIONRECORD.CONSUME_SCORE;
            pointRecord.MEMBERSHIP_POINT = memberPoint;
            pointRecord.CREATE_DATE = DateTime.Now;
            pointRecord.OPERATE_DATE = DateTime.Now;
            pointRecord.POINTRECORD_DESC = _CONSUMPTIONRECORD.CONSUMPTIONRECORD_DESC;
            // The app's id, name and app id are filled only when a sign record was loaded above.
            if (weChatAppSignModel != null)
            {
                pointRecord.WECHATAPPSIGN_ID = weChatAppSignModel.weChatAppSignId;
                pointRecord.WECHATAPPSIGN_NAME = weChatAppSignModel.weChatAppSignName;
                pointRecord.WECHATAPP_APPID = weChatAppSignModel.weChatAppSignAppId;
            }
            pointRecord.OWNERUNIT_ID = ownerUnitModel.ownerUnitId;
            pointRecord.OWNERUNIT_NAME = ownerUnitModel.ownerName;
            pointRecord.Insert();
        }
    }
}
