/*
 * Builds revenue dashboard data for a service area from pre-aggregated dashboard tables.
 * GetMonthCompare sums daily revenue per month and per shop over a month range. It turns each sum
 * into percentage changes against the previous month and against one fixed comparison month, using
 * a wide DataTable with one column triplet per shop group. That table is then flattened into a
 * list holding a total row plus one row per shop group for each month. GetSituationAnalysis maps
 * situation rows and merges business-analysis counts and date ranges; GetBusinessTradeAnalysis
 * returns at most one brand record matched by shop id. All three pass station ids through
 * FilterNumericIds before putting them into SQL text.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.ServiceModel;
namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 营收助手
    /// </summary>
    public partial class RevenueHelper
    {
        #region
        /// <summary>
        /// 获取月营收对比数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="serverpartId"></param>
        /// <param name="serverpartShopIds"></param>
        /// <param name="startMonth"></param>
        /// <param name="endMonth"></param>
        /// <param name="compareMonth"></param>
        /// <returns></returns>
        public static List<MonthCompareModel> GetMonthCompare(Transaction transaction,string serverpartId,string serverpartShopIds,string startMonth,string endMonth,string compareMonth)
        {
            // SqlWhere and sql are reused for each of the three revenue queries below, so each
            // assignment replaces the previous text.
            string SqlWhere = "";
            string sql = "";
            // Keeps only the comma-separated entries made of digits, because the id is
            // concatenated directly into the WHERE clauses that follow.
            serverpartId = FilterNumericIds(serverpartId);
            SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART SERVERPARTBll = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction);

            // Both months must parse, since Value is read without a null check; the range then
            // runs from startDate up to the end of endDate's month.
            DateTime startDate = startMonth.TryParseToDateTime().Value;
            DateTime endDate = endMonth.TryParseToDateTime().Value;
            // STATISTICS_DATE is compared as a yyyyMMdd value with an exclusive upper bound one
            // month past endDate, so a March start and May end covers the first of March up to,
            // but not including, the first of June.
            SqlWhere = " AND STATISTICS_DATE >=  " + startDate.ToString("yyyyMMdd")
                                         + " AND STATISTICS_DATE < " + endDate.AddMonths(1).ToString("yyyyMMdd");

            // Only rows with REVENUEDAILY_STATE = 1 are summed; SUBSTR takes the yyyyMM prefix, so
            // there is one row per month and shop.
            sql = string.Format(@"SELECT 
	                SUBSTR(A.STATISTICS_DATE,1,6) AS STATISTICS_MONTH,
                    A.SERVERPARTSHOP_ID,SUM(A.REVENUEDAILY_AMOUNT) AS CASHPAY 
                FROM 
	                PLATFORM_DASHBOARD.T_REVENUEDAILY A 
                WHERE 
	                A.REVENUEDAILY_STATE = 1  AND 
                    A.SERVERPART_ID = {0}{1} 
                GROUP BY 
	                SUBSTR(A.STATISTICS_DATE,1,6),A.SERVERPARTSHOP_ID", serverpartId, SqlWhere);

            // MonthTable holds STATISTICS_MONTH, SERVERPARTSHOP_ID and CASHPAY; every later month
            // lookup filters this table.
            var MonthTable = SERVERPARTBll.ExecuteDataTable(sql);

            // Appends "01" to the yyyyMM prefix and rewrites it as yyyy-MM, the format every later
            // filter and the sort on STATISTICS_MONTH rely on.
            foreach (DataRow row in MonthTable.Rows)
                row["STATISTICS_MONTH"] = (row["STATISTICS_MONTH"]?.ToString() + "01").TranslateDateTime().TryParseToDateTime().Value.ToString("yyyy-MM");

            // Covers the single month before startDate, giving the previous-month baseline for the
            // first month of the range, which has no earlier month inside MonthTable.
            SqlWhere = " AND STATISTICS_DATE >=  " + startDate.AddMonths(-1).ToString("yyyyMMdd")
                                       + " AND STATISTICS_DATE < " + startDate.ToString("yyyyMMdd");

            sql = string.Format(@"SELECT 
                    A.SERVERPARTSHOP_ID,SUM(A.REVENUEDAILY_AMOUNT) AS CASHPAY 
                FROM 
	                PLATFORM_DASHBOARD.T_REVENUEDAILY A
                WHERE 
	                A.REVENUEDAILY_STATE = 1 AND 
                    A.SERVERPART_ID = {0}{1} 
                GROUP BY 
	                A.SERVERPARTSHOP_ID", serverpartId, SqlWhere);

            //期初总数
            var lastMonthTotalTable = SERVERPARTBll.ExecuteDataTable(sql);

            // Covers the whole of compareMonth; every month in the range is compared against this
            // one month's total, not against its own counterpart month.
            SqlWhere = " AND STATISTICS_DATE >=  " + compareMonth.TryParseToDateTime().Value.ToString("yyyyMMdd")
                                        + " AND STATISTICS_DATE < " + compareMonth.TryParseToDateTime().Value.AddMonths(1).ToString("yyyyMMdd");

            sql = string.Format(@"SELECT 
                    A.SERVERPARTSHOP_ID,SUM(A.REVENUEDAILY_AMOUNT) AS CASHPAY 
                FROM 
	                PLATFORM_DASHBOARD.T_REVENUEDAILY A
                WHERE 
	                A.REVENUEDAILY_STATE = 1 AND 
                    A.SERVERPART_ID = {0}{1} 
                GROUP BY 
	                A.SERVERPARTSHOP_ID", serverpartId, SqlWhere);

            //去期累计数
            var yoyMonthTotalTable = SERVERPARTBll.ExecuteDataTable(sql);


            // STATISTICS_MONTH is the key, CASHPAY the month total, LAST the percent change
            // against the previous month, and QOQ the percent change against compareMonth.
            DataTable CompareTable = new DataTable();
            CompareTable.Columns.Add("STATISTICS_MONTH", typeof(string));
            CompareTable.Columns.Add("CASHPAY", typeof(decimal));
            CompareTable.Columns.Add("LAST", typeof(decimal));
            CompareTable.Columns.Add("QOQ", typeof(decimal));
            //把统计月份设为Key
            foreach (DataRow row in MonthTable.DefaultView.ToTable(true,"STATISTICS_MONTH").Rows)
            {
                //本期值
                decimal currentMonthAmount = MonthTable.Compute("sum(CASHPAY)", "STATISTICS_MONTH = '" + row[0]?.ToString() + "'").TryParseToDecimal(0);

                //环比 若本月和开始时间一致 则比较的值需要=时间段开始时间前一个月的值
                decimal lastMonthAmount = DateTime.Parse(row[0]?.ToString() + "-01") == DateTime.Parse(startMonth) ?
                                            lastMonthTotalTable.Compute("sum(CASHPAY)", "").TryParseToDecimal(0)
                                             : MonthTable.Compute("sum(CASHPAY)", "STATISTICS_MONTH = '" + DateTime.Parse(row[0]?.ToString() + "-01").AddMonths(-1).ToString("yyyy-MM") + "'").TryParseToDecimal(0);

                //同比
                decimal YoYMonthAmount = yoyMonthTotalTable.Compute("sum(CASHPAY)", "").TryParseToDecimal(0);

                // One row per distinct month is added here, before any per-shop columns exist; the
                // per-shop pass later fills these same rows.
                DataRow newRow = CompareTable.NewRow();
                newRow["STATISTICS_MONTH"] = row[0];
                newRow["CASHPAY"] = currentMonthAmount;

                // LAST stays DBNull when the baseline is zero, avoiding a division by zero; for
                // example, current 120 and previous 100 give (120 - 100) / 100 * 100 = 20.00.
                if (lastMonthAmount != 0)
                    newRow["LAST"] = Math.Round((currentMonthAmount - lastMonthAmount) / lastMonthAmount * 100, 2);
                // Same rounding as LAST, but the baseline is the compareMonth total, so current 90
                // against 100 gives -10.00.
                if (YoYMonthAmount != 0)
                    newRow["QOQ"] = Math.Round((currentMonthAmount - YoYMonthAmount) / YoYMonthAmount * 100, 2);

                // CompareTable now has exactly one row per month present in MonthTable; an empty
                // MonthTable leaves it empty.
                CompareTable.Rows.Add(newRow);
            }

            // Blank entries are dropped; an empty list means no shop filter is applied in the next
            // query.
            List<string> allowIds = serverpartShopIds.Split(",").Where(s => !string.IsNullOrWhiteSpace(s)).ToList();

            sql = @"SELECT 
                        SHOPSHORTNAME,MIN(SHOPTRADE) AS SHOPTRADE,
                        MIN(BUSINESS_STATE) AS BUSINESS_STATE,
                        WM_CONCAT(SERVERPARTSHOP_ID) AS SERVERPARTSHOP_ID 
                    FROM 
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP 
                    WHERE 
                        SHOPTRADE NOT IN ('3999') AND 
                        ISVALID = 1 AND SERVERPART_ID =" + serverpartId + @"
                    GROUP BY 
                        SHOPSHORTNAME";
            // Groups shops by short name, with WM_CONCAT joining the ids of each group into one
            // comma-separated string. Rows with a blank name or id are dropped, and when allowIds
            // is non-empty a group is kept if any of its ids is found by a String.Contains test
            // inside an allowed entry.
            var SERVERPARTSHOPTable = new SuperMap.RealEstate.Coop.Merchant.Business.BUSINESSSHOPCODE(transaction).ExecuteDataTable(sql).AsEnumerable().Where(s => !string.IsNullOrWhiteSpace(s.Field<string>("SHOPSHORTNAME")) && !string.IsNullOrWhiteSpace(s.Field<string>("SERVERPARTSHOP_ID"))).WhereIf(allowIds.Any(), s => s.Field<string>("SERVERPARTSHOP_ID").Split(",").Any(x => allowIds.Any(f => f.Contains(x)))).ToList();
            // Each id here is a group's concatenated id string, so it is used whole in column
            // names and filters, not split into single shops.
            var shopIds = SERVERPARTSHOPTable.Select(s => s.Field<string>("SERVERPARTSHOP_ID")).Distinct().ToList();
            // Per-shop columns are only added when there is revenue data; otherwise the list built
            // below has no months and comes back empty.
            if (MonthTable.Rows.Count > 0)
            {
                foreach (var id in shopIds)
                {
                    // These three names must match the ones read back when the list is built,
                    // since those reads look columns up by the same "CASHPAY_", "LAST_" and "QOQ_"
                    // prefixes.
                    var columns = "CASHPAY_" + id;
                    var LastColumns = "LAST_" + id;
                    var QoqColumns = "QOQ_" + id;
                    // Columns.Add throws on a duplicate name, which the Distinct in shopIds
                    // prevents.
                    CompareTable.Columns.Add(columns, typeof(decimal));
                    CompareTable.Columns.Add(LastColumns, typeof(decimal));
                    CompareTable.Columns.Add(QoqColumns, typeof(decimal));
                    // Walks the same distinct months as the total pass, so the per-shop values
                    // line up with the rows already created.
                    foreach (DataRow row in MonthTable.DefaultView.ToTable(true, "STATISTICS_MONTH").Rows)
                    {
                        //本期值
                        decimal currentMonthAmount = MonthTable.Compute("sum(CASHPAY)", "STATISTICS_MONTH = '" + row[0]?.ToString() + "' and SERVERPARTSHOP_ID ='" + id + "'").TryParseToDecimal(0);

                        //环比 若本月和开始时间一致 则比较的值需要=时间段开始时间前一个月的值
                        decimal lastMonthAmount = DateTime.Parse(row[0]?.ToString() + "-01") == DateTime.Parse(startMonth) ?
                                                    lastMonthTotalTable.Compute("sum(CASHPAY)", "SERVERPARTSHOP_ID ='" + id + "'").TryParseToDecimal(0)
                                                    : MonthTable.Compute("sum(CASHPAY)", "STATISTICS_MONTH = '" + DateTime.Parse(row[0]?.ToString() + "-01").AddMonths(-1).ToString("yyyy-MM") + "' and SERVERPARTSHOP_ID ='" + id + "'").TryParseToDecimal(0);

                        //同比
                        decimal YoYMonthAmount = yoyMonthTotalTable.Compute("sum(CASHPAY)", "SERVERPARTSHOP_ID ='" + id + "'").TryParseToDecimal(0);
                        // Rows for every month were added by the total pass, so the lookup
                        // normally finds the existing row and only fills this shop's triplet.
                        if (CompareTable.Select("STATISTICS_MONTH = '" + row[0]?.ToString() + "'").Length > 0)
                        {
                            var findRow = CompareTable.Select("STATISTICS_MONTH = '" + row[0]?.ToString() + "'")[0];
                            // The per-shop percentages below use the same zero-baseline guard as
                            // the totals, so a shop with no earlier revenue keeps DBNull in LAST_
                            // and QOQ_.
                            findRow[columns] = currentMonthAmount;
                            if (lastMonthAmount != 0)
                                findRow[LastColumns] = Math.Round((currentMonthAmount - lastMonthAmount) / lastMonthAmount * 100, 2);
                            if (YoYMonthAmount != 0)
                                findRow[QoqColumns] = Math.Round((currentMonthAmount - YoYMonthAmount) / YoYMonthAmount * 100, 2);
                        }
                        else
                        {
                            DataRow newRow = CompareTable.NewRow();
                            newRow[columns] = currentMonthAmount;
                            if (lastMonthAmount != 0)
                                newRow[LastColumns] = Math.Round((currentMonthAmount - lastMonthAmount) / lastMonthAmount * 100, 2);
                            if (YoYMonthAmount != 0)
                                newRow[QoqColumns] = Math.Round((currentMonthAmount - YoYMonthAmount) / YoYMonthAmount * 100, 2);

                            CompareTable.Rows.Add(newRow);
                        }
                    }
                }
            }
            // The yyyy-MM strings sort chronologically as text, so the newest month comes first.
            CompareTable.DefaultView.Sort = "STATISTICS_MONTH desc";
            // ToTable copies the rows in the view's sorted order, so the later enumeration follows
            // that order.
            CompareTable = CompareTable.DefaultView.ToTable();

            List<MonthCompareModel> dataList = new List<MonthCompareModel>();
            // The months are taken from the sorted table, which fixes the output order.
            var months = CompareTable.AsEnumerable().Select(s => s.Field<string>("STATISTICS_MONTH")).ToList();

            foreach (var STATISTICS_MONTH in months)
            {
                // STATISTICS_MONTH is unique per row, so First returns that month's row.
                var row = CompareTable.AsEnumerable().Where(s => s.Field<string>("STATISTICS_MONTH") == STATISTICS_MONTH).First();
                // The station-wide entry for each month comes first, with no ShopId set.
                MonthCompareModel model = new MonthCompareModel
                {
                    CASHPAY = row.Field<decimal?>("CASHPAY"),
                    QOQ = row.Field<decimal?>("QOQ"),
                    LAST = row.Field<decimal?>("LAST"),
                    STATISTICS_MONTH = STATISTICS_MONTH,
                    ShopName = "全部营收"
                };
                dataList.Add(model);
                // One entry follows per shop group in query order; Field<decimal?> turns a DBNull
                // cell into null, so a missing or zero-baseline value reaches the model as null.
                foreach (var shopRow in SERVERPARTSHOPTable)
                {
                    var shopName = shopRow.Field<string>("SHOPSHORTNAME");
                    var shopId = shopRow.Field<string>("SERVERPARTSHOP_ID");
                    var CASHPAY = row.Field<decimal?>("CASHPAY_" + shopId);
                    var LAST = row.Field<decimal?>("LAST_" + shopId);
                    var QOQ = row.Field<decimal?>("QOQ_" + shopId);
                    MonthCompareModel dic = new MonthCompareModel
                    {
                        ShopId = shopId,
                        CASHPAY = CASHPAY,
                        QOQ = QOQ,
                        LAST = LAST,
                        ShopName = shopName,
                        STATISTICS_MONTH = STATISTICS_MONTH
                    };
                    dataList.Add(dic);
                }
            }
            // For N months and S shop groups the list holds N * (1 + S) entries, grouped by month
            // from newest to oldest.
            return dataList;
        }
        /// <summary>
        /// 获取站场态势分析
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartId"></param>
        /// <returns></returns>
        public static List<SituationAnalysisModel> GetSituationAnalysis(Transaction transaction, string ServerpartId)
        {
            // The filtered ids feed an IN list, so several comma-separated stations can be
            // requested at once.
            ServerpartId = FilterNumericIds(ServerpartId);
            // Reads every column because the model mapping below reads many columns from each row.
            string sql = "SELECT * FROM PLATFORM_DASHBOARD.T_SITUATIONANALYSIS A WHERE SERVERPART_ID IN (" + ServerpartId + ")";

            var SITUATIONAnalysisTable = new SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT(transaction).ExecuteDataTable(sql);

            // BUSINESS_STATE is 1 when BUSINESS_ENDDATE, compared as a yyyyMMdd string, is on or
            // after the day before RECORD_DATE; only rows with HOLIDAY_TYPE = 0 are read.
            sql = @"SELECT 
                    SERVERPART_ID,STATISTICS_STARTDATE,STATISTICS_ENDDATE,
                    CASE WHEN BUSINESS_ENDDATE >= TO_CHAR(RECORD_DATE - 1,'YYYYMMDD') THEN 1 ELSE 0 END AS BUSINESS_STATE 
                FROM 
                    PLATFORM_DASHBOARD.T_BUSINESSANALYSIS A
                WHERE 
                    HOLIDAY_TYPE = 0 AND A.SERVERPART_ID IN (" + ServerpartId + ")";

            // BusinessAnalysis can hold many rows per station; the loop filters it per station
            // with DataTable.Select and Compute.
            var BusinessAnalysis = new SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT(transaction).ExecuteDataTable(sql);

            // Each situation row yields one model, so stations without a situation row are absent
            // even if they have business-analysis rows.
            List<SituationAnalysisModel> dataList = new List<SituationAnalysisModel>();
            foreach (DataRow row in SITUATIONAnalysisTable.Rows)
            {
                // The filter is built from the row's own SERVERPART_ID and is reused for the count
                // and the min/max below.
                string rowSQLWhere = "SERVERPART_ID = " + row["SERVERPART_ID"]?.ToString();
                //营收前台统计数据
                SituationAnalysisModel model = new SituationAnalysisModel
                {
                    //站场Id
                    SERVERPART_ID = row["SERVERPART_ID"].TryParseToInt(0),
                    //站场名称
                    SERVERPART_NAME = row["SERVERPART_NAME"].ToString(),
                    //节假日比率
                    HOLIDAY_AMOUNT_RATE = row["HOLIDAY_RATE"].TryParseToDecimal(0),
                    //节假日排名
                    HOLIDAY_AMOUNT_RANK = row["HOLIDAY_RANK"].TryParseToInt(0),
                    //商超排名
                    MINIMART_RANK = row["MINIMART_RANK"].TryParseToInt(0),
                    //餐饮排名
                    RESTUARANT_RANK = row["RESTUARANT_RANK"].TryParseToInt(0),
                    //账户总数
                    ACCOUNT_AMOUNT = row["ACCOUNT_AMOUNT"].TryParseToDecimal(0),
                    //账户排名
                    ACCOUNT_TYPERANK = row["ACCOUNT_TYPERANK"].TryParseToInt(0),
                    //账户综合排名
                    ACCOUNT_RANK = row["ACCOUNT_RANK"].TryParseToInt(0),
                    //营收排名
                    REVENUE_RANK = row["REVENUE_RANK"].TryParseToInt(0),
                    //当月在营商铺数量
                    BUSINESS_SHOPCOUNT = row["BUSINESS_SHOPCOUNT"].TryParseToInt(0),
                    //去年月存量
                    BUSINESS_SHOPCOUNT_LY = row["BUSINESS_SHOPCOUNT_LY"].TryParseToInt(0),
                    //本月新增项目
                    ADDED_PROJECT = row["ADDED_PROJECT"].ToString(),
                    //本月到期项目
                    DUE_PROJECT = row["DUE_PROJECT"].ToString(),
                    //当月客流
                    SERVERPART_FLOW_Now = row["SERVERPART_FLOW"].TryParseToInt(0),
                    //去年月流量
                    SERVERPART_FLOW_LY = row["SERVERPART_FLOW_LY"].TryParseToInt(0),
                    //当月营收累计
                    REVENUE_AMOUNT = row["REVENUE_AMOUNT"].TryParseToDecimal(0),
                    //去年月营收累计
                    REVENUE_AMOUNT_LY = row["REVENUE_AMOUNT_LY"].TryParseToDecimal(0),
                    //当月应收
                    ACCOUNT_AMOUNT_LY = row["ACCOUNT_AMOUNT"].TryParseToDecimal(0),
                    //当月应收去税
                    ACCOUNT_AMOUNTNOTAX_LY = row["ACCOUNT_AMOUNTNOTAX_LY"].TryParseToDecimal(0),
                    //二级销售站表自营比率
                    SELF_REVENUE = row["SELF_REVENUE"].TryParseToDecimal(0),
                    //商超比率
                    MINIMART_REVENUE = row["MINIMART_REVENUE"].TryParseToDecimal(0),
                    //餐饮比率
                    RESTUARANT_REVENUE = row["RESTUARANT_REVENUE"].TryParseToDecimal(0),
                    //当前应缴未交
                    ACCOUNT_AMOUNT_OT = row["ACCOUNT_AMOUNT_OT"].TryParseToDecimal(0)
                };
                //一级站 无需取站场类型字段
                if (row["SERVERPART_TYPE"].ToString() != "")
                    model.SERVERPART_TYPE = row["SERVERPART_TYPE"].TryParseToInt(0);

                //当月在营商铺数量
                if (BusinessAnalysis.Select(rowSQLWhere).Length > 0)
                {
                    //营收中心统计数据
                    model.BUSINESS_TRADECount = BusinessAnalysis.Select(rowSQLWhere + " and BUSINESS_STATE = 1").Length;
                    // Min and max are taken over all of the station's business-analysis rows,
                    // giving the earliest start and latest end.
                    model.STATISTICS_STARTDATE = BusinessAnalysis.Compute("min(STATISTICS_STARTDATE)", rowSQLWhere).ToString().TranslateDateTime();
                    model.STATISTICS_ENDDATE = BusinessAnalysis.Compute("max(STATISTICS_ENDDATE)", rowSQLWhere).ToString().TranslateDateTime();
                }
                // A station with no business-analysis rows still gets a model, with the trade
                // count and dates left at their defaults.
                dataList.Add(model);
            }
            return dataList;
        }
        /// <summary>
        /// 获取品牌业态分析数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartId"></param>
        /// <param name="ServerpartShopId"></param>
        /// <returns></returns>
        public static List<BusinessTradeAnalysisModel> GetBusinessTradeAnalysis(Transaction transaction, string ServerpartId,string ServerpartShopId)
        {
            // The station filter is kept as a reusable WHERE fragment, with ids passed through
            // FilterNumericIds.
            string SqlWhere = "A.SERVERPART_ID IN (" + FilterNumericIds(ServerpartId) + ")";
            string sql = "";
            sql = "SELECT * FROM PLATFORM_DASHBOARD.T_BRANDANALYSIS A WHERE " + SqlWhere;
            var BrandAnalysisTable = new SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT(transaction).ExecuteDataTable(sql);

            List<BusinessTradeAnalysisModel> dataList = new List<BusinessTradeAnalysisModel>();
            // Returns an empty list, not null, when the station has no brand-analysis rows.
            if (BrandAnalysisTable.Rows.Count == 0)
                return dataList;

            // The requested shop ids are split raw, without trimming, so they must match the
            // stored comma-separated values exactly.
            List<string> ServerpartShopIds = ServerpartShopId.Split(",").ToList();
            // Takes the first row whose stored comma-separated shop ids share at least one entry
            // with the requested ids; any further matching rows are ignored.
            DataRow row = BrandAnalysisTable.AsEnumerable().FirstOrDefault(s => s.Field<string>("SERVERPARTSHOP_ID").Split(",").Intersect(ServerpartShopIds).Any());
            if (row == null)
                return dataList;
            //以商铺id进行搜索
            BusinessTradeAnalysisModel model = new BusinessTradeAnalysisModel();
            //站场Id
            model.SERVERPART_ID = row.Field<decimal?>("SERVERPART_ID");
            //站场名称
            model.SERVERPART_NAME = row.Field<string>("SERVERPART_NAME");
            //商铺ID
            model.SERVERPARTSHOP_ID = row.Field<string>("SERVERPARTSHOP_ID");
            //商铺名称
            model.SHOPSHORTNAME = row.Field<string>("SHOPSHORTNAME");
            // The remaining fields are copied as nullable decimals, so DBNull cells stay null
            // instead of becoming zero.
            model.BUSINESS_TRADE = row.Field<decimal?>("BUSINESS_TRADE");
            model.VEHICLE_AMOUNT = row.Field<decimal?>("VEHICLE_AMOUNT");
            model.VEHICLE_MIDAMOUNT_TYPE = row.Field<decimal?>("VEHICLE_MIDAMOUNT_TYPE");
            model.VEHICLE_MIDAMOUNT = row.Field<decimal?>("VEHICLE_MIDAMOUNT");
            model.REVENUE_RATE = row.Field<decimal?>("REVENUE_RATE");
            model.REVENUE_MIDRATE_TYPE = row.Field<decimal?>("REVENUE_MIDRATE_TYPE");
            model.REVENUE_MIDRATE = row.Field<decimal?>("REVENUE_MIDRATE");
            model.MINIMART_RATE = row.Field<decimal?>("MINIMART_RATE");
            model.MINIMART_MIDRATE_TYPE = row.Field<decimal?>("MINIMART_MIDRATE_TYPE");
            model.MINIMART_MIDRATE = row.Field<decimal?>("MINIMART_MIDRATE");
            model.ACCOUNT_AMOUNT = row.Field<decimal?>("ACCOUNT_AMOUNT");
            model.ACCOUNT_MIDAMOUNT_TYPE = row.Field<decimal?>("ACCOUNT_MIDAMOUNT_TYPE");
            model.ACCOUNT_MIDAMOUNT = row.Field<decimal?>("ACCOUNT_MIDAMOUNT");
            // The list holds at most one element, built from the first matching row.
            dataList.Add(model);
            return dataList;
        }

        /// <summary>
        /// 仅保留数字形式的Id，避免拼接到SQL中
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string FilterNumericIds(string ids)
        {
            // Null, empty or whitespace input is returned as it is, without filtering.
            if (string.IsNullOrWhiteSpace(ids))
                return ids;
            // Entries are trimmed and kept only when every character is a digit, so " 12, a3 ,45,"
            // becomes "12,45".
            return string.Join(",", ids.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0 && s.All(char.IsDigit)));
        }


        #endregion

    }
}
