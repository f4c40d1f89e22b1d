/*
 * Runs aggregated revenue queries against one of two Oracle sources and returns the rows as a
 * DataTable. When DataSourceType is 2, daily end-account records are joined to the shop and
 * service-area tables. Otherwise, pre-aggregated dashboard daily revenue rows are used, then
 * filtered and filled in memory with shop short names and transfer types. Both paths then attach
 * the merchant of the latest valid business project that shares a shop with each row.
 * ToNumericIdList rewrites every ID list before it is pasted into SQL, and GetCurTotalRevenue sums
 * the rows returned by GetCurShopRevenueData.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.HighWay.SellData.Model;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Model;
using SuperMap.RealEstate.HighWay.Storage.Interface;
using HZQR.Common;
using SuperMap.RealEstate.HighWay.SellData.Interface;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 共公方法
    /// </summary>
    public partial class RevenueHelper
    {
        /// <summary>
        /// 获取营业额数据（已关转统数据）
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartIds"></param>
        /// <param name="ServerpartShopIds"></param>      
        /// <param name="StartDate">开始时间</param>
        /// <param name="EndDate">结束时间</param>
        /// <param name="DataSourceType">数据来源 2：关转统数据，其他：营业额统计数据</param>
        /// <param name="GroupByDaily">true按日统计，false总统计</param> 
        /// <returns></returns>
        public static DataTable GetRevenueSolidData(Transaction transaction, string ServerpartIds, string ServerpartShopIds, string StartDate, string EndDate, int DataSourceType, bool GroupByDaily = false, string shopNames = "", string shopTrade = "", string businessType = "", int? targetSystem = null, string SearchKeyName = "", string SearchKeyValue = "")
        {
            string strSql;
            DataTable rtDt;

            // Doubling each apostrophe lets these values sit inside single-quoted SQL literals
            // without ending them early, so O'Neil becomes O''Neil.
            SearchKeyValue = SearchKeyValue?.Replace("'", "''");
            shopNames = shopNames?.Replace("'", "''");
            // Every ID list is parsed and re-joined here, before any SQL is built, so a
            // non-numeric entry throws at this point instead of reaching the query text.
            ServerpartIds = ToNumericIdList(ServerpartIds);
            ServerpartShopIds = ToNumericIdList(ServerpartShopIds);
            shopTrade = ToNumericIdList(shopTrade);
            businessType = ToNumericIdList(businessType);

            #region 条件

            // Each fragment added later starts with " AND" because it is placed after the fixed
            // join conditions of either query.
            string strWhere = "";

            #endregion

            #region 关转统
            // Only the value 2 selects the end-account source; 0, 1, -1 and every other value take
            // the dashboard branch.
            if (DataSourceType == 2)
            {
                // Shop IDs take precedence: when both lists are given, ServerpartIds is ignored in
                // this branch.
                if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
                {
                    strWhere = " AND B.SERVERPARTSHOP_ID IN (" + ServerpartShopIds + ")";
                }
                else if (!string.IsNullOrWhiteSpace(ServerpartIds))
                {
                    strWhere = " AND B.SERVERPART_ID IN (" + ServerpartIds + ")";
                }
                else
                {
                    // With neither list given, "1 = 2" makes the query return no rows instead of
                    // every service area.
                    strWhere = " AND 1 = 2";
                }

                if (!string.IsNullOrWhiteSpace(StartDate))
                {
                    // The date text comes from the current culture's short date pattern and is
                    // read back with the YYYY/MM/DD mask, so the two must agree in field order.
                    strWhere += " AND A.STATISTICS_DATE >= TO_DATE('" + DateTime.Parse(StartDate).ToShortDateString() + "','YYYY/MM/DD')";
                }
                if (!string.IsNullOrWhiteSpace(EndDate))
                {
                    // Adding one day in SQL and comparing with "<" keeps every time of day on
                    // EndDate, so the end of the range is inclusive.
                    strWhere += " AND A.STATISTICS_DATE < TO_DATE('" + DateTime.Parse(EndDate).ToShortDateString() + "','YYYY/MM/DD')" + " + 1";
                }
                if (!string.IsNullOrEmpty(shopTrade))
                {
                    strWhere += " AND B.SHOPTRADE IN (" + shopTrade + ")";
                }
                if (!string.IsNullOrEmpty(businessType))
                {
                    strWhere += " AND B.BUSINESS_TYPE IN (" + businessType + ")";
                }
                // 1 keeps shops with a positive TRANSFER_TYPE, 0 keeps shops where it is null or
                // zero, and any other value adds no condition.
                if (targetSystem != null)
                {
                    if (targetSystem == 1)
                    {
                        strWhere += " AND B.TRANSFER_TYPE > 0";
                    }
                    else if (targetSystem == 0)
                    {
                        strWhere += " AND NVL(B.TRANSFER_TYPE,0) = 0";
                    }
                }
                // The terms for each recognised key name are joined with OR, and that group is
                // joined to the rest with AND. Unknown names are skipped. While this branch is
                // taken, shopNames is used only through the "Shop" key.
                if (!string.IsNullOrWhiteSpace(SearchKeyName) && !string.IsNullOrWhiteSpace(SearchKeyValue))
                {
                    string SearchKeySql = "";
                    foreach (string sn in SearchKeyName.Split(','))
                    {
                        switch (sn)
                        {
                            case "MerchantName":
                                // The ternary inserts " OR " only between terms, never before the
                                // first one.
                                SearchKeySql += (SearchKeySql == "" ? "" : " OR ") + "B.SELLER_NAME LIKE '%" + SearchKeyValue + "%'";
                                break;
                            case "Brand":
                                SearchKeySql += (SearchKeySql == "" ? "" : " OR ") + "B.BRAND_NAME LIKE '%" + SearchKeyValue + "%'";
                                break;
                            case "Shop":
                                if (!string.IsNullOrEmpty(shopNames))
                                {
                                    SearchKeySql += (SearchKeySql == "" ? "" : " OR ") + "B.SHOPSHORTNAME IN ('" + shopNames.Replace(",", "','") + "')";
                                }
                                // A comma in SearchKeyValue switches from a fuzzy match on
                                // SHOPNAME to an exact match on SHOPSHORTNAME, so "A,B" becomes
                                // SHOPSHORTNAME IN ('A','B').
                                SearchKeySql += (SearchKeySql == "" ? "" : " OR ") + (SearchKeyValue.Split(',').Length > 1 ? "B.SHOPSHORTNAME IN ('" + SearchKeyValue.Replace(",", "','") + "')" : "B.SHOPNAME LIKE '%" + SearchKeyValue + "%'");
                                break;
                            case "Serverpart":
                                SearchKeySql += (SearchKeySql == "" ? "" : " OR ") + "B.SERVERPART_NAME LIKE '%" + SearchKeyValue + "%'";
                                break;
                            default:
                                break;
                        }
                    }
                    // If no key name was recognised, no search condition is added, so the search
                    // value has no effect.
                    if (SearchKeySql != "")
                    {
                        strWhere += " AND (" + SearchKeySql + ")";
                    }
                }
                else if (!string.IsNullOrEmpty(shopNames))
                {
                    // Replacing each comma with "','" inside the surrounding quotes turns "A,B"
                    // into IN ('A','B').
                    strWhere += " AND B.SHOPSHORTNAME IN ('" + shopNames.Replace(",", "','") + "')";
                }

                // {0} receives the WHERE fragments, and {1} and {2} add the truncated day to the
                // select and group lists only when GroupByDaily is set. The _A columns sum shops
                // whose SHOPREGION is below 30 and the _B columns sum the rest. A CASE with no
                // ELSE yields null, so a group without shops in one region gets null, not 0, for
                // that side. This source has no breakdown of differences by sign, so the LESS and
                // MORE columns and TRANSFER_TYPE are fixed at 0. RELATESHOP_ID wraps the distinct
                // shop IDs in commas. SUPPLEMENT columns count and sum the rows whose OPERATE_TYPE
                // is -1.
                strSql = string.Format(@"SELECT {1}
                        C.SPREGIONTYPE_ID,C.SPREGIONTYPE_NAME,C.SPREGIONTYPE_INDEX,
                        C.SERVERPART_ID,C.SERVERPART_NAME,C.SERVERPART_CODE,C.SERVERPART_INDEX,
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
                        C.SERVERPART_ID,C.SERVERPART_NAME,C.SERVERPART_CODE,C.SERVERPART_INDEX,
                        B.SHOPTRADE,A.BUSINESS_TYPE,B.SHOPSHORTNAME", strWhere, GroupByDaily ? "TRUNC(A.STATISTICS_DATE) AS STATISTICS_DATE," : "", GroupByDaily ? "TRUNC(A.STATISTICS_DATE)," : "");

                rtDt = (new SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT(transaction)).ExecuteDataTable(strSql);
            }
            #endregion

            #region 营业额统计数据
            else
            {
                // strWhereByShop is used again after the query to load matching shop rows.
                // shopInnerSql collects conditions on the shop table, which T_REVENUEDAILY reaches
                // only through an EXISTS subquery because the main query joins just the
                // service-area table.
                string strWhereByShop = "";
                string shopInnerSql = "";
                if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
                {
                    // With shop IDs, the filter goes into the subquery and not into strWhere. The
                    // rows it returns are trimmed again in memory by RELATESHOP_ID after the query
                    // runs.
                    strWhereByShop = "SERVERPARTSHOP_ID IN (" + ServerpartShopIds + ")";
                    shopInnerSql = " AND C.SERVERPARTSHOP_ID IN (" + ServerpartShopIds + ") ";
                }
                else if (!string.IsNullOrWhiteSpace(ServerpartIds))
                {
                    strWhereByShop = "SERVERPART_ID IN (" + ServerpartIds + ")";
                    // With only service-area IDs, the condition is applied directly to the joined
                    // service-area table B.
                    strWhere = " AND B." + strWhereByShop;
                }
                else
                {
                    strWhereByShop = "1 = 2";
                    strWhere = " AND 1 = 2";
                }

                if (!string.IsNullOrWhiteSpace(StartDate))
                {
                    // In this source STATISTICS_DATE is compared as a yyyyMMdd number, and the end
                    // bound uses "<=", so EndDate is inclusive here as well.
                    strWhere += " AND A.STATISTICS_DATE >= " + DateTime.Parse(StartDate).ToString("yyyyMMdd");
                }
                if (!string.IsNullOrWhiteSpace(EndDate))
                {
                    strWhere += " AND A.STATISTICS_DATE <= " + DateTime.Parse(EndDate).ToString("yyyyMMdd");
                }
                if (!string.IsNullOrEmpty(shopTrade))
                {
                    strWhere += " AND A.SHOPTRADE IN (" + shopTrade + ")";
                }
                if (!string.IsNullOrEmpty(businessType))
                {
                    strWhere += " AND A.BUSINESS_TYPE IN (" + businessType + ")";
                }
                if (targetSystem != null)
                {
                    if (targetSystem == 1)
                    {
                        // Transfer-type conditions go into the shop subquery, so they test shops
                        // and not the revenue rows themselves.
                        shopInnerSql += " AND C.TRANSFER_TYPE > 0";
                    }
                    else if (targetSystem == 0)
                    {
                        shopInnerSql += " AND NVL(C.TRANSFER_TYPE,0) = 0";
                    }
                }
                if (!string.IsNullOrWhiteSpace(SearchKeyName) && !string.IsNullOrWhiteSpace(SearchKeyValue))
                {
                    string SearchKeySql = "";
                    foreach (string sn in SearchKeyName.Split(','))
                    {
                        switch (sn)
                        {
                            case "MerchantName":
                                SearchKeySql += (SearchKeySql == "" ? "" : " OR ") + "C.SELLER_NAME LIKE '%" + SearchKeyValue + "%'";
                                break;
                            case "Brand":
                                SearchKeySql += (SearchKeySql == "" ? "" : " OR ") + "C.BRAND_NAME LIKE '%" + SearchKeyValue + "%'";
                                break;
                            case "Shop":
                                if (!string.IsNullOrEmpty(shopNames))
                                {
                                    SearchKeySql += (SearchKeySql == "" ? "" : " OR ") + "C.SHOPSHORTNAME IN ('" + shopNames.Replace(",", "','") + "')";
                                }
                                SearchKeySql += (SearchKeySql == "" ? "" : " OR ") + (SearchKeyValue.Split(',').Length > 1 ? "C.SHOPSHORTNAME IN ('" + SearchKeyValue.Replace(",", "','") + "')" : "C.SHOPNAME LIKE '%" + SearchKeyValue + "%'");
                                break;
                            case "Serverpart":
                                SearchKeySql += (SearchKeySql == "" ? "" : " OR ") + "C.SERVERPART_NAME LIKE '%" + SearchKeyValue + "%'";
                                break;
                            default:
                                break;
                        }
                    }
                    if (SearchKeySql != "")
                    {
                        shopInnerSql += " AND (" + SearchKeySql + ")";
                    }
                }
                else if (!string.IsNullOrEmpty(shopNames))
                {
                    shopInnerSql += " AND C.SHOPSHORTNAME IN ('" + shopNames.Replace(",", "','") + "')";
                }
                // The EXISTS is added only when some shop condition was collected. It correlates
                // on service area and SHOPTRADE, so a daily row passes if any shop with the same
                // service area and trade meets the conditions.
                if (!string.IsNullOrWhiteSpace(shopInnerSql))
                {
                    strWhere += " AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP C WHERE " +
                        " A.SERVERPART_ID = C.SERVERPART_ID AND A.SHOPTRADE = C.SHOPTRADE " + shopInnerSql + ")";
                }

                // Unlike the end-account query, rows are also grouped by A.SERVERPARTSHOP_ID.
                // SHOPSHORTNAME and TRANSFER_TYPE are empty placeholders filled in below. The
                // cost, internal-pay, YFHD and difference totals are built as NVL'd sums of their
                // _A and _B parts, so a null on one side still counts the other. There are no
                // CORRECT or SUPPLEMENT columns in this result.
                strSql = @"SELECT 
                        B.SPREGIONTYPE_ID,B.SPREGIONTYPE_NAME,B.SPREGIONTYPE_INDEX,B.SERVERPART_INDEX,
                        B.SERVERPART_ID,B.SERVERPART_NAME,B.SERVERPART_CODE," + (GroupByDaily ? "A.STATISTICS_DATE," : "") + @"
                        A.SHOPTRADE,A.BUSINESS_TYPE,'' AS SHOPSHORTNAME,'' AS TRANSFER_TYPE,
                        SUM(A.TOTAL_COUNT) AS TOTAL_COUNT,SUM(A.TICKET_COUNT) AS TICKET_COUNT,
                        SUM(A.TOTALOFF_AMOUNT) AS TOTALOFF_AMOUNT,SUM(A.REVENUEDAILY_AMOUNT) AS REVENUEDAILY_AMOUNT,
                        SUM(A.REVENUE_AMOUNT) AS REVENUE_AMOUNT,SUM(A.MOBILEPAY_AMOUNT) AS MOBILEPAY_AMOUNT,
                        SUM(A.CASHPAY_AMOUNT) AS CASHPAY_AMOUNT,SUM(A.OTHERPAY_AMOUNT) AS OTHERPAY_AMOUNT,
                        SUM(A.DIFFERENT_AMOUNT) AS DIFFERENT_AMOUNT,

                        SUM(NVL(A.DIFFERENT_AMOUNT_LESS_A,0) + NVL(A.DIFFERENT_AMOUNT_LESS_B,0)) AS DIFFERENT_AMOUNT_LESS,
                        SUM(NVL(A.DIFFERENT_AMOUNT_MORE_A,0) + NVL(A.DIFFERENT_AMOUNT_MORE_B,0)) AS DIFFERENT_AMOUNT_MORE,
                        SUM(NVL(A.COSTBILL_AMOUNT_A,0) + NVL(A.COSTBILL_AMOUNT_B,0)) AS COSTBILL_AMOUNT,
                        SUM(NVL(A.INTERNALPAY_AMOUNT_A,0) + NVL(A.INTERNALPAY_AMOUNT_B,0)) AS INTERNALPAY_AMOUNT,
                        SUM(NVL(A.YFHD_AMOUNT_A,0) + NVL(A.YFHD_AMOUNT_B,0)) AS YFHD_AMOUNT,

                        SUM(A.DIFFERENT_AMOUNT_LESS_A) AS DIFFERENT_AMOUNT_LESS_A,
                        SUM(A.DIFFERENT_AMOUNT_LESS_B) AS DIFFERENT_AMOUNT_LESS_B,
                        SUM(A.DIFFERENT_AMOUNT_MORE_A) AS DIFFERENT_AMOUNT_MORE_A,
                        SUM(A.DIFFERENT_AMOUNT_MORE_B) AS DIFFERENT_AMOUNT_MORE_B,
                        SUM(A.REVENUE_AMOUNT_A) AS REVENUE_AMOUNT_A,SUM(A.REVENUE_AMOUNT_B) AS REVENUE_AMOUNT_B,
                        SUM(A.MOBILEPAY_AMOUNT_A) AS MOBILEPAY_AMOUNT_A,SUM(A.MOBILEPAY_AMOUNT_B) AS MOBILEPAY_AMOUNT_B,
                        SUM(A.CASHPAY_AMOUNT_A) AS CASHPAY_AMOUNT_A,SUM(A.CASHPAY_AMOUNT_B) AS CASHPAY_AMOUNT_B,
                        SUM(A.OTHERPAY_AMOUNT_A) AS OTHERPAY_AMOUNT_A,SUM(A.OTHERPAY_AMOUNT_B) AS OTHERPAY_AMOUNT_B,
                        SUM(A.DIFFERENT_AMOUNT_A) AS DIFFERENT_AMOUNT_A,SUM(A.DIFFERENT_AMOUNT_B) AS DIFFERENT_AMOUNT_B,
                        SUM(A.COSTBILL_AMOUNT_A) AS COSTBILL_AMOUNT_A,SUM(A.COSTBILL_AMOUNT_B) AS COSTBILL_AMOUNT_B,
                        SUM(A.INTERNALPAY_AMOUNT_A) AS INTERNALPAY_AMOUNT_A,SUM(A.INTERNALPAY_AMOUNT_B) AS INTERNALPAY_AMOUNT_B,
                        SUM(A.YFHD_AMOUNT_A) AS YFHD_AMOUNT_A,SUM(A.YFHD_AMOUNT_B) AS YFHD_AMOUNT_B,
                        ',' || A.SERVERPARTSHOP_ID || ',' AS RELATESHOP_ID,A.SERVERPARTSHOP_ID 
                    FROM 
                        PLATFORM_DASHBOARD.T_REVENUEDAILY A,
	                    HIGHWAY_STORAGE.T_SERVERPART B 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID AND A.REVENUEDAILY_STATE = 1 " + strWhere + @" 
                    GROUP BY 
                        B.SPREGIONTYPE_ID,B.SPREGIONTYPE_NAME,B.SPREGIONTYPE_INDEX,B.SERVERPART_INDEX,
                        B.SERVERPART_ID,B.SERVERPART_NAME,B.SERVERPART_CODE,A.SHOPTRADE,A.BUSINESS_TYPE,
                        A.SERVERPARTSHOP_ID" + (GroupByDaily ? ",A.STATISTICS_DATE" : "");

                rtDt = (new SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT(transaction)).ExecuteDataTable(strSql);
                // Rows with no tickets and zero revenue are dropped, and ToTable copies the
                // filtered view into a new table that the later steps edit.
                rtDt.DefaultView.RowFilter = "TICKET_COUNT > 0 OR REVENUE_AMOUNT <> 0";
                rtDt = rtDt.DefaultView.ToTable();
                // Returning here skips the merchant step, so an empty result from this branch has
                // no MERCHANTS_ID or MERCHANTS_NAME columns.
                if (rtDt.Rows.Count == 0) { return rtDt; }

                if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
                {
                    string filter = "";
                    // The filter matches rows whose RELATESHOP_ID contains none of the requested
                    // IDs. For IDs "5,7" it reads "RELATESHOP_ID not like '%,5,%' and
                    // RELATESHOP_ID not like '%,7,%'", so ",5," is kept and ",9," is removed. The
                    // wrapping commas stop 5 from matching 15.
                    foreach (string id in ServerpartShopIds.Split(','))
                    {
                        filter += (filter == "" ? "" : " and ") + "RELATESHOP_ID not like '%," + id + ",%'";
                    }
                    // Select returns an array of rows, so removing rows from the table while
                    // looping does not disturb the loop.
                    foreach (DataRow dr in rtDt.Select(filter))
                    {
                        rtDt.Rows.Remove(dr);
                    }
                }
                if (rtDt.Rows.Count > 0)
                {
                    // The shop rows are loaded with the same ID condition as the query, so every
                    // shop referenced by a remaining row should be among them.
                    DataTable spDt = (new SERVERPARTSHOP(transaction)).FillDataTable("WHERE " + strWhereByShop);
                    foreach (DataRow dr in rtDt.Select("SERVERPARTSHOP_ID is not null"))
                    {
                        // The row's SERVERPARTSHOP_ID is placed inside an IN list, so a
                        // comma-separated value matches several shops. CopyToDataTable throws
                        // InvalidOperationException when no shop row matches.
                        string shopFilter = string.Format("SERVERPARTSHOP_ID in ({0})", dr["SERVERPARTSHOP_ID"]);
                        // The short names of all matched shops are joined with commas into the
                        // single SHOPSHORTNAME cell.
                        dr["SHOPSHORTNAME"] = CommonHelper.JoinStrFromDataTable(spDt.Select(shopFilter).CopyToDataTable(), "SHOPSHORTNAME", ",");
                        // When a row covers several shops, the smallest TRANSFER_TYPE among them
                        // is stored.
                        dr["TRANSFER_TYPE"] = spDt.Compute("min(TRANSFER_TYPE)", shopFilter);
                    }
                }
            }
            #endregion

            #region 经营商户
            // These columns are added to whichever table the chosen branch produced, and start as
            // null in every row.
            rtDt.Columns.Add("MERCHANTS_ID", typeof(decimal));
            rtDt.Columns["MERCHANTS_ID"].AllowDBNull = true;
            rtDt.Columns.Add("MERCHANTS_NAME", typeof(string));
            // All valid projects that are linked to a shop are loaded, with no filter by the
            // requested IDs; matching to result rows is done in memory below.
            string projectSql = "SELECT MERCHANTS_ID,MERCHANTS_NAME,PROJECT_STARTDATE,SERVERPARTSHOP_ID FROM CONTRACT_STORAGE.T_BUSINESSPROJECT B WHERE PROJECT_VALID = 1 AND SERVERPARTSHOP_ID IS NOT NULL";
            List<DataRow> projectList = (new SERVERPARTSHOP(transaction)).ExecuteDataTable(projectSql).AsEnumerable().ToList();
            foreach (DataRow dr in rtDt.Rows)
            {
                // Rows with a null or blank shop list keep null merchant columns.
                if (!string.IsNullOrWhiteSpace(dr.Field<string>("SERVERPARTSHOP_ID")))
                {
                    string[] SERVERPARTSHOP_IDS = dr.Field<string>("SERVERPARTSHOP_ID").Split(",");
                    // A project qualifies if its comma-separated shop list shares at least one ID
                    // with the row, and the latest PROJECT_STARTDATE wins. For a row "3,4", a
                    // project on "4" and a later project on "2,3", the later project is chosen.
                    DataRow project = projectList.Where(s => s.Field<string>("SERVERPARTSHOP_ID").Split(",").Intersect(SERVERPARTSHOP_IDS).Any())
                        .OrderByDescending(s => s.Field<DateTime>("PROJECT_STARTDATE")).FirstOrDefault();
                    if (project != null)
                    {
                        // A null merchant ID is stored as DBNull, since the column holds decimals,
                        // and a missing name becomes an empty string.
                        dr["MERCHANTS_ID"] = (object)project.Field<decimal?>("MERCHANTS_ID") ?? DBNull.Value;
                        dr["MERCHANTS_NAME"] = project.Field<string>("MERCHANTS_NAME") ?? "";
                    }
                }
            }
            #endregion

            return rtDt;
        }
        /// <summary>
        /// 获取当前营业额合计数据（已关转统数据）
        /// </summary>
        /// <param name="transaction"></param>     
        /// <param name="ServerpartIds"></param>
        /// <param name="ServerpartShopIds"></param>      
        /// <returns></returns>
        public static RevenueDetailModel GetCurTotalRevenue(Transaction transaction, string ServerpartIds = "", string ServerpartShopIds = "")
        {
            // The three totals are DataTable sums over every row of the current shop revenue,
            // using an empty filter.
            RevenueDetailModel data = new RevenueDetailModel();
            DataTable dt = GetCurShopRevenueData(transaction, ServerpartIds, ServerpartShopIds);
            data.Revenue_Amount = dt.Compute("sum(TOTALPRICE)", "").TryParseToDecimal(0);
            data.Total_Count = dt.Compute("sum(SELLCOUNT)", "").TryParseToDecimal(0);
            data.Ticket_Count = dt.Compute("sum(TICKETCOUNT)", "").TryParseToInt(0);
            return data;
        }

        /// <summary>
        /// 将逗号分隔的数值列表规范化为数值文本
        /// </summary>
        private static string ToNumericIdList(string values)
        {
            // Null, empty and whitespace input is returned unchanged, so the callers' emptiness
            // checks still decide whether a filter is added.
            if (string.IsNullOrWhiteSpace(values))
            {
                return values;
            }
            // " 3, 12 ,007" becomes "3,12,7": entries are trimmed, leading zeros drop, and the
            // invariant culture is used for parsing. An empty entry such as in "1,,2" or a
            // non-numeric one throws FormatException, and a value beyond the range of long throws
            // OverflowException.
            return string.Join(",", values.Split(',').Select(s =>
                long.Parse(s.Trim(), System.Globalization.CultureInfo.InvariantCulture)));
        }

    }
}
