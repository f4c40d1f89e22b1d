/*
 * Turns one end-of-shift account into an audit row in HIGHWAY_SELLDATA.T_CHECKACCOUNT and then
 * runs the follow-up work, all through the caller's transaction. InsertCheckInfo first splits the
 * mobile payment total and picks an audit type and worker name. A cashier lookup may then replace
 * them before the row is written with an INSERT…SELECT that copies service-area and shop details.
 * Only when that insert adds a row does it go on. It then settles earlier audits for scan-code
 * entries, moves the per-machine data version forward, and for system-automation entries posts a
 * JSON summary over HTTP. EscapeSqlLiteral doubles single quotes in every text value placed into
 * the SQL.
 */
using AlsaRen.Common.Model;
using Newtonsoft.Json;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.HighWay.SellData.References;
using SuperMap.RealEstate.HighWay.SellData.Model;
using System;
using System.Data;
using HZQR.Common;
using System.Linq;
using SuperMap.RealEstate.ServiceModel;
using AlsaRen.Common.Model.Transfer;
using static System.Net.WebRequestMethods;
using System.Net;
using SuperMap.RealEstate.WorkFlow;
using Server.LogicMiddleware;

namespace AlsaRen.Common
{
    public partial class DataUploadHelper
    {
        /// <summary>
        /// 插入稽核数据
        /// </summary>
        public static void InsertCheckInfo(Transaction _Transaction, EndAccountNew _EndAccountNew)
        {
            //定义支付方式
            int scanCodeAuditEnum = (int)EndAccountEnum.ENDACCOUNT_TYPE.Code;
            // Only two account types branch later: the scan-code type marks a supplementary entry,
            // and the system-automation type is the only one that sends the HTTP message.
            int systemAutomaticAuditEnum = (int)EndAccountEnum.ENDACCOUNT_TYPE.SystemAutomation;
            decimal WX = 0;
            decimal ALI = 0;
            decimal UmsPay = 0;
            decimal JD = 0;
            decimal JMT = 0;
            // SeparatePayType fills the five amounts through ref, so they stay 0 when
            // PAYMENT_DETAILS is blank.
            if (!string.IsNullOrWhiteSpace(_EndAccountNew.PAYMENT_DETAILS))
            {
                SeparatePayType(_EndAccountNew.PAYMENT_DETAILS, ref WX, ref ALI, ref UmsPay, ref JD, ref JMT);
            }
            // Any part of MOBILEPAY not covered by the split totals is counted as WeChat. For
            // example, MOBILEPAY 100 with WX 30, ALI 20 and UmsPay 10 gives a sum of 60, so WX
            // becomes 100 − (20 + 10) = 70.
            if (_EndAccountNew.MOBILEPAY > (WX + ALI + UmsPay))
            {
                WX = (decimal)_EndAccountNew.MOBILEPAY - (ALI + UmsPay);
            }
            //判断是哪种稽核类型
            string strCheckType = "";
            string strWorkerName = "";
            // The scan-code type always gets "稽核补录". Other types are labelled by the reserved
            // ENDPERSON_CODE values below. A blank code leaves both type and worker name empty.
            if (_EndAccountNew.ENDACCOUNT_TYPE == scanCodeAuditEnum)
            {
                strCheckType = "稽核补录";
            }
            else if (!string.IsNullOrWhiteSpace(_EndAccountNew.ENDPERSON_CODE))
            {
                switch (_EndAccountNew.ENDPERSON_CODE)
                {
                    case "ZN9999":
                        strWorkerName = _EndAccountNew.CASHIER_NAME;
                        strCheckType = "智能稽查";
                        break;
                    case "G9999":
                        strWorkerName = "公司自查";
                        strCheckType = "公司稽查";
                        break;

                    case "Q9999":
                        strWorkerName = "区域自查";
                        strCheckType = "区域稽查";
                        break;
                    case "F9999":
                        strWorkerName = "服务区自查";
                        strCheckType = "现场稽查";
                        break;
                    case "S9999":
                        strWorkerName = "扫码稽查";
                        strCheckType = "扫码稽查";
                        break;
                    // Any other person code is treated as an on-site audit and keeps an empty
                    // worker name until the cashier lookup fills one in.
                    default:
                        strCheckType = "现场稽查";
                        break;
                }
            }

            ENDACCOUNT _ENDACCOUNT = new ENDACCOUNT(_Transaction);
            // Takes the new CHECKACCOUNT_ID from the Oracle sequence first, because the same value
            // is reused later as CheckAccount_Id in the message.
            DataTable dt = _ENDACCOUNT.ExecuteDataTable("SELECT HIGHWAY_SELLDATA.SEQ_ENDACCOUNT.NEXTVAL FROM DUAL");
            DataTable dt_CashierInfo = new DataTable();
            if (!string.IsNullOrWhiteSpace(_EndAccountNew.ENDPERSON_CODE))
            {
                dt_CashierInfo = GetCashierInfo(_Transaction, _EndAccountNew.SERVERPARTCODE, _EndAccountNew.ENDPERSON_CODE, strWorkerName, strCheckType);
                // The lookup result is used only when its first row has a non-empty
                // CASHWORKER_NAME; otherwise the values from the switch stay.
                if (dt_CashierInfo.Rows.Count > 0 && !string.IsNullOrEmpty(dt_CashierInfo.Rows[0]["CASHWORKER_NAME"].ToString()))
                {
                    // A scan-code entry keeps "稽核补录" even when the lookup returns a different
                    // CHECK_TYPE, so the later settle step can tell it apart from the audits it
                    // settles.
                    if (_EndAccountNew.ENDACCOUNT_TYPE != scanCodeAuditEnum)
                    {
                        strCheckType = dt_CashierInfo.Rows[0]["CHECK_TYPE"].ToString();
                    }
                    strWorkerName = dt_CashierInfo.Rows[0]["CASHWORKER_NAME"].ToString();
                }
            }

            // Column mapping: CREDITCARD takes INTERNALPAY when it is positive and BANKPAY
            // otherwise, TICKETBILL takes WX, and OTHERPAY takes ALI + UmsPay. The CASHPAY column
            // takes CONTRIBUTION_AMOUNT, and DIFFERENT_PRICE is CONTRIBUTION_AMOUNT − CASHPAY, so
            // 500 and 480 give 20. Dates are written through their default string form and must
            // match the TO_DATE mask. If the service-area code and shop code match no row, nothing
            // is inserted.
            string sql = string.Format(@"INSERT INTO HIGHWAY_SELLDATA.T_CHECKACCOUNT (
                        CHECKACCOUNT_ID,SERVERPART_ID,SERVERPARTCODE,SERVERPART_NAME,
                        PROVINCE_CODE,CHECK_ENDDATE,CHECK_STARTDATE,SERVERPARTSHOP_ID,SHOPCODE,
                        SHOPNAME,MACHINECODE,CHECK_TYPE,CHECKPERSON_CODE,WORKER_NAME,CASHIER_NAME,
                        TICKETCOUNT,TOTALCOUNT,TOTALSELLAMOUNT,TOTALOFFAMOUNT,CASH,CREDITCARD,
                        TICKETBILL,VIPPERSON,COSTBILL,OTHERPAY,CASHPAY,DIFFERENT_PRICE,DOWNLOAD_DATE,
                        VALID,CHECKACCOUNT_CODE) 
					SELECT 
                        {0},A.SERVERPART_ID,A.SERVERPART_CODE,
						A.SERVERPART_NAME,A.PROVINCE_CODE,TO_DATE('{1}','YYYY/MM/DD HH24:MI:SS'),
						TO_DATE('{2}','YYYY/MM/DD HH24:MI:SS'),
                        B.SERVERPARTSHOP_ID,B.SHOPCODE,B.SHOPNAME,'{3}','{4}',
                        '{5}',
                        '{6}','{7}',{8},{9},
                        {10},{11},{12},
                        {13},
                        {14},{15},{16},{17},
                        {18},{19},SYSDATE,1,
                        '{20}'
                    FROM 
                        HIGHWAY_STORAGE.T_SERVERPART A, 
						HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID AND 
                        A.SERVERPART_CODE = '{21}' AND B.SHOPCODE = '{22}'", dt.Rows[0][0]
                    , _EndAccountNew.ENDDATE, _EndAccountNew.STARTDATE
                    , EscapeSqlLiteral(_EndAccountNew.MACHINECODE), EscapeSqlLiteral(strCheckType)
                    , EscapeSqlLiteral(string.IsNullOrWhiteSpace(_EndAccountNew.ENDPERSON_CODE) ? "" : _EndAccountNew.ENDPERSON_CODE.ToUpper())
                    , EscapeSqlLiteral(strWorkerName)
                    , EscapeSqlLiteral(_EndAccountNew.CASHIER_NAME), _EndAccountNew.TICKET_COUNT, _EndAccountNew.TOTAL_COUNT
                    , _EndAccountNew.TOTAL_AMOUNT, _EndAccountNew.TOTAL_OFFAMOUNT, _EndAccountNew.CASHPAY
                    , (_EndAccountNew.INTERNALPAY != null && _EndAccountNew.INTERNALPAY > 0) ? _EndAccountNew.INTERNALPAY : _EndAccountNew.BANKPAY
                    , WX, _EndAccountNew.MEMBERPAY, _EndAccountNew.COUPONPAY
                    , (ALI + UmsPay), _EndAccountNew.CONTRIBUTION_AMOUNT, _EndAccountNew.CONTRIBUTION_AMOUNT - _EndAccountNew.CASHPAY
                    , EscapeSqlLiteral(_EndAccountNew.ENDACCOUNT_CODE)
                    , EscapeSqlLiteral(_EndAccountNew.SERVERPARTCODE), EscapeSqlLiteral(_EndAccountNew.SHOPCODE));
            // The settle step, the version step and the message are skipped unless the insert
            // added at least one row.
            if (_ENDACCOUNT.ExecuteNonQuery(sql) > 0)
            {
                if (_EndAccountNew.ENDACCOUNT_TYPE == scanCodeAuditEnum)
                {
                    // Finds the earlier, non-supplementary audits of the same machine that share
                    // this end date exactly.
                    SuperMap.RealEstate.HighWay.SellData.Business.CHECKACCOUNT[] _CheckAccounts = new SuperMap.RealEstate.HighWay.SellData.Business.CHECKACCOUNT
                        (_Transaction).FillCollection(string.Format(@" 
                        WHERE SERVERPARTCODE = '{0}' AND SHOPCODE = '{1}' AND 
                            MACHINECODE = '{2}' AND CHECK_TYPE != '稽核补录' AND CHECK_ENDDATE = 
                            TO_DATE('{3}','YYYY/MM/DD HH24:MI:SS')", EscapeSqlLiteral(_EndAccountNew.SERVERPARTCODE)
                            , EscapeSqlLiteral(_EndAccountNew.SHOPCODE), EscapeSqlLiteral(_EndAccountNew.MACHINECODE), _EndAccountNew.ENDDATE));

                    foreach (SuperMap.RealEstate.HighWay.SellData.Business.CHECKACCOUNT _Check in _CheckAccounts)
                    {
                        // A positive difference sets state 1. Zero or a negative difference sets
                        // state 2.
                        if (_Check.DIFFERENT_PRICE > 0)
                        {
                            _Check.CHECK_STATE = 1;
                        }
                        else
                        {
                            _Check.CHECK_STATE = 2;
                        }
                        // Stores the supplementary entry's CASHPAY as the top-up amount, or 0 when
                        // it cannot be parsed.
                        _Check.REPLENISH_AMOUNT = TypeParseExtenions.TryParseToDouble(_EndAccountNew.CASHPAY, 0);
                        _Check.Update();
                    }
                }
                // T_DATAVERSION keeps one row per service area, shop, machine and table name,
                // recording the latest T_CHECKACCOUNT end date for that machine.
                string sqlConfig = "select DATAVERSION_ID,DATAVERSION  from HIGHWAY_EXCHANGE.T_DATAVERSION" +
                    " where SERVERPARTCODE='" + EscapeSqlLiteral(_EndAccountNew.SERVERPARTCODE) + "' and SHOPCODE='" + EscapeSqlLiteral(_EndAccountNew.SHOPCODE)
                    + "' and MACHINECODE='" + EscapeSqlLiteral(_EndAccountNew.MACHINECODE) + "' and TABLENAME='T_CHECKACCOUNT'";
                DataTable dt_check = _ENDACCOUNT.ExecuteDataTable(sqlConfig);
                int execute = 0;
                // With no existing row, a row is inserted that starts at this entry's end date.
                if (dt_check == null || dt_check.Rows.Count == 0)
                {
                    execute = 1;
                    sqlConfig = string.Format(@"INSERT INTO HIGHWAY_EXCHANGE.T_DATAVERSION (
                                DATAVERSION_ID,SERVERPARTCODE,SHOPCODE,MACHINECODE,TABLENAME,DATAVERSION)
                            VALUES (HIGHWAY_EXCHANGE.SEQ_DATAVERSION.NEXTVAL,
                                '{0}','{1}','{2}','{3}',TO_DATE('{4}','YYYY-MM-DD HH24:MI:SS'))", EscapeSqlLiteral(_EndAccountNew.SERVERPARTCODE)
                                , EscapeSqlLiteral(_EndAccountNew.SHOPCODE), EscapeSqlLiteral(_EndAccountNew.MACHINECODE), "T_CHECKACCOUNT", _EndAccountNew.ENDDATE.ToString());
                }
                else if (_EndAccountNew.ENDDATE != null)
                {
                    // An existing version only moves forward. An end date equal to or earlier than
                    // the stored one leaves it unchanged, so replaying older accounts cannot roll
                    // it back.
                    if (_EndAccountNew.ENDDATE > Convert.ToDateTime(dt_check.Rows[0][1].ToString()))
                    {
                        execute = 1;
                        sqlConfig = string.Format(@"update HIGHWAY_EXCHANGE.T_DATAVERSION set DATAVERSION=TO_DATE('{0}','YYYY-MM-DD HH24:MI:SS') 
                                WHERE DATAVERSION_ID='{1}'", _EndAccountNew.ENDDATE.ToString(), dt_check.Rows[0][0].ToString());
                    }
                }
                // execute stays 0 when neither branch built a statement, so the query text in
                // sqlConfig is not run as a write.
                if (execute == 1)
                {
                    _ENDACCOUNT.ExecuteNonQuery(sqlConfig);
                }
                // The version table is only needed for the comparison above, so it is cleared and
                // disposed once that is done.
                if (dt_check != null)
                {
                    dt_check.Clear();
                    dt_check.Dispose();
                }

                //稽核结束后向微信端发消息
                if (_EndAccountNew.ENDACCOUNT_TYPE == systemAutomaticAuditEnum)
                {
                    AuditInfo _AuditInfo = new AuditInfo();
                    _AuditInfo.AuditType = strCheckType;
                    // Only these five type labels get a numeric code. Any other label, such as
                    // "扫码稽查" or a CHECK_TYPE from the lookup that is not listed, leaves
                    // AuditTypeCode at its default.
                    switch (strCheckType)
                    {
                        case "公司稽查":
                            _AuditInfo.AuditTypeCode = 1000;
                            break;
                        case "区域稽查":
                            _AuditInfo.AuditTypeCode = 1010;
                            break;
                        case "服务区稽查":
                            _AuditInfo.AuditTypeCode = 1020;
                            break;
                        case "现场稽查":
                            _AuditInfo.AuditTypeCode = 1030;
                            break;
                        case "智能稽查":
                            _AuditInfo.AuditTypeCode = 1040;
                            break;
                    }
                    // These casts read the raw account fields, not the split or substituted values
                    // written to the table, so the message's MobilePay is the unsplit total.
                    _AuditInfo.BankPay = (decimal)_EndAccountNew.BANKPAY;
                    _AuditInfo.CashPay = (decimal)_EndAccountNew.CASHPAY;
                    // Uses the same sequence value as CHECKACCOUNT_ID, falling back to 0 if it
                    // does not parse as an int.
                    _AuditInfo.CheckAccount_Id = TypeParseExtenions.TryParseToInt(dt.Rows[0][0], 0);
                    _AuditInfo.ContributionAmount = (decimal)_EndAccountNew.CONTRIBUTION_AMOUNT;
                    _AuditInfo.CouponPay = (decimal)_EndAccountNew.COUPONPAY;
                    _AuditInfo.EndDate = (DateTime)_EndAccountNew.ENDDATE;
                    _AuditInfo.MachineCode = _EndAccountNew.MACHINECODE;
                    _AuditInfo.MemberPay = (decimal)_EndAccountNew.MEMBERPAY;
                    _AuditInfo.MobilePay = (decimal)_EndAccountNew.MOBILEPAY;
                    _AuditInfo.PersonCode = _EndAccountNew.CASHIER_CODE;
                    _AuditInfo.PersonName = _EndAccountNew.CASHIER_NAME;
                    _AuditInfo.ServerpartCode = _EndAccountNew.SERVERPARTCODE;
                    _AuditInfo.ShopCode = _EndAccountNew.SHOPCODE;
                    _AuditInfo.StartDate = (DateTime)_EndAccountNew.STARTDATE;
                    _AuditInfo.TicketCount = (decimal)_EndAccountNew.TICKET_COUNT;
                    _AuditInfo.TotalAmount = (decimal)_EndAccountNew.TOTAL_AMOUNT;
                    _AuditInfo.TotalCount = (decimal)_EndAccountNew.TOTAL_COUNT;
                    _AuditInfo.TotalOffAmount = (decimal)_EndAccountNew.TOTAL_OFFAMOUNT;
                    // The whole audit summary travels as one form field, AuditInfo, holding the
                    // serialized JSON next to the action_type field.
                    string strParam = "action_type=sendAuditMessageByWechat&AuditInfo="
                        + Newtonsoft.Json.JsonConvert.SerializeObject(_AuditInfo);
                    LogUtil.WriteLog("稽核推送参数:" + strParam);
                    // The post runs inside the same call, after the database writes. Its reply is
                    // only logged and does not change the method's outcome.
                    string AuditSendMsgRes = HttpUtil.HttpUrlPost(strParam, "http://user.merchant-service.example/Coop.Merchant/Handler/handler_ajax.ashx", "application/x-www-form-urlencoded", 0, SecurityProtocolType.SystemDefault);
                    LogUtil.WriteLog("稽核推送:" + AuditSendMsgRes);
                }
            }
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            // Doubles each single quote so the value stays inside its quoted SQL literal. Null is
            // returned as null, and string.Format then writes it as an empty string.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
