/*
 * Reverses a member's consumption for a refund, writes point-ledger rows, and lists consumption
 * records as a table with renamed columns. ConsumptionCancel finds the active record by ticket
 * code and marks it refunded. It then inserts a negated mirror record and, depending on which
 * amounts the original carried, returns balance, coupon use and points before voiding the sale
 * bill. Point changes during a cancel go through the AddPointRecord overload that copies shop and
 * location fields from the mirror record. ConsumptionRecord builds an escaped WHERE clause, sums
 * amounts per ticket and labels each state. Every database step runs on the caller's Transaction.
 */
using HZQR.Common;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Data;
using System.Globalization;

namespace AlsaRen.Common
{
    public partial class Member
    {
        /// <summary>
        /// 退款 消费记录冲销
        /// </summary>
        public static Result ConsumptionCancel(Transaction transaction, string ticketCode, string serverpartCode = "", string serverpartShopCode = "", string machineCode = "", string consumptionRecordDesc = "")
        {
            Result result = new Result();
            // Only a record in state 1010 matches, so a ticket that was already cancelled (state
            // 9999) is not found and a second cancel returns 305.
            CONSUMPTIONRECORD consumptionRecord = new CONSUMPTIONRECORD(transaction);
            consumptionRecord.AddSearchParameter("TICKET_CODE", ticketCode);
            consumptionRecord.AddSearchParameter("CONSUMPTIONRECORD_STATE", 1010);
            if (!consumptionRecord.Search())
            {
                result.Result_Code = 305;
                result.Result_Desc = "退款失败，订单不存在或已退款";
                return result;
            }
            // Amounts are negated for the mirror record, and a null value counts as 0:
            // CONSUME_AMOUNT 50 and PAY_AMOUNT 20 become -50 and -20.
            var consumeAmount = -consumptionRecord.CONSUME_AMOUNT.TryParseToDouble(0);
            var PAY_AMOUNT = -consumptionRecord.PAY_AMOUNT.TryParseToDouble(0);
            // Stays 0 unless a matching recharge record is found; it is returned as RecodeAmount.
            double recordAmount = 0;
            // 9999 marks the original as refunded and is also the state of the mirror record,
            // which ConsumptionRecord reports as 'Refund'.
            int tickeCodeType = 9999;
            consumptionRecord.CONSUMPTIONRECORD_STATE = tickeCodeType;
            consumptionRecord.Update();
            // 退货
            DateTime dt = DateTime.Now;
            // The mirror record takes the ticket code with an "R" prefix, so "T100" becomes
            // "RT100", and it is dated now. Its shop and machine fields feed the result and the
            // point ledger rows below.
            CONSUMPTIONRECORD _CONSUMPTIONRECORD = AddConsumptionRecord(transaction, consumptionRecord.MEMBERSHIP_ID.TryParseToInt(0),
                consumptionRecord.MEMBERSHIP_CARD, consumptionRecord.CONSUMPTIONRECORD_TYPE.TryParseToInt(0), dt, serverpartCode, serverpartShopCode, machineCode, "R" + ticketCode, tickeCodeType, consumeAmount,
                -consumptionRecord.CONSUME_SCORE.TryParseToDouble(0), -consumptionRecord.CURRENT_SCORE.TryParseToDouble(0), 
                -consumptionRecord.COUPON_AMOUNT.TryParseToDouble(0), PAY_AMOUNT, null, null, consumptionRecordDesc);
            //剩余充值的还回去
            if (consumptionRecord.PAY_AMOUNT != null && consumptionRecord.PAY_AMOUNT != 0)
            {
                // Looked up by the original ticket code, not the "R" code.
                SuperMap.RealEstate.MemberShip.Storage.Business.RECHARGERECORD rechargerecard = new SuperMap.RealEstate.MemberShip.Storage.Business.RECHARGERECORD(transaction);
                rechargerecard.AddSearchParameter("TICKET_CODE", ticketCode);
                if (rechargerecard.Search())
                {
                    // The recharge amount is negated, so 20 becomes -20, and passed to
                    // BalanceChanges with change type 3050 for the card on the recharge record.
                    recordAmount = -rechargerecard.RECODE_AMOUNT.TryParseToDouble(0);
                    BalanceChanges(transaction, consumptionRecord.MEMBERSHIP_ID.TryParseToInt(0), recordAmount, serverpartCode, serverpartShopCode, machineCode, "R" + ticketCode, DateTime.Now, 3050, rechargerecard.MEMBERSHIP_CARD);
                }
            }
            //退回红包量
            if (consumptionRecord.COUPON_SEND_ID != null && consumptionRecord.COUPON_SEND_ID != 0)
            {
                // The coupon amount is negated while the original pay amount is passed unchanged;
                // the outcome goes into a new Result that is not read afterwards.
                Coupon.CouponWriteOffRecord(transaction, consumptionRecord.COUPON_SEND_ID, -consumptionRecord.COUPON_AMOUNT, consumptionRecord.PAY_AMOUNT, new Result(), null, serverpartCode, serverpartShopCode);
            }
            // 返还赠送积分
            if (consumptionRecord.CONSUME_SCORE != null && consumptionRecord.CONSUME_SCORE > 0)
            {
                // Filled by RecordMembershipPoint through ref, so the member id, point total and
                // owner unit read on the next line come from that call.
                MEMBERSHIP membership=null;
                RecordMembershipPoint(transaction, consumptionRecord.MEMBERSHIP_ID.TryParseToInt(0), MemberEnum.MemberPointType.消费赠送, consumptionRecord.CONSUME_SCORE.TryParseToDouble(0), ref membership, consumptionRecord.CONSUMPTIONRECORD_ID, MemberEnum.MemberPointType.消费赠送.ToString());
                // Point source 1000 and an empty app id are passed, so the owner unit comes from
                // the membership and no WeChat lookup is made.
                AddPointRecord(transaction, membership.MEMBERSHIP_ID.TryParseToInt(0), membership.MEMBERSHIP_POINT.TryParseToDouble(0), _CONSUMPTIONRECORD, 1000, "", membership.OWNERUNIT_ID);
            }
            // 积分退还 消费积分
            if (consumptionRecord.CURRENT_SCORE != null && consumptionRecord.CURRENT_SCORE > 0)
            {
                MEMBERSHIP membership = null;
                // The spent points CURRENT_SCORE are passed as a negative change, e.g. 30 becomes
                // -30, returning them to the member.
                RecordMembershipPoint(transaction, consumptionRecord.MEMBERSHIP_ID.TryParseToInt(0), MemberEnum.MemberPointType.消费赠送, -consumptionRecord.CURRENT_SCORE.TryParseToDouble(0), ref membership, consumptionRecord.CONSUMPTIONRECORD_ID);
                AddPointRecord(transaction, membership.MEMBERSHIP_ID.TryParseToInt(0), membership.MEMBERSHIP_POINT.TryParseToDouble(0), _CONSUMPTIONRECORD, 1000, "", membership.OWNERUNIT_ID);
            }
            //作废小票
            SALEBILL billRecord = new SALEBILL(transaction);
            // The sale bill shares the original ticket code; if none exists the step is skipped
            // and the cancel still succeeds.
            billRecord.AddSearchParameter("SALEBILL_CODE", ticketCode);
            if (billRecord.Search())
            {
                billRecord.SALEBILL_STATE = 9999;
                billRecord.Update();
            }
            // OrigTicketCode holds the original code, while the mirror record carries the "R"
            // code.
            result.Result_Code = 100;
            result.Result_Desc = "撤销成功";
            result.ServerpartName = _CONSUMPTIONRECORD.SERVERPART_NAME;
            result.ServerpartShopName = _CONSUMPTIONRECORD.SHOPNAME;
            result.MachineCode = _CONSUMPTIONRECORD.MACHINECODE;
            result.PlatformCode = _CONSUMPTIONRECORD.PLATFORM_CODE;
            result.OrigTicketCode = consumptionRecord.TICKET_CODE;
            result.RecodeAmount = recordAmount;
            return result;
        }

        /// <summary>
        /// Writes one ledger row for a consumption record. If an app id is given, sign info is
        /// fetched and its owner unit is used only when none was passed. A null owner unit id
        /// becomes 0 for the lookup. This overload inserts without checking whether the owner unit
        /// supports points.
        /// </summary>
        public static void AddPointRecord(Transaction transaction, int membershipId, double memberPoint, CONSUMPTIONRECORD _CONSUMPTIONRECORD, int? pointSource = 1000, string wechatAppAppId = "", int? ownerUnitId = null)
        {
            Model.WeChatAppSign weChatAppSign = null;
            if (!string.IsNullOrEmpty(wechatAppAppId))
            {
                weChatAppSign = Base.GetWechatAppSignInfo(transaction, wechatAppAppId);
                ownerUnitId = ownerUnitId == null ? weChatAppSign.ownerUnitId : ownerUnitId;
            }

            Model.OwnerUnit ownerUnitModel = Base.GetOwnerUnitInfo(transaction, ownerUnitId.TryParseToInt(0));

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
            pointRecord.POINT_TYPE = 1;    //1、获取：2、兑换
            pointRecord.POINT_SOURCE = pointSource;    //积分来源
            // The change is the record's spent plus granted score. For a mirror record both are
            // negative: -30 + -10 gives -40.
            pointRecord.CURRENT_POINT = _CONSUMPTIONRECORD.CURRENT_SCORE + _CONSUMPTIONRECORD.CONSUME_SCORE;
            pointRecord.MEMBERSHIP_POINT = memberPoint;    //会员积分
            pointRecord.CREATE_DATE = DateTime.Now;
            pointRecord.OPERATE_DATE = DateTime.Now;
            pointRecord.POINTRECORD_DESC = _CONSUMPTIONRECORD.CONSUMPTIONRECORD_DESC;
            if (weChatAppSign != null)
            {
                pointRecord.WECHATAPPSIGN_ID = weChatAppSign.weChatAppSignId;
                pointRecord.WECHATAPPSIGN_NAME = weChatAppSign.weChatAppSignName;
                pointRecord.WECHATAPP_APPID = weChatAppSign.weChatAppSignAppId;
            }
            pointRecord.OWNERUNIT_ID = ownerUnitModel.ownerUnitId;
            pointRecord.OWNERUNIT_NAME = ownerUnitModel.ownerName;
            pointRecord.Insert();
        }

        /// <summary>
        /// Writes a ledger row for an explicit point change that is not tied to a consumption
        /// record. The source text is stored in SERVERPART_NAME.
        /// </summary>
        public static void AddPointRecord(Transaction transaction, int membershipId, double memberPoint, double changePoint, int pointSource, string pointSourceText, string pointrecordDesc, string wechatAppAppId = "", int? ownerUnitId = null)
        {
            Model.WeChatAppSign weChatAppSign = null;
            if (!string.IsNullOrEmpty(wechatAppAppId))
            {
                weChatAppSign = Base.GetWechatAppSignInfo(transaction, wechatAppAppId);
                ownerUnitId = ownerUnitId == null ? weChatAppSign.ownerUnitId : ownerUnitId;
            }

            Model.OwnerUnit ownerUnitModel = Base.GetOwnerUnitInfo(transaction, ownerUnitId.TryParseToInt(0));
            // Nothing is inserted unless the owner unit's isSupportPoint is exactly 1.
            if (ownerUnitModel.isSupportPoint != 1)
            {
                return;
            }
            POINTRECORD pointRecord = new POINTRECORD(transaction);
            pointRecord.MEMBERSHIP_ID = membershipId;
            pointRecord.POINT_TYPE = 1;    //1、获取：2、兑换
            pointRecord.SERVERPART_NAME = pointSourceText;
            pointRecord.POINT_SOURCE = pointSource;    //积分来源
            pointRecord.CURRENT_POINT = changePoint;
            pointRecord.MEMBERSHIP_POINT = memberPoint;    //会员积分
            pointRecord.CREATE_DATE = DateTime.Now;
            pointRecord.OPERATE_DATE = DateTime.Now;
            pointRecord.POINTRECORD_DESC = pointrecordDesc;
            if (weChatAppSign != null)
            {
                pointRecord.WECHATAPPSIGN_ID = weChatAppSign.weChatAppSignId;
                pointRecord.WECHATAPPSIGN_NAME = weChatAppSign.weChatAppSignName;
                pointRecord.WECHATAPP_APPID = weChatAppSign.weChatAppSignAppId;
            }
            pointRecord.OWNERUNIT_ID = ownerUnitModel.ownerUnitId;
            pointRecord.OWNERUNIT_NAME = ownerUnitModel.ownerName;
            pointRecord.Insert();
        }


        /// <summary>
        /// Returns one row per ticket, machine, type, date and state for a single service area and
        /// shop. The other filters apply only when given.
        /// </summary>
        public static DataTable ConsumptionRecord(Transaction transaction , int? membership_id, string TicketCode, string PlatformCode, string Start_Date,
            string End_Date, string serverpartCode, string ShopCode)
        {
            DataTable dataTable = new DataTable();
            string strWhere = "";
            // Service area and shop are always filtered, so an empty or null code matches only
            // rows with that code equal to ''. Quotes are doubled first: O'Neil becomes O''Neil.
            strWhere = "SERVERPART_CODE = '" + EscapeSqlLiteral(serverpartCode) + "' AND SHOPCODE = '"+ EscapeSqlLiteral(ShopCode) + "'";
            if(membership_id != null)
            {
                // The id is an int, so it is concatenated without quoting.
                strWhere += " AND MEMBERSHIP_ID = " + membership_id;
            }
            if(!string.IsNullOrEmpty(TicketCode))
            {
                strWhere += " AND TICKET_CODE = '" + EscapeSqlLiteral(TicketCode) +  "'";
            }
            if (!string.IsNullOrEmpty(PlatformCode))
            {
                strWhere += " AND PLATFORM_CODE = '" + EscapeSqlLiteral(PlatformCode) + "'";
            }
            try
            {
                // The date must be in the yyyyMMddHHmmss form, 14 digits. If ParseExact throws,
                // the empty catch drops this bound and the query is left open on that side.
                if (!string.IsNullOrEmpty(Start_Date))
                {
                    strWhere += " AND CONSUMPTIONRECORD_DATE >= TO_DATE('" + DateTime.ParseExact(Start_Date, "yyyyMMddHHmmss", CultureInfo.InvariantCulture).ToString() + "','YYYY/MM/DD HH24:MI:SS')";
                }
            }
            catch { }   
            try
            {
                if (!string.IsNullOrEmpty(End_Date))
                {
                    strWhere += " AND CONSUMPTIONRECORD_DATE <= TO_DATE('" + DateTime.ParseExact(End_Date, "yyyyMMddHHmmss", CultureInfo.InvariantCulture).ToString() + "','YYYY/MM/DD HH24:MI:SS')";
                }
            }
            catch { }  
            // The query groups by state too, so one ticket can yield several rows. States 9000 and
            // 1005 are labelled Failed, 9999 Refund and all others Success. A refund's mirror row
            // has the "R" ticket code and shows as its own row with negative amounts.
            string strSql = string.Format(
                    @"SELECT 
                        SERVERPART_NAME,SHOPNAME,MACHINECODE,TICKET_CODE,PLATFORM_CODE,
                        CONSUMPTIONRECORD_TYPE,SUM(CONSUME_AMOUNT) AS CONSUME_AMOUNT,CONSUMPTIONRECORD_DATE,
                        CASE CONSUMPTIONRECORD_STATE WHEN 9000 THEN 'Failed' WHEN 1005 THEN 'Failed' 
                            WHEN 9999 THEN 'Refund' ELSE 'Success' END AS Pay_State
                    FROM 
                        MOBILESERVICE_PLATFORM.T_CONSUMPTIONRECORD
                    WHERE {0} 
                    GROUP BY 
                        SERVERPART_NAME,SHOPNAME,MACHINECODE,TICKET_CODE,PLATFORM_CODE,
                        CONSUMPTIONRECORD_TYPE,CONSUMPTIONRECORD_DATE,CONSUMPTIONRECORD_STATE", strWhere);
            // The query runs through a storage-layer CONSUMPTIONRECORD instance bound to the same
            // transaction.
            dataTable = new SuperMap.RealEstate.MemberShip.Storage.Business.CONSUMPTIONRECORD(transaction).ExecuteDataTable(strSql, null);
            // Column names are changed to the names callers read. Pay_State already has its final
            // alias and is left as is.
            dataTable.Columns["SERVERPART_NAME"].ColumnName = "Serverpart_Name";
            dataTable.Columns["SHOPNAME"].ColumnName = "ShopName";
            dataTable.Columns["MACHINECODE"].ColumnName = "MachineCode";          
            dataTable.Columns["TICKET_CODE"].ColumnName = "TicketCode";
            dataTable.Columns["PLATFORM_CODE"].ColumnName = "PlatformCode";
            dataTable.Columns["CONSUMPTIONRECORD_TYPE"].ColumnName = "Recode_Type";
            dataTable.Columns["CONSUME_AMOUNT"].ColumnName = "Recode_Amount";
            dataTable.Columns["CONSUMPTIONRECORD_DATE"].ColumnName = "Recode_Date";
            return dataTable;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a SQL string literal. Null is
        /// returned as null, which string concatenation turns into an empty string.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
   }
}
