/*
 * Builds a revenue comparison report for service areas from daily revenue rows. Each figure is
 * shown for the requested period, the same period one month earlier and the same period one year
 * earlier. One SQL query pulls the three windows together and computes percentage changes per
 * service area, shop trade, business type and day. Shop short names are then filled in from the
 * shop table, and the rows are optionally filtered by short name. The rows are folded into a
 * NestingModel tree under a single "合计" total root. With wrapType 0 the tree has one child per
 * day; any other value nests region type, then service area, then day.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.HighWay.Storage.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.Coop.Merchant.Model;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 营收
    /// </summary>
    public partial class RevenueHelper
    {
        /// <summary>
        /// 同比环比
        /// </summary>
        /// <returns></returns>
        public static List<NestingModel<RevenueYOYQOQModel>> GetRevenueYOYQOQByDate(Transaction transaction, string ServerpartIds, string startDate, string endDate, string shopNames = "", string shopTrade = "", string businessType = "", int? targetSystem = null, string SearchKeyName = "", string SearchKeyValue = "", int wrapType = 0, string ServerpartShopId = "")
        {
            // Multiplier that turns a ratio of change into a percentage in the per-day figures.
            // For example, a current 120 against a prior 100 gives (120 - 100) * 100 / 100 =
            // 20.00.
            int intdecimalMax = 100;
            // Holds the filters on the revenue table (alias A). The same string is appended to all
            // three period windows, so current, month-ago and year-ago sums cover the same service
            // areas, trades and business types.
            string where = "";
            // Holds the filters on the shop table (alias C). This string is used in three places:
            // each EXISTS subquery of the union, and the separate shop lookup query further down.
            // A change here affects all of them.
            string shopWhere = "";

            // Each id list goes through ToRevenueNumberList before it is concatenated into SQL.
            // Every entry must parse as a number, so a non-numeric id throws instead of reaching
            // the query.
            if (!string.IsNullOrEmpty(ServerpartIds))
            {
                where += " AND A.SERVERPART_ID IN (" + ToRevenueNumberList(ServerpartIds) + ")";
            }
            if (!string.IsNullOrEmpty(shopTrade))
            {
                where += " AND A.SHOPTRADE IN (" + ToRevenueNumberList(shopTrade) + ")";
            }
            if (!string.IsNullOrEmpty(businessType))
            {
                where += " AND A.BUSINESS_TYPE IN (" + ToRevenueNumberList(businessType) + ")";
            }
            // Narrowing to particular shops only decides whether a revenue row has a matching shop
            // of the same trade in the same service area. The revenue rows themselves stay grouped
            // by trade, not by shop.
            if (!string.IsNullOrEmpty(ServerpartShopId))
            {
                shopWhere += " AND C.SERVERPARTSHOP_ID IN (" + ToRevenueNumberList(ServerpartShopId) + ")";
            }
            // Only 1 and 0 add a condition. A null targetSystem, or any other value, leaves
            // TRANSFER_TYPE unfiltered.
            if (targetSystem.HasValue)
            {
                if (targetSystem.Value == 1)
                {
                    shopWhere += " AND C.TRANSFER_TYPE > 0";
                }
                else if (targetSystem.Value == 0)
                {
                    // NVL folds a null TRANSFER_TYPE into 0, so shops with no transfer type
                    // recorded count as the 0 group.
                    shopWhere += " AND NVL(C.TRANSFER_TYPE,0) = 0";
                }
            }
            // STATISTICS_DATE is compared as a yyyyMMdd number. Both ends are inclusive, and
            // startDate and endDate must be strings DateTime.Parse accepts, or this throws.
            string curWhere = " AND STATISTICS_DATE >= " + DateTime.Parse(startDate).ToString("yyyyMMdd") + " AND STATISTICS_DATE <= " + DateTime.Parse(endDate).ToString("yyyyMMdd");
            // AddMonths clamps to the end of a shorter month. A range ending on the 31st of a
            // month therefore ends on the last day of the previous month in this window.
            string momWhere = " AND STATISTICS_DATE >= " + DateTime.Parse(startDate).AddMonths(-1).ToString("yyyyMMdd") + " AND STATISTICS_DATE <= " + DateTime.Parse(endDate).AddMonths(-1).ToString("yyyyMMdd");
            // The year-ago window shifts both ends back one year, again with AddYears clamping a
            // leap day to the 28th.
            string yearWhere = " AND STATISTICS_DATE >= " + DateTime.Parse(startDate).AddYears(-1).ToString("yyyyMMdd") + " AND STATISTICS_DATE <= " + DateTime.Parse(endDate).AddYears(-1).ToString("yyyyMMdd");

            // A search only applies when both the key list and the value are non-blank. Otherwise
            // no text condition is added.
            if (!string.IsNullOrWhiteSpace(SearchKeyName) && !string.IsNullOrWhiteSpace(SearchKeyValue))
            {
                string searchWhere = "";
                // Single quotes are doubled so the value stays inside its SQL string literal.
                string searchValue = SearchKeyValue.Replace("'", "''");
                // SearchKeyName may list several keys separated by commas. Recognised keys are
                // joined with OR, so a shop matches if any one field matches, and unrecognised
                // keys are skipped.
                foreach (string keyName in SearchKeyName.Split(','))
                {
                    switch (keyName)
                    {
                        case "MerchantName":
                            searchWhere += (searchWhere == "" ? "" : " OR ") + "C.SELLER_NAME LIKE '%" + searchValue + "%'";
                            break;
                        case "Brand":
                            // For brand and shop name, a value holding commas becomes an exact IN
                            // list, one entry per comma part. A single value becomes a
                            // contains-match LIKE. Merchant and service area names always use
                            // LIKE.
                            searchWhere += (searchWhere == "" ? "" : " OR ") + "C.BRAND_NAME " + (searchValue.Split(',').Length > 1 ? "IN ('" + searchValue.Replace(",", "','") + "')" : "LIKE '%" + searchValue + "%'");
                            break;
                        case "Shop":
                            searchWhere += (searchWhere == "" ? "" : " OR ") + "C.SHOPSHORTNAME " + (searchValue.Split(',').Length > 1 ? "IN ('" + searchValue.Replace(",", "','") + "')" : "LIKE '%" + searchValue + "%'");
                            break;
                        case "Serverpart":
                            searchWhere += (searchWhere == "" ? "" : " OR ") + "C.SERVERPART_NAME LIKE '%" + searchValue + "%'";
                            break;
                    }
                }
                // If no key was recognised, searchWhere stays empty and nothing is added. An empty
                // "AND ()" would not be valid SQL.
                if (searchWhere != "")
                {
                    shopWhere += " AND (" + searchWhere + ")";
                }
            }
            // The three UNION ALL branches read the same table with different date windows. Each
            // branch fills only its own set of columns (CURR, MONTH or YEAR) and zeroes the other
            // two. Every branch keeps its own STATISTICS_DATE, so a row from the month-ago window
            // is dated one month before the day it is compared with. Only rows with
            // REVENUEDAILY_STATE = 1 are counted.
            string curSql = string.Format(@"
                    SELECT  
                        A.SERVERPART_ID, A.SHOPTRADE, '' AS SHOPSHORTNAME,
                        A.BUSINESS_TYPE,NULL AS STATISTICS_TYPE,MAX(SHOP_COUNT) AS SHOP_COUNT,
                        SUM(A.REVENUE_AMOUNT) AS CASHPAY_CURR, 
                        SUM(A.TOTAL_COUNT) AS TOTALCOUNT_CURR,
                        SUM(A.TICKET_COUNT) AS TICKETCOUNT_CURR,
                        0 AS CASHPAY_MONTH, 0 AS TOTALCOUNT_MONTH, 0 AS TICKETCOUNT_MONTH,
                        0 AS CASHPAY_YEAR, 0 AS TOTALCOUNT_YEAR, 0 AS TICKETCOUNT_YEAR,
                        A.STATISTICS_DATE
                    FROM 
                        PLATFORM_DASHBOARD.T_REVENUEDAILY A 
                    WHERE 
                        A.REVENUEDAILY_STATE = 1 AND EXISTS (
                        SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP C 
                        WHERE A.SHOPTRADE = C.SHOPTRADE AND A.SERVERPART_ID = C.SERVERPART_ID{0}){1}
                    GROUP BY 
                        A.SERVERPART_ID,A.BUSINESS_TYPE,A.SHOPTRADE,A.STATISTICS_DATE 
                    UNION ALL 
                    SELECT 
                        A.SERVERPART_ID, A.SHOPTRADE, '' AS SHOPSHORTNAME,
                        A.BUSINESS_TYPE,NULL AS STATISTICS_TYPE,MAX(SHOP_COUNT) AS SHOP_COUNT,
                        0 AS CASHPAY_CURR, 0 AS TOTALCOUNT_CURR, 0 AS TICKETCOUNT_CURR,
                        SUM(A.REVENUE_AMOUNT) AS CASHPAY_MONTH, 
                        SUM(A.TOTAL_COUNT) AS TOTALCOUNT_MONTH,
                        SUM(A.TICKET_COUNT) AS TICKETCOUNT_MONTH,
                        0 AS CASHPAY_YEAR, 0 AS TOTALCOUNT_YEAR, 0 AS TICKETCOUNT_YEAR,
                        A.STATISTICS_DATE 
                    FROM 
                        PLATFORM_DASHBOARD.T_REVENUEDAILY A 
                    WHERE 
                        A.REVENUEDAILY_STATE = 1 AND EXISTS (
                        SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP C 
                        WHERE A.SHOPTRADE = C.SHOPTRADE AND A.SERVERPART_ID = C.SERVERPART_ID{0}){2}
                    GROUP BY 
                        A.SERVERPART_ID,A.BUSINESS_TYPE,A.SHOPTRADE,A.STATISTICS_DATE 
                    UNION ALL 
                    SELECT 
                        A.SERVERPART_ID, A.SHOPTRADE, '' AS SHOPSHORTNAME,
                        A.BUSINESS_TYPE,NULL AS STATISTICS_TYPE,MAX(SHOP_COUNT) AS SHOP_COUNT,
                        0 AS CASHPAY_CURR, 0 AS TOTALCOUNT_CURR, 0 AS TICKETCOUNT_CURR,
                        0 AS CASHPAY_MONTH, 0 AS TOTALCOUNT_MONTH, 0 AS TICKETCOUNT_MONTH,
                        SUM(A.REVENUE_AMOUNT) AS CASHPAY_YEAR, 
                        SUM(A.TOTAL_COUNT) AS TOTALCOUNT_YEAR,
                        SUM(A.TICKET_COUNT) AS TICKETCOUNT_YEAR,
                        A.STATISTICS_DATE 
                    FROM 
                        PLATFORM_DASHBOARD.T_REVENUEDAILY A 
                    WHERE 
                        A.REVENUEDAILY_STATE = 1 AND EXISTS (
                        SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP C 
                        WHERE A.SHOPTRADE = C.SHOPTRADE AND A.SERVERPART_ID = C.SERVERPART_ID{0}){3}
                    GROUP BY 
                        A.SERVERPART_ID,A.BUSINESS_TYPE,A.SHOPTRADE,A.STATISTICS_DATE ", shopWhere, curWhere + where, momWhere + where, yearWhere + where);

            // This wraps the union, joins service area details, and adds up each trade's rows per
            // day. Every percentage is (current - prior) * 100 / prior, rounded to 2 places, and
            // becomes 0 when the prior sum is 0, which avoids division by zero. A missing sort
            // index becomes 999999 so such areas sort last in the C# ordering below.
            string dataSql = string.Format(@"SELECT 
                        NVL(B.SERVERPART_INDEX,999999) AS SERVERPART_INDEX,B.SERVERPART_ID,B.SERVERPART_NAME,
                        NVL(B.SPREGIONTYPE_INDEX,999999) AS TYPE_INDEX,B.SPREGIONTYPE_NAME AS TYPE_NAME,
                        B.SPREGIONTYPE_ID,TO_CHAR(SHOPTRADE) AS SHOPNAME,A.SHOPTRADE,A.BUSINESS_TYPE,
                        '' AS STATISTICS_TYPE,
                        SUM(CASHPAY_CURR) AS CASHPAY_CURR,SUM(TOTALCOUNT_CURR)AS TOTALCOUNT_CURR,SUM(TICKETCOUNT_CURR) AS TICKETCOUNT_CURR,
                        SUM(CASHPAY_MONTH) AS CASHPAY_MONTH,SUM(TOTALCOUNT_MONTH) AS TOTALCOUNT_MONTH,SUM(TICKETCOUNT_MONTH) AS TICKETCOUNT_MONTH,
                        SUM(CASHPAY_YEAR) AS CASHPAY_YEAR,SUM(TOTALCOUNT_YEAR) AS TOTALCOUNT_YEAR,SUM(TICKETCOUNT_YEAR) AS TICKETCOUNT_YEAR,
                        (CASE WHEN SUM(NVL(CASHPAY_MONTH,0)) = 0 THEN 0 ELSE ROUND((SUM(CASHPAY_CURR) - SUM(CASHPAY_MONTH)) * 100 / SUM(CASHPAY_MONTH),2) end)  AS MOM_YEARASHPAY_MONTH,
                        (CASE WHEN SUM(NVL(CASHPAY_YEAR,0)) = 0 THEN 0 ELSE ROUND((SUM(CASHPAY_CURR) - SUM(CASHPAY_YEAR)) * 100 / SUM(CASHPAY_YEAR),2) end)  AS MOM_YEARASHPAY_YEAR,
                        (CASE WHEN SUM(NVL(TOTALCOUNT_MONTH,0)) = 0 THEN 0 ELSE ROUND((SUM(TOTALCOUNT_CURR) - SUM(TOTALCOUNT_MONTH)) * 100 / SUM(TOTALCOUNT_MONTH),2) end)  AS MOM_TOTALCOUNT_MONTH,
                        (CASE WHEN SUM(NVL(TOTALCOUNT_YEAR,0)) = 0 THEN 0 ELSE ROUND((SUM(TOTALCOUNT_CURR) - SUM(TOTALCOUNT_YEAR)) * 100 / SUM(TOTALCOUNT_YEAR),2) end)  AS MOM_TOTALCOUNT_YEAR,
                        (CASE WHEN SUM(NVL(TICKETCOUNT_MONTH,0)) = 0 THEN 0 ELSE ROUND((SUM(TICKETCOUNT_CURR) - SUM(TICKETCOUNT_MONTH)) * 100 / SUM(TICKETCOUNT_MONTH),2) end)  AS MOM_TICKETCOUNT_MONTH,
                        (CASE WHEN SUM(NVL(TICKETCOUNT_YEAR,0)) = 0 THEN 0 ELSE ROUND((SUM(TICKETCOUNT_CURR) - SUM(TICKETCOUNT_YEAR)) * 100 / SUM(TICKETCOUNT_YEAR),2) end)  AS MOM_TICKETCOUNT_YEAR,
                        2 AS ORDERBY,MAX(A.SHOP_COUNT) AS SHOPCOUNT,A.STATISTICS_DATE
                    FROM 
                        ({0}) A ,
                        HIGHWAY_STORAGE.T_SERVERPART B 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID
                    GROUP BY 
                        NVL(B.SERVERPART_INDEX,999999),B.SERVERPART_ID,B.SERVERPART_NAME,B.SPREGIONTYPE_NAME,
                        NVL(B.SPREGIONTYPE_INDEX,999999),B.SPREGIONTYPE_ID,A.SHOPTRADE,A.BUSINESS_TYPE,A.STATISTICS_DATE", curSql);

            // The query runs inside the caller's transaction through a SERVERPART business object,
            // which is used here only to execute raw SQL.
            var dt = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction).ExecuteDataTable(dataSql);
            // The outer query returns no SHOPSHORTNAME column, so it is added here empty. Every
            // row is then filled by the loop below.
            dt.Columns.Add("SHOPSHORTNAME", typeof(string));
            // This loads the shops that pass the same shop filters and have ISVALID = 1. It is
            // used only to find a short name for each revenue row.
            string shopsql = string.Format(@"SELECT  
                    C.SERVERPART_ID,SHOPNAME,SHOPSHORTNAME,TO_CHAR(SERVERPARTSHOP_ID)AS SERVERPARTSHOP_ID,SHOPTRADE,BUSINESS_TYPE 
                FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP C WHERE ISVALID = 1 {0}", shopWhere);
            var shopDt = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction).ExecuteDataTable(shopsql);
            foreach (DataRow item in dt.Rows)
            {
                if (string.IsNullOrWhiteSpace(item.Field<string>("SHOPSHORTNAME")))
                {
                    // The first shop with the same trade and service area supplies the short name.
                    // The shop table's SHOPTRADE is text, so it is converted with
                    // TryParseToDecimal before being compared with the numeric trade in dt. If no
                    // shop matches, the name is left as an empty string.
                    item["SHOPSHORTNAME"] = shopDt.AsEnumerable().FirstOrDefault(s => s.Field<string>("SHOPTRADE").TryParseToDecimal(0) == item.Field<decimal>("SHOPTRADE") && s.Field<decimal>("SERVERPART_ID") == item.Field<decimal>("SERVERPART_ID"))?.Field<string>("SHOPSHORTNAME") ?? "";
                }
            }
            // The short-name filter is applied in memory, after the names are filled, because the
            // SQL rows have no name to filter on. Names are split on commas into an exact-match IN
            // list, with quotes doubled for the filter syntax.
            if (!string.IsNullOrEmpty(shopNames))
            {
                dt.DefaultView.RowFilter = "SHOPSHORTNAME in ('" + shopNames.Replace("'", "''").Replace(",", "','") + "')";
                dt = dt.DefaultView.ToTable();
            }
            List<NestingModel<RevenueYOYQOQModel>> data = new List<NestingModel<RevenueYOYQOQModel>>();

            //根据统计日期获取同比环比数据
            if (wrapType == 0)
            {
                // Rows from all trades and service areas are merged into one entry per
                // STATISTICS_DATE. The result covers dates from all three windows, not just the
                // requested one. Sums are taken as non-null decimals, which relies on the SQL SUMs
                // returning values for every column.
                var GroupByData = dt.AsEnumerable()
                    .GroupBy(s => s.Field<decimal>("STATISTICS_DATE"))
                    .Select(s => new
                    {
                        STATISTICS_DATE = HZQR.Common.Common.Common.TranslateDateTime(s.Key.ToString()).TryParseToDateTime().Value,
                        CASHPAY_CURR = s.Sum(f => f.Field<decimal>("CASHPAY_CURR")),
                        CASHPAY_MONTH = s.Sum(f => f.Field<decimal>("CASHPAY_MONTH")),
                        CASHPAY_YEAR = s.Sum(f => f.Field<decimal>("CASHPAY_YEAR")),
                        TOTALCOUNT_CURR = s.Sum(f => f.Field<decimal>("TOTALCOUNT_CURR")),
                        TOTALCOUNT_MONTH = s.Sum(f => f.Field<decimal>("TOTALCOUNT_MONTH")),
                        TOTALCOUNT_YEAR = s.Sum(f => f.Field<decimal>("TOTALCOUNT_YEAR")),
                        TICKETCOUNT_CURR = s.Sum(f => f.Field<decimal>("TICKETCOUNT_CURR")),
                        TICKETCOUNT_MONTH = s.Sum(f => f.Field<decimal>("TICKETCOUNT_MONTH")),
                        TICKETCOUNT_YEAR = s.Sum(f => f.Field<decimal>("TICKETCOUNT_YEAR")),
                    }).OrderByDescending(s => s.STATISTICS_DATE)
                    .ToList();

                // Only dates inside the requested range become child rows. Entries from the
                // month-ago and year-ago windows stay in GroupByData so they can be looked up as
                // comparison points.
                DateTime start = DateTime.Parse(startDate);
                DateTime end = DateTime.Parse(endDate);
                data = GroupByData.Where(s => s.STATISTICS_DATE >= start && s.STATISTICS_DATE <= end)
                    .Select(s =>
                    {
                        // The comparison point for a day is the grouped entry dated exactly one
                        // month earlier. Its _MONTH columns hold that earlier day's revenue,
                        // because the month window keeps its own dates. If there is no such entry,
                        // month is null and the percentages fall to 0.
                        var monthDate = s.STATISTICS_DATE.AddMonths(-1);
                        var month = GroupByData.FirstOrDefault(f => f.STATISTICS_DATE == monthDate);
                        var yearDate = s.STATISTICS_DATE.AddYears(-1);
                        var year = GroupByData.FirstOrDefault(f => f.STATISTICS_DATE == yearDate);
                        // Each child is named by its date as yyyy-MM-dd, so the final ordering by
                        // Name is also chronological. The prior-period amounts stay null when no
                        // comparison entry was found.
                        return new NestingModel<RevenueYOYQOQModel>
                        {
                            node = new RevenueYOYQOQModel
                            {
                                Name = s.STATISTICS_DATE.ToString("yyyy-MM-dd"),
                                CASHPAY_CURR = s.CASHPAY_CURR,
                                TOTALCOUNT_CURR = s.TOTALCOUNT_CURR,
                                TICKETCOUNT_CURR = s.TICKETCOUNT_CURR,
                                TICKETCOUNT_MONTH = month?.TICKETCOUNT_MONTH,
                                TOTALCOUNT_MONTH = month?.TOTALCOUNT_MONTH,
                                CASHPAY_MONTH = month?.CASHPAY_MONTH,
                                CASHPAY_YEAR = year?.CASHPAY_YEAR,
                                TOTALCOUNT_YEAR = year?.TOTALCOUNT_YEAR,
                                TICKETCOUNT_YEAR = year?.TICKETCOUNT_YEAR,
                                MOM_YEARASHPAY_MONTH = (month?.CASHPAY_MONTH > 0) ? Math.Round(((s.CASHPAY_CURR - month?.CASHPAY_MONTH) * intdecimalMax) / month?.CASHPAY_MONTH ?? 1, 2) : 0,
                                MOM_YEARASHPAY_YEAR = (year?.CASHPAY_YEAR > 0) ? Math.Round(((s.CASHPAY_CURR - year?.CASHPAY_YEAR) * intdecimalMax) / year?.CASHPAY_YEAR ?? 1, 2) : 0,
                                MOM_TOTALCOUNT_MONTH = (month?.TOTALCOUNT_MONTH > 0) ? Math.Round(((s.TOTALCOUNT_CURR - month?.TOTALCOUNT_MONTH) * intdecimalMax) / month?.TOTALCOUNT_MONTH ?? 1, 2) : 0,
                                MOM_TOTALCOUNT_YEAR = (year?.TOTALCOUNT_YEAR > 0) ? Math.Round(((s.TOTALCOUNT_CURR - year?.TOTALCOUNT_YEAR) * intdecimalMax) / year?.TOTALCOUNT_YEAR ?? 1, 2) : 0,
                                MOM_TICKETCOUNT_MONTH = (month?.TICKETCOUNT_MONTH > 0) ? Math.Round(((s.TICKETCOUNT_CURR - month?.TICKETCOUNT_MONTH) * intdecimalMax) / month?.TICKETCOUNT_MONTH ?? 1, 2) : 0,
                                MOM_TICKETCOUNT_YEAR = (year?.TICKETCOUNT_YEAR > 0) ? Math.Round(((s.TICKETCOUNT_CURR - year?.TICKETCOUNT_YEAR) * intdecimalMax) / year?.TICKETCOUNT_YEAR ?? 1, 2) : 0,
                            }
                        };
                    }).OrderBy(o => o.node.Name).ToList();
                //添加合计数据
                List<NestingModel<RevenueYOYQOQModel>> resDate = new List<NestingModel<RevenueYOYQOQModel>>();
                // The total adds up every entry in GroupByData rather than the filtered children.
                // It can do this because entries outside the current range have 0 in their CURR
                // columns, and each window's values sit only in its own columns. Its percentages
                // use the same zero-prior rule as the per-day figures.
                var dr = new NestingModel<RevenueYOYQOQModel> { node = new RevenueYOYQOQModel { Name = "合计", CASHPAY_CURR = GroupByData.Sum(n => n.CASHPAY_CURR), TOTALCOUNT_CURR = GroupByData.Sum(n => n.TOTALCOUNT_CURR), TICKETCOUNT_CURR = GroupByData.Sum(n => n.TICKETCOUNT_CURR), CASHPAY_MONTH = GroupByData.Sum(n => n.CASHPAY_MONTH), TOTALCOUNT_MONTH = GroupByData.Sum(n => n.TOTALCOUNT_MONTH), TICKETCOUNT_MONTH = GroupByData.Sum(n => n.TICKETCOUNT_MONTH), CASHPAY_YEAR = GroupByData.Sum(n => n.CASHPAY_YEAR), TOTALCOUNT_YEAR = Math.Round(GroupByData.Sum(n => n.TOTALCOUNT_YEAR), 2), TICKETCOUNT_YEAR = GroupByData.Sum(n => n.TICKETCOUNT_YEAR), MOM_YEARASHPAY_MONTH = Math.Round(GroupByData.Sum(n => n.CASHPAY_MONTH) > 0 ? (GroupByData.Sum(n => n.CASHPAY_CURR) - GroupByData.Sum(n => n.CASHPAY_MONTH)) * 100 / GroupByData.Sum(n => n.CASHPAY_MONTH) : 0, 2), MOM_YEARASHPAY_YEAR = Math.Round(GroupByData.Sum(n => n.CASHPAY_YEAR) > 0 ? (GroupByData.Sum(n => n.CASHPAY_CURR) - GroupByData.Sum(n => n.CASHPAY_YEAR)) * 100 / GroupByData.Sum(n => n.CASHPAY_YEAR) : 0, 2), MOM_TOTALCOUNT_MONTH = Math.Round(GroupByData.Sum(n => n.TOTALCOUNT_MONTH) > 0 ? (GroupByData.Sum(n => n.TOTALCOUNT_CURR) - GroupByData.Sum(n => n.TOTALCOUNT_MONTH)) * 100 / GroupByData.Sum(n => n.TOTALCOUNT_MONTH) : 0, 2), MOM_TOTALCOUNT_YEAR = Math.Round(GroupByData.Sum(n => n.TOTALCOUNT_YEAR) > 0 ? (GroupByData.Sum(n => n.TOTALCOUNT_CURR) - GroupByData.Sum(n => n.TOTALCOUNT_YEAR)) * 100 / GroupByData.Sum(n => n.TOTALCOUNT_YEAR) : 0, 2), MOM_TICKETCOUNT_MONTH = Math.Round(GroupByData.Sum(n => n.TICKETCOUNT_MONTH) > 0 ? (GroupByData.Sum(n => n.TICKETCOUNT_CURR) - GroupByData.Sum(n => n.TICKETCOUNT_MONTH)) * 100 / GroupByData.Sum(n => n.TICKETCOUNT_MONTH) : 0, 2), MOM_TICKETCOUNT_YEAR = Math.Round(GroupByData.Sum(n => n.TICKETCOUNT_YEAR) > 0 ? (GroupByData.Sum(n => n.TICKETCOUNT_CURR) - GroupByData.Sum(n => n.TICKETCOUNT_YEAR)) * 100 / GroupByData.Sum(n => n.TICKETCOUNT_YEAR) : 0, 2) }, children = new List<NestingModel<RevenueYOYQOQModel>>() };
                // The per-day rows become the total's children, so the caller always gets a
                // one-element list, even when no day has data.
                dr.children.AddRange(data);
                resDate.Add(dr);
                return resDate;
            }
            else
            {
                //按区域类型、服务区、统计日期分层返回数据
                var types = dt.AsEnumerable().OrderBy(s => s.Field<decimal>("TYPE_INDEX")).Select(s => new KeyValuePair<string, string>(s.Field<string>("TYPE_NAME"), s.Field<string>("TYPE_NAME"))).Distinct();
                // Region types are keyed by TYPE_NAME alone, ordered by their sort index. Distinct
                // removes repeats because the key and value are the same name.
                foreach (KeyValuePair<string, string> type in types)
                {
                    // The region type id is not read from the data, so every type node gets an
                    // empty Id.
                    string SPREGIONTYPE_ID = "";
                    string SPREGIONTYPE_NAME = type.Value;
                    //获取对应的子集数据
                    List<DataRow> rows = dt.AsEnumerable()
                        .Where(w => w.Field<string>("TYPE_NAME") == SPREGIONTYPE_NAME).ToList();

                    // The type node adds up all rows of its type across service areas, trades and
                    // days. Its percentages come from those sums, not from an average of the
                    // row-level percentages.
                    NestingModel<RevenueYOYQOQModel> node = new NestingModel<RevenueYOYQOQModel>
                    {
                        node = new RevenueYOYQOQModel
                        {
                            Id = SPREGIONTYPE_ID,
                            Name = SPREGIONTYPE_NAME,
                            CASHPAY_CURR = Math.Round(rows.Sum(n => n.Field<decimal?>("CASHPAY_CURR") ?? 0), 2),
                            TOTALCOUNT_CURR = Math.Round(rows.Sum(n => n.Field<decimal?>("TOTALCOUNT_CURR") ?? 0), 2),
                            TICKETCOUNT_CURR = Math.Round((decimal)rows.Sum(n => n.Field<decimal?>("TICKETCOUNT_CURR")), 2),
                            CASHPAY_MONTH = Math.Round((decimal)rows.Sum(n => n.Field<decimal?>("CASHPAY_MONTH")), 2),
                            TOTALCOUNT_MONTH = Math.Round((decimal)rows.Sum(n => n.Field<decimal?>("TOTALCOUNT_MONTH")), 2),
                            TICKETCOUNT_MONTH = Math.Round((decimal)rows.Sum(n => n.Field<decimal?>("TICKETCOUNT_MONTH")), 2),
                            CASHPAY_YEAR = Math.Round((decimal)rows.Sum(n => n.Field<decimal?>("CASHPAY_YEAR")), 2),
                            TOTALCOUNT_YEAR = Math.Round((decimal)rows.Sum(n => n.Field<decimal?>("TOTALCOUNT_YEAR")), 2),
                            TICKETCOUNT_YEAR = Math.Round((decimal)rows.Sum(n => n.Field<decimal?>("TICKETCOUNT_YEAR")), 2),
                            MOM_YEARASHPAY_MONTH = Math.Round((rows.Sum(n => n.Field<decimal?>("CASHPAY_MONTH")) > decimal.Zero ? (rows.Sum(n => n.Field<decimal?>("CASHPAY_CURR")) - rows.Sum(n => n.Field<decimal?>("CASHPAY_MONTH"))) * 100 / rows.Sum(n => n.Field<decimal?>("CASHPAY_MONTH")) : 0).Value, 2),
                            MOM_YEARASHPAY_YEAR = Math.Round((rows.Sum(n => n.Field<decimal?>("CASHPAY_YEAR")) > decimal.Zero ? (rows.Sum(n => n.Field<decimal?>("CASHPAY_CURR")) - rows.Sum(n => n.Field<decimal?>("CASHPAY_YEAR"))) * 100 / rows.Sum(n => n.Field<decimal?>("CASHPAY_YEAR")) : 0).Value, 2),
                            MOM_TOTALCOUNT_MONTH = Math.Round((rows.Sum(n => n.Field<decimal?>("TOTALCOUNT_MONTH")) > decimal.Zero ? (rows.Sum(n => n.Field<decimal?>("TOTALCOUNT_CURR")) - rows.Sum(n => n.Field<decimal?>("TOTALCOUNT_MONTH"))) * 100 / rows.Sum(n => n.Field<decimal?>("TOTALCOUNT_MONTH")) : 0).Value, 2),
                            MOM_TOTALCOUNT_YEAR = Math.Round((rows.Sum(n => n.Field<decimal?>("TOTALCOUNT_YEAR")) > decimal.Zero ? (rows.Sum(n => n.Field<decimal?>("TOTALCOUNT_CURR")) - rows.Sum(n => n.Field<decimal?>("TOTALCOUNT_YEAR"))) * 100 / rows.Sum(n => n.Field<decimal?>("TOTALCOUNT_YEAR")) : 0).Value, 2),
                            MOM_TICKETCOUNT_MONTH = Math.Round((rows.Sum(n => n.Field<decimal?>("TICKETCOUNT_MONTH")) > decimal.Zero ? (rows.Sum(n => n.Field<decimal?>("TICKETCOUNT_CURR")) - rows.Sum(n => n.Field<decimal?>("TICKETCOUNT_MONTH"))) * 100 / rows.Sum(n => n.Field<decimal?>("TICKETCOUNT_MONTH")) : 0).Value, 2),
                            MOM_TICKETCOUNT_YEAR = Math.Round((rows.Sum(n => n.Field<decimal?>("TICKETCOUNT_YEAR")) > decimal.Zero ? (rows.Sum(n => n.Field<decimal?>("TICKETCOUNT_CURR")) - rows.Sum(n => n.Field<decimal?>("TICKETCOUNT_YEAR"))) * 100 / rows.Sum(n => n.Field<decimal?>("TICKETCOUNT_YEAR")) : 0).Value, 2),
                        },
                        children = new List<NestingModel<RevenueYOYQOQModel>>()
                    };
                    // Service areas of this type are ordered by their index, with 999999 last.
                    // They are de-duplicated on the (id, name) pair, so one id appearing with two
                    // names would give two nodes.
                    List<KeyValuePair<decimal, string>> SERVERPART = dt.AsEnumerable().OrderBy(s => s.Field<decimal>("SERVERPART_INDEX")).Where(s => s.Field<string>("TYPE_NAME") == SPREGIONTYPE_NAME).Select(s => new KeyValuePair<decimal, string>(s.Field<decimal>("SERVERPART_ID"), s.Field<string>("SERVERPART_NAME"))).Distinct().ToList();
                    foreach (var SERVERPARTKv in SERVERPART)
                    {
                        decimal SERVERPART_ID = SERVERPARTKv.Key;
                        string SERVERPART_NAME = SERVERPARTKv.Value;
                        // The service area node adds up every row of this type and service area
                        // id, using the same rounding and zero-prior rule as the type node.
                        List<DataRow> serverrows = dt.AsEnumerable()
                            .Where(w => w.Field<string>("TYPE_NAME") == SPREGIONTYPE_NAME && w.Field<decimal>("SERVERPART_ID") == SERVERPARTKv.Key).ToList();
                        NestingModel<RevenueYOYQOQModel> child = new NestingModel<RevenueYOYQOQModel>
                        {
                            node = new RevenueYOYQOQModel
                            {
                                Id = SERVERPART_ID.ToString(),
                                Name = SERVERPART_NAME,
                                CASHPAY_CURR = Math.Round(serverrows.Sum(n => n.Field<decimal?>("CASHPAY_CURR") ?? 0), 2),
                                TOTALCOUNT_CURR = Math.Round(serverrows.Sum(n => n.Field<decimal?>("TOTALCOUNT_CURR") ?? 0), 2),
                                TICKETCOUNT_CURR = Math.Round((decimal)serverrows.Sum(n => n.Field<decimal?>("TICKETCOUNT_CURR")), 2),
                                CASHPAY_MONTH = Math.Round((decimal)serverrows.Sum(n => n.Field<decimal?>("CASHPAY_MONTH")), 2),
                                TOTALCOUNT_MONTH = Math.Round((decimal)serverrows.Sum(n => n.Field<decimal?>("TOTALCOUNT_MONTH")), 2),
                                TICKETCOUNT_MONTH = Math.Round((decimal)serverrows.Sum(n => n.Field<decimal?>("TICKETCOUNT_MONTH")), 2),
                                CASHPAY_YEAR = Math.Round((decimal)serverrows.Sum(n => n.Field<decimal?>("CASHPAY_YEAR")), 2),
                                TOTALCOUNT_YEAR = Math.Round((decimal)serverrows.Sum(n => n.Field<decimal?>("TOTALCOUNT_YEAR")), 2),
                                TICKETCOUNT_YEAR = Math.Round((decimal)serverrows.Sum(n => n.Field<decimal?>("TICKETCOUNT_YEAR")), 2),
                                MOM_YEARASHPAY_MONTH = Math.Round((serverrows.Sum(n => n.Field<decimal?>("CASHPAY_MONTH")) > decimal.Zero ? (serverrows.Sum(n => n.Field<decimal?>("CASHPAY_CURR")) - serverrows.Sum(n => n.Field<decimal?>("CASHPAY_MONTH"))) * 100 / serverrows.Sum(n => n.Field<decimal?>("CASHPAY_MONTH")) : 0).Value, 2),
                                MOM_YEARASHPAY_YEAR = Math.Round((serverrows.Sum(n => n.Field<decimal?>("CASHPAY_YEAR")) > decimal.Zero ? (serverrows.Sum(n => n.Field<decimal?>("CASHPAY_CURR")) - serverrows.Sum(n => n.Field<decimal?>("CASHPAY_YEAR"))) * 100 / serverrows.Sum(n => n.Field<decimal?>("CASHPAY_YEAR")) : 0).Value, 2),
                                MOM_TOTALCOUNT_MONTH = Math.Round((serverrows.Sum(n => n.Field<decimal?>("TOTALCOUNT_MONTH")) > decimal.Zero ? (serverrows.Sum(n => n.Field<decimal?>("TOTALCOUNT_CURR")) - serverrows.Sum(n => n.Field<decimal?>("TOTALCOUNT_MONTH"))) * 100 / serverrows.Sum(n => n.Field<decimal?>("TOTALCOUNT_MONTH")) : 0).Value, 2),
                                MOM_TOTALCOUNT_YEAR = Math.Round((serverrows.Sum(n => n.Field<decimal?>("TOTALCOUNT_YEAR")) > decimal.Zero ? (serverrows.Sum(n => n.Field<decimal?>("TOTALCOUNT_CURR")) - serverrows.Sum(n => n.Field<decimal?>("TOTALCOUNT_YEAR"))) * 100 / serverrows.Sum(n => n.Field<decimal?>("TOTALCOUNT_YEAR")) : 0).Value, 2),
                                MOM_TICKETCOUNT_MONTH = Math.Round((serverrows.Sum(n => n.Field<decimal?>("TICKETCOUNT_MONTH")) > decimal.Zero ? (serverrows.Sum(n => n.Field<decimal?>("TICKETCOUNT_CURR")) - serverrows.Sum(n => n.Field<decimal?>("TICKETCOUNT_MONTH"))) * 100 / serverrows.Sum(n => n.Field<decimal?>("TICKETCOUNT_MONTH")) : 0).Value, 2),
                                MOM_TICKETCOUNT_YEAR = Math.Round((serverrows.Sum(n => n.Field<decimal?>("TICKETCOUNT_YEAR")) > decimal.Zero ? (serverrows.Sum(n => n.Field<decimal?>("TICKETCOUNT_CURR")) - serverrows.Sum(n => n.Field<decimal?>("TICKETCOUNT_YEAR"))) * 100 / serverrows.Sum(n => n.Field<decimal?>("TICKETCOUNT_YEAR")) : 0).Value, 2),
                            },
                            children = new List<NestingModel<RevenueYOYQOQModel>>()
                        };
                        // Days under a service area are matched by name rather than id. The keys
                        // are the numeric yyyyMMdd values as text, sorted descending; since they
                        // have equal length, this puts the newest day first.
                        List<KeyValuePair<string, string>> dic = dt.AsEnumerable()
                        .Where(w => w.Field<string>("TYPE_NAME") == SPREGIONTYPE_NAME && w.Field<string>("SERVERPART_NAME") == SERVERPART_NAME)
                        .Select(s => new KeyValuePair<string, string>(s.Field<decimal>("STATISTICS_DATE").ToString(), s.Field<decimal>("STATISTICS_DATE").ToString())).OrderByDescending(s => s.Key).Distinct().ToList();
                        foreach (KeyValuePair<string, string> SHOPNAME in dic)
                        {
                            // Each day node adds up all trades and business types of that service
                            // area on that date. Its Name is the raw yyyyMMdd text, not a
                            // formatted date.
                            List<DataRow> rs = dt.AsEnumerable()
                                .Where(w => w.Field<string>("TYPE_NAME") == SPREGIONTYPE_NAME && w.Field<string>("SERVERPART_NAME") == SERVERPART_NAME && w.Field<decimal>("STATISTICS_DATE").ToString() == SHOPNAME.Key).ToList();
                            // Day nodes carry only sums plus their region type and service area.
                            // Their percentage fields are not set here, and their children list is
                            // not created.
                            NestingModel<RevenueYOYQOQModel> n = new NestingModel<RevenueYOYQOQModel>
                            {
                                node = new RevenueYOYQOQModel
                                {
                                    Name = SHOPNAME.Value,
                                    SPREGIONTYPE_NAME = SPREGIONTYPE_NAME,
                                    SERVERPART_ID = SERVERPART_ID,
                                    SERVERPART_NAME = SERVERPART_NAME,
                                    CASHPAY_CURR = rs.Sum(s => s.Field<decimal?>("CASHPAY_CURR")),
                                    TOTALCOUNT_CURR = rs.Sum(s => s.Field<decimal?>("TOTALCOUNT_CURR")),
                                    TICKETCOUNT_CURR = rs.Sum(s => s.Field<decimal?>("TICKETCOUNT_CURR")),
                                    CASHPAY_MONTH = rs.Sum(s => s.Field<decimal?>("CASHPAY_MONTH")),
                                    TOTALCOUNT_MONTH = rs.Sum(s => s.Field<decimal?>("TOTALCOUNT_MONTH")),
                                    TICKETCOUNT_MONTH = rs.Sum(s => s.Field<decimal?>("TICKETCOUNT_MONTH")),
                                    CASHPAY_YEAR = rs.Sum(s => s.Field<decimal?>("CASHPAY_YEAR")),
                                    TOTALCOUNT_YEAR = rs.Sum(s => s.Field<decimal?>("TOTALCOUNT_YEAR")),
                                    TICKETCOUNT_YEAR = rs.Sum(s => s.Field<decimal?>("TICKETCOUNT_YEAR"))
                                }
                            };

                            child.children.Add(n);
                        }

                        node.children.Add(child);
                    }
                    // Type nodes are added in type index order, and the total below is built only
                    // from them.
                    data.Add(node);
                }
                //添加合计数据
                List<NestingModel<RevenueYOYQOQModel>> resDate = new List<NestingModel<RevenueYOYQOQModel>>();
                // The grand total adds up the type nodes' already-rounded sums. Nullable sums are
                // unwrapped with GetValueOrDefault or Value, and the percentages use the same
                // zero-prior rule.
                var dr = new NestingModel<RevenueYOYQOQModel> { node = new RevenueYOYQOQModel { Name = "合计", CASHPAY_CURR = data.Sum(n => n.node.CASHPAY_CURR), TOTALCOUNT_CURR = data.Sum(n => n.node.TOTALCOUNT_CURR), TICKETCOUNT_CURR = data.Sum(n => n.node.TICKETCOUNT_CURR), CASHPAY_MONTH = data.Sum(n => n.node.CASHPAY_MONTH).GetValueOrDefault(), TOTALCOUNT_MONTH = data.Sum(n => n.node.TOTALCOUNT_MONTH).GetValueOrDefault(), TICKETCOUNT_MONTH = data.Sum(n => n.node.TICKETCOUNT_MONTH).GetValueOrDefault(), CASHPAY_YEAR = data.Sum(n => n.node.CASHPAY_YEAR), TOTALCOUNT_YEAR = Math.Round(data.Sum(n => n.node.TOTALCOUNT_YEAR).Value, 2), TICKETCOUNT_YEAR = data.Sum(n => n.node.TICKETCOUNT_YEAR), MOM_YEARASHPAY_MONTH = Math.Round((data.Sum(n => n.node.CASHPAY_MONTH) > 0 ? (data.Sum(n => n.node.CASHPAY_CURR) - data.Sum(n => n.node.CASHPAY_MONTH)) * 100 / data.Sum(n => n.node.CASHPAY_MONTH) : 0).Value, 2), MOM_YEARASHPAY_YEAR = Math.Round((data.Sum(n => n.node.CASHPAY_YEAR) > 0 ? (data.Sum(n => n.node.CASHPAY_CURR) - data.Sum(n => n.node.CASHPAY_YEAR)) * 100 / data.Sum(n => n.node.CASHPAY_YEAR) : 0).Value, 2), MOM_TOTALCOUNT_MONTH = Math.Round((data.Sum(n => n.node.TOTALCOUNT_MONTH) > 0 ? (data.Sum(n => n.node.TOTALCOUNT_CURR) - data.Sum(n => n.node.TOTALCOUNT_MONTH)) * 100 / data.Sum(n => n.node.TOTALCOUNT_MONTH) : 0).Value, 2), MOM_TOTALCOUNT_YEAR = Math.Round((data.Sum(n => n.node.TOTALCOUNT_YEAR) > 0 ? (data.Sum(n => n.node.TOTALCOUNT_CURR) - data.Sum(n => n.node.TOTALCOUNT_YEAR)) * 100 / data.Sum(n => n.node.TOTALCOUNT_YEAR) : 0).Value, 2), MOM_TICKETCOUNT_MONTH = Math.Round((data.Sum(n => n.node.TICKETCOUNT_MONTH) > 0 ? (data.Sum(n => n.node.TICKETCOUNT_CURR) - data.Sum(n => n.node.TICKETCOUNT_MONTH)) * 100 / data.Sum(n => n.node.TICKETCOUNT_MONTH) : 0).Value, 2), MOM_TICKETCOUNT_YEAR = Math.Round((data.Sum(n => n.node.TICKETCOUNT_YEAR) > 0 ? (data.Sum(n => n.node.TICKETCOUNT_CURR) - data.Sum(n => n.node.TICKETCOUNT_YEAR)) * 100 / data.Sum(n => n.node.TICKETCOUNT_YEAR) : 0).Value, 2) }, children = new List<NestingModel<RevenueYOYQOQModel>>() };
                dr.children.AddRange(data);
                resDate.Add(dr);
                return resDate;
            }
        }

        /// <summary>
        /// Turns a comma-separated id string into a normalised numeric list for SQL IN clauses.
        /// Empty entries are dropped, and every other entry is trimmed and parsed with the
        /// invariant culture. For example, " 3, 05,,7" becomes "3,5,7". Any entry that is not a
        /// number throws FormatException.
        /// </summary>
        private static string ToRevenueNumberList(string values)
        {
            return string.Join(",", values.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => decimal.Parse(s.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
        }
    }
}
