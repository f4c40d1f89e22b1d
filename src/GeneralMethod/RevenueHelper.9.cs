/*
 * Builds a revenue comparison tree that sets a date range against the same range one month earlier
 * and one year earlier. The filter arguments become SQL fragments. One Oracle query then sums
 * revenue amount, total count and ticket count per serverpart, trade, business type and shop for
 * all three windows. Each result row is then given, in memory, a shop short name and the merchant
 * of the latest matching project. Rows are grouped into region-type nodes whose children come from
 * BindServerpartYOYQOQ, rows without a region type join at the top level, and one total node wraps
 * the whole list.
 */
using HZQR.Common;
using AlsaRen.Common.Model;
using Newtonsoft.Json.Linq;
using StackExchange.Redis;
using SuperMap.RealEstate.Contract.Storage.Model;
using SuperMap.RealEstate.Enums;
using SuperMap.RealEstate.Finance.Running.Model;
using SuperMap.RealEstate.Finance.Storage.Model;
using SuperMap.RealEstate.HighWay.Running.Model;
using SuperMap.RealEstate.HighWay.Running.Model.ModelSchema;
using SuperMap.RealEstate.HighWay.Storage.Model;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using SuperMap.RealEstate.PlatForm.Dashboard.Model;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.SendRec.Storage.Model;
using SuperMap.RealEstate.Coop.Merchant.Model;
using SuperMap.RealEstate.Contract.Storage.Model.ModelSchema;
using SuperMap.RealEstate.Finance.Running.Model.ModelSchema;
using SuperMap.RealEstate.Finance.Storage.Model.ModelSchema;
using SuperMap.RealEstate.HighWay.Storage.Model.ModelSchema;
using SuperMap.RealEstate.MemberShip.Storage.Model;
using SuperMap.RealEstate.MemberShip.Storage.Model.ModelSchema;
using SuperMap.RealEstate.Personnel.Storage.Model;
using SuperMap.RealEstate.Seller.Storage.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{    /// <summary>
     /// 收益统计 - 管理者数据概况 - 帮助类
     /// </summary>
    public partial class RevenueHelper
    {
        /// <summary>
        /// 得到收益统计YOYQOQ
        /// </summary>
        /// <param name="startDate"></param> 
        /// <param name="ServerpartIds"></param>
        /// <param name="shopTrade"></param>
        /// <param name="businessType"></param>
        /// <returns></returns>
        public static List<NestingModel<RevenueYOYQOQModel>> GetRevenueYOYQOQ(Transaction transaction, string ServerpartIds, string startDate, string endDate, bool ShowShop = true, string shopNames = "", string shopTrade = "", string businessType = "", int? targetSystem = null, string SearchKeyName = "", string SearchKeyValue = "")
        {

            // MOM is subtracted from a current/base ratio and yearMOM multiplies a difference, so
            // both routes give a percent change. For current 120 and base 100, (120/100 - 1) * 100
            // = 20.
            int MOM = 1;
            int yearMOM = 100;
            string where1 = "";
            string tgt_where = "";
            // Single quotes are doubled because both values are later placed inside quoted SQL
            // string literals.
            SearchKeyValue = SearchKeyValue?.Replace("'", "''");
            shopNames = shopNames?.Replace("'", "''");
            if(!string.IsNullOrEmpty(ServerpartIds))
            {
                // Only digits and commas from the id list reach the IN clause, so "12, 15a"
                // becomes "12,15".
                where1 += " AND A.SERVERPART_ID IN (" + string.Concat(ServerpartIds.Where(ch => char.IsDigit(ch) || ch == ',')) + ")";
            }
            if (!string.IsNullOrEmpty(shopTrade))
            {
                // Same digit-and-comma filtering as the serverpart ids, applied to the trade list.
                where1 += " AND A.SHOPTRADE IN (" + string.Concat(shopTrade.Where(ch => char.IsDigit(ch) || ch == ',')) + ")";
            }
            if (!string.IsNullOrEmpty(businessType))
            {
                where1 += " AND A.BUSINESS_TYPE IN (" + string.Concat(businessType.Where(ch => char.IsDigit(ch) || ch == ',')) + ")";
            }
            // tgt_where holds conditions on the shop table alias C. It is reused in the EXISTS
            // subqueries and in the shop lookup query, so both see the same set of shops. Values
            // other than 0 and 1 add no condition.
            if (targetSystem != null)
            {
                if (targetSystem == 1)
                {
                    tgt_where += " AND C.TRANSFER_TYPE > 0";
                }
                else if (targetSystem == 0)
                {
                    tgt_where += " AND NVL(C.TRANSFER_TYPE,0) = 0";
                }
            }


            // Each window compares STATISTICS_DATE with a yyyyMMdd number. The month and year
            // windows shift both ends back, and DateTime clamps the day, so an end on the 31st
            // moved into a 30-day month lands on the 30th.
            string sql1 = " AND A.STATISTICS_DATE >= ";
            string whereTime = sql1 + DateTime.Parse(startDate).ToString("yyyyMMdd") + " AND STATISTICS_DATE <= " + DateTime.Parse(endDate).ToString("yyyyMMdd");
            string whereMOM = sql1 + DateTime.Parse(startDate).AddMonths(-1).ToString("yyyyMMdd") + " AND STATISTICS_DATE <= " + DateTime.Parse(endDate).AddMonths(-1).ToString("yyyyMMdd");
            string whereYear = sql1 + DateTime.Parse(startDate).AddYears(-1).ToString("yyyyMMdd") + " AND STATISTICS_DATE <= " + DateTime.Parse(endDate).AddYears(-1).ToString("yyyyMMdd");
            // SearchKeyName is a comma list of field keys. Each known key adds one clause, the
            // clauses are joined with OR, and unknown keys add nothing.
            if (!string.IsNullOrWhiteSpace(SearchKeyName) && !string.IsNullOrWhiteSpace(SearchKeyValue))
            {
                var sql = "";
                foreach (var name in SearchKeyName.Split(','))
                {
                    switch (name)
                    {
                        case "MerchantName":
                            sql += (sql == "" ? "" : " OR ") + "C.SELLER_NAME LIKE '%" + SearchKeyValue + "%'";
                            break;
                        case "Brand":
                            // A value holding a comma is treated as an exact list and becomes an
                            // IN list, for example "A,B" gives IN ('A','B'). A single value
                            // becomes a substring LIKE match.
                            sql = sql + (sql == "" ? "" : " OR ") + $"C.BRAND_NAME {(SearchKeyValue.Split(',').Length > 1 ? "IN ('" + SearchKeyValue.Replace(",", "','") + "')" : "LIKE '%" + SearchKeyValue + "%'")}";
                            break;
                        case "Shop":
                            // For the Shop key, any explicit shopNames list is ORed in as exact
                            // short names, next to the search value itself.
                            if (!string.IsNullOrEmpty(shopNames))
                            {
                                sql += (sql == "" ? "" : " OR ") + "C.SHOPSHORTNAME in ('" + shopNames.Replace(",", "','") + "')";
                            }
                            // A comma list of values is matched exactly against the short name,
                            // while a single value is matched as a substring of the full shop
                            // name.
                            sql = sql + (sql == "" ? "" : " OR ") + $"{(SearchKeyValue.Split(',').Length > 1 ? "C.SHOPSHORTNAME IN ('" + SearchKeyValue.Replace(",", "','") + "')" : "C.SHOPNAME LIKE '%" + SearchKeyValue + "%'")}";
                            break;
                        case "Serverpart":
                            sql += (sql == "" ? "" : " OR ") + "C.SERVERPART_NAME LIKE '%" + SearchKeyValue + "%'";
                            break;
                    }
                }
                // The OR group is wrapped in parentheses before it is ANDed, so it cannot loosen
                // the transfer-type condition that tgt_where may already hold.
                if (!string.IsNullOrWhiteSpace(sql))
                {
                    tgt_where += " AND (" + sql + ")";
                }
            }
            else if (!string.IsNullOrEmpty(shopNames))
            {
                tgt_where += " AND C.SHOPSHORTNAME IN ('" + shopNames.Replace(",", "','") + "')";
            }
            // The three SELECTs share the same grouping key. Each fills only its own window's
            // columns and puts zeros in the other six, so the outer SUM folds them into one row
            // per key that holds current, month and year figures together. The EXISTS keeps only
            // daily rows whose trade and serverpart match a shop passing tgt_where.
            string unionSql = $@"
                    SELECT  
                        A.SERVERPART_ID, A.SHOPTRADE, '' AS SHOPSHORTNAME,
                        A.BUSINESS_TYPE,NULL AS STATISTICS_TYPE,MAX(SHOP_COUNT) AS SHOP_COUNT,
                        SUM(A.REVENUE_AMOUNT) AS CASHPAY_CURR, 
                        SUM(A.TOTAL_COUNT) AS TOTALCOUNT_CURR,
                        SUM(A.TICKET_COUNT) AS TICKETCOUNT_CURR,
                        0 AS CASHPAY_MONTH, 0 AS TOTALCOUNT_MONTH, 0 AS TICKETCOUNT_MONTH,
                        0 AS CASHPAY_YEAR, 0 AS TOTALCOUNT_YEAR, 0 AS TICKETCOUNT_YEAR,
                        A.SERVERPARTSHOP_ID
                    FROM 
                        PLATFORM_DASHBOARD.T_REVENUEDAILY A 
                    WHERE 
                        A.REVENUEDAILY_STATE = 1 AND EXISTS (
                        SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP C 
                        WHERE A.SHOPTRADE = C.SHOPTRADE AND A.SERVERPART_ID = C.SERVERPART_ID{tgt_where}){whereTime + where1}
                    GROUP BY 
                        A.SERVERPART_ID,A.BUSINESS_TYPE,A.SHOPTRADE,A.SERVERPARTSHOP_ID 
                    UNION ALL 
                    SELECT 
                        A.SERVERPART_ID, A.SHOPTRADE, '' AS SHOPSHORTNAME,
                        A.BUSINESS_TYPE,NULL AS STATISTICS_TYPE,MAX(SHOP_COUNT) AS SHOP_COUNT,
                        0 AS CASHPAY_CURR, 0 AS TOTALCOUNT_CURR, 0 AS TICKETCOUNT_CURR,
                        SUM(A.REVENUE_AMOUNT) AS CASHPAY_MONTH, 
                        SUM(A.TOTAL_COUNT) AS TOTALCOUNT_MONTH,
                        SUM(A.TICKET_COUNT) AS TICKETCOUNT_MONTH,
                        0 AS CASHPAY_YEAR, 0 AS TOTALCOUNT_YEAR, 0 AS TICKETCOUNT_YEAR,
                        A.SERVERPARTSHOP_ID 
                    FROM 
                        PLATFORM_DASHBOARD.T_REVENUEDAILY A 
                    WHERE 
                        A.REVENUEDAILY_STATE = 1 AND EXISTS (
                        SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP C 
                        WHERE A.SHOPTRADE = C.SHOPTRADE AND A.SERVERPART_ID = C.SERVERPART_ID{tgt_where}){whereMOM + where1}
                    GROUP BY 
                        A.SERVERPART_ID,A.BUSINESS_TYPE,A.SHOPTRADE,A.SERVERPARTSHOP_ID 
                    UNION ALL 
                    SELECT 
                        A.SERVERPART_ID, A.SHOPTRADE, '' AS SHOPSHORTNAME,
                        A.BUSINESS_TYPE,NULL AS STATISTICS_TYPE,MAX(SHOP_COUNT) AS SHOP_COUNT,
                        0 AS CASHPAY_CURR, 0 AS TOTALCOUNT_CURR, 0 AS TICKETCOUNT_CURR,
                        0 AS CASHPAY_MONTH, 0 AS TOTALCOUNT_MONTH, 0 AS TICKETCOUNT_MONTH,
                        SUM(A.REVENUE_AMOUNT) AS CASHPAY_YEAR, 
                        SUM(A.TOTAL_COUNT) AS TOTALCOUNT_YEAR,
                        SUM(A.TICKET_COUNT) AS TICKETCOUNT_YEAR,
                        A.SERVERPARTSHOP_ID 
                    FROM 
                        PLATFORM_DASHBOARD.T_REVENUEDAILY A 
                    WHERE 
                        A.REVENUEDAILY_STATE = 1 AND EXISTS (
                        SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP C 
                        WHERE A.SHOPTRADE = C.SHOPTRADE AND A.SERVERPART_ID = C.SERVERPART_ID{tgt_where}){whereYear + where1}
                    GROUP BY 
                        A.SERVERPART_ID,A.BUSINESS_TYPE,A.SHOPTRADE,A.SERVERPARTSHOP_ID ";
            // The union is joined to the serverpart table for names, codes and region type, and a
            // missing index becomes 999999. Each percent column is (current - base) * 100 / base
            // rounded to 2 places, and 0 when the base sum is 0. SHOPNAME is only the trade code
            // as text here.
            string sql2 = $@"SELECT 
                    NVL(B.SERVERPART_INDEX,999999) AS SERVERPART_INDEX,B.SERVERPART_ID,B.SERVERPART_NAME,
                    NVL(B.SPREGIONTYPE_INDEX,999999) AS TYPE_INDEX,B.SPREGIONTYPE_NAME AS TYPE_NAME,
                    B.SPREGIONTYPE_ID,TO_CHAR(SHOPTRADE) AS SHOPNAME,A.SHOPTRADE,A.BUSINESS_TYPE,
                    '' AS STATISTICS_TYPE,SUM(CASHPAY_CURR) AS CASHPAY_CURR,
                    SUM(TOTALCOUNT_CURR)AS TOTALCOUNT_CURR,SUM(TICKETCOUNT_CURR) AS TICKETCOUNT_CURR,
                    SUM(CASHPAY_MONTH) AS CASHPAY_MONTH,SUM(TOTALCOUNT_MONTH) AS TOTALCOUNT_MONTH,
                    SUM(TICKETCOUNT_MONTH) AS TICKETCOUNT_MONTH,SUM(CASHPAY_YEAR) AS CASHPAY_YEAR,
                    SUM(TOTALCOUNT_YEAR) AS TOTALCOUNT_YEAR,SUM(TICKETCOUNT_YEAR) AS TICKETCOUNT_YEAR,
                    (CASE WHEN SUM(NVL(CASHPAY_MONTH,0)) = 0 THEN 0 ELSE ROUND((SUM(CASHPAY_CURR) - 
                        SUM(CASHPAY_MONTH)) * 100 / SUM(CASHPAY_MONTH),2) end)  AS MOM_YEARASHPAY_MONTH,
                    (CASE WHEN SUM(NVL(CASHPAY_YEAR,0)) = 0 THEN 0 ELSE ROUND((SUM(CASHPAY_CURR) - 
                        SUM(CASHPAY_YEAR)) * 100 / SUM(CASHPAY_YEAR),2) end)  AS MOM_YEARASHPAY_YEAR,
                    (CASE WHEN SUM(NVL(TOTALCOUNT_MONTH,0)) = 0 THEN 0 ELSE ROUND((SUM(TOTALCOUNT_CURR) - 
                        SUM(TOTALCOUNT_MONTH)) * 100 / SUM(TOTALCOUNT_MONTH),2) end)  AS MOM_TOTALCOUNT_MONTH,
                    (CASE WHEN SUM(NVL(TOTALCOUNT_YEAR,0)) = 0 THEN 0 ELSE ROUND((SUM(TOTALCOUNT_CURR) - 
                        SUM(TOTALCOUNT_YEAR)) * 100 / SUM(TOTALCOUNT_YEAR),2) end)  AS MOM_TOTALCOUNT_YEAR,
                    (CASE WHEN SUM(NVL(TICKETCOUNT_MONTH,0)) = 0 THEN 0 ELSE ROUND((SUM(TICKETCOUNT_CURR) - 
                        SUM(TICKETCOUNT_MONTH)) * 100 / SUM(TICKETCOUNT_MONTH),2) end)  AS MOM_TICKETCOUNT_MONTH,
                    (CASE WHEN SUM(NVL(TICKETCOUNT_YEAR,0)) = 0 THEN 0 ELSE ROUND((SUM(TICKETCOUNT_CURR) - 
                        SUM(TICKETCOUNT_YEAR)) * 100 / SUM(TICKETCOUNT_YEAR),2) end)  AS MOM_TICKETCOUNT_YEAR,
                    2 AS ORDERBY,MAX(A.SHOP_COUNT) AS SHOPCOUNT,B.SERVERPART_CODE,A.SERVERPARTSHOP_ID
                FROM 
                    ({unionSql}) A ,
                    HIGHWAY_STORAGE.T_SERVERPART B 
                WHERE 
                    A.SERVERPART_ID = B.SERVERPART_ID
                GROUP BY 
                    NVL(B.SERVERPART_INDEX,999999),B.SERVERPART_ID,B.SERVERPART_NAME,B.SPREGIONTYPE_NAME,B.SERVERPART_CODE,
                    NVL(B.SPREGIONTYPE_INDEX,999999),B.SPREGIONTYPE_ID,A.SHOPTRADE,A.BUSINESS_TYPE,A.SERVERPARTSHOP_ID";
            // Every query in this method runs through this one SERVERPART object, inside the
            // caller's transaction.
            SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART service = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction);
            DataTable dtTemp = service.ExecuteDataTable(sql2);
            // These three columns are not in the query result and are filled row by row in the
            // loop below. MERCHANTS_ID stays DBNull when no project matches.
            dtTemp.Columns.Add("SHOPSHORTNAME", typeof(string));
			dtTemp.Columns.Add("MERCHANTS_ID", typeof(decimal)); // 相当于 *number | null
			dtTemp.Columns["MERCHANTS_ID"].AllowDBNull = true; // 确保允许为 null
			dtTemp.Columns.Add("MERCHANTS_NAME", typeof(string));
            // The shop id is returned as text, while SERVERPART_ID is read below as a decimal and
            // SHOPTRADE as a string that is parsed.
            string shopsql = $@"SELECT  
                    C.SERVERPART_ID,SHOPNAME,SHOPSHORTNAME,TO_CHAR(SERVERPARTSHOP_ID) AS SERVERPARTSHOP_ID,SHOPTRADE,BUSINESS_TYPE 
                FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP C WHERE ISVALID = 1 {tgt_where}";
            var dt2 = service.ExecuteDataTable(shopsql);
            // Only valid projects that name shop ids are loaded. Their SERVERPARTSHOP_ID may be a
            // comma list.
            string merchantsql = "SELECT MERCHANTS_ID,MERCHANTS_NAME,PROJECT_STARTDATE,SERVERPARTSHOP_ID FROM CONTRACT_STORAGE.T_BUSINESSPROJECT B WHERE PROJECT_VALID = 1 AND SERVERPARTSHOP_ID IS NOT NULL";
            // The projects are loaded into a list once and searched again for every result row.
            var dt3 = service.ExecuteDataTable(merchantsql).AsEnumerable().ToList();
            foreach (DataRow item in dtTemp.Rows)
            {
                // The short name comes from the first valid shop with the same serverpart and the
                // same trade, and the shop's text trade is parsed to compare it with the numeric
                // one. It becomes "" when no shop matches.
                item["SHOPSHORTNAME"] = dt2.AsEnumerable().FirstOrDefault(s => s.Field<string>("SHOPTRADE").TryParseToDecimal() == item.Field<decimal>("SHOPTRADE") && s.Field<decimal>("SERVERPART_ID") == item.Field<decimal>("SERVERPART_ID"))?.Field<string>("SHOPSHORTNAME") ?? "";
                if (!string.IsNullOrWhiteSpace(item.Field<string>("SERVERPARTSHOP_ID")))
                {
                    // Both sides are split on commas, so a row with "12,15" matches a project
                    // listing "15". When several projects match, the one with the latest
                    // PROJECT_STARTDATE wins.
                    var SERVERPARTSHOP_IDS = item.Field<string>("SERVERPARTSHOP_ID").Split(",");
                    var merchantsRow = dt3.Where(s => s.Field<string>("SERVERPARTSHOP_ID").Split(",").Intersect(SERVERPARTSHOP_IDS).Any()).OrderByDescending(s => s.Field<DateTime>("PROJECT_STARTDATE")).FirstOrDefault();
                    if (merchantsRow != null)
                    {
                        item["MERCHANTS_ID"] = merchantsRow.Field<decimal?>("MERCHANTS_ID");
                        item["MERCHANTS_NAME"] = merchantsRow.Field<string>("MERCHANTS_NAME") ?? "";
                    }
                }
            }
            // This filter runs after the short names are filled, so rows whose short name stayed
            // "" are dropped whenever shopNames is given. ToTable replaces dtTemp with a filtered
            // copy.
            if (!string.IsNullOrEmpty(shopNames))
            {
                dtTemp.DefaultView.RowFilter = "SHOPSHORTNAME in ('" + shopNames.Replace(",", "','") + "')";
                dtTemp = dtTemp.DefaultView.ToTable();
            }
            var Lresult = new List<NestingModel<RevenueYOYQOQModel>>();
            // One group per distinct non-null region type, ordered by TYPE_INDEX and then by id.
            // The 999999 default puts types with no index last.
            foreach (DataRow item in dtTemp.DefaultView.ToTable(true, "SPREGIONTYPE_ID", "TYPE_INDEX").Select("SPREGIONTYPE_ID is not null", "TYPE_INDEX,SPREGIONTYPE_ID"))
            {
                var typeWhere = "SPREGIONTYPE_ID = " + item[0];
                var typeId = item[0].ToString();
                // The type name is read from the first row of that type.
                var typeName = dtTemp.Select(typeWhere)[0]["TYPE_NAME"].ToString();
				NestingModel<RevenueYOYQOQModel> children = new NestingModel<RevenueYOYQOQModel>()
				{
					node = new RevenueYOYQOQModel()
					{
						Id = typeId ?? "",
						Name = typeName,
						SPREGIONTYPE_NAME = typeName,
						CASHPAY_CURR = dtTemp.Compute("sum(CASHPAY_CURR)", typeWhere).TryParseToDecimal(),
						TOTALCOUNT_CURR = dtTemp.Compute("sum(TOTALCOUNT_CURR)", typeWhere).TryParseToDecimal(),
						TICKETCOUNT_CURR = dtTemp.Compute("sum(TICKETCOUNT_CURR)", typeWhere).TryParseToDecimal(),
						CASHPAY_MONTH = dtTemp.Compute("sum(CASHPAY_MONTH)", typeWhere).TryParseToDecimal(),
						TOTALCOUNT_MONTH = dtTemp.Compute("sum(TOTALCOUNT_MONTH)", typeWhere).TryParseToDecimal(),
						TICKETCOUNT_MONTH = dtTemp.Compute("sum(TICKETCOUNT_MONTH)", typeWhere).TryParseToDecimal(),
						CASHPAY_YEAR = dtTemp.Compute("sum(CASHPAY_YEAR)", typeWhere).TryParseToDecimal(),
						TOTALCOUNT_YEAR = dtTemp.Compute("sum(TOTALCOUNT_YEAR)", typeWhere).TryParseToDecimal(),
						TICKETCOUNT_YEAR = dtTemp.Compute("sum(TICKETCOUNT_YEAR)", typeWhere).TryParseToDecimal()
					},
					children = new List<NestingModel<RevenueYOYQOQModel>>()
				};
				// Ratios are recomputed from the summed group totals rather than by combining the
				// row percentages. A zero base leaves that percent field unset.
				if (children.node.CASHPAY_MONTH != 0)
                {
                    children.node.MOM_YEARASHPAY_MONTH = Math.Round(((children.node.CASHPAY_CURR / children.node.CASHPAY_MONTH) - MOM).Value * 100, 2);
                }
                if (children.node.CASHPAY_YEAR != 0)
                {
                    children.node.MOM_YEARASHPAY_YEAR = Math.Round(((children.node.CASHPAY_CURR / children.node.CASHPAY_YEAR) - MOM).Value * 100, 2);
                }
                if (children.node.TOTALCOUNT_MONTH != 0)
                {
                    children.node.MOM_TOTALCOUNT_MONTH = Math.Round(((children.node.TOTALCOUNT_CURR / children.node.TOTALCOUNT_MONTH) - MOM).Value * 100, 2);
                }
                if (children.node.TOTALCOUNT_YEAR != 0)
                {
                    children.node.MOM_TOTALCOUNT_YEAR = Math.Round(((children.node.TOTALCOUNT_CURR / children.node.TOTALCOUNT_YEAR) - MOM).Value * 100, 2);
                }
                if (children.node.TICKETCOUNT_MONTH != 0)
                {
                    children.node.MOM_TICKETCOUNT_MONTH = Math.Round(((children.node.TICKETCOUNT_CURR / children.node.TICKETCOUNT_MONTH) - MOM).Value * 100, 2);
                }
                if (children.node.TICKETCOUNT_YEAR != 0)
                {
                    children.node.MOM_TICKETCOUNT_YEAR = Math.Round(((children.node.TICKETCOUNT_CURR / children.node.TICKETCOUNT_YEAR) - MOM).Value * 100, 2);
                }

				// The view filter narrows the table to this type, and ToTable hands
				// BindServerpartYOYQOQ a separate copy holding only those rows.
				dtTemp.DefaultView.RowFilter = typeWhere;
                BindServerpartYOYQOQ(children, dtTemp.DefaultView.ToTable(), ShowShop);
                // The group's shop count is the sum over the children that BindServerpartYOYQOQ
                // added, since children starts empty.
                children.node.ShopCount = children.children.Sum(s => s.node.ShopCount);
                Lresult.Add(children);
            }

            // Rows without a region type go through a throwaway parent node. Only the children it
            // gets are kept, so those serverparts sit at the top level beside the type groups.
            if (dtTemp.Select("SPREGIONTYPE_ID is null").Length > 0)
            {
                NestingModel<RevenueYOYQOQModel> children = new NestingModel<RevenueYOYQOQModel>()
                {
                    node = new RevenueYOYQOQModel(),
                    children = new List<NestingModel<RevenueYOYQOQModel>>()
                };
                dtTemp.DefaultView.RowFilter = "SPREGIONTYPE_ID is null";
                BindServerpartYOYQOQ(children, dtTemp.DefaultView.ToTable(), ShowShop);
                Lresult.AddRange(children.children);
            }
            var Result = new List<NestingModel<RevenueYOYQOQModel>>();
            // The total node named 合计 sums the top-level nodes, type groups and ungrouped
            // serverparts alike.
            NestingModel<RevenueYOYQOQModel> allChildren = new NestingModel<RevenueYOYQOQModel>();
            var allNode = new RevenueYOYQOQModel()
            {
                Name = "合计",
            };
            allNode.CASHPAY_CURR = Lresult.Sum(n => n.node.CASHPAY_CURR);
            allNode.TOTALCOUNT_CURR = Lresult.Sum(n => n.node.TOTALCOUNT_CURR);
            allNode.TICKETCOUNT_CURR = Lresult.Sum(n => n.node.TICKETCOUNT_CURR);

            allNode.CASHPAY_MONTH = Lresult.Sum(n => n.node.CASHPAY_MONTH);
            allNode.TOTALCOUNT_MONTH = Lresult.Sum(n => n.node.TOTALCOUNT_MONTH);
            allNode.TICKETCOUNT_MONTH = Lresult.Sum(n => n.node.TICKETCOUNT_MONTH);

            allNode.CASHPAY_YEAR = Lresult.Sum(n => n.node.CASHPAY_YEAR);
            // Missing year counts are treated as 0 here, and only this sum is rounded to 2 places.
            allNode.TOTALCOUNT_YEAR = Math.Round(Lresult.Sum(n => n.node.TOTALCOUNT_YEAR ?? 0), 2);
            allNode.TICKETCOUNT_YEAR = Lresult.Sum(n => n.node.TICKETCOUNT_YEAR);
            allNode.ShopCount = Lresult.Sum(n => n.node.ShopCount);
            // The totals use the same (current - base) * 100 / base formula as the SQL. A base
            // that is not positive gives 0 instead of leaving the field unset. For current 150 and
            // base 120 the result is 25.00.
            allNode.MOM_YEARASHPAY_MONTH = Lresult.Sum(n => n.node.CASHPAY_MONTH) > 0 ? (Lresult.Sum(n => n.node.CASHPAY_CURR) - Lresult.Sum(n => n.node.CASHPAY_MONTH)) * yearMOM / Lresult.Sum(n => n.node.CASHPAY_MONTH) : 0;
            allNode.MOM_YEARASHPAY_MONTH = Math.Round(allNode.MOM_YEARASHPAY_MONTH.Value, 2);
            allNode.MOM_YEARASHPAY_YEAR = Lresult.Sum(n => n.node.CASHPAY_YEAR) > 0 ? (Lresult.Sum(n => n.node.CASHPAY_CURR) - Lresult.Sum(n => n.node.CASHPAY_YEAR)) * yearMOM / Lresult.Sum(n => n.node.CASHPAY_YEAR) : 0;
            allNode.MOM_YEARASHPAY_YEAR = Math.Round(allNode.MOM_YEARASHPAY_YEAR.Value, 2);
            allNode.MOM_TOTALCOUNT_MONTH = Lresult.Sum(n => n.node.TOTALCOUNT_MONTH) > 0 ? (Lresult.Sum(n => n.node.TOTALCOUNT_CURR) - Lresult.Sum(n => n.node.TOTALCOUNT_MONTH)) * yearMOM / Lresult.Sum(n => n.node.TOTALCOUNT_MONTH) : 0;
            allNode.MOM_TOTALCOUNT_MONTH = Math.Round(allNode.MOM_TOTALCOUNT_MONTH.Value, 2);
            allNode.MOM_TOTALCOUNT_YEAR = Lresult.Sum(n => n.node.TOTALCOUNT_YEAR) > 0 ? (Lresult.Sum(n => n.node.TOTALCOUNT_CURR) - Lresult.Sum(n => n.node.TOTALCOUNT_YEAR)) * yearMOM / Lresult.Sum(n => n.node.TOTALCOUNT_YEAR) : 0;
            allNode.MOM_TOTALCOUNT_YEAR = Math.Round(allNode.MOM_TOTALCOUNT_YEAR.Value, 2);

            allNode.MOM_TICKETCOUNT_MONTH = Lresult.Sum(n => n.node.TICKETCOUNT_MONTH) > 0 ? (Lresult.Sum(n => n.node.TICKETCOUNT_CURR) - Lresult.Sum(n => n.node.TICKETCOUNT_MONTH)) * yearMOM / Lresult.Sum(n => n.node.TICKETCOUNT_MONTH) : 0;
            allNode.MOM_TICKETCOUNT_MONTH = Math.Round(allNode.MOM_TICKETCOUNT_MONTH.Value, 2);
            allNode.MOM_TICKETCOUNT_YEAR = Lresult.Sum(n => n.node.TICKETCOUNT_YEAR) > 0 ? (Lresult.Sum(n => n.node.TICKETCOUNT_CURR) - Lresult.Sum(n => n.node.TICKETCOUNT_YEAR)) * yearMOM / Lresult.Sum(n => n.node.TICKETCOUNT_YEAR) : 0;
            allNode.MOM_TICKETCOUNT_YEAR = Math.Round(allNode.MOM_TICKETCOUNT_YEAR.Value, 2);

            // The method returns a one-item list whose root is the total node and whose children
            // are all the top-level nodes.
            allChildren.node = allNode;
            allChildren.children = new List<NestingModel<RevenueYOYQOQModel>>();
            allChildren.children.AddRange(Lresult);
            Result.Add(allChildren);
            return Result;

        }
    }
}
