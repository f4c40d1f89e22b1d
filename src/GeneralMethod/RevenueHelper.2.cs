/*
 * Builds a nested revenue report for a date range from a single Oracle query. With DataSourceType
 * 2 the query reads per-shop end-of-day account rows; otherwise it reads precomputed daily revenue
 * rows. The rows are filtered by serverpart or shop scope, trade, business type, transfer state
 * and keyword, and the resulting DataTable is folded into a tree. The root is a grand-total node
 * whose children are either one node per date (wrapType 0) or region-type nodes, which hold
 * serverpart nodes, which hold per-date nodes. Every node's figures come from SummaryMonthData
 * over the same table with a progressively narrower row filter. The local
 * SetServerpartRevenueDataByDate reads whatever DefaultView.RowFilter its caller set and leaves
 * that filter changed.
 */
using GARNETO.Common;
using GARNETO.Common.Common;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
  
    public partial class RevenueHelper
    {
        /// <summary>
        /// 获取收入统计日报数据
        /// </summary>
        /// <param name="ServerpartIds">区域ID</param>
        /// <param name="ServerpartShopIds">内场ID</param>
        /// <param name="StartDate">查询开始时间</param>
        /// <param name="EndDate">查询结束时间</param>
        /// <param name="DataSourceType">数据源类型</param>
        /// <param name="GroupByDaily">是否根据日期分组(数据源等于Daily时有效)</param>
        /// <param name="shopTrade">行业类型 1.餐饮；2.超市；3.娱乐</param>
        /// <param name="businessType">经营模式</param>
        /// <param name="targetSystem">对接系统状态 0.收银；1.企付通；</param>
        /// <param name="SearchKeyName">检索关键字名称</param>
        /// <param name="SearchKeyValue">检索关键字</param>
        /// <param name="wrapType">合并类型 0.按日；其他.按区域、服务区合并</param>
        public static List<NestingModel<RevenueStatisticsModel>> GetRevenueReportByDate(Transaction transaction,
            string ServerpartIds,
            string ServerpartShopIds,
            string StartDate,
            string EndDate,
            int DataSourceType,
            bool GroupByDaily,
            string shopNames = "",
            string shopTrade = "",
            string businessType = "",
            int? targetSystem = null,
            string SearchKeyName = "",
            string SearchKeyValue = "",
            int wrapType = 0)
        {
            // Returned empty when no rows survive the query and filters; otherwise it ends up
            // holding exactly one element, the grand-total node built below.
            List<NestingModel<RevenueStatisticsModel>> lstRevenueStatistics = new List<NestingModel<RevenueStatisticsModel>>();

            // Id lists and the trade and business-type lists are reduced to digits, commas and
            // hyphens before being concatenated into IN (...) clauses, e.g. "12, 34x" becomes
            // "12,34".
            ServerpartIds = KeepIdListChars(ServerpartIds);
            ServerpartShopIds = KeepIdListChars(ServerpartShopIds);
            shopTrade = KeepIdListChars(shopTrade);
            businessType = KeepIdListChars(businessType);
            // Single quotes are doubled because the keyword is placed inside quoted LIKE '%...%'
            // literals; a null keyword stays null, and the keyword search below is then skipped.
            SearchKeyValue = SearchKeyValue?.Replace("'", "''");

            var sql = "";
            var SearchWhere = "";
            DataTable dtRevenueData = null;

            #region 统计数据

            //根据营收日汇总统计
            if (DataSourceType == 2)
            {
                // Scope precedence: shop ids win over serverpart ids when both are given. With
                // neither, the always-false 1 = 2 makes the query return no rows, so the method
                // returns an empty list.
                if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
                {
                    SearchWhere = " AND B.SERVERPARTSHOP_ID IN (" + ServerpartShopIds + ")";
                }
                else if (!string.IsNullOrWhiteSpace(ServerpartIds))
                {
                    SearchWhere = " AND B.SERVERPART_ID IN (" + ServerpartIds + ")";
                }
                else
                {
                    SearchWhere = " AND 1 = 2";
                }

                if (!string.IsNullOrWhiteSpace(StartDate))
                {
                    SearchWhere += " AND A.STATISTICS_DATE >= TO_DATE('" + DateTime.Parse(StartDate).ToShortDateString() + "','YYYY/MM/DD')";
                }
                if (!string.IsNullOrWhiteSpace(EndDate))
                {
                    // Adding one day to the end date and using a strict less-than keeps rows
                    // stamped at any time during the end day itself.
                    SearchWhere += " AND A.STATISTICS_DATE < TO_DATE('" + DateTime.Parse(EndDate).ToShortDateString() + "','YYYY/MM/DD') + 1";
                }

                //行业类型
                if (!string.IsNullOrEmpty(shopTrade))
                {
                    SearchWhere += " AND B.SHOPTRADE IN (" + shopTrade + ")";
                }
                //经营模式
                if (!string.IsNullOrEmpty(businessType))
                {
                    SearchWhere += " AND B.BUSINESS_TYPE IN (" + businessType + ")";
                }
                //对接状态
                if (targetSystem != null)
                {
                    // Only the values 1 and 0 filter anything. 1 keeps shops with a positive
                    // TRANSFER_TYPE, and 0 keeps those whose TRANSFER_TYPE is 0 or null; any other
                    // value adds no condition.
                    if (targetSystem.Value == 1)
                    {
                        SearchWhere += " AND B.TRANSFER_TYPE > 0";
                    }
                    else if (targetSystem.Value == 0)
                    {
                        SearchWhere += " AND NVL(B.TRANSFER_TYPE,0) = 0";
                    }
                }
                //检索条件
                if (!string.IsNullOrWhiteSpace(SearchKeyName) && !string.IsNullOrWhiteSpace(SearchKeyValue))
                {
                    var SearchCondition = "";
                    // SearchKeyName is a comma list of field keys compared exactly, without
                    // trimming, and unknown keys are ignored. Matches are ORed together and then
                    // ANDed into the filter, e.g. "Shop,Brand" with value x gives (B.SHOPNAME LIKE
                    // '%x%' OR B.BRAND_NAME LIKE '%x%').
                    string[] arrSearchKeyName = SearchKeyName.Split(',');
                    foreach (string KeyName in arrSearchKeyName)
                    {
                        switch (KeyName)
                        {
                            case "MerchantName": SearchCondition += (SearchCondition == "" ? "" : " OR ") + "B.SELLER_NAME LIKE '%" + SearchKeyValue + "%'"; break;
                            case "Brand": SearchCondition += (SearchCondition == "" ? "" : " OR ") + "B.BRAND_NAME LIKE '%" + SearchKeyValue + "%'"; break;
                            case "Shop": SearchCondition += (SearchCondition == "" ? "" : " OR ") + "B.SHOPNAME LIKE '%" + SearchKeyValue + "%'"; break;
                            case "Serverpart": SearchCondition += (SearchCondition == "" ? "" : " OR ") + "B.SERVERPART_NAME LIKE '%" + SearchKeyValue + "%'"; break;
                        }
                    }
                    // If every key was unknown, the condition stays empty and no keyword filter is
                    // added.
                    if (SearchCondition != "")
                    {
                        SearchWhere += " AND (" + SearchCondition + ")";
                    }
                }
                // Aggregates end-of-day rows per region type, serverpart, trade, business type,
                // shop short name and date. Each amount is also split into an _A column for
                // SHOPREGION below 30 and a _B column for 30 and above. SUPPLEMENT_* columns count
                // and sum rows with OPERATE_TYPE -1. Cash and mobile totals add their NVL'd
                // correction columns, while the LESS/MORE difference columns are fixed at 0 here.
                // {0} is the filter; {1} and {2} add the truncated date when GroupByDaily is set.
                sql = string.Format(@"SELECT {1}
                        C.SPREGIONTYPE_ID,C.SPREGIONTYPE_NAME,C.SPREGIONTYPE_INDEX,
                        C.SERVERPART_ID,C.SERVERPART_NAME,C.SERVERPART_CODE,
                        B.SHOPTRADE,A.BUSINESS_TYPE,B.SHOPSHORTNAME,0 AS TRANSFER_TYPE,
                        SUM(A.CASHPAY) AS REVENUEDAILY_AMOUNT,SUM(A.TICKETCOUNT) AS TICKET_COUNT,
                        SUM(A.TOTALCOUNT) AS TOTAL_COUNT,SUM(A.TOTALOFFAMOUNT) AS TOTALOFF_AMOUNT,

                        SUM(A.CASHPAY) AS REVENUE_AMOUNT,
                        SUM(A.CASH + NVL(A.CASH_CORRECT,0)) AS CASHPAY_AMOUNT,
                        SUM(A.DIFFERENT_PRICE) AS DIFFERENT_AMOUNT,
                        0 AS DIFFERENT_AMOUNT_LESS,0 AS DIFFERENT_AMOUNT_MORE,
                        SUM(A.TICKETBILL + A.OTHERPAY + NVL(A.MOBILE_CORRECT,0)) AS MOBILEPAY_AMOUNT,
                        SUM(A.COSTBILL) AS COSTBILL_AMOUNT,SUM(A.CREDITCARD) AS INTERNALPAY_AMOUNT,
                        SUM(A.VIPPERSON) AS YFHD_AMOUNT,SUM(A.CORRECT_AMOUNT) AS CORRECT_AMOUNT,
                        SUM(A.MOBILE_CORRECT) AS MOBILE_CORRECT,SUM(A.CASH_CORRECT) AS CASH_CORRECT,

                        SUM(CASE WHEN B.SHOPREGION < 30 THEN A.CASHPAY END) AS REVENUE_AMOUNT_A,
                        SUM(CASE WHEN B.SHOPREGION < 30 THEN A.CASH + NVL(A.CASH_CORRECT,0) END) AS CASHPAY_AMOUNT_A,
                        0 AS DIFFERENT_AMOUNT_LESS_A,0 AS DIFFERENT_AMOUNT_MORE_A,
                        SUM(CASE WHEN B.SHOPREGION < 30 THEN A.DIFFERENT_PRICE END) AS DIFFERENT_AMOUNT_A,
                        SUM(CASE WHEN B.SHOPREGION < 30 THEN A.TICKETBILL + A.OTHERPAY + 
                            NVL(A.MOBILE_CORRECT,0) END) AS MOBILEPAY_AMOUNT_A,
                        SUM(CASE WHEN B.SHOPREGION < 30 THEN A.COSTBILL END) AS COSTBILL_AMOUNT_A,
                        SUM(CASE WHEN B.SHOPREGION < 30 THEN A.CREDITCARD END) AS INTERNALPAY_AMOUNT_A,
                        SUM(CASE WHEN B.SHOPREGION < 30 THEN A.VIPPERSON END) AS YFHD_AMOUNT_A,

                        SUM(CASE WHEN B.SHOPREGION < 30 THEN A.CORRECT_AMOUNT END) AS CORRECT_AMOUNT_A,
                        SUM(CASE WHEN B.SHOPREGION < 30 THEN A.MOBILE_CORRECT END) AS MOBILE_CORRECT_A,
                        SUM(CASE WHEN B.SHOPREGION < 30 THEN A.CASH_CORRECT END) AS CASH_CORRECT_A,

                        SUM(CASE WHEN B.SHOPREGION >= 30 THEN A.CASHPAY END) AS REVENUE_AMOUNT_B,
                        SUM(CASE WHEN B.SHOPREGION >= 30 THEN A.CASH + NVL(A.CASH_CORRECT,0) END) AS CASHPAY_AMOUNT_B,
                        0 AS DIFFERENT_AMOUNT_LESS_B,0 AS DIFFERENT_AMOUNT_MORE_B,
                        SUM(CASE WHEN B.SHOPREGION >= 30 THEN A.DIFFERENT_PRICE END) AS DIFFERENT_AMOUNT_B,
                        SUM(CASE WHEN B.SHOPREGION >= 30 THEN A.TICKETBILL + A.OTHERPAY + 
                            NVL(A.MOBILE_CORRECT,0) END) AS MOBILEPAY_AMOUNT_B,
                        SUM(CASE WHEN B.SHOPREGION >= 30 THEN A.COSTBILL END) AS COSTBILL_AMOUNT_B,
                        SUM(CASE WHEN B.SHOPREGION >= 30 THEN A.CREDITCARD END) AS INTERNALPAY_AMOUNT_B,
                        SUM(CASE WHEN B.SHOPREGION >= 30 THEN A.VIPPERSON END) AS YFHD_AMOUNT_B,

                        SUM(CASE WHEN B.SHOPREGION >= 30 THEN A.CORRECT_AMOUNT END) AS CORRECT_AMOUNT_B,
                        SUM(CASE WHEN B.SHOPREGION >= 30 THEN A.MOBILE_CORRECT END) AS MOBILE_CORRECT_B,
                        SUM(CASE WHEN B.SHOPREGION >= 30 THEN A.CASH_CORRECT END) AS CASH_CORRECT_B,

                        ',' || WM_CONCAT(DISTINCT B.SERVERPARTSHOP_ID) || ',' AS RELATESHOP_ID,
                        WM_CONCAT(DISTINCT B.SERVERPARTSHOP_ID) AS SERVERPARTSHOP_ID,
                        TO_CHAR(A.STATISTICS_DATE,'YYYYMMDD') AS STATISTICS_DATE,
                        COUNT(CASE WHEN A.OPERATE_TYPE = -1 THEN 1 END) AS SUPPLEMENT_COUNT,
                        COUNT(CASE WHEN B.SHOPREGION < 30 AND A.OPERATE_TYPE = -1 THEN 1 END) AS SUPPLEMENT_COUNT_A,
                        COUNT(CASE WHEN B.SHOPREGION >= 30 AND A.OPERATE_TYPE = -1 THEN 1 END) AS SUPPLEMENT_COUNT_B,
                        SUM(CASE WHEN A.OPERATE_TYPE = -1 THEN A.CASHPAY END) AS SUPPLEMENT_AMOUNT,
                        SUM(CASE WHEN B.SHOPREGION < 30 AND A.OPERATE_TYPE = -1 THEN A.CASHPAY END) AS SUPPLEMENT_AMOUNT_A,
                        SUM(CASE WHEN B.SHOPREGION >= 30 AND A.OPERATE_TYPE = -1 THEN A.CASHPAY END) AS SUPPLEMENT_AMOUNT_B 
                    FROM 
                        HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY A,
	                    HIGHWAY_STORAGE.T_SERVERPARTSHOP B,
	                    HIGHWAY_STORAGE.T_SERVERPART C 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID AND A.SHOPCODE = B.SHOPCODE AND 
                        A.SERVERPART_ID = C.SERVERPART_ID AND A.VALID = 1{0} 
                    GROUP BY 
                        {2}C.SPREGIONTYPE_ID,C.SPREGIONTYPE_NAME,C.SPREGIONTYPE_INDEX,
                        C.SERVERPART_ID,C.SERVERPART_NAME,C.SERVERPART_CODE,
                        B.SHOPTRADE,A.BUSINESS_TYPE,B.SHOPSHORTNAME,A.STATISTICS_DATE", SearchWhere,
                   GroupByDaily ? "TRUNC(A.STATISTICS_DATE) AS STATISTICS_DATE," : "",
                   GroupByDaily ? "TRUNC(A.STATISTICS_DATE)," : "");

                // Both branches alias their columns to shared names (REVENUE_AMOUNT,
                // CASHPAY_AMOUNT_A, RELATESHOP_ID, STATISTICS_DATE and so on). The tree-building
                // code after the branch reads those names regardless of source.
                dtRevenueData = new SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT(transaction).ExecuteDataTable(sql, null);
            }
            //按日统计数据
            else
            {
                // BasicSearchWhere is the unprefixed scope condition reused later to load the shop
                // table. ShopSearchWhere collects conditions that can only be checked against
                // individual shop rows.
                string BasicSearchWhere;
                string ShopSearchWhere = "";
                if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
                {
                    // With shop ids, the daily rows are not filtered by shop directly. The ids go
                    // into the EXISTS subquery, and the rows are narrowed further after the query
                    // by matching RELATESHOP_ID.
                    BasicSearchWhere = "SERVERPARTSHOP_ID IN (" + ServerpartShopIds + ")";
                    ShopSearchWhere = " AND C.SERVERPARTSHOP_ID IN (" + ServerpartShopIds + ") ";
                }
                else if (!string.IsNullOrWhiteSpace(ServerpartIds))
                {
                    BasicSearchWhere = "SERVERPART_ID IN (" + ServerpartIds + ")";
                    SearchWhere += " AND B." + BasicSearchWhere;
                }
                else
                {
                    BasicSearchWhere = "1 = 2";
                    SearchWhere += " AND 1 = 2";
                }
                if (!string.IsNullOrWhiteSpace(StartDate))
                {
                    // Daily dates are compared as yyyyMMdd numbers, so both bounds are inclusive
                    // whole days.
                    SearchWhere += " AND A.STATISTICS_DATE >= " + DateTime.Parse(StartDate).ToString("yyyyMMdd");
                }
                if (!string.IsNullOrWhiteSpace(EndDate))
                {
                    SearchWhere += " AND A.STATISTICS_DATE <= " + DateTime.Parse(EndDate).ToString("yyyyMMdd");
                }
                //行业类型
                if (!string.IsNullOrEmpty(shopTrade))
                {
                    SearchWhere += " AND A.SHOPTRADE IN (" + shopTrade + ")";
                }
                //经营模式
                if (!string.IsNullOrEmpty(businessType))
                {
                    SearchWhere += " AND A.BUSINESS_TYPE IN (" + businessType + ")";
                }
                //对接状态
                if (targetSystem != null)
                {
                    // Transfer state is a shop column, so in this branch it goes into the shop
                    // subquery rather than onto the daily rows.
                    if (targetSystem.Value == 1)
                    {
                        ShopSearchWhere += " AND C.TRANSFER_TYPE > 0";
                    }
                    else if (targetSystem.Value == 0)
                    {
                        ShopSearchWhere += " AND NVL(C.TRANSFER_TYPE,0) = 0";
                    }
                }
                //检索条件
                if (!string.IsNullOrWhiteSpace(SearchKeyName) && !string.IsNullOrWhiteSpace(SearchKeyValue))
                {
                    var SearchCondition = "";
                    string[] arrSearchKeyName = SearchKeyName.Split(',');
                    foreach (string KeyName in arrSearchKeyName)
                    {
                        switch (KeyName)
                        {
                            // Same key handling as the end-of-day branch, but aimed at the shop
                            // alias C inside the EXISTS subquery.
                            case "MerchantName": SearchCondition += (SearchCondition == "" ? "" : " OR ") + "C.SELLER_NAME LIKE '%" + SearchKeyValue + "%'"; break;
                            case "Brand": SearchCondition += (SearchCondition == "" ? "" : " OR ") + "C.BRAND_NAME LIKE '%" + SearchKeyValue + "%'"; break;
                            case "Shop": SearchCondition += (SearchCondition == "" ? "" : " OR ") + "C.SHOPNAME LIKE '%" + SearchKeyValue + "%'"; break;
                            case "Serverpart": SearchCondition += (SearchCondition == "" ? "" : " OR ") + "C.SERVERPART_NAME LIKE '%" + SearchKeyValue + "%'"; break;
                        }
                    }
                    if (SearchCondition != "")
                    {
                        ShopSearchWhere += " AND (" + SearchCondition + ")";
                    }
                }
                // A daily row survives only if at least one shop with the same serverpart and shop
                // trade meets every shop-level condition. With no shop-level conditions, the
                // subquery is omitted entirely.
                if (!string.IsNullOrWhiteSpace(ShopSearchWhere))
                {
                    SearchWhere += " AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP C WHERE "
                        + " A.SERVERPART_ID = C.SERVERPART_ID AND A.SHOPTRADE = C.SHOPTRADE " + ShopSearchWhere + ")";
                }
                // Reads daily rows and takes region data from T_SERVERPART. COSTBILL, INTERNALPAY,
                // YFHD and the LESS/MORE difference totals are rebuilt from their _A and _B halves
                // with NVL, so a missing half counts as 0. SHOPSHORTNAME and TRANSFER_TYPE are
                // selected as empty placeholders and filled from the shop table further down.
                // RELATESHOP_ID wraps the shop id list in commas.
                sql = @"SELECT 
                        B.SPREGIONTYPE_ID,B.SPREGIONTYPE_NAME,B.SPREGIONTYPE_INDEX,B.SERVERPART_INDEX,
                        B.SERVERPART_ID,B.SERVERPART_NAME,B.SERVERPART_CODE,A.STATISTICS_DATE,
                        A.SHOPTRADE,A.BUSINESS_TYPE,'' AS SHOPSHORTNAME,'' AS TRANSFER_TYPE,
                        A.TOTAL_COUNT,A.TICKET_COUNT,A.TOTALOFF_AMOUNT,A.REVENUEDAILY_AMOUNT,
                        A.REVENUE_AMOUNT,A.MOBILEPAY_AMOUNT,A.CASHPAY_AMOUNT,A.OTHERPAY_AMOUNT,A.DIFFERENT_AMOUNT,

                        NVL(A.DIFFERENT_AMOUNT_LESS_A,0) + NVL(A.DIFFERENT_AMOUNT_LESS_B,0) AS DIFFERENT_AMOUNT_LESS,
                        NVL(A.DIFFERENT_AMOUNT_MORE_A,0) + NVL(A.DIFFERENT_AMOUNT_MORE_B,0) AS DIFFERENT_AMOUNT_MORE,
                        NVL(A.COSTBILL_AMOUNT_A,0) + NVL(A.COSTBILL_AMOUNT_B,0) AS COSTBILL_AMOUNT,
                        NVL(A.INTERNALPAY_AMOUNT_A,0) + NVL(A.INTERNALPAY_AMOUNT_B,0) AS INTERNALPAY_AMOUNT,
                        NVL(A.YFHD_AMOUNT_A,0) + NVL(A.YFHD_AMOUNT_B,0) AS YFHD_AMOUNT,

                        A.DIFFERENT_AMOUNT_LESS_A,A.DIFFERENT_AMOUNT_LESS_B,
                        A.DIFFERENT_AMOUNT_MORE_A,A.DIFFERENT_AMOUNT_MORE_B,
                        A.REVENUE_AMOUNT_A,A.MOBILEPAY_AMOUNT_A,A.CASHPAY_AMOUNT_A,A.OTHERPAY_AMOUNT_A,A.DIFFERENT_AMOUNT_A,
                        A.REVENUE_AMOUNT_B,A.MOBILEPAY_AMOUNT_B,A.CASHPAY_AMOUNT_B,A.OTHERPAY_AMOUNT_B,A.DIFFERENT_AMOUNT_B,
                        A.COSTBILL_AMOUNT_A,A.INTERNALPAY_AMOUNT_A,A.YFHD_AMOUNT_A,
                        A.COSTBILL_AMOUNT_B,A.INTERNALPAY_AMOUNT_B,A.YFHD_AMOUNT_B,
                        ',' || A.SERVERPARTSHOP_ID || ',' AS RELATESHOP_ID,A.SERVERPARTSHOP_ID,
                        TO_CHAR(A.STATISTICS_DATE) AS STATISTICS_DATE
                    FROM 
                        PLATFORM_DASHBOARD.T_REVENUEDAILY A,
	                    HIGHWAY_STORAGE.T_SERVERPART B 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID AND A.REVENUEDAILY_STATE = 1 " + SearchWhere + " ";
                dtRevenueData = new SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT(transaction).ExecuteDataTable(sql, null);

                // The EXISTS test matched only by serverpart and trade, so rows for other shops of
                // the same trade can remain. This pass removes every row whose shop list shares no
                // id with ServerpartShopIds.
                if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
                {
                    string SearchNotInShop = "";
                    foreach (string ShopId in ServerpartShopIds.Split(','))
                    {
                        // Each id is wrapped in commas so that only whole list entries match. For
                        // ids 5,7 the filter is RELATESHOP_ID not like '%,5,%' and RELATESHOP_ID
                        // not like '%,7,%', so ',3,7,' stays, ',3,4,' is removed, and ',15,' does
                        // not count as containing 5.
                        SearchNotInShop += (SearchNotInShop == "" ? "" : " and ") + "RELATESHOP_ID not like '%," + ShopId + ",%'";
                    }
                    // Select returns an array, so removing rows while iterating it does not
                    // disturb the loop.
                    foreach (DataRow dr in dtRevenueData.Select(SearchNotInShop))
                    {
                        dtRevenueData.Rows.Remove(dr);
                    }
                }

                if (dtRevenueData.Rows.Count > 0)
                {
                    // Loads the shops in the same scope (every shop of the given serverparts, or
                    // just the requested shops) to fill the placeholder columns.
                    DataTable dtShop = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP(transaction).FillDataTable("WHERE " + BasicSearchWhere, null);
                    foreach (DataRow dr in dtRevenueData.Select("SERVERPARTSHOP_ID is not null"))
                    {
                        string ShopWhere = string.Format("SERVERPARTSHOP_ID in ({0})", dr["SERVERPARTSHOP_ID"]);
                        // SHOPSHORTNAME becomes the joined short names of the row's shops, and
                        // TRANSFER_TYPE becomes their minimum. CopyToDataTable needs at least one
                        // matching shop row.
                        dr["SHOPSHORTNAME"] = CommonHelper.JoinStrFromDataTable(dtShop.Select(ShopWhere).CopyToDataTable(), "SHOPSHORTNAME");
                        dr["TRANSFER_TYPE"] = dtShop.Compute("min(TRANSFER_TYPE)", ShopWhere);
                    }
                }
            }

            // Applies to both sources after the query. shopNames "a,b" becomes SHOPSHORTNAME in
            // ('a','b'), an exact match on the whole column value, and the filtered view replaces
            // the table.
            if (!string.IsNullOrEmpty(shopNames))
            {
                dtRevenueData.DefaultView.RowFilter = "SHOPSHORTNAME in ('" + shopNames.Replace("'", "''").Replace(",", "','") + "')";
                dtRevenueData = dtRevenueData.DefaultView.ToTable();
            }

            if (dtRevenueData.Rows.Count == 0)
            {
                return lstRevenueStatistics;
            }

            // Root of the tree: Serverpart_ID 0 and the label 合计 mark the grand total, and the
            // empty filter passed to SummaryMonthData below covers every remaining row.
            NestingModel<RevenueStatisticsModel> TotalRevenue = new NestingModel<RevenueStatisticsModel>
            {
                node = new RevenueStatisticsModel
                {
                    Serverpart_ID = 0,
                    Serverpart_Name = "合计",
                    Shop_Count = 0
                },
                children = new List<NestingModel<RevenueStatisticsModel>>()
            };

            SummaryMonthData(TotalRevenue.node, dtRevenueData, "");

            // 按日期排序
            if (wrapType == 0)
            {
                // One child per distinct STATISTICS_DATE, newest first; each date node's figures
                // come from that date's rows only.
                foreach (DataRow dr in dtRevenueData.DefaultView.ToTable(true, new string[] { "STATISTICS_DATE" }).Select("", " STATISTICS_DATE DESC "))
                {
                    NestingModel<RevenueStatisticsModel> RegionRevenue = new NestingModel<RevenueStatisticsModel>
                    {
                        node = new RevenueStatisticsModel
                        {
                            Serverpart_Name = dr[0].ToString().TranslateDateTime().TryParseToDateTime().Value.ToString("yyyy-MM-dd"),
                            Statistics_Date = dr[0].ToString().TranslateDateTime().TryParseToDateTime().Value.ToString("yyyy-MM-dd"),
                            Shop_Count = CommonHelper.JoinStrFromDataTable(dtRevenueData, "SERVERPARTSHOP_ID").Split(',').Distinct().Count()
                        },
                        children = new List<NestingModel<RevenueStatisticsModel>>()
                    };
                    var WhereCase = "STATISTICS_DATE = " + dr[0]?.ToString();

                    SummaryMonthData(RegionRevenue.node, dtRevenueData, WhereCase);
                    TotalRevenue.children.Add(RegionRevenue);
                }
            }
            else
            {
                // 按区域类型进行分组
                DataRow[] drRegion = dtRevenueData.DefaultView.ToTable(true, new string[] { "SPREGIONTYPE_ID", "SPREGIONTYPE_NAME", "SPREGIONTYPE_INDEX" }).Select("SPREGIONTYPE_ID is not null", "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID");

                // Region types come from distinct rows ordered by SPREGIONTYPE_INDEX and then id.
                // Rows without a region type are left for the block after this loop.
                foreach (DataRow dr in drRegion)
                {
                    NestingModel<RevenueStatisticsModel> RegionRevenue = new NestingModel<RevenueStatisticsModel>
                    {
                        node = new RevenueStatisticsModel
                        {
                            Serverpart_ID = dr[0].TryParseToInt(),
                            Serverpart_Name = dr[1].ToString(),
                            TotalRevenue = new RevenueDetailModel()
                        },
                        children = new List<NestingModel<RevenueStatisticsModel>>()
                    };
                    var WhereCase = "SPREGIONTYPE_ID = " + dr[0]?.ToString();

                    SummaryMonthData(RegionRevenue.node, dtRevenueData, WhereCase);

                    // The view filter must be set to this region before
                    // SetServerpartRevenueDataByDate runs, because that function takes its
                    // serverpart list from the current DefaultView.
                    dtRevenueData.DefaultView.RowFilter = "SPREGIONTYPE_ID = " + dr[0]?.ToString();

                    // 按区域与日期进行分组
                    SetServerpartRevenueDataByDate(RegionRevenue);

                    // 区域商铺合计
                    RegionRevenue.node.Shop_Count = RegionRevenue.children.Sum(o => o.node.Shop_Count);

                    // The region's Shop_Count, set just above, is the plain sum of its
                    // serverparts' counts.
                    TotalRevenue.children.Add(RegionRevenue);
                }

                // Serverparts whose rows have no region type are attached straight under the total
                // node, beside the region nodes.
                if (dtRevenueData.Select("SPREGIONTYPE_ID is null").Length > 0)
                {
                    dtRevenueData.DefaultView.RowFilter = "SPREGIONTYPE_ID is null";
                    SetServerpartRevenueDataByDate(TotalRevenue);
                }
            }

            #endregion

            // Only one top-level node is ever returned; the list just wraps it.
            lstRevenueStatistics.Add(TotalRevenue);

            return lstRevenueStatistics;

            // Local function sharing dtRevenueData with the method. It groups the rows visible
            // through the current DefaultView by serverpart, ordered by SERVERPART_CODE, and adds
            // one child per serverpart holding one node per date. It overwrites RowFilter as it
            // goes, so each caller sets the filter again before calling.
            void SetServerpartRevenueDataByDate(NestingModel<RevenueStatisticsModel> RegionRevenue)
            {
                string WhereCase = "";
                // The distinct serverpart list is taken once, under the caller's filter, before
                // the loop replaces that filter.
                foreach (DataRow br in dtRevenueData.DefaultView.ToTable(true, new string[] { "SERVERPART_ID", "SERVERPART_NAME", "SERVERPART_CODE" }).Select("", "SERVERPART_CODE"))
                {
                    WhereCase = "SERVERPART_ID = " + br["SERVERPART_ID"]?.ToString();
                    // Narrowing the view to one serverpart makes the date loop below list only
                    // that serverpart's dates.
                    dtRevenueData.DefaultView.RowFilter = WhereCase;

                    // Shop_Count splits the serverpart's joined SERVERPARTSHOP_ID values on commas
                    // and counts distinct ids, e.g. rows '3,4' and '4,5' give 3 shops.
                    NestingModel<RevenueStatisticsModel> ServerpartRevenue = new NestingModel<RevenueStatisticsModel>
                    {
                        node = new RevenueStatisticsModel
                        {
                            Serverpart_ID = br["SERVERPART_ID"].TryParseToInt(),
                            Serverpart_Name = br["SERVERPART_NAME"].ToString(),
                            Shop_Count = CommonHelper.JoinStrFromDataTable(dtRevenueData.Select(WhereCase).CopyToDataTable(), "SERVERPARTSHOP_ID").Split(',').ToArray().Distinct().Count()
                        },
                        children = new List<NestingModel<RevenueStatisticsModel>>()
                    };

                    // 计算指定区域合计
                    SummaryMonthData(ServerpartRevenue.node, dtRevenueData, WhereCase);

                    // 按区域和日期分组，取营收日数据
                    foreach (DataRow dr in dtRevenueData.DefaultView.ToTable(true, new string[] { "STATISTICS_DATE" }).Select("", "STATISTICS_DATE DESC"))
                    {
                        // Date nodes are filtered by both serverpart and date, so each leaf totals
                        // one serverpart on one day.
                        WhereCase = "SERVERPART_ID = " + br["SERVERPART_ID"]?.ToString() + " and STATISTICS_DATE = " + dr["STATISTICS_DATE"]?.ToString();
                        NestingModel<RevenueStatisticsModel> MonthRevenue = new NestingModel<RevenueStatisticsModel>
                        {
                            node = new RevenueStatisticsModel
                            {
                                Serverpart_ID = br["SERVERPART_ID"].TryParseToInt(),
                                Serverpart_Name = br["SERVERPART_NAME"].ToString(),
                                Statistics_Date = DateTime.Parse(dr["STATISTICS_DATE"].ToString().TranslateDateTime()).ToString("yyyy-MM-dd"),
                            },
                        };
                        MonthRevenue.node.TotalRevenue = new RevenueDetailModel();
                        // 计算指定月份报表数据汇总
                        SummaryMonthData(MonthRevenue.node, dtRevenueData, WhereCase);
                        ServerpartRevenue.children.Add(MonthRevenue);
                    }
                    // The serverpart node and its date children go under whichever parent was
                    // passed in: a region node or the grand total.
                    RegionRevenue.children.Add(ServerpartRevenue);
                }
            }
        }

        /// <summary>
        /// Keeps only digits, commas and hyphens and drops spaces and every other character, e.g.
        /// "1, 2;3" gives "1,23". Null or empty input is returned unchanged.
        /// </summary>
        private static string KeepIdListChars(string ids)
        {
            return string.IsNullOrEmpty(ids) ? ids : new string(ids.Where(c => char.IsDigit(c) || c == ',' || c == '-').ToArray());
        }
    }
}
