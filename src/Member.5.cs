/*
 * Reads and updates member wallet records and their recharge and points history, all through a
 * caller-supplied Transaction. Three lookups (by external member id, mobile number and card
 * number) run a joined SQL query and map the first active row into a MembershipInfo, or return
 * null when nothing matches. MemberRecharge either finds an active wallet or creates one with
 * AddMemberWallet, then writes a recharge record through AddRechargeRecord. RecordMembershipPoint
 * writes a point-change log row and then adjusts the stored point total. Several methods roll back
 * the shared transaction themselves on failure, which also undoes any earlier work the caller did
 * in that transaction.
 */
using MemberShip = SuperMap.RealEstate.MemberShip;
using HZQR.Common;
using System;
using System.Linq;
using System.Data;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Utility;
using SuperMap.RealEstate;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.Enums;

namespace AlsaRen.Common
{
    /// <summary>
    /// 会员相关类库
    /// </summary>
    public partial class Member
    {
        /// <summary>
        /// 根据会员Id查询会员信息
        /// </summary>
        /// <returns></returns>
        public static MembershipInfo GetMemberWalletById(Transaction transaction, int memberShipId)
        {
            MembershipInfo maninfo = null;
            // The id is matched against EXTERNALMEMBER_ID, not MEMBERSHIP_ID, and only rows with
            // MEMBERSHIP_STATE = 1 whose company exists in T_COMPANY qualify. The int argument is
            // formatted straight into the SQL text.
            string conditions = string.Format(@"
                    SELECT 
                        A.MEMBERSHIP_ID,A.MEMBERSHIP_LEVEL,A.MEMBERSHIP_BIRTHDAY,A.MEMBERSHIP_POINT,
                        B.COMPANY_ID,B.COMPANY_NAME,B.COMPANY_SHORTNAME,A.MEMBERSHIP_TYPE,A.MEMBERSHIP_NAME,A.MEMBERSHIP_CARD,
                        A.MEMBERSHIP_SEX,A.MEMBERSHIP_MOBILEPHONE,A.OPERATE_DATE,A.ACCOUNT_BALANCE,
                        A.MEMBERSHIP_ADDRESS,A.MEMBERSHIP_STATE,A.EXTERNALMEMBER_ID,A.OWNERUNIT_ID
                    FROM 
                        MEMBERSHIP_STORAGE.T_MEMBERSHIP A,
                        MEMBERSHIP_STORAGE.T_COMPANY B
                    WHERE 
                        A.MEMBERSHIP_COMPANY = B.COMPANY_ID AND 
                        A.MEMBERSHIP_STATE = 1 AND
                        A.EXTERNALMEMBER_ID = {0}
                    ORDER BY A.OPERATE_DATE,A.MEMBERSHIP_NAME", memberShipId);
            MemberShip.Storage.Business.MEMBERSHIP member = new MemberShip.Storage.Business.MEMBERSHIP(transaction);
            // The SQL goes through the MEMBERSHIP business object bound to the caller's
            // transaction, so it runs inside that transaction.
            DataTable dtResult = member.ExecuteDataTable(conditions, null);
            // An empty table leaves maninfo null, so callers must handle a null result for an
            // unknown or inactive member.
            if (dtResult.Rows.Count > 0)
            {
                // Only the first row is used. Because of the ORDER BY, if two active wallets share
                // the same external id, the one with the earlier OPERATE_DATE wins, and ties go to
                // the alphabetically first name.
                DataRow dr = dtResult.Rows[0];
                maninfo = new MembershipInfo();
                maninfo.Membership_VIPID = dr["MEMBERSHIP_ID"].TryParseToInt(0);
                maninfo.Company_Id = dr["COMPANY_ID"].TryParseToInt(0);
                maninfo.Company_Name = dr["COMPANY_NAME"].ToString();
                maninfo.Company_ShortName = dr["COMPANY_SHORTNAME"].ToString();
                // The type comes from the fixed member-type enum value, not from the
                // MEMBERSHIP_TYPE column in the row.
                maninfo.Membership_Type = (int)MemberEnum.MemberType.MemberShip;//会员类型
                maninfo.Membership_Level = dr["MEMBERSHIP_LEVEL"].TryParseToInt(0);
                maninfo.Membership_Card = dr["MEMBERSHIP_CARD"].ToString();
                maninfo.Membership_Name = dr["MEMBERSHIP_NAME"].ToString();
                maninfo.Membership_Sex = dr["MEMBERSHIP_SEX"].TryParseToInt(0);
                maninfo.Membership_Birthday = dr["MEMBERSHIP_BIRTHDAY"].ToString();
                maninfo.Membership_Mobilephone = dr["MEMBERSHIP_MOBILEPHONE"].ToString();
                // Points and balance are parsed as doubles with 0 as the default.
                maninfo.Membership_Point = dr["MEMBERSHIP_POINT"].TryParseToDouble(0);
                maninfo.Account_Balance = dr["ACCOUNT_BALANCE"].TryParseToDouble(0);//会员余额
                maninfo.Membership_Address = dr["MEMBERSHIP_ADDRESS"].ToString();
                maninfo.Operate_Date = dr["OPERATE_DATE"].TryParseToDateTime();
                maninfo.Membership_state = dr["MEMBERSHIP_STATE"].TryParseToInt(0);
                maninfo.ExternalMember_Id = dr["EXTERNALMEMBER_ID"].TryParseToInt(0);
                maninfo.OwnerUnit_Id = dr["OWNERUNIT_ID"].TryParseToInt(0);
            }
            return maninfo;
        }

        /// <summary>
        /// 根据手机号获取会员信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="mobile"></param>
        /// <returns></returns>
        public static MembershipInfo GetMemberWalletByMobile(Transaction transaction, string mobile)
        {
            MembershipInfo maninfo = null;
            // Single quotes in the mobile number are doubled so the value stays inside the quoted
            // SQL literal. A null mobile becomes an empty string and matches only rows whose phone
            // is an empty string.
            string conditions = string.Format(@"SELECT 
                        A.MEMBERSHIP_ID,A.MEMBERSHIP_LEVEL,A.MEMBERSHIP_BIRTHDAY,A.MEMBERSHIP_POINT,
                        B.COMPANY_ID,B.COMPANY_NAME,B.COMPANY_SHORTNAME,A.MEMBERSHIP_TYPE,
                        A.MEMBERSHIP_NAME,A.MEMBERSHIP_CARD,A.MEMBERSHIP_SEX,A.MEMBERSHIP_MOBILEPHONE,
                        A.OPERATE_DATE,A.ACCOUNT_BALANCE,A.MEMBERSHIP_ADDRESS,A.MEMBERSHIP_STATE,A.EXTERNALMEMBER_ID,A.OWNERUNIT_ID
                    FROM 
                        MEMBERSHIP_STORAGE.T_MEMBERSHIP A,
                        MEMBERSHIP_STORAGE.T_COMPANY B
                    WHERE 
                        A.MEMBERSHIP_COMPANY = B.COMPANY_ID AND 
                        A.MEMBERSHIP_STATE = 1 AND
                        A.MEMBERSHIP_MOBILEPHONE = '{0}'
                    ORDER BY A.OPERATE_DATE,A.MEMBERSHIP_NAME", (mobile ?? "").Replace("'", "''"));
            MemberShip.Storage.Business.MEMBERSHIP member = new MemberShip.Storage.Business.MEMBERSHIP(transaction);
            DataTable dtResult = member.ExecuteDataTable(conditions, null);
            if (dtResult.Rows.Count > 0)
            {
                // If one mobile number belongs to several active wallets, the wallet with the
                // earliest OPERATE_DATE is returned.
                DataRow dr = dtResult.Rows[0];
                maninfo = new MembershipInfo();
                maninfo.Membership_VIPID = dr["MEMBERSHIP_ID"].TryParseToInt(0);
                maninfo.Company_Id = dr["COMPANY_ID"].TryParseToInt(0);
                maninfo.Company_Name = dr["COMPANY_NAME"].ToString();
                maninfo.Company_ShortName = dr["COMPANY_SHORTNAME"].ToString();
                maninfo.Membership_Type = (int)MemberEnum.MemberType.MemberShip;//会员类型
                maninfo.Membership_Level = dr["MEMBERSHIP_LEVEL"].TryParseToInt(0);
                maninfo.Membership_Card = dr["MEMBERSHIP_CARD"].ToString();
                maninfo.Membership_Name = dr["MEMBERSHIP_NAME"].ToString();
                maninfo.Membership_Sex = dr["MEMBERSHIP_SEX"].TryParseToInt(0);
                maninfo.Membership_Birthday = dr["MEMBERSHIP_BIRTHDAY"].ToString();
                maninfo.Membership_Mobilephone = dr["MEMBERSHIP_MOBILEPHONE"].ToString();
                maninfo.Membership_Point = dr["MEMBERSHIP_POINT"].TryParseToDouble(0);
                maninfo.Account_Balance = dr["ACCOUNT_BALANCE"].TryParseToDouble(0);//会员余额
                maninfo.Membership_Address = dr["MEMBERSHIP_ADDRESS"].ToString();
                maninfo.Operate_Date = dr["OPERATE_DATE"].TryParseToDateTime();
                maninfo.Membership_state = dr["MEMBERSHIP_STATE"].TryParseToInt(0);
                maninfo.ExternalMember_Id = dr["EXTERNALMEMBER_ID"].TryParseToInt(0);
                maninfo.OwnerUnit_Id = dr["OWNERUNIT_ID"].TryParseToInt(0);
            }
            return maninfo;
        }

        /// <summary>
        /// 根据会员卡号查询会员信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="membershipCard"></param>
        /// <returns></returns>
        public static MembershipInfo GetMemberWalletByCard (Transaction transaction, string membershipCard)
        {
            MembershipInfo maninfo = null;
            // The inner join with T_ICCARDINFO means a card with no IC card row is not found. If a
            // member has several IC card rows, several rows come back and only the first is
            // mapped.
            string conditions = string.Format(@"SELECT 
                        A.MEMBERSHIP_ID,A.MEMBERSHIP_LEVEL,A.MEMBERSHIP_BIRTHDAY,A.MEMBERSHIP_POINT,
                        B.COMPANY_ID,B.COMPANY_NAME,B.COMPANY_SHORTNAME,A.MEMBERSHIP_TYPE,A.MEMBERSHIP_NAME,A.MEMBERSHIP_CARD,
                        A.MEMBERSHIP_SEX,A.MEMBERSHIP_MOBILEPHONE,A.OPERATE_DATE,A.ACCOUNT_BALANCE,
                        A.MEMBERSHIP_ADDRESS,A.MEMBERSHIP_STATE,A.EXTERNALMEMBER_ID,C.ICCART_STATUE,A.OWNERUNIT_ID 
                    FROM 
                        MEMBERSHIP_STORAGE.T_MEMBERSHIP A,
                        MEMBERSHIP_STORAGE.T_COMPANY B,
                        MEMBERSHIP_STORAGE.T_ICCARDINFO C 
                    WHERE 
                        A.MEMBERSHIP_COMPANY = B.COMPANY_ID AND 
                        A.MEMBERSHIP_ID = C.MEMBERSHIP_ID AND 
                        A.MEMBERSHIP_STATE = 1 AND 
                        A.MEMBERSHIP_CARD = '{0}'
                    ORDER BY A.OPERATE_DATE,A.MEMBERSHIP_NAME", (membershipCard ?? "").Replace("'", "''"));
            MemberShip.Storage.Business.MEMBERSHIP member = new MemberShip.Storage.Business.MEMBERSHIP(transaction);
            DataTable dtResult = member.ExecuteDataTable(conditions, null);
            if (dtResult.Rows.Count > 0)
            {
                // Only the first row is used, so with several IC card rows ICCard_Statue comes
                // from whichever sorts first under the ORDER BY.
                DataRow dr = dtResult.Rows[0];
                maninfo = new MembershipInfo();
                maninfo.Membership_VIPID = dr["MEMBERSHIP_ID"].TryParseToInt(0);
                maninfo.Company_Id = dr["COMPANY_ID"].TryParseToInt(0);
                maninfo.Company_Name = dr["COMPANY_NAME"].ToString();
                maninfo.Company_ShortName = dr["COMPANY_SHORTNAME"].ToString();
                maninfo.Membership_Type = (int)MemberEnum.MemberType.MemberShip;//会员类型
                maninfo.Membership_Level = dr["MEMBERSHIP_LEVEL"].TryParseToInt(0);
                maninfo.Membership_Card = dr["MEMBERSHIP_CARD"].ToString();
                maninfo.Membership_Name = dr["MEMBERSHIP_NAME"].ToString();
                maninfo.Membership_Sex = dr["MEMBERSHIP_SEX"].TryParseToInt(0);
                maninfo.Membership_Birthday = dr["MEMBERSHIP_BIRTHDAY"].ToString();
                maninfo.Membership_Mobilephone = dr["MEMBERSHIP_MOBILEPHONE"].ToString();
                maninfo.Membership_Point = dr["MEMBERSHIP_POINT"].TryParseToDouble(0);
                maninfo.Account_Balance = dr["ACCOUNT_BALANCE"].TryParseToDouble(0);//会员余额
                maninfo.Membership_Address = dr["MEMBERSHIP_ADDRESS"].ToString();
                maninfo.Operate_Date = dr["OPERATE_DATE"].TryParseToDateTime();
                maninfo.Membership_state = dr["MEMBERSHIP_STATE"].TryParseToInt(0);
                maninfo.ExternalMember_Id = dr["EXTERNALMEMBER_ID"].TryParseToInt(0);
                // This lookup is the only one of the three that fills ICCard_Statue, because only
                // this query selects it.
                maninfo.ICCard_Statue = dr["ICCART_STATUE"].TryParseToInt(0);
                maninfo.OwnerUnit_Id = dr["OWNERUNIT_ID"].TryParseToInt(0);
            }
            return maninfo;
        }

        /// <summary>
        /// 更新会员钱包ID
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="walletId"></param>
        /// <param name="membershipId"></param>
        public static void UpdateMemberWalletExId(Transaction transaction, int walletId, int membershipId)
        {
            // This looks up the wallet by its own MEMBERSHIP_ID (walletId) and then overwrites its
            // external link with membershipId.
            MemberShip.Storage.Business.MEMBERSHIP member = new MemberShip.Storage.Business.MEMBERSHIP(transaction);
            member.MEMBERSHIP_ID = walletId;
            // When no wallet has that id, nothing is written and the caller gets no sign that
            // nothing happened.
            if (member.Select())
            {
                member.EXTERNALMEMBER_ID = membershipId;
                member.Update();
            }
        }

        /// <summary>
        /// 添加会员钱包
        /// </summary>
        /// <returns></returns>
        public static MemberShip.Storage.Business.MEMBERSHIP AddMemberWallet(Transaction transaction, int membershipId, string membershipMobile, string membershipName, double rechargeAmount, int? companyId = null, int? ownerUnitId = null)
        {
            // A new wallet is inserted with the recharge amount as its opening balance. The amount
            // is written as given and is not rounded.
            MemberShip.Storage.Business.MEMBERSHIP member = new MemberShip.Storage.Business.MEMBERSHIP(transaction);
            member.MEMBERSHIP_NAME = membershipName;
            member.MEMBERSHIP_MOBILEPHONE = membershipMobile;
            // MemberRecharge depends on this opening balance, because its new-wallet path never
            // adds the recharge to the balance a second time.
            member.ACCOUNT_BALANCE = rechargeAmount;
            //会员发卡单位
            member.MEMBERSHIP_COMPANY = companyId;
            member.OPERATE_DATE = DateTime.Now;
            // The caller's member id is stored as EXTERNALMEMBER_ID. This is the column
            // MemberRecharge and GetMemberWalletById search on.
            member.EXTERNALMEMBER_ID = membershipId;
            member.OWNERUNIT_ID = ownerUnitId;
            member.Insert();
            // The inserted object is returned so MemberRecharge can read its MEMBERSHIP_ID, card
            // and name for the recharge record.
            return member;
        }

        /// <summary>
        /// 会员充值
        /// 1.新会员充值添加会员钱包
        /// 2.添加充值记录流水
        /// 3.更新会员钱包余额
        /// </summary>
        /// <returns></returns>
        public static Result MemberRecharge(Transaction transaction, int membershipId, double rechargeAmount, string membershipCard = "", string membershipMobile = "", string membershipName = "", string recordDesc = "", int? companyId = null, int? ownerUnitId = null, string ticketCode = "")
        {
            Result result = new Result();
            // Zero and negative amounts are rejected with a parameter-error code before anything
            // touches the database.
            if (rechargeAmount <= 0)
            {
                result.Result_Code = (int)Enums.ExchangeDataEnum.MemberClearingResultCode.参数错误;
                result.Result_Desc = "充值金额不正确";
                return result;
            }
            try
            {
                //查询会员钱包
                MemberShip.Storage.Business.MEMBERSHIP member = new MemberShip.Storage.Business.MEMBERSHIP(transaction);
                // The wallet is found by external member id and active state, the same pair of
                // filters the lookup queries use.
                member.AddSearchParameter("EXTERNALMEMBER_ID", membershipId);
                member.AddSearchParameter("MEMBERSHIP_STATE", 1);

                // If the search finds a wallet, the member object holds its current values, and
                // the later Update writes the new balance back to that row.
                if (member.Search())
                {//会员钱包存在充值(1.充值流水 2.更新会员钱包余额)
                    // The recharge record is written before the balance changes. A duplicate
                    // ticket code therefore stops the recharge while the balance is still
                    // untouched.
                    result = AddRechargeRecord(transaction, member.MEMBERSHIP_ID.TryParseToInt(0), rechargeAmount, member.MEMBERSHIP_CARD, member.MEMBERSHIP_NAME, recordDesc: recordDesc, ticketCode: ticketCode);
                    if (result.Result_Code != (int)MemberEnum.MemberRechargeResultCode.充值成功)
                    {
                        // Rollback covers the whole caller transaction, not only this recharge.
                        transaction.Rollback();
                        result.Result_Code = result.Result_Code;
                        result.Result_Desc = "充值失败！" + result.Result_Desc;
                        return result;
                    }

                    // The rounded amount is added to the stored balance. For example, a balance of
                    // 10.5 plus a recharge of 20 gives 30.5. The recharge record itself keeps the
                    // amount as passed in.
                    member.ACCOUNT_BALANCE = member.ACCOUNT_BALANCE.TryParseToDouble(0) + rechargeAmount.Round(2);
                    member.Update();
                }
                else
                {//会员钱包不存在第一次充值（1.添加会员钱包 2.添加充值流水 3.会员钱包更新余额）
                    // On a first recharge, the wallet is created with the amount already as its
                    // balance, and then the record is added. If the record fails, the rollback
                    // also removes the just-inserted wallet.
                    member = AddMemberWallet(transaction, membershipId, membershipMobile, membershipName, rechargeAmount, companyId, ownerUnitId);
                    result = AddRechargeRecord(transaction, member.MEMBERSHIP_ID.TryParseToInt(0), rechargeAmount, member.MEMBERSHIP_CARD, member.MEMBERSHIP_NAME, recordDesc: recordDesc, ticketCode: ticketCode);
                    if (result.Result_Code != (int)MemberEnum.MemberRechargeResultCode.充值成功)
                    {
                        transaction.Rollback();
                        result.Result_Code = result.Result_Code;
                        result.Result_Desc = "充值失败！" + result.Result_Desc;
                        return result;
                    }
                }
                // The balance returned is the value held in the member object: the updated sum for
                // an existing wallet, or the opening amount for a new one.
                result.Account_Balance = member.ACCOUNT_BALANCE.TryParseToDouble(0);
                result.Result_Code = (int)MemberEnum.MemberRechargeResultCode.充值成功;
                result.Result_Desc = "充值成功！";
            }
            catch (Exception err)
            {
                // Any exception rolls back the shared transaction, is logged and becomes a generic
                // failure result. Callers see no exception.
                transaction.Rollback();
                ErrorLogHelper.Write(err, "方法【MemberRecharge】", "");
                result.Result_Code = (int)MemberEnum.MemberRechargeResultCode.充值失败;
                result.Result_Desc = "充值失败！";
            }

            return result;
        }

        /// <summary>
        /// 充值记录添加
        /// </summary>
        public static Result AddRechargeRecord(Transaction transaction, int membershipId, double rechargeAmount, string membershipCard = "", string membershipName="", string recordDesc = "", string ticketCode = "")
        {
            // The result is returned to MemberRecharge, which checks it for the success code
            // before touching the balance.
            Result result = new Result();
            //根据票据号判断流水是否重复
            MemberShip.Storage.Business.RECHARGERECORD recoder = new MemberShip.Storage.Business.RECHARGERECORD(transaction);
            // Duplicates are detected only by ticket code. An empty or null ticket code skips the
            // check, so such recharges can be recorded any number of times.
            if (!string.IsNullOrEmpty(ticketCode))
            {
                recoder.AddSearchParameter("TICKET_CODE", ticketCode);
                // If any existing record has the same ticket code, the method returns a failure
                // without inserting a new record.
                if (recoder.Search())
                {
                    result.Result_Code = (int)MemberEnum.MemberRechargeResultCode.充值失败;
                    result.Result_Desc = "不能重复充值！";
                    return result;
                }
            }
            // The same RECHARGERECORD object is reused for the insert. ResetProperty runs whether
            // or not a search ran.
            recoder.ResetProperty();
            recoder.MEMBERSHIP_ID = membershipId;
            recoder.RECODE_AMOUNT = rechargeAmount;
            recoder.RECODE_DATE = DateTime.Now;
            // Every record written here is typed as a cash recharge, whatever the source of the
            // money.
            recoder.RECODE_TYPE = (short)MemberEnum.MemberRechargeType.现金充值;
            recoder.MEMBERSHIP_CARD = membershipCard;
            recoder.MEMBERSHIP_NAME = membershipName;
            recoder.OPERATE_DATE = DateTime.Now;
            recoder.RECODE_DESC = recordDesc;
            recoder.TICKET_CODE = ticketCode;
            recoder.Insert();
            // The success code is the exact value MemberRecharge compares against, so changing it
            // here would make every recharge look like a failure.
            result.Result_Code = (int)MemberEnum.MemberRechargeResultCode.充值成功;
            result.Result_Desc = "充值记录添加成功！";
            return result;
        }
        /// <summary>
        /// 积分表变化记录与修改操作
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="membershipId">会员id</param>
        /// <param name="memberPointType">积分业务类型</param>
        /// <param name="points">变化多少积分</param>
        /// <param name="_MEMBERSHIP"></param>
        /// <param name="businessTableID">业务id</param>
        /// <param name="businessDesc">积分变化说明</param>
        public static Result RecordMembershipPoint(Transaction transaction, int? membershipId, MemberEnum.MemberPointType memberPointType, double points, ref MEMBERSHIP _MEMBERSHIP, int? businessTableID = null, string businessDesc = "")
        {

            Result result = new Result();
            // The ref argument is always replaced by a new object bound to the transaction, even
            // when the method returns early. Callers should not expect their own instance back.
            _MEMBERSHIP = new MEMBERSHIP(transaction);

            // A zero change returns a freshly constructed Result without touching the database, so
            // its code is whatever Result defaults to.
            if (points==0)
            {//未触发任何积分操作直接返回
                return result;  
            }
            try
            {
                // The wallet is found by its own MEMBERSHIP_ID. If no row matches, the default
                // Result is returned and no log row is written.
                _MEMBERSHIP.MEMBERSHIP_ID = membershipId;
                if (_MEMBERSHIP.Select())
                {
                    if (points<0)
                    {//扣除积分
                        // A deduction may not take the total below zero. For example, with 30
                        // points, a change of -50 gives -20, so the method returns code 104 and
                        // writes nothing. A change of -30 is allowed and leaves 0.
                        if ((_MEMBERSHIP.MEMBERSHIP_POINT.TryParseToDouble(0) + points) < 0)
                        {//积分不足
                            LogUtil.WriteLog("积分不足" + points.ToString() + "会员积分=" + _MEMBERSHIP.MEMBERSHIP_POINT.TryParseToDouble(0).ToString());
                            result.Result_Code = 104;
                            result.Result_Desc = "积分不足";
                            return result;
                        }
                    }
                    // The change log row records the signed change (for example -30), the business
                    // type, the optional business id and the description.
                    POINTCHANGELOG nowPointLog = new POINTCHANGELOG(transaction);
                    nowPointLog.MEMBERSHIP_ID = membershipId;
                    nowPointLog.BUSINESS_TYPE = (int)memberPointType;
                    nowPointLog.CURRENT_POINT = points;
                    nowPointLog.CREATE_DATE = DateTime.Now;
                    nowPointLog.BUSINESS_ID = businessTableID;
                    nowPointLog.BUSINESS_DESC = businessDesc;
                    // The log row is inserted before the wallet total is updated. Both writes
                    // happen in the same transaction, so a failure in either rolls both back in
                    // the catch.
                    nowPointLog.Insert();//先积分表变化记录再修改表
                    // The new total is the stored points, read as a double with 0 as the default,
                    // plus the signed change.
                    _MEMBERSHIP.MEMBERSHIP_POINT = _MEMBERSHIP.MEMBERSHIP_POINT.TryParseToDouble(0) + points;
                    _MEMBERSHIP.Update();
                    LogUtil.WriteLog("修改后point="+ _MEMBERSHIP.MEMBERSHIP_POINT.TryParseToDouble(0).ToString());

                    // Success uses the clearing enum's code, while the failure paths use the
                    // literal codes 104 and 999.
                    result.Result_Code = (int)Enums.ExchangeDataEnum.MemberClearingResultCode.成功;
                    result.Result_Desc = "操作成功";
                }
            }
            catch (Exception err)
            {
                result.Result_Code = 999;
                result.Result_Desc = "操作失败";
                ErrorLogHelper.Write(err, "方法【RecordMembershipPoint】错误:", "");
                // Rollback here also undoes any earlier work the caller did in the same
                // transaction, and the method returns code 999 instead of throwing.
                transaction.Rollback();
            }
            return result;
        }

    }
}
