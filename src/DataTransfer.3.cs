/*
 * Writes one check-account row from an EndAccountNew record, then does the bookkeeping tied to it,
 * all through the caller's Transaction. InsertCheckInfo splits the payment details, resolves a
 * check-type label and person name from ENDPERSON_CODE and GetCashierInfo, and takes the next
 * SEQ_ENDACCOUNT value. It then inserts with an INSERT ... SELECT joined to T_SERVERPART and
 * T_SERVERPARTSHOP. Only when that insert adds a row does it update matching earlier rows (type
 * 6), create or advance the T_DATAVERSION entry for T_CHECKACCOUNT, and post an audit message
 * (pushAudit on and type 5). ToSqlText passes each text value through before it is spliced into
 * SQL.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using HZQR.Common;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.ServiceModel;
using AlsaRen.Common.Model.Transfer;

namespace AlsaRen.Common
{
    public partial class DataTransfer
    {
        /// <summary>
        /// Every database call here runs on the passed Transaction, so the insert, the state
        /// updates on earlier rows and the version change commit or roll back together with the
        /// caller's work.
        /// </summary>
        public static void InsertCheckInfo(Transaction _Transaction, EndAccountNew _EndAccountNew)
        {
            // ENDACCOUNT_TYPE 6 takes the supplementary path: a fixed check-type label, and after
            // a successful insert, updates to the earlier rows for the same period.
            int lcg = 6;
            // ENDACCOUNT_TYPE 5 is the only type for which an audit message can be posted.
            int lch = 5;
            // SeparatePayType fills these by ref; if PAYMENT_DETAILS is blank they all stay 0.
            decimal VIPPERSON = 0, COSTBILL = 0, WECHATPAY = 0, ALIPAY = 0, OTHERPAY = 0;

            if (!string.IsNullOrWhiteSpace(_EndAccountNew.PAYMENT_DETAILS))
            {
                SeparatePayType(_EndAccountNew.PAYMENT_DETAILS, ref VIPPERSON, ref COSTBILL, ref WECHATPAY, ref ALIPAY, ref OTHERPAY);
            }

            // Any mobile payment not covered by the split parts is put into VIPPERSON. Example:
            // MOBILEPAY 100, VIPPERSON 20, COSTBILL 30, WECHATPAY 10 gives 60 < 100, so VIPPERSON
            // becomes 100 - 40 = 60. A null MOBILEPAY makes the lifted comparison false, so the
            // .Value read below never meets null.
            if (_EndAccountNew.MOBILEPAY > (VIPPERSON + COSTBILL + WECHATPAY))
            {
                VIPPERSON = _EndAccountNew.MOBILEPAY.Value - (COSTBILL + WECHATPAY);
            }

            string endPersonCodeStr = "";
            string endPersonNameStr = "";

            // For type 6 the label is fixed and the name is left empty here; the cashier lookup
            // further down may still fill the name, but it will not replace this label.
            if (_EndAccountNew.ENDACCOUNT_TYPE == lcg)
            {
                endPersonCodeStr = "稽核补录";
            }
            else if (!string.IsNullOrWhiteSpace(_EndAccountNew.ENDPERSON_CODE))
            {
                #region 稽核类型判断

                // Each listed code sets a fixed label and name pair, and ZN9999 takes the
                // cashier's name instead. Any other code gets the default label and an empty name
                // until the cashier lookup below.
                switch (_EndAccountNew.ENDPERSON_CODE)
                {
                    case "ZN9999":
                        endPersonNameStr = _EndAccountNew.CASHIER_NAME;
                        endPersonCodeStr = "智能稽查";
                        break;

                    case "G9999":
                        endPersonNameStr = "公司自查";
                        endPersonCodeStr = "公司稽查";
                        break;

                    case "Q9999":
                        endPersonNameStr = "区域自查";
                        endPersonCodeStr = "区域稽查";
                        break;

                    case "F9999":
                        endPersonNameStr = "服务区自查";
                        endPersonCodeStr = "现场稽查";
                        break;

                    case "S9999":
                        endPersonNameStr = "扫码稽查";
                        endPersonCodeStr = "扫码稽查";
                        break;

                    default:
                        endPersonCodeStr = "现场稽查";
                        break;
                }

                #endregion 稽核类型判断
            }

            ENDACCOUNT T_ENDACCOUNT = new ENDACCOUNT(_Transaction);

            // The sequence value is read once and reused, both as CHECKACCOUNT_ID in the insert
            // and as CheckAccount_Id in the audit message, so both refer to the same row.
            DataTable dtSequence = T_ENDACCOUNT.ExecuteDataTable("SELECT HIGHWAY_SELLDATA.SEQ_ENDACCOUNT.NEXTVAL FROM DUAL", null);

            #region 换班信息（导购员信息）

            DataTable dtCashierInfo = new DataTable();

            if (!string.IsNullOrWhiteSpace(_EndAccountNew.ENDPERSON_CODE))
            {
                // The provisional label and name go into the lookup. A first row with a non-empty
                // CASHWORKER_NAME replaces the name, and also the label unless the type is 6. An
                // empty result keeps the values from the switch.
                dtCashierInfo = GetCashierInfo(_Transaction, _EndAccountNew.SERVERPARTCODE, _EndAccountNew.ENDPERSON_CODE, endPersonNameStr, endPersonCodeStr);

                if (dtCashierInfo.Rows.Count > 0 && !string.IsNullOrEmpty(dtCashierInfo.Rows[0]["CASHWORKER_NAME"].ToString()))
                {
                    if (_EndAccountNew.ENDACCOUNT_TYPE != lcg)
                    {
                        endPersonCodeStr = dtCashierInfo.Rows[0]["CHECK_TYPE"].ToString();
                    }
                    endPersonNameStr = dtCashierInfo.Rows[0]["CASHWORKER_NAME"].ToString();
                }
            }
            #endregion 换班信息（导购员信息）

            // Because the values come from a SELECT on the service-part and shop join, no row is
            // inserted when SERVERPARTCODE and SHOPCODE match nothing. Column mapping: CREDITCARD
            // gets INTERNALPAY when it is positive and BANKPAY otherwise; TICKETBILL gets the
            // local VIPPERSON; VIPPERSON gets MEMBERPAY; COSTBILL gets COUPONPAY; OTHERPAY gets
            // COSTBILL + WECHATPAY; CASHPAY gets CONTRIBUTION_AMOUNT. DIFFERENT_PRICE is
            // CONTRIBUTION_AMOUNT - CASHPAY, for example 500 - 480 = 20. A null ToSqlText result
            // renders as an empty string.
            string sql = string.Format
                (@"INSERT INTO HIGHWAY_SELLDATA.T_CHECKACCOUNT (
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
                        A.SERVERPART_CODE = '{21}' AND B.SHOPCODE = '{22}'", dtSequence.Rows[0][0],
                                                                                _EndAccountNew.ENDDATE,
                                                                                _EndAccountNew.STARTDATE,
                                                                                ToSqlText(_EndAccountNew.MACHINECODE),
                                                                                ToSqlText(endPersonCodeStr),
                                                                                string.IsNullOrWhiteSpace(_EndAccountNew.ENDPERSON_CODE) ? "" : ToSqlText(_EndAccountNew.ENDPERSON_CODE.ToUpper()),
                                                                                ToSqlText(endPersonNameStr),
                                                                                ToSqlText(_EndAccountNew.CASHIER_NAME),
                                                                                _EndAccountNew.TICKET_COUNT,
                                                                                _EndAccountNew.TOTAL_COUNT,
                                                                                _EndAccountNew.TOTAL_AMOUNT,
                                                                                _EndAccountNew.TOTAL_OFFAMOUNT,
                                                                                _EndAccountNew.CASHPAY,
                                                                                _EndAccountNew.INTERNALPAY > 0 ? _EndAccountNew.INTERNALPAY : _EndAccountNew.BANKPAY,
                                                                                VIPPERSON,
                                                                                _EndAccountNew.MEMBERPAY,
                                                                                _EndAccountNew.COUPONPAY,
                                                                                COSTBILL + WECHATPAY,
                                                                                _EndAccountNew.CONTRIBUTION_AMOUNT,
                                                                                _EndAccountNew.CONTRIBUTION_AMOUNT - _EndAccountNew.CASHPAY,
                                                                                ToSqlText(_EndAccountNew.ENDACCOUNT_CODE),
                                                                                ToSqlText(_EndAccountNew.SERVERPARTCODE),
                                                                                ToSqlText(_EndAccountNew.SHOPCODE)
                                                                                );

            // The affected-row count gates everything after it, so a failed service-part or shop
            // match skips the state updates, the version change and the push.
            if (T_ENDACCOUNT.ExecuteNonQuery(sql) > 0)
            {
                // 插入后，将导致对应的换班单的差额误差变为已处理，因为其与稽核单关联，就不会被查出来了
                if (_EndAccountNew.ENDACCOUNT_TYPE == lcg)
                {
                    CHECKACCOUNT tCHECKACCOUNT = new CHECKACCOUNT(_Transaction);

                    // Picks the earlier rows for the same service part, shop, machine and exact
                    // end date, leaving out rows that carry the supplementary label, which
                    // includes the row just inserted.
                    List<CHECKACCOUNT> cHECKACCOUNTList = tCHECKACCOUNT.FillCollection(string.Format(@" 
                        WHERE SERVERPARTCODE = '{0}' AND SHOPCODE = '{1}' AND 
                            MACHINECODE = '{2}' AND CHECK_TYPE != '稽核补录' AND CHECK_ENDDATE = 
                            TO_DATE('{3}','YYYY/MM/DD HH24:MI:SS')", ToSqlText(_EndAccountNew.SERVERPARTCODE),
                                                                     ToSqlText(_EndAccountNew.SHOPCODE),
                                                                     ToSqlText(_EndAccountNew.MACHINECODE),
                                                                     _EndAccountNew.ENDDATE));

                    foreach (CHECKACCOUNT model in cHECKACCOUNTList)
                    {
                        // A positive DIFFERENT_PRICE sets state 1; zero or negative sets state 2.
                        if (model.DIFFERENT_PRICE > 0)
                        {
                            model.CHECK_STATE = 1;
                        }
                        else
                        {
                            model.CHECK_STATE = 2;
                        }
                        // Every matched row records this record's CASHPAY as REPLENISH_AMOUNT,
                        // with 0d as the fallback when it cannot be parsed.
                        model.REPLENISH_AMOUNT = TypeParseExtenions.TryParseToDouble(_EndAccountNew.CASHPAY, 0d);
                        model.Update();
                    }
                }
                // There is at most one version entry per service part, shop, machine and table
                // name; only the first row returned is read below.
                string strVersionSql = @"select DATAVERSION_ID,DATAVERSION  from HIGHWAY_EXCHANGE.T_DATAVERSION where SERVERPARTCODE='" + ToSqlText(_EndAccountNew.SERVERPARTCODE) + "' and SHOPCODE='" + ToSqlText(_EndAccountNew.SHOPCODE) + "' and MACHINECODE='" + ToSqlText(_EndAccountNew.MACHINECODE) + "' and TABLENAME='T_CHECKACCOUNT'";
                DataTable dtVersion = T_ENDACCOUNT.ExecuteDataTable(strVersionSql, null);
                int intType = 0;
                // With no entry, one is inserted holding ENDDATE. With an entry, it is updated
                // only when ENDDATE is later than the stored DATAVERSION, so an equal or older end
                // date leaves it unchanged.
                if (dtVersion == null || dtVersion.Rows.Count == 0)
                {
                    intType = 1;
                    strVersionSql = string.Format(@"INSERT INTO HIGHWAY_EXCHANGE.T_DATAVERSION (
                                DATAVERSION_ID,SERVERPARTCODE,SHOPCODE,MACHINECODE,TABLENAME,DATAVERSION)
                            VALUES (HIGHWAY_EXCHANGE.SEQ_DATAVERSION.NEXTVAL,
                                '{0}','{1}','{2}','{3}',TO_DATE('{4}','YYYY-MM-DD HH24:MI:SS'))", ToSqlText(_EndAccountNew.SERVERPARTCODE),
                                          ToSqlText(_EndAccountNew.SHOPCODE), ToSqlText(_EndAccountNew.MACHINECODE), "T_CHECKACCOUNT", _EndAccountNew.ENDDATE.ToString());
                }
                else
                {
                    // The stored value goes through ToString and Convert.ToDateTime before the
                    // comparison. A null ENDDATE never triggers the update.
                    if (_EndAccountNew.ENDDATE != null && _EndAccountNew.ENDDATE > Convert.ToDateTime(dtVersion.Rows[0][1].ToString()))
                    {
                        intType = 1;
                        strVersionSql = @"update HIGHWAY_EXCHANGE.T_DATAVERSION set DATAVERSION=TO_DATE('{0}','YYYY-MM-DD HH24:MI:SS') 
                                WHERE DATAVERSION_ID='{1}'";
                        strVersionSql = string.Format(strVersionSql, _EndAccountNew.ENDDATE.ToString(), dtVersion.Rows[0][0].ToString());
                    }
                }
                // intType is 1 only when strVersionSql was replaced by an insert or an update.
                // Otherwise strVersionSql still holds the lookup query, which must not be run
                // here.
                if (intType == 1)
                {
                    T_ENDACCOUNT.ExecuteNonQuery(strVersionSql);
                }
                if (dtVersion != null)
                {
                    dtVersion.Clear();
                    dtVersion.Dispose();
                }
                //新增稽核单之后，推送稽核消息
                bool pushAudit = TypeParseExtenions.TryParseToBool(ConfigurationManager.AppSettings["pushAudit"]);
                if (pushAudit && (_EndAccountNew.ENDACCOUNT_TYPE == lch))
                {
                    //查询对应的类型
                    Model.AuditInfo auditInfo = new Model.AuditInfo();
                    auditInfo.AuditType = endPersonCodeStr;
                    // Labels not listed here leave AuditTypeCode at its default value.
                    switch (endPersonCodeStr)
                    {
                        case "公司稽查":
                            auditInfo.AuditTypeCode = 1000;
                            break;

                        case "区域稽查":
                            auditInfo.AuditTypeCode = 1010;
                            break;

                        case "服务区稽查":
                            auditInfo.AuditTypeCode = 1020;
                            break;

                        case "现场稽查":
                            auditInfo.AuditTypeCode = 1030;
                            break;

                        case "智能稽查":
                            auditInfo.AuditTypeCode = 1040;
                            break;

                        default:
                            break;
                    }
                    // Each of these nullable amounts, counts and dates must have a value here,
                    // because .Value on an empty Nullable throws InvalidOperationException.
                    auditInfo.BankPay = _EndAccountNew.BANKPAY.Value;
                    auditInfo.CashPay = _EndAccountNew.CASHPAY.Value;
                    auditInfo.CheckAccount_Id = TypeParseExtenions.TryParseToInt(dtSequence.Rows[0][0], 0);
                    auditInfo.ContributionAmount = _EndAccountNew.CONTRIBUTION_AMOUNT.Value;
                    auditInfo.CouponPay = _EndAccountNew.COUPONPAY.Value;
                    auditInfo.EndDate = _EndAccountNew.ENDDATE.Value;
                    auditInfo.MachineCode = _EndAccountNew.MACHINECODE;
                    auditInfo.MemberPay = _EndAccountNew.MEMBERPAY.Value;
                    auditInfo.MobilePay = _EndAccountNew.MOBILEPAY.Value;
                    auditInfo.PersonCode = _EndAccountNew.CASHIER_CODE;
                    auditInfo.PersonName = _EndAccountNew.CASHIER_NAME;
                    auditInfo.ServerpartCode = _EndAccountNew.SERVERPARTCODE;
                    auditInfo.ShopCode = _EndAccountNew.SHOPCODE;
                    auditInfo.StartDate = _EndAccountNew.STARTDATE.Value;
                    auditInfo.TicketCount = _EndAccountNew.TICKET_COUNT.Value;
                    auditInfo.TotalAmount = _EndAccountNew.TOTAL_AMOUNT.Value;
                    auditInfo.TotalCount = _EndAccountNew.TOTAL_COUNT.Value;
                    auditInfo.TotalOffAmount = _EndAccountNew.TOTAL_OFFAMOUNT.Value;
                    // The message is a form-style body: an action_type field plus the AuditInfo
                    // object serialized to JSON. The response is only logged and has no effect on
                    // the insert.
                    string stringUrl = "action_type=sendAuditMessageByWechat&AuditInfo=" + Newtonsoft.Json.JsonConvert.SerializeObject(auditInfo);
                    LogUtil.WriteLog("稽核推送参数:" + stringUrl);
                    string resultUrlString = HttpUtil.HttpUrlPost(stringUrl, "http://merchant-portal.example/Coop.Merchant/Handler/handler_ajax.ashx");
                    LogUtil.WriteLog("稽核推送:" + resultUrlString);
                }
            }
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b. Null is returned as null.
        /// </summary>
        private static string ToSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
