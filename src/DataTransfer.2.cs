/*
 * Builds and runs SQL for a data-exchange service. It reads configuration, end-of-day account,
 * daily account and check-account rows filtered by service-area code and a time window, and it
 * writes supplementary check-account records. Query methods build WHERE fragments from caller
 * strings, passing them through EscapeSqlText or QuoteServerpartCodes before splicing, and run the
 * text through a business object bound to the caller's Transaction. InsertCheckInfo chains the
 * helpers: it resolves a check type and worker name through GetCashierInfo, draws a sequence id,
 * and inserts the row. It then updates matching earlier checks, moves the T_DATAVERSION marker for
 * the machine forward, and may post an audit message over HTTP.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using AlsaRen.Common.Model;
using AlsaRen.Common.Model.Transfer;
using SuperMap.RealEstate.ServiceModel;
using HZQR.Common;
using System.Data.Common;
using StackExchange.Redis;

namespace AlsaRen.Common
{
    /// <summary>
    /// 数据传输类
    /// </summary>
    public partial class DataTransfer
    {
        /// <summary>
        /// 获取配置信息
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <param name="StartNum"></param>
        /// <param name="EndNum"></param>
        /// <returns></returns>
        public static DataTable GetConfiguration(Transaction _Transaction, string ServerepartCode, string LastTime, int? StartNum = null, int? EndNum = null)
        {
            DataTable _ResultTable = new DataTable();
            string StrSql = "";

            string Condition = "";
            // The service-area code is always matched exactly, so a null or empty code becomes
            // SERVERPARTCODE = '' rather than dropping the filter.
            Condition += " AND SERVERPARTCODE = '" + EscapeSqlText(ServerepartCode) + "'";
            // Without LastTime every configuration row of the service area is returned. With it,
            // the comparison is strict, so a row stamped exactly at LastTime is not returned
            // again.
            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                Condition += " AND CONFIGURATION_DATE > TO_DATE('" + EscapeSqlText(LastTime) + "','YYYY/MM/DD HH24:MI:SS')";
            }

            StrSql = string.Format(@"SELECT CONFIGURATION_ID,SERVERPART_ID,SERVERPARTCODE,SERVERPARTSHOP_ID,SHOPCODE,
                    MACHINECODE,MACADDRESS,CONFIGURATION_NAME,CONFIGURATION_VALUES,CONFIGURATION_DATE,CONFIGURATION_DESC 
                FROM 
                    HIGHWAY_EXCHANGE.T_CONFIGURATION 
                WHERE 
                    1 = 1{0}", Condition);

            // The ORDER BY is added only when both page bounds are given, so paged calls to
            // CommonHelper.GetPageSql see rows in a fixed order by date and then id. Unpaged calls
            // get no ordering.
            if (StartNum != null && EndNum != null)
            {
                StrSql += " ORDER BY CONFIGURATION_DATE,CONFIGURATION_ID";
            }
            StrSql = CommonHelper.GetPageSql(StrSql, StartNum, EndNum);
            _ResultTable = new SuperMap.RealEstate.ExchangeData.Business.CONFIGURATION(_Transaction).ExecuteDataTable(StrSql);
            return _ResultTable;
        }

        /// <summary>
        /// 获取服务区编码集，多个编码以单引号包含
        /// </summary>
        /// <param name="_ServerPartList"></param>
        /// <returns></returns>
        public static string GetServerpartCodeList(string[] _ServerPartList)
        {
            // The result is built by appending; an empty array returns an empty string.
            string ServerpartCodes = "";
            foreach (string ServerCode in _ServerPartList)
            {
                // The first code gets no leading comma because the accumulator is still empty. For
                // example, {"01", " 02 "} becomes '01','02', since each code is trimmed and any
                // single quote inside it is doubled.
                ServerpartCodes += (string.IsNullOrWhiteSpace(ServerpartCodes) ? "'" : ",'") + EscapeSqlText(ServerCode.Trim()) + "'";
            }
            return ServerpartCodes;
        }

        /// <summary>
        /// 日结账中支付方式分割
        /// </summary>
        public static void SeparatePayType(string PAYMENT_DETAILS, ref decimal _WECHAT, ref decimal _ALIPAY,
            ref decimal _UNIONPAY, ref decimal _ONLINEPAY, ref decimal _BUSCOUPONS)
        {
            // PAYMENT_DETAILS is read as comma-separated NAME:amount pairs, with names compared
            // case-insensitively. Names other than the five known ones are ignored, and a later
            // pair with the same name overwrites an earlier one.
            string[] _PayTypeList = PAYMENT_DETAILS.Split(new char[] { ',' });
            foreach (string PayDetail in _PayTypeList)
            {
                if ("ALIPAY".Equals(PayDetail.Split(new char[] { ':' })[0].ToUpper()))
                {
                    // decimal.TryParse writes 0 into the ref value when the amount text does not
                    // parse, so a malformed amount resets that payment type to zero instead of
                    // leaving its previous value.
                    decimal.TryParse(PayDetail.Split(new char[] { ':' })[1], out _ALIPAY);
                }
                if ("WECHATPAY".Equals(PayDetail.Split(new char[] { ':' })[0].ToUpper()))
                {
                    decimal.TryParse(PayDetail.Split(new char[] { ':' })[1], out _WECHAT);
                }
                if ("UNIONPAY".Equals(PayDetail.Split(new char[] { ':' })[0].ToUpper()))
                {
                    decimal.TryParse(PayDetail.Split(new char[] { ':' })[1], out _UNIONPAY);
                }
                if ("ONLINEPAY".Equals(PayDetail.Split(new char[] { ':' })[0].ToUpper()))
                {
                    decimal.TryParse(PayDetail.Split(new char[] { ':' })[1], out _ONLINEPAY);
                }
                if ("BUSCOUPONS".Equals(PayDetail.Split(new char[] { ':' })[0].ToUpper()))
                {
                    decimal.TryParse(PayDetail.Split(new char[] { ':' })[1], out _BUSCOUPONS);
                }
            }
        }

        /// <summary>
        /// 获取结账数据（包含日结账和补单数据）
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <returns></returns>
        public static DataTable GetEndAccountData(Transaction _Transaction, string ServerepartCode, string LastTime, string EndTime)
        {
            DataTable _ResultTable = new DataTable();
            string StrSql = "";

            string Condition = "";
            string Condition_new = "";

            // Both halves of the UNION share the same service-area filter. ServerepartCode may
            // hold several comma-separated codes, with or without quotes, which
            // QuoteServerpartCodes normalises for the IN list.
            Condition += " AND SERVERPARTCODE IN (" + QuoteServerpartCodes(ServerepartCode) + ")";
            Condition_new += " AND SERVERPARTCODE IN (" + QuoteServerpartCodes(ServerepartCode) + ")";

            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                Condition += " AND ENDACCOUNT_DATE >= TO_DATE('" + EscapeSqlText(LastTime) + "','YYYY/MM/DD HH24:MI:SS')";
                // Rows whose reason is '无结账信息' are filtered on the date part only: the text before
                // the first space of LastTime or EndTime, compared with a YYYY/MM/DD mask. A time
                // value "D T" therefore matches the whole of day D for these rows, while the other
                // rows keep the full timestamp bounds.
                Condition_new += " AND ENDACCOUNT_DATE >= TO_DATE('" + EscapeSqlText(LastTime.Split(' ')[0]) + "','YYYY/MM/DD')";
            }
            if (!string.IsNullOrWhiteSpace(EndTime))
            {
                Condition += " AND ENDACCOUNT_DATE <= TO_DATE('" + EscapeSqlText(EndTime) + "','YYYY/MM/DD HH24:MI:SS')";
                Condition_new += " AND ENDACCOUNT_DATE <= TO_DATE('" + EscapeSqlText(EndTime.Split(' ')[0]) + "','YYYY/MM/DD')";
            }

            // NVL maps a null DIFFERENCE_REASON to '1', so rows with no reason fall into the first
            // half. Every row lands in exactly one half, and both halves return dates as
            // YYYY/MM/DD HH24:MI:SS text.
            StrSql = string.Format(@"SELECT ENDACCOUNT_ID,SERVERPART_ID,SERVERPARTCODE,SERVERPART_NAME,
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
                    DIFFERENCE_REASON = '无结账信息'{1}", Condition, Condition_new);

            _ResultTable = new SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT(_Transaction).ExecuteDataTable(StrSql);
            return _ResultTable;
        }
        /// <summary>
        /// 获取结账日结账数据
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <returns></returns>
        public static DataTable GetEndAccountDataDaily(Transaction _Transaction, string ServerepartCode, string LastTime, string EndTime)
        {
            DataTable _ResultTable = new DataTable();
            string StrSql = "";

            string Condition = "";

            // Same code handling as GetEndAccountData. Both time bounds here are inclusive full
            // timestamps on ENDACCOUNT_DATE, and the table queried is T_ENDACCOUNT_DAILY.
            Condition += " AND SERVERPARTCODE IN (" + QuoteServerpartCodes(ServerepartCode) + ")";

            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                Condition += " AND ENDACCOUNT_DATE >= TO_DATE('" + EscapeSqlText(LastTime) + "','YYYY/MM/DD HH24:MI:SS')";
            }
            if (!string.IsNullOrWhiteSpace(EndTime))
            {
                Condition += " AND ENDACCOUNT_DATE <= TO_DATE('" + EscapeSqlText(EndTime) + "','YYYY/MM/DD HH24:MI:SS')";
            }

            StrSql = string.Format(@"SELECT ENDACCOUNT_ID,SERVERPART_ID,SERVERPARTCODE,SERVERPART_NAME,
                    ENDACCOUNT_DATE,STATISTICS_DATE,ENDACCOUNT_STARTDATE,SHOPCODE,SHOPNAME,MACHINECODE,
                    ENDPERSONCODE,TICKETCOUNT,TOTALCOUNT,TOTALSELLAMOUNT,TOTALOFFAMOUNT,
                    CASH,CREDITCARD,TICKETBILL,VIPPERSON,COSTBILL,OTHERPAY,CASHPAY_DOWNLORD,VALID 
                FROM 
                    HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY 
                WHERE 
                    1 = 1{0}", Condition);

            _ResultTable = new SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT(_Transaction).ExecuteDataTable(StrSql);
            return _ResultTable;
        }
        /// <summary>
        /// 获取稽核结账数据
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <returns></returns>
        public static DataTable GetCheckAccountData(Transaction _Transaction, string ServerepartCode, string LastTime, string EndTime)
        {
            DataTable _ResultTable = new DataTable();
            string StrSql = "";

            string Condition = "";
            // Filters check-account rows by CHECK_ENDDATE rather than the start date. Both bounds
            // are inclusive, and either bound may be left blank to leave that side open.
            Condition += " AND SERVERPARTCODE IN (" + QuoteServerpartCodes(ServerepartCode) + ")";

            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                Condition += " AND CHECK_ENDDATE >= TO_DATE('" + EscapeSqlText(LastTime) + "','YYYY/MM/DD HH24:MI:SS')";
            }
            if (!string.IsNullOrWhiteSpace(EndTime))
            {
                Condition += " AND CHECK_ENDDATE <= TO_DATE('" + EscapeSqlText(EndTime) + "','YYYY/MM/DD HH24:MI:SS')";
            }

            StrSql = string.Format(@"
                SELECT 
                    CHECKACCOUNT_ID,SERVERPART_ID,SERVERPARTCODE,SERVERPART_NAME,CHECK_TYPE,
                    CHECK_ENDDATE,CHECK_STARTDATE,SERVERPARTSHOP_ID,SHOPCODE,SHOPNAME,MACHINECODE,
                    CHECKACCOUNT_CODE
                FROM 
                    HIGHWAY_SELLDATA.T_CHECKACCOUNT 
                WHERE 
                    1 = 1{0}", Condition);

            _ResultTable = new SuperMap.RealEstate.HighWay.SellData.Business.CHECKACCOUNT(_Transaction).ExecuteDataTable(StrSql);
            return _ResultTable;
        }
        /// <summary>
        /// 获取稽查员信息
        /// </summary>
        /// <returns></returns>
        public static DataTable GetCashierInfo(Transaction _Transaction, string ServerpartCode, string CashierCode, string CashierName, string CheckType = "")
        {
            DataTable _ResultTable = new DataTable();
            // The LEFT JOIN keeps the service-area row even when no cashier has the given login,
            // compared case-insensitively through UPPER on both sides. In that case CHECK_TYPE
            // falls back to the CheckType argument and CASHWORKER_NAME to CashierName. A matched
            // cashier whose name contains '公司' or '区域' is typed from the name; otherwise the type
            // comes from POST, then from CheckType. Several matching cashiers yield several rows.
            _ResultTable = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(_Transaction).ExecuteDataTable(@"
                SELECT 
                    A.SERVERPART_ID,A.SERVERPART_CODE,A.SERVERPART_NAME,A.PROVINCE_CODE,
                    CASE WHEN C.CASHWORKER_NAME LIKE '%公司%' THEN '公司稽查' 
                        WHEN C.CASHWORKER_NAME LIKE '%区域%' THEN '区域稽查' 
                        ELSE NVL(C.POST,'" + EscapeSqlText(CheckType) + @"') END AS CHECK_TYPE,
                    NVL(C.CASHWORKER_NAME,'" + EscapeSqlText(CashierName) + @"') AS CASHWORKER_NAME
                FROM 
                    HIGHWAY_STORAGE.T_SERVERPART A 
                LEFT JOIN
	                HIGHWAY_STORAGE.T_CASHWORKER C 
                ON 
                    A.SERVERPART_ID = C.SERVERPART_ID AND 
                    UPPER(C.CASHWORKER_LOGINNAME) = '" + EscapeSqlText(CashierCode.ToUpper()) + @"' 
                WHERE 
                    A.SERVERPART_CODE = '" + EscapeSqlText(ServerpartCode) + @"'");

            return _ResultTable;
        }
        /// <summary>
        /// 稽核补录数据
        /// </summary>
        public static void InsertCheckInfo(Transaction _Transaction, EndAccount _EndAccount)
        {
            // 稽核补录数据标记
            int flag = 6;
            // 需推送稽核消息的数据标记
            int supplementFlag = 5;
            decimal _WECHAT = 0, _ALIPAY = 0, _UNIONPAY = 0, _ONLINEPAY = 0, _BUSCOUPONS = 0;
            // The five payment values start at 0 and stay 0 when PAYMENT_DETAILS is blank.
            if (!string.IsNullOrWhiteSpace(_EndAccount.PAYMENT_DETAILS))
            {
                SeparatePayType(_EndAccount.PAYMENT_DETAILS, ref _WECHAT, ref _ALIPAY,
                    ref _UNIONPAY, ref _ONLINEPAY, ref _BUSCOUPONS);
            }

            string CheckType = "";
            string WorkerName = "";
            var _Decimal = new SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT(_Transaction);
            // FLAG 6 marks a supplementary record and always gets '稽核补录', leaving WorkerName
            // empty. Other records derive both values from ENDPERSONCODE, and with no
            // ENDPERSONCODE both stay empty.
            if (_EndAccount.FLAG == flag)
            {
                CheckType = "稽核补录";
            }
            else if (!string.IsNullOrWhiteSpace(_EndAccount.ENDPERSONCODE))
            {
                // The person code is matched case-insensitively against fixed placeholder codes.
                // Any other code is treated as '现场稽查' with no preset worker name, so the name then
                // comes only from the cashier lookup below.
                switch (_EndAccount.ENDPERSONCODE.ToUpper())
                {
                    case "ZN9999":
                        WorkerName = _EndAccount.CASHIER_NAME;
                        CheckType = "智能稽查";
                        break;
                    case "G9999":
                        WorkerName = "公司自查";
                        CheckType = "公司稽查";
                        break;
                    case "Q9999":
                        WorkerName = "区域自查";
                        CheckType = "区域稽查";
                        break;
                    case "F9999":
                        WorkerName = "服务区自查";
                        CheckType = "现场稽查";
                        break;
                    case "S9999":
                        WorkerName = "扫码稽查";
                        CheckType = "扫码稽查";
                        break;
                    default:
                        CheckType = "现场稽查";
                        break;
                }
            }

            // The id is drawn before the insert because the same value is needed twice: as
            // CHECKACCOUNT_ID and later as CheckAccount_Id in the pushed audit message.
            var _CurSequence = _Decimal.ExecuteDataTable("SELECT HIGHWAY_SELLDATA.SEQ_ENDACCOUNT.NEXTVAL FROM DUAL");
            DataTable _CurUserInfo = new DataTable();
            if (!string.IsNullOrWhiteSpace(_EndAccount.ENDPERSONCODE))
            {
                _CurUserInfo = GetCashierInfo(_Transaction, _EndAccount.SERVERPARTCODE, _EndAccount.ENDPERSONCODE, WorkerName, CheckType);
                // Because GetCashierInfo falls back to the WorkerName and CheckType passed in, a
                // lookup that finds no cashier returns those same values. The override below then
                // changes only what a real cashier row supplies.
                if (_CurUserInfo.Rows.Count > 0 && !string.IsNullOrEmpty(_CurUserInfo.Rows[0]["CASHWORKER_NAME"].ToString()))
                {
                    // A supplementary record keeps its '稽核补录' type even when the cashier lookup
                    // returns another type; only its worker name is taken from the lookup.
                    if (_EndAccount.FLAG != flag)
                    {
                        CheckType = _CurUserInfo.Rows[0]["CHECK_TYPE"].ToString();
                    }
                    WorkerName = _CurUserInfo.Rows[0]["CASHWORKER_NAME"].ToString();
                }
            }

            // INSERT ... SELECT copies service-area and shop details from the storage tables. No
            // row is inserted, and ExecuteNonQuery returns 0, when the service-area code and shop
            // code do not join. The credit-card column takes INTERNALPAY when it is positive,
            // otherwise CREDITCARD. DIFFERENT_PRICE is CASHPAY minus CASH, for example 1000 - 980
            // = 20, and null if either is null.
            string StrSql = string.Format(@"INSERT INTO HIGHWAY_SELLDATA.T_CHECKACCOUNT (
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
                        A.SERVERPART_CODE = '{21}' AND B.SHOPCODE = '{22}'"
                   , _CurSequence.Rows[0][0]
                   , _EndAccount.ENDACCOUNT_DATE
                   , _EndAccount.ENDACCOUNT_STARTDATE
                   , EscapeSqlText(_EndAccount.MACHINECODE)
                   , EscapeSqlText(CheckType)
                   , EscapeSqlText(string.IsNullOrWhiteSpace(_EndAccount.ENDPERSONCODE) ? "" : _EndAccount.ENDPERSONCODE.ToUpper())
                   , EscapeSqlText(WorkerName)
                   , EscapeSqlText(_EndAccount.CASHIER_NAME)
                   , _EndAccount.TICKETCOUNT
                   , _EndAccount.TOTALCOUNT
                   , _EndAccount.TOTALSELLAMOUNT
                   , _EndAccount.TOTALOFFAMOUNT
                   , _EndAccount.CASH
                   , _EndAccount.INTERNALPAY > 0 ? _EndAccount.INTERNALPAY : _EndAccount.CREDITCARD
                   , _EndAccount.TICKETBILL
                   , _EndAccount.VIPPERSON
                   , _EndAccount.COSTBILL
                   , _EndAccount.OTHERPAY
                   , _EndAccount.CASHPAY, (_EndAccount.CASHPAY == null || _EndAccount.CASH == null ? (decimal?)null : _EndAccount.CASHPAY - _EndAccount.CASH)
                   , EscapeSqlText(_EndAccount.ENDACCOUNT_CODE), EscapeSqlText(_EndAccount.SERVERPARTCODE), EscapeSqlText(_EndAccount.SHOPCODE));

            // Everything that follows, including marking earlier checks, advancing the data
            // version and the audit push, runs only when the insert wrote at least one row.
            if (_Decimal.ExecuteNonQuery(StrSql) > 0)
            {
                // For a supplementary record, earlier non-supplementary checks on the same service
                // area, shop, machine and exact end time are updated to reflect the supplement.
                if (_EndAccount.FLAG == flag)
                {
                    // 需要处理时间相同情况数据
                    List<SuperMap.RealEstate.HighWay.SellData.Business.CHECKACCOUNT> _CheckAccountList =
                        new SuperMap.RealEstate.HighWay.SellData.Business.CHECKACCOUNT(_Transaction).FillCollection(
                        string.Format(@" 
                        WHERE SERVERPARTCODE = '{0}' AND SHOPCODE = '{1}' AND 
                            MACHINECODE = '{2}' AND CHECK_TYPE != '稽核补录' AND CHECK_ENDDATE = 
                            TO_DATE('{3}','YYYY/MM/DD HH24:MI:SS')"
                       , EscapeSqlText(_EndAccount.SERVERPARTCODE), EscapeSqlText(_EndAccount.SHOPCODE), EscapeSqlText(_EndAccount.MACHINECODE)
                        , _EndAccount.ENDACCOUNT_DATE));

                    foreach (var _db in _CheckAccountList)
                    {
                        // A positive price difference sets CHECK_STATE 1; zero or a negative
                        // difference sets 2. Each matched row also records the supplementary CASH
                        // as REPLENISH_AMOUNT and is saved one by one.
                        if (_db.DIFFERENT_PRICE > 0)
                        {
                            _db.CHECK_STATE = 1;
                        }
                        else
                        {
                            _db.CHECK_STATE = 2;
                        }
                        _db.REPLENISH_AMOUNT = _EndAccount.CASH.TryParseToDouble();
                        _db.Update();
                    }
                }
                // 稽核补录数据下载顺延时间
                string ExcuteSql = "SELECT DATAVERSION_ID,DATAVERSION FROM HIGHWAY_EXCHANGE.T_DATAVERSION WHERE " +
                    "SERVERPARTCODE='" + EscapeSqlText(_EndAccount.SERVERPARTCODE) + "' AND SHOPCODE='" + EscapeSqlText(_EndAccount.SHOPCODE) + "' AND " +
                    "MACHINECODE='" + EscapeSqlText(_EndAccount.MACHINECODE) + "' AND TABLENAME='T_CHECKACCOUNT'";
                // T_DATAVERSION holds one marker per service area, shop, machine and table name.
                // Here it tracks the latest check-account end time for this machine.
                DataTable _Dataversion = _Decimal.ExecuteDataTable(ExcuteSql);
                int UpdateFlag = 0;
                // With no marker yet, one is inserted with this record's end time. Note that the
                // format mask here uses dashes, unlike the slashes used in the queries above.
                if (_Dataversion == null || _Dataversion.Rows.Count == 0)
                {
                    UpdateFlag = 1;
                    ExcuteSql = @"INSERT INTO HIGHWAY_EXCHANGE.T_DATAVERSION (
                                DATAVERSION_ID,SERVERPARTCODE,SHOPCODE,MACHINECODE,TABLENAME,DATAVERSION)
                            VALUES (HIGHWAY_EXCHANGE.SEQ_DATAVERSION.NEXTVAL,
                                '{0}','{1}','{2}','{3}',TO_DATE('{4}','YYYY-MM-DD HH24:MI:SS'))";
                    ExcuteSql = string.Format(ExcuteSql, EscapeSqlText(_EndAccount.SERVERPARTCODE)
                        , EscapeSqlText(_EndAccount.SHOPCODE), EscapeSqlText(_EndAccount.MACHINECODE)
                        , "T_CHECKACCOUNT", _EndAccount.ENDACCOUNT_DATE.ToString());
                }
                else
                {
                    // An existing marker is only moved forward. If it holds 10:00 and this record
                    // ends at 09:00 the same day, UpdateFlag stays 0 and nothing is written.
                    if (_EndAccount.ENDACCOUNT_DATE.HasValue &&
                        _EndAccount.ENDACCOUNT_DATE > Convert.ToDateTime(_Dataversion.Rows[0][1].ToString()))
                    {
                        UpdateFlag = 1;
                        ExcuteSql = @"update HIGHWAY_EXCHANGE.T_DATAVERSION set DATAVERSION=TO_DATE('{0}','YYYY-MM-DD HH24:MI:SS') 
                                WHERE DATAVERSION_ID='{1}'";
                        ExcuteSql = string.Format(ExcuteSql
                            , _EndAccount.ENDACCOUNT_DATE.ToString(),
                            _Dataversion.Rows[0][0].ToString());
                    }
                }
                // The statement chosen above, insert or update, is run only when one was actually
                // prepared.
                if (UpdateFlag == 1)
                {
                    _Decimal.ExecuteNonQuery(ExcuteSql);
                }

                // The lookup table is cleared and disposed once the marker decision is made, since
                // nothing later reads it.
                if (_Dataversion != null)
                {
                    _Dataversion.Clear();
                    _Dataversion.Dispose();
                }
                #region 推送补录消息
                // Pushing is off unless the pushAudit app setting parses as true; a missing or
                // unparsable value counts as false.
                if (ConfigurationManager.AppSettings["pushAudit"].TryParseToBool(false))
                {
                    // Only FLAG 5 records are pushed. FLAG 6 records never reach this branch,
                    // because 5 and 6 are distinct.
                    if (_EndAccount.FLAG == supplementFlag)
                    {
                        // The nullable amounts and dates are read with .Value, so each must be set
                        // on a record that is pushed. MobilePay combines TICKETBILL and OTHERPAY,
                        // while CREDITCARD is sent as stored, not the INTERNALPAY substitute used
                        // in the insert.
                        var info = new AuditInfo()
                        {
                            AuditType = CheckType,
                            BankPay = _EndAccount.CREDITCARD.Value,
                            CashPay = _EndAccount.CASH.Value,
                            CheckAccount_Id = _CurSequence.Rows[0][0].TryParseToInt(),
                            ContributionAmount = _EndAccount.CASHPAY.Value,
                            CouponPay = _EndAccount.COSTBILL.Value,
                            EndDate = _EndAccount.ENDACCOUNT_DATE.Value,
                            MachineCode = _EndAccount.MACHINECODE,
                            MemberPay = _EndAccount.VIPPERSON.Value,
                            MobilePay = _EndAccount.TICKETBILL.Value + _EndAccount.OTHERPAY.Value,
                            PersonCode = _EndAccount.CASHIER_CODE,
                            PersonName = _EndAccount.CASHIER_NAME,
                            ServerpartCode = _EndAccount.SERVERPARTCODE,
                            ShopCode = _EndAccount.SHOPCODE,
                            StartDate = _EndAccount.ENDACCOUNT_STARTDATE.Value,
                            TicketCount = _EndAccount.TICKETCOUNT.Value,
                            TotalAmount = _EndAccount.TOTALSELLAMOUNT.Value,
                            TotalCount = _EndAccount.TOTALCOUNT.Value,
                            TotalOffAmount = _EndAccount.TOTALOFFAMOUNT.Value
                        };
                        // Only five check types map to a code. Any other value, such as '扫码稽查',
                        // leaves AuditTypeCode at its default.
                        switch (CheckType)
                        {
                            case "公司稽查":
                                info.AuditTypeCode = 1000;
                                break;
                            case "区域稽查":
                                info.AuditTypeCode = 1010;
                                break;
                            case "服务区稽查":
                                info.AuditTypeCode = 1020;
                                break;
                            case "现场稽查":
                                info.AuditTypeCode = 1030;
                                break;
                            case "智能稽查":
                                info.AuditTypeCode = 1040;
                                break;
                        }
                        // The message is form-encoded: an action_type field plus the AuditInfo
                        // serialized to JSON by Newtonsoft.Json. Both the request body and the
                        // response text are logged.
                        var para = "action_type=sendAuditMessageByWechat&AuditInfo=" + Newtonsoft.Json.JsonConvert.SerializeObject(info);
                        LogUtil.WriteLog("稽核推送参数:" + para);
                        var str = AlsaRen.Common.HttpUtil.HttpUrlPost(para, "http://merchant.example/Coop.Merchant/Handler/handler_ajax.ashx", "application/x-www-form-urlencoded");
                        LogUtil.WriteLog("稽核推送:" + str);
                    }
                }

                #endregion
            }
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            // Doubling single quotes lets a value sit inside a SQL string literal, so a'b becomes
            // a''b. Null becomes an empty string so callers can concatenate without checks.
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// 将服务区编码集（逗号分隔，可带单引号）转为单引号包含的SQL文本
        /// </summary>
        private static string QuoteServerpartCodes(string ServerpartCodes)
        {
            List<string> _CodeList = new List<string>();
            // A null input is treated as empty, which yields a single quoted empty code ''. The IN
            // list therefore never ends up empty.
            foreach (string Code in (ServerpartCodes ?? "").Split(','))
            {
                string _Code = Code.Trim();
                // A code already wrapped in quotes is unwrapped and its doubled quotes are undone
                // before escaping, so it is not escaped twice. For example, 'x''y' becomes x'y and
                // then 'x''y' again, the same text as the unquoted input x'y would give.
                if (_Code.Length >= 2 && _Code.StartsWith("'") && _Code.EndsWith("'"))
                {
                    _Code = _Code.Substring(1, _Code.Length - 2).Replace("''", "'");
                }
                // Each code is re-escaped and quoted, so "A, 'B'" and "'A',B" both produce
                // 'A','B'.
                _CodeList.Add("'" + EscapeSqlText(_Code) + "'");
            }
            return string.Join(",", _CodeList);
        }
    }
}
