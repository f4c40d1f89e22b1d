/*
 * Builds a transaction and customer statistics report from daily revenue rows, returned as a
 * one-node tree whose root is a grand total. GetTransactionCustomerByDate first turns its
 * comma-separated filters into two SQL fragments: one for the daily revenue table (A) and one for
 * the shop table (C). It then runs an aggregate query over daily revenue, and a second query over
 * valid shops to attach shop short names. The rows are then shaped either into one node per
 * statistics date (wrapType 0) or into a region, serverpart and shop tree. Totals at every level
 * are summed from the level below, and the averages are recomputed from those sums. ToSqlInList
 * quotes every list value for the IN clauses.
 */
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Model;
using SuperMap.RealEstate.Coop.MerchantModel_M.Business;
using SuperMap.RealEstate.Coop.MerchantModel_M.Model;
namespace AlsaRen.Common.GeneralMethod
{
    public partial class RevenueHelper
    {
        #region 交易数据分析
        /// <summary>
        /// 交易数据分析
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartIds"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="shopNames"></param>
        /// <param name="shopTrade"></param>
        /// <param name="businessType"></param>
        /// <param name="targetSystem"></param>
        /// <param name="SearchKeyName">"MerchantName"、 "Brand"、"Shop"、"Serverpart"</param>
        /// <param name="SearchKeyValue"></param>
        /// <param name="wrapType">0：按日期年月日； 1：按片区店铺</param>
        /// <returns></returns>
        public static List<NestingModel<TransactionCustomerModel>> GetTransactionCustomerByDate(Transaction transaction, string ServerpartIds, string startDate, string endDate, string shopNames = "", string shopTrade = "", string businessType = "", int? targetSystem = null, string SearchKeyName = "", string SearchKeyValue = "", int wrapType = 0)
        {
            #region 参数初始化
            // The same quoted list feeds both fragments: start_sql filters the revenue rows (alias
            // A), while serparts_sql filters the shop rows (alias C) used by the EXISTS clause and
            // by the short-name query.
            string serverpartList = ToSqlInList(ServerpartIds);
            string start_sql = "  AND A.SERVERPART_ID IN (" + serverpartList + ")";
            string serparts_sql = " AND C.SERVERPART_ID IN (" + serverpartList + ")";
            // Shop trade and business type narrow both the revenue rows and the matching shop
            // rows, so a revenue row survives only if a shop with the same trade and serverpart
            // also passes these filters.
            if (!string.IsNullOrEmpty(shopTrade))
            {
                string shopTradeList = ToSqlInList(shopTrade);
                start_sql += " AND A.SHOPTRADE IN (" + shopTradeList + ")";
                serparts_sql += " AND C.SHOPTRADE IN (" + shopTradeList + ")";
            }
            if (!string.IsNullOrEmpty(businessType))
            {
                string businessTypeList = ToSqlInList(businessType);
                start_sql += " AND A.BUSINESS_TYPE IN (" + businessTypeList + ")";
                serparts_sql += " AND C.BUSINESS_TYPE IN (" + businessTypeList + ")";
            }
            // STATISTICS_DATE is compared as a yyyyMMdd number, so a start of 2024-01-05 becomes
            // the bound 20240105, inclusive.
            if (!string.IsNullOrEmpty(startDate))
            {
                start_sql += " AND A.STATISTICS_DATE >= " + startDate.TryParseToDateTime().Value.ToString("yyyyMMdd");
            }
            // The upper bound is the end date plus one as a number, so an end of 2024-01-31 gives
            // "< 20240131+1", that is below 20240132, which keeps the whole end day and nothing
            // after it.
            if (!string.IsNullOrEmpty(endDate))
            {
                start_sql += " AND A.STATISTICS_DATE < " + endDate.TryParseToDateTime().Value.ToString("yyyyMMdd") + "+1";
            }
            // Only the two named TransferType values add a condition; any other targetSystem value
            // leaves the shop rows unfiltered by transfer type.
            if (targetSystem != null)
            {
                if (targetSystem.Value == (int)TransferType.移动端)
                {
                    // Mobile shops are those with a positive TRANSFER_TYPE.
                    serparts_sql += " AND C.TRANSFER_TYPE > 0";
                }
                else if (targetSystem.Value == (int)TransferType.PC端)
                {
                    // PC shops are those whose TRANSFER_TYPE is 0 or null, since NVL maps null to
                    // 0.
                    serparts_sql += " AND NVL(C.TRANSFER_TYPE,0) = 0";
                }
            }
            #endregion

            #region 筛选条件sql
            // The search applies only when both a key name and a value are given; it filters the
            // shop table, not the revenue table.
            if (!string.IsNullOrWhiteSpace(SearchKeyName) && !string.IsNullOrWhiteSpace(SearchKeyValue))
            {
                string serparts_condition = "";
                // Single quotes in the search value are doubled so it stays inside the LIKE string
                // literal.
                string searchValue = SearchKeyValue.Replace("'", "''");
                // Key names are split on commas without trimming, so " Brand" with a leading space
                // matches no case and is ignored, as is any unknown key.
                string[] SearchKeyNameSzY = SearchKeyName.Split(',');
                foreach (var key in SearchKeyNameSzY)
                {
                    // Each recognised key adds one LIKE test on its column, and the tests are
                    // joined with OR. For example, "Brand,Shop" gives "C.BRAND_NAME LIKE '%v%' OR
                    // C.SHOPNAME LIKE '%v%'".
                    switch (key)
                    {
                        case "MerchantName":
                            serparts_condition += ((serparts_condition == "") ? "" : " OR ") + "C.SELLER_NAME LIKE '%" + searchValue + "%'";
                            break;
                        case "Brand":
                            serparts_condition += ((serparts_condition == "") ? "" : " OR ") + "C.BRAND_NAME LIKE '%" + searchValue + "%'";
                            break;
                        case "Shop":
                            serparts_condition += ((serparts_condition == "") ? "" : " OR ") + "C.SHOPNAME LIKE '%" + searchValue + "%'";
                            break;
                        case "Serverpart":
                            serparts_condition += ((serparts_condition == "") ? "" : " OR ") + "C.SERVERPART_NAME LIKE '%" + searchValue + "%'";
                            break;
                    }
                }
                // If no key was recognised, no condition is added instead of an empty "AND ()".
                if (serparts_condition != "")
                {
                    serparts_sql += " AND (" + serparts_condition + ")";
                }
            }
            #endregion

            //商铺经营情况统计
            #region sql
            SERVERPART dal = new SERVERPART(transaction);
            // The inner query keeps only rows with REVENUEDAILY_STATE = 1 and joins them to their
            // serverpart; a missing region or serverpart index becomes 9999 so those rows sort
            // last. The outer query sums counts, amounts and tickets per region, serverpart,
            // business type, shop trade and date. Its averages guard against a zero divisor by
            // returning 0. ShopCount is always 0 here.
            string sql = $@"
                    SELECT  SPREGIONTYPE_NAME,NVL(SPREGIONTYPE_INDEX,9999) AS SPREGIONTYPE_INDEX,
                        NVL(SERVERPART_INDEX,9999) AS SERVERPART_INDEX,NVL( SERVERPART_ID,9999) AS SERVERPART_ID,
                        SERVERPART_NAME,
                        BUSINESS_TYPE,0 as ShopCount,
	                    SUM(TOTALCOUNT) AS TOTALCOUNT,SUM(TOTALSELLAMOUNT) AS TOTALSELLAMOUNT,SUM(TICKETCOUNT) AS TICKETCOUNT,
	                    CASE WHEN SUM(TICKETCOUNT) = 0 THEN 0 ELSE ROUND(SUM(TOTALCOUNT) / SUM(TICKETCOUNT),2) END AS AVERAGECOUNT,
                        CASE WHEN SUM(TICKETCOUNT) = 0 THEN 0 ELSE ROUND(SUM(TOTALSELLAMOUNT) / SUM(TICKETCOUNT),2) END AS AVERAGEAMOUNT ,
                        CASE WHEN SUM(TOTALCOUNT) = 0 THEN 0 ELSE ROUND(SUM(TOTALSELLAMOUNT) / SUM(TOTALCOUNT),2) END AS AVERAGCOMMODITY,
                        SHOPTRADE,STATISTICS_DATE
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
                            A.SHOPTRADE,A.STATISTICS_DATE
	                    FROM 
		                    PLATFORM_DASHBOARD.T_REVENUEDAILY A,
		                    HIGHWAY_STORAGE.T_SERVERPART B
	                    WHERE 
							A.REVENUEDAILY_STATE = 1 AND  
	                        A.SERVERPART_ID = B.SERVERPART_ID {start_sql} 
                            AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP C 
                                WHERE A.SHOPTRADE = C.SHOPTRADE AND A.SERVERPART_ID = C.SERVERPART_ID {serparts_sql})
                        )D
                    GROUP BY SPREGIONTYPE_NAME,SPREGIONTYPE_INDEX,SERVERPART_INDEX,SERVERPART_ID,
                        SERVERPART_NAME,BUSINESS_TYPE,SHOPTRADE,STATISTICS_DATE";
            #endregion

            // Each result row is one shop trade of one serverpart on one statistics date, already
            // summed.
            DataTable dt = dal.ExecuteDataTable(sql);

            // The empty SHOPSHORTNAME column is added before the loop below fills it, because the
            // shopNames filter and the shop level of the tree read it.
            dt.Columns.Add("SHOPSHORTNAME", typeof(string));
            //根据片区id、卖场id统计
            string sql2 = $@"SELECT  
                    C.SERVERPART_ID,SHOPNAME,SHOPSHORTNAME,TO_CHAR(SERVERPARTSHOP_ID)AS SERVERPARTSHOP_ID,SHOPTRADE,BUSINESS_TYPE 
                FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP C WHERE ISVALID = 1 {serparts_sql}";
            // The short-name lookup uses the same shop filters but no date range, and keeps only
            // shops with ISVALID = 1.
            DataTable dtSerparts = dal.ExecuteDataTable(sql2);

            // For each revenue row, the first valid shop whose SERVERPARTSHOP_ID text equals the
            // row's SHOPTRADE text supplies the short name; with no match the name is an empty
            // string.
            foreach (DataRow item in dt.Rows)
            {
                item["SHOPSHORTNAME"] =
                    dtSerparts.AsEnumerable().FirstOrDefault(a => a.Field<string>("SERVERPARTSHOP_ID") == item["SHOPTRADE"].ToString())?
                                              .Field<string>("SHOPSHORTNAME") ?? "";
            }
            // Filters the revenue rows by short name. For example, "A,B" becomes the filter
            // SHOPSHORTNAME in ('A','B'), and rows with an empty short name drop out unless the
            // list names one.
            if (!string.IsNullOrEmpty(shopNames))
            {
                dt.DefaultView.RowFilter = "SHOPSHORTNAME in ('" + shopNames.Replace("'", "''").Replace(",", "','") + "')";
                // ToTable copies only the rows visible through the row filter, so all later
                // grouping sees the filtered set.
                dt = dt.DefaultView.ToTable();
            }
            List<NestingModel<TransactionCustomerModel>> list = new List<NestingModel<TransactionCustomerModel>>();
            // With wrapType 0 the list is flat: one node per statistics date, newest first, with
            // no children.
            if (wrapType == 0)
            {
                #region 按年月日
                // The averages are recomputed from the summed totals of the day, not averaged
                // across rows. For example, rows of 100 items / 40 tickets and 50 items / 10
                // tickets give 150 / 50 = 3.00, not the mean of 2.5 and 5.
                foreach (var item in dt.AsEnumerable().GroupBy(r => r.Field<decimal>("STATISTICS_DATE")).Select(r => new
                {
                    STATISTICS_DATE = r.Key,
                    TOTALCOUNT = r.AsEnumerable().Sum(x => x.Field<decimal>("TOTALCOUNT")),
                    TOTALSELLAMOUNT = r.AsEnumerable().Sum(x => x.Field<decimal>("TOTALSELLAMOUNT")),
                    TICKETCOUNT = r.AsEnumerable().Sum(x => x.Field<decimal>("TICKETCOUNT")),
                    AVERAGECOUNT = r.AsEnumerable().Sum(x => x.Field<decimal>("TICKETCOUNT")) == 0 ? 0 : Math.Round(r.Sum(x => x.Field<decimal>("TOTALCOUNT")) / r.Sum(x => x.Field<decimal>("TICKETCOUNT")), 2),
                    AVERAGEAMOUNT = r.AsEnumerable().Sum(x => x.Field<decimal>("TICKETCOUNT")) == 0 ? 0 : Math.Round(r.Sum(x => x.Field<decimal>("TOTALSELLAMOUNT")) / r.Sum(x => x.Field<decimal>("TICKETCOUNT")), 2),
                    AVERAGCOMMODITY = r.AsEnumerable().Sum(x => x.Field<decimal>("TOTALCOUNT")) == 0 ? 0 : Math.Round(r.Sum(x => x.Field<decimal>("TOTALSELLAMOUNT")) / r.Sum(x => x.Field<decimal>("TOTALCOUNT")), 2)
                }).OrderByDescending(r => r.STATISTICS_DATE).ToList())
                {
                    // The date key is converted through TranslateDateTime and TryParseToDateTime,
                    // then formatted as yyyy-MM-dd for the node name.
                    NestingModel<TransactionCustomerModel> temp = new NestingModel<TransactionCustomerModel>()
                    {
                        node = new TransactionCustomerModel()
                        {
                            Name = item.STATISTICS_DATE.ToString().TranslateDateTime().TryParseToDateTime().Value.ToString("yyyy-MM-dd"),
                            TotalCount = item.TOTALCOUNT,
                            TotalSellAmount = item.TOTALSELLAMOUNT,
                            TicketCount = item.TICKETCOUNT,
                            AverageCount = item.AVERAGECOUNT,
                            AverageAmount = item.AVERAGEAMOUNT,
                            AverageCommodity = item.AVERAGCOMMODITY
                        }
                    };
                    // Date nodes carry no Id.
                    list.Add(temp);
                }
                #endregion
            }
            else
            {
                #region 按片区、商铺
                //片区
                foreach (var spregion in dt.AsEnumerable().OrderBy(r => r.Field<decimal>("SPREGIONTYPE_INDEX")).Select(r => new KeyValuePair<string, string>(r.Field<string>("SPREGIONTYPE_NAME"), r.Field<string>("SPREGIONTYPE_NAME"))).Distinct().ToList())
                {
                    // Regions are identified only by name: both the key and the value of the pair
                    // are the region name, so the Id of a region node is its name. Distinct works
                    // on the pair's values, and rows are ordered by region index before that.
                    string spregionId = spregion.Key;
                    NestingModel<TransactionCustomerModel> node_spregion = new NestingModel<TransactionCustomerModel>()
                    {
                        node = new TransactionCustomerModel()
                        {
                            Id = spregionId ?? string.Empty,
                            Name = spregion.Value,

                        },
                        children = new List<NestingModel<TransactionCustomerModel>>()
                    };
                    //片区下面的服务区
                    foreach (var serverpart in dt.AsEnumerable().OrderBy(r => r.Field<decimal>("SERVERPART_INDEX")).Where(r => r.Field<string>("SPREGIONTYPE_NAME") == spregion.Value).Select(r => new KeyValuePair<decimal, string>(r.Field<decimal>("SERVERPART_ID"), r.Field<string>("SERVERPART_NAME"))).Distinct().ToList())
                    {
                        // Serverparts come from rows whose region name matches, ordered by
                        // serverpart index, with duplicate id and name pairs removed.
                        decimal serverpartId = serverpart.Key;
                        string serverpartName = serverpart.Value;
                        // A serverpart node starts with only an Id and a name; its totals are
                        // filled in after all its shops are added.
                        NestingModel<TransactionCustomerModel> node_serverpart = new NestingModel<TransactionCustomerModel>()
                        {
                            node = new TransactionCustomerModel()
                            {
                                Id = serverpartId.ToString(),
                                Name = serverpartName
                            },
                            children = new List<NestingModel<TransactionCustomerModel>>()
                        };
                        //服务区下面的商铺
                        foreach (var shop in dt.AsEnumerable().Where(r => r.Field<string>("SERVERPART_NAME") == serverpartName).Select(r => new KeyValuePair<string, string>(r["SHOPTRADE"].ToString(), r.Field<string>("SHOPSHORTNAME"))).OrderByDescending(r => r.Value).Distinct().ToList())
                        {
                            // Shops are listed per serverpart name, ordered by short name
                            // descending, one node per distinct pair of trade code and short name.
                            string shopTradeCode = shop.Key, shopName = shop.Value;
                            // All date rows of this shop are collected, so a shop node totals the
                            // whole date range.
                            var shopRows = dt.AsEnumerable().Where(r => r.Field<string>("SERVERPART_NAME") == serverpartName && r["SHOPTRADE"].ToString() == shopTradeCode).ToList();
                            // The shop node records its serverpart and region so a flat consumer
                            // can place it without walking the tree.
                            NestingModel<TransactionCustomerModel> node_shop = new NestingModel<TransactionCustomerModel>()
                            {
                                node = new TransactionCustomerModel()
                                {
                                    Name = shopName,
                                    ServerpartName = serverpartName,
                                    ServerpartId = serverpartId,
                                    SpregiontypeName = spregion.Value,
                                    TotalCount = shopRows.Sum(r => r.Field<decimal>("TOTALCOUNT")),
                                    TotalSellAmount = shopRows.Sum(r => r.Field<decimal>("TOTALSELLAMOUNT")),
                                    TicketCount = shopRows.Sum(r => r.Field<decimal>("TICKETCOUNT"))
                                }
                            };
                            #region 平均值计算
                            // Shop averages are derived from the shop's own totals and are 0 when
                            // the divisor is 0, as at every other level.
                            node_shop.node.AverageCount = node_shop.node.TicketCount == 0 ? 0 : Math.Round(node_shop.node.TotalCount / node_shop.node.TicketCount, 2);
                            node_shop.node.AverageAmount = node_shop.node.TicketCount == 0 ? 0 : Math.Round(node_shop.node.TotalSellAmount / node_shop.node.TicketCount, 2);
                            node_shop.node.AverageCommodity = node_shop.node.TotalCount == 0 ? 0 : Math.Round(node_shop.node.TotalSellAmount / node_shop.node.TotalCount, 2);
                            #endregion
                            // Adding the shop here lets the serverpart totals below be summed from
                            // the children.
                            node_serverpart.children.Add(node_shop);
                        }
                        //汇总
                        node_serverpart.children = node_serverpart.children.OrderByDescending(r => r.node.Id).ToList();
                        // Serverpart totals are the sums of their shop nodes, and the averages are
                        // then recomputed from those sums.
                        node_serverpart.node.TotalCount = node_serverpart.children.Sum(r => r.node.TotalCount);
                        node_serverpart.node.TotalSellAmount = node_serverpart.children.Sum(r => r.node.TotalSellAmount);
                        node_serverpart.node.TicketCount = node_serverpart.children.Sum(r => r.node.TicketCount);
                        #region 平均值计算
                        // A zero ticket or item total yields 0 instead of a division by zero.
                        node_serverpart.node.AverageCount = node_serverpart.node.TicketCount == 0 ? 0 : Math.Round(node_serverpart.node.TotalCount / node_serverpart.node.TicketCount, 2);
                        node_serverpart.node.AverageAmount = node_serverpart.node.TicketCount == 0 ? 0 : Math.Round(node_serverpart.node.TotalSellAmount / node_serverpart.node.TicketCount, 2);
                        node_serverpart.node.AverageCommodity = node_serverpart.node.TotalCount == 0 ? 0 : Math.Round(node_serverpart.node.TotalSellAmount / node_serverpart.node.TotalCount, 2);
                        #endregion
                        // The finished serverpart node, with its totals set, is attached to its
                        // region.
                        node_spregion.children.Add(node_serverpart);
                    }
                    //汇总
                    node_spregion.node.TotalCount = node_spregion.children.Sum(r => r.node.TotalCount);
                    // Region totals are summed from the serverpart nodes only after every
                    // serverpart is complete, so the order of these steps matters.
                    node_spregion.node.TotalSellAmount = node_spregion.children.Sum(r => r.node.TotalSellAmount);
                    node_spregion.node.TicketCount = node_spregion.children.Sum(r => r.node.TicketCount);
                    #region 平均值计算
                    // Region averages follow the same rule: they are recomputed from the summed
                    // totals with a zero guard.
                    node_spregion.node.AverageCount = node_spregion.node.TicketCount == 0 ? 0 : Math.Round(node_spregion.node.TotalCount / node_spregion.node.TicketCount, 2);
                    node_spregion.node.AverageAmount = node_spregion.node.TicketCount == 0 ? 0 : Math.Round(node_spregion.node.TotalSellAmount / node_spregion.node.TicketCount, 2);
                    node_spregion.node.AverageCommodity = node_spregion.node.TotalCount == 0 ? 0 : Math.Round(node_spregion.node.TotalSellAmount / node_spregion.node.TotalCount, 2);
                    #endregion
                    // Each top-level entry is either a date node or a region node, depending on
                    // wrapType.
                    list.Add(node_spregion);
                }
                #endregion
            }
            //总计
            List<NestingModel<TransactionCustomerModel>> list2 = new List<NestingModel<TransactionCustomerModel>>();
            // The grand total node "合计" sums the top-level nodes, which are date nodes or region
            // nodes. With no rows, every figure is 0 and its children list is empty.
            NestingModel<TransactionCustomerModel> node2 = new NestingModel<TransactionCustomerModel>()
            {
                node = new TransactionCustomerModel()
                {
                    Name = "合计",
                    TotalCount = list.Sum(r => r.node.TotalCount),
                    TotalSellAmount = list.Sum(r => r.node.TotalSellAmount),
                    TicketCount = list.Sum(r => r.node.TicketCount),
                },
                children = new List<NestingModel<TransactionCustomerModel>>(),
            };
            #region 平均值计算
            // The grand averages are again computed from the summed totals, not from the child
            // averages.
            node2.node.AverageCount = node2.node.TicketCount == 0 ? 0 : Math.Round(node2.node.TotalCount / node2.node.TicketCount, 2);
            node2.node.AverageAmount = node2.node.TicketCount == 0 ? 0 : Math.Round(node2.node.TotalSellAmount / node2.node.TicketCount, 2);
            node2.node.AverageCommodity = node2.node.TotalCount == 0 ? 0 : Math.Round(node2.node.TotalSellAmount / node2.node.TotalCount, 2);
            #endregion
            // The whole report sits under the total node, so callers read the total from the
            // single root and the detail from its children.
            node2.children.AddRange(list);

            list2.Add(node2);

            // The result always holds exactly one root node, even when no data matched.
            return list2;
        }

        /// <summary>
        /// 将逗号分隔的值转换为SQL IN 列表中的字符串常量
        /// </summary>
        private static string ToSqlInList(string values)
        {
            // Each comma-separated value is trimmed of spaces and surrounding single quotes, has
            // inner quotes doubled, and is wrapped in quotes. For example, "1, 2,'3'" becomes
            // '1','2','3'. A null or empty input yields a single empty literal, '', so the IN
            // clause stays valid but matches only empty values.
            return string.Join(",", (values ?? string.Empty).Split(',')
                .Select(v => "'" + v.Trim().Trim('\'').Replace("'", "''") + "'"));
        }
        #endregion
    }
}
