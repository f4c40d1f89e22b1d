/*
 * Builds revenue, payment-statement and sales reports for service areas and their shops. Most
 * methods return DataTables and one returns a JSON string. Data comes from three sources: SQL run
 * through the business objects' ExecuteDataTable or FillDataTable with literals escaped by
 * SqlText, daily end-account tables cached in Redis and filtered with DataTable.Select
 * expressions, and signed HTTP POSTs to the 客无忧 order-list endpoint. For payment statements,
 * GetMerchantCodeList produces the shop list, GetAllMobilepayList groups it by merchant code and
 * GetLORSALIATotalList pages through GetLORSALIAList fifty orders at a time. The cached trend
 * methods build their filter expressions first, then read one Redis key per day through
 * GetEndaccountByRedis, and nothing is kept between calls apart from the app settings
 * url_lorsalia, redisConnectionstring and redisDbNum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Web;
using SuperMap.RealEstate;
using System.Security.Cryptography.X509Certificates;
using SuperMap.RealEstate.Coop.Merchant.BusinessTree;
using SuperMap.RealEstate.Coop.Merchant.Model;
using AlsaRen.Common;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.ServiceModel;
using HZQR.Common;
using System.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ServiceClient = SuperMap.RealEstate.Coop.Merchant.References.ServiceClient;
using SuperMap.RealEstate.HighWay.ExchangeData.Business;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.Utility;
using SRC = SuperMap.RealEstate.CoreFrameWork;
using CommodityState = SuperMap.RealEstate.HighWay.SellData.Model.CommodityState;
using SERVERPART = SuperMap.RealEstate.MobileServicePlatform.Business.SERVERPART;

namespace AlsaRen.Common
{
    /// <summary>
    /// Holds only static methods with no instance state, so every call gets the Transaction its
    /// queries run under from the caller, and each SQL method builds and runs one statement per
    /// call.
    /// </summary>
    public class Revenue
    {
        #region 商户客无忧
        /// <summary>
        /// 获取商家编码列表
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="serverpartShopCodes"></param>
        /// <returns></returns>
        public static List<Model.BusinessShopCode> GetMerchantCodeList(Transaction _Transaction,string serverpartShopCodes)
        {
            // Blank or null input returns an empty list before any query, so a caller such as
            // GetAllMobilepayList sees Count 0 and stops early.
            if (string.IsNullOrWhiteSpace(serverpartShopCodes))
            {
                return new List<Model.BusinessShopCode>();
            }

            List<Model.BusinessShopCode> BusinessShopCodeList = new List<Model.BusinessShopCode>();

            BUSINESSSHOPCODE busiWhere = new BUSINESSSHOPCODE(_Transaction);
            // The comma-separated codes are escaped by SqlText and turned into an IN list, so
            // input A,B becomes IN ('A','B'), compared with SERVERPART_CODE joined to
            // SERVERPARTSHOP_CODE. Spaces around the commas are kept, so ' B' does not match 'B'.
            DataTable DtBusiness = busiWhere.FillDataTable("WHERE SERVERPART_CODE || SERVERPARTSHOP_CODE IN ('" + SqlText(serverpartShopCodes).Replace(",", "','") + "')");
            // This order is kept in the list. GetLORSALIAList matches order numbers with Find, which
            // takes the first shop whose code is a prefix, so this order decides which shop wins.
            DtBusiness.DefaultView.Sort = "PROVINCE_CODE,SERVERPARTSHOP_ID,PAYMENT_CHANNEL,OPERATE_DATE";
            // Rows are read from the sorted view, not the raw table, so the list order follows the
            // sort set just above.
            foreach (DataRow businessRow in DtBusiness.DefaultView.ToTable().Rows)
            {
                Model.BusinessShopCode model = new Model.BusinessShopCode();
                // The integer fields pass 0 as the TryParseToInt fallback for null or unparsable
                // values; the string fields go through ToString, which turns DBNull into an empty
                // string.
                model.Province_Code = businessRow["PROVINCE_CODE"].TryParseToInt(0);
                model.Serverpart_Name = businessRow["SERVERPART_NAME"].ToString();
                model.ServerpartShop_Name = businessRow["SERVERPARTSHOP_NAME"].ToString();
                model.ServerpartShop_ID = businessRow["SERVERPARTSHOP_ID"].TryParseToInt(0);
                // This is the same concatenated key used in the SQL filter. GetLORSALIAList treats it
                // as a prefix of the provider's out_trade_no.
                model.ServerpartShop_Code = businessRow["SERVERPART_CODE"].ToString() + businessRow["SERVERPARTSHOP_CODE"].ToString();
                // PAYMENT_CHANNEL becomes Transaction_Trench; GetAllMobilepayList later keeps only
                // the groups whose value equals the 客无忧 member of Model.Transaction_Trench.
                model.Transaction_Trench = businessRow["PAYMENT_CHANNEL"].TryParseToInt(0);
                model.Business_Code = businessRow["BUSINESS_CODE"].ToString();
                model.Business_Key = businessRow["BUSINESS_KEY"].ToString();
                model.Bank_Name = businessRow["BANK_NAME"].ToString();
                model.Bank_Account = businessRow["BANK_ACCOUNT"].ToString();
                BusinessShopCodeList.Add(model);
            }
            return BusinessShopCodeList;
        }

        /// <summary>
        /// 获取商户所有account-该方法已废弃
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="BusinessShopCodeList">商户编码</param>
        /// <param name="orderno">订单号</param>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <param name="trade_state">交易状态1400为支付成功</param>
        /// <returns></returns>
        public static DataTable GetAllMobilepayList(Transaction _Transaction, string beginDate, string endDate,string trade_state, List<Model.BusinessShopCode> BusinessShopCodeList,string showCount,string orderno = "")
        {
            // An empty shop list returns a table with no columns and makes no provider call.
            if (BusinessShopCodeList.Count == 0)
            {
                return new DataTable();
            }
            List<Model.MobilePayData> mplist = new List<Model.MobilePayData>();
            // Shops that share both merchant code and payment channel collapse into one entry, so
            // each merchant code is queried once per channel even when it serves several shops.
            // The full shop list is still passed on so that orders can be matched back to their
            // shops.
            var result = (from x in BusinessShopCodeList
                          group x by new { x.Business_Code, x.Transaction_Trench } into m
                          select new
                          {
                              m.Key.Business_Code,
                              m.Key.Transaction_Trench
                          }).ToList();
            string datebegin, dateend;
            // Both dates are parsed by Convert.ToDateTime under the current culture and rewritten
            // as yyyy-MM-dd HH:mm:ss before they reach the provider's date field. This method has
            // no try block, so a value that cannot be parsed throws here.
            datebegin = Convert.ToDateTime(beginDate).ToString("yyyy-MM-dd HH:mm:ss");
            dateend = Convert.ToDateTime(endDate).ToString("yyyy-MM-dd HH:mm:ss");
            foreach (var item in result)
            {
                // Only channel 客无忧 has a statement source here; groups on any other channel add
                // nothing to the result.
                if (item.Transaction_Trench == (int)Model.Transaction_Trench.客无忧)
                {
                    // Business_Code may hold several codes. A full-width comma is first replaced
                    // with an ASCII one, so 'X，Y' and 'X,Y' both yield codes X and Y, and each
                    // code gets its own series of paged calls.
                    if (item.Business_Code.Replace("，",",").Contains(","))
                    {
                        foreach (string code in item.Business_Code.Replace("，", ",").Split(','))
                        {
                            var businessWhere = GetLORSALIATotalList(_Transaction, datebegin, dateend, code, trade_state, BusinessShopCodeList,showCount, orderno);
                            mplist = mplist.Concat(businessWhere).ToList();
                        }
                    }
                    else
                    {
                        // A single code is trimmed before it is sent as bind_code.
                        var businessWhere = GetLORSALIATotalList(_Transaction, datebegin, dateend, item.Business_Code.Trim(), trade_state, BusinessShopCodeList, showCount, orderno);
                        mplist = mplist.Concat(businessWhere).ToList();
                    }
                    
                }
            }
            // The sort that follows needs a begin_time column in the table that ListToDataTable
            // builds from the merged list.
            DataTable table = DataTableHelper.ListToDataTable(mplist);
            // GetLORSALIAList rewrote begin_time as fixed-width yyyy-MM-dd HH:mm:ss text, so
            // descending order puts the newest orders first whether the column is compared as text
            // or as dates.
            table.DefaultView.Sort = "begin_time DESC";
            table = table.DefaultView.ToTable();
            // showCount trims the merged, sorted result to its newest N rows and is clamped to the
            // row count. With 80 rows, '30' keeps 30 and '100' keeps all 80. A value that does not
            // parse counts as 0 and yields an empty table with the same columns.
            if (!string.IsNullOrWhiteSpace(showCount))
            {
                showCount = showCount.TryParseToInt(0) >= table.Rows.Count ? table.Rows.Count.ToString() : showCount;
                // Clone copies only the columns, so the kept rows are copied value by value into
                // the new table.
                DataTable dtResult = table.Clone();
                for (int i = 0; i < showCount.TryParseToInt(0); i++)
                {
                    DataRow dr = table.Rows[i];
                    DataRow dtRow = dtResult.NewRow();
                    for (int j = 0; j < dr.ItemArray.Length; j++)
                    {
                        dtRow[j] = dr[j];
                    }
                    dtResult.Rows.Add(dtRow);
                }
                table = dtResult;
            }
            return table;
        }

        /// <summary>
        /// 获取对应商户对账单-客无忧
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <param name="busi_id"></param>
        /// <param name="trade_state"></param>
        /// <param name="BusinessShopCodeList"></param>
        /// <param name="showCount"></param>
        /// <param name="orderno"></param>
        /// <returns></returns>
        public static List<Model.MobilePayData> GetLORSALIATotalList(Transaction _Transaction, string beginDate, string endDate, string busi_id,string trade_state, List<Model.BusinessShopCode> BusinessShopCodeList, string showCount, string orderno)
        {
            // nonce_str carries the order total out of the first page request through the ref
            // parameter. It shares its name with a request field but holds the count here, and the
            // first request always asks for page 1.
            int nonce_str = 0;
            int nPageIndex = 0;
            List<Model.MobilePayData> mpList = new List<Model.MobilePayData>();
            var result = GetLORSALIAList(_Transaction, beginDate, endDate, busi_id,trade_state,BusinessShopCodeList, 1, orderno,ref nonce_str);
            // When showCount is smaller than the reported total, the total is cut to it so that
            // fewer pages are fetched; a total of 120 with showCount '30' becomes 30.
            if (!string.IsNullOrWhiteSpace(showCount) && showCount.TryParseToInt(0) < nonce_str)
            {
                nonce_str = showCount.TryParseToInt(0);
            }
            mpList = mpList.Concat(result).ToList();
            // The page count is the total divided by 50, rounded up, which matches the page size
            // fixed in GetLORSALIAList. 120 orders give 2 full pages plus a remainder of 20, so 3
            // pages; exactly 100 gives 2; 0 gives 0.
            nPageIndex = nonce_str % 50 == 0 ? nonce_str / 50 : nonce_str / 50 + 1;
            // Page 1 is already in hand, so the loop starts at 2. Each later call rewrites
            // nonce_str through ref again, but the loop bound nPageIndex was fixed before the loop
            // began.
            for (int i = 2; i <= nPageIndex; i++)
            {
                var resultpage = GetLORSALIAList(_Transaction, beginDate, endDate, busi_id,trade_state,BusinessShopCodeList, i, orderno,ref nonce_str);
                mpList = mpList.Concat(resultpage).ToList();
            }
            return mpList;
        }

        /// <summary>
        /// 获取对应页数商户对账单
        /// </summary>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <param name="busi_id"></param>
        /// <param name="trade_state"></param>
        /// <param name="nCount"></param>
        /// <param name="nPageIndex"></param>
        /// <returns></returns>
        public static List<Model.MobilePayData> GetLORSALIAList(Transaction _Transaction, string beginDate, string endDate, string busi_id,string trade_state, List<Model.BusinessShopCode> BusinessShopCodeList,int nPageIndex,string orderno, ref int nCount)
        {
            // Any exception, from the HTTP call, JSON parsing or date parsing, is swallowed and
            // yields an empty list; in that case nCount keeps the value it had on entry.
            try
            {
                // This page size must stay in step with the divisor 50 in GetLORSALIATotalList,
                // which works out the page count from it.
                int nPageSize = 50;
                // A SortedDictionary yields its keys in sorted order. The signing step below joins
                // the parameters in that order, so the signature depends on how this dictionary
                // iterates.
                SortedDictionary<string, string> dic = new SortedDictionary<string, string>();
                dic.Add("openid", "YOUR_LORSALIA_OPENID");
                dic.Add("bind_code", busi_id);
                // nonce_str is always sent as the constant '0'.
                dic.Add("nonce_str", "0");
                // time_stamp is the whole number of seconds from 1970-01-01 00:00 to DateTime.Now,
                // converted to a 32-bit int.
                dic.Add("time_stamp", Convert.ToInt32((DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString());
                // The date field carries both bounds as one value, joined by a comma, in the
                // yyyy-MM-dd HH:mm:ss form that GetAllMobilepayList produces.
                dic.Add("date", beginDate + "," + endDate);
                dic.Add("page", nPageIndex.ToString());
                dic.Add("page_size",nPageSize.ToString());
                // Only trade_state '1' is passed to the provider as a state filter. '-1' is
                // handled after the response by dropping state 1 orders, and any other value
                // fetches every state.
                if (trade_state == "1")
                {
                    dic.Add("state", trade_state);
                }
                // The parameters are joined as key=value pairs separated by &, and the values are
                // written exactly as they are, including the comma and space in the date value.
                string url = "";
                foreach (KeyValuePair<string, string> p in dic)
                {
                    url += (url == "" ? "" : "&") + p.Key + "=" + p.Value;
                }
                // The signature is the upper-case MD5 of the joined string with &key= and the
                // configured sign key appended. The same joined string plus &sign= becomes the
                // POST body, so changing any parameter after this line would stop body and
                // signature from matching.
                string str = MD5Util.GetMD5(url + "&key=YOUR_LORSALIA_SIGN_KEY").ToUpper();
                // The base address comes from the url_lorsalia app setting and must end so that
                // "orderlist" can be appended directly.
                string result = HttpUtil.HttpUrlPost(url + "&sign=" + str, ConfigurationManager.AppSettings["url_lorsalia"].ToString() + "orderlist");
                // A null response, or one without data, falls through to the empty result below
                // with nCount set to 0.
                Model.MobilePayResult mpResult = JsonConvert.DeserializeObject<Model.MobilePayResult>(result);
                if (mpResult != null && mpResult.data != null)
                {
                    if (mpResult.data.list != null)
                    {
                        // Each order on the page is enriched in place before filtering. busi_id
                        // records the merchant code the order was fetched under, which tells
                        // orders apart when one Business_Code held several codes.
                        mpResult.data.list.ForEach(o => {
                            int num = 100;
                            o.busi_id = busi_id;
                            // begin_time arrives as yyyyMMddHHmmss and is rewritten as yyyy-MM-dd
                            // HH:mm:ss. A value in any other form throws, and through the outer
                            // catch this empties the whole page.
                            o.begin_time = DateTime.ParseExact(o.begin_time, "yyyyMMddHHmmss",
                                    System.Globalization.CultureInfo.CurrentCulture).ToString("yyyy-MM-dd HH:mm:ss");
                            // Amounts are divided by 100, and the net amount is total_fee minus
                            // fee after that scaling; total_fee 1000 and fee 200 become 10 and 2,
                            // giving amount 8.
                            o.total_fee = o.total_fee / num;
                            o.fee = o.fee / num;
                            o.amount = o.total_fee - o.fee;
                            // The first shop in BusinessShopCodeList whose concatenated code
                            // starts out_trade_no supplies the names and bank details. With no
                            // match, busi is null and both bank fields become null.
                            Model.BusinessShopCode busi = BusinessShopCodeList.Find(a => o.out_trade_no.StartsWith(a.ServerpartShop_Code));
                            // A name is overwritten only when the matched shop has a non-blank
                            // value, so a blank shop name leaves whatever the provider sent.
                            if (busi != null && !string.IsNullOrWhiteSpace(busi.Serverpart_Name))
                            {
                                o.serverpart_name = busi.Serverpart_Name;
                            }
                            if (busi != null && !string.IsNullOrWhiteSpace(busi.ServerpartShop_Name))
                            {
                                o.serverpartshop_name = busi.ServerpartShop_Name;
                            }
                            o.Bank_Name = busi?.Bank_Name;
                            o.Bank_Account = busi?.Bank_Account;
                            // Utils maps the raw channel_type and state codes to display text, and
                            // operators and operators_name are set from the 客无忧 member for every
                            // order.
                            o.pay_method = Utils.GetPayMethod(o.channel_type);
                            o.state_name = Utils.GetStateName(o.state);
                            o.operators = (int)Model.Transaction_Trench.客无忧;
                            o.operators_name = Model.Transaction_Trench.客无忧.ToString();
                        }
                        );
                    }
                    // Orders still without a shop name are dropped. This removes orders that
                    // matched no shop and came without a name from the provider, and it runs
                    // before the order-number filter.
                    mpResult.data.list=mpResult.data.list.Where(item => item.serverpartshop_name != null).ToList();
                    // The order-number filter is a substring match on out_trade_no and applies to
                    // this page only.
                    if (!string.IsNullOrEmpty(orderno))
                    {
                        var ordernoWhere = from item in mpResult.data.list where item.out_trade_no.Contains(orderno) select item;
                        mpResult.data.list = ordernoWhere.ToList();
                    }
                    //筛选支付失败的
                    if (trade_state == "-1")
                    {
                        // Failure filtering happens locally and keeps every order whose state is
                        // not 1.
                        var trade_stateWhere = from item in mpResult.data.list where item.state != 1 select item;
                        mpResult.data.list = trade_stateWhere.ToList();
                    }
                    // nCount takes the provider's count, not the number of rows left after the
                    // local filters, so the caller's page count is based on the unfiltered total.
                    nCount = mpResult.data.count;
                    return mpResult.data.list;
                }
                nCount = 0;
                return new List<Model.MobilePayData>();
            }
            catch (Exception e)
            {
                // The exception is not logged; the caller only sees an empty page.
                return new List<Model.MobilePayData>();
            }
        }
        #endregion

        #region 业主方
        /// <summary>
        /// 业主方营收（今天）存表T_REVENUE_NATURALDAY
        /// 获取门店营收金额总计 T_ENDACCOUNT 统计业主营收摘要 (营收金额 - 收银员差价 + 国补核减) 存表 ENDACCOUNT_DATE
        /// 对账单 - 银行实收总计  T_REVENUE_ENDACCOUNT 统计手机付款总计 (ticket_amount [出票金额] - taxfee_amount [服务费金额])
        /// </summary>
        public static DataTable GetMerchantRevenue(Transaction _Transaction, string serverpartShopCodes, string StartDate, string EndDate)
        {
            // Returns one aggregate row over T_ENDACCOUNT for the listed shops, left-joined to
            // T_REVENUE_ENDACCOUNT on province and end-account id. With no matching rows, the SUMs
            // come back as nulls in that single row.
            string strSQL = "";
            string strWhere = "";
            // Dates are expected as YYYY/MM/DD text to match the TO_DATE mask. A blank bound is
            // left out, so two blanks mean no date limit.
            if (!string.IsNullOrWhiteSpace(StartDate))
            {
                strWhere += " AND ENDACCOUNT_DATE >= TO_DATE('" + SqlText(StartDate) + "','YYYY/MM/DD')";
            }

            if (!string.IsNullOrWhiteSpace(EndDate))
            {
                // The end bound includes its whole day, because TO_DATE(...) + 1 moves the cut to
                // midnight of the following day.
                strWhere += " AND ENDACCOUNT_DATE < TO_DATE('" + SqlText(EndDate) + "','YYYY/MM/DD') + 1";
            }

            // MOBILEPAYMENT adds TICKETBILL, OTHERPAY and MOBILE_CORRECT, with NVL making a null
            // part count as zero. FACTUALMOBILEPAY is the joined TICKET_AMOUNT, or zero for end
            // accounts without a statement row. DIFFERENT_PRICE is also split by sign: differences
            // of +5, -3 and +2 give DIFFERENT_PRICE 4, DIFFERENT_PRICE_MORE 7 and
            // DIFFERENT_PRICE_LESS -3.
            strSQL = @"SELECT 
                    SUM(A.TICKETCOUNT) AS TICKETCOUNT,SUM(A.TOTALCOUNT) AS TOTALCOUNT,
                    SUM(A.TOTALSELLAMOUNT) AS TOTALSELLAMOUNT,SUM(A.REVENUE_AMOUNT) AS REVENUE_AMOUNT,
                    SUM(NVL(A.TICKETBILL,0) + NVL(A.OTHERPAY,0) + NVL(A.MOBILE_CORRECT,0)) AS MOBILEPAYMENT,
                    SUM(A.CASH) AS CASH,SUM(NVL(B.TICKET_AMOUNT,0)) AS FACTUALMOBILEPAY,SUM(A.DIFFERENT_PRICE) AS DIFFERENT_PRICE,
                    SUM(CASE WHEN A.DIFFERENT_PRICE > 0 THEN A.DIFFERENT_PRICE ELSE 0 END) AS DIFFERENT_PRICE_MORE,
                    SUM(CASE WHEN A.DIFFERENT_PRICE < 0 THEN A.DIFFERENT_PRICE ELSE 0 END) AS DIFFERENT_PRICE_LESS 
                FROM 
                    HIGHWAY_SELLDATA.T_ENDACCOUNT A  
                LEFT JOIN
                    HIGHWAY_SELLDATA.T_REVENUE_ENDACCOUNT B 
                ON 
                    A.PROVINCE_CODE = B.PROVINCE_CODE AND A.ENDACCOUNT_ID = B.ENDACCOUNT_ID 
                WHERE 
                    VALID = 1 AND SERVERPART_CODE || SERVERPARTSHOP_CODE IN ('" + SqlText(serverpartShopCodes).Replace(",", "','") + "')" + strWhere;

            // A BUSINESSSHOPCODE object is created here just to run the statement through its
            // ExecuteDataTable.
            return new BUSINESSSHOPCODE(_Transaction).ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 客无忧对账单明细  该api弃用
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="requestParams"></param>
        /// <returns></returns>

        public static DataTable  GetMerchantRevenueList(Transaction _Transaction, string serverpartShopCodes, string StartDate, string EndDate)
        {
            // Uses the same tables and filters as GetMerchantRevenue but returns one row per end
            // account instead of totals, with the date bounds qualified by A.
            string strSQL = "";
            string strWhere = "";
            if (!string.IsNullOrWhiteSpace(StartDate))
            {
                strWhere += " AND A.ENDACCOUNT_DATE >= TO_DATE('" + SqlText(StartDate) + "','YYYY/MM/DD')";
            }

            if (!string.IsNullOrWhiteSpace(EndDate))
            {
                strWhere += " AND A.ENDACCOUNT_DATE < TO_DATE('" + SqlText(EndDate) + "','YYYY/MM/DD') + 1";
            }

            // CONTRASTPRICE is the declared mobile payment minus the amount on the statement row:
            // 100 declared and 95 received gives 5. An end account without a statement row shows
            // its full declared amount.
            strSQL = @"SELECT 
                    B.REVENUE_ENDACCOUNT_ID,A.ENDACCOUNT_STARTDATE,A.ENDACCOUNT_DATE,A.SERVERPART_CODE,A.SERVERPART_NAME,
                    A.SERVERPARTSHOP_CODE,A.SERVERPARTSHOP_NAME,A.MACHINECODE,A.CHECK_COUNT,
                    A.TICKETCOUNT,A.TOTALCOUNT,A.TOTALSELLAMOUNT,A.REVENUE_AMOUNT,A.DIFFERENT_PRICE,A.CASH,
                    NVL(A.TICKETBILL,0) + NVL(A.OTHERPAY,0) + NVL(A.MOBILE_CORRECT,0) AS TICKETMOBILEPAY,
                    NVL(B.TICKET_AMOUNT,0) AS FACTUALMOBILEPAY,
                    NVL(A.TICKETBILL,0) + NVL(A.OTHERPAY,0) + NVL(A.MOBILE_CORRECT,0) - NVL(B.TICKET_AMOUNT,0) AS CONTRASTPRICE 
                FROM 
                    HIGHWAY_SELLDATA.T_ENDACCOUNT A 
                LEFT JOIN
                    HIGHWAY_SELLDATA.T_REVENUE_ENDACCOUNT B 
                ON 
                    A.PROVINCE_CODE = B.PROVINCE_CODE AND A.ENDACCOUNT_ID = B.ENDACCOUNT_ID 
                WHERE 
                    A.VALID = 1 AND A.SERVERPART_CODE || A.SERVERPARTSHOP_CODE IN ('" + SqlText(serverpartShopCodes).Replace(",", "','") + "')" + strWhere;

            return new BUSINESSSHOPCODE(_Transaction).ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 获取门店营收金额总计 T_ENDACCOUNT
        /// 统计业主营收摘要 (营收金额 - 收银员差价 + 国补核减) 存表 ENDACCOUNT_DATE
        /// 对账单 - 银行实收总计 T_REVENUE_ENDACCOUNT
        /// 统计手机付款总计 (ticket_amount [出票金额] - taxfee_amount [服务费金额])
        /// </summary>
        public static DataTable GetMerchantBankReceivedAmount(Transaction _Transaction, string serverpartShopCodes, string StartDate, string EndDate)
        {
            // Sums T_REVENUE_NATURALDAY for the listed shops into one row, bounded by ORDER_DATE
            // with the same inclusive-day rule as GetMerchantRevenue.
            string strSQL = "";
            string strWhere = "";
            if (!string.IsNullOrWhiteSpace(StartDate))
            {
                strWhere += " AND ORDER_DATE >= TO_DATE('" + SqlText(StartDate) + "','YYYY/MM/DD')";
            }

            if (!string.IsNullOrWhiteSpace(EndDate))
            {
                strWhere += " AND ORDER_DATE < TO_DATE('" + SqlText(EndDate) + "','YYYY/MM/DD') + 1";
            }

            // BANKRECEIVEDAMOUNT is ticket amount minus service fee, summed over the rows; a
            // ticket amount of 200 with a fee of 1.2 gives 198.8.
            strSQL = @"SELECT 
                    SUM(A.TICKET_AMOUNT) AS TICKET_AMOUNT,SUM(A.TAXFEE_AMOUNT) AS TAXFEE_AMOUNT,
                    SUM(A.TICKET_AMOUNT - TAXFEE_AMOUNT) AS BANKRECEIVEDAMOUNT 
                FROM 
                    HIGHWAY_SELLDATA.T_REVENUE_NATURALDAY A 
                WHERE 
                    VALID = 1 AND SERVERPART_CODE || SERVERPARTSHOP_CODE IN ('" + SqlText(serverpartShopCodes).Replace(",", "','") + "')" + strWhere;

            return new BUSINESSSHOPCODE(_Transaction).ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 客无忧银行实收对账明细
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="requestParams"></param>
        /// <returns></returns>

        public static DataTable GetMerchantBankReceivedList(Transaction _Transaction, string serverpartShopCodes, string StartDate, string EndDate)
        {
            // Row-level form of GetMerchantBankReceivedAmount: one row per day record, with its
            // own ticket amount, fee and their difference.
            string strSQL = "";
            string strWhere = "";
            if (!string.IsNullOrWhiteSpace(StartDate))
            {
                strWhere += " AND A.ORDER_DATE >= TO_DATE('" + SqlText(StartDate) + "','YYYY/MM/DD')";
            }

            if (!string.IsNullOrWhiteSpace(EndDate))
            {
                strWhere += " AND A.ORDER_DATE < TO_DATE('" + SqlText(EndDate) + "','YYYY/MM/DD') + 1";
            }

            strSQL = @"SELECT 
                    A.ORDER_DATE,A.SERVERPART_CODE,A.SERVERPART_NAME,A.SERVERPARTSHOP_CODE,A.SERVERPARTSHOP_NAME,A.MACHINECODE,
                    A.TICKET_AMOUNT,A.TAXFEE_AMOUNT,A.TICKET_AMOUNT - A.TAXFEE_AMOUNT AS BANKRECEIVEDAMOUNT 
                FROM 
                    HIGHWAY_SELLDATA.T_REVENUE_NATURALDAY A 
                WHERE 
                    A.VALID = 1 AND A.SERVERPART_CODE || A.SERVERPARTSHOP_CODE IN ('" + SqlText(serverpartShopCodes).Replace(",", "','") + "')" + strWhere;

            return new BUSINESSSHOPCODE(_Transaction).ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 获取商户系统营收摘要
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="serverpartShopCodes"></param>
        /// <param name="StartDate"></param>
        /// <param name="EndDate"></param>
        /// <returns></returns>
        public static string GetYestodayMerchantRevenue(Transaction _Transaction, string serverpartShopCodes, string StartDate, string EndDate)
        {
            // The JSON always carries Result_Code and Result_Desc; Result_Data is added only on
            // success.
            JObject jsonResult = new JObject();

            try
            {
                // The three totals start at zero, so an empty query result still reports 0 for
                // each field.
                decimal TotalAmount;
                TotalAmount = decimal.Zero;
                decimal MobilePayment;
                MobilePayment = decimal.Zero;
                decimal BankReceivedAmount;
                BankReceivedAmount = decimal.Zero;

                // TotalAmount comes from REVENUE_AMOUNT and MobilePayment from FACTUALMOBILEPAY,
                // both read from the single aggregate row. decimal.Zero is passed as the fallback
                // for null sums.
                DataTable DtEndaccount = GetMerchantRevenue(_Transaction, serverpartShopCodes, StartDate, EndDate);
                if (DtEndaccount.Rows.Count > 0)
                {
                    TotalAmount = DtEndaccount.Rows[0]["REVENUE_AMOUNT"].TryParseToDecimal(decimal.Zero);
                    MobilePayment = DtEndaccount.Rows[0]["FACTUALMOBILEPAY"].TryParseToDecimal(decimal.Zero);
                }

                // BankReceivedAmount comes from a second query over T_REVENUE_NATURALDAY with the
                // same shops and dates.
                DataTable DtBankReceivedAmount = GetMerchantBankReceivedAmount(_Transaction, serverpartShopCodes, StartDate, EndDate);
                if (DtBankReceivedAmount.Rows.Count > 0)
                {
                    BankReceivedAmount = DtBankReceivedAmount.Rows[0]["BANKRECEIVEDAMOUNT"].TryParseToDecimal(decimal.Zero);
                }

                JObject jsonWhere = new JObject();
                jsonWhere["TotalAmount"] = TotalAmount;
                jsonWhere["MobilePayment"] = MobilePayment;
                jsonWhere["BankReceivedAmount"] = BankReceivedAmount;

                // Result_Code '100' marks success and '999' marks failure.
                jsonResult["Result_Code"] = "100";
                jsonResult["Result_Desc"] = "查询成功";
                jsonResult["Result_Data"] = jsonWhere;
            }
            catch (Exception ex)
            {
                #region 错误日志输出

                // One level of InnerException is unwrapped before logging, so when there is an
                // inner cause, both the log and the returned message describe it.
                if (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }

                ErrorLogHelper.Write(ex);

                #endregion

                jsonResult["Result_Code"] = "999";
                jsonResult["Result_Desc"] = "查询失败：" + ex.Message;
            }

            return jsonResult.ToString();
        }

        /// <summary>
        /// 获取业主系统首页
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="requestParams"></param>
        /// <returns></returns>
        public static DataTable GetRevenueTrends(Transaction _Transaction, int? Serverpart_Id,
            string Statictics_Type, string groupType, DateTime Statictics_Date,string provinceCode)
        {
            string sqlExec = "";
            string sqlLastExec = "";

            // groupType sets the scope. '1010' filters by the service-area id itself, '1020' looks
            // the area up and filters by its SPREGIONTYPE_ID, and any other value adds no area
            // filter, so the query covers the whole province.
            switch (groupType)
            {
                case "1010":
                    sqlExec += " AND A.SERVERPART_ID = " + Serverpart_Id.ToString();
                    sqlLastExec += " AND A.SERVERPART_ID = " + Serverpart_Id.ToString();
                    
                    break;
                case "1020":
                    SERVERPART serverpartWhere = new SERVERPART(_Transaction);
                    serverpartWhere.AddSearchParameter("SERVERPART_ID", Serverpart_Id);
                    serverpartWhere.AddSearchParameter("PROVINCE_CODE", provinceCode);
                    // When no area matches the id and province, Search returns false and no region
                    // filter is added, so the query then covers the whole province.
                    if (serverpartWhere.Search())
                    {
                        sqlExec += " AND B.SPREGIONTYPE_ID = " + serverpartWhere.SPREGIONTYPE_ID.ToString();
                        sqlLastExec += " AND B.SPREGIONTYPE_ID = " + serverpartWhere.SPREGIONTYPE_ID.ToString();
                    }
                    break;
                default:
                    break;
            }

            // Both the current window and a previous window of the same length just before it are
            // built here. Dates are written with DateTime.ToString(), so the running culture must
            // print year/month/day with 24-hour time for the TO_DATE mask to accept them.
            switch (Statictics_Type)
            {
                // For Year, the current window runs from just after midnight one year back to the
                // end of the day of Statictics_Date. The previous window runs from two years back
                // to the end of the day one year back. Month follows the same shape in months.
                case "Year":
                    sqlExec += " AND ENDACCOUNT_DATE > TO_DATE('" + Statictics_Date.AddYears(-1).Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') AND ENDACCOUNT_DATE < TO_DATE('" + Statictics_Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') + 1";
                    sqlLastExec += " AND ENDACCOUNT_DATE > TO_DATE('" + Statictics_Date.AddYears(-2).Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') AND ENDACCOUNT_DATE < TO_DATE('" + Statictics_Date.AddYears(-1).Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') + 1";
                    break;
                case "Month":
                    sqlExec += " AND ENDACCOUNT_DATE > TO_DATE('" + Statictics_Date.AddMonths(-1).Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') AND ENDACCOUNT_DATE < TO_DATE('" + Statictics_Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') + 1";
                    sqlLastExec += " AND ENDACCOUNT_DATE > TO_DATE('" + Statictics_Date.AddMonths(-2).Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') AND ENDACCOUNT_DATE < TO_DATE('" + Statictics_Date.AddMonths(-1).Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') + 1";
                    break;
                // Week uses >= so it covers seven whole days, Statictics_Date and the six before
                // it; the previous week is the seven days from 13 back to 7 back.
                case "Week":
                    sqlExec += " AND ENDACCOUNT_DATE >= TO_DATE('" + Statictics_Date.AddDays(-6).Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') AND ENDACCOUNT_DATE < TO_DATE('" + Statictics_Date.Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') + 1";
                    sqlLastExec += " AND ENDACCOUNT_DATE >= TO_DATE('" + Statictics_Date.AddDays(-13).Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') AND ENDACCOUNT_DATE < TO_DATE('" + Statictics_Date.AddDays(-7).Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') + 1";
                    break;
                // An unknown Statictics_Type adds 1 = 2, so both halves match no rows and every
                // sum comes back null.
                default:
                    sqlExec += " AND 1 = 2";
                    sqlLastExec += " AND 1 = 2";
                    break;
            }

            // UNION ALL returns two rows. The first holds the current window in the plain columns
            // and zeros in the LAST columns; the second holds the reverse, so summing the two rows
            // column by column gives both periods. Column names come from the first SELECT.
            // AVERAGE_AOMOUNT is revenue over ticket count rounded to 2 places, or 0 when the
            // count is 0: 1000 over 300 tickets gives 3.33.
            string sql = @"
                    SELECT
                        SUM(A.TICKETCOUNT) AS TICKETCOUNT,SUM(A.REVENUE_AMOUNT) AS TOTALSELLAMOUNT,
                        CASE WHEN SUM(A.TICKETCOUNT) = 0 THEN 0 ELSE ROUND(SUM(A.REVENUE_AMOUNT) / 
                            SUM(A.TICKETCOUNT),2) END AS AVERAGE_AOMOUNT,0 AS LASTTICKETCOUNT,
                        0 AS LASTTOTALSELLAMOUNT,0 AS LASTAVERAGE_AOMOUNT,SUM(A.VIPPERSON) AS VIPPERSON,
                        SUM(A.COSTBILL) AS COSTBILL,SUM(A.CREDITCARD) AS CREDITCARD,0 AS LASTVIPPERSON,
                        0 AS LASTCOSTBILL,0 AS LASTCREDITCARD
                    FROM
                        HIGHWAY_SELLDATA.T_ENDACCOUNT A,
                        MOBILESERVICE_PLATFORM.T_SERVERPART@MSPB B
                    WHERE
                        A.SERVERPART_CODE = B.SERVERPART_CODE AND A.VALID = 1 AND B.PROVINCE_CODE = '" + SqlText(provinceCode) + @"' 
                        AND B.STATISTIC_TYPE = 1000 " + sqlExec + @" AND B.SERVERPART_CODE != '888888' 
                        AND B.STATISTICS_TYPE IN (1000,2000) AND A.PROVINCE_CODE = B.PROVINCE_CODE
                    UNION ALL
                    SELECT
                        0,0,0,SUM(A.TICKETCOUNT) AS LASTTICKETCOUNT,SUM(A.REVENUE_AMOUNT) AS LASTTOTALSELLAMOUNT,
                        CASE WHEN SUM(A.TICKETCOUNT) = 0 THEN 0 ELSE ROUND(SUM(A.REVENUE_AMOUNT) / 
                            SUM(A.TICKETCOUNT),2) END AS LASTAVERAGE_AOMOUNT,0,0,0,
                        SUM(A.VIPPERSON) AS LASTVIPPERSON,SUM(A.COSTBILL) AS LASTCOSTBILL,
                        SUM(A.CREDITCARD) AS LASTCREDITCARD
                    FROM
                        HIGHWAY_SELLDATA.T_ENDACCOUNT A,
                        MOBILESERVICE_PLATFORM.T_SERVERPART@MSPB B
                    WHERE
                        A.SERVERPART_CODE = B.SERVERPART_CODE AND A.VALID = 1 AND B.PROVINCE_CODE = '" + SqlText(provinceCode) + @"' 
                        AND B.STATISTIC_TYPE = 1000 AND B.SERVERPART_CODE != '888888' " + sqlLastExec + @" 
                        AND B.STATISTICS_TYPE IN (1000,2000) AND A.PROVINCE_CODE = B.PROVINCE_CODE";

            return new AUTOTYPE(_Transaction).ExecuteDataTable(sql);
        }

        /// <summary>
        /// 获取业主系统首页
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="requestParams"></param>
        /// <returns></returns>
        public static DataTable GetRevenueTrends(Transaction _Transaction, string UserJurisdiction,
            string Statictics_Type, DateTime Statictics_Date, string provinceCode)
        {
            string sqlExec = "";
            string sqlLastExec = "";

            // UserJurisdiction is a space-separated list of service-area codes, so 'A B' becomes
            // IN ('A','B'); an empty value means no code filter.
            if (!string.IsNullOrEmpty(UserJurisdiction))
            {
                sqlExec += " AND A.SERVERPART_CODE IN ('" + SqlText(UserJurisdiction).Replace(" ", "','") + "') ";
                sqlLastExec += " AND A.SERVERPART_CODE IN ('" + SqlText(UserJurisdiction).Replace(" ", "','") + "') ";
            }

            // The date windows and the two-row UNION ALL result match the overload that takes
            // Serverpart_Id and groupType; only the scope filter differs.
            switch (Statictics_Type)
            {
                case "Year":
                    sqlExec += " AND ENDACCOUNT_DATE > TO_DATE('" + Statictics_Date.AddYears(-1).Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') AND ENDACCOUNT_DATE < TO_DATE('" + Statictics_Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') + 1";
                    sqlLastExec += " AND ENDACCOUNT_DATE > TO_DATE('" + Statictics_Date.AddYears(-2).Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') AND ENDACCOUNT_DATE < TO_DATE('" + Statictics_Date.AddYears(-1).Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') + 1";
                    break;
                case "Month":
                    sqlExec += " AND ENDACCOUNT_DATE > TO_DATE('" + Statictics_Date.AddMonths(-1).Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') AND ENDACCOUNT_DATE < TO_DATE('" + Statictics_Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') + 1";
                    sqlLastExec += " AND ENDACCOUNT_DATE > TO_DATE('" + Statictics_Date.AddMonths(-2).Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') AND ENDACCOUNT_DATE < TO_DATE('" + Statictics_Date.AddMonths(-1).Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') + 1";
                    break;
                case "Week":
                    sqlExec += " AND ENDACCOUNT_DATE >= TO_DATE('" + Statictics_Date.AddDays(-6).Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') AND ENDACCOUNT_DATE < TO_DATE('" + Statictics_Date.Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') + 1";
                    sqlLastExec += " AND ENDACCOUNT_DATE >= TO_DATE('" + Statictics_Date.AddDays(-13).Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') AND ENDACCOUNT_DATE < TO_DATE('" + Statictics_Date.AddDays(-7).Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') + 1";
                    break;
                default:
                    sqlExec += " AND 1 = 2";
                    sqlLastExec += " AND 1 = 2";
                    break;
            }

            string sql = @"
                    SELECT
                        SUM(A.TICKETCOUNT) AS TICKETCOUNT,SUM(A.REVENUE_AMOUNT) AS TOTALSELLAMOUNT,
                        CASE WHEN SUM(A.TICKETCOUNT) = 0 THEN 0 ELSE ROUND(SUM(A.REVENUE_AMOUNT) / 
                            SUM(A.TICKETCOUNT),2) END AS AVERAGE_AOMOUNT,0 AS LASTTICKETCOUNT,
                        0 AS LASTTOTALSELLAMOUNT,0 AS LASTAVERAGE_AOMOUNT,SUM(A.VIPPERSON) AS VIPPERSON,
                        SUM(A.COSTBILL) AS COSTBILL,SUM(A.CREDITCARD) AS CREDITCARD,0 AS LASTVIPPERSON,
                        0 AS LASTCOSTBILL,0 AS LASTCREDITCARD
                    FROM
                        HIGHWAY_SELLDATA.T_ENDACCOUNT A,
                        MOBILESERVICE_PLATFORM.T_SERVERPART@MSPB B
                    WHERE
                        A.SERVERPART_CODE = B.SERVERPART_CODE AND A.VALID = 1 AND B.PROVINCE_CODE = '" + SqlText(provinceCode) + @"' 
                        AND B.STATISTIC_TYPE = 1000 " + sqlExec + @" AND B.SERVERPART_CODE != '888888' 
                        AND B.STATISTICS_TYPE IN (1000,2000) AND A.PROVINCE_CODE = B.PROVINCE_CODE
                    UNION ALL
                    SELECT
                        0,0,0,SUM(A.TICKETCOUNT) AS LASTTICKETCOUNT,SUM(A.REVENUE_AMOUNT) AS LASTTOTALSELLAMOUNT,
                        CASE WHEN SUM(A.TICKETCOUNT) = 0 THEN 0 ELSE ROUND(SUM(A.REVENUE_AMOUNT) / 
                            SUM(A.TICKETCOUNT),2) END AS LASTAVERAGE_AOMOUNT,0,0,0,
                        SUM(A.VIPPERSON) AS LASTVIPPERSON,SUM(A.COSTBILL) AS LASTCOSTBILL,
                        SUM(A.CREDITCARD) AS LASTCREDITCARD
                    FROM
                        HIGHWAY_SELLDATA.T_ENDACCOUNT A,
                        MOBILESERVICE_PLATFORM.T_SERVERPART@MSPB B
                    WHERE
                        A.SERVERPART_CODE = B.SERVERPART_CODE AND A.VALID = 1 AND B.PROVINCE_CODE = '" + SqlText(provinceCode) + @"' 
                        AND B.STATISTIC_TYPE = 1000 AND B.SERVERPART_CODE != '888888' " + sqlLastExec + @" 
                        AND B.STATISTICS_TYPE IN (1000,2000) AND A.PROVINCE_CODE = B.PROVINCE_CODE";

            return new AUTOTYPE(_Transaction).ExecuteDataTable(sql);
        }

        /// <summary>
        /// 获取业主系统首页
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="requestParams"></param>
        /// <returns></returns>
        public static DataTable GetRevenueTrendsByCashe(Transaction _Transaction, int? Serverpart_Id,
             string Statictics_Type, string groupType, DateTime Statictics_Date,string provinceCode)
        {
            // Cached counterpart of GetRevenueTrends. It resolves the service-area codes in the
            // database, reads daily end-account tables from Redis, and totals them in memory into
            // a single row holding both periods.
            string sqlExec = "";
            string sqlLastExec = "";
            string sqlWhere = "";

            // These filters have no table alias because they go into a query on T_SERVERPART
            // alone.
            switch (groupType)
            {
                case "1010":
                    sqlWhere += " AND SERVERPART_ID = " + Serverpart_Id.ToString();
                    break;
                case "1020":
                    SERVERPART serverpartWhere = new SERVERPART(_Transaction);
                    serverpartWhere.AddSearchParameter("SERVERPART_ID", Serverpart_Id);
                    serverpartWhere.AddSearchParameter("PROVINCE_CODE", provinceCode);
                    if (serverpartWhere.Search())
                    {
                        sqlWhere += " AND SPREGIONTYPE_ID = " + serverpartWhere.SPREGIONTYPE_ID.ToString();
                    }
                    break;
                default:
                    break;
            }

            // WM_CONCAT gathers every matching SERVERPART_CODE into one comma-separated value.
            // Province '451200' is widened to also include '650000'; any other province matches
            // only itself.
            SERVERPART sp = new SERVERPART(_Transaction);
            DataTable DtShopCode = sp.ExecuteDataTable(@"
                SELECT WM_CONCAT(SERVERPART_CODE) FROM MOBILESERVICE_PLATFORM.T_SERVERPART 
                WHERE STATISTIC_TYPE = 1000 AND STATISTICS_TYPE IN (1000,2000) AND 
                    SERVERPART_CODE NOT IN ('888888') AND PROVINCE_CODE IN (" + (provinceCode == "451200"? "'451200','650000'" : "'" + SqlText(provinceCode) + "'") + ")" + sqlWhere);
            // The aggregate returns one row even when no area matched. Its value is then DBNull,
            // which prints as empty and gives SERVERPART_CODE IN (''), so no cached rows pass.
            if (DtShopCode.Rows.Count > 0)
            {
                // These are DataTable.Select expressions, not SQL, applied to each cached table,
                // and the same code list serves both periods.
                sqlExec = "SERVERPART_CODE IN ('" + DtShopCode.Rows[0][0].ToString().Replace(",", "','") + "')";
                sqlLastExec = "SERVERPART_CODE IN ('" + DtShopCode.Rows[0][0].ToString().Replace(",", "','") + "')";
            }

            DataTable DtNow = new DataTable();
            DataTable DtLast = new DataTable();
            // Each case adds a date range and VALID = 1 to the expression, then reads one Redis
            // key per day between the two yyyyMMdd numbers. Dates are compared against
            // 'yyyy/MM/dd' literals, and the upper bound is the day after Statictics_Date so that
            // whole day is included.
            switch (Statictics_Type)
            {
                case "Year":
                    // The current year reads keys from one year back through Statictics_Date. The
                    // previous year reads keys from two years back through one year back, with its
                    // expression cut one day after that.
                    sqlExec += (sqlExec == "" ? "" : " AND ") + "ENDACCOUNT_DATE >= '" + Statictics_Date.AddYears(-1).Date.ToString("yyyy/MM/dd") + "' AND ENDACCOUNT_DATE < '" + Statictics_Date.AddDays(1).ToString("yyyy/MM/dd") + "' AND VALID = 1";
                    sqlLastExec += (sqlLastExec == "" ? "" : " AND ") + "ENDACCOUNT_DATE >= '" + Statictics_Date.AddYears(-2).Date.ToString("yyyy/MM/dd") + "' AND ENDACCOUNT_DATE < '" + Statictics_Date.AddYears(-1).AddDays(1).ToString("yyyy/MM/dd") + "' AND VALID = 1";

                    DtNow = GetEndaccountByRedis(Statictics_Date.AddYears(-1).ToString("yyyyMMdd").TryParseToInt(0), Statictics_Date.ToString("yyyyMMdd").TryParseToInt(0), sqlExec);
                    DtLast = GetEndaccountByRedis(Statictics_Date.AddYears(-2).ToString("yyyyMMdd").TryParseToInt(0), Statictics_Date.AddYears(-1).ToString("yyyyMMdd").TryParseToInt(0), sqlLastExec);
                    break;
                case "Month":
                    sqlExec += (sqlExec == "" ? "" : " AND ") + "ENDACCOUNT_DATE >= '" + Statictics_Date.AddMonths(-1).Date.ToString("yyyy/MM/dd") + "' AND ENDACCOUNT_DATE < '" + Statictics_Date.AddDays(1).ToString("yyyy/MM/dd") + "' AND VALID = 1";
                    sqlLastExec += (sqlLastExec == "" ? "" : " AND ") + "ENDACCOUNT_DATE >= '" + Statictics_Date.AddMonths(-2).Date.ToString("yyyy/MM/dd") + "' AND ENDACCOUNT_DATE < '" + Statictics_Date.AddMonths(-1).AddDays(1).ToString("yyyy/MM/dd") + "' AND VALID = 1";

                    DtNow = GetEndaccountByRedis(Statictics_Date.AddMonths(-1).ToString("yyyyMMdd").TryParseToInt(0), Statictics_Date.ToString("yyyyMMdd").TryParseToInt(0), sqlExec);
                    DtLast = GetEndaccountByRedis(Statictics_Date.AddMonths(-2).ToString("yyyyMMdd").TryParseToInt(0), Statictics_Date.AddMonths(-1).ToString("yyyyMMdd").TryParseToInt(0), sqlLastExec);

                    break;
                case "Week":
                    sqlExec += (sqlExec == "" ? "" : " AND ") + "ENDACCOUNT_DATE >= '" + Statictics_Date.AddDays(-6).Date.ToString("yyyy/MM/dd") + "' AND ENDACCOUNT_DATE < '" + Statictics_Date.AddDays(1).ToString("yyyy/MM/dd") + "' AND VALID = 1";
                    // The previous-week expression ends before six days back while its keys run to
                    // seven days back, so it covers the seven days from 13 back to 7 back.
                    sqlLastExec += (sqlLastExec == "" ? "" : " AND ") + "ENDACCOUNT_DATE >= '" + Statictics_Date.AddDays(-13).Date.ToString("yyyy/MM/dd") + "' AND ENDACCOUNT_DATE < '" + Statictics_Date.AddDays(-6).Date.ToString("yyyy/MM/dd") + "' AND VALID = 1";

                    DtNow = GetEndaccountByRedis(Statictics_Date.AddDays(-6).ToString("yyyyMMdd").TryParseToInt(0), Statictics_Date.ToString("yyyyMMdd").TryParseToInt(0), sqlExec);
                    DtLast = GetEndaccountByRedis(Statictics_Date.AddDays(-13).ToString("yyyyMMdd").TryParseToInt(0), Statictics_Date.AddDays(-7).ToString("yyyyMMdd").TryParseToInt(0), sqlLastExec);
                    break;
                // The default case makes no Redis call, so DtNow and DtLast stay empty and the
                // result row is all zeros.
                default:
                    sqlExec = "1 = 2";
                    sqlLastExec = "1 = 2";
                    break;
            }

            // The result has the same twelve columns as GetRevenueTrends, all typed decimal, but
            // holds both periods in a single row.
            DataTable DtData = new DataTable()
            {
                Columns = {
                    {"TICKETCOUNT",typeof(decimal)},{"TOTALSELLAMOUNT",typeof(decimal)},{"AVERAGE_AOMOUNT",typeof(decimal)},
                    {"VIPPERSON",typeof(decimal)},{"COSTBILL",typeof(decimal)},{"CREDITCARD",typeof(decimal)},               
                    {"LASTTICKETCOUNT",typeof(decimal)},{"LASTTOTALSELLAMOUNT",typeof(decimal)},{"LASTAVERAGE_AOMOUNT",typeof(decimal)},
                    {"LASTVIPPERSON",typeof(decimal)},{"LASTCOSTBILL",typeof(decimal)},{"LASTCREDITCARD",typeof(decimal)}
                }
            };

            DataRow dr = DtData.NewRow();

            // Compute sums over every row the cached read returned. VIPPERSON, COSTBILL and
            // CREDITCARD, current and previous, are always 0 on this path. The average is revenue
            // over tickets in double, rounded to 2 places: 1000 over 300 gives 3.33, and 0 tickets
            // gives 0.
            if (DtNow.Rows.Count > 0)
            {
                dr["TICKETCOUNT"] = DtNow.Compute("SUM(TICKETCOUNT)", "").TryParseToDecimal(decimal.Zero);
                dr["TOTALSELLAMOUNT"] = DtNow.Compute("SUM(REVENUE_AMOUNT)", "").TryParseToDecimal(decimal.Zero);
                dr["AVERAGE_AOMOUNT"] = dr["TICKETCOUNT"].TryParseToDecimal(decimal.Zero) == decimal.Zero ? 0 : (dr["TOTALSELLAMOUNT"].TryParseToDouble(0) / dr["TICKETCOUNT"].TryParseToDouble(0)).Round(2);
                dr["VIPPERSON"] = 0;
                dr["COSTBILL"] = 0;
                dr["CREDITCARD"] = 0;
                dr["LASTTICKETCOUNT"] = 0;
                dr["LASTTOTALSELLAMOUNT"] = 0;
                dr["LASTAVERAGE_AOMOUNT"] = 0;
                dr["LASTVIPPERSON"] = 0;
                dr["LASTCOSTBILL"] = 0;
                dr["LASTCREDITCARD"] = 0;
            }
            else
            {
                // With no current rows every column starts at 0, and the previous-period block
                // below can still fill the LAST columns.
                dr["TICKETCOUNT"] = 0;
                dr["TOTALSELLAMOUNT"] = 0;
                dr["AVERAGE_AOMOUNT"] = 0;
                dr["VIPPERSON"] = 0;
                dr["COSTBILL"] = 0;
                dr["CREDITCARD"] = 0;
                dr["LASTTICKETCOUNT"] = 0;
                dr["LASTTOTALSELLAMOUNT"] = 0;
                dr["LASTAVERAGE_AOMOUNT"] = 0;
                dr["LASTVIPPERSON"] = 0;
                dr["LASTCOSTBILL"] = 0;
                dr["LASTCREDITCARD"] = 0;
            }

            // The LAST columns are overwritten only when the previous period has rows; otherwise
            // the zeros set above stay.
            if (DtLast.Rows.Count > 0)
            {
                dr["LASTTICKETCOUNT"] = DtLast.Compute("SUM(TICKETCOUNT)", "").TryParseToDecimal(decimal.Zero);
                dr["LASTTOTALSELLAMOUNT"] = DtLast.Compute("SUM(REVENUE_AMOUNT)", "").TryParseToDecimal(decimal.Zero);
                dr["LASTAVERAGE_AOMOUNT"] = dr["LASTTICKETCOUNT"].TryParseToDecimal(decimal.Zero) == decimal.Zero ? decimal.Zero : (decimal)(dr["LASTTOTALSELLAMOUNT"].TryParseToDouble(0) / dr["LASTTICKETCOUNT"].TryParseToDouble(0)).Round(2);
                dr["LASTVIPPERSON"] = 0;
                dr["LASTCOSTBILL"] = 0;
                dr["LASTCREDITCARD"] = 0;
            }

            DtData.Rows.Add(dr);

            return DtData;
        }

        /// <summary>
        /// 获取业主系统首页详细
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="requestParams"></param>
        /// <returns></returns>
        public static DataTable GetRevenueTrendsDetils(Transaction _Transaction, int? Serverpart_Id,
            string Statictics_Type, string groupType, DateTime Statictics_Date, string provinceCode)
        {
            // Scopes the query with groupType and Statictics_Type as GetRevenueTrends does, but
            // builds only the current window and returns a series instead of totals.
            string sqlExec = "";

            switch (groupType)
            {
                case "1010":
                    sqlExec += " AND A.SERVERPART_ID = " + Serverpart_Id.ToString();
                    break;
                case "1020":
                    SERVERPART serverpartWhere = new SERVERPART(_Transaction);
                    serverpartWhere.AddSearchParameter("SERVERPART_ID", Serverpart_Id);
                    serverpartWhere.AddSearchParameter("PROVINCE_CODE", provinceCode);
                    if (serverpartWhere.Search())
                    {
                        sqlExec += " AND B.SPREGIONTYPE_ID = " + serverpartWhere.SPREGIONTYPE_ID.ToString();
                    }
                    break;
                default:
                    break;
            }

            string strSqlCount = "";

            // Month ends at the end of Statictics_Date's day because it uses .Date, while Year
            // ends one day after Statictics_Date including its time of day.
            switch (Statictics_Type)
            {
                case "Year":
                    sqlExec += " AND ENDACCOUNT_DATE > TO_DATE('" + Statictics_Date.AddYears(-1).Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') AND ENDACCOUNT_DATE < TO_DATE('" + Statictics_Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') + 1";
                    break;
                case "Month":
                    sqlExec += " AND ENDACCOUNT_DATE > TO_DATE('" + Statictics_Date.AddMonths(-1).Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') AND ENDACCOUNT_DATE < TO_DATE('" + Statictics_Date.Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') + 1";
                    break;
                case "Week":
                    sqlExec += " AND ENDACCOUNT_DATE >= TO_DATE('" + Statictics_Date.AddDays(-6).Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') AND ENDACCOUNT_DATE < TO_DATE('" + Statictics_Date.Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') + 1";
                    break;
                default:
                    sqlExec += " AND 1 = 2";
                    break;
            }

            // Year groups by calendar month under a YYYY/MM text label; other types group by day
            // through TRUNC and give date values. In both cases rows come back in ascending label
            // order, each with its own ticket count, revenue and rounded average.
            if (Statictics_Type == "Year")
            {
                strSqlCount = @"
                    SELECT
                        SUM(A.TICKETCOUNT) AS TICKETCOUNT,CASE WHEN SUM(A.TICKETCOUNT) = 0 THEN 0 
                            ELSE ROUND(SUM(A.REVENUE_AMOUNT) / SUM(A.TICKETCOUNT),2) END AS AVERAGE_AOMOUNT,
                        SUM(A.REVENUE_AMOUNT) AS TOTALSELLAMOUNT,TO_CHAR(A.ENDACCOUNT_DATE,'YYYY/MM') AS ENDACCOUNT_DATE,
                        SUM(A.VIPPERSON) AS VIPPERSON,SUM(A.COSTBILL) AS COSTBILL,SUM(A.CREDITCARD) AS CREDITCARD
                    FROM
                        HIGHWAY_SELLDATA.T_ENDACCOUNT A,
                        MOBILESERVICE_PLATFORM.T_SERVERPART@MSPB B
                    WHERE
                        A.SERVERPART_CODE = B.SERVERPART_CODE AND A.VALID = 1 AND B.PROVINCE_CODE = '" + SqlText(provinceCode) + @"'
                        AND B.STATISTIC_TYPE = 1000 AND B.STATISTICS_TYPE IN (1000,2000) AND B.SERVERPART_CODE != '888888' 
                        AND A.PROVINCE_CODE = B.PROVINCE_CODE " + sqlExec + @"
                    GROUP BY
                        TO_CHAR(A.ENDACCOUNT_DATE,'YYYY/MM')
                    ORDER BY
                        TO_CHAR(A.ENDACCOUNT_DATE,'YYYY/MM')";
            }
            else
            {
                strSqlCount = @"
                    SELECT
                        SUM(A.TICKETCOUNT) AS TICKETCOUNT,CASE WHEN SUM(A.TICKETCOUNT) = 0 THEN 0 
                            ELSE ROUND(SUM(A.REVENUE_AMOUNT) / SUM(A.TICKETCOUNT),2) END AS AVERAGE_AOMOUNT,
                        SUM(A.REVENUE_AMOUNT) AS TOTALSELLAMOUNT,TRUNC(A.ENDACCOUNT_DATE) AS ENDACCOUNT_DATE,
                        SUM(A.VIPPERSON) AS VIPPERSON,SUM(A.COSTBILL) AS COSTBILL,SUM(A.CREDITCARD) AS CREDITCARD
                    FROM
                        HIGHWAY_SELLDATA.T_ENDACCOUNT A,
                        MOBILESERVICE_PLATFORM.T_SERVERPART@MSPB B
                    WHERE
                        A.SERVERPART_CODE = B.SERVERPART_CODE AND A.VALID = 1 AND B.PROVINCE_CODE = '" + SqlText(provinceCode) + @"'
                        AND B.STATISTIC_TYPE = 1000 AND B.STATISTICS_TYPE IN (1000,2000) AND B.SERVERPART_CODE != '888888' 
                        AND A.PROVINCE_CODE = B.PROVINCE_CODE " + sqlExec + @"
                    GROUP BY
                       TRUNC(A.ENDACCOUNT_DATE)
                    ORDER BY
                       TRUNC(A.ENDACCOUNT_DATE)";
            }

            return new AUTOTYPE(_Transaction).ExecuteDataTable(strSqlCount);
        }

        /// <summary>
        /// 获取业主系统首页详细
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="requestParams"></param>
        /// <returns></returns>
        public static DataTable GetRevenueTrendsDetils(Transaction _Transaction, string UserJurisdiction,
            string Statictics_Type, DateTime Statictics_Date, string provinceCode)
        {
            string sqlExec = "";

            // Works like the overload above, but a space-separated UserJurisdiction list of area
            // codes replaces the id lookup.
            if (!string.IsNullOrEmpty(UserJurisdiction))
            {
                sqlExec += " AND A.SERVERPART_CODE IN ('" + SqlText(UserJurisdiction).Replace(" ", "','") + "') ";
            }

            string strSqlCount = "";

            switch (Statictics_Type)
            {
                case "Year":
                    sqlExec += " AND ENDACCOUNT_DATE > TO_DATE('" + Statictics_Date.AddYears(-1).Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') AND ENDACCOUNT_DATE < TO_DATE('" + Statictics_Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') + 1";
                    break;
                case "Month":
                    sqlExec += " AND ENDACCOUNT_DATE > TO_DATE('" + Statictics_Date.AddMonths(-1).Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') AND ENDACCOUNT_DATE < TO_DATE('" + Statictics_Date.Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') + 1";
                    break;
                case "Week":
                    sqlExec += " AND ENDACCOUNT_DATE >= TO_DATE('" + Statictics_Date.AddDays(-6).Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') AND ENDACCOUNT_DATE < TO_DATE('" + Statictics_Date.Date.ToString() + "','YYYY/MM/DD HH24:MI:SS') + 1";
                    break;
                default:
                    sqlExec += " AND 1 = 2";
                    break;
            }

            if (Statictics_Type == "Year")
            {
                strSqlCount = @"
                    SELECT
                        SUM(A.TICKETCOUNT) AS TICKETCOUNT,CASE WHEN SUM(A.TICKETCOUNT) = 0 THEN 0 
                            ELSE ROUND(SUM(A.REVENUE_AMOUNT) / SUM(A.TICKETCOUNT),2) END AS AVERAGE_AOMOUNT,
                        SUM(A.REVENUE_AMOUNT) AS TOTALSELLAMOUNT,TO_CHAR(A.ENDACCOUNT_DATE,'YYYY/MM') AS ENDACCOUNT_DATE,
                        SUM(A.VIPPERSON) AS VIPPERSON,SUM(A.COSTBILL) AS COSTBILL,SUM(A.CREDITCARD) AS CREDITCARD
                    FROM
                        HIGHWAY_SELLDATA.T_ENDACCOUNT A,
                        MOBILESERVICE_PLATFORM.T_SERVERPART@MSPB B
                    WHERE
                        A.SERVERPART_CODE = B.SERVERPART_CODE AND A.VALID = 1 AND B.PROVINCE_CODE = '" + SqlText(provinceCode) + @"'
                        AND B.STATISTIC_TYPE = 1000 AND B.STATISTICS_TYPE IN (1000,2000) AND B.SERVERPART_CODE != '888888' 
                        AND A.PROVINCE_CODE = B.PROVINCE_CODE " + sqlExec + @"
                    GROUP BY
                        TO_CHAR(A.ENDACCOUNT_DATE,'YYYY/MM')
                    ORDER BY
                        TO_CHAR(A.ENDACCOUNT_DATE,'YYYY/MM')";
            }
            else
            {
                strSqlCount = @"
                    SELECT
                        SUM(A.TICKETCOUNT) AS TICKETCOUNT,CASE WHEN SUM(A.TICKETCOUNT) = 0 THEN 0 
                            ELSE ROUND(SUM(A.REVENUE_AMOUNT) / SUM(A.TICKETCOUNT),2) END AS AVERAGE_AOMOUNT,
                        SUM(A.REVENUE_AMOUNT) AS TOTALSELLAMOUNT,TRUNC(A.ENDACCOUNT_DATE) AS ENDACCOUNT_DATE,
                        SUM(A.VIPPERSON) AS VIPPERSON,SUM(A.COSTBILL) AS COSTBILL,SUM(A.CREDITCARD) AS CREDITCARD
                    FROM
                        HIGHWAY_SELLDATA.T_ENDACCOUNT A,
                        MOBILESERVICE_PLATFORM.T_SERVERPART@MSPB B
                    WHERE
                        A.SERVERPART_CODE = B.SERVERPART_CODE AND A.VALID = 1 AND B.PROVINCE_CODE = '" + SqlText(provinceCode) + @"'
                        AND B.STATISTIC_TYPE = 1000 AND B.STATISTICS_TYPE IN (1000,2000) AND B.SERVERPART_CODE != '888888' 
                        AND A.PROVINCE_CODE = B.PROVINCE_CODE " + sqlExec + @"
                    GROUP BY
                       TRUNC(A.ENDACCOUNT_DATE)
                    ORDER BY
                       TRUNC(A.ENDACCOUNT_DATE)";
            }

            return new AUTOTYPE(_Transaction).ExecuteDataTable(strSqlCount);
        }

        /// <summary>
        /// 获取业主系统首页详细-KEYDB
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="requestParams"></param>
        /// <returns></returns>
        public static DataTable GetRevenueTrendsDetilsFromCashe(Transaction _Transaction, int? Serverpart_Id,
            string Statictics_Type, string groupType, DateTime Statictics_Date,string provinceCode)
        {
            // Cached form of GetRevenueTrendsDetils. Area codes are resolved in the database, the
            // current window is read from Redis one day key at a time, and the rows are grouped in
            // memory by month for Year and by day otherwise.
            string sqlExec = "";
            string sqlWhere = "";
            DataTable DtData = new DataTable();

            switch (groupType)
            {
                case "1010":
                    sqlWhere += " AND SERVERPART_ID = " + Serverpart_Id.ToString();
                    break;
                case "1020":
                    SERVERPART serverpartWhere = new SERVERPART(_Transaction);
                    serverpartWhere.AddSearchParameter("SERVERPART_ID", Serverpart_Id);
                    serverpartWhere.AddSearchParameter("PROVINCE_CODE", provinceCode);
                    if (serverpartWhere.Search())
                    {
                        sqlWhere += " AND SPREGIONTYPE_ID = " + serverpartWhere.SPREGIONTYPE_ID.ToString();
                    }
                    break;
                default:
                    break;
            }

            // Uses the same WM_CONCAT lookup and '451200' widening as GetRevenueTrendsByCashe; an
            // empty match yields IN ('') and no rows.
            SERVERPART sp = new SERVERPART(_Transaction);
            DataTable DtShopCode = sp.ExecuteDataTable(@"
                SELECT WM_CONCAT(SERVERPART_CODE) FROM MOBILESERVICE_PLATFORM.T_SERVERPART 
                WHERE STATISTIC_TYPE = 1000 AND STATISTICS_TYPE IN (1000,2000) AND 
                    SERVERPART_CODE NOT IN ('888888') AND PROVINCE_CODE IN (" + (provinceCode == "451200" ? "'451200','650000'" : "'" + SqlText(provinceCode) + "'") + ")" + sqlWhere);
            if (DtShopCode.Rows.Count > 0)
            {
                sqlExec = "SERVERPART_CODE IN ('" + DtShopCode.Rows[0][0].ToString().Replace(",", "','") + "')";
            }

            // Month here runs through Statictics_Date's whole day because of the day-after bound,
            // and every start bound is inclusive. An unknown type leaves DtData as an empty table,
            // so both branches below return only their columns.
            switch (Statictics_Type)
            {
                case "Year":
                    sqlExec += (sqlExec == "" ? "" : " AND ") + "ENDACCOUNT_DATE >= '" + Statictics_Date.AddYears(-1).Date.ToString("yyyy/MM/dd") + "' AND ENDACCOUNT_DATE < '" + Statictics_Date.AddDays(1).ToString("yyyy/MM/dd") + "' AND VALID = 1";
                    DtData = GetEndaccountByRedis(Statictics_Date.AddYears(-1).ToString("yyyyMMdd").TryParseToInt(0), Statictics_Date.ToString("yyyyMMdd").TryParseToInt(0), sqlExec);
                    break;
                case "Month":
                    sqlExec += (sqlExec == "" ? "" : " AND ") + "ENDACCOUNT_DATE >= '" + Statictics_Date.AddMonths(-1).Date.ToString("yyyy/MM/dd") + "' AND ENDACCOUNT_DATE < '" + Statictics_Date.AddDays(1).ToString("yyyy/MM/dd") + "' AND VALID = 1";
                    DtData = GetEndaccountByRedis(Statictics_Date.AddMonths(-1).ToString("yyyyMMdd").TryParseToInt(0), Statictics_Date.ToString("yyyyMMdd").TryParseToInt(0), sqlExec);
                    break;
                case "Week":
                    sqlExec += (sqlExec == "" ? "" : " AND ") + "ENDACCOUNT_DATE >= '" + Statictics_Date.AddDays(-6).Date.ToString("yyyy/MM/dd") + "' AND ENDACCOUNT_DATE < '" + Statictics_Date.AddDays(1).ToString("yyyy/MM/dd") + "' AND VALID = 1";
                    DtData = GetEndaccountByRedis(Statictics_Date.AddDays(-6).ToString("yyyyMMdd").TryParseToInt(0), Statictics_Date.ToString("yyyyMMdd").TryParseToInt(0), sqlExec);
                    break;
                default:
                    sqlExec = "1 = 2";
                    break;
            }

            // Both branches return a string date column plus decimal columns, with VIPPERSON,
            // COSTBILL and CREDITCARD always 0.
            if (Statictics_Type == "Year")
            {
                DataTable dtYearRevenueData = new DataTable();
                dtYearRevenueData.Columns.Add("ENDACCOUNT_DATE", typeof(string));
                dtYearRevenueData.Columns.Add("TICKETCOUNT", typeof(decimal));
                dtYearRevenueData.Columns.Add("TOTALSELLAMOUNT", typeof(decimal));
                dtYearRevenueData.Columns.Add("AVERAGE_AOMOUNT", typeof(decimal));
                dtYearRevenueData.Columns.Add("VIPPERSON", typeof(decimal));
                dtYearRevenueData.Columns.Add("COSTBILL", typeof(decimal));
                dtYearRevenueData.Columns.Add("CREDITCARD", typeof(decimal));
                // ENDACCOUNT_DATE is read as a string and parsed with TryParseToDateTime, whose
                // Value is taken directly, so every cached row needs a parsable date. Rows group
                // under a yyyy/MM label. This branch reads TICKETCOUNT and REVENUE_AMOUNT as
                // decimal?, so the cached columns must hold that type or Field throws.
                var result = from t in DtData.AsEnumerable()
                             group t by new { t1 = t.Field<string>("ENDACCOUNT_DATE").TryParseToDateTime().Value.ToString("yyyy/MM") } into m
                             select new
                             {
                                 // The average uses the group sums: revenue 1000 over 300 tickets
                                 // gives 3.33, and a zero ticket sum gives 0.
                                 ENDACCOUNT_DATE = m.Key.t1,
                                 TICKETCOUNT = m.Sum(n => n.Field<decimal?>("TICKETCOUNT")),  //出票次数
                                 TOTALSELLAMOUNT = m.Sum(n => n.Field<decimal?>("REVENUE_AMOUNT")),  //营收总额
                                 AVERAGE_AOMOUNT = m.Sum(n => n.Field<decimal?>("TICKETCOUNT")) == decimal.Zero ? 0 : ((double)(m.Sum(n => n.Field<decimal?>("REVENUE_AMOUNT")) / m.Sum(n => n.Field<decimal?>("TICKETCOUNT"))).Value).Round(2)  //客单价
                             };
                // Groups keep the order in which their first row appears. That follows the
                // ascending day keys of the Redis read, so months come out oldest first without an
                // explicit sort.
                if (result.ToList().Count > 0)
                {
                    result.ToList().ForEach(q =>
                    {
                        DataRow dr = dtYearRevenueData.NewRow();
                        dr["ENDACCOUNT_DATE"] = q.ENDACCOUNT_DATE;
                        dr["TICKETCOUNT"] = q.TICKETCOUNT;
                        dr["TOTALSELLAMOUNT"] = q.TOTALSELLAMOUNT;
                        dr["AVERAGE_AOMOUNT"] = q.AVERAGE_AOMOUNT;
                        dr["VIPPERSON"] = 0;
                        dr["COSTBILL"] = 0;
                        dr["CREDITCARD"] = 0;
                        dtYearRevenueData.Rows.Add(dr);
                    }
                    );
                }
                return dtYearRevenueData;
            }
            else
            {
                DataTable dtDailyRevenueData = new DataTable();
                dtDailyRevenueData.Columns.Add("ENDACCOUNT_DATE", typeof(string));
                dtDailyRevenueData.Columns.Add("TICKETCOUNT", typeof(decimal));
                dtDailyRevenueData.Columns.Add("TOTALSELLAMOUNT", typeof(decimal));
                dtDailyRevenueData.Columns.Add("AVERAGE_AOMOUNT", typeof(decimal));
                dtDailyRevenueData.Columns.Add("VIPPERSON", typeof(decimal));
                dtDailyRevenueData.Columns.Add("COSTBILL", typeof(decimal));
                dtDailyRevenueData.Columns.Add("CREDITCARD", typeof(decimal));
                // The daily branch reads the same two columns as double, the type
                // CreateEndaccountColumns gives them. It rounds the ticket count to 0 places and
                // revenue to 2, and labels days as yyyy/MM/dd.
                var result = from t in DtData.AsEnumerable()
                             group t by new { t1 = t.Field<string>("ENDACCOUNT_DATE").TryParseToDateTime().Value.ToString("yyyy/MM/dd") } into m
                             select new
                             {
                                 ENDACCOUNT_DATE = m.Key.t1,
                                 TICKETCOUNT = m.Sum(n => n.Field<double>("TICKETCOUNT")).Round(0),
                                 TOTALSELLAMOUNT = m.Sum(n => n.Field<double>("REVENUE_AMOUNT")).Round(2),
                                 AVERAGE_AOMOUNT = m.Sum(n => n.Field<double>("TICKETCOUNT")) == 0 ? 0 : (m.Sum(n => n.Field<double>("REVENUE_AMOUNT")) / m.Sum(n => n.Field<double>("TICKETCOUNT"))).Round(2)
                             };
                if (result.ToList().Count > 0)
                {
                    result.ToList().ForEach(q =>
                    {
                        DataRow dr = dtDailyRevenueData.NewRow();
                        dr["ENDACCOUNT_DATE"] = q.ENDACCOUNT_DATE;
                        dr["TICKETCOUNT"] = q.TICKETCOUNT;
                        dr["TOTALSELLAMOUNT"] = q.TOTALSELLAMOUNT;
                        dr["AVERAGE_AOMOUNT"] = q.AVERAGE_AOMOUNT;
                        dr["VIPPERSON"] = 0;
                        dr["COSTBILL"] = 0;
                        dr["CREDITCARD"] = 0;
                        dtDailyRevenueData.Rows.Add(dr);
                    }
                    );
                }
                return dtDailyRevenueData;
            }
        }

        /// <summary>
        /// 历史营收-经营汇总
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="requestParams"></param>
        /// <returns></returns>
        public static DataTable GetRevenueReport(Transaction transaction, string userJurisdiction,
            DateTime? startTime, DateTime? endTime, string provinceCode)
        {
            string sqlWhere = "";
            // startTime is nullable, and a null value prints as an empty string, so that bound is
            // skipped. A set value is printed under the current culture and must fit the
            // YYYY/MM/DD HH24:MI:SS mask.
            if (!string.IsNullOrEmpty(startTime.ToString()))
            {
                sqlWhere += " AND A.ENDACCOUNT_DATE >= TO_DATE('" + startTime.ToString() + "','YYYY/MM/DD HH24:MI:SS')";
            }

            if (!string.IsNullOrEmpty(endTime.ToString()))
            {
                // Rows before endTime plus one day match, so a midnight endTime covers the whole
                // of that day.
                sqlWhere += " AND A.ENDACCOUNT_DATE < TO_DATE('" + endTime.ToString() + "','YYYY/MM/DD HH24:MI:SS') + 1";
            }

            // Totals revenue per shop region and service area for the areas in the space-separated
            // userJurisdiction list. When C.STATISTICS_TYPE is not 1000, the region type becomes
            // '196', the name '加油站区域' and the index 9999, so those areas sort after all others.
            // The rest sort by region type index, then by area index.
            return new AUTOTYPE(transaction).ExecuteDataTable(@"
                SELECT
                    SUM(A.REVENUE_AMOUNT) AS CASHPAY,B.SHOPREGION,A.SERVERPART_ID,
                    A.SERVERPART_CODE,A.SERVERPART_NAME,CASE WHEN C.STATISTICS_TYPE = 1000 
                        THEN TO_CHAR(C.SPREGIONTYPE_ID) ELSE '196' END AS SPREGIONTYPE_ID,
                    CASE WHEN C.STATISTICS_TYPE = 1000 
                        THEN C.SPREGIONTYPE_NAME ELSE '加油站区域' END AS SPREGIONTYPE_NAME,
                    CASE WHEN C.STATISTICS_TYPE = 1000 
                        THEN C.SPREGIONTYPE_INDEX ELSE 9999 END AS SPREGIONTYPE_INDEX,C.SERVERPART_INDEX,
                    SUM(A.VIPPERSON) AS VIPPERSON,SUM(A.COSTBILL) AS COSTBILL,SUM(A.CREDITCARD) AS CREDITCARD,
                    B.PROVINCE_CODE
                FROM
                    HIGHWAY_SELLDATA.T_ENDACCOUNT A,
                    MOBILESERVICE_PLATFORM.T_SERVERPARTSHOP@MSPB B,
                    MOBILESERVICE_PLATFORM.T_SERVERPART@MSPB C
                WHERE 
                    A.VALID = 1 AND A.SERVERPART_ID = C.SERVERPART_ID AND A.PROVINCE_CODE = C.PROVINCE_CODE AND
                    A.SERVERPART_ID = B.SERVERPART_ID AND A.SERVERPARTSHOP_CODE = B.SHOPCODE AND 
                    A.PROVINCE_CODE = B.PROVINCE_CODE AND C.STATISTIC_TYPE = 1000 AND C.STATISTICS_TYPE IN (1000,2000) AND
                    C.PROVINCE_CODE IN ('" + SqlText(provinceCode) + @"') AND A.PROVINCE_CODE = C.PROVINCE_CODE AND 
                    A.SERVERPART_CODE IN ('" + SqlText(userJurisdiction).Replace(" ", "','") + @"') " + sqlWhere + @"
                GROUP BY
                    B.SHOPREGION,A.SERVERPART_ID,A.SERVERPART_CODE,A.SERVERPART_NAME,
                    CASE WHEN C.STATISTICS_TYPE = 1000 THEN TO_CHAR(C.SPREGIONTYPE_ID) ELSE '196' END,
                    CASE WHEN C.STATISTICS_TYPE = 1000 THEN C.SPREGIONTYPE_NAME ELSE '加油站区域' END,
                    CASE WHEN C.STATISTICS_TYPE = 1000 THEN C.SPREGIONTYPE_INDEX ELSE 9999 END,
                    C.SERVERPART_INDEX,B.PROVINCE_CODE
                ORDER BY
                    CASE WHEN C.STATISTICS_TYPE = 1000 THEN C.SPREGIONTYPE_INDEX ELSE 9999 END,C.SERVERPART_INDEX");
        }


        /// <summary>
        /// Per-day breakdown for one service area: revenue and counts per day, shop region, shop
        /// short name and worker bucket, with the seller image path when an image row exists.
        /// Nullable dates are handled as in GetRevenueReport.
        /// </summary>
        public static DataTable GetRevenueReportDetils(Transaction transaction, int Serverpart_Id,
          DateTime? startTime, DateTime? endTime, string provinceCode)
        {
            string sqlWhere = "";

            if (!string.IsNullOrEmpty(startTime.ToString()))
            {
                sqlWhere += " AND A.ENDACCOUNT_DATE >= TO_DATE('" + startTime.ToString() + "','YYYY/MM/DD HH24:MI:SS')";
            }

            if (!string.IsNullOrEmpty(endTime.ToString()))
            {
                sqlWhere += " AND A.ENDACCOUNT_DATE < TO_DATE('" + endTime.ToString() + "','YYYY/MM/DD HH24:MI:SS') + 1";
            }

            // WORKER_NAME goes to '扫码' when it contains 扫, to '接口' when it contains 接口, and to '1'
            // otherwise, checked in that order. The GROUP BY uses the raw A.WORKER_NAME, so two
            // different names in one bucket still give two rows. The LEFT JOIN keeps shops without
            // an image, with IMAGE_PATH null.
            DataTable dtResult = new AUTOTYPE(transaction).ExecuteDataTable(@"
                SELECT 
                    SUM(A.REVENUE_AMOUNT) AS CASHPAY,B.SHOPREGION,TRUNC(A.ENDACCOUNT_DATE) AS ENDACCOUNT_DATE,
                    B.SHOPSHORTNAME,CASE WHEN A.WORKER_NAME LIKE '%扫%' THEN '扫码' 
                    WHEN A.WORKER_NAME LIKE '%接口%' THEN '接口' ELSE '1' END AS WORKER_NAME,
                    C.SERVERPART_NAME,D.IMAGE_PATH,SUM(A.VIPPERSON) AS VIPPERSON,
                    SUM(A.COSTBILL) AS COSTBILL,SUM(A.CREDITCARD) AS CREDITCARD 
                FROM 
                    HIGHWAY_SELLDATA.T_ENDACCOUNT A,
                    MOBILESERVICE_PLATFORM.T_SERVERPARTSHOP@MSPB B 
                LEFT JOIN 
                    COOP_MERCHANT.T_IMAGE D 
                ON 
                    D.IMAGE_TYPE = 1000 AND D.TABLE_ID = B.SELLER_ID AND 
                    D.TABLE_NAME = 'MOBILESERVICE_PLATFORM.T_SERVERPARTSELLER' AND 
                    D.ISVALID = 1,
                    MOBILESERVICE_PLATFORM.T_SERVERPART@MSPB C 
                WHERE 
                    A.PROVINCE_CODE = B.PROVINCE_CODE AND A.PROVINCE_CODE = C.PROVINCE_CODE AND 
                    A.SERVERPART_ID = C.SERVERPART_ID AND B.SERVERPART_ID = C.SERVERPART_ID AND
                    A.SERVERPARTSHOP_CODE = B.SHOPCODE AND A.VALID = 1 AND B.STATISTIC_TYPE = 1000 AND 
                    A.SERVERPART_ID = " + Serverpart_Id.ToString() + " AND A.PROVINCE_CODE = '" + SqlText(provinceCode) + "' " + sqlWhere + @" 
                GROUP BY 
                    B.SHOPREGION,B.SHOPSHORTNAME,A.WORKER_NAME,
                    TRUNC(A.ENDACCOUNT_DATE),C.SERVERPART_NAME,D.IMAGE_PATH");

            // The SQL has no ORDER BY; the order comes from this DataView sort by day, then by
            // shop short name.
            dtResult.DefaultView.Sort = "ENDACCOUNT_DATE,SHOPSHORTNAME";

            return dtResult.DefaultView.ToTable();
        }

        /// <summary>
        /// 获取 Serverpart_Id 的 Sname（南）和 Nname（北） Id
        /// </summary>
        /// <param name="provinceCode"></param>
        /// <param name="Serverpart_Id"></param>
        /// <param name="Nname"></param>
        /// <param name="Sname"></param>
        /// <param name="transaction"></param>
        public static void GetRegionName(Transaction transaction, int Serverpart_Id,string provinceCode, ref string Nname, ref string Sname)
        {
            // Reads the distinct SHOPREGION values of the area's shops within that province.
            DataTable DtSPShop = new SERVERPART(transaction).ExecuteDataTable(@"
                SELECT 
                    B.SHOPREGION 
                FROM 
                    MOBILESERVICE_PLATFORM.T_SERVERPARTSHOP B,
                    MOBILESERVICE_PLATFORM.T_SERVERPART A 
                WHERE 
                    A.SERVERPART_ID = B.SERVERPART_ID AND A.PROVINCE_CODE = B.PROVINCE_CODE AND 
                    A.SERVERPART_ID = " + Serverpart_Id + " AND A.PROVINCE_CODE = '" + SqlText(provinceCode) + @"' 
                GROUP BY 
                    B.SHOPREGION");

            if (DtSPShop.Rows.Count > 0)
            {
                foreach (DataRow dr in DtSPShop.Rows)
                {
                    // Regions of 30 and above fill Nname and the rest fill Sname, each with its
                    // dictionary display name; a value that does not parse falls back to 0 and
                    // goes to Sname. With regions 10 and 30, both names are set. With two values
                    // on one side, the later row wins, and a side with no region leaves its ref
                    // argument untouched.
                    if (dr["SHOPREGION"].TryParseToDouble(0) >= 30)
                    {
                        Nname = SRC.DictionaryHelper.GetFieldEnumName("SHOPREGION", dr["SHOPREGION"].ToString(), transaction);
                    }
                    else
                    {
                        Sname = SRC.DictionaryHelper.GetFieldEnumName("SHOPREGION", dr["SHOPREGION"].ToString(), transaction);
                    }
                }
            }
        }

        /// <summary>
        /// 获取 Serverpart_Id 的 Sname（南）和 Nname（北） Id
        /// </summary>
        /// <param name="provinceCode"></param>
        /// <param name="Serverpart_Id"></param>
        /// <param name="Nname"></param>
        /// <param name="Sname"></param>
        /// <param name="transaction"></param>
        public static DataTable GetRegionName(Transaction transaction, string serverpartCode, ref string Nname, ref string Sname)
        {
            // Splits regions as the overload above does, but looks up by service-area code in the
            // HIGHWAY_STORAGE tables, with no province filter.
            DataTable DtSPShop = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction).ExecuteDataTable(@"
                SELECT 
                    B.SHOPREGION 
                FROM 
                    HIGHWAY_STORAGE.T_SERVERPARTSHOP B,
                    HIGHWAY_STORAGE.T_SERVERPART A 
                WHERE 
                    A.SERVERPART_ID = B.SERVERPART_ID AND A.SERVERPART_CODE = '" + SqlText(serverpartCode) + @"' 
                GROUP BY 
                    B.SHOPREGION");

            if (DtSPShop.Rows.Count > 0)
            {
                foreach (DataRow dr in DtSPShop.Rows)
                {
                    if (dr["SHOPREGION"].TryParseToDouble(0) >= 30)
                    {
                        Nname = SRC.DictionaryHelper.GetFieldEnumName("SHOPREGION", dr["SHOPREGION"].ToString(), transaction);
                    }
                    else
                    {
                        Sname = SRC.DictionaryHelper.GetFieldEnumName("SHOPREGION", dr["SHOPREGION"].ToString(), transaction);
                    }
                }

                return DtSPShop;
            }

            // Returns null, not an empty table, when the area has no shops; the ref names are then
            // left untouched.
            return null;
        }

        /// <summary>
        /// 获取品牌名称
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static DataTable GetBrandTable(Transaction transaction)
        {
            // Returns the id, name and introduction of every brand, with no filter.
            return new BRAND(transaction).ExecuteDataTable(@"
                SELECT
                    A.BRAND_ID,A.BRAND_NAME,A.BRAND_INTRO
                FROM
                    COOP_MERCHANT.T_BRAND A");
        }

        /// <summary>
        /// 获取产品信息
        /// </summary>
        /// <param name="DataType">1：正式  2：历史</param>
        /// <param name="transaction"></param>
        /// <param name="serverpartShopCodes"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public static DataTable GetProductSell(Transaction transaction, int DataType, string serverpartShopCodes, DateTime startDate, DateTime endDate)
        {
            // Sales totals per service area and brand for the listed area-plus-shop codes.
            // DataType 2 reads the monthly table; any other value reads the daily table.
            string strSQL = "";
            string strWhere = "";
            // startDate is a DateTime, which always prints non-empty, so this check always passes
            // and both bounds are always applied. The monthly path compares STATISTICS_MONTH with
            // yyyyMM numbers, inclusive at both ends. The daily path compares ENDDATE with
            // ToShortDateString under the YYYY/MM/DD mask, with the end day included through + 1.
            if (!string.IsNullOrEmpty(startDate.ToString()))
            {
                if (DataType == 2)
                {
                    strWhere += " AND A.STATISTICS_MONTH >= " + startDate.ToString("yyyyMM");
                }
                else
                {
                    strWhere += " AND A.ENDDATE >= TO_DATE('" + startDate.ToShortDateString() + "','YYYY/MM/DD')";
                }
            }

            if (!string.IsNullOrEmpty(endDate.ToString()))
            {
                if (DataType == 2)
                {
                    strWhere += " AND A.STATISTICS_MONTH <= " + endDate.ToString("yyyyMM");
                }
                else
                {
                    strWhere += " AND A.ENDDATE < TO_DATE('" + endDate.ToShortDateString() + "','YYYY/MM/DD') + 1";
                }
            }

            if (DataType == 2)
            {
                // Monthly rows join shops by SERVERPARTSHOP_ID; daily rows join by shop code and
                // area id. AVERAGEPRICE has no ELSE, so it is null when the quantity sum is 0;
                // otherwise it is sales over quantity rounded to 2 places, so 50 over 20 gives
                // 2.5.
                strSQL = @"SELECT 
                        C.SERVERPART_NAME,SUM(A.TOTALCOUNT) AS TOTALCOUNT,SUM(A.TICKETCOUNT) AS TICKETCOUNT,
                        B.BUSINESS_BRAND,SUM(A.TOTALSELLAMOUNT) AS TOTALSELLAMOUNT,C.SERVERPART_CODE,
                        CASE WHEN SUM(A.TOTALCOUNT) <> 0 THEN ROUND(SUM(A.TOTALSELLAMOUNT) / SUM(A.TOTALCOUNT),2) END AS AVERAGEPRICE 
                    FROM 
                        HIGHWAY_EXCHANGE.T_COMMODITYSALEMONTH A,
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP B,
                        HIGHWAY_STORAGE.T_SERVERPART C 
                    WHERE 
                        A.SERVERPARTSHOP_ID = B.SERVERPARTSHOP_ID AND 
                        A.SERVERPART_ID = C.SERVERPART_ID AND B.STATISTIC_TYPE = 1000 AND 
                        C.STATISTIC_TYPE = 1000 AND C.STATISTICS_TYPE IN (1000,2000) AND 
                        C.SERVERPART_CODE || B.SHOPCODE IN ('" + SqlText(serverpartShopCodes).Replace(",", "','") + "') " + strWhere + @" 
                    GROUP BY 
                        C.SERVERPART_NAME,C.SERVERPART_CODE,B.BUSINESS_BRAND";
            }
            else
            {
                strSQL = @"SELECT 
                        C.SERVERPART_NAME,SUM(A.TOTALCOUNT) AS TOTALCOUNT,SUM(A.TICKETCOUNT) AS TICKETCOUNT,
                        B.BUSINESS_BRAND,SUM(A.TOTALSELLAMOUNT) AS TOTALSELLAMOUNT,C.SERVERPART_CODE,
                        CASE WHEN SUM(A.TOTALCOUNT) <> 0 THEN ROUND(SUM(A.TOTALSELLAMOUNT) / SUM(A.TOTALCOUNT),2) END AS AVERAGEPRICE 
                    FROM 
                        HIGHWAY_EXCHANGE.T_COMMODITYSALE A,
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP B,
                        HIGHWAY_STORAGE.T_SERVERPART C 
                    WHERE 
                        A.SERVERPARTCODE = C.SERVERPART_CODE AND A.SHOPCODE = B.SHOPCODE AND 
                        A.SERVERPART_ID = B.SERVERPART_ID AND B.STATISTIC_TYPE = 1000 AND 
                        C.STATISTIC_TYPE = 1000 AND C.STATISTICS_TYPE IN (1000,2000) AND 
                        A.SERVERPARTCODE || A.SHOPCODE IN ('" + SqlText(serverpartShopCodes).Replace(",", "','") + "') " + strWhere + @" 
                    GROUP BY 
                        C.SERVERPART_NAME,C.SERVERPART_CODE,B.BUSINESS_BRAND";
            }


            return new ENDACCOUNT(transaction).ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 获取单号
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="serverpartShopCodes"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public static DataTable GetProductTickeCount(Transaction transaction,string serverpartShopCodes, DateTime startDate, DateTime endDate)
        {
            string strWhere = "";
            // Ticket counts per area code and brand from T_ENDACCOUNT over the same inclusive day
            // range, matching SERVERPARTCODE joined to SHOPCODE against the listed codes.
            if (!string.IsNullOrEmpty(startDate.ToString()))
            {
                strWhere += " AND A.ENDACCOUNT_DATE >= TO_DATE('" + startDate.ToShortDateString() + "','YYYY/MM/DD')";
            }

            if (!string.IsNullOrEmpty(endDate.ToString()))
            {
                strWhere += " AND A.ENDACCOUNT_DATE < TO_DATE('" + endDate.ToShortDateString() + "','YYYY/MM/DD') + 1";
            }

            return new ENDACCOUNT(transaction).ExecuteDataTable(@"
                SELECT
                    SUM(A.TICKETCOUNT) AS TICKETCOUNT,B.BUSINESS_BRAND,A.SERVERPARTCODE
                FROM
                    HIGHWAY_SELLDATA.T_ENDACCOUNT A,
                    HIGHWAY_STORAGE.T_SERVERPARTSHOP B
                WHERE 
                    A.SERVERPART_ID = B.SERVERPART_ID AND A.SHOPCODE = B.SHOPCODE AND 
                    B.STATISTIC_TYPE = 1000 AND A.SERVERPARTCODE || A.SHOPCODE IN 
                    ('" + SqlText(serverpartShopCodes).Replace(",", "','") + "') " + strWhere + @"
                GROUP BY
                    A.SERVERPARTCODE,B.BUSINESS_BRAND");
        }

        /// <summary>
        /// 获取TOP20排行榜-历史数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="serverpart_Code"></param>
        /// <param name="brand_Id"></param>
        /// <param name="orderByFactor"></param>
        /// <returns></returns>
        public static DataTable GetProductSellDetils(Transaction transaction, DateTime startDate, DateTime endDate, string serverpart_Code,
            string brand_Id, string orderByFactor)
        {
            string strWhere = "";

            // Both bounds compare whole days through TRUNC on each side, so times of day are
            // ignored and the range is inclusive at both ends.
            if (!string.IsNullOrEmpty(startDate.ToString()))
            {
                strWhere += " AND TRUNC(A.ENDDATE) >= TRUNC(TO_DATE('" + startDate.ToString() + "','YYYY/MM/DD HH24:MI:SS'))";
            }

            if (!string.IsNullOrEmpty(endDate.ToString()))
            {
                strWhere += " AND TRUNC(A.ENDDATE) <= TRUNC(TO_DATE('" + endDate.ToString() + "','YYYY/MM/DD HH24:MI:SS'))";
            }

            if (!string.IsNullOrEmpty(serverpart_Code))
            {
                strWhere += " AND A.SERVERPARTCODE = '" + SqlText(serverpart_Code) + "'";
            }

            if (!string.IsNullOrEmpty(brand_Id))
            {
                strWhere += " AND B.BUSINESS_BRAND = '" + SqlText(brand_Id) + "'";
            }

            string[] sortColumns = { "SERVERPART_NAME", "COMMODITY_NAME", "COMMODITY_CURRPRICE", "TOTALCOUNT",
                "TOTALSELLAMOUNT", "SERVERPART_CODE", "SHOPREGION" };
            // orderByFactor must name one of the seven selected columns, compared after trimming
            // and upper-casing; null or any other value throws ArgumentException before the query
            // is built. The value is then placed in the ORDER BY clauses exactly as passed.
            if (orderByFactor == null || !sortColumns.Contains(orderByFactor.Trim().ToUpperInvariant()))
            {
                throw new ArgumentException("orderByFactor");
            }

            // ROWNUMS numbers the rows inside each group of region, area code and commodity name,
            // highest orderByFactor first. Keeping ROWNUMS <= 20 therefore limits each group to 20
            // rows, not the whole result. The inner grouping also splits by price, so a group
            // holds one row per price of that commodity.
            return new ENDACCOUNT(transaction).ExecuteDataTable(@"
                SELECT
                    * 
                FROM
                    (
                    SELECT
		                SERVERPART_NAME,COMMODITY_NAME,COMMODITY_CURRPRICE,
                        TOTALCOUNT,TOTALSELLAMOUNT,SERVERPART_CODE,SHOPREGION,
		                ROW_NUMBER () OVER (PARTITION BY SHOPREGION,SERVERPART_CODE,COMMODITY_NAME 
                            ORDER BY " + orderByFactor + @" DESC) AS ROWNUMS
                    FROM
                    (
                        SELECT
                            C.SERVERPART_NAME,A.COMMODITY_NAME,B.SHOPREGION,
                            A.COMMODITY_CURRPRICE,SUM(A.TOTALCOUNT) AS TOTALCOUNT,
                            SUM(A.TOTALSELLAMOUNT) AS TOTALSELLAMOUNT,C.SERVERPART_CODE
                        FROM
                            HIGHWAY_EXCHANGE.T_COMMODITYSALE A,
                            HIGHWAY_STORAGE.T_SERVERPARTSHOP B,
                            HIGHWAY_STORAGE.T_SERVERPART C
                        WHERE 
                            A.SERVERPART_ID = C.SERVERPART_ID AND A.SERVERPARTCODE = C.SERVERPART_CODE AND
                            A.SERVERPART_ID = B.SERVERPART_ID AND A.SHOPCODE = B.SHOPCODE AND
                            C.STATISTIC_TYPE = 1000 AND C.STATISTICS_TYPE IN (1000,2000) AND 
                            B.STATISTIC_TYPE = 1000 " + strWhere + @"
                        GROUP BY
                            C.SERVERPART_NAME,B.SHOPREGION,A.COMMODITY_NAME,
                            A.COMMODITY_CURRPRICE,C.SERVERPART_CODE
                    )
                    ORDER BY
                       " + orderByFactor + @" DESC 
                )
            WHERE
                ROWNUMS <= 20
             ORDER BY
                " + orderByFactor + @" DESC ");
        }

        /// <summary>
        /// Commodity sales per area and commodity, optionally split by shop region. DataType 2
        /// reads monthly data and renames COMMODITY_RETAILPRICE to COMMODITY_CURRPRICE, so both
        /// paths expose the same column names. Dates are handled as in GetProductSell.
        /// </summary>
        public static DataTable GetProductRegionDetils(Transaction transaction, int DataType, DateTime startDate, DateTime endDate, string serverpart_Code,
            string brand_Id,string orderByFactor, string statisticsType)
        {

            string strWhere = "";

            if (!string.IsNullOrEmpty(startDate.ToString()))
            {
                if (DataType == 2)
                {
                    strWhere += " AND A.STATISTICS_MONTH >= " + startDate.ToString("yyyyMM");
                }
                else
                {
                    strWhere += " AND A.ENDDATE >= TO_DATE('" + startDate.ToShortDateString() + "','YYYY/MM/DD')";
                }
            }

            if (!string.IsNullOrEmpty(endDate.ToString()))
            {
                if (DataType == 2)
                {
                    strWhere += " AND A.STATISTICS_MONTH <= " + endDate.ToString("yyyyMM");
                }
                else
                {
                    strWhere += " AND A.ENDDATE < TO_DATE('" + endDate.ToShortDateString() + "','YYYY/MM/DD') + 1";
                }
            }

            // The area filter column depends on the source: B.SERVERPART_CODE on the monthly path
            // and A.SERVERPARTCODE on the daily path.
            if (!string.IsNullOrEmpty(serverpart_Code))
            {
                if (DataType == 2)
                {
                    strWhere += " AND B.SERVERPART_CODE = '" + SqlText(serverpart_Code) + "'";
                }
                else
                {
                    strWhere += " AND A.SERVERPARTCODE = '" + SqlText(serverpart_Code) + "'";
                }
            }

            if (!string.IsNullOrEmpty(brand_Id))
            {
                strWhere += " AND B.BUSINESS_BRAND = '" + SqlText(brand_Id) + "'";
            }

            // statisticsType 'SOUTH' keeps regions below 30 and 'NORTH' keeps 30 and above; other
            // values add no region filter.
            switch (statisticsType)
            {
                case "SOUTH":
                    strWhere += " AND B.SHOPREGION < 30";
                    break;
                case "NORTH":
                    strWhere += " AND B.SHOPREGION >= 30"; ;
                    break;
                default:
                    break;
            }

            string strSQL = "";
            DataTable dtData = new DataTable();

            // Only 'All' drops SHOPREGION from the output and the grouping; any other value,
            // filtered or not, keeps one row per region.
            if (statisticsType == "All")
            {
                if (DataType == 2)
                {
                    strSQL = @"SELECT
                            C.SERVERPART_NAME,C.SERVERPART_CODE,A.COMMODITY_NAME,
                            A.COMMODITY_RETAILPRICE AS COMMODITY_CURRPRICE,
                            SUM(A.TOTALCOUNT) AS TOTALCOUNT,SUM(A.TOTALSELLAMOUNT) AS TOTALSELLAMOUNT 
                        FROM 
                            HIGHWAY_EXCHANGE.T_COMMODITYSALEMONTH A,
                            HIGHWAY_STORAGE.T_SERVERPARTSHOP B,
                            HIGHWAY_STORAGE.T_SERVERPART C 
                        WHERE 
                            A.SERVERPARTSHOP_ID = B.SERVERPARTSHOP_ID AND 
                            A.SERVERPART_ID = C.SERVERPART_ID AND B.STATISTIC_TYPE = 1000 AND 
                            C.STATISTIC_TYPE = 1000 AND C.STATISTICS_TYPE IN (1000,2000)" + strWhere + @" 
                        GROUP BY 
                            C.SERVERPART_NAME,A.COMMODITY_NAME,A.COMMODITY_RETAILPRICE,C.SERVERPART_CODE";
                }
                else
                {
                    strSQL = @"SELECT
                            C.SERVERPART_NAME,C.SERVERPART_CODE,A.COMMODITY_NAME,A.COMMODITY_CURRPRICE,
                            SUM(A.TOTALCOUNT) AS TOTALCOUNT,SUM(A.TOTALSELLAMOUNT) AS TOTALSELLAMOUNT 
                        FROM 
                            HIGHWAY_EXCHANGE.T_COMMODITYSALE A,
                            HIGHWAY_STORAGE.T_SERVERPARTSHOP B,
                            HIGHWAY_STORAGE.T_SERVERPART C 
                        WHERE 
                            A.SERVERPARTCODE = C.SERVERPART_CODE AND A.SHOPCODE = B.SHOPCODE AND 
                            B.SERVERPART_ID = C.SERVERPART_ID AND B.STATISTIC_TYPE = 1000 AND 
                            C.STATISTIC_TYPE = 1000 AND C.STATISTICS_TYPE IN (1000,2000)" + strWhere + @" 
                        GROUP BY 
                            C.SERVERPART_NAME,A.COMMODITY_NAME,A.COMMODITY_CURRPRICE,C.SERVERPART_CODE";
                }

                dtData = new ENDACCOUNT(transaction).ExecuteDataTable(strSQL);
                // Sorting is done in memory by the DataView, so orderByFactor must be a column of
                // this result or setting Sort throws. SHOPREGION exists only outside the 'All'
                // path.
                dtData.DefaultView.Sort = orderByFactor + " desc";
                dtData = dtData.DefaultView.ToTable();
            }
            else
            {
                if (DataType == 2)
                {
                    strSQL = @"SELECT 
                            C.SERVERPART_NAME,C.SERVERPART_CODE,A.COMMODITY_NAME,B.SHOPREGION,
                            A.COMMODITY_RETAILPRICE AS COMMODITY_CURRPRICE,
                            SUM(A.TOTALCOUNT) AS TOTALCOUNT,SUM(A.TOTALSELLAMOUNT) AS TOTALSELLAMOUNT 
                        FROM 
                            HIGHWAY_EXCHANGE.T_COMMODITYSALEMONTH A,
                            HIGHWAY_STORAGE.T_SERVERPARTSHOP B,
                            HIGHWAY_STORAGE.T_SERVERPART C 
                        WHERE 
                            A.SERVERPARTSHOP_ID = B.SERVERPARTSHOP_ID AND 
                            A.SERVERPART_ID = C.SERVERPART_ID AND B.STATISTIC_TYPE = 1000 AND 
                            C.STATISTIC_TYPE = 1000 AND C.STATISTICS_TYPE IN (1000,2000)" + strWhere + @" 
                        GROUP BY 
                            C.SERVERPART_NAME,B.SHOPREGION,A.COMMODITY_NAME,
                            A.COMMODITY_RETAILPRICE,C.SERVERPART_CODE";
                }
                else
                {
                    strSQL = @"SELECT 
                            C.SERVERPART_NAME,A.COMMODITY_NAME,B.SHOPREGION,
                            A.COMMODITY_CURRPRICE,SUM(A.TOTALCOUNT) AS TOTALCOUNT,
                            SUM(A.TOTALSELLAMOUNT) AS TOTALSELLAMOUNT,C.SERVERPART_CODE 
                        FROM 
                            HIGHWAY_EXCHANGE.T_COMMODITYSALE A,
                            HIGHWAY_STORAGE.T_SERVERPARTSHOP B,
                            HIGHWAY_STORAGE.T_SERVERPART C 
                        WHERE 
                            A.SERVERPARTCODE = C.SERVERPART_CODE AND A.SHOPCODE = B.SHOPCODE AND 
                            B.SERVERPART_ID = C.SERVERPART_ID AND B.STATISTIC_TYPE = 1000 AND 
                            C.STATISTIC_TYPE = 1000 AND C.STATISTICS_TYPE IN (1000,2000)" + strWhere + @" 
                        GROUP BY 
                            C.SERVERPART_NAME,B.SHOPREGION,A.COMMODITY_NAME,
                            A.COMMODITY_CURRPRICE,C.SERVERPART_CODE";
                }

                dtData = new ENDACCOUNT(transaction).ExecuteDataTable(strSQL);
                dtData.DefaultView.Sort = orderByFactor + " desc";
                dtData = dtData.DefaultView.ToTable();
            }

            return dtData;
        }

        /// <summary>
        /// 品牌销售统计-按照品牌统计
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="DataType">1：正式  2：历史</param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="serverpartCode"></param>
        /// <param name="brandId"></param>
        /// <returns></returns>
        public static DataTable GetBrandSell(Transaction transaction, int DataType, DateTime startDate, DateTime endDate,
            string serverpartCode, string brandId)
        {
            // Totals for one brand at one service area over the date range, read from monthly or
            // daily sales depending on DataType.
            string strSQL = "";

            string strWhere = "";

            if (!string.IsNullOrEmpty(startDate.ToString()))
            {
                if (DataType == 2)
                {
                    strWhere += " AND A.STATISTICS_MONTH >= " + startDate.ToString("yyyyMM");
                }
                else
                {
                    strWhere += " AND A.ENDDATE >= TO_DATE('" + startDate.ToShortDateString() + "','YYYY/MM/DD')";
                }
            }

            if (!string.IsNullOrEmpty(endDate.ToString()))
            {
                if (DataType == 2)
                {
                    strWhere += " AND A.STATISTICS_MONTH <= " + endDate.ToString("yyyyMM");
                }
                else
                {
                    // On the daily path the start bound compares calendar dates while the end
                    // bound truncates both sides to the day, so the end day is included whatever
                    // time endDate carries.
                    strWhere += " AND TRUNC(A.ENDDATE) <= TRUNC(TO_DATE('" + endDate.ToString() + "','YYYY/MM/DD HH24:MI:SS'))";
                }
            }

            if (DataType == 2)
            {
                // AVERAGEPRICE is total sales over total quantity rounded to 2 places, so 50 over
                // 20 gives 2.5.
                strSQL = @"SELECT 
                        SUM(A.TOTALCOUNT) AS TOTALCOUNT,SUM(A.TICKETCOUNT) AS TICKETCOUNT,
                        B.BUSINESS_BRAND,SUM(A.TOTALSELLAMOUNT) AS TOTALSELLAMOUNT,
                        ROUND(SUM(A.TOTALSELLAMOUNT) / SUM(A.TOTALCOUNT),2) AS AVERAGEPRICE,
                        C.SERVERPART_CODE,C.SERVERPART_NAME 
                    FROM 
                        HIGHWAY_EXCHANGE.T_COMMODITYSALEMONTH A,
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP B,
                        HIGHWAY_STORAGE.T_SERVERPART C 
                    WHERE 
                        A.SERVERPARTSHOP_ID = B.SERVERPARTSHOP_ID AND A.SERVERPART_ID = C.SERVERPART_ID AND 
                        C.SERVERPART_CODE = '" + SqlText(serverpartCode) + "' AND B.BUSINESS_BRAND = '" + SqlText(brandId) + "'" + strWhere + @" 
                    GROUP BY 
                        B.BUSINESS_BRAND,C.SERVERPART_CODE,C.SERVERPART_NAME";
            }
            else
            {
                strSQL = @"SELECT
                        SUM(A.TOTALCOUNT) AS TOTALCOUNT,SUM(A.TICKETCOUNT) AS TICKETCOUNT,
                        B.BUSINESS_BRAND,SUM(A.TOTALSELLAMOUNT) AS TOTALSELLAMOUNT,
                        ROUND(SUM(A.TOTALSELLAMOUNT)/SUM(A.TOTALCOUNT),2) AS AVERAGEPRICE,
                        C.SERVERPART_CODE,C.SERVERPART_NAME
                    FROM
                        HIGHWAY_EXCHANGE.T_COMMODITYSALE A,
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP B,
                        HIGHWAY_STORAGE.T_SERVERPART C
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID AND A.SHOPCODE = B.SHOPCODE AND
                        B.STATISTIC_TYPE = 1000 AND A.SERVERPARTCODE = '" + SqlText(serverpartCode) + @"' AND
                        B.BUSINESS_BRAND = '" + SqlText(brandId) + "' AND A.SERVERPARTCODE = C.SERVERPART_CODE " + strWhere + @"
                    GROUP BY
                        B.BUSINESS_BRAND,C.SERVERPART_CODE,C.SERVERPART_NAME";
            }

            return new ENDACCOUNT(transaction).ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 品牌销售统计-按照品牌统计出票次数
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="serverpartCode"></param>
        /// <param name="brandId"></param>
        /// <returns></returns>
        public static DataTable GetBrandTicketCount(Transaction transaction, DateTime startDate, DateTime endDate,
            string serverpartCode, string brandId)
        {
            string strWhere = "";

            // Both bounds truncate to whole days, so the range fully includes the days of
            // startDate and endDate.
            if (!string.IsNullOrEmpty(startDate.ToString()))
            {
                strWhere += " AND TRUNC(A.ENDACCOUNT_DATE) >= TRUNC(TO_DATE('" + startDate.ToString() + "','YYYY/MM/DD HH24:MI:SS'))";
            }

            if (!string.IsNullOrEmpty(endDate.ToString()))
            {
                strWhere += " AND TRUNC(A.ENDACCOUNT_DATE) <= TRUNC(TO_DATE('" + endDate.ToString() + "','YYYY/MM/DD HH24:MI:SS'))";
            }

            // Ticket counts for one brand at one area, from end-account rows joined to shops by
            // area id and shop code.
            return new ENDACCOUNT(transaction).ExecuteDataTable(@"
                SELECT
                    A.SERVERPARTCODE,SUM(A.TICKETCOUNT) AS TICKETCOUNT,B.BUSINESS_BRAND
                FROM
                    HIGHWAY_SELLDATA.T_ENDACCOUNT A,
                    HIGHWAY_STORAGE.T_SERVERPARTSHOP B
                WHERE 
                    A.SERVERPART_ID = B.SERVERPART_ID AND A.SHOPCODE = B.SHOPCODE AND
                    B.STATISTIC_TYPE = 1000 AND A.SERVERPARTCODE = '" + SqlText(serverpartCode) + @"' AND
                    B.BUSINESS_BRAND = '" + SqlText(brandId) + @"' " + strWhere + @"
                GROUP BY
                    B.BUSINESS_BRAND,A.SERVERPARTCODE");
        }

        /// <summary>
        /// 历史营销数据
        /// </summary>
        /// <param name="ProvinceCode"></param>
        /// <param name="startMonth"></param>
        /// <param name="endMonth"></param>
        /// <param name="ServerpartShopIds"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static DataTable GetHisCommoditySaleList(Transaction transaction, string ProvinceCode, string startMonth, string endMonth, string ServerpartShopIds)
        {
            string strWhere = string.Empty;

            // With no shop ids the filter is 1 = 2, so the query returns the columns with no rows
            // and the month bounds are ignored.
            if (!string.IsNullOrEmpty(ServerpartShopIds))
            {
                // The province code is placed in front of SERVERPARTSHOP_ID before the IN test, so
                // each entry in ServerpartShopIds must be the province code followed directly by a
                // shop id. Months are compared as quoted text, inclusive at both ends.
                strWhere = "'" + SqlText(ProvinceCode) + "' || SERVERPARTSHOP_ID IN ('" + SqlText(ServerpartShopIds).Replace(",", "','") + "')";

                if (!string.IsNullOrWhiteSpace(startMonth))
                {
                    strWhere += " AND STATISTICS_MONTH >= '" + SqlText(startMonth) + "'";
                }
                if (!string.IsNullOrWhiteSpace(endMonth))
                {
                    strWhere += " AND STATISTICS_MONTH <= '" + SqlText(endMonth) + "'";
                }
            }
            else
            {
                strWhere = "1 = 2";
            }

            // Sums tickets, quantities, sales and discounts per shop and commodity, keeping the
            // descriptive commodity columns in the grouping.
            string strSQL = string.Format(@"SELECT 
	                SERVERPART_ID,SERVERPART_NAME,SERVERPARTSHOP_ID,SHOPNAME,
                    COMMODITYTYPE_ID,COMMODITYTYPE_CODE,COMMODITYTYPE_NAME,
                    COMMODITY_ID,COMMODITY_NAME,COMMODITY_RULE,COMMODITY_UNIT,
                    COMMODITY_BARCODE,COMMODITY_PURCHASEPRICE,COMMODITY_RETAILPRICE,
                    SUM(TICKETCOUNT) AS TICKETCOUNT,SUM(TOTALCOUNT) AS TOTALCOUNT,
                    SUM(TOTALSELLAMOUNT) AS TOTALSELLAMOUNT,SUM(TOTALOFFAMOUNT) AS TOTALOFFAMOUNT 
                FROM 
	                HIGHWAY_EXCHANGE.T_COMMODITYSALEMONTH A 
                WHERE 
                    {0} 
                GROUP BY 
                    SERVERPART_ID,SERVERPART_NAME,SERVERPARTSHOP_ID,SHOPNAME,
                    COMMODITYTYPE_ID,COMMODITYTYPE_CODE,COMMODITYTYPE_NAME,
                    COMMODITY_ID,COMMODITY_NAME,COMMODITY_RULE,COMMODITY_UNIT,
                    COMMODITY_BARCODE,COMMODITY_PURCHASEPRICE,COMMODITY_RETAILPRICE", strWhere);

            return new ENDACCOUNT(transaction).ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 获取从redis指定的数据
        /// </summary>
        /// <param name="SqlWhere"></param>
        /// <param name="RedisKeyName"></param>
        /// <param name="redisConnectionstring"></param>
        /// <param name="redisDbNum"></param>
        /// <returns></returns>
        public static DataTable GetEndaccountByRedis(string RedisKeyName, string SqlWhere = "", string redisConnectionstring = "", int? redisDbNum = null)
        {
            // The connection string and database number default to the app settings when not
            // passed; the int overload passes them in, so the settings are read once per range.
            if (string.IsNullOrWhiteSpace(redisConnectionstring))
            {
                redisConnectionstring = ConfigurationManager.AppSettings["redisConnectionstring"];
            }
            if (!redisDbNum.HasValue)
            {
                redisDbNum = Convert.ToInt32(ConfigurationManager.AppSettings["redisDbNum"]);
            }

            // Each call builds its own RedisHelper for the given database and connection string.
            RedisHelp.RedisHelper RedisHelp = new RedisHelp.RedisHelper(redisDbNum.Value,redisConnectionstring);
            // dTb starts as an empty table named after the key and is replaced by a clone only
            // when rows match.
            DataTable dTb = new DataTable(RedisKeyName);
            if (RedisHelp.KeyExists(RedisKeyName))
            {
                // The key is read as a whole DataTable. An empty SqlWhere makes Select return
                // every row; otherwise SqlWhere is evaluated as a DataColumn expression on the
                // cached columns.
                DataTable dtgetEndacount = RedisHelp.StringGet<DataTable>(RedisKeyName);
                if (dtgetEndacount != null && dtgetEndacount.Rows.Count > 0)
                {
                    DataRow[] drs = dtgetEndacount.Select(SqlWhere);
                    if (drs != null && drs.Length > 0)
                    {
                        // Matching rows are copied by value through ItemArray into a clone, so the
                        // returned table does not depend on the fetched one, which is then cleared
                        // and disposed.
                        dTb = dtgetEndacount.Clone();
                        dTb.TableName = "T_Est_Endaccount_Clone";
                        foreach (DataRow dr in drs)
                        {
                            dTb.Rows.Add(dr.ItemArray);
                        }
                    }
                    dtgetEndacount.Clear();
                    dtgetEndacount.Dispose();
                }
            }
            // When nothing matched, the fixed end-account columns are added so that callers still
            // see a known schema.
            if (dTb.Rows.Count == 0)
            {
                CreateEndaccountColumns(dTb);
            }

            return dTb;
        }

        /// <summary>
        /// Merges the cached tables for every key from StartDate to EndDate, both given as yyyyMMdd
        /// numbers.
        /// </summary>
        public static DataTable GetEndaccountByRedis(int StartDate, int EndDate, string SqlWhere = "")
        {
            string redisConnectionstring = ConfigurationManager.AppSettings["redisConnectionstring"];
            int redisDbNum = Convert.ToInt32(ConfigurationManager.AppSettings["redisDbNum"]);
            DataTable dTb = new DataTable();

            // i counts through every integer in between, not just real dates, so crossing a month
            // end also tries keys such as days 32 to 99. A one-year range runs 10001 iterations,
            // each a separate key check.
            for (int i = StartDate; i <= EndDate; i++)
            {
                DataTable dtgetEndacount = Revenue.GetEndaccountByRedis(i.ToString(), SqlWhere, redisConnectionstring, redisDbNum);
                if (dtgetEndacount.Rows.Count > 0)
                {
                    // The first table with rows fixes the schema, and later tables are copied
                    // column by column by name. Extra columns in later tables are dropped, and
                    // every column of the first table must exist in them.
                    if (dTb.Rows.Count == 0)
                    {
                        dTb = dtgetEndacount.Clone();
                        dTb.TableName = "T_Est_Endaccount_Clone";
                        foreach (DataRow dr in dtgetEndacount.Rows)
                        {
                            dTb.Rows.Add(dr.ItemArray);
                        }
                    }
                    else
                    {
                        foreach (DataRow v_dr in dtgetEndacount.Rows)
                        {
                            DataRow dr = dTb.NewRow();
                            foreach (DataColumn dc in dTb.Columns)
                            {
                                dr[dc.ColumnName] = v_dr[dc.ColumnName];
                            }
                            dTb.Rows.Add(dr);
                        }
                    }
                }
            }
            // An empty merge returns the same fixed schema that the single-key read falls back to.
            if (dTb.Rows.Count == 0)
            {
                CreateEndaccountColumns(dTb);
            }

            return dTb;
        }

        /// <summary>
        /// 设置Endaccount架构
        /// </summary>
        /// <param name="dTb"></param>
        public static void CreateEndaccountColumns(DataTable dtEndaccount)
        {
            // Existing columns are removed first, then the 27 fixed end-account columns are added,
            // with counts and amounts typed double and both dates typed string.
            dtEndaccount.Columns.Clear();

            dtEndaccount.Columns.Add("ENDACCOUNT_ID", typeof(int));
            dtEndaccount.Columns.Add("OWNERUNIT_ID", typeof(int));
            dtEndaccount.Columns.Add("OWNERUNIT_NAME", typeof(string));
            dtEndaccount.Columns.Add("SERVERPART_ID", typeof(int));
            dtEndaccount.Columns.Add("SERVERPART_CODE", typeof(string));
            dtEndaccount.Columns.Add("SERVERPART_NAME", typeof(string));
            dtEndaccount.Columns.Add("SERVERPARTSHOP_ID", typeof(int));
            dtEndaccount.Columns.Add("SERVERPARTSHOP_CODE", typeof(string));
            dtEndaccount.Columns.Add("SERVERPARTSHOP_NAME", typeof(string));
            dtEndaccount.Columns.Add("ENDACCOUNT_DATE", typeof(string));
            dtEndaccount.Columns.Add("ENDACCOUNT_STARTDATE", typeof(string));
            dtEndaccount.Columns.Add("MACHINECODE", typeof(string));
            dtEndaccount.Columns.Add("WORKER_NAME", typeof(string));
            dtEndaccount.Columns.Add("CASHIER_NAME", typeof(string));
            dtEndaccount.Columns.Add("TICKETCOUNT", typeof(double));
            dtEndaccount.Columns.Add("TOTALCOUNT", typeof(double));
            dtEndaccount.Columns.Add("TOTALSELLAMOUNT", typeof(double));
            dtEndaccount.Columns.Add("TOTALOFFAMOUNT", typeof(double));
            dtEndaccount.Columns.Add("CASHPAYMENT", typeof(double));
            dtEndaccount.Columns.Add("MOBILEPAYMENT", typeof(double));
            dtEndaccount.Columns.Add("REVENUE_AMOUNT", typeof(double));
            dtEndaccount.Columns.Add("CASH_PAYMENT", typeof(double));
            dtEndaccount.Columns.Add("DIFFERENT_PRICE", typeof(double));
            dtEndaccount.Columns.Add("COSTBILL", typeof(double));
            dtEndaccount.Columns.Add("VIPPERSON", typeof(double));
            dtEndaccount.Columns.Add("CREDITCARD", typeof(double));
            dtEndaccount.Columns.Add("VALID", typeof(int));
        }

        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, turning
            // a'b into a''b. A null value becomes an empty string, so '' appears where a value is
            // missing.
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        #endregion
    }
}
