/*
 * Stores uploaded end-of-shift settlement records in the HIGHWAY_SELLDATA schema and reads
 * per-cashier sales rows back. UploadEndaccount deserializes a JSON list and loads three
 * DataTables of rows already stored for the batch's service areas and date window. It then sends
 * each record by its type value to the normal, daily or audit insert. After the loop it passes the
 * normal and audit records on for posting. The insert methods treat the DataTable they receive as
 * a lookup of keys already stored: they query it before writing and append the key after writing,
 * so one table must serve the whole batch. All SQL runs under the caller's Transaction, and
 * GetPersonSellData is a separate filtered read.
 */
using SuperMap.RealEstate;
using SuperMap.RealEstate.ExchangeData.Business;
using SuperMap.RealEstate.HighWay.Model;
using SuperMap.RealEstate.HighWay.Running.Enumeration;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.HighWay.SellData.Interface;
using SuperMap.RealEstate.HighWay.SellData.Model;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Interface;
using SuperMap.RealEstate.HighWay.Storage.Model;
using SuperMap.RealEstate.Personnel.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using System.Web.Script.Serialization;
using AlsaRen.Common;
using AlsaRen.Common.Model.Transfer;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.Coop.Merchant.Business;
using System.Data.OracleClient;
using SuperMap.RealEstate.Coop.Merchant.Model;

namespace AlsaRen.Common
{
    public partial class DataUploadHelper
    {
        /// <summary>
        /// 数据结账表2020版（HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY）
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="_EndAccountNew"></param>
        /// <param name="dtEndAccountData"></param>
        public static void InsertEndAccountDataDaily(Transaction _Transaction, EndAccountNew _EndAccountNew, DataTable dtEndAccountData)
        {
            // The insert is skipped when the lookup already holds a row with VALID > 0 and the
            // same five-part key: service-area code, shop code, machine code, end date and start
            // date.
            if (dtEndAccountData == null || (dtEndAccountData != null && dtEndAccountData.Select("VALID > 0 AND SERVERPARTCODE = '" + _EndAccountNew.SERVERPARTCODE
                + "' AND SHOPCODE = '" + _EndAccountNew.SHOPCODE
                + "' AND MACHINECODE = '" + _EndAccountNew.MACHINECODE
                + "' AND ENDACCOUNT_DATE = '" + _EndAccountNew.ENDDATE
                + "' AND ENDACCOUNT_STARTDATE = '" + _EndAccountNew.STARTDATE + "'").Length == 0))
            {
                // These five amounts hold the breakdown parsed from PAYMENT_DETAILS; they all stay
                // zero when the detail string is blank.
                decimal MOBILE = 0;//手机支付
                decimal TICKETBILL = 0; //兑奖票支付
                decimal COUPONPAY = 0; //优惠券支付
                decimal OTHERPAY = 0; //其它支付
                decimal ALIPAY = 0;//支付宝支付
                var PAYMENT_DETAILS = _EndAccountNew.PAYMENT_DETAILS;
                if (!string.IsNullOrWhiteSpace(PAYMENT_DETAILS))
                {
                    SeparatePayType(PAYMENT_DETAILS, ref MOBILE, ref TICKETBILL, ref COUPONPAY, ref OTHERPAY, ref ALIPAY);
                }
                // When the reported MOBILEPAY exceeds what the breakdown accounts for, mobile
                // becomes MOBILEPAY minus the ticket and coupon parts. Example: MOBILEPAY 100 with
                // a parsed mobile 50, ticket 10 and coupon 5 gives 100 > 65, so MOBILE = 100 - 15
                // = 85.
                if (_EndAccountNew.MOBILEPAY > MOBILE + TICKETBILL + COUPONPAY)
                {
                    MOBILE = (decimal)(_EndAccountNew.MOBILEPAY - (TICKETBILL + COUPONPAY));
                }
                // INSERT ... SELECT yields a row only when the service-area code and shop code
                // match a T_SERVERPART/T_SERVERPARTSHOP pair; otherwise nothing is written and no
                // error is raised. The left join supplies the cashier name from the upper-cased
                // login and leaves it null when no cashier matches. STATISTICS_DATE is the end
                // date plus SETTLINGACCOUNTS days, treated as 0 when null, so an offset of 1 moves
                // it one day later. The ID comes from SEQ_ENDACCOUNT, DOWNLOAD_DATE is SYSDATE and
                // VALID is 1.
                var sqlText = @"INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY (
                        ENDACCOUNT_ID,SERVERPART_ID,SERVERPARTCODE,SERVERPART_NAME,
						PROVINCE_CODE,ENDACCOUNT_DATE,STATISTICS_DATE,ENDACCOUNT_STARTDATE,SHOPCODE,SHOPNAME,
						MACHINECODE,ENDPERSONCODE,WORKER_NAME,TICKETCOUNT,TOTALCOUNT,TOTALSELLAMOUNT,
						TOTALOFFAMOUNT,CASH,CREDITCARD,TICKETBILL,VIPPERSON,COSTBILL,OTHERPAY,TREATMENT_MARK,
						DOWNLOAD_DATE,VALID,CASHPAY,CASHPAY_DOWNLORD,DIFFERENT_PRICE) 
					SELECT 
                        HIGHWAY_SELLDATA.SEQ_ENDACCOUNT.NEXTVAL,A.SERVERPART_ID,A.SERVERPART_CODE,
						A.SERVERPART_NAME,A.PROVINCE_CODE,TO_DATE('{0}','YYYY/MM/DD HH24:MI:SS'),
						TO_DATE('{0}','YYYY/MM/DD HH24:MI:SS') + NVL(B.SETTLINGACCOUNTS,0),
						TO_DATE('{1}','YYYY/MM/DD HH24:MI:SS'),B.SHOPCODE,B.SHOPNAME,
                        '{2}','{3}',C.CASHWORKER_NAME,{4},{5},{6},{7},{8},{9},{10},
						{11},{12},{13},{14},SYSDATE,1,{15},{16},{17} 
                    FROM 
                        HIGHWAY_STORAGE.T_SERVERPART A 
                    LEFT JOIN 
	                    HIGHWAY_STORAGE.T_CASHWORKER C 
                    ON 
                        A.SERVERPART_ID = C.SERVERPART_ID AND 
                        UPPER(C.CASHWORKER_LOGINNAME) = '{3}',
	                    HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID AND 
                        A.SERVERPART_CODE = '{18}' AND B.SHOPCODE = '{19}'";
                // Text values have single quotes doubled, and a blank ENDPERSON_CODE becomes "0".
                // The dates go in as their default string form, which must parse with the
                // YYYY/MM/DD HH24:MI:SS mask. CREDITCARD takes INTERNALPAY when positive, else
                // BANKPAY. TICKETBILL takes MOBILE, VIPPERSON takes MEMBERPAY, COSTBILL takes
                // COUPONPAY and OTHERPAY takes ticket plus coupon. TREATMENT_MARK is 0 only when
                // CASHPAY equals CONTRIBUTION_AMOUNT. Example with TOTAL_AMOUNT 500: CASHPAY 200
                // and contribution 180 gives CASHPAY column 500 and DIFFERENT_PRICE -20. CASHPAY
                // 150 and contribution 180 gives 500 + 180 - 150 = 530 and DIFFERENT_PRICE 30.
                var sql = string.Format(sqlText, _EndAccountNew.ENDDATE, _EndAccountNew.STARTDATE, _EndAccountNew.MACHINECODE?.Replace("'", "''"), string.IsNullOrWhiteSpace(_EndAccountNew.ENDPERSON_CODE) ? "0" : _EndAccountNew.ENDPERSON_CODE.ToUpper().Replace("'", "''"), _EndAccountNew.TICKET_COUNT,
                    _EndAccountNew.TOTAL_COUNT, _EndAccountNew.TOTAL_AMOUNT, _EndAccountNew.TOTAL_OFFAMOUNT, _EndAccountNew.CASHPAY, _EndAccountNew.INTERNALPAY > 0 ? _EndAccountNew.INTERNALPAY : _EndAccountNew.BANKPAY,
                    MOBILE, _EndAccountNew.MEMBERPAY, _EndAccountNew.COUPONPAY, TICKETBILL + COUPONPAY, _EndAccountNew.CASHPAY == _EndAccountNew.CONTRIBUTION_AMOUNT ? 0 : 1,
                    _EndAccountNew.CASHPAY > _EndAccountNew.CONTRIBUTION_AMOUNT ? _EndAccountNew.TOTAL_AMOUNT : (_EndAccountNew.TOTAL_AMOUNT + _EndAccountNew.CONTRIBUTION_AMOUNT) - _EndAccountNew.CASHPAY,
                    _EndAccountNew.CONTRIBUTION_AMOUNT, _EndAccountNew.CONTRIBUTION_AMOUNT - _EndAccountNew.CASHPAY, _EndAccountNew.SERVERPARTCODE?.Replace("'", "''"), _EndAccountNew.SHOPCODE?.Replace("'", "''"));
                new ENDACCOUNT(_Transaction).ExecuteNonQuery(sql, null);
                // Only the five key columns of the record just written are appended to the
                // caller's lookup table.
                var row = dtEndAccountData.NewRow();
                row["SERVERPARTCODE"] = _EndAccountNew.SERVERPARTCODE;
                row["SHOPCODE"] = _EndAccountNew.SHOPCODE;
                row["MACHINECODE"] = _EndAccountNew.MACHINECODE;
                row["ENDACCOUNT_DATE"] = _EndAccountNew.ENDDATE;
                row["ENDACCOUNT_STARTDATE"] = _EndAccountNew.STARTDATE;
                dtEndAccountData.Rows.Add(row);
            }
        }

        /// <summary>
        /// 插入数据结账补录表
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="_EndAccount"></param>
        /// <param name="dtCheckAccount"></param>
        public static void InsertCheckAccount(Transaction _Transaction, EndAccount _EndAccount, DataTable dtCheckAccount)
        {
            // This is the type value for an audit supplementary entry; it is used below to drop a
            // second supplementary entry for the same key.
            var checkAccountFLAG = (int)CheckAccountFLAG.CHECK_INSERT; //补录标识

            // First case: no audit row exists yet for this five-part key, so the record is written
            // whatever its code or FLAG.
            if (dtCheckAccount == null || (dtCheckAccount != null && dtCheckAccount.Select("SERVERPARTCODE = '" + _EndAccount.SERVERPARTCODE
                + "' AND SHOPCODE = '" + _EndAccount.SHOPCODE
                + "' AND MACHINECODE = '" + _EndAccount.MACHINECODE
                + "' AND CHECK_ENDDATE = '" + _EndAccount.ENDACCOUNT_DATE
                + "' AND CHECK_STARTDATE = '" + _EndAccount.ENDACCOUNT_STARTDATE + "'").Length == 0))
            {
                // InsertCheckInfo does the database write. The lookup row appended afterwards
                // carries only the key columns, not CHECKACCOUNT_CODE or CHECK_TYPE.
                InsertCheckInfo(_Transaction, _EndAccount);
                var row = dtCheckAccount.NewRow();
                row["SERVERPARTCODE"] = _EndAccount.SERVERPARTCODE;
                row["SHOPCODE"] = _EndAccount.SHOPCODE;
                row["MACHINECODE"] = _EndAccount.MACHINECODE;
                row["CHECK_ENDDATE"] = _EndAccount.ENDACCOUNT_DATE;
                row["CHECK_STARTDATE"] = _EndAccount.ENDACCOUNT_STARTDATE;
                dtCheckAccount.Rows.Add(row);
            }
            else if (!string.IsNullOrEmpty(_EndAccount.ENDACCOUNT_CODE) && dtCheckAccount.Select("CHECKACCOUNT_CODE = '" + _EndAccount.ENDACCOUNT_CODE + "'").Length == 0)
            {
                // Second case: the key is already audited, but this record has a code not yet in
                // the table. A supplementary-entry record is still dropped when a row of type 稽核补录
                // exists for the key; any other type adds another audit row. A record with an
                // empty code whose key already exists matches neither branch, so nothing is
                // written.
                if (_EndAccount.FLAG == checkAccountFLAG && dtCheckAccount.Select("SERVERPARTCODE = '" + _EndAccount.SERVERPARTCODE
                + "' AND SHOPCODE = '" + _EndAccount.SHOPCODE
                + "' AND MACHINECODE = '" + _EndAccount.MACHINECODE
                + "' AND CHECK_ENDDATE = '" + _EndAccount.ENDACCOUNT_DATE
                + "' AND CHECK_STARTDATE = '" + _EndAccount.ENDACCOUNT_STARTDATE
                + "' AND CHECK_TYPE = '稽核补录'").Length != 0)
                {
                    return;
                }
                InsertCheckInfo(_Transaction, _EndAccount);
                var row = dtCheckAccount.NewRow();
                row["SERVERPARTCODE"] = _EndAccount.SERVERPARTCODE;
                row["SHOPCODE"] = _EndAccount.SHOPCODE;
                row["MACHINECODE"] = _EndAccount.MACHINECODE;
                row["CHECK_ENDDATE"] = _EndAccount.ENDACCOUNT_DATE;
                row["CHECK_STARTDATE"] = _EndAccount.ENDACCOUNT_STARTDATE;
                dtCheckAccount.Rows.Add(row);
            }
        }

        /// <summary>
        /// 插入数据结账补录表
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="_EndAccountNew"></param>
        /// <param name="dtCheckAccount"></param>
        public static void InsertCheckAccount(Transaction _Transaction, EndAccountNew _EndAccountNew, DataTable dtCheckAccount)
        {
            var checkAccountFLAG = (int)CheckAccountFLAG.CHECK_INSERT; //补录标识

            // These are the same rules as the EndAccount overload, but keyed on ENDDATE and
            // STARTDATE, with ENDACCOUNT_TYPE taking the place of FLAG.
            if (dtCheckAccount == null || (dtCheckAccount != null && dtCheckAccount.Select("SERVERPARTCODE = '" + _EndAccountNew.SERVERPARTCODE
                + "' AND SHOPCODE = '" + _EndAccountNew.SHOPCODE
                + "' AND MACHINECODE = '" + _EndAccountNew.MACHINECODE
                + "' AND CHECK_ENDDATE = '" + _EndAccountNew.ENDDATE
                + "' AND CHECK_STARTDATE = '" + _EndAccountNew.STARTDATE + "'").Length == 0))
            {
                InsertCheckInfo(_Transaction, _EndAccountNew);
                var row = dtCheckAccount.NewRow();
                row["SERVERPARTCODE"] = _EndAccountNew.SERVERPARTCODE;
                row["SHOPCODE"] = _EndAccountNew.SHOPCODE;
                row["MACHINECODE"] = _EndAccountNew.MACHINECODE;
                row["CHECK_ENDDATE"] = _EndAccountNew.ENDDATE;
                row["CHECK_STARTDATE"] = _EndAccountNew.STARTDATE;
                dtCheckAccount.Rows.Add(row);
            }
            else if (!string.IsNullOrEmpty(_EndAccountNew.ENDACCOUNT_CODE) && dtCheckAccount.Select("CHECKACCOUNT_CODE = '" + _EndAccountNew.ENDACCOUNT_CODE + "'").Length == 0)
            {
                if (_EndAccountNew.ENDACCOUNT_TYPE == checkAccountFLAG && dtCheckAccount.Select("SERVERPARTCODE = '" + _EndAccountNew.SERVERPARTCODE
                + "' AND SHOPCODE = '" + _EndAccountNew.SHOPCODE
                + "' AND MACHINECODE = '" + _EndAccountNew.MACHINECODE
                + "' AND CHECK_ENDDATE = '" + _EndAccountNew.ENDDATE
                + "' AND CHECK_STARTDATE = '" + _EndAccountNew.STARTDATE
                + "' AND CHECK_TYPE = '稽核补录' ").Length != 0)
                {
                    return;
                }
                InsertCheckInfo(_Transaction, _EndAccountNew);
                var row = dtCheckAccount.NewRow();
                row["SERVERPARTCODE"] = _EndAccountNew.SERVERPARTCODE;
                row["SHOPCODE"] = _EndAccountNew.SHOPCODE;
                row["MACHINECODE"] = _EndAccountNew.MACHINECODE;
                row["CHECK_ENDDATE"] = _EndAccountNew.ENDDATE;
                row["CHECK_STARTDATE"] = _EndAccountNew.STARTDATE;
                dtCheckAccount.Rows.Add(row);
            }
        }

        /// <summary>
        /// Returns true whenever it returns, because bRet is never set to false; problems from the
        /// calls below surface only as exceptions. Blank JSON and DataType values other than the
        /// two cases do nothing.
        /// </summary>
        public static bool UploadEndaccount(Transaction _Transaction, string JsonString, int DataType)
        {
            var FLAG = (int)EndAccountType.NORMAL_SAVE; //正常存储
            var CHECK_FLAG = (int)EndAccountType.CHECK_SAVE; //稽核存储
            var DATA_FLAG = (int)EndAccountType.ENDACCOUNT_DAILY_SAVE; //每日数据存储
            var CHECK_INSERT = (int)CheckAccountFLAG.CHECK_INSERT;//稽核补录
            bool bRet = true;
            if (!string.IsNullOrWhiteSpace(JsonString))
            {
                switch (DataType)
                {
                    case (int)DataUpLoadType.ENDACCOUNT_FINISHED: //结账信息
                        var lstEndAccount = JsonHelper.JSONStringToListUTC<AlsaRen.Common.Model.Transfer.EndAccount>(JsonString);
                        if (lstEndAccount != null && lstEndAccount.Count > 0)
                        {
                            // The lookup window runs from the earliest to the latest end date in
                            // the batch; Min and Max ignore null dates. A window edge that is null
                            // or DateTime.MinValue falls back to the current time, so a batch
                            // whose dates are all null uses now for both edges.
                            var START_DATE = lstEndAccount.Min(p => p.ENDACCOUNT_DATE);
                            if (!START_DATE.HasValue || START_DATE.Value == DateTime.MinValue)
                            {
                                START_DATE = DateTime.Now;
                            }
                            var END_DATE = lstEndAccount.Max(p => p.ENDACCOUNT_DATE);
                            if (!END_DATE.HasValue || END_DATE.Value == DateTime.MinValue)
                            {
                                END_DATE = DateTime.Now;
                            }
                            // The three lookup tables are loaded once for the batch's distinct
                            // service-area codes and the window. Every insert in the loop then
                            // shares them, reading from and appending to them.
                            var ServerpartCode = GetServerpartCodeList(lstEndAccount.Select(p => p.SERVERPARTCODE).Distinct().ToArray());
                            var dtEndAccountData = GetEndAccountData(_Transaction, ServerpartCode, START_DATE.Value.ToString("yyyy/MM/dd HH:mm:ss"), END_DATE.Value.ToString("yyyy/MM/dd HH:mm:ss")); //临时结账数据
                            var dtEndAccountDataDaily = GetEndAccountDataDaily(_Transaction, ServerpartCode, START_DATE.Value.ToString("yyyy/MM/dd HH:mm:ss"), END_DATE.Value.ToString("yyyy/MM/dd HH:mm:ss")); //正式结账数据
                            var dtCheckAccount = GetCheckAccountData(_Transaction, ServerpartCode, START_DATE.Value.ToString("yyyy/MM/dd HH:mm:ss"), END_DATE.Value.ToString("yyyy/MM/dd HH:mm:ss")); //稽核数据
                            var lstData = new List<EndAccount>(); //正常存储
                            var lstCheckData = new List<EndAccount>(); //稽核存储

                            foreach (var item in lstEndAccount)
                            {
                                // Records are sent by FLAG. The normal type goes to the settlement
                                // insert and is collected for posting; the daily type goes to the
                                // daily insert. Audit and audit supplementary-entry types go to
                                // the audit insert and are collected. Records of any other type
                                // are skipped.
                                if (item.FLAG == FLAG) //正常存储
                                {
                                    lstData.Add(item);
                                    InsertEndAccountData(_Transaction, item, dtEndAccountData);
                                }
                                else if (item.FLAG == DATA_FLAG) //每日数据存储
                                {
                                    InsertEndAccountDataDaily(_Transaction, item, dtEndAccountDataDaily);
                                }
                                else if (item.FLAG == CHECK_FLAG || item.FLAG == CHECK_INSERT) //稽核、稽核补录存储
                                {
                                    lstCheckData.Add(item);
                                    InsertCheckAccount(_Transaction, item, dtCheckAccount);
                                }
                            }
                            // Posting happens once, after every insert, and uses the lists built
                            // in the loop. Daily records are never posted, and either list may be
                            // empty.
                            PostEndAccountDate(lstData);
                            PostInspectionsDate(lstCheckData);
                        }

                        break;
                    // This case runs the same flow for the EndAccountNew shape: the window comes
                    // from ENDDATE and the routing from ENDACCOUNT_TYPE, compared against the same
                    // type values.
                    case (int)DataUpLoadType.NEWENDACCOUNT_FINISHED: //优化后结账信息
                        var lstNewEndAccount = JsonHelper.JSONStringToListUTC<EndAccountNew>(JsonString);
                        if (lstNewEndAccount != null && lstNewEndAccount.Count > 0)
                        {
                            var START_DATE = lstNewEndAccount.Min(p => p.ENDDATE);
                            if (!START_DATE.HasValue || START_DATE.Value == DateTime.MinValue)
                            {
                                START_DATE = DateTime.Now;
                            }
                            var END_DATE = lstNewEndAccount.Max(p => p.ENDDATE);
                            if (!END_DATE.HasValue || END_DATE.Value == DateTime.MinValue)
                            {
                                END_DATE = DateTime.Now;
                            }
                            var ServerpartCode = GetServerpartCodeList(lstNewEndAccount.Select(p => p.SERVERPARTCODE).Distinct().ToArray());
                            var dtEndAccountData = GetEndAccountData(_Transaction, ServerpartCode, START_DATE.Value.ToString("yyyy/MM/dd HH:mm:ss"), END_DATE.Value.ToString("yyyy/MM/dd HH:mm:ss")); //临时结账数据
                            var dtEndAccountDataDaily = GetEndAccountDataDaily(_Transaction, ServerpartCode, START_DATE.Value.ToString("yyyy/MM/dd HH:mm:ss"), END_DATE.Value.ToString("yyyy/MM/dd HH:mm:ss")); //正式结账数据
                            var dtCheckAccount = GetCheckAccountData(_Transaction, ServerpartCode, START_DATE.Value.ToString("yyyy/MM/dd HH:mm:ss"), END_DATE.Value.ToString("yyyy/MM/dd HH:mm:ss")); //稽核数据
                            var lstData = new List<EndAccountNew>(); //正常存储
                            var lstCheckData = new List<EndAccountNew>(); //稽核存储
                            foreach (var item in lstNewEndAccount)
                            {
                                if (item.ENDACCOUNT_TYPE == FLAG) //正常存储
                                {
                                    lstData.Add(item);
                                    InsertEndAccountData(_Transaction, item, dtEndAccountData);
                                }
                                else if (item.ENDACCOUNT_TYPE == DATA_FLAG) //每日数据存储
                                {
                                    InsertEndAccountDataDaily(_Transaction, item, dtEndAccountDataDaily);
                                }
                                else if (item.ENDACCOUNT_TYPE == CHECK_FLAG || item.ENDACCOUNT_TYPE == CHECK_INSERT) //稽核、稽核补录存储
                                {
                                    lstCheckData.Add(item);
                                    InsertCheckAccount(_Transaction, item, dtCheckAccount);
                                }
                            }
                            // The New variants of the posting calls take the EndAccountNew lists;
                            // the order matches the branch above, settlement first and audit
                            // second.
                            PostEndAccountNewDate(lstData);
                            PostInspectionsNewDate(lstCheckData);
                        }
                        break;
                    default:
                        break;
                }
            }
            return bRet;
        }

        /// <summary>
        /// Returns the T_PERSONSELL rows for the given service areas whose SELL_ENDDATE falls
        /// within the optional bounds.
        /// </summary>
        public static DataTable GetPersonSellData(Transaction _Transaction, string ServerepartCode, string LastTime, string EndTime)
        {
            var dtPersonSell = new DataTable();
            var sql = string.Empty;
            var strwhere = string.Empty;
            // ServerepartCode is spliced in unescaped as the body of the IN list, so it must
            // already be a ready-made, non-empty SQL list, such as the output of
            // GetServerpartCodeList.
            strwhere += $" AND SERVERPARTCODE IN ({ServerepartCode})";
            // Both bounds are inclusive and use the same date mask as the inserts. A blank bound
            // is omitted, so two blank bounds return every date for the listed service areas.
            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                strwhere += $" AND SELL_ENDDATE >= TO_DATE('{LastTime.Replace("'", "''")}','YYYY/MM/DD HH24:MI:SS')";
            }
            if (!string.IsNullOrWhiteSpace(EndTime))
            {
                strwhere += $" AND SELL_ENDDATE <= TO_DATE('{EndTime.Replace("'", "''")}','YYYY/MM/DD HH24:MI:SS')";
            }

            // The condition 1 = 1 lets every optional condition begin with AND.
            sql = string.Format(@"SELECT SERVERPART_ID,SERVERPARTCODE,SERVERPART_NAME,
    	            PROVINCE_CODE,SELL_ENDDATE,SELL_STARTDATE,SHOPCODE,SHOPNAME,
     	            MACHINECODE,CASHWORKER_CODE,CASHIER_NAME,TICKETCOUNT,CASH,
   	                TOTALCOUNT,TOTALSELLAMOUNT,TOTALOFFAMOUNT,CREDITCARD,TICKETBILL,
    	            VIPPERSON,COSTBILL,OTHERPAY,CASHPAY,DIFFERENT_PRICE,DOWNLOAD_DATE,VALID 
                FROM 
                    HIGHWAY_SELLDATA.T_PERSONSELL 
                WHERE 
                    1 = 1{0}", strwhere);
            // The query runs under the caller's transaction, and its result replaces the empty
            // table created at the top.
            dtPersonSell = new PERSONSELL(_Transaction).ExecuteDataTable(sql, null, 0, 0);
            return dtPersonSell;
        }
    }
}
