/*
 * Builds a three-level revenue-reconciliation tree for one statistics month, grouped by region
 * type, then server part, then per-contract period nodes under each business project. A single
 * query fills `data`. In the month that contains yesterday it reads the `T_BIZPSPLITMONTH` split
 * table; in any other month it reads `T_PROJECTSPLITMONTH`. Rows carried over from
 * `StatisticsMonth2` are tagged `DATA_TYPE` 2. Two more tables in the same transaction supply
 * earlier-month cumulative totals and state-1 daily or state-2 supplement revenue. Each period
 * node compares its split-table amounts with those daily figures as Diff fields, and parent nodes
 * re-sum their kept children.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.Contract.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using static HZQR.Common.Common.Common;
using static HZQR.Common.TypeParseExtenions;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class FinanceHelper
    {
        /// <summary>
        /// Returns one node per region type, each holding server-part nodes whose children are
        /// period nodes. `ShowDiff` drops period nodes that have nothing to compare. `SolidDate` is
        /// written only when state-1 revenue rows exist for `StatisticsMonth`; otherwise the
        /// caller's value is left as it was.
        /// </summary>
        public static List<NestingModel<MonthAccountDiffModel>> GetMonthAccountDiff(Transaction transaction, string ServerpartId, string StatisticsMonth, bool ShowDiff, ref string SolidDate)
        {
            // `StatisticsMonth` is pasted straight into SQL and `DataTable` filters, so only digit
            // strings get past here. Null, an empty string or something like "2024-05" returns an
            // empty list before any query runs.
            if (StatisticsMonth == null || !Regex.IsMatch(StatisticsMonth, "^[0-9]+$"))
            {
                return new List<NestingModel<MonthAccountDiffModel>>();
            }
            // Extra condition on the `E` alias shared by every query below; it stays empty when no
            // server part filter is given.
            string strWhere = "";
            // `StatisticsMonth2` serves as the earlier month throughout. `LastMonthRevenue` and
            // the carried-over `DATA_TYPE` 2 rows both come from it.
            string StatisticsMonth2 = CommonHelper.GetLastMonth(StatisticsMonth, -1);
            if (!string.IsNullOrWhiteSpace(ServerpartId))
            {
                // Splits the comma list, trims each part and keeps only parts that parse as a
                // long. For example, "12, x,34" becomes "12,34".
                string safeServerpartId = string.Join(",", ServerpartId.Split(',').Select(s => s.Trim()).Where(s => long.TryParse(s, out long parsedId)));
                // Later queries reuse this text without the "E." prefix, so the clause must keep
                // exactly this alias form.
                strWhere += " AND E.SERVERPART_ID IN (" + safeServerpartId + ")";
            }
            // Both branches return the same column list in the same order, so the row-reading code
            // below works on either result.
            string cmdSql;
            // Takes the first day of yesterday's month as yyyyMM. On the first day of a month,
            // yesterday lies in the prior month, so that prior month takes the second branch.
            // Every other month reads the finished project split table.
            if (new DateTime(DateTime.Now.AddDays(-1).Year, DateTime.Now.AddDays(-1).Month, 1).ToString("yyyyMM") != StatisticsMonth)
                cmdSql = @"SELECT  
                        E.SPREGIONTYPE_ID,E.SPREGIONTYPE_INDEX,E.SERVERPART_INDEX,E.SERVERPART_CODE,
                        E.SERVERPART_ID,E.SPREGIONTYPE_NAME,E.SERVERPART_NAME,C.GUARANTEE_PRICE,
                        C.MERCHANTS_NAME,C.MERCHANTS_ID,C.BUSINESSPROJECT_ID,C.BUSINESSPROJECT_NAME,
                        C.SWITCH_DATE,C.SWITCH_MODES,C.SETTLEMENT_MODES,C.BUSINESS_TYPE,
                        B.STARTDATE,B.ENDDATE,B.STATISTICS_MONTH,B.REGISTERCOMPACT_ID,
                        B.REVENUE_AMOUNT AS REVENUEDAILY_AMOUNT,B.REVENUE_TOTALAMOUNT AS ACCREVENUE_AMOUNT,
                        0 AS ACCMOBILEPAY_CORRECT,0 AS ACCCASHPAY_CORRECT,1000 AS ACCOUNT_TYPE,
                        B.SHOPROYALTY_ID,B.SERVERPARTSHOP_NAME,B.SERVERPARTSHOP_ID,
                        G.SECURITYDEPOSIT,G.REGISTERCOMPACT_ID,G.COMPACT_STARTDATE,G.COMPACT_ENDDATE,
                        B.GUARANTEERATIO,B.MINTURNOVER,1 AS DATA_TYPE 
                    FROM 
                        PLATFORM_DASHBOARD.T_PROJECTSPLITMONTH B,
                        CONTRACT_STORAGE.T_BUSINESSPROJECT C,
                        HIGHWAY_STORAGE.T_SERVERPART E,
                        CONTRACT_STORAGE.T_REGISTERCOMPACT G 
                    WHERE 
                        B.BUSINESSPROJECT_ID = C.BUSINESSPROJECT_ID AND 
                        B.SERVERPART_ID = E.SERVERPART_ID AND 
                        C.REGISTERCOMPACT_ID = G.REGISTERCOMPACT_ID AND 
                        B.PROJECTSPLITMONTH_STATE = 1 AND 
                        B.STATISTICS_MONTH = " + StatisticsMonth + strWhere + @" 
                    UNION ALL 
                    SELECT  
                        E.SPREGIONTYPE_ID,E.SPREGIONTYPE_INDEX,E.SERVERPART_INDEX,E.SERVERPART_CODE,
                        E.SERVERPART_ID,E.SPREGIONTYPE_NAME,E.SERVERPART_NAME,C.GUARANTEE_PRICE,
                        C.MERCHANTS_NAME,C.MERCHANTS_ID,C.BUSINESSPROJECT_ID,C.BUSINESSPROJECT_NAME,
                        C.SWITCH_DATE,C.SWITCH_MODES,C.SETTLEMENT_MODES,C.BUSINESS_TYPE,
                        B.STARTDATE,B.ENDDATE,B.STATISTICS_MONTH,B.REGISTERCOMPACT_ID,
                        0,0,0,0,1000,B.SHOPROYALTY_ID,B.SERVERPARTSHOP_NAME,B.SERVERPARTSHOP_ID,
                        G.SECURITYDEPOSIT,G.REGISTERCOMPACT_ID,G.COMPACT_STARTDATE,G.COMPACT_ENDDATE,
                        B.GUARANTEERATIO,B.MINTURNOVER,2 AS DATA_TYPE 
                    FROM 
                        PLATFORM_DASHBOARD.T_PROJECTSPLITMONTH B,
                        CONTRACT_STORAGE.T_BUSINESSPROJECT C,
                        HIGHWAY_STORAGE.T_SERVERPART E,
                        CONTRACT_STORAGE.T_REGISTERCOMPACT G 
                    WHERE 
                        B.BUSINESSPROJECT_ID = C.BUSINESSPROJECT_ID AND 
                        B.SERVERPART_ID = E.SERVERPART_ID AND 
                        C.REGISTERCOMPACT_ID = G.REGISTERCOMPACT_ID AND 
                        NOT EXISTS (SELECT 1 FROM PLATFORM_DASHBOARD.T_PROJECTSPLITMONTH A 
                            WHERE A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND 
                                A.SHOPROYALTY_ID = B.SHOPROYALTY_ID AND 
                                A.PROJECTSPLITMONTH_STATE = 1 AND 
                                A.STATISTICS_MONTH = " + StatisticsMonth + @") AND 
                        B.PROJECTSPLITMONTH_STATE = 1 AND 
                        B.STATISTICS_MONTH = " + StatisticsMonth2 + strWhere + @"";
            else
                cmdSql = @"SELECT  
                        E.SPREGIONTYPE_ID,E.SPREGIONTYPE_INDEX,E.SERVERPART_INDEX,E.SERVERPART_CODE,
                        E.SERVERPART_ID,E.SPREGIONTYPE_NAME,E.SERVERPART_NAME,C.GUARANTEE_PRICE,
                        C.MERCHANTS_NAME ,C.MERCHANTS_ID,C.BUSINESSPROJECT_ID,C.BUSINESSPROJECT_NAME,
                        C.SWITCH_DATE,C.SWITCH_MODES,C.SETTLEMENT_MODES,C.BUSINESS_TYPE,
                        B.STARTDATE,B.ENDDATE,B.STATISTICS_MONTH,B.REGISTERCOMPACT_ID,
                        B.REVENUE_AMOUNT AS REVENUEDAILY_AMOUNT,B.ACCREVENUE_AMOUNT,
                        B.ACCMOBILEPAY_CORRECT,B.ACCCASHPAY_CORRECT,B.ACCOUNT_TYPE,
                        B.SHOPROYALTY_ID,G.SECURITYDEPOSIT,G.REGISTERCOMPACT_ID,
                        WM_CONCAT(DISTINCT F.SHOPSHORTNAME) AS SERVERPARTSHOP_NAME,
                        WM_CONCAT(DISTINCT F.SERVERPARTSHOP_ID)  AS SERVERPARTSHOP_ID,
                        G.COMPACT_STARTDATE,G.COMPACT_ENDDATE,B.GUARANTEERATIO,B.MINTURNOVER,1 AS DATA_TYPE
                    FROM 
                        PLATFORM_DASHBOARD.T_BIZPSPLITMONTH B,
                        CONTRACT_STORAGE.T_BUSINESSPROJECT C, 
                        HIGHWAY_STORAGE.T_SERVERPART E, 
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP F,
                        CONTRACT_STORAGE.T_REGISTERCOMPACT G 
                    WHERE 
                        B.BUSINESSPROJECT_ID = C.BUSINESSPROJECT_ID AND E.SERVERPART_ID = F.SERVERPART_ID AND 
                        ',' || C.SERVERPARTSHOP_ID || ',' LIKE '%,' || F.SERVERPARTSHOP_ID || ',%' AND 
                        C.REGISTERCOMPACT_ID = G.REGISTERCOMPACT_ID AND 
                        C.PROJECT_VALID = 1 AND G.COMPACT_TYPE IN (340001,510001,520001) AND 
			            B.BIZPSPLITMONTH_STATE = 1 AND B.ACCOUNT_TYPE = 1000 AND 
                        B.STATISTICS_MONTH = " + StatisticsMonth + strWhere + @"
		            GROUP BY         
                        E.SPREGIONTYPE_ID,E.SPREGIONTYPE_INDEX,E.SERVERPART_INDEX,E.SERVERPART_CODE,
                        E.SERVERPART_ID,E.SPREGIONTYPE_NAME,E.SERVERPART_NAME,C.GUARANTEE_PRICE,
                        C.MERCHANTS_NAME ,C.MERCHANTS_ID,C.BUSINESSPROJECT_ID,C.BUSINESSPROJECT_NAME,
                        C.SWITCH_DATE,C.SWITCH_MODES,C.SETTLEMENT_MODES,C.BUSINESS_TYPE,
                        B.STARTDATE,B.ENDDATE,B.STATISTICS_MONTH,B.REGISTERCOMPACT_ID,
                        B.REVENUE_AMOUNT,B.ACCREVENUE_AMOUNT,B.ACCMOBILEPAY_CORRECT,B.ACCCASHPAY_CORRECT,
                        B.ACCOUNT_TYPE,B.SHOPROYALTY_ID,G.SECURITYDEPOSIT,G.REGISTERCOMPACT_ID,
                        G.COMPACT_STARTDATE,G.COMPACT_ENDDATE,B.GUARANTEERATIO,B.MINTURNOVER 
                    UNION ALL 
                    SELECT  
                        E.SPREGIONTYPE_ID,E.SPREGIONTYPE_INDEX,E.SERVERPART_INDEX,E.SERVERPART_CODE,
                        E.SERVERPART_ID,E.SPREGIONTYPE_NAME,E.SERVERPART_NAME,C.GUARANTEE_PRICE,
                        C.MERCHANTS_NAME,C.MERCHANTS_ID,C.BUSINESSPROJECT_ID,C.BUSINESSPROJECT_NAME,
                        C.SWITCH_DATE,C.SWITCH_MODES,C.SETTLEMENT_MODES,C.BUSINESS_TYPE,
                        B.STARTDATE,B.ENDDATE,B.STATISTICS_MONTH,B.REGISTERCOMPACT_ID,
                        0,0,0,0,1000,B.SHOPROYALTY_ID,G.SECURITYDEPOSIT,G.REGISTERCOMPACT_ID,
                        B.SERVERPARTSHOP_NAME,B.SERVERPARTSHOP_ID,G.COMPACT_STARTDATE,
                        G.COMPACT_ENDDATE,B.GUARANTEERATIO,B.MINTURNOVER,2 AS DATA_TYPE
                    FROM 
                        PLATFORM_DASHBOARD.T_PROJECTSPLITMONTH B,
                        CONTRACT_STORAGE.T_BUSINESSPROJECT C,
                        HIGHWAY_STORAGE.T_SERVERPART E,
                        CONTRACT_STORAGE.T_REGISTERCOMPACT G 
                    WHERE 
                        B.BUSINESSPROJECT_ID = C.BUSINESSPROJECT_ID AND 
                        B.SERVERPART_ID = E.SERVERPART_ID AND 
                        C.REGISTERCOMPACT_ID = G.REGISTERCOMPACT_ID AND 
                        NOT EXISTS (SELECT 1 FROM PLATFORM_DASHBOARD.T_BIZPSPLITMONTH A 
                            WHERE A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND 
                                A.SHOPROYALTY_ID = B.SHOPROYALTY_ID AND 
                                A.BIZPSPLITMONTH_STATE = 1 AND 
                                A.STATISTICS_MONTH = " + StatisticsMonth + @") AND 
                        B.PROJECTSPLITMONTH_STATE = 1 AND 
                        B.STATISTICS_MONTH = " + StatisticsMonth2 + strWhere + @"";
            // `data` holds `DATA_TYPE` 1 rows for `StatisticsMonth` plus `DATA_TYPE` 2 rows for
            // `StatisticsMonth2`. A `DATA_TYPE` 2 row is included only when its project and shop
            // royalty have no row in the current month, and its revenue and correction columns are
            // zero.
            DataTable data = new SERVERPARTSHOP(transaction).ExecuteDataTable(cmdSql);
            // Earlier-month project split rows, later summed into `LastMonthRevenue`.
            // `Replace("E.", "")` turns the filter into a plain `SERVERPART_ID` condition for this
            // unaliased table.
            cmdSql = @"SELECT * FROM PLATFORM_DASHBOARD.T_PROJECTSPLITMONTH WHERE PROJECTSPLITMONTH_STATE = 1" + strWhere.Replace("E.", "") + @" AND STATISTICS_MONTH = " + StatisticsMonth2;
            DataTable dataProject = new BUSINESSPROJECT(transaction).ExecuteDataTable(cmdSql);
            // Revenue rows for both months. State 1 rows supply the daily comparison figures.
            // State 2 rows are summed into `RevenueSupplement`.
            cmdSql = @"SELECT * FROM PLATFORM_DASHBOARD.T_PROJECTREVENUE WHERE PROJECTREVENUE_STATE IN (1,2)" + strWhere.Replace("E.", "") + " AND STATISTICS_MONTH IN (" + StatisticsMonth2 + "," + StatisticsMonth + ")";
            DataTable dataRevenue = new BUSINESSPROJECT(transaction).ExecuteDataTable(cmdSql);
            // The `Select` check comes first, so the max is computed only when matching rows
            // exist.
            if (dataRevenue.Select("PROJECTREVENUE_STATE = 1 and STATISTICS_MONTH = " + StatisticsMonth).Length > 0)
            {
                // `SolidDate` receives the latest `RECORD_DATE` among current-month state-1 rows,
                // in `DataTable.Compute`'s `ToString` form.
                SolidDate = dataRevenue.Compute("max(RECORD_DATE)", "PROJECTREVENUE_STATE = 1 and STATISTICS_MONTH = " + StatisticsMonth).ToString();
            }
            // Stays empty when `data` has no rows, and the method then returns an empty tree.
            List<NestingModel<MonthAccountDiffModel>> list = new List<NestingModel<MonthAccountDiffModel>>();
            if (data.Rows.Count > 0)
            {
                #region 获取 提成期 及 合同附属 数据
                // Project ids from `data` narrow the shop royalty rows to the projects being
                // reported.
                List<string> C_BUSINESSPROJECT_ID = CommonHelper.JoinListFromDataTable(data, "BUSINESSPROJECT_ID", "");
                DataTable dataShowRoyalty = new SHOPROYALTY(transaction).FillDataTable("WHERE " + HZQR.Common.Common.Common.GetInString("BUSINESSPROJECT_ID", C_BUSINESSPROJECT_ID));
                if (dataShowRoyalty.Rows.Count > 0)
                {
                    // Sorting through `DefaultView` and copying back with `ToTable` leaves
                    // `dataShowRoyalty` ordered by `STARTDATE`. An empty table is left as is.
                    dataShowRoyalty.DefaultView.Sort = "STARTDATE";
                    dataShowRoyalty = dataShowRoyalty.DefaultView.ToTable();
                }
                // Contract sub-rows are looked up per project below by `REGISTERCOMPACT_ID` to
                // find decorate start and end dates.
                List<string> C_REGISTERCOMPACT_ID = CommonHelper.JoinListFromDataTable(data, "REGISTERCOMPACT_ID", "");
                cmdSql = @"SELECT * FROM CONTRACT_STORAGE.T_REGISTERCOMPACTSUB 
                    WHERE " + HZQR.Common.Common.Common.GetInString("REGISTERCOMPACT_ID", C_REGISTERCOMPACT_ID);
                DataTable dataRegisterCompactShow = new SERVERPARTSHOP(transaction).ExecuteDataTable(cmdSql);
                #endregion
                // Region groups are ordered by `SPREGIONTYPE_INDEX`. Because `KeyValuePair`
                // compares by value, `Distinct` keeps one id/name pair per region, in first-seen
                // order.
                foreach (var item in data.AsEnumerable().OrderBy(q => q.Field<decimal>("SPREGIONTYPE_INDEX")).Select(q => new KeyValuePair<decimal, string>(q.Field<decimal>("SPREGIONTYPE_ID"), q.Field<string>("SPREGIONTYPE_NAME"))).Distinct().ToList())
                {
                    // The id is kept as text because the inner filters match rows by comparing
                    // decimal `ToString` results with it.
                    string SPREGIONTYPE_ID = item.Key.ToString();
                    string SPREGIONTYPE_NAME = item.Value;
                    // The region node starts with only id and name; its revenue totals are filled
                    // after its server parts are built.
                    NestingModel<MonthAccountDiffModel> node = new NestingModel<MonthAccountDiffModel> { node = new MonthAccountDiffModel { SPREGIONTYPE_ID = TryParseToInt(SPREGIONTYPE_ID, 0), SPREGIONTYPE_NAME = SPREGIONTYPE_NAME }, children = new List<NestingModel<MonthAccountDiffModel>>() };
                    // Server parts of this region are distinct `SERVERPART_ID`/`SERVERPART_NAME`
                    // pairs. The id is cast from decimal to int, so it drops any fraction.
                    foreach (var i in data.AsEnumerable().Where(q => q.Field<decimal>("SPREGIONTYPE_ID").ToString() == SPREGIONTYPE_ID).OrderBy(q => q.Field<decimal>("SPREGIONTYPE_INDEX")).Select(q => new KeyValuePair<int, string>((int)q.Field<decimal>("SERVERPART_ID"), q.Field<string>("SERVERPART_NAME"))).Distinct().ToList())
                    {
                        var SERVERPART_Id = i.Key.ToString();
                        var SERVERPART_NAME = i.Value;
                        // The server-part node repeats the region fields so that exported rows at
                        // this level carry them too.
                        NestingModel<MonthAccountDiffModel> nodeServerpart = new NestingModel<MonthAccountDiffModel> { node = new MonthAccountDiffModel { SPREGIONTYPE_ID = TryParseToInt(SPREGIONTYPE_ID, 0), SPREGIONTYPE_NAME = SPREGIONTYPE_NAME, SERVERPART_ID = TryParseToInt(SERVERPART_Id, 0), SERVERPART_NAME = SERVERPART_NAME }, children = new List<NestingModel<MonthAccountDiffModel>>() };
                        #region Platform_Dashboard-FrontEnd-scripts-Interface-FinnceCenter  确认 报表导出不涉及小计
                        // Each distinct project on this server part, ordered by
                        // `BUSINESSPROJECT_ID`, produces a batch of period nodes.
                        foreach (var projectObj in data.AsEnumerable().Where(q => q.Field<decimal>("SERVERPART_ID").ToString() == SERVERPART_Id).OrderBy(q => q.Field<decimal>("BUSINESSPROJECT_ID")).Select(q => new KeyValuePair<decimal, string>(q.Field<decimal>("BUSINESSPROJECT_ID"), q.Field<string>("BUSINESSPROJECT_NAME"))).Distinct().ToList())
                        {
                            // `dt_Pi` holds all rows for this project on this server part,
                            // earliest `STATISTICS_MONTH` first.
                            var dt_Pi = data.AsEnumerable().Where(q => q.Field<decimal>("BUSINESSPROJECT_ID").ToString() == projectObj.Key.ToString() && q.Field<decimal>("SERVERPART_ID").ToString() == SERVERPART_Id).OrderBy(q => q.Field<decimal>("STATISTICS_MONTH")).Distinct().ToList();
                            // The earliest row supplies the project-wide fields below. `dt_Pi`
                            // cannot be empty here, because `projectObj` was taken from these same
                            // rows.
                            var dt = dt_Pi.FirstOrDefault();
                            var _SERVERPARTSHOP_ID = dt?.Field<string>("SERVERPARTSHOP_ID");
                            var _SERVERPARTSHOP_NAME = dt?.Field<string>("SERVERPARTSHOP_NAME");
                            // Id columns come back as `decimal` and are narrowed to `int?` for the
                            // model.
                            var REGISTERCOMPACT_ID = (int?)dt?.Field<decimal?>("REGISTERCOMPACT_ID");
                            var COMPACT_STARTDATE = dt?.Field<DateTime>("COMPACT_STARTDATE");
                            var COMPACT_ENDDATE = dt?.Field<DateTime>("COMPACT_ENDDATE");
                            var BUSINESSPROJECT_ID = (int?)dt?.Field<decimal?>("BUSINESSPROJECT_ID");
                            var BUSINESSPROJECT_NAME = dt?.Field<string>("BUSINESSPROJECT_NAME");
                            var MERCHANTS_ID = (int?)dt?.Field<decimal?>("MERCHANTS_ID");
                            var MERCHANTS_NAME = dt?.Field<string>("MERCHANTS_NAME");
                            
                            // `SETTLEMENT_MODES` is the default mode. `SWITCH_MODES` replaces it
                            // on a node whose period reaches `SWITCH_DATE`, which is compared as a
                            // yyyyMMdd number.
                            var SETTLEMENT_MODES = dt?.Field<decimal?>("SETTLEMENT_MODES");
                            var SWITCH_MODES = dt?.Field<decimal?>("SWITCH_MODES");
                            var SWITCH_DATE = dt?.Field<decimal?>("SWITCH_DATE");
                            var BUSINESS_TYPE = dt?.Field<decimal?>("BUSINESS_TYPE");

                            // Period nodes for this project are collected here first, so that
                            // `ShowDiff` can filter them before they are attached.
                            List<NestingModel<MonthAccountDiffModel>> childPeriod = new List<NestingModel<MonthAccountDiffModel>>();

                            #region 装修期
                            // Both ids are compared as strings. A null on each side gives "" and
                            // also matches, so a null contract id can pick up a sub-row with a
                            // null id.
                            var decorateRow = dataRegisterCompactShow.AsEnumerable().FirstOrDefault(q => q.Field<decimal?>("REGISTERCOMPACT_ID").ToString() == REGISTERCOMPACT_ID.ToString());
                            if (decorateRow != null)
                            {
                                // A decorate node is built only when both decorate dates are
                                // present; otherwise only shop royalty periods follow.
                                if (decorateRow.Field<DateTime?>("DECORATE_STARTDATE").HasValue && decorateRow.Field<DateTime?>("DECORATE_ENDDATE").HasValue)
                                {
                                    var dd_st = decorateRow.Field<DateTime?>("DECORATE_STARTDATE").Value;
                                    var dd_ed = decorateRow.Field<DateTime?>("DECORATE_ENDDATE").Value;
                                    string PERIOD_STARTDATE = dd_st.ToString("yyyy-MM-dd");
                                    string PERIOD_ENDDATE = dd_ed.ToString("yyyy-MM-dd");
                                    // `PERIOD` reads as "yyyy.MM.dd-yyyy.MM.dd" and becomes the
                                    // decorate node's `IndexDesc`.
                                    var PERIOD = PERIOD_STARTDATE.Replace("-", ".") + "-" + PERIOD_ENDDATE.Replace("-", ".");
                                    // The decorate figures use only rows whose `SERVERPARTSHOP_ID`
                                    // text matches the project's first row.
                                    var item_SplitMonth = dt_Pi.Where(q => q.Field<string>("SERVERPARTSHOP_ID") == _SERVERPARTSHOP_ID).ToList();
                                    var SplitMonthFirst = item_SplitMonth.FirstOrDefault();

                                    // Without a matching row there is nothing to report, and no
                                    // decorate node is added.
                                    if (SplitMonthFirst != null)
                                    {
                                        // Earliest month of these rows as digits; a null month
                                        // gives "0".
                                        var statistics_month = SplitMonthFirst.Field<decimal?>("STATISTICS_MONTH").GetValueOrDefault().ToString();
                                        // Sums the current month's `REVENUEDAILY_AMOUNT`. Rows
                                        // match when the decimal month's text equals
                                        // `StatisticsMonth`.
                                        var accCurMonth = item_SplitMonth.Where(q => q.Field<decimal>("STATISTICS_MONTH").ToString() == StatisticsMonth).Sum(q => q.Field<decimal>("REVENUEDAILY_AMOUNT"));
                                        // Starts from the first row's mobile-pay and cash
                                        // corrections. It then adds `REVENUEDAILY_AMOUNT` from
                                        // rows whose month text differs from the translated
                                        // earliest month. The result becomes the node's
                                        // `TotalRevenueAmount`.
                                        var CurMonthRevenue = SplitMonthFirst.Field<decimal?>("ACCMOBILEPAY_CORRECT").GetValueOrDefault() + SplitMonthFirst.Field<decimal?>("ACCCASHPAY_CORRECT").GetValueOrDefault() + item_SplitMonth.Where(q => q.Field<decimal?>("STATISTICS_MONTH").ToString() != TranslateDateTime(statistics_month)).Sum(q => q.Field<decimal>("REVENUEDAILY_AMOUNT"));
                                        // The decorate node has no `Index` and a `ShopRoyaltyId`
                                        // of 0. Its `LastMonthRevenue` sums earlier-month
                                        // `REVENUE_TOTALAMOUNT` rows stored under royalty id 0 for
                                        // this project.
                                        NestingModel<MonthAccountDiffModel> decorateNode = new NestingModel<MonthAccountDiffModel>
                                        {
                                            node = new MonthAccountDiffModel
                                            {
                                                STATISTICS_MONTH = TranslateDateTime(statistics_month),
                                                SPREGIONTYPE_ID = TryParseToInt(SPREGIONTYPE_ID, 0),
                                                SPREGIONTYPE_NAME = SPREGIONTYPE_NAME,
                                                SERVERPART_ID = TryParseToInt(SERVERPART_Id, 0),
                                                SERVERPART_NAME = SERVERPART_NAME,
                                                SERVERPARTSHOP_ID = _SERVERPARTSHOP_ID,
                                                SERVERPARTSHOP_NAME = _SERVERPARTSHOP_NAME,

                                                Index = (int?)null,
                                                IndexStr = "装修期", //装修期
                                                IndexDesc = PERIOD, //装修期

                                                SettlementModes = (int?)SETTLEMENT_MODES,
                                                TotalRevenueAmount = CurMonthRevenue,

                                                ShopRoyaltyId = 0,

                                                BusinessType = BUSINESS_TYPE,
                                                MERCHANTS_ID = MERCHANTS_ID,
                                                MERCHANTS_NAME = MERCHANTS_NAME,
                                                REGISTERCOMPACT_ID = REGISTERCOMPACT_ID,
                                                COMPACT_STARTDATE = COMPACT_STARTDATE?.ToString("yyyy.MM.dd") ?? "",
                                                COMPACT_ENDDATE = COMPACT_ENDDATE?.ToString("yyyy.MM.dd") ?? "",
                                                COMPACT_DESC = $@"{COMPACT_STARTDATE:yyyy.MM.dd}-{COMPACT_ENDDATE:yyyy.MM.dd}",
                                                BUSINESSPROJECT_ID = BUSINESSPROJECT_ID,
                                                BUSINESSPROJECT_NAME = BUSINESSPROJECT_NAME,
                                                CurMonthRevenue = accCurMonth,
                                                LastMonthRevenue = TryParseToDecimal(dataProject.Compute("sum(REVENUE_TOTALAMOUNT)", "SHOPROYALTY_ID = 0 and BUSINESSPROJECT_ID = " + BUSINESSPROJECT_ID.ToString() + " and STATISTICS_MONTH = " + StatisticsMonth2)),
                                                MOBILEPAY_CORRECT = SplitMonthFirst.Field<decimal?>("ACCMOBILEPAY_CORRECT"),
                                                CASHPAY_CORRECT = SplitMonthFirst.Field<decimal?>("ACCCASHPAY_CORRECT"),
                                                Remark = ""
                                            }
                                        };
                                        // `switchNode` refers to the same object as
                                        // `decorateNode`, so the mode change below lands on the
                                        // decorate node itself.
                                        NestingModel<MonthAccountDiffModel> switchNode = decorateNode;
                                        // Appending "31" to the month gives a number at or above
                                        // every real day of that month. For month M, a switch on
                                        // any day of M or earlier passes. A null `SWITCH_DATE`
                                        // makes both comparisons false.
                                        if (SWITCH_DATE <= decimal.Parse(dd_ed.ToString("yyyyMMdd")) || SWITCH_DATE <= decimal.Parse(StatisticsMonth + "31"))
                                        {
                                            switchNode.node.SettlementModes = (int?)SWITCH_MODES;
                                            switchNode.node.SwitchDate = TranslateDateTime(SWITCH_DATE.ToString());
                                        }
                                        // Carried-over `DATA_TYPE` 2 rows have no current-month
                                        // amounts, so only the earlier month is compared for them.
                                        if (SplitMonthFirst["DATA_TYPE"].ToString() == "2")
                                        {
                                            if (dataRevenue.Select("PROJECTREVENUE_STATE = 1 AND BUSINESSPROJECT_ID = " + BUSINESSPROJECT_ID + " and SHOPROYALTY_ID = 0 and STATISTICS_MONTH = " + StatisticsMonth2).Length != 0)
                                            {
                                                var dailyPReObj = dataRevenue.Select("PROJECTREVENUE_STATE = 1 AND BUSINESSPROJECT_ID = " + BUSINESSPROJECT_ID + " and SHOPROYALTY_ID = 0 and STATISTICS_MONTH = " + StatisticsMonth2)[0];
                                                //替换 SplitMonth 为 ProjectRevenue
                                                decorateNode.node.DailyLastMonthRevenue = TryParseToDecimal(dailyPReObj["REVENUE_AMOUNT"], 0);
                                                // Difference between the split table's earlier
                                                // cumulative total and the state-1 daily figure for
                                                // that month.
                                                decorateNode.node.DiffLastMonthRevenue = decorateNode.node.LastMonthRevenue - decorateNode.node.DailyLastMonthRevenue;
                                            }
                                        }
                                        else
                                        {
                                            // For current-month rows, the month's revenue is the
                                            // cumulative total minus the earlier total. For
                                            // example, 500 − 300 gives 200, and this replaces the
                                            // `accCurMonth` set above.
                                            decorateNode.node.CurMonthRevenue = decorateNode.node.TotalRevenueAmount - decorateNode.node.LastMonthRevenue;
                                            // The first current-month state-1 row for royalty id 0
                                            // provides both the daily cumulative figure and its
                                            // difference from the split total.
                                            if (dataRevenue.Select("PROJECTREVENUE_STATE = 1 AND BUSINESSPROJECT_ID = " + BUSINESSPROJECT_ID + " and SHOPROYALTY_ID = 0 and STATISTICS_MONTH = " + StatisticsMonth).Length != 0)
                                            {
                                                var dailyPReObj = dataRevenue.Select("PROJECTREVENUE_STATE = 1 AND BUSINESSPROJECT_ID = " + BUSINESSPROJECT_ID + " and SHOPROYALTY_ID = 0 and STATISTICS_MONTH = " + StatisticsMonth)[0];
                                                //替换 SplitMonth 为 ProjectRevenue
                                                decorateNode.node.DailyCurMonthRevenue = TryParseToDecimal(dailyPReObj["REVENUE_AMOUNT"], 0);
                                                // `DailyCurMonthRevenue` and `DailyRevenueAmount`
                                                // start equal. Only the first one is later reduced
                                                // by the earlier month.
                                                decorateNode.node.DailyRevenueAmount = TryParseToDecimal(dailyPReObj["REVENUE_AMOUNT"], 0);
                                                decorateNode.node.DiffRevenueAmount = decorateNode.node.TotalRevenueAmount - decorateNode.node.DailyRevenueAmount;//--总额日
                                            }
                                            // This must run after the current-month block, because
                                            // it subtracts the earlier month from the cumulative
                                            // daily value set there.
                                            if (dataRevenue.Select("PROJECTREVENUE_STATE = 1 AND BUSINESSPROJECT_ID = " + BUSINESSPROJECT_ID + " and SHOPROYALTY_ID = 0 and STATISTICS_MONTH = " + StatisticsMonth2).Length != 0)
                                            {
                                                var dailyPReObj = dataRevenue.Select("PROJECTREVENUE_STATE = 1 AND BUSINESSPROJECT_ID = " + BUSINESSPROJECT_ID + " and SHOPROYALTY_ID = 0 and STATISTICS_MONTH = " + StatisticsMonth2)[0];
                                                //替换 SplitMonth 为 ProjectRevenue
                                                decorateNode.node.DailyLastMonthRevenue = TryParseToDecimal(dailyPReObj["REVENUE_AMOUNT"], 0);
                                                decorateNode.node.DiffLastMonthRevenue = decorateNode.node.LastMonthRevenue - decorateNode.node.DailyLastMonthRevenue;//上月的累计补充上月的日累计
                                                if (decorateNode.node.DailyCurMonthRevenue != null)
                                                {
                                                    // This turns the daily cumulative figure into the
                                                    // month's own amount. For example, 800 − 500 gives
                                                    // 300; with `CurMonthRevenue` at 320,
                                                    // `DiffCurMonthRevenue` becomes 20.
                                                    decorateNode.node.DailyCurMonthRevenue = decorateNode.node.DailyCurMonthRevenue - decorateNode.node.DailyLastMonthRevenue;
                                                    decorateNode.node.DiffCurMonthRevenue = decorateNode.node.CurMonthRevenue - decorateNode.node.DailyCurMonthRevenue;
                                                }
                                            }

                                            // Sums all current-month state-2 amounts for this
                                            // project under royalty id 0.
                                            decorateNode.node.RevenueSupplement = TryParseToDecimal(dataRevenue.Compute("sum(REVENUE_AMOUNT)", "PROJECTREVENUE_STATE = 2 AND BUSINESSPROJECT_ID = " + BUSINESSPROJECT_ID + " and SHOPROYALTY_ID = 0 and STATISTICS_MONTH = " + StatisticsMonth));
                                        }
                                        // The decorate node is added before any royalty period, so
                                        // it comes first among the project's children.
                                        childPeriod.Add(decorateNode);
                                    }
                                }
                            }
                            #endregion
                            // Each distinct non-null `SHOPROYALTY_ID` of the project becomes one
                            // period node. A null id produces no node.
                            List<decimal?> ShopRoyaltys = dt_Pi.Where(q => q.Field<decimal?>("SHOPROYALTY_ID").HasValue).Select(q => q.Field<decimal?>("SHOPROYALTY_ID")).Distinct().ToList();
                            foreach (var ShopRoyalty in ShopRoyaltys)
                            {
                                // Rows of this royalty period across both months. The period's
                                // span is their smallest `STARTDATE` and largest `ENDDATE`, both
                                // yyyyMMdd numbers turned into dates.
                                var item_SplitMonth1 = dt_Pi.Where(q => q.Field<decimal?>("SHOPROYALTY_ID") == ShopRoyalty).ToList();
                                var startPeriod = DateTime.Parse(TranslateDateTime(item_SplitMonth1.Min(w => w.Field<decimal?>("STARTDATE")).ToString()));
                                var endPeriod = DateTime.Parse(TranslateDateTime(item_SplitMonth1.Max(w => w.Field<decimal?>("ENDDATE")).ToString()));
                                var CurMonthStartDate = DateTime.Parse(CommonHelper.GetLastDayOfMonth(StatisticsMonth, true));
                                // `CurMonthStartDate` is clamped so it never lies after the
                                // period's end before it is passed on.
                                if (CurMonthStartDate > endPeriod) CurMonthStartDate = endPeriod;
                                var SplitMonthFirst1 = item_SplitMonth1.FirstOrDefault();
                                // Same earliest-month text as in the decorate block, but for this
                                // period's rows; a missing row or month gives "0".
                                var statistics_month = (SplitMonthFirst1?.Field<decimal?>("STATISTICS_MONTH")).GetValueOrDefault().ToString();
                                // `ShowDecorate` is passed to `calcDecorateMonth` by value, so the
                                // node below always gets false here.
                                var ShowDecorate = false;
                                var accCurMonth = (decimal)0;
                                string DecorateStartDate = "";
                                string DecorateEndDate = "";
                                string DecorateDesc = "";
                                var accRemark = "";
                                // The starting ratio depends on the period's first day: days 1–10
                                // give 1, days 11–20 give 0.5 and later days give 0. A period
                                // starting on day 15 gives 0.5. `calcDecorateMonth` receives it by
                                // ref and may change it.
                                decimal decorateRatio = startPeriod.Day < 11 ? (decimal)1 : startPeriod.Day < 21 ? (decimal).5 : (decimal)0;

                                // Fills the decorate start, end and description strings for this
                                // period. `decorateRow` may be null here when the contract has no
                                // sub-row.
                                calcDecorateMonth(decorateRow, CurMonthStartDate, startPeriod, ShowDecorate, ref DecorateStartDate, ref DecorateEndDate, ref DecorateDesc, ref decorateRatio, ref accCurMonth);

                                // `startPeriod` is the smallest `STARTDATE`, so only rows starting
                                // on that first day pass this filter. Their `REVENUEDAILY_AMOUNT`
                                // values are summed.
                                var CurMonthRevenue = item_SplitMonth1.Where(q => q.Field<decimal?>("STARTDATE") <= decimal.Parse(startPeriod.ToString("yyyyMMdd"))).Sum(q => q.Field<decimal>("REVENUEDAILY_AMOUNT"));
                                // The same sum plus the first row's two corrections becomes
                                // `TotalRevenueAmount`. `SplitMonthFirst1` is not null, because
                                // this royalty id came from `dt_Pi`.
                                var accCurMonthRevenue = SplitMonthFirst1.Field<decimal?>("ACCMOBILEPAY_CORRECT").GetValueOrDefault() + SplitMonthFirst1.Field<decimal?>("ACCCASHPAY_CORRECT").GetValueOrDefault() + item_SplitMonth1.Where(q => q.Field<decimal?>("STARTDATE") <= decimal.Parse(startPeriod.ToString("yyyyMMdd"))).Sum(q => q.Field<decimal>("REVENUEDAILY_AMOUNT"));
                                // An id of zero or below is used as the index itself. A positive
                                // id is numbered by counting the project's royalty rows with ids
                                // up to it. For ids 11, 15 and 20, id 15 gives 2.
                                var index = ShopRoyalty <= 0 ? ShopRoyalty.Value : dataShowRoyalty.AsEnumerable().Where(q => q.Field<decimal?>("BUSINESSPROJECT_ID") == BUSINESSPROJECT_ID).Count(q => q.Field<decimal?>("SHOPROYALTY_ID") <= ShopRoyalty);
                                // `IndexStr` gets the numbered period label for a positive index
                                // and the other label for zero or negative.
                                NestingModel<MonthAccountDiffModel> node1 = new NestingModel<MonthAccountDiffModel>
                                {
                                    node = new MonthAccountDiffModel
                                    {
                                        STATISTICS_MONTH = TranslateDateTime(statistics_month),
                                        SPREGIONTYPE_ID = TryParseToInt(SPREGIONTYPE_ID, 0),
                                        SPREGIONTYPE_NAME = SPREGIONTYPE_NAME,
                                        SERVERPART_ID = TryParseToInt(SERVERPART_Id, 0),
                                        SERVERPART_NAME = SERVERPART_NAME,
                                        SERVERPARTSHOP_ID = _SERVERPARTSHOP_ID,
                                        SERVERPARTSHOP_NAME = _SERVERPARTSHOP_NAME,

                                        Index = (int)index,
                                        IndexStr = index > 0 ? $@"第{index}期" : "合同期外",
                                        IndexDesc = $@"{startPeriod:yyyy.MM.dd}-{endPeriod:yyyy.MM.dd}",
                                        DecorateStartDate = DecorateStartDate,
                                        DecorateEndDate = DecorateEndDate,
                                        DecorateDesc = DecorateDesc,

                                        SettlementModes = (int?)SETTLEMENT_MODES,
                                        ShopRoyaltyId = (int?)ShopRoyalty,

                                        BusinessType = BUSINESS_TYPE,
                                        MERCHANTS_ID = MERCHANTS_ID,
                                        MERCHANTS_NAME = MERCHANTS_NAME,
                                        REGISTERCOMPACT_ID = REGISTERCOMPACT_ID,
                                        COMPACT_STARTDATE = COMPACT_STARTDATE?.ToString("yyyy.MM.dd") ?? "",
                                        COMPACT_ENDDATE = COMPACT_ENDDATE?.ToString("yyyy.MM.dd") ?? "",
                                        COMPACT_DESC = $@"{COMPACT_STARTDATE:yyyy.MM.dd}-{COMPACT_ENDDATE:yyyy.MM.dd}",
                                        BUSINESSPROJECT_ID = BUSINESSPROJECT_ID,
                                        BUSINESSPROJECT_NAME = BUSINESSPROJECT_NAME,
                                        CurMonthRevenue = CurMonthRevenue, 
                                        LastMonthRevenue = TryParseToDecimal(dataProject.Compute("sum(REVENUE_TOTALAMOUNT)", "BUSINESSPROJECT_ID = " + BUSINESSPROJECT_ID.ToString() + " and SHOPROYALTY_ID = " + ShopRoyalty.ToString() + " and STATISTICS_MONTH = " + StatisticsMonth2)), 
                                        TotalRevenueAmount = accCurMonthRevenue,

                                        MOBILEPAY_CORRECT = SplitMonthFirst1.Field<decimal?>("ACCMOBILEPAY_CORRECT"),
                                        CASHPAY_CORRECT = SplitMonthFirst1.Field<decimal?>("ACCCASHPAY_CORRECT"),
                                        Remark = accRemark,

                                        ShowDecorate = ShowDecorate,

                                    }
                                };
                                // Like `switchNode` above, this is the same object as `node1`.
                                NestingModel<MonthAccountDiffModel> switchNode = node1;
                                // Here the switch is tested only against this period's end date,
                                // with no month bound.
                                if (SWITCH_DATE <= decimal.Parse(endPeriod.ToString("yyyyMMdd")))
                                {
                                    switchNode.node.SettlementModes = (int?)SWITCH_MODES; switchNode.node.SwitchDate = TranslateDateTime(SWITCH_DATE.ToString());
                                }
                                // As with the decorate node, carried-over rows compare only the
                                // earlier month.
                                if (SplitMonthFirst1["DATA_TYPE"].ToString() == "2")
                                {
                                    if (dataRevenue.Select("PROJECTREVENUE_STATE = 1 AND BUSINESSPROJECT_ID = " + BUSINESSPROJECT_ID + " and SHOPROYALTY_ID = " + ShopRoyalty + " and STATISTICS_MONTH = " + StatisticsMonth2).Length != 0)
                                    {
                                        var dailyPReObj = dataRevenue.Select("PROJECTREVENUE_STATE = 1 AND BUSINESSPROJECT_ID = " + BUSINESSPROJECT_ID + " and SHOPROYALTY_ID = " + ShopRoyalty + " and STATISTICS_MONTH = " + StatisticsMonth2)[0];
                                        //替换 SplitMonth 为 ProjectRevenue
                                        node1.node.DailyLastMonthRevenue = TryParseToDecimal(dailyPReObj["REVENUE_AMOUNT"], 0);
                                        // Same earlier-month difference as in the decorate block,
                                        // but keyed by this royalty id.
                                        node1.node.DiffLastMonthRevenue = node1.node.LastMonthRevenue - node1.node.DailyLastMonthRevenue;
                                    }
                                    else
                                    {
                                        // A negative index with no daily row treats the split
                                        // total as its own daily figure, so the difference is 0.
                                        // Index 0 is left unset.
                                        if (node1.node.Index < 0)
                                        {
                                            node1.node.DailyLastMonthRevenue = node1.node.LastMonthRevenue;
                                            node1.node.DiffLastMonthRevenue = 0;
                                        }
                                    }
                                }
                                else
                                {
                                    // The month's own revenue is the cumulative total minus the
                                    // earlier cumulative total, which replaces the first-day sum
                                    // set in the initializer.
                                    node1.node.CurMonthRevenue = node1.node.TotalRevenueAmount - node1.node.LastMonthRevenue;

                                    // Current-month state-1 revenue for this royalty id provides
                                    // the daily cumulative figure and the total difference.
                                    if (dataRevenue.Select("PROJECTREVENUE_STATE = 1 AND BUSINESSPROJECT_ID = " + BUSINESSPROJECT_ID + " and SHOPROYALTY_ID = " + ShopRoyalty + " and STATISTICS_MONTH = " + StatisticsMonth).Length != 0)
                                    {
                                        var dailyPReObj = dataRevenue.Select("PROJECTREVENUE_STATE = 1 AND BUSINESSPROJECT_ID = " + BUSINESSPROJECT_ID + " and SHOPROYALTY_ID = " + ShopRoyalty + " and STATISTICS_MONTH = " + StatisticsMonth)[0];
                                        //替换 SplitMonth 为 ProjectRevenue
                                        node1.node.DailyCurMonthRevenue = TryParseToDecimal(dailyPReObj["REVENUE_AMOUNT"], 0);
                                        node1.node.DailyRevenueAmount = TryParseToDecimal(dailyPReObj["REVENUE_AMOUNT"], 0);
                                        // `DiffRevenueAmount` compares the split table's
                                        // cumulative total with the daily cumulative total.
                                        node1.node.DiffRevenueAmount = node1.node.TotalRevenueAmount - node1.node.DailyRevenueAmount;
                                    }
                                    else
                                    {
                                        // A negative index with no daily row copies the split
                                        // figures, so the current-month and total differences show
                                        // as 0.
                                        if (node1.node.Index < 0)
                                        {
                                            node1.node.DailyCurMonthRevenue = node1.node.CurMonthRevenue;
                                            node1.node.DailyRevenueAmount = node1.node.TotalRevenueAmount;
                                            node1.node.DiffRevenueAmount = 0;
                                        }
                                    }

                                    // As in the decorate block, this must follow the current-month
                                    // step that it adjusts.
                                    if (dataRevenue.Select("PROJECTREVENUE_STATE = 1 AND BUSINESSPROJECT_ID = " + BUSINESSPROJECT_ID + " and SHOPROYALTY_ID = " + ShopRoyalty + " and STATISTICS_MONTH = " + StatisticsMonth2).Length != 0)
                                    {
                                        var dailyPReObj = dataRevenue.Select("PROJECTREVENUE_STATE = 1 AND BUSINESSPROJECT_ID = " + BUSINESSPROJECT_ID + " and SHOPROYALTY_ID = " + ShopRoyalty + " and STATISTICS_MONTH = " + StatisticsMonth2)[0];
                                        //替换 SplitMonth 为 ProjectRevenue
                                        node1.node.DailyLastMonthRevenue = TryParseToDecimal(dailyPReObj["REVENUE_AMOUNT"], 0);
                                        node1.node.DiffLastMonthRevenue = node1.node.LastMonthRevenue - node1.node.DailyLastMonthRevenue;
                                        // Only when a current-month daily figure was set is it
                                        // reduced to the month's own part.
                                        if (node1.node.DailyCurMonthRevenue != null)
                                        {
                                            // The cumulative daily value minus the earlier daily
                                            // value leaves only this month; `DiffCurMonthRevenue`
                                            // then compares it with `CurMonthRevenue`.
                                            node1.node.DailyCurMonthRevenue = node1.node.DailyCurMonthRevenue - node1.node.DailyLastMonthRevenue;
                                            node1.node.DiffCurMonthRevenue = node1.node.CurMonthRevenue - node1.node.DailyCurMonthRevenue;//--本月总额
                                        }
                                    }
                                    else
                                    {
                                        if (node1.node.Index < 0)
                                        {
                                            // For a negative index the earlier split total stands
                                            // in for the missing daily row, so
                                            // `DiffLastMonthRevenue` is 0.
                                            node1.node.DailyLastMonthRevenue = node1.node.LastMonthRevenue;
                                            node1.node.DiffLastMonthRevenue = 0;
                                            if (node1.node.DailyCurMonthRevenue != null)
                                            {
                                                // This rebuilds the month's daily part from the
                                                // cumulative daily total. For example, 900 − 600
                                                // gives 300.
                                                node1.node.DailyCurMonthRevenue = node1.node.DailyRevenueAmount - node1.node.DailyLastMonthRevenue;
                                                node1.node.DiffCurMonthRevenue = node1.node.CurMonthRevenue - node1.node.DailyCurMonthRevenue;
                                            }
                                        }
                                    }

                                    // Current-month state-2 supplements for this project and
                                    // royalty id.
                                    node1.node.RevenueSupplement = TryParseToDecimal(dataRevenue.Compute("sum(REVENUE_AMOUNT)", "PROJECTREVENUE_STATE = 2 AND BUSINESSPROJECT_ID = " + BUSINESSPROJECT_ID + " and SHOPROYALTY_ID = " + ShopRoyalty + " and STATISTICS_MONTH = " + StatisticsMonth));
                                }
                                childPeriod.Add(node1);
                            }
                            // A node stays when any of the four values differs from 0. Because a
                            // lifted comparison treats null as not equal to 0, a node whose daily
                            // value is null always stays.
                            if (ShowDiff)
                                nodeServerpart.children.AddRange(childPeriod.FindAll(q => q.node.CurMonthRevenue != 0 || q.node.LastMonthRevenue != 0 || q.node.DailyCurMonthRevenue != 0 || q.node.DailyLastMonthRevenue != 0));
                            else
                                nodeServerpart.children.AddRange(childPeriod);
                        }
                        #endregion
                        #region 服务区汇总
                        // Server parts with no kept period nodes are left out of the region.
                        if (nodeServerpart.children.Count > 0)
                        {
                            //Nested加总 ---对应方数据子集这里进行加总
                            nodeServerpart.node.CurMonthRevenue = nodeServerpart.children.Sum(q => q.node.CurMonthRevenue);
                            // Summing nullable values skips nulls and gives 0 when none have a
                            // value, so missing daily figures add nothing here.
                            nodeServerpart.node.LastMonthRevenue = nodeServerpart.children.Sum(q => q.node.LastMonthRevenue);
                            nodeServerpart.node.TotalRevenueAmount = nodeServerpart.children.Sum(q => q.node.TotalRevenueAmount);
                            nodeServerpart.node.MOBILEPAY_AMOUNT = nodeServerpart.children.Sum(q => q.node.MOBILEPAY_AMOUNT);
                            nodeServerpart.node.CASHPAY_AMOUNT = nodeServerpart.children.Sum(q => q.node.CASHPAY_AMOUNT);
                            nodeServerpart.node.DailyCurMonthRevenue = nodeServerpart.children.Sum(q => q.node.DailyCurMonthRevenue);
                            nodeServerpart.node.DailyLastMonthRevenue = nodeServerpart.children.Sum(q => q.node.DailyLastMonthRevenue);
                            nodeServerpart.node.DailyRevenueAmount = nodeServerpart.children.Sum(q => q.node.DailyRevenueAmount);
                            // Each difference is recomputed from the summed values only when the
                            // daily side is not 0. Otherwise it keeps the model's initial value.
                            if (nodeServerpart.node.DailyCurMonthRevenue != 0)
                            {
                                nodeServerpart.node.DiffCurMonthRevenue = nodeServerpart.node.CurMonthRevenue - nodeServerpart.node.DailyCurMonthRevenue;
                            }
                            if (nodeServerpart.node.DailyRevenueAmount != 0)
                            {
                                nodeServerpart.node.DiffRevenueAmount = nodeServerpart.node.TotalRevenueAmount - nodeServerpart.node.DailyRevenueAmount;
                            }
                            if (nodeServerpart.node.DailyLastMonthRevenue != 0)
                            {
                                nodeServerpart.node.DiffLastMonthRevenue = nodeServerpart.node.LastMonthRevenue - nodeServerpart.node.DailyLastMonthRevenue;
                            }
                            // The server part's supplement is the sum of its children's state-2
                            // amounts.
                            nodeServerpart.node.RevenueSupplement = nodeServerpart.children.Sum(q => q.node.RevenueSupplement);
                            // The server part is added only after its totals are filled.
                            node.children.Add(nodeServerpart);
                        }
                        #endregion
                    }
                    // Region totals re-sum the server-part totals by the same rules, and regions
                    // with no server parts are not returned.
                    if (node.children.Count > 0)
                    {
                        // Each sum reads values already aggregated at server-part level.
                        node.node.CurMonthRevenue = node.children.Sum(q => q.node.CurMonthRevenue);
                        node.node.LastMonthRevenue = node.children.Sum(q => q.node.LastMonthRevenue);
                        node.node.TotalRevenueAmount = node.children.Sum(q => q.node.TotalRevenueAmount);
                        node.node.MOBILEPAY_AMOUNT = node.children.Sum(q => q.node.MOBILEPAY_AMOUNT);
                        node.node.CASHPAY_AMOUNT = node.children.Sum(q => q.node.CASHPAY_AMOUNT);
                        node.node.DailyCurMonthRevenue = node.children.Sum(q => q.node.DailyCurMonthRevenue);
                        node.node.DailyLastMonthRevenue = node.children.Sum(q => q.node.DailyLastMonthRevenue);
                        node.node.DailyRevenueAmount = node.children.Sum(q => q.node.DailyRevenueAmount);
                        // As at server-part level, each difference is set only when the daily
                        // total is not 0.
                        if (node.node.DailyCurMonthRevenue != 0)
                        {
                            node.node.DiffCurMonthRevenue = node.node.CurMonthRevenue - node.node.DailyCurMonthRevenue;
                        }
                        if (node.node.DailyRevenueAmount != 0)
                        {
                            node.node.DiffRevenueAmount = node.node.TotalRevenueAmount - node.node.DailyRevenueAmount;
                        }
                        if (node.node.DailyLastMonthRevenue != 0)
                        {
                            node.node.DiffLastMonthRevenue = node.node.LastMonthRevenue - node.node.DailyLastMonthRevenue;
                        }
                        // The region's supplement is the sum of its server parts' supplements.
                        node.node.RevenueSupplement = node.children.Sum(q => q.node.RevenueSupplement);
                        // Regions are added in `SPREGIONTYPE_INDEX` order, as produced by the
                        // outer loop.
                        list.Add(node);
                    }
                }
            }
            // The result is an empty list when the main query returned no rows or every node was
            // filtered out.
            return list;
        }
    }
}
