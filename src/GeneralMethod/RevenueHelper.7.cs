/*
 * Builds a customer-traffic and sales report for service areas as a four-level tree: one total
 * node, then region types, then service areas, then shops grouped by short name. ID lists are
 * checked as numeric before they are joined into two SQL filter fragments, one for the daily
 * revenue rows and one for the shop table. Daily revenue is summed in the database. The rows are
 * then filled in memory with shop short names and with the merchant of the latest valid business
 * project. At each level, counts and amounts are summed from the level below, and the per-ticket
 * and per-item averages are recomputed from those sums.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 客流流水帮助类
    /// </summary>
    public partial class RevenueHelper
    {
        #region 注释
        /// <summary>
        /// Normalizes a comma-separated list into trimmed numeric tokens so it can sit inside an
        /// SQL IN (...) list. For example, " 12, 34" becomes "12,34", while "12,a" throws
        /// ArgumentException naming the whole input. Null or empty input is returned unchanged.
        /// </summary>
        private static string ToNumberList(string values)
        {
            if (string.IsNullOrEmpty(values))
            {
                return values;
            }
            return string.Join(",", values.Split(',').Select(v =>
            {
                string number = v.Trim();
                // Parsing uses the invariant culture so a decimal point is read the same on any
                // server locale. The parsed value is discarded and the trimmed text is kept.
                if (!decimal.TryParse(number, NumberStyles.Number, CultureInfo.InvariantCulture, out _))
                {
                    throw new ArgumentException("Invalid numeric list: " + values);
                }
                return number;
            }));
        }

        /// <summary>
        /// Returns the report tree. Both date bounds are inclusive by day, shopNames is a comma
        /// list of shop short names, and targetSystem 1 or 0 selects shops with or without a
        /// positive TRANSFER_TYPE.
        /// </summary>
        public static List<NestingModel<TransactionCustomerModel>> GetTransactionCustomer(Transaction transaction, string ServerpartIds, string startDate, string endDate, string shopNames = "", string shopTrade = "", string businessType = "", int? targetSystem = null, string SearchKeyName = "", string SearchKeyValue = "")
        {
            string serverpartIdList = ToNumberList(ServerpartIds);
            // sql filters the revenue table alias A and sql1 filters the shop table alias C.
            // Filters added to sql1 also narrow the shop list loaded later, and therefore the shop
            // counts.
            string sql = "  AND A.SERVERPART_ID IN (" + serverpartIdList + ")";
            string sql1 = " AND C.SERVERPART_ID IN (" + serverpartIdList + ")";
            if (!string.IsNullOrEmpty(shopTrade))
            {
                string shopTradeList = ToNumberList(shopTrade);
                sql += " AND A.SHOPTRADE IN (" + shopTradeList + ")";
                sql1 += " AND C.SHOPTRADE IN (" + shopTradeList + ")";
            }
            if (!string.IsNullOrEmpty(businessType))
            {
                string businessTypeList = ToNumberList(businessType);
                sql += " AND A.BUSINESS_TYPE IN (" + businessTypeList + ")";
                sql1 += " AND C.BUSINESS_TYPE IN (" + businessTypeList + ")";
            }
            if (!String.IsNullOrEmpty(startDate))
            {
                // Dates are compared as yyyyMMdd values, so 2024-03-01 gives STATISTICS_DATE >=
                // 20240301.
                sql += " AND A.STATISTICS_DATE >= " + startDate.TryParseToDateTime().Value.ToString("yyyyMMdd");
            }
            if (!String.IsNullOrEmpty(endDate))
            {
                // The database evaluates the appended "+1", so an end date of 2024-03-05 gives
                // STATISTICS_DATE < 20240306 and the whole end day is included.
                sql += " AND A.STATISTICS_DATE < " + endDate.TryParseToDateTime().Value.ToString("yyyyMMdd") + "+1";
            }
            // Any value other than 1 or 0 adds no transfer filter.
            if (targetSystem != null)
            {
                // A value of 1 keeps shops with a positive TRANSFER_TYPE, and 0 keeps shops where
                // it is zero or null.
                if (targetSystem.Value == 1)
                {
                    sql1 += @" AND C.TRANSFER_TYPE > 0";
                }
                else if (targetSystem.Value == 0)
                {
                    sql1 += @" AND NVL(C.TRANSFER_TYPE,0) = 0";
                }
            }
            // Search applies only when both a name and a value are given. SearchKeyName is a comma
            // list of field keys; unknown keys are ignored, and matches on the chosen fields are
            // ORed together.
            if (!string.IsNullOrWhiteSpace(SearchKeyName) && !string.IsNullOrWhiteSpace(SearchKeyValue))
            {
                // Single quotes are doubled so the value stays inside its SQL string literal.
                string searchValue = SearchKeyValue.Replace("'", "''");
                string sqlOr = "";
                foreach (string item in SearchKeyName.Split(','))
                {
                    switch (item)
                    {
                        case "MerchantName":
                            sqlOr += (sqlOr == "" ? "" : " OR ") + "C.SELLER_NAME LIKE '%" + searchValue + "%'";
                            break;
                        case "Brand":
                            sqlOr += (sqlOr == "" ? "" : " OR ") + "C.BRAND_NAME LIKE '%" + searchValue + "%'";
                            break;
                        case "Shop":
                            sqlOr += (sqlOr == "" ? "" : " OR ") + "C.SHOPNAME LIKE '%" + searchValue + "%'";
                            break;
                        case "Serverpart":
                            sqlOr += (sqlOr == "" ? "" : " OR ") + "C.SERVERPART_NAME LIKE '%" + searchValue + "%'";
                            break;
                        default:
                            break;
                    }
                }
                // If every key was unknown, no search condition is added.
                if (sqlOr != "")
                {
                    sql1 += " AND (" + sqlOr + ")";
                }
            }
            SERVERPART serverpart = new SERVERPART(transaction);
            // Sums daily revenue rows in state 1 per region, service area, business type, shop
            // trade and shop ID, keeping only rows that have a matching shop under sql1. Missing
            // indexes and IDs default to 9999, so they sort last. Each average returns 0 when its
            // divisor sum is zero, and ShopCount is a placeholder.
            string sql2 = $@"
                    SELECT  SPREGIONTYPE_NAME,NVL(SPREGIONTYPE_INDEX,9999) AS SPREGIONTYPE_INDEX,
                        NVL(SERVERPART_INDEX,9999) AS SERVERPART_INDEX,NVL( SERVERPART_ID,9999) AS SERVERPART_ID,
                        SERVERPART_NAME,
                        BUSINESS_TYPE,0 as ShopCount,
	                    SUM(TOTALCOUNT) AS TOTALCOUNT,SUM(TOTALSELLAMOUNT) AS TOTALSELLAMOUNT,SUM(TICKETCOUNT) AS TICKETCOUNT,
	                    CASE WHEN SUM(TICKETCOUNT) = 0 THEN 0 ELSE ROUND(SUM(TOTALCOUNT) / SUM(TICKETCOUNT),2) END AS AVERAGECOUNT,
                        CASE WHEN SUM(TICKETCOUNT) = 0 THEN 0 ELSE ROUND(SUM(TOTALSELLAMOUNT) / SUM(TICKETCOUNT),2) END AS AVERAGEAMOUNT ,
                        CASE WHEN SUM(TOTALCOUNT) = 0 THEN 0 ELSE ROUND(SUM(TOTALSELLAMOUNT) / SUM(TOTALCOUNT),2) END AS AVERAGCOMMODITY,
                        SHOPTRADE,SERVERPARTSHOP_ID
                    FROM 
                        (
	                 	    SELECT
		                    B.SPREGIONTYPE_NAME,NVL(B.SPREGIONTYPE_INDEX,9999) AS SPREGIONTYPE_INDEX,
	                        NVL(B.SERVERPART_INDEX,9999) AS SERVERPART_INDEX,NVL(B.SERVERPART_ID,9999) AS SERVERPART_ID,
							B.SERVERPART_NAME,
                            A.BUSINESS_TYPE,
		                    NVL(TOTAL_COUNT,0) AS TOTALCOUNT,
							NVL(REVENUE_AMOUNT,0) AS TOTALSELLAMOUNT,
	                        NVL(TICKET_COUNT,0) AS TICKETCOUNT,
                            A.SHOPTRADE,A.SERVERPARTSHOP_ID
	                    FROM 
		                    PLATFORM_DASHBOARD.T_REVENUEDAILY A,
		                    HIGHWAY_STORAGE.T_SERVERPART B
	                    WHERE 
							A.REVENUEDAILY_STATE = 1 AND  
	                        A.SERVERPART_ID = B.SERVERPART_ID {sql} 
                            AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP C 
                                WHERE A.SHOPTRADE = C.SHOPTRADE AND A.SERVERPART_ID = C.SERVERPART_ID {sql1})
                        )D
                    GROUP BY SPREGIONTYPE_NAME,SPREGIONTYPE_INDEX,SERVERPART_INDEX,SERVERPART_ID,
                        SERVERPART_NAME,BUSINESS_TYPE,SHOPTRADE,SERVERPARTSHOP_ID";
            DataTable dt = serverpart.ExecuteDataTable(sql2);
            // These columns are filled row by row below, not by the query.
            dt.Columns.Add("SHOPSHORTNAME", typeof(string));
            dt.Columns.Add("MERCHANTS_ID", typeof(decimal));
            dt.Columns["MERCHANTS_ID"].AllowDBNull = true;
            dt.Columns.Add("MERCHANTS_NAME", typeof(string));
            string sql5 = $@"SELECT  
                    C.SERVERPART_ID,SHOPNAME,SHOPSHORTNAME,TO_CHAR(SERVERPARTSHOP_ID)AS SERVERPARTSHOP_ID,SHOPTRADE,BUSINESS_TYPE 
                FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP C WHERE ISVALID = 1 {sql1}";
            // Loads valid shops under the same sql1 filters, used to look up short names and to
            // count shops per service area.
            DataTable dtShop = serverpart.ExecuteDataTable(sql5);
            string sql6 = "SELECT MERCHANTS_ID,MERCHANTS_NAME,PROJECT_STARTDATE,SERVERPARTSHOP_ID FROM CONTRACT_STORAGE.T_BUSINESSPROJECT B WHERE PROJECT_VALID = 1 AND SERVERPARTSHOP_ID IS NOT NULL";
            // All valid business projects that have a shop ID are loaded once and matched in
            // memory.
            var dtBusinessproject = serverpart.ExecuteDataTable(sql6).AsEnumerable().ToList();
            foreach (DataRow item in dt.Rows)
            {
                // Takes the short name of the first shop with the same service area, business type
                // and shop trade. The shop's SHOPTRADE is text and is parsed to a decimal for the
                // comparison. Rows with no match get an empty name.
                item["SHOPSHORTNAME"] = dtShop.AsEnumerable().FirstOrDefault(a => a.Field<decimal>("SERVERPART_ID") == item.Field<decimal>("SERVERPART_ID") && a.Field<decimal>("BUSINESS_TYPE") == item.Field<decimal>("BUSINESS_TYPE") && a.Field<string>("SHOPTRADE").TryParseToDecimal() == item.Field<decimal>("SHOPTRADE"))?.Field<string>("SHOPSHORTNAME") ?? "";
                if (!string.IsNullOrWhiteSpace(item.Field<string>("SERVERPARTSHOP_ID")))
                {
                    // The shop ID field is read as text and may hold several comma-separated IDs.
                    // A project matches when its own SERVERPARTSHOP_ID equals one of them exactly.
                    var SERVERPARTSHOP_IDS = item.Field<string>("SERVERPARTSHOP_ID").Split(",");
                    // Among the matching projects, the one with the latest PROJECT_STARTDATE
                    // supplies the merchant.
                    var ewew = dtBusinessproject.Where(a => SERVERPARTSHOP_IDS.Contains(a.Field<string>("SERVERPARTSHOP_ID"))).OrderByDescending(a => a.Field<DateTime>("PROJECT_STARTDATE")).FirstOrDefault();
                    if (ewew != null)
                    {
                        item["MERCHANTS_ID"] = ewew.Field<decimal?>("MERCHANTS_ID");
                        item["MERCHANTS_NAME"] = ewew.Field<string>("MERCHANTS_NAME") ?? "";
                    }
                }
            }
            if (!string.IsNullOrEmpty(shopNames))
            {
                // Keeps only rows whose short name is in the comma list. Quotes are doubled and
                // each comma becomes "','", so "A,B" yields SHOPSHORTNAME in ('A','B'). ToTable
                // copies the filtered rows into a new table.
                dt.DefaultView.RowFilter = "SHOPSHORTNAME in ('" + shopNames.Replace("'", "''").Replace(",", "','") + "')";
                dt = dt.DefaultView.ToTable();
            }
            List<NestingModel<TransactionCustomerModel>> res = new List<NestingModel<TransactionCustomerModel>>();
            // Region level: takes distinct (index, name) pairs ordered by index, and the index
            // text becomes the node Id.
            foreach (var item in dt.AsEnumerable().OrderBy(a => a.Field<decimal>("SPREGIONTYPE_INDEX")).Select(a => new KeyValuePair<string, string>(a.Field<decimal>("SPREGIONTYPE_INDEX").ToString(), a.Field<string>("SPREGIONTYPE_NAME"))).Distinct().ToList())
            {
                var SPREGIONTYPE_ID = item.Key;
                var SPREGIONTYPE_NAME = item.Value;
                var A = new NestingModel<TransactionCustomerModel>()
                {
                    node = new TransactionCustomerModel() { Id = SPREGIONTYPE_ID?.ToString() ?? string.Empty, Name = SPREGIONTYPE_NAME },
                    children = new List<NestingModel<TransactionCustomerModel>>(),
                };
                // Service areas are found by region name, ordered by SERVERPART_INDEX and made
                // distinct by (ID, name).
                foreach (var item1 in dt.AsEnumerable().OrderBy(a => a.Field<decimal>("SERVERPART_INDEX")).Where(a => a.Field<string>("SPREGIONTYPE_NAME") == SPREGIONTYPE_NAME).Select(a => new KeyValuePair<decimal, string>(a.Field<decimal>("SERVERPART_ID"), a.Field<string>("SERVERPART_NAME"))).Distinct().ToList())
                {
                    var SERVERPART_ID = item1.Key;
                    var SERVERPART_NAME = item1.Value;
                    var B = new NestingModel<TransactionCustomerModel>()
                    {
                        node = new TransactionCustomerModel() { Id = SERVERPART_ID.ToString(), Name = SERVERPART_NAME, SpregiontypeName = SPREGIONTYPE_NAME },
                        children = new List<NestingModel<TransactionCustomerModel>>(),
                    };
                    // Shop nodes group rows by short name within a service area name. Rows with
                    // different shop IDs but the same short name, including an empty one, merge
                    // into one node whose Id and Name are both that short name.
                    foreach (var item2 in dt.AsEnumerable().Where(a => a.Field<string>("SERVERPART_NAME") == SERVERPART_NAME).Select(a => new KeyValuePair<string, string>(a.Field<string>("SHOPSHORTNAME"), a.Field<string>("SHOPSHORTNAME"))).Distinct().ToList())
                    {
                        var SHOPNAME = item2;
                        // Rows are ordered by SERVERPARTSHOP_ID text, so the merchant, shop trade
                        // and business type come from the row with the smallest ID string.
                        var listDataRow = dt.AsEnumerable().Where(a => a.Field<string>("SERVERPART_NAME") == SERVERPART_NAME && a.Field<string>("SHOPSHORTNAME") == SHOPNAME.Key).OrderBy(a => a.Field<string>("SERVERPARTSHOP_ID")).ToList();
                        var C = new NestingModel<TransactionCustomerModel>()
                        {
                            node = new TransactionCustomerModel()
                            {
                                Id = SHOPNAME.Key,
                                Name = SHOPNAME.Value,
                                SERVERPARTSHOP_ID = SHOPNAME.Key,
                                SERVERPARTSHOP_NAME = SHOPNAME.Value,
                                MERCHANTS_ID = listDataRow.FirstOrDefault()?.Field<decimal?>("MERCHANTS_ID"),
                                MERCHANTS_NAME = listDataRow.FirstOrDefault()?.Field<string>("MERCHANTS_NAME"),
                                ServerpartName = B.node.Name,
                                ServerpartId = SERVERPART_ID,
                                SpregiontypeName = B.node.SpregiontypeName,
                                ShopTrade = listDataRow.FirstOrDefault()?.Field<decimal>("SHOPTRADE"),
                                BusinessType = listDataRow.FirstOrDefault()?.Field<decimal>("BUSINESS_TYPE"),
                                TotalCount = listDataRow.Sum(a => a.Field<decimal>("TOTALCOUNT")),
                                TotalSellAmount = listDataRow.Sum(a => a.Field<decimal>("TOTALSELLAMOUNT")),
                                TicketCount = listDataRow.Sum(a => a.Field<decimal>("TICKETCOUNT")),
                                ShopCount =null
                            }
                        };
                        // Averages come from the summed values. For example, 300 items, 4500 in
                        // sales and 120 tickets give 2.5 items per ticket, 37.5 per ticket and 15
                        // per item.
                        C.node.AverageCount = C.node.TicketCount == 0 ? 0 : Math.Round(C.node.TotalCount / C.node.TicketCount, 2);
                        C.node.AverageAmount = C.node.TicketCount == 0 ? 0 : Math.Round(C.node.TotalSellAmount / C.node.TicketCount, 2);
                        C.node.AverageCommodity = C.node.TotalCount == 0 ? 0 : Math.Round(C.node.TotalSellAmount / C.node.TotalCount, 2);
                        B.children.Add(C);
                    }
                    // ShopCount is the number of valid shops in the service area under sql1, not
                    // the number of shop nodes built above.
                    int ShopCount = dtShop.Select("SERVERPART_ID = '" + SERVERPART_ID + "'").Length;
                    B.node.ShopCount = ShopCount;
                    // Shops are listed by TotalCount, highest first.
                    B.children = B.children.OrderByDescending(a => a.node.TotalCount).ToList();
                    // Parent totals are summed from the children, and averages are recomputed from
                    // those sums rather than averaged. Children with 100/50 and 30/10 items per
                    // ticket give 130/60 = 2.17, not 2.5.
                    B.node.TotalCount = B.children.Sum(a => a.node.TotalCount);
                    B.node.TotalSellAmount = B.children.Sum(a => a.node.TotalSellAmount);
                    B.node.TicketCount = B.children.Sum(a => a.node.TicketCount);
                    B.node.AverageCount = B.node.TicketCount == 0 ? 0 : Math.Round(B.node.TotalCount / B.node.TicketCount, 2);
                    B.node.AverageAmount = B.node.TicketCount == 0 ? 0 : Math.Round(B.node.TotalSellAmount / B.node.TicketCount, 2);
                    B.node.AverageCommodity = B.node.TotalCount == 0 ? 0 : Math.Round(B.node.TotalSellAmount / B.node.TotalCount, 2);
                    A.children.Add(B);
                }
                // Region totals roll up the same way from their service areas.
                A.node.ShopCount = A.children.Sum(a => a.node.ShopCount);
                A.node.TotalCount = A.children.Sum(a => a.node.TotalCount);
                A.node.TotalSellAmount = A.children.Sum(a => a.node.TotalSellAmount);
                A.node.TicketCount = A.children.Sum(a => a.node.TicketCount);
                A.node.AverageCount = A.node.TicketCount == 0 ? 0 : Math.Round(A.node.TotalCount / A.node.TicketCount, 2);
                A.node.AverageAmount = A.node.TicketCount == 0 ? 0 : Math.Round(A.node.TotalSellAmount / A.node.TicketCount, 2);
                A.node.AverageCommodity = A.node.TotalCount == 0 ? 0 : Math.Round(A.node.TotalSellAmount / A.node.TotalCount, 2);
                res.Add(A);
            }
            var results = new List<NestingModel<TransactionCustomerModel>>();
            // A single total node named 合计 holds all regions as children, with the same sums and
            // averages taken over them. The returned list always has exactly this one element.
            var total = new NestingModel<TransactionCustomerModel>()
            {
                node = new TransactionCustomerModel() { Name = "合计", ShopCount = res.Sum(a => a.node.ShopCount), TotalCount = res.Sum(a => a.node.TotalCount), TotalSellAmount = res.Sum(a => a.node.TotalSellAmount), TicketCount = res.Sum(a => a.node.TicketCount) },
                children = new List<NestingModel<TransactionCustomerModel>>(),
            };
            total.node.AverageCount = total.node.TicketCount == 0 ? 0 : Math.Round(total.node.TotalCount / total.node.TicketCount, 2);
            total.node.AverageAmount = total.node.TicketCount == 0 ? 0 : Math.Round(total.node.TotalSellAmount / total.node.TicketCount, 2);
            total.node.AverageCommodity = total.node.TotalCount == 0 ? 0 : Math.Round(total.node.TotalSellAmount / total.node.TotalCount, 2);
            total.children.AddRange(res);
            results.Add(total);
            return results;
        }
        #endregion
    }
}
