/*
 * Adjusts a member's stored-value balance and writes consumption records, all inside a transaction
 * the caller supplies. BalanceChanges finds one active member by card, phone or external id and
 * checks funds for most change types. It then inserts a recharge record, subtracts the amount from
 * the balance, saves the member and writes an operation log entry. AddConsumptionRecord inserts a
 * consumption record and fills in service-area and shop details when both codes are given. Both
 * methods roll back the shared transaction and rethrow on any exception, so a caller cannot keep
 * using that transaction after a failure.
 */
using HZQR.Common;
using SuperMap.RealEstate.MemberShip.Storage.Business;
using SuperMap.RealEstate.MemberShip.Storage.Model;
using SuperMap.RealEstate.MemberShip.Storage.References;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using SuperMap.RealEstate.Utility;
using SuperMap.RealEstate.Coop.Merchant.Business;
using AlsaRen.Common.Model;
using MEMBERSHIP = SuperMap.RealEstate.MemberShip.Storage.Business.MEMBERSHIP;
using CONSUMPTIONRECORD = SuperMap.RealEstate.MobileServicePlatform.Business.CONSUMPTIONRECORD;

namespace AlsaRen.Common
{
    public partial class Member
    {
        /// <summary>
        /// Returns 101 for a zero amount, 105 when no member matches and 300 when funds are short.
        /// A negative amount is subtracted too, so it raises the balance: with a balance of 100 and
        /// an amount of -20, the new balance is 120.
        /// </summary>
        public static Result BalanceChanges(Transaction transaction, int membershipId, double changesAmount, string serverPartCode,
            string shopCode, string machineCode, string ticketCode, DateTime recorddate, int BalanceChangeType,string membershipCard,
            bool isMix=false,string membershipPhone = "", string recordDesc = "")
        {
            var result = new Result();
            // The exact comparison with zero rejects the call before any database work, so nothing
            // is inserted or updated.
            if (changesAmount == 0)
            {
                result.Result_Code = 101;
                result.Result_Desc = "支付金额为0";
                return result;
            }

            try
            {
                var member = new MEMBERSHIP(transaction);
                LogUtil.WriteLog("余额变化membershipPhone=" + membershipPhone + ",membershipCard=" + membershipCard + ",membershipId=" + membershipId);
                // Only one lookup key is used, in priority order: card, then phone, then external
                // id. For example, if the card is empty and a phone is given, the phone alone
                // decides the match and membershipId is ignored.
                if (!string.IsNullOrEmpty(membershipCard))
                {
                    member.AddSearchParameter(member.TableSchema.MEMBERSHIP_CARD, membershipCard);
                }
                else if (!string.IsNullOrEmpty(membershipPhone))
                {
                    member.AddSearchParameter(member.TableSchema.MEMBERSHIP_MOBILEPHONE, membershipPhone);
                }
                else
                {
                    member.AddSearchParameter(member.TableSchema.EXTERNALMEMBER_ID, membershipId);
                }

                // The state filter of 1 is added to whichever key was chosen above.
                member.AddSearchParameter(member.TableSchema.MEMBERSHIP_STATE, 1);
                if (!member.Search()) {
                    // When no active member matches, both branches return 105 and no balance or
                    // record is written.
                    if (string.IsNullOrEmpty(membershipPhone))
                    {
                        result.Result_Code = 105;
                        result.Result_Desc = "支付失败：未开通钱包功能";
                        return result;
                    }
                    member.ResetProperty();
                    member.AddSearchParameter(member.TableSchema.MEMBERSHIP_MOBILEPHONE, membershipPhone);
                    member.Search();
                    result.Result_Code = 105;
                    result.Result_Desc = "支付失败：未开通钱包功能";
                    return result;
                }
                    
                
                // The balance check covers every change type except 会员消费; for that type the
                // subtraction further down runs whatever the current balance is.
                if (BalanceChangeType != (int)TB_COD_BALANCECHANGE_TYPE.会员消费)
                {
                    if (member.ACCOUNT_BALANCE < changesAmount)
                    {
                        result.Result_Code = 300;
                        result.Result_Desc = "余额不足" + changesAmount.ToString();
                        // Without isMix, a shortfall returns 300 and nothing is written. With
                        // isMix, the amount is capped at the balance and processing continues: a
                        // balance of 30 and an amount of 50 charge 30, set Fact_Amount to 30 and
                        // leave the balance at 0, yet Result_Code stays 300.
                        if (!isMix) {
                           
                            return result;
                        }
                        //余额不足时按照余额全额计算
                        changesAmount = member.ACCOUNT_BALANCE.TryParseToDouble(0);
                        result.Fact_Amount = changesAmount;
                    }
                }

                // The recharge record stores the possibly capped amount, so it matches what is
                // taken off the balance below.
                var recharge = new RECHARGERECORD(transaction);
                recharge.MEMBERSHIP_ID = member.MEMBERSHIP_ID;
                recharge.RECODE_AMOUNT = changesAmount;
                recharge.SERVERPARTCODE = serverPartCode;
                recharge.SHOPCODE = shopCode;
                recharge.MACHINECODE = machineCode;
                recharge.RECODE_DATE = recorddate;
                recharge.RECODE_TYPE = (short)BalanceChangeType;
                // If no card was passed, the member's own card is recorded, because the lookup may
                // have been by phone or id.
                recharge.MEMBERSHIP_CARD = String.IsNullOrEmpty(membershipCard) ? member.MEMBERSHIP_CARD : membershipCard;
                recharge.MEMBERSHIP_NAME = member.MEMBERSHIP_NAME;
                recharge.OPERATE_DATE = DateTime.Now;
                recharge.TICKET_CODE = ticketCode;
                recharge.OPERATE_STATE= (int)TB_COD_OPERATE_RECODE_STATE.实付金额;
                recharge.RECODE_DESC = recordDesc;
                recharge.Insert();

                //供电局场景 添加外部会员id
                if (!member.EXTERNALMEMBER_ID.HasValue)
                {
                    member.EXTERNALMEMBER_ID = membershipId;
                }
                // With a balance of 100 and a change of 20, the member is saved at 80. The update
                // runs in the same transaction as the recharge insert above.
                member.ACCOUNT_BALANCE = member.ACCOUNT_BALANCE - changesAmount;
                member.Update();

                //operatelog记录余额变化记录
                var operateLog = new OPERATELOG(transaction);
                // The description is built after the subtraction, so it shows the new balance, and
                // the log date copies the record date rather than the current time.
                operateLog.TABLE_NAME = "MEMBERSHIP";
                operateLog.TABLE_ID = member.MEMBERSHIP_ID;
                operateLog.CHANGE_TYPE = (int)TB_COD_LOG_CHANGE_TYPE.删除及修改;
                operateLog.OPERATEDATE = recharge.RECODE_DATE;
                operateLog.OPERATE_DESC = member.MEMBERSHIP_NAME + "消费" + changesAmount + "元商品，余额" + member.ACCOUNT_BALANCE;
                operateLog.Insert();
            }
            catch (Exception ex)
            {
                // The rollback undoes all earlier writes made through this transaction, not only
                // those made in this method.
                transaction.Rollback();
                ErrorLogHelper.Write(ex, "方法【BalanceChanges】错误", "");
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// 添加消费记录
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="memberShipId">会员id</param>
        /// <param name="memberShipCard">会员卡</param>
        /// <param name="consumeType">消费类型</param>
        /// <param name="consumeDate">消费时间</param>
        /// <param name="serverPartCode">服务点编号</param>
        /// <param name="serverPartShopCode">商户编号</param>
        /// <param name="machineCode">机器编号</param>
        /// <param name="ticketCode">订单编号</param>
        /// <param name="consumeState">状态</param>
        /// <param name="consumeAmount">消费金额</param>
        /// <param name="consumeScore">消费赠送分数</param>
        /// <param name="rewardPoint">奖励积分(改为平台端生成积分数量)</param>
        /// <param name="couponAmount">消费券减免金额</param>
        /// <param name="payAmount">实际支付金额</param>
        /// <param name="couponId">消费券主表id</param>
        /// <param name="couponSendId">消费券list表id</param>
        /// <param name="consumptionRecordDesc">消费记录备注</param>
        /// <returns></returns>
        public static CONSUMPTIONRECORD AddConsumptionRecord(Transaction transaction, int memberShipId,
            string memberShipCard, int consumeType, DateTime consumeDate, string serverPartCode, string serverPartShopCode,
            string machineCode, string ticketCode, int consumeState, double consumeAmount, double consumeScore, double rewardPoint,
            double couponAmount, double payAmount, int? couponId = null, int? couponSendId = null,string consumptionRecordDesc = "")
        {
            try
            {
                // The platform code is the service-area code, then the shop code, then the current
                // time down to the second as 14 digits. Two records for the same shop in the same
                // second therefore get the same code, and consumeDate plays no part in it.
                string platform_code = serverPartCode + serverPartShopCode + DateTime.Now.ToString("yyyyMMddHHmmss");
                var consumeRecord = new CONSUMPTIONRECORD(transaction);

                consumeRecord.MEMBERSHIP_ID = memberShipId;
                consumeRecord.MEMBERSHIP_CARD = memberShipCard;
                consumeRecord.CONSUMPTIONRECORD_TYPE = consumeType;
                consumeRecord.CONSUMPTIONRECORD_DATE = consumeDate;

                // Shop details are looked up only when both codes are non-empty; otherwise the
                // service-area, shop and province fields stay unset.
                if (!string.IsNullOrEmpty(serverPartCode) && !string.IsNullOrEmpty(serverPartShopCode))
                {
                    var servertShopInfo = Serverpart.GetServerpartShopInfo(transaction, serverPartCode, serverPartShopCode);
                    consumeRecord.SERVERPART_ID = servertShopInfo.ServerpartId;
                    consumeRecord.SERVERPART_CODE = servertShopInfo.ServerpartCode;
                    consumeRecord.SERVERPART_NAME = servertShopInfo.ServerpartName;
                    consumeRecord.SERVERPARTSHOP_ID = servertShopInfo.ServerpartShopId;
                    consumeRecord.SHOPCODE = servertShopInfo.ServerpartShopCode;
                    consumeRecord.SHOPNAME = servertShopInfo.ServerpartShopName;
                    consumeRecord.PROVINCE_CODE = servertShopInfo.ProvinceCode.ToString();
                }

                consumeRecord.MACHINECODE = machineCode;
                consumeRecord.TICKET_CODE = ticketCode;
                consumeRecord.CONSUME_AMOUNT = consumeAmount;
                consumeRecord.CONSUME_SCORE = consumeScore;
                // CURRENT_SCORE is taken from rewardPoint, while consumeScore goes to
                // CONSUME_SCORE.
                consumeRecord.CURRENT_SCORE = rewardPoint;
                consumeRecord.COUPON_AMOUNT = couponAmount;
                consumeRecord.PAY_AMOUNT = payAmount;
                consumeRecord.COUPON_ID = couponId;
                consumeRecord.COUPON_SEND_ID = couponSendId;
                consumeRecord.PLATFORM_CODE = platform_code;
                consumeRecord.CONSUMPTIONRECORD_STATE = consumeState;
                consumeRecord.CONSUMPTIONRECORD_DESC = consumptionRecordDesc;
                consumeRecord.Insert();

                // The inserted entity is returned so the caller can read the values it was given,
                // such as PLATFORM_CODE.
                return consumeRecord;
            }
            catch (Exception ex)
            {
                // As in BalanceChanges, the rollback and rethrow end the caller's transaction on
                // any failure, including a failed shop lookup.
                transaction.Rollback();
                ErrorLogHelper.Write(ex, "方法【BalanceChanges】错误:", "");
                throw ex;
            }
        }

    }
}
