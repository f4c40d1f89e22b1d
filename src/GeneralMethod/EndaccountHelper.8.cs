/*
 * Reconciles daily end-of-day sales reports for the chosen shops and days against the sales-master
 * records and the daily revenue split tables, writing corrections inside the caller's transaction.
 * For each requested day and each matching shop, it totals the sales-master rows per machine and
 * either updates that machine's daily report row or inserts a new one. It then compares the
 * corrected shop-day totals with the revenue split row. From that comparison it inserts a
 * balancing report row, raises the split row's cash, or creates a split row. Every correction adds
 * an operation log entry and is gathered per day into the returned list. When split data changed
 * from the cutoff day on and a project id is given, the work is committed and the project split is
 * rebuilt from the earliest such day.
 */
using SuperMap.RealEstate.FrameWork.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using AlsaRen.Common.Model;
using System.Data.SqlClient;
using SuperMap.RealEstate.ServiceModel;
using Newtonsoft.Json;
using SuperMap.RealEstate.MemberShip.Storage.Business;
using SuperMap.RealEstate.Finance.Running.Business;
using SuperMap.RealEstate.Finance.Running.Model;
using SuperMap.RealEstate.Enums;
using HZQR.Common;
using SuperMap.RealEstate.ExchangeData.Business;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.PlatForm.Dashboard.Model;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 日切帮助类
    /// </summary>
    public partial class EndaccountHelper
    {
        /// <summary>
        /// Returns one entry per corrected day. Each entry has label set to the day string as
        /// passed in, value holding the summed mobile-pay correction and key holding the summed
        /// cash correction as a string. StatisticsDate is a comma-separated list of parseable
        /// dates. ReFreshPage is only ever set to true, whenever a row is written, so the caller's
        /// value is kept when nothing changes. An empty list comes back when the ids contain other
        /// characters, when neither id nor the dates are given, or when no shop matches.
        /// </summary>
        public static List<LabelValueModel> CorrectDailyEndaccount(Transaction transaction,string ServerpartId, string ServerpartShopId, string StatisticsDate,string staffName, string staffId,string BusinessProjectId,ref bool ReFreshPage)
        {
            // Reused for every statement the method runs; each query is composed with
            // string.Format before execution.
            string sql;
            // First holds the filter for the shop lookup; it is later rebuilt with the A. alias
            // for the joined split queries.
            string where = "";
            // Single quotes are doubled because the staff name is placed inside quoted literals in
            // the UPDATE and INSERT statements below.
            staffName = staffName?.Replace("'", "''");
            // Both id arguments are spliced directly into IN (...) lists, so they may hold only
            // digits, whitespace and commas; anything else ends the call with an empty list.
            if ((ServerpartShopId != null && !Regex.IsMatch(ServerpartShopId, @"^[\d\s,]*$")) ||
                (ServerpartId != null && !Regex.IsMatch(ServerpartId, @"^[\d\s,]*$")))
                return new List<LabelValueModel>();
            // A shop id list takes priority over a service area id list. The service area filter
            // also restricts the lookup to ISVALID = 1 shops, but the split filters built later do
            // not add that condition.
            if (!string.IsNullOrWhiteSpace(ServerpartShopId))
                where = " AND SERVERPARTSHOP_ID IN (" + ServerpartShopId + ")";
            else if (!string.IsNullOrWhiteSpace(ServerpartId))
                where = " AND SERVERPART_ID IN (" + ServerpartId + ") AND ISVALID = 1";
            else
                return new List<LabelValueModel>();
            // Without any day there is nothing to reconcile, so an empty list is returned.
            if (string.IsNullOrWhiteSpace(StatisticsDate))
                return new List<LabelValueModel>();
            // Only shops with a SHOPCODE are loaded, since the sales and daily report queries
            // below match on that code.
            List<SERVERPARTSHOP> lstShop = new SERVERPARTSHOP(transaction).FillCollection("WHERE SHOPCODE IS NOT NULL" + where, null);
            if (lstShop.Count > 0)
            {
                // Each day is rewritten as an eight-digit yyyyMMdd number, so a list of two days
                // becomes two comma-separated numbers for the unquoted STATISTICS_DATE IN (...)
                // filters.
                string date = "";
                foreach (string s in StatisticsDate.Split(','))
                    date += (date == "" ? "" : ",") + DateTime.Parse(s).ToString("yyyyMMdd");
                // The same id filter again, qualified with the alias A because the split queries
                // join two tables.
                if (!string.IsNullOrWhiteSpace(ServerpartShopId))
                    where = " AND A.SERVERPARTSHOP_ID IN (" + ServerpartShopId + ")";
                else if (!string.IsNullOrWhiteSpace(ServerpartId))
                    where = " AND A.SERVERPART_ID IN (" + ServerpartId + ")";
                // Loads every state-1 revenue split row for all requested days and shops in a
                // single query. The rows are filtered in memory per shop and day through where1
                // later.
                sql = string.Format(@"SELECT A.REVENUEDAILYSPLIT_ID,
                        B.SERVERPART_CODE,B.SERVERPART_NAME,B.SHOPCODE,B.SHOPNAME,
                        A.STATISTICS_DATE,A.SERVERPART_ID,A.SERVERPARTSHOP_ID,
                        A.TOTAL_COUNT,A.TICKET_COUNT,A.TOTALOFF_AMOUNT,
                        A.REVENUE_AMOUNT,A.MOBILEPAY_AMOUNT,A.CASHPAY_AMOUNT 
                    FROM 
                        PLATFORM_DASHBOARD.T_REVENUEDAILYSPLIT A,
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                    WHERE 
                        A.SERVERPARTSHOP_ID = B.SERVERPARTSHOP_ID AND 
                        A.REVENUEDAILYSPLIT_STATE = 1 AND 
                        A.STATISTICS_DATE IN ({0}){1}", date, where);
                // Both split tables are read once before the loops. The in-memory rows are not
                // refreshed when split rows are updated or synced further down.
                DataTable dtSplit = new SERVERPARTSHOP(transaction).ExecuteDataTable(sql);
                // Loads the state-1 mobile-pay share rows for the same days and shops. They are
                // used only when a shop-day has no revenue split row.
                sql = string.Format(@"SELECT A.MOBILEPAYSHARE_ID,
                        B.SERVERPART_CODE,B.SERVERPART_NAME,B.SHOPCODE,B.SHOPNAME,
                        A.STATISTICS_DATE,A.SERVERPART_ID,A.SERVERPARTSHOP_ID,
                        A.TICKET_PRICE,A.ROYALTY_PRICE,A.SUBROYALTY_PRICE,A.TICKET_FEE 
                    FROM 
                        PLATFORM_DASHBOARD.T_MOBILEPAYSHARE A,
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                    WHERE 
                        A.SERVERPARTSHOP_ID = B.SERVERPARTSHOP_ID AND 
                        A.MOBILEPAYSHARE_STATE = 1 AND 
                        A.STATISTICS_DATE IN ({0}){1}", date, where);
                DataTable dtMobileSplit = new SERVERPARTSHOP(transaction).ExecuteDataTable(sql);
                // Accumulates corrections per day label; entries are looked up and merged by the
                // exact day string taken from StatisticsDate.
                List<LabelValueModel> lstCorrect = new List<LabelValueModel>();
                // Loaded from the first matched shop's service area. Its PROVINCE_CODE is written
                // into every inserted report row, whichever shop the row belongs to.
                SERVERPART servPart = new SERVERPART(transaction);
                servPart.SERVERPART_ID = lstShop[0].SERVERPART_ID;
                servPart.Select();
                // Tracks the earliest day whose split data was changed or synced. It later becomes
                // the start date for rebuilding the project split.
                DateTime? disCount = null;
                string[] arr = StatisticsDate.Split(',');
                for (int i = 0; i < arr.Length; i++)
                {
                    // curDay feeds TO_DATE with a YYYY/MM/DD mask. curStart carries the midnight
                    // time used as ENDACCOUNT_STARTDATE for inserted rows.
                    string curDate = arr[i];
                    string curDay = DateTime.Parse(curDate).ToString("yyyy/MM/dd");
                    string curStart = DateTime.Parse(curDate).ToString("yyyy/MM/dd HH:mm:ss");
                    foreach (SERVERPARTSHOP shop in lstShop)
                    {
                        // DataTable filter expression for this shop; where1 extends it with the
                        // day to select this shop-day's split rows.
                        string endaccountWhere = "SERVERPARTSHOP_ID = " + shop.SERVERPARTSHOP_ID;
                        // Valid daily report rows of this shop whose STATISTICS_DATE lies in the
                        // half-open range from midnight of the day to midnight of the next day.
                        sql = string.Format(@"SELECT * FROM HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY 
                            WHERE VALID = 1 AND SERVERPART_ID = {0} AND SHOPCODE = '{1}' AND 
                                STATISTICS_DATE >= TO_DATE('{2}','YYYY/MM/DD') AND 
                                STATISTICS_DATE < TO_DATE('{2}','YYYY/MM/DD') + 1", shop.SERVERPART_ID, shop.SHOPCODE, curDay);
                        DataTable dtEndaccount = new ENDACCOUNT(transaction).ExecuteDataTable(sql);
                        // SELLMASTER_DATE is compared as a yyyyMMddHHmmss number, so a day D
                        // covers D000000 through D240000. Only rows with SELLMASTER_STATE above
                        // zero are counted.
                        sql = string.Format(@"SELECT * FROM HIGHWAY_SELLDATA.T_YSSELLMASTER 
                            WHERE SELLMASTER_STATE > 0 AND SERVERPARTCODE = '{0}' AND SHOPCODE = '{1}' AND 
                                SELLMASTER_DATE BETWEEN {2}000000 AND {2}240000", shop.SERVERPART_CODE, shop.SHOPCODE, DateTime.Parse(curDate).ToString("yyyyMMdd"));
                        DataTable dtYssellmaster = new SELLDATA(transaction).ExecuteDataTable(sql);
                        // These are the shop-day totals as reported, with 0 given as the fallback
                        // for Compute's result when no rows exist. Mobile pay is TICKETBILL plus
                        // OTHERPAY. The totals are raised below by each machine's corrections.
                        decimal nytotalsellamount = dtEndaccount.Compute("sum(TOTALSELLAMOUNT)", "").TryParseToDecimal(0);
                        decimal nymobilepay = dtEndaccount.Compute("sum(TICKETBILL)", "").TryParseToDecimal(0) + dtEndaccount.Compute("sum(OTHERPAY)", "").TryParseToDecimal(0);
                        decimal nycashpay = dtEndaccount.Compute("sum(CASH)", "").TryParseToDecimal(0);
                        // newMbCorrect and newCashCorrect sum this shop-day's mobile and cash
                        // corrections across machines, and are added to the reported total
                        // afterwards.
                        decimal mbCorrect = 0, cashCorrect = 0;
                        decimal newMbCorrect = 0, newCashCorrect = 0;
                        // Visits each distinct machine code found in the sales rows, so a machine
                        // with a report row but no sales is not checked. For each machine, lst
                        // groups that machine's rows on the service area, shop and machine codes.
                        // Since the SQL already fixed the first two codes, lst holds one group,
                        // and lst[0] serves as the machine's recomputed totals.
                        foreach (DataRow drMachine in dtYssellmaster.DefaultView.ToTable(true, new string[] { "MACHINECODE" }).Rows)
                        {
                            /**YSSELLMASTER_PAYSCORE 1000:普通现金支付;
                             * 1040:抹零;1010:现金支付;
                             * 2010:储值卡消费;
                             * 1050:现金找零;
                             * 2010&TRANSFER_STATE>0:充值;
                             * 1020/1030:微信支付宝;1020/1030&TRANSFER_STATE>0:充值;
                             * PAYMENT_GROUP 1:车收2:储值卡3:其他(PAYMENT_GROUP)
                             * **/
                            List<ca<string, string, string,int, decimal?, decimal?, decimal?, decimal, decimal, decimal,decimal,decimal,decimal>> lst = dtYssellmaster.AsEnumerable().Where(t => t.Field<string>("MACHINECODE") == drMachine[0].ToString())
    .GroupBy(t => new bd<string, string,string>(t.Field<string>("SERVERPARTCODE"), t.Field<string>("SHOPCODE"),t.Field<string>("MACHINECODE"))).Select(m => new ca<string, string, string,int, decimal?, decimal?, decimal?, decimal, decimal, decimal,decimal,decimal,decimal>(
        m.Key.t0, m.Key.t1, m.Key.t2, m.Count(),m.Sum(o => o.Field<decimal?>("SELLMASTER_COUNT")), m.Sum(o => o.Field<decimal?>("SELLMASTER_AMOUNT")), m.Sum(o => o.Field<decimal?>("SELLMASTER_OFFPRICE")),
        (m.Where(o => o.Field<decimal?>("PAYMENT_TYPE") == 1000).Sum(o => o.Field<decimal?>("CASH_AMOUNT")) ?? 0) + (m.Where(o => o.Field<decimal?>("TRANSFER_STATE") == 0).Sum(o => o.Field<decimal?>("SELLMASTER_AMOUNT")) ?? 0),
        (m.Where(o => o.Field<decimal?>("PAYMENT_TYPE") == 1040).Sum(o => o.Field<decimal?>("CASH_AMOUNT")) ?? 0) + (m.Where(o => o.Field<decimal?>("COUPON_TYPE") == 2010).Sum(o => o.Field<decimal?>("INTERNAL_AMOUNT")) ?? 0),
        (m.Where(o => o.Field<decimal?>("PAYMENT_TYPE") == 1010 && (o.Field<decimal?>("TRANSFER_STATE") == null || o.Field<decimal?>("TRANSFER_STATE") > 0)).Sum(o => o.Field<decimal?>("CASH_AMOUNT")) ?? 0),
        (m.Where(o => o.Field<decimal?>("PAYMENT_TYPE") == 1050).Sum(o => o.Field<decimal?>("CASH_AMOUNT")) ?? 0),
        (m.Where(o => o.Field<decimal?>("COUPON_TYPE") != 2010).Sum(o => o.Field<decimal?>("INTERNAL_AMOUNT")) ?? 0),
        (m.Where(o => (o.Field<decimal?>("PAYMENT_TYPE") == 1020 || o.Field<decimal?>("PAYMENT_TYPE") == 1030) && (o.Field<decimal?>("TRANSFER_STATE") == null || o.Field<decimal?>("TRANSFER_STATE") > 0)).Sum(o => o.Field<decimal?>("CASH_AMOUNT")) ?? 0)
        )).ToList();
                            mbCorrect = 0;
                            cashCorrect = 0;
                            foreach (DataRow drow in dtYssellmaster.Select("MACHINECODE = '" + drMachine[0] + "' and PAYMENT_GROUP = 1"))
                            {
                                string drowDesc = drow["SELLMASTER_DESC"]?.ToString();
                                if (drowDesc != "")
                                {
                                    foreach (string str in drowDesc.Split(','))
                                    {
                                        switch (str.ToUpper().Split(':')[0])
                                        {
                                            case "WECHAT":
                                                mbCorrect += str.Split(':')[1].TryParseToDecimal(0);
                                                break;
                                            case "ALIPAY":
                                            case "UNIONPAY":
                                                cashCorrect += str.Split(':')[1].TryParseToDecimal(0);
                                                break;
                                        }
                                    }
                                }
                            }
                            // A machine that already has a daily report row is checked for a
                            // needed correction. Otherwise a whole report row is added for it.
                            if (dtEndaccount.Select("MACHINECODE = '" + drMachine[0] + "'").Length > 0)
                            {
                                /*判断是否需要冲账*/
                                DataRow dr = dtEndaccount.Select("MACHINECODE = '" + drMachine[0] + "'")[0];
                                // Increase of mobile pay in the sales data over the report row.
                                // For example, 120 recomputed against 100 reported gives 20; 90
                                // against 100 gives -10, which is clamped to 0 below, so
                                // corrections only ever add.
                                decimal lessMbAmount = lst[0].TicketBill + lst[0].OtherPay - (dr["TICKETBILL"].TryParseToDecimal(0) + dr["OTHERPAY"].TryParseToDecimal(0));//变化的移动支付金额
                                decimal lessCashAmount = lst[0].Cash.TryParseToDecimal(0) - dr["CASH"].TryParseToDecimal(0);//变化的现金支付金额
                                if (lessMbAmount < 0) lessMbAmount = 0;
                                if (lessCashAmount < 0) lessCashAmount = 0;
                                // Target collected amount is the reported TOTALSELLAMOUNT plus
                                // both increases; a total of 500 with increases of 20 and 5 gives
                                // 525.
                                decimal correctCashpay = dr["TOTALSELLAMOUNT"].TryParseToDecimal(0) + lessMbAmount + lessCashAmount;
                                // The row is rewritten only when CASHPAY differs from the target
                                // or a positive increase differs from the stored correction.
                                // Running again over unchanged data therefore writes nothing.
                                if (dr["CASHPAY"].TryParseToDecimal(0) != correctCashpay ||
                                    (lessMbAmount > 0 && dr["MOBILE_CORRECT"].TryParseToDecimal(0) != lessMbAmount) ||
                                    (lessCashAmount > 0 && dr["CASH_CORRECT"].TryParseToDecimal(0) != lessCashAmount))
                                {
                                    /*发生了冲账*/
                                    string reason = $"系统自动校准，实收金额冲正{correctCashpay - dr["CASHPAY"].TryParseToDecimal(0)}，" + $"移动支付冲正{lessMbAmount}，现金支付冲正{lessCashAmount}";
                                    // Stores the target amount, both corrections, the generated
                                    // reason and the staff name on the machine's report row.
                                    sql = string.Format(@"UPDATE HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY 
                                        SET CASHPAY = {1},MOBILE_CORRECT = {2},CASH_CORRECT = {3},
                                            DESCRIPTION_DATE = SYSDATE,DIFFERENCE_REASON='{4}',DESCRIPTION_STAFF='{5}' 
                                        WHERE ENDACCOUNT_ID = {0}", dr["ENDACCOUNT_ID"], correctCashpay, lessMbAmount, lessCashAmount, reason, staffName);
                                    new ENDACCOUNT(transaction).ExecuteNonQuery(sql);
                                    // The log text is prefixed with the service area, shop short
                                    // name, machine code in brackets and the day.
                                    reason = shop.SERVERPART_NAME + shop.SHOPSHORTNAME + $"【{drMachine[0]}】{DateTime.Parse(curDate).ToString("yyyy/MM/dd")}：" + reason;
                                    // The log row takes its service area, shop and trade fields
                                    // from the shop table row matching this area and shop code.
                                    // MODULE_ID receives the report row id, DIFFERENT_AMOUNT the
                                    // cash correction and MOBILEPAY_DIFFERENT the mobile
                                    // correction.
                                    sql = string.Format(@"INSERT INTO PLATFORM_FRAMEWORK.T_OPERATELOG (
                                            OPERATELOG_ID,OPERATELOG_TYPE,USER_ID,USER_NAME,MODULE_ID,
                                            SERVERPART_ID,SERVERPART_CODE,SERVERPARTSHOP_ID,SHOPCODE,
                                            BUSINESSTYPE,BUSINESS_DATE,OPERATE_DATE,OPERATELOG_DESC,
                                            DIFFERENT_AMOUNT,MOBILEPAY_DIFFERENT) 
                                        SELECT 
                                            PLATFORM_FRAMEWORK.SEQ_OPERATELOG.NEXTVAL,{0},{1},'{2}',{3},
                                            SERVERPART_ID,SERVERPART_CODE,SERVERPARTSHOP_ID,SHOPCODE,
                                            SHOPTRADE,{6},SYSDATE,'{7}',{8},{9} 
                                        FROM 
                                            HIGHWAY_STORAGE.T_SERVERPARTSHOP 
                                        WHERE 
                                            SERVERPART_ID = {4} AND SHOPCODE = '{5}'", 3005, CommonHelper.GetNumberIntoOra(staffId), staffName, dr["ENDACCOUNT_ID"],
                               shop.SERVERPART_ID, shop.SHOPCODE, DateTime.Parse(curDate).ToString("yyyyMMddHHmmss"), reason, lessCashAmount, lessMbAmount);
                                    new ENDACCOUNT(transaction).ExecuteNonQuery(sql);
                                    // Merging by day: a first machine correcting 20 mobile and 5
                                    // cash gives value 20 and key "5"; a second with 3 and 0 makes
                                    // it 23 and "5".
                                    if (lstCorrect.Exists(o => o.label == curDate))
                                    {
                                        LabelValueModel m = lstCorrect.Find(o => o.label == curDate);
                                        m.value = m.value + lessMbAmount;
                                        m.key = (m.key.TryParseToDecimal(0) + lessCashAmount).ToString();
                                    }
                                    else
                                    {
                                        LabelValueModel m = new LabelValueModel() { label = curDate, value = lessMbAmount, key = lessCashAmount.ToString() };
                                        lstCorrect.Add(m);
                                    }
                                    // Written back to the in-memory row so that the totals below
                                    // use the new corrections.
                                    dr["MOBILE_CORRECT"] = lessMbAmount;
                                    dr["CASH_CORRECT"] = lessCashAmount;
                                    ReFreshPage = true;
                                }
                                // Existing corrections are counted even when no update was needed,
                                // so the shop-day totals always include every correction stored on
                                // the machine's row.
                                nymobilepay += dr["MOBILE_CORRECT"].TryParseToDecimal(0);
                                nycashpay += dr["CASH_CORRECT"].TryParseToDecimal(0);
                                newMbCorrect += dr["MOBILE_CORRECT"].TryParseToDecimal(0);
                                newCashCorrect += dr["CASH_CORRECT"].TryParseToDecimal(0);
                            }
                            else
                            {
                                /*补录一行日报表*/
                                string reason = $"系统自动补录自然日报表，实收金额冲正{lst[0].TotalSellAmount}，" + $"移动支付冲正{lst[0].TicketBill + lst[0].OtherPay}，现金支付冲正{lst[0].Cash}";
                                // The sequence value is fetched first so that the same id goes
                                // into the new report row and into the log's MODULE_ID.
                                string endaccountId = new ENDACCOUNT(transaction).ExecuteDataTable("SELECT HIGHWAY_SELLDATA.SEQ_ENDACCOUNT.NEXTVAL FROM DUAL").Rows[0][0].ToString();
                                // The new row takes its counts and amounts from lst[0]. Its report
                                // and statistics dates are 23:59:59 of the day and its start date
                                // is midnight. CASHPAY is set to the total sales amount and
                                // CASHPAY_DOWNLORD to the cash amount, with OPERATE_TYPE 0.
                                sql = string.Format(@"INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY (
                                        ENDACCOUNT_ID,SERVERPART_ID,SERVERPARTCODE,SERVERPART_NAME,
						                PROVINCE_CODE,ENDACCOUNT_DATE,STATISTICS_DATE,ENDACCOUNT_STARTDATE,
						                SHOPCODE,SHOPNAME,MACHINECODE,TICKETCOUNT,TOTALCOUNT,TOTALSELLAMOUNT,
						                TOTALOFFAMOUNT,CASH,CREDITCARD,TICKETBILL,VIPPERSON,COSTBILL,OTHERPAY,
						                TREATMENT_MARK,DOWNLOAD_DATE,VALID,CASHPAY,CASHPAY_DOWNLORD,DIFFERENT_PRICE,
                                        DESCRIPTION_DATE,DIFFERENCE_REASON,DESCRIPTION_STAFF,OPERATE_TYPE) 
						                VALUES ({21},{0},'{1}','{2}',{3},
                                        TO_DATE('{4}','YYYY/MM/DD HH24:MI:SS'),
						                TO_DATE('{4}','YYYY/MM/DD HH24:MI:SS'),
						                TO_DATE('{5}','YYYY/MM/DD HH24:MI:SS'),'{6}','{7}','{8}',
                                        {9},{10},{11},{12},{13},{14},{15},{16},{17},{18},
                                        0,SYSDATE,1,{11},{13},0,SYSDATE,'{19}','{20}',0)",
                                       shop.SERVERPART_ID, shop.SERVERPART_CODE, shop.SERVERPART_NAME, servPart.PROVINCE_CODE, DateTime.Parse(curDate).ToString("yyyy/MM/dd") + " 23:59:59", curStart,
                                       shop.SHOPCODE, shop.SHOPNAME, drMachine[0], lst[0].TicketCount.TryParseToDecimal(0), lst[0].TotalCount.TryParseToDecimal(0), lst[0].TotalSellAmount.TryParseToDecimal(0),
                                       lst[0].TotalOffAmount.TryParseToDecimal(0), lst[0].Cash.TryParseToDecimal(0), lst[0].CreditCard.TryParseToDecimal(0), lst[0].TicketBill.TryParseToDecimal(0), lst[0].VIPPerson.TryParseToDecimal(0), lst[0].CostBill.TryParseToDecimal(0), lst[0].OtherPay.TryParseToDecimal(0),
                                       reason, staffName, endaccountId);
                                new ENDACCOUNT(transaction).ExecuteNonQuery(sql);
                                reason = shop.SERVERPART_NAME + shop.SHOPSHORTNAME + $"【{drMachine[0]}】{DateTime.Parse(curDate).ToString("yyyy/MM/dd")}：" + reason;
                                // The log for an inserted machine row records zero in both
                                // difference columns; the amounts appear only in the description.
                                sql = string.Format(@"INSERT INTO PLATFORM_FRAMEWORK.T_OPERATELOG (
                                            OPERATELOG_ID,OPERATELOG_TYPE,USER_ID,USER_NAME,MODULE_ID,
                                            SERVERPART_ID,SERVERPART_CODE,SERVERPARTSHOP_ID,SHOPCODE,
                                            BUSINESSTYPE,BUSINESS_DATE,OPERATE_DATE,OPERATELOG_DESC,
                                            DIFFERENT_AMOUNT,MOBILEPAY_DIFFERENT) 
                                        SELECT 
                                            PLATFORM_FRAMEWORK.SEQ_OPERATELOG.NEXTVAL,{0},{1},'{2}',{3},
                                            SERVERPART_ID,SERVERPART_CODE,SERVERPARTSHOP_ID,SHOPCODE,
                                            SHOPTRADE,{6},SYSDATE,'{7}',{8},{9} 
                                        FROM 
                                            HIGHWAY_STORAGE.T_SERVERPARTSHOP 
                                        WHERE 
                                            SERVERPART_ID = {4} AND SHOPCODE = '{5}'", 3005, CommonHelper.GetNumberIntoOra(staffId), staffName, endaccountId,
                        shop.SERVERPART_ID, shop.SHOPCODE, DateTime.Parse(curDate).ToString("yyyyMMddHHmmss"), reason, 0, 0);
                                new ENDACCOUNT(transaction).ExecuteNonQuery(sql);
                                // For a machine without a report row, its whole mobile and cash
                                // amounts count as that day's correction.
                                if (lstCorrect.Exists(o => o.label == curDate))
                                {
                                    LabelValueModel m = lstCorrect.Find(o => o.label == curDate);
                                    m.value = m.value + lst[0].TicketBill + lst[0].OtherPay;
                                    m.key = (m.key.TryParseToDecimal(0) + lst[0].Cash.TryParseToDecimal(0)).ToString();
                                }
                                else
                                {
                                    LabelValueModel m = new LabelValueModel() { label = curDate, value = lst[0].TicketBill + lst[0].OtherPay,key = lst[0].Cash.ToString() };
                                    lstCorrect.Add(m);
                                }
                                // The added machine row contributes its full amounts to the
                                // shop-day totals, because the report had nothing for it before.
                                nymobilepay += (lst[0].TicketBill + lst[0].OtherPay);
                                nycashpay += lst[0].Cash.TryParseToDecimal(0);
                                newMbCorrect += (lst[0].TicketBill + lst[0].OtherPay);
                                newCashCorrect += lst[0].Cash.TryParseToDecimal(0);
                                ReFreshPage = true;
                            }
                        }
                        // The reported total is raised by all corrections of this shop-day; a
                        // total of 1000 with corrections of 20 and 5 becomes 1025.
                        nytotalsellamount += newMbCorrect + newCashCorrect;
                        // STATISTICS_DATE is compared as a yyyyMMdd number, matching how the split
                        // tables were queried.
                        string where1 = endaccountWhere + " and STATISTICS_DATE = " + DateTime.Parse(curDate).ToString("yyyyMMdd");
                        // With a split row for the shop-day, the split amounts are compared with
                        // the corrected report totals. Without one, a split row may be created
                        // further down.
                        if (dtSplit.Select(where1).Length > 0)
                        {
                            // Split figures for the shop-day, summed in case several split rows
                            // match.
                            decimal totalsellamount = dtSplit.Compute("sum(REVENUE_AMOUNT)", where1).TryParseToDecimal(0);
                            decimal mobilepay = dtSplit.Compute("sum(MOBILEPAY_AMOUNT)", where1).TryParseToDecimal(0);
                            decimal cashpay = dtSplit.Compute("sum(CASHPAY_AMOUNT)", where1).TryParseToDecimal(0);
                            /*判断是否需要冲账*/
                            if (totalsellamount > nytotalsellamount || mobilepay > nymobilepay || cashpay > nycashpay)
                            {
                                // Shortfalls of the report against the split. With split
                                // 1100/600/400 and report 1025/550/420, mobile is short 50 and
                                // cash 0. Because the total gap of 75 exceeds 50, the balancing
                                // amount is 75.
                                decimal nomobileamount = mobilepay > nymobilepay ? mobilepay - nymobilepay : 0;
                                decimal nocashamount = cashpay > nycashpay ? cashpay - nycashpay : 0;
                                decimal noamount = totalsellamount - nytotalsellamount > (nomobileamount + nocashamount) ? totalsellamount - nytotalsellamount : (nomobileamount + nocashamount);
                                string reason = $"系统自动补录自然日报表，实收金额冲正{noamount}，" + $"移动支付冲正{nomobileamount}，现金支付冲正{nocashamount}";
                                string endaccountId = new ENDACCOUNT(transaction).ExecuteDataTable("SELECT HIGHWAY_SELLDATA.SEQ_ENDACCOUNT.NEXTVAL FROM DUAL").Rows[0][0].ToString();
                                // The balancing row has an empty machine code and counts of 1. Its
                                // TOTALSELLAMOUNT and CASHPAY are the balancing amount, CASH and
                                // CASHPAY_DOWNLORD the cash shortfall, and OTHERPAY the mobile
                                // shortfall. OPERATE_TYPE is -1.
                                sql = string.Format(@"INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY (
                                        ENDACCOUNT_ID,SERVERPART_ID,SERVERPARTCODE,SERVERPART_NAME,
						                PROVINCE_CODE,ENDACCOUNT_DATE,STATISTICS_DATE,ENDACCOUNT_STARTDATE,
						                SHOPCODE,SHOPNAME,MACHINECODE,TICKETCOUNT,TOTALCOUNT,TOTALSELLAMOUNT,
						                TOTALOFFAMOUNT,CASH,CREDITCARD,TICKETBILL,VIPPERSON,COSTBILL,OTHERPAY,
						                TREATMENT_MARK,DOWNLOAD_DATE,VALID,CASHPAY,CASHPAY_DOWNLORD,DIFFERENT_PRICE,
                                        DESCRIPTION_DATE,DIFFERENCE_REASON,DESCRIPTION_STAFF,OPERATE_TYPE) 
						                VALUES ({21},{0},'{1}','{2}',{3},
                                        TO_DATE('{4}','YYYY/MM/DD HH24:MI:SS'),
						                TO_DATE('{4}','YYYY/MM/DD HH24:MI:SS'),
						                TO_DATE('{5}','YYYY/MM/DD HH24:MI:SS'),'{6}','{7}','{8}',
                                        {9},{10},{11},{12},{13},{14},{15},{16},{17},{18},
                                        0,SYSDATE,1,{11},{13},0,SYSDATE,'{19}','{20}',-1)",
                                       shop.SERVERPART_ID, shop.SERVERPART_CODE, shop.SERVERPART_NAME, servPart.PROVINCE_CODE, DateTime.Parse(curDate).ToString("yyyy/MM/dd") + " 23:59:59", curStart,
                                       shop.SHOPCODE, shop.SHOPNAME, "", 1, 1, noamount, 0, nocashamount, 0, 0, 0, 0, nomobileamount, reason, staffName, endaccountId);
                                new ENDACCOUNT(transaction).ExecuteNonQuery(sql);
                                // A balancing row has no machine, so the log text carries only the
                                // service area, shop and day.
                                reason = shop.SERVERPART_NAME + shop.SHOPSHORTNAME + DateTime.Parse(curDate).ToString("yyyy/MM/dd") + "：" + reason;
                                sql = string.Format(@"INSERT INTO PLATFORM_FRAMEWORK.T_OPERATELOG (
                                        OPERATELOG_ID,OPERATELOG_TYPE,USER_ID,USER_NAME,MODULE_ID,
                                        SERVERPART_ID,SERVERPART_CODE,SERVERPARTSHOP_ID,SHOPCODE,
                                        BUSINESSTYPE,BUSINESS_DATE,OPERATE_DATE,OPERATELOG_DESC,
                                        DIFFERENT_AMOUNT,MOBILEPAY_DIFFERENT) 
                                    SELECT 
                                        PLATFORM_FRAMEWORK.SEQ_OPERATELOG.NEXTVAL,{0},{1},'{2}',{3},
                                        SERVERPART_ID,SERVERPART_CODE,SERVERPARTSHOP_ID,SHOPCODE,
                                        SHOPTRADE,{6},SYSDATE,'{7}',{8},{9} 
                                    FROM 
                                        HIGHWAY_STORAGE.T_SERVERPARTSHOP 
                                    WHERE 
                                        SERVERPART_ID = {4} AND SHOPCODE = '{5}'", 3005, CommonHelper.GetNumberIntoOra(staffId), staffName, endaccountId,
                        shop.SERVERPART_ID, shop.SHOPCODE, DateTime.Parse(curDate).ToString("yyyyMMddHHmmss"), reason, 0, 0);
                                new ENDACCOUNT(transaction).ExecuteNonQuery(sql);
                                // The day's entry grows by the shortfalls, not by the total
                                // balancing amount.
                                if (lstCorrect.Exists(o => o.label == curDate))
                                {
                                    LabelValueModel m = lstCorrect.Find(o => o.label == curDate);
                                    m.value = m.value + nomobileamount;
                                    m.key = (m.key.TryParseToDecimal(0) + nocashamount).ToString();
                                }
                                else
                                {
                                    LabelValueModel m = new LabelValueModel() { label = curDate, value = nomobileamount,key = nocashamount.ToString() };
                                    lstCorrect.Add(m);
                                }
                                ReFreshPage = true;
                            }
                            /***2024年7月1日之后现金上缴收入纳入现金收入***/
                            if (DateTime.Parse(curDate) >= DateTime.Parse("2024/7/1") && cashpay < nycashpay)
                            {
                                // From the fixed cutoff day in the condition above, split cash
                                // below the corrected report cash is raised to it. Only the first
                                // matching split row is updated, and its revenue is recalculated
                                // as mobile plus other pay plus the new cash.
                                if (disCount == null || (DateTime.Parse(curDate) < disCount)) disCount = DateTime.Parse(curDate);
                                sql = string.Format(@"UPDATE PLATFORM_DASHBOARD.T_REVENUEDAILYSPLIT 
                                    SET RECORD_DATE = SYSDATE,CASHPAY_AMOUNT = {1},
                                        REVENUE_AMOUNT = MOBILEPAY_AMOUNT + OTHERPAY_AMOUNT + {1} 
                                    WHERE REVENUEDAILYSPLIT_ID = {0}", dtSplit.Select(where1)[0]["REVENUEDAILYSPLIT_ID"], nycashpay);
                                shop.ExecuteNonQuery(sql);
                                ReFreshPage = true;
                            }
                        }
                        else if (DateTime.Parse(curDate) >= DateTime.Parse("2024/7/1") && dtEndaccount.Compute("sum(CASHPAY)", "").TryParseToDecimal(0) != 0)
                        {
                            // A shop-day without a split row gets one only from the cutoff day on,
                            // and only when its report rows carry a nonzero CASHPAY total.
                            if (disCount == null || (DateTime.Parse(curDate) < disCount)) disCount = DateTime.Parse(curDate);
                            // The mobile-pay share rows give the mobile amount the split row is
                            // compared with.
                            decimal mobilepay = dtMobileSplit.Compute("sum(TICKET_PRICE)", where1).TryParseToDecimal(0);
                            // Counts, discount and revenue come from the report rows. Mobile and
                            // cash come from the corrected shop-day totals, and royalty and ticket
                            // fee come from the mobile share rows.
                            REVENUEDAILYSPLITModel model = new REVENUEDAILYSPLITModel()
                            {
                                STATISTICS_DATE = curDate,
                                PROVINCE_ID = 3544,
                                SERVERPART_ID = shop.SERVERPART_ID,
                                SERVERPARTSHOP_ID = shop.SERVERPARTSHOP_ID,
                                TOTAL_COUNT = (double)dtEndaccount.Compute("sum(TOTALCOUNT)", "").TryParseToDecimal(0),
                                TICKET_COUNT = dtEndaccount.Compute("sum(TICKETCOUNT)", "").TryParseToInt(0),
                                TOTALOFF_AMOUNT = (double)dtEndaccount.Compute("sum(TOTALOFFAMOUNT)", "").TryParseToDecimal(0),
                                REVENUE_AMOUNT = (double)dtEndaccount.Compute("sum(CASHPAY)", "").TryParseToDecimal(0),
                                MOBILEPAY_AMOUNT = (double)nymobilepay,
                                CASHPAY_AMOUNT = (double)nycashpay,
                                ROYALTY_PRICE = (double)dtMobileSplit.Compute("sum(ROYALTY_PRICE)", where1).TryParseToDecimal(0),
                                TICKET_FEE = (double)dtMobileSplit.Compute("sum(TICKET_FEE)", where1).TryParseToDecimal(0),
                                REVENUEDAILYSPLIT_STATE = 1,
                                RECORD_DATE = DateTime.Now
                            };
                            /*补录一行自然日分润表*/
                            if (model.MOBILEPAY_AMOUNT.TryParseToDecimal(0) < mobilepay)
                            {
                                // When the share rows show more mobile pay than the report, the
                                // difference is booked as a correction row and the split row takes
                                // the share figure.
                                decimal lessMbAmount = mobilepay - model.MOBILEPAY_AMOUNT.TryParseToDecimal(0);//变化的移动支付金额
                                model.REVENUE_AMOUNT = (double)(model.REVENUE_AMOUNT.TryParseToDecimal(0) + mobilepay);
                                model.MOBILEPAY_AMOUNT = (double)mobilepay;
                                string reason = $"系统自动补录自然日报表，实收金额冲正{lessMbAmount}，" + $"移动支付冲正{lessMbAmount}，现金支付冲正{0}";
                                string endaccountId = new ENDACCOUNT(transaction).ExecuteDataTable("SELECT HIGHWAY_SELLDATA.SEQ_ENDACCOUNT.NEXTVAL FROM DUAL").Rows[0][0].ToString();
                                // The correction row has all amounts and CASHPAY at zero and
                                // OPERATE_TYPE 0. Only MOBILE_CORRECT carries the difference, and
                                // CASH_CORRECT is 0.
                                sql = string.Format(@"INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY (
                                        ENDACCOUNT_ID,SERVERPART_ID,SERVERPARTCODE,SERVERPART_NAME,
						                PROVINCE_CODE,ENDACCOUNT_DATE,STATISTICS_DATE,ENDACCOUNT_STARTDATE,
						                SHOPCODE,SHOPNAME,MACHINECODE,TICKETCOUNT,TOTALCOUNT,TOTALSELLAMOUNT,
						                TOTALOFFAMOUNT,CASH,CREDITCARD,TICKETBILL,VIPPERSON,COSTBILL,OTHERPAY,
						                TREATMENT_MARK,DOWNLOAD_DATE,VALID,CASHPAY,CASHPAY_DOWNLORD,DIFFERENT_PRICE,
                                        DESCRIPTION_DATE,DIFFERENCE_REASON,DESCRIPTION_STAFF,OPERATE_TYPE,CASH_CORRECT,MOBILE_CORRECT) 
						                VALUES ({21},{0},'{1}','{2}',{3},
                                        TO_DATE('{4}','YYYY/MM/DD HH24:MI:SS'),
						                TO_DATE('{4}','YYYY/MM/DD HH24:MI:SS'),
						                TO_DATE('{5}','YYYY/MM/DD HH24:MI:SS'),'{6}','{7}','{8}',
                                        {9},{10},{11},{12},{13},{14},{15},{16},{17},{18},
                                        0,SYSDATE,1,{22},{13},0,SYSDATE,'{19}','{20}',0,{22},{23})",
                                       shop.SERVERPART_ID, shop.SERVERPART_CODE, shop.SERVERPART_NAME, servPart.PROVINCE_CODE, DateTime.Parse(curDate).ToString("yyyy/MM/dd") + " 23:59:59", curStart,
                                       shop.SHOPCODE, shop.SHOPNAME, "", 1, 1, 0, 0, 0, 0, 0, 0, 0, 0, reason, staffName, endaccountId, 0,lessMbAmount);
                                new ENDACCOUNT(transaction).ExecuteNonQuery(sql);
                                reason = shop.SERVERPART_NAME + shop.SHOPSHORTNAME + DateTime.Parse(curDate).ToString("yyyy/MM/dd") + "：" + reason;
                                // Here the log records the mobile difference in
                                // MOBILEPAY_DIFFERENT and 0 as the cash difference.
                                sql = string.Format(@"INSERT INTO PLATFORM_FRAMEWORK.T_OPERATELOG (
                                        OPERATELOG_ID,OPERATELOG_TYPE,USER_ID,USER_NAME,MODULE_ID,
                                        SERVERPART_ID,SERVERPART_CODE,SERVERPARTSHOP_ID,SHOPCODE,
                                        BUSINESSTYPE,BUSINESS_DATE,OPERATE_DATE,OPERATELOG_DESC,
                                        DIFFERENT_AMOUNT,MOBILEPAY_DIFFERENT) 
                                    SELECT 
                                        PLATFORM_FRAMEWORK.SEQ_OPERATELOG.NEXTVAL,{0},{1},'{2}',{3},
                                        SERVERPART_ID,SERVERPART_CODE,SERVERPARTSHOP_ID,SHOPCODE,
                                        SHOPTRADE,{6},SYSDATE,'{7}',{8},{9} 
                                    FROM 
                                        HIGHWAY_STORAGE.T_SERVERPARTSHOP 
                                    WHERE 
                                        SERVERPART_ID = {4} AND SHOPCODE = '{5}'", 3005, CommonHelper.GetNumberIntoOra(staffId), staffName, endaccountId,
                        shop.SERVERPART_ID, shop.SHOPCODE, DateTime.Parse(curDate).ToString("yyyyMMddHHmmss"), reason, 0, lessMbAmount);
                                new ENDACCOUNT(transaction).ExecuteNonQuery(sql);
                                // Only mobile pay is corrected in this case, so an existing entry
                                // keeps its key and a new one gets "0".
                                if (lstCorrect.Exists(o => o.label == curDate))
                                {
                                    LabelValueModel m = lstCorrect.Find(o => o.label == curDate);
                                    m.value = m.value + lessMbAmount;
                                }
                                else
                                {
                                    LabelValueModel m = new LabelValueModel() { label = curDate, value = lessMbAmount, key = "0" };
                                    lstCorrect.Add(m);
                                }
                            }
                            // Other pay is whatever revenue is left after mobile and cash; revenue
                            // 1000 with mobile 600 and cash 350 leaves 50.
                            model.OTHERPAY_AMOUNT = (double)(model.REVENUE_AMOUNT.TryParseToDecimal(0) - model.MOBILEPAY_AMOUNT.TryParseToDecimal(0) - model.CASHPAY_AMOUNT.TryParseToDecimal(0));
                            // Sub-royalty is revenue less royalty and ticket fee; 1000 less 30 and
                            // 6 gives 964.
                            model.SUBROYALTY_PRICE = (double)(model.REVENUE_AMOUNT.TryParseToDecimal(0) - model.ROYALTY_PRICE.TryParseToDecimal(0) - model.TICKET_FEE.TryParseToDecimal(0));
                            /*同步日分润明细数据*/
                            REVENUEDAILYSPLITHelper.SynchroREVENUEDAILYSPLIT(transaction, model);
                            // The new split row is passed to the sync helper before the flag is
                            // raised.
                            ReFreshPage = true;
                        }
                    }
                }
                /*检测是否需要变更项目分润表*/
                if (disCount != null && BusinessProjectId != null)
                {
                    // The transaction is committed before the project split is rebuilt from the
                    // earliest changed day through yesterday. Both dates are passed as short date
                    // strings in the current culture.
                    transaction.Commit();
                    BUSINESSPROJECTSPLITHelper.CreateSingleProjectSplit(transaction, "", "", BusinessProjectId,
                        ((DateTime)disCount).ToShortDateString(), DateTime.Now.AddDays(-1).ToShortDateString(), "", "");
                }
                // Holds one entry per day that received any correction, in the order the days were
                // first corrected.
                return lstCorrect;
            }
            else
                return new List<LabelValueModel>();
        }
    }
}
