/*
 * Reads settlement and audit records for a set of service-area codes from Oracle tables and views,
 * and writes one audit record for each settlement passed in. The query builders share one pattern:
 * time bounds and codes are spliced into SQL text after EscapeSql doubles their single quotes, and
 * a fixed leading condition lets each optional filter begin with AND. GetServerpartCodeList builds
 * the quoted list that the readers place in their IN clause. InsertCheckInfo classifies the
 * settlement and resolves the cashier through GetCashierInfo. It then inserts the audit row,
 * updates earlier audit rows and the per-machine data version, and, for one flag value, posts a
 * message over HTTP.
 */
using System;
using System.Data;
using HZQR.Common;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using AlsaRen.Common.Model.Transfer;
using Newtonsoft.Json;
using AlsaRen.Common.Model;

namespace AlsaRen.Common
{
    public partial class DataUploadHelper
    {
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // Doubling each single quote keeps a value inside an SQL string literal, so O'Hara
            // becomes O''Hara. Null passes through unchanged, so the callers' IsNullOrWhiteSpace
            // checks still see it.
            return value == null ? null : value.Replace("'", "''");
        }

        public static string GetServerpartCodeList(string[] _ServerPartList)
        {
            // Builds the text of an SQL IN list: each code is trimmed, escaped and quoted, and a
            // comma goes before every entry after the first. For example, { " A1", "B'2" } gives
            // 'A1','B''2', and an empty array gives an empty string.
            string _Serverpart = "";
            foreach (string item in _ServerPartList)
            {
                // The first-entry test works because _Serverpart stays empty until an item is
                // added; every appended part starts with a quote, so afterwards it is never
                // whitespace.
                _Serverpart += (String.IsNullOrWhiteSpace(_Serverpart) ? "'" : ",'") + EscapeSql(item.Trim()) + "'";
            }
            return _Serverpart;
        }
        /// <summary>
        /// 拆分支付方式
        /// </summary>
        /// <param name="PAYMENT_DETAILS"></param>
        /// <param name="_WECHAT"></param>
        /// <param name="_ALIPAY"></param>
        /// <param name="_UNIONPAY"></param>
        /// <param name="_ONLINEPAY"></param>
        /// <param name="_BUSCOUPONS"></param>
        public static void SeparatePayType(string PAYMENT_DETAILS, ref decimal _WECHAT, ref decimal _ALIPAY, ref decimal _UNIONPAY, ref decimal _ONLINEPAY, ref decimal _BUSCOUPONS)
        {
            //WECHATPAY:35891.95,
            //ALIPAY:62921.03,
            //UNIONPAY:164356219.21,
            //ONLINEPAY:0,
            //BUSCOUPONS:0
            string[] _PayDetailArr = PAYMENT_DETAILS.Split(',');
            // Each comma-separated entry is read as NAME:value. The name is compared upper-cased,
            // so wechatpay and WECHATPAY both match, but surrounding spaces are not trimmed.
            foreach (string item in _PayDetailArr)
            {
                // Entries whose names match none of the five keys are ignored, and a key that
                // never appears leaves its ref argument as passed in. When a key repeats, the
                // later entry wins.
                if ("ALIPAY".Equals(item.Split(':')[0].ToUpper()))
                {
                    // TryParse writes zero to its target when the value text does not parse, so a
                    // malformed amount sets that total to 0 instead of keeping the caller's value.
                    Decimal.TryParse(item.Split(':')[1], out _ALIPAY);
                }
                if ("WECHATPAY".Equals(item.Split(':')[0].ToUpper()))
                {
                    Decimal.TryParse(item.Split(':')[1], out _WECHAT);
                }
                if ("UNIONPAY".Equals(item.Split(':')[0].ToUpper()))
                {
                    Decimal.TryParse(item.Split(':')[1], out _UNIONPAY);
                }
                if ("ONLINEPAY".Equals(item.Split(':')[0].ToUpper()))
                {
                    Decimal.TryParse(item.Split(':')[1], out _ONLINEPAY);
                }
                if ("BUSCOUPONS".Equals(item.Split(':')[0].ToUpper()))
                {
                    Decimal.TryParse(item.Split(':')[1], out _BUSCOUPONS);
                }
            }
        }
        /// <summary>
        /// 获取标记异常的结账数据
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <param name="EndTime"></param>
        /// <returns></returns>
        public static DataTable GetEndAccountData(Transaction _Transaction, string ServerepartCode, string LastTime, string EndTime)
        {
            DataTable _DataTable = new DataTable();
            // Only the two time strings are escaped here; they are spliced into TO_DATE literals
            // below.
            LastTime = EscapeSql(LastTime);
            EndTime = EscapeSql(EndTime);
            string _sql = "";
            //外层限定不明确，需要在第二个查询加限定词
            string _WhereSql = "";
            string _WhereSqlTwo = "";
            // ServerepartCode is placed as is, so it must already be a quoted, comma-separated
            // list such as GetServerpartCodeList returns.
            _WhereSql = _WhereSql + " AND SERVERPARTCODE IN (" + ServerepartCode + ")";
            _WhereSqlTwo = _WhereSqlTwo + " AND SERVERPARTCODE IN (" + ServerepartCode + ")";
            //上次抓取时间
            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                _WhereSql = _WhereSql + " AND ENDACCOUNT_DATE >= TO_DATE('" + LastTime + "','YYYY/MM/DD HH24:MI:SS')";
                // The second branch keeps only the date part before the first space, so its lower
                // bound is midnight of LastTime's day and takes in that day's earlier rows.
                _WhereSqlTwo = _WhereSqlTwo + " AND ENDACCOUNT_DATE >= TO_DATE('" + LastTime.Split(' ')[0] + "','YYYY/MM/DD')";
            }
            //抓取的结束时间
            if (!string.IsNullOrWhiteSpace(EndTime))
            {
                _WhereSql = _WhereSql + " AND ENDACCOUNT_DATE <= TO_DATE('" + EndTime + "','YYYY/MM/DD HH24:MI:SS')";
                // The upper bound here also becomes midnight at the start of EndTime's day,
                // because TO_DATE with a date-only mask yields 00:00:00.
                _WhereSqlTwo = _WhereSqlTwo + " AND ENDACCOUNT_DATE <= TO_DATE('" + EndTime.Split(' ')[0] + "','YYYY/MM/DD')";
            }
            // The two UNION ALL branches split rows by DIFFERENCE_REASON. NVL maps a null reason
            // to '1', so null rows fall in the first branch, while the second uses plain equality
            // and gets only rows whose reason is exactly '无结账信息'. No row appears in both. Dates
            // come back as text in YYYY/MM/DD HH24:MI:SS form.
            _sql = string.Format(@"SELECT ENDACCOUNT_ID,SERVERPART_ID,SERVERPARTCODE,SERVERPART_NAME,
                    TO_CHAR(ENDACCOUNT_DATE,'YYYY/MM/DD HH24:MI:SS') AS ENDACCOUNT_DATE,
                    TO_CHAR(ENDACCOUNT_STARTDATE,'YYYY/MM/DD HH24:MI:SS') AS ENDACCOUNT_STARTDATE,
                    SHOPCODE,SHOPNAME,MACHINECODE,VALID,DIFFERENCE_REASON 
                FROM 
                    HIGHWAY_SELLDATA.V_ALLENDACCOUNT 
                WHERE 
                    NVL(DIFFERENCE_REASON,'1') != '无结账信息'{0} 
                UNION ALL 
                SELECT ENDACCOUNT_ID,SERVERPART_ID,SERVERPARTCODE,SERVERPART_NAME,
                    TO_CHAR(ENDACCOUNT_DATE,'YYYY/MM/DD HH24:MI:SS') AS ENDACCOUNT_DATE,
                    TO_CHAR(ENDACCOUNT_STARTDATE,'YYYY/MM/DD HH24:MI:SS') AS ENDACCOUNT_STARTDATE,
                    SHOPCODE,SHOPNAME,MACHINECODE,VALID,DIFFERENCE_REASON 
                FROM 
                    HIGHWAY_SELLDATA.V_ALLENDACCOUNT 
                WHERE 
                    DIFFERENCE_REASON = '无结账信息'{1}", _WhereSql, _WhereSqlTwo);
            // The query runs through an ENDACCOUNT bound to the caller's transaction.
            return new ENDACCOUNT(_Transaction).ExecuteDataTable(_sql);
        }

        /// <summary>
        /// 获取日结数据
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <param name="EndTime"></param>
        /// <returns></returns>
        public static DataTable GetEndAccountDataDaily(Transaction _Transaction, string ServerepartCode, string LastTime, string EndTime)
        {
            DataTable _DataTable = new DataTable();
            LastTime = EscapeSql(LastTime);
            EndTime = EscapeSql(EndTime);

            string _sql = "";
            string _WhereSql = "";
            _WhereSql = _WhereSql + " AND SERVERPARTCODE IN (" + ServerepartCode + ")";
            //上次抓取时间
            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                // Both bounds are inclusive and either may be left out; with neither, only the
                // code list filters the rows.
                _WhereSql = _WhereSql + " AND ENDACCOUNT_DATE >= TO_DATE('" + LastTime + "','YYYY/MM/DD HH24:MI:SS')";
            }
            //抓取的结束时间
            if (!string.IsNullOrWhiteSpace(EndTime))
            {
                _WhereSql = _WhereSql + " AND ENDACCOUNT_DATE <= TO_DATE('" + EndTime + "','YYYY/MM/DD HH24:MI:SS')";
            }
            // Unlike GetEndAccountData, one full-timestamp window applies to every row, and the
            // date columns are returned as stored instead of as text. The 1 = 1 lets each appended
            // filter begin with AND.
            _sql = string.Format(@"SELECT ENDACCOUNT_ID,SERVERPART_ID,SERVERPARTCODE,SERVERPART_NAME,
                    ENDACCOUNT_DATE,STATISTICS_DATE,ENDACCOUNT_STARTDATE,SHOPCODE,SHOPNAME,MACHINECODE,
                    ENDPERSONCODE,TICKETCOUNT,TOTALCOUNT,TOTALSELLAMOUNT,TOTALOFFAMOUNT,
                    CASH,CREDITCARD,TICKETBILL,VIPPERSON,COSTBILL,OTHERPAY,CASHPAY_DOWNLORD,VALID 
                FROM 
                    HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY 
                WHERE 
                    1 = 1{0}", _WhereSql);

            return new ENDACCOUNT(_Transaction).ExecuteDataTable(_sql);
        }

        /// <summary>
        /// 获取稽核数据
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="LastTime"></param>
        /// <param name="EndTime"></param>
        /// <returns></returns>
        public static DataTable GetCheckAccountData(Transaction _Transaction, string ServerepartCode, string LastTime, string EndTime)
        {
            CHECKACCOUNT _CHECKACCOUNT = new CHECKACCOUNT(_Transaction);
            DataTable _DataTable = new DataTable();
            LastTime = EscapeSql(LastTime);
            EndTime = EscapeSql(EndTime);

            string _sql = "";
            string _WhereSql = "";
            _WhereSql = _WhereSql + " AND SERVERPARTCODE IN (" + ServerepartCode + ")";
            //上次抓取时间
            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                // The window is on CHECK_ENDDATE with both ends inclusive; an empty or whitespace
                // LastTime or EndTime drops that bound.
                _WhereSql = _WhereSql + " AND CHECK_ENDDATE >= TO_DATE('" + LastTime + "','YYYY/MM/DD HH24:MI:SS')";
            }//抓取的结束时间
            if (!string.IsNullOrWhiteSpace(EndTime))
            {
                _WhereSql = _WhereSql + " AND CHECK_ENDDATE <= TO_DATE('" + EndTime + "','YYYY/MM/DD HH24:MI:SS')";
            }
            // Interpolation puts the collected filters after 1 = 1. ServerepartCode is again
            // expected as a ready quoted list.
            _sql = $@"
                SELECT 
                    CHECKACCOUNT_ID,SERVERPART_ID,SERVERPARTCODE,SERVERPART_NAME,CHECK_TYPE,
                    CHECK_ENDDATE,CHECK_STARTDATE,SERVERPARTSHOP_ID,SHOPCODE,SHOPNAME,MACHINECODE,
                    CHECKACCOUNT_CODE
                FROM 
                    HIGHWAY_SELLDATA.T_CHECKACCOUNT 
                WHERE 
                    1 = 1{_WhereSql}";

            return _CHECKACCOUNT.ExecuteDataTable(_sql);
        }
        /// <summary>
        /// 获取收费员信息
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerpartCode"></param>
        /// <param name="CashierCode"></param>
        /// <param name="CashierName"></param>
        /// <returns></returns>
        public static DataTable GetCashierInfo(Transaction _Transaction, string ServerpartCode, string CashierCode, string CashierName, string CheckType = "")
        {
            DataTable _DataTable = new DataTable();
            // All four inputs are escaped before splicing. CashierCode must not be null, because
            // it is upper-cased below.
            ServerpartCode = EscapeSql(ServerpartCode);
            CashierCode = EscapeSql(CashierCode);
            CashierName = EscapeSql(CashierName);
            CheckType = EscapeSql(CheckType);
            SERVERPART _SERVERPART = new SERVERPART(_Transaction);
            // The LEFT JOIN returns the service-area row even when no cashier matches the login,
            // which is compared upper-cased on both sides. In that case the C columns are null,
            // both LIKE tests fail, CHECK_TYPE falls back to CheckType and CASHWORKER_NAME falls
            // back to CashierName. With a match, a name containing '公司' or '区域' picks that audit
            // type; otherwise the cashier's POST is used. An unknown service-area code yields no
            // rows, and several matching cashiers yield several rows.
            return _SERVERPART.ExecuteDataTable(@"
                SELECT 
                    A.SERVERPART_ID,A.SERVERPART_CODE,A.SERVERPART_NAME,A.PROVINCE_CODE,
                    CASE WHEN C.CASHWORKER_NAME LIKE '%公司%' THEN '公司稽查' 
                        WHEN C.CASHWORKER_NAME LIKE '%区域%' THEN '区域稽查' 
                        ELSE NVL(C.POST,'" + CheckType + @"') END AS CHECK_TYPE,
                    NVL(C.CASHWORKER_NAME,'" + CashierName + @"') AS CASHWORKER_NAME
                FROM 
                    HIGHWAY_STORAGE.T_SERVERPART A 
                LEFT JOIN
	                HIGHWAY_STORAGE.T_CASHWORKER C 
                ON 
                    A.SERVERPART_ID = C.SERVERPART_ID AND 
                    UPPER(C.CASHWORKER_LOGINNAME) = '" + CashierCode.ToUpper() + @"' 
                WHERE 
                    A.SERVERPART_CODE = '" + ServerpartCode + @"'");
        }

        /// <summary>
        /// 写入稽核数据
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="_EndAccount"></param>
        public static void InsertCheckInfo(Transaction _Transaction, EndAccount _EndAccount)
        {
            // Flag 6 marks a supplementary audit entry and flag 5 requests the message push at the
            // end; other FLAG values only insert and update.
            int FLAG_SUPPLEMENT = 6;
            int FLAG_PUSH = 5;
            decimal _WECHAT = new Decimal();
            decimal _ALIPAY = new Decimal();
            decimal _UNIONPAY = new Decimal();
            decimal _ONLINEPAY = new Decimal();
            decimal _BUSCOUPONS = new Decimal();
            if (!string.IsNullOrWhiteSpace(_EndAccount.PAYMENT_DETAILS))
            {
                //拆分出不同的支付方式
                SeparatePayType(_EndAccount.PAYMENT_DETAILS, ref _WECHAT, ref _ALIPAY, ref _UNIONPAY, ref _ONLINEPAY, ref _BUSCOUPONS);
            }

            // The starting audit type and name come from the flag or the settlement person's code;
            // the cashier lookup below may replace both.
            string _CheckType = "";
            string _CashierName = "";

            //稽核补录数据
            if (_EndAccount.FLAG == FLAG_SUPPLEMENT)
            {
                // A supplementary entry keeps this type even after the cashier lookup, and it
                // starts with an empty cashier name.
                _CheckType = "稽核补录";
            }
            else if (!string.IsNullOrWhiteSpace(_EndAccount.ENDPERSONCODE))
            {
                // Codes are matched upper-cased. The shared check accounts get fixed names, ZN9999
                // keeps the settlement's own cashier name, and any other code is treated as an
                // on-site audit with no preset name.
                switch (_EndAccount.ENDPERSONCODE.ToUpper())
                {
                    case "ZN9999":
                        _CashierName = _EndAccount.CASHIER_NAME;
                        _CheckType = "智能稽查";
                        break;
                    case "G9999"://公司自查账号
                        _CashierName = "公司自查";
                        _CheckType = "公司稽查";
                        break;
                    case "Q9999"://区域自查账号
                        _CashierName = "区域自查";
                        _CheckType = "区域稽查";
                        break;
                    case "F9999"://服务区自查账号
                        _CashierName = "服务区自查";
                        _CheckType = "现场稽查";
                        break;
                    case "S9999":
                        _CashierName = "扫码稽查";
                        _CheckType = "扫码稽查";
                        break;
                    default:
                        _CheckType = "现场稽查";
                        break;
                }
            }

            //获取主键ID
            ENDACCOUNT _ENDACCOUNT = new ENDACCOUNT(_Transaction);
            // The next sequence value is taken before the insert, so the same ID can be written to
            // CHECKACCOUNT_ID and later sent as CheckAccount_Id in the push message.
            DataTable _DataTable = _ENDACCOUNT.ExecuteDataTable("SELECT HIGHWAY_SELLDATA.SEQ_ENDACCOUNT.NEXTVAL FROM DUAL");
            DataTable _CashierDT = new DataTable();
            if (!string.IsNullOrWhiteSpace(_EndAccount.ENDPERSONCODE))
            {
                //获取收费员姓名 区分自查与补录
                _CashierDT = GetCashierInfo(_Transaction, _EndAccount.SERVERPARTCODE, _EndAccount.ENDPERSONCODE, _CashierName, _CheckType);
                // Trace for G9999 with no cashier row: the lookup returns CHECK_TYPE '公司稽查' and
                // CASHWORKER_NAME '公司自查' from the passed fallbacks, so nothing changes. In the
                // default case the fallback name is empty, which Oracle treats as null, so the
                // cell reads as an empty string and the switch result stays. Only row 0 of the
                // lookup is used.
                if (_CashierDT.Rows.Count > 0 && !String.IsNullOrEmpty(_CashierDT.Rows[0]["CASHWORKER_NAME"].ToString()))
                {
                    if (_EndAccount.FLAG != FLAG_SUPPLEMENT)
                        _CheckType = _CashierDT.Rows[0]["CHECK_TYPE"].ToString();
                    _CashierName = _CashierDT.Rows[0]["CASHWORKER_NAME"].ToString();
                }
            }

            // INSERT ... SELECT takes the service-area and shop columns from matching T_SERVERPART
            // and T_SERVERPARTSHOP rows. If no shop matches SERVERPARTCODE and SHOPCODE, nothing
            // is inserted and ExecuteNonQuery returns 0. The ID and placeholders 8 to 19 are
            // numeric and go in unquoted.
            string _sql = @"INSERT INTO HIGHWAY_SELLDATA.T_CHECKACCOUNT (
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
                        {18},{19},SYSDATE,1,'{20}'
                    FROM 
                        HIGHWAY_STORAGE.T_SERVERPART A, 
					    HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID AND 
                        A.SERVERPART_CODE = '{21}' AND B.SHOPCODE = '{22}'";
            // string.Format renders the two dates with the current culture's default DateTime
            // pattern, which has to fit the TO_DATE mask YYYY/MM/DD HH24:MI:SS. CREDITCARD
            // receives INTERNALPAY when that is positive. DIFFERENT_PRICE is CASHPAY minus CASH,
            // so CASHPAY 120 and CASH 100 store 20.
            _sql = string.Format(_sql,
                _DataTable.Rows[0][0],//CHECKACCOUNT_ID
                _EndAccount.ENDACCOUNT_DATE,
                _EndAccount.ENDACCOUNT_STARTDATE,
                EscapeSql(_EndAccount.MACHINECODE),
                EscapeSql(_CheckType),
                string.IsNullOrWhiteSpace(_EndAccount.ENDPERSONCODE) ? "" : EscapeSql(_EndAccount.ENDPERSONCODE.ToUpper()), //CHECKPERSON_CODE
                EscapeSql(_CashierName),
                EscapeSql(_EndAccount.CASHIER_NAME),
                _EndAccount.TICKETCOUNT,
                _EndAccount.TOTALCOUNT,
                _EndAccount.TOTALSELLAMOUNT,
                _EndAccount.TOTALOFFAMOUNT,
                _EndAccount.CASH,
                _EndAccount.INTERNALPAY > 0 ? _EndAccount.INTERNALPAY : _EndAccount.CREDITCARD,
                _EndAccount.TICKETBILL,
                _EndAccount.VIPPERSON,
                _EndAccount.COSTBILL,
                _EndAccount.OTHERPAY,
                _EndAccount.CASHPAY,
                _EndAccount.CASHPAY - _EndAccount.CASH,
                EscapeSql(Convert.ToString(_EndAccount.ENDACCOUNT_CODE)),
                EscapeSql(_EndAccount.SERVERPARTCODE),
                EscapeSql(_EndAccount.SHOPCODE));

            // Everything after this runs only when the insert wrote a row, so a settlement whose
            // shop is not found triggers no updates and no push.
            if (_ENDACCOUNT.ExecuteNonQuery(_sql) > 0)
            {
                #region 稽核补录数据更新原稽核记录

                if (_EndAccount.FLAG == FLAG_SUPPLEMENT)
                {
                    //查询填入补录金额以便日前报表数据比对
                    CHECKACCOUNT _CHECKACCOUNT = new CHECKACCOUNT(_Transaction);
                    // Earlier non-supplement audit rows for the same service area, shop and
                    // machine, with exactly the same end time, are updated. Their state becomes 1
                    // when their DIFFERENT_PRICE is positive and 2 otherwise, and REPLENISH_AMOUNT
                    // is set to this entry's CASH.
                    foreach (CHECKACCOUNT _CHECKACCOUNT2 in _CHECKACCOUNT.FillCollection(@" 
                        WHERE SERVERPARTCODE = '" + EscapeSql(_EndAccount.SERVERPARTCODE) + "' AND SHOPCODE = '" + EscapeSql(_EndAccount.SHOPCODE) + @"' AND 
                            MACHINECODE = '" + EscapeSql(_EndAccount.MACHINECODE) + @"' AND CHECK_TYPE != '稽核补录' AND CHECK_ENDDATE = 
                            TO_DATE('" + _EndAccount.ENDACCOUNT_DATE + @"','YYYY/MM/DD HH24:MI:SS')"))
                    {
                        if (_CHECKACCOUNT2.DIFFERENT_PRICE > 0)
                        {
                            _CHECKACCOUNT2.CHECK_STATE = 1;
                        }
                        else
                        {
                            _CHECKACCOUNT2.CHECK_STATE = 2;
                        }
                        //填入补收金额
                        _CHECKACCOUNT2.REPLENISH_AMOUNT = _EndAccount.CASH.TryParseToDouble(0);
                        // Each matched row is written back on its own.
                        _CHECKACCOUNT2.Update();
                    }
                }
                //检查更新时间
                string upSql = $"SELECT DATAVERSION_ID,DATAVERSION FROM HIGHWAY_EXCHANGE.T_DATAVERSION WHERE " +
                    $"SERVERPARTCODE='{EscapeSql(_EndAccount.SERVERPARTCODE)}' AND " +
                    $"SHOPCODE='{EscapeSql(_EndAccount.SHOPCODE)}' " +
                    $"AND MACHINECODE='{EscapeSql(_EndAccount.MACHINECODE)}' " +
                    $"AND TABLENAME='T_CHECKACCOUNT'";
                // T_DATAVERSION holds one version per service area, shop, machine and table name;
                // for T_CHECKACCOUNT the version is the latest settlement end time seen.
                DataTable upSqlDt = _ENDACCOUNT.ExecuteDataTable(upSql);
                string str = "";
                // With no row yet, a new one is inserted with this end time. Otherwise the stored
                // version moves forward only when this end time is later, so an older settlement
                // arriving afterwards never lowers it. An equal or earlier time leaves str empty
                // and skips the write.
                if (upSqlDt == null || upSqlDt.Rows.Count == 0)
                {
                    str = $@"INSERT INTO HIGHWAY_EXCHANGE.T_DATAVERSION (
                                DATAVERSION_ID,SERVERPARTCODE,SHOPCODE,MACHINECODE,TABLENAME,DATAVERSION)
                            VALUES (HIGHWAY_EXCHANGE.SEQ_DATAVERSION.NEXTVAL,
                                '{EscapeSql(_EndAccount.SERVERPARTCODE)}','{EscapeSql(_EndAccount.SHOPCODE)}','{EscapeSql(_EndAccount.MACHINECODE)}','T_CHECKACCOUNT',TO_DATE('{_EndAccount.ENDACCOUNT_DATE}','YYYY-MM-DD HH24:MI:SS'))";
                }
                else if (_EndAccount.ENDACCOUNT_DATE.HasValue &&
                    _EndAccount.ENDACCOUNT_DATE > Convert.ToDateTime(upSqlDt.Rows[0][1].ToString()))
                {
                    str = $@"update HIGHWAY_EXCHANGE.T_DATAVERSION set DATAVERSION=TO_DATE('{_EndAccount.ENDACCOUNT_DATE}','YYYY-MM-DD HH24:MI:SS') 
                                WHERE DATAVERSION_ID='{upSqlDt.Rows[0][0]}'";
                }

                if (str != "")
                {
                    _ENDACCOUNT.ExecuteNonQuery(str);
                }
                // The lookup table is cleared and disposed once the version write has been
                // decided.
                if (upSqlDt != null)
                {
                    upSqlDt.Clear();
                    upSqlDt.Dispose();
                }
                //调用接口推送稽核消息
                if (_EndAccount.FLAG == FLAG_PUSH)
                {
                    // Only flag 5 sends the push. The type code is chosen from the type text;
                    // types not listed here, such as 稽核补录, 扫码稽查 or a POST value from the lookup,
                    // leave AuditTypeCode unset by this method.
                    AuditInfo _AuditInfo = new AuditInfo();
                    _AuditInfo.AuditType = _CheckType;
                    switch (_CheckType)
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

                    _AuditInfo.BankPay = (decimal)_EndAccount.CREDITCARD;
                    _AuditInfo.CashPay = (decimal)_EndAccount.CASH;
                    _AuditInfo.CheckAccount_Id = _DataTable.Rows[0][0].TryParseToInt(0);//稽核账目id,用以区分H5稽核报告ID
                    _AuditInfo.ContributionAmount = (decimal)_EndAccount.CASHPAY;
                    _AuditInfo.CouponPay = (decimal)_EndAccount.COSTBILL;
                    // The (DateTime) casts here and for StartDate require both settlement dates to
                    // have values.
                    _AuditInfo.EndDate = (DateTime)_EndAccount.ENDACCOUNT_DATE;
                    _AuditInfo.MachineCode = _EndAccount.MACHINECODE;
                    _AuditInfo.MemberPay = (decimal)_EndAccount.VIPPERSON;
                    // Mobile pay is the sum of TICKETBILL and OTHERPAY, so 30 and 5 give 35.
                    _AuditInfo.MobilePay = (decimal)_EndAccount.TICKETBILL + (decimal)_EndAccount.OTHERPAY;
                    _AuditInfo.PersonCode = _EndAccount.CASHIER_CODE;
                    _AuditInfo.PersonName = _EndAccount.CASHIER_NAME;
                    _AuditInfo.ServerpartCode = _EndAccount.SERVERPARTCODE;
                    _AuditInfo.ShopCode = _EndAccount.SHOPCODE;
                    _AuditInfo.StartDate = (DateTime)_EndAccount.ENDACCOUNT_STARTDATE;
                    _AuditInfo.TicketCount = (decimal)_EndAccount.TICKETCOUNT;
                    _AuditInfo.TotalAmount = (decimal)_EndAccount.TOTALSELLAMOUNT;
                    _AuditInfo.TotalCount = (decimal)_EndAccount.TOTALCOUNT;
                    _AuditInfo.TotalOffAmount = (decimal)_EndAccount.TOTALOFFAMOUNT;
                    // The body is form-style, with the action name and the whole AuditInfo
                    // serialized to JSON by Newtonsoft.Json.
                    string _Para = "action_type=sendAuditMessageByWechat&AuditInfo=" + JsonConvert.SerializeObject(_AuditInfo);

                    LogUtil.WriteLog("稽核推送参数:" + _Para);
                    // The reply is only written to the log and is not checked here.
                    string _Result = HttpUtil.HttpUrlPost(_Para, @"http://merchant.example/Coop.Merchant/Handler/handler_ajax.ashx", @"application/x-www-form-urlencoded");
                    LogUtil.WriteLog("稽核推送:" + _Result);
                }
                #endregion
            }
        }
    }
}
