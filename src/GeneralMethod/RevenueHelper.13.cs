/*
 * Builds a period-over-period comparison of daily revenue figures as a tree of NestingModel nodes
 * under a single total row. GetRevenueQOQByDate turns the filter arguments into one SQL text,
 * passing numeric ID lists through ToSqlNumberList. It runs that SQL and a second shop lookup
 * through the same SERVERPART service on the caller's transaction, then attaches a shop short name
 * to each result row. The rows are either rolled up into one node per statistics date, or nested
 * as region type, then service area, then date, with amounts summed at each level. A final total
 * node is built from the top-level nodes and returned as the only element of the list.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class RevenueHelper
    {
        /// <summary>
        /// 根据时间获取收入环比管理
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartIds"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="MOMstartDate"></param>
        /// <param name="MOMendDate"></param>
        /// <param name="SELECTTYPE"></param>
        /// <param name="shopNames"></param>
        /// <param name="shopTrade"></param>
        /// <param name="businessType"></param>
        /// <param name="targetSystem"></param>
        /// <param name="SearchKeyName"></param>
        /// <param name="SearchKeyValue"></param>
        /// <returns></returns>
        public static List<NestingModel<RevenueQOQModel>> GetRevenueQOQByDate(SuperMap.RealEstate.ServiceModel.Transaction transaction, string ServerpartIds, string startDate, string endDate, string MOMstartDate, string MOMendDate, int SELECTTYPE = 1, string shopNames = "", string shopTrade = "", string businessType = "", int? targetSystem = null, string SearchKeyName = "", string SearchKeyValue = "", int wrapType = 0)
        {
            

            // Multiplier that turns a ratio into a percentage in every in-memory change
            // calculation; the SQL uses a literal 100 for the same purpose.
            int overShowby = 100;
            DataTable dt = new DataTable();

            #region 处理条件

            // Filters shared by both periods. Each condition starts with " AND " so it can be
            // appended after the date range in either half of the UNION.
            string whereSql = "";

            string wheresqlStr = "";
            // Conditions on the shop table alias C. They go inside both EXISTS subqueries and into
            // the shop lookup query, so a revenue row counts only if a matching shop passes them.
            string wheresqlStrTemp = "";
            string ColunmName = "";
            if (!string.IsNullOrEmpty(ServerpartIds))
            {
                // Each ID list is parsed as numbers first, so a non-numeric item raises
                // ArgumentException before any SQL runs.
                whereSql += " AND SERVERPART_ID IN (" + ToSqlNumberList(ServerpartIds, nameof(ServerpartIds)) + ") ";
            }
            if (!string.IsNullOrEmpty(shopTrade))
            {
                whereSql += " AND A.SHOPTRADE IN (" + ToSqlNumberList(shopTrade, nameof(shopTrade)) + ")";
            }
            if (!string.IsNullOrEmpty(businessType))
            {
                whereSql += " AND A.BUSINESS_TYPE IN (" + ToSqlNumberList(businessType, nameof(businessType)) + ")";
            }


            // A value of 1 keeps shops whose TRANSFER_TYPE is above zero, and 0 keeps those whose
            // TRANSFER_TYPE is null or zero. Null or any other value adds no condition.
            if (targetSystem.HasValue)
            {
                if (targetSystem.Value == 1)
                {
                    wheresqlStrTemp = " AND C.TRANSFER_TYPE > 0";
                }
                else if (targetSystem.Value == 0)
                {
                    wheresqlStrTemp = " AND NVL(C.TRANSFER_TYPE,0) = 0";
                }
            }
            

            //统计日期
            string wheresqlGrp = " AND A.STATISTICS_DATE >= ";
            

            // Date bounds are written as yyyyMMdd numbers and compared with STATISTICS_DATE, with
            // both ends inclusive; DateTime.Parse throws if a date string cannot be parsed.
            string sGData =
                    wheresqlGrp + "" + DateTime.Parse(startDate).ToString("yyyyMMdd") + " AND STATISTICS_DATE <= " +
                    DateTime.Parse(endDate).ToString("yyyyMMdd");
            
            
            // Same kind of range for the comparison period, used only in the second half of the
            // UNION.
            string sTemp =
                    wheresqlGrp + "" + DateTime.Parse(MOMstartDate).ToString("yyyyMMdd") + " AND STATISTICS_DATE <= " +
                    DateTime.Parse(MOMendDate).ToString("yyyyMMdd");

            // Picks which family of columns the outer query reads. The outputs are still named
            // CASHPAY_* whichever measure is chosen, and any other value leaves the name empty.
            if (SELECTTYPE == 1)
            {
                //营业额
                ColunmName = "CASHPAY";
            }
            else if (SELECTTYPE == 2)
            {
                //客流量
                ColunmName = "TOTALCOUNT";
            }
            else if (SELECTTYPE == 3)
            {
                //销售笔数
                ColunmName = "TICKETCOUNT";
            }


            // The search applies only when both name and value are non-blank.
            if (!string.IsNullOrWhiteSpace(SearchKeyName) && !string.IsNullOrWhiteSpace(SearchKeyValue))
            {
                string SearchKeyWhere = "";
                // Doubling single quotes keeps the value inside the quoted LIKE pattern.
                string searchValue = SearchKeyValue.Replace("'", "''");
                // SearchKeyName is a comma list. Each recognised key adds a LIKE on its shop
                // column, joined to the others with OR, and unknown keys are skipped.
                foreach (string keyName in SearchKeyName.Split(','))
                {
                    switch (keyName)
                    {
                        case "MerchantName":
                            SearchKeyWhere += (SearchKeyWhere == "" ? "" : " OR ") + "C.SELLER_NAME LIKE '%" + searchValue + "%'";
                            break;
                        case "Brand":
                            SearchKeyWhere += (SearchKeyWhere == "" ? "" : " OR ") + "C.BRAND_NAME LIKE '%" + searchValue + "%'";
                            break;
                        case "Shop":
                            SearchKeyWhere += (SearchKeyWhere == "" ? "" : " OR ") + "C.SHOPNAME LIKE '%" + searchValue + "%'";
                            break;
                        case "Serverpart":
                            SearchKeyWhere += (SearchKeyWhere == "" ? "" : " OR ") + "C.SERVERPART_NAME LIKE '%" + searchValue + "%'";
                            break;
                        default: break;
                    }
                }
                // If no key was recognised, no search condition is added at all rather than an
                // empty group.
                if (SearchKeyWhere != "")
                {
                    wheresqlStrTemp += " AND (" + SearchKeyWhere + ")";
                }
            }
            // Two aggregates joined by UNION ALL, with column names taken from the first branch,
            // so position decides meaning. The current period fills the _A, _B and _C sums and
            // puts zeros in _D to _F. The comparison branch puts nine zeros first, so its own sums
            // land in _D, _E and _F. {0} is the shop condition, and {1} and {2} are each period's
            // date range plus the shared filters.
            wheresqlStr = String.Format(@"SELECT 
                            SERVERPART_ID, SHOPTRADE, BUSINESS_TYPE,MAX(SHOP_COUNT) AS SHOP_COUNT,
                            SUM(A.REVENUE_AMOUNT_A) AS CASHPAY_A,
                            SUM(A.REVENUE_AMOUNT_B) AS CASHPAY_B,
                            SUM(A.REVENUE_AMOUNT) AS CASHPAY_C,
                            SUM(A.TOTAL_COUNT_A) AS TOTALCOUNT_A,
                            SUM(A.TOTAL_COUNT_B) AS TOTALCOUNT_B,
                            SUM(A.TOTAL_COUNT) AS TOTALCOUNT_C,
                            SUM(A.TICKET_COUNT_A) AS TICKETCOUNT_A,
                            SUM(A.TICKET_COUNT_B) AS TICKETCOUNT_B,
                            SUM(A.TICKET_COUNT) AS TICKETCOUNT_C,
                            0 AS CASHPAY_D,0 AS CASHPAY_E,0 AS CASHPAY_F,
                            0 AS TOTALCOUNT_D,0 AS TOTALCOUNT_E,0 AS TOTALCOUNT_F,
                            0 AS TICKETCOUNT_D,0 AS TICKETCOUNT_E,0 AS TICKETCOUNT_F,
                            STATISTICS_DATE
                        FROM 
                            PLATFORM_DASHBOARD.T_REVENUEDAILY A 
                        WHERE 
                            A.REVENUEDAILY_STATE = 1 AND 
                            EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP C 
                                WHERE A.SERVERPART_ID = C.SERVERPART_ID AND A.SHOPTRADE = C.SHOPTRADE{0}){1} 
                        GROUP BY 
                            SERVERPART_ID, SHOPTRADE, BUSINESS_TYPE,STATISTICS_DATE 
                        UNION ALL 
                        SELECT 
                            SERVERPART_ID, SHOPTRADE, BUSINESS_TYPE,
                            MAX(SHOP_COUNT) AS SHOP_COUNT,0,0,0,0,0,0,0,0,0,
                            SUM(A.REVENUE_AMOUNT_A) AS CASHPAY_A,
                            SUM(A.REVENUE_AMOUNT_B) AS CASHPAY_B,
                            SUM(A.REVENUE_AMOUNT) AS CASHPAY_C,
                            SUM(A.TOTAL_COUNT_A) AS TOTALCOUNT_A,
                            SUM(A.TOTAL_COUNT_B) AS TOTALCOUNT_B,
                            SUM(A.TOTAL_COUNT) AS TOTALCOUNT_C,
                            SUM(A.TICKET_COUNT_A) AS TICKETCOUNT_A,
                            SUM(A.TICKET_COUNT_B) AS TICKETCOUNT_B,
                            SUM(A.TICKET_COUNT) AS TICKETCOUNT_C,
                            STATISTICS_DATE 
                        FROM 
                            PLATFORM_DASHBOARD.T_REVENUEDAILY A 
                        WHERE 
                            A.REVENUEDAILY_STATE = 1 AND 
                            EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP C 
                                WHERE A.SERVERPART_ID = C.SERVERPART_ID AND A.SHOPTRADE = C.SHOPTRADE{0}){2} 
                        GROUP BY 
                            SERVERPART_ID, SHOPTRADE, BUSINESS_TYPE,STATISTICS_DATE ", wheresqlStrTemp, sGData + whereSql, sTemp + whereSql);

            // Reads the chosen measure ({0}) from the union and joins service area details.
            // CASHPAY_A, CASHPAY_B and CASHPAY_TotalA are current-period values; CASHPAY_C,
            // CASHPAY_D and CASHPAY_TotalB are comparison values. Each MOM is (current −
            // comparison) × 100 ÷ comparison to two places, or 0 when the comparison sum is 0; for
            // example 120 against 100 gives 20.00. STATISTICS_DATE is in the GROUP BY, so a row
            // holds both periods only for a date that lies in both ranges. Missing indexes become
            // 999999 so they sort last.
            string wheresqlStr2 = String.Format(@"
                        SELECT 
                            NVL(B.SERVERPART_INDEX,999999) AS SERVERPART_INDEX,B.SERVERPART_ID,B.SERVERPART_NAME,
                            NVL(B.SPREGIONTYPE_INDEX,999999) AS TYPE_INDEX,B.SPREGIONTYPE_NAME AS TYPE_NAME,
                            TO_CHAR(A.SHOPTRADE) AS SHOPNAME,A.SHOPTRADE,NULL AS STATISTICS_TYPE,A.BUSINESS_TYPE,
                            SUM(NVL({0}_A,0)) AS CASHPAY_A,SUM(NVL({0}_B,0)) AS CASHPAY_B,SUM(NVL({0}_C,0)) AS CASHPAY_TotalA,
                            SUM(NVL({0}_D,0)) AS CASHPAY_C,SUM(NVL({0}_E,0)) AS CASHPAY_D,SUM(NVL({0}_F,0)) AS CASHPAY_TotalB,
                            CASE WHEN SUM(NVL({0}_D,0)) = 0 THEN 0 ELSE ROUND((SUM(NVL({0}_A,0)) -
                                SUM(NVL({0}_D,0))) * 100 / SUM(NVL({0}_D,0)),2) END AS MOM_A,
                            CASE WHEN SUM(NVL({0}_E,0)) = 0 THEN 0 ELSE ROUND((SUM(NVL({0}_B,0)) - 
                                SUM(NVL({0}_E,0))) * 100 / SUM(NVL({0}_E,0)) ,2) END AS MOM_B,
                            CASE WHEN SUM(NVL({0}_F,0)) = 0 THEN 0 ELSE ROUND((SUM(NVL({0}_C,0)) - 
                                SUM(NVL({0}_F,0))) * 100 / SUM(NVL({0}_F,0)),2) END AS MOMTOTAL,
                            2 AS ORDERBY,MAX(A.SHOP_COUNT) AS SHOPCOUNT,B.SPREGIONTYPE_ID ,A.STATISTICS_DATE
                        FROM 
                            ({1}) A ,
                            HIGHWAY_STORAGE.T_SERVERPART B 
                        WHERE 
                            A.SERVERPART_ID = B.SERVERPART_ID 
                        GROUP BY 
                            B.SERVERPART_NAME,B.SERVERPART_INDEX,B.SERVERPART_ID,B.SPREGIONTYPE_INDEX,
                            B.SPREGIONTYPE_NAME,B.SPREGIONTYPE_ID,A.SHOPTRADE,A.BUSINESS_TYPE,A.STATISTICS_DATE ", ColunmName, wheresqlStr);

            #endregion

            #region 执行查询语句
            // Both queries run through this service on the caller's transaction.
            var serverpartService = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction);
            

            dt = serverpartService.ExecuteDataTable(wheresqlStr2);
            // Added empty here and filled from the shop query below, so the shopNames filter has a
            // column to test.
            dt.Columns.Add("SHOPSHORTNAME", typeof(string));

            // Loads valid shops under the same transfer and search conditions, to map each result
            // row to a short name.
            var shopSql = $@"SELECT  
                    C.SERVERPART_ID,SHOPNAME,SHOPSHORTNAME,TO_CHAR(SERVERPARTSHOP_ID)AS SERVERPARTSHOP_ID,SHOPTRADE,BUSINESS_TYPE 
                FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP C WHERE ISVALID = 1 {wheresqlStrTemp}";

            DataTable ShopDataTable = serverpartService.ExecuteDataTable(shopSql);

            foreach (DataRow item in dt.Rows)
            {
                // Matches on service area and shop trade, comparing SHOPTRADE after parsing the
                // shop's text value to a decimal. When several shops share a trade the first match
                // wins, and rows with no match get an empty string.
                item[ "SHOPSHORTNAME"] = ShopDataTable.AsEnumerable().FirstOrDefault(s => ((string)s.Field<string>("SHOPTRADE")).TryParseToDecimal(0) == item.Field<decimal>("SHOPTRADE") && s.Field<decimal>("SERVERPART_ID") == item.Field<decimal>("SERVERPART_ID"))?.Field<string>("SHOPSHORTNAME") ?? "";
            }

            #endregion

            #region 处理数据
            if (!string.IsNullOrEmpty(shopNames))
            {
                // Keeps rows whose short name is one of the comma-separated names, with quotes
                // doubled for the filter expression; rows left with an empty short name drop out.
                // ToTable makes dt a new, filtered table.
                dt.DefaultView.RowFilter = "SHOPSHORTNAME in ('" + shopNames.Replace("'", "''").Replace(",", "','") + "')";
                dt = dt.DefaultView.ToTable();
            }

            var resultList = new List<NestingModel<RevenueQOQModel>>();

            // A value of 0 gives a flat list of dates; any other value gives the region → service
            // area → date tree.
            if (wrapType == 0)
            {
                // All rows of one date are summed regardless of area or trade, newest date first.
                // The MOM fields on these nodes are not set.
                foreach (var item in dt.AsEnumerable().GroupBy(s => s.Field<decimal>("STATISTICS_DATE")).Select(s => new
                {
                    STATISTICS_DATE = s.Key,
                    CASHPAY_A = s.Sum(f => f.Field<decimal>("CASHPAY_A")),
                    CASHPAY_B = s.Sum(f => f.Field<decimal>("CASHPAY_B")),
                    CASHPAY_TotalA = s.Sum(f => f.Field<decimal>("CASHPAY_TotalA")),
                    CASHPAY_C = s.Sum(f => f.Field<decimal>("CASHPAY_C")),
                    CASHPAY_D = s.Sum(f => f.Field<decimal>("CASHPAY_D")),
                    CASHPAY_TotalB = s.Sum(f => f.Field<decimal>("CASHPAY_TotalB")),
                }).OrderByDescending(s => s.STATISTICS_DATE).ToList())
                {
                    // Name is the date shown as yyyy-MM-dd; .Value on the parsed date throws if
                    // STATISTICS_DATE is not a valid date.
                    NestingModel<RevenueQOQModel> dd0 = new NestingModel<RevenueQOQModel>()
                    {
                        node = new RevenueQOQModel()
                        {
                            Name = HZQR.Common.Common.Common.TranslateDateTime(item.STATISTICS_DATE.ToString()).TryParseToDateTime().Value.ToString("yyyy-MM-dd"),
                            CASHPAY_A = item.CASHPAY_A,
                            CASHPAY_B = item.CASHPAY_B,
                            CASHPAY_TotalA = item.CASHPAY_TotalA,
                            CASHPAY_C = item.CASHPAY_C,
                            CASHPAY_D = item.CASHPAY_D,
                            CASHPAY_TotalB = item.CASHPAY_TotalB,
                        }
                    };
                    resultList.Add(dd0);
                }




            }
            else
            {
                #region 区域级数据


                // One node per region type name, taken in TYPE_INDEX order. The pair uses the name
                // as both key and value, so Distinct works on the name alone.
                foreach (var spRegionDate in dt.AsEnumerable().OrderBy(s => s.Field<decimal>("TYPE_INDEX")).Select(s => new KeyValuePair<string, string>(s.Field<string>("TYPE_NAME"), s.Field<string>("TYPE_NAME"))).Distinct().ToList())
                {


                    // Region nodes have no Id. Their MOM values are recomputed from the summed
                    // amounts: CASHPAY_A against CASHPAY_C, CASHPAY_B against CASHPAY_D, and
                    // CASHPAY_TotalA against CASHPAY_TotalB. A comparison sum of zero or below
                    // gives 0; for example 150 against 120 gives 25.00. Nullable Sum skips nulls
                    // and returns 0 when there are none, so .Value does not fail.
                    string Id = "";

                    var SPREGIONTYPE_NAME = spRegionDate.Value;

                    // Every row of the region; the service area and date levels below filter this
                    // list further.
                    var itemList = dt.AsEnumerable().Where(s => s.Field<string>("TYPE_NAME") == SPREGIONTYPE_NAME).ToList();
                    //添加区域数据

                    NestingModel<RevenueQOQModel> dd0 = new NestingModel<RevenueQOQModel>()
                    {
                        node = new RevenueQOQModel()
                        {
                            Id = Id,
                            Name = SPREGIONTYPE_NAME,
                            CASHPAY_A = Math.Round(itemList.Sum(n => n.Field<decimal?>("CASHPAY_A")).Value, 2),
                            CASHPAY_B = Math.Round(itemList.Sum(n => n.Field<decimal?>("CASHPAY_B")).Value, 2),
                            CASHPAY_TotalA = Math.Round(itemList.Sum(n => n.Field<decimal?>("CASHPAY_TotalA")).Value, 2),
                            CASHPAY_C = Math.Round(itemList.Sum(n => n.Field<decimal?>("CASHPAY_C")).Value, 2),
                            CASHPAY_D = Math.Round(itemList.Sum(n => n.Field<decimal?>("CASHPAY_D")).Value, 2),
                            CASHPAY_TotalB = Math.Round(itemList.Sum(n => n.Field<decimal?>("CASHPAY_TotalB")).Value, 2),
                            MOM_A = Math.Round((itemList.Sum(n => n.Field<decimal?>("CASHPAY_C")) <= 0 ? 0 : (itemList.Sum(n => n.Field<decimal?>("CASHPAY_A")) - itemList.Sum(n => n.Field<decimal?>("CASHPAY_C"))) * overShowby / itemList.Sum(n => n.Field<decimal?>("CASHPAY_C"))).Value, 2),
                            MOM_B = Math.Round((itemList.Sum(n => n.Field<decimal?>("CASHPAY_D")) <= 0 ? 0 : (itemList.Sum(n => n.Field<decimal?>("CASHPAY_B")) - itemList.Sum(n => n.Field<decimal?>("CASHPAY_D"))) * overShowby / itemList.Sum(n => n.Field<decimal?>("CASHPAY_D"))).Value, 2),
                            MOMTOTAL = Math.Round((itemList.Sum(n => n.Field<decimal?>("CASHPAY_TotalB")) <= 0 ? 0 : (itemList.Sum(n => n.Field<decimal?>("CASHPAY_TotalA")) - itemList.Sum(n => n.Field<decimal?>("CASHPAY_TotalB"))) * overShowby / itemList.Sum(n => n.Field<decimal?>("CASHPAY_TotalB"))).Value, 2),
                        }
                    };


                    dd0.children = new List<NestingModel<RevenueQOQModel>>();
                    // Service areas within the region in SERVERPART_INDEX order, distinct by ID
                    // and name together.
                    foreach (var spRegion in dt.AsEnumerable().OrderBy(s => s.Field<decimal>("SERVERPART_INDEX")).Where(s => s.Field<string>("TYPE_NAME") == SPREGIONTYPE_NAME).Select(s => new KeyValuePair<decimal, string>(s.Field<decimal>("SERVERPART_ID"), s.Field<string>("SERVERPART_NAME"))).Distinct().ToList())
                    {
                        var SERVERPART = spRegion.Value;

                        // Rows of this service area, matched by ID. The node uses the same sums
                        // and MOM rules as the region node.
                        var dic = itemList.Where(s => s.Field<string>("TYPE_NAME") == SPREGIONTYPE_NAME).Where(s => s.Field<decimal>("SERVERPART_ID") == spRegion.Key).ToList();
                        //服务片区数据

                        NestingModel<RevenueQOQModel> dd1 = new NestingModel<RevenueQOQModel>
                        {
                            node = new RevenueQOQModel
                            {
                                Id = spRegion.Key.ToString(),
                                Name = SERVERPART,
                                CASHPAY_A = Math.Round(dic.Sum(n => n.Field<decimal?>("CASHPAY_A")).Value, 2),
                                CASHPAY_B = Math.Round(dic.Sum(n => n.Field<decimal?>("CASHPAY_B")).Value, 2),
                                CASHPAY_TotalA = Math.Round(dic.Sum(n => n.Field<decimal?>("CASHPAY_TotalA")).Value, 2),
                                CASHPAY_C = Math.Round(dic.Sum(n => n.Field<decimal?>("CASHPAY_C")).Value, 2),
                                CASHPAY_D = Math.Round(dic.Sum(n => n.Field<decimal?>("CASHPAY_D")).Value, 2),
                                CASHPAY_TotalB = Math.Round(dic.Sum(n => n.Field<decimal?>("CASHPAY_TotalB")).Value, 2),
                                MOM_A = Math.Round((dic.Sum(n => n.Field<decimal?>("CASHPAY_C")) <= 0 ? 0 : (dic.Sum(n => n.Field<decimal?>("CASHPAY_A")) - dic.Sum(n => n.Field<decimal?>("CASHPAY_C"))) * overShowby / dic.Sum(n => n.Field<decimal?>("CASHPAY_C"))).Value, 2),
                                MOM_B = Math.Round((dic.Sum(n => n.Field<decimal?>("CASHPAY_D")) <= 0 ? 0 : (dic.Sum(n => n.Field<decimal?>("CASHPAY_B")) - dic.Sum(n => n.Field<decimal?>("CASHPAY_D"))) * overShowby / dic.Sum(n => n.Field<decimal?>("CASHPAY_D"))).Value, 2),
                                MOMTOTAL = Math.Round((dic.Sum(n => n.Field<decimal?>("CASHPAY_TotalB")) <= 0 ? 0 : (dic.Sum(n => n.Field<decimal?>("CASHPAY_TotalA")) - dic.Sum(n => n.Field<decimal?>("CASHPAY_TotalB"))) * overShowby / dic.Sum(n => n.Field<decimal?>("CASHPAY_TotalB"))).Value, 2),
                            }
                        };

                        dd1.children = new List<NestingModel<RevenueQOQModel>>();
                        // Dates within this service area, selected by name rather than ID. The
                        // yyyyMMdd strings are all eight digits, so ordering them as text matches
                        // date order.
                        foreach (var shop in dt.AsEnumerable().Where(s => s.Field<string>("TYPE_NAME") == SPREGIONTYPE_NAME && s.Field<string>("SERVERPART_NAME") == SERVERPART).Select(s => new KeyValuePair<string, string>(s.Field<decimal>("STATISTICS_DATE").ToString(), s.Field<decimal>("STATISTICS_DATE").ToString())).OrderByDescending(s => s.Key).Distinct().ToList())
                        {
                            var SHOPNAME2 = shop.Value;
                            // Rows for one date; the node's Name keeps the raw yyyyMMdd text.
                            List<DataRow> rows = itemList.Where(s => s.Field<string>("TYPE_NAME") == SPREGIONTYPE_NAME).Where(s => s.Field<string>("SERVERPART_NAME") == SERVERPART).Where(s => s.Field<decimal>("STATISTICS_DATE").ToString() == shop.Key).ToList();
                            // Unlike the upper levels, the MOM fields here are the sum of the
                            // per-row percentages from the SQL, not recomputed from the summed
                            // amounts. Nulls count as 0.
                            var dd2 = new NestingModel<RevenueQOQModel>
                            {
                                node = new RevenueQOQModel
                                {
                                    Name = SHOPNAME2,

                                    SPREGIONTYPE_NAME = SPREGIONTYPE_NAME,
                                    SERVERPART_ID = spRegion.Key,
                                    SERVERPART_NAME = SERVERPART,

                                    CASHPAY_A = Math.Round(rows.Sum(s => s.Field<decimal?>("CASHPAY_A") ?? 0), 2),
                                    CASHPAY_B = Math.Round(rows.Sum(s => s.Field<decimal?>("CASHPAY_B") ?? 0), 2),
                                    CASHPAY_TotalA = Math.Round(rows.Sum(s => s.Field<decimal?>("CASHPAY_TotalA") ?? 0), 2),
                                    CASHPAY_C = Math.Round(rows.Sum(s => s.Field<decimal?>("CASHPAY_C") ?? 0), 2),
                                    CASHPAY_D = Math.Round(rows.Sum(s => s.Field<decimal?>("CASHPAY_D") ?? 0), 2),
                                    CASHPAY_TotalB = Math.Round(rows.Sum(s => s.Field<decimal?>("CASHPAY_TotalB") ?? 0), 2),

                                    MOM_A = Math.Round(rows.Sum(s => s.Field<decimal?>("MOM_A") ?? 0), 2),
                                    MOM_B = Math.Round(rows.Sum(s => s.Field<decimal?>("MOM_B") ?? 0), 2),
                                    MOMTOTAL = Math.Round(rows.Sum(s => s.Field<decimal?>("MOMTOTAL") ?? 0), 2)
                                }
                            };
                            dd1.children.Add(dd2);

                        }
                        // ShopCount rolls up from the children; the date nodes do not assign it in
                        // this method.
                        dd1.node.ShopCount = dd1.children.Sum(s => s.node.ShopCount);

                        //区域层级统计
                        dd0.children.Add(dd1);
                    }
                    // The region's count is the sum of its service areas' counts.
                    dd0.node.ShopCount = dd0.children.Sum(s => s.node.ShopCount);
                    //结果集
                    resultList.Add(dd0);

                }

                #endregion 
            }

            #endregion

            #region 处理合计行

            // The whole result is wrapped under one total node.
            var resultTotalList = new List<NestingModel<RevenueQOQModel>>();

            var resultTotalModel = new NestingModel<RevenueQOQModel>();

            var totalModel = new RevenueQOQModel() { Name = "合计" };

            // Totals sum the top-level nodes, which are dates in flat mode and regions in tree
            // mode. Each remaining row contributes through exactly one top-level node. With no
            // rows every sum is 0.
            totalModel.CASHPAY_A = Math.Round(resultList.Sum(n => n.node.CASHPAY_A).Value, 2);
            totalModel.CASHPAY_B = Math.Round(resultList.Sum(n => n.node.CASHPAY_B).Value, 2);
            totalModel.CASHPAY_TotalA = Math.Round(resultList.Sum(n => n.node.CASHPAY_TotalA).Value, 2);
            totalModel.CASHPAY_C = Math.Round(resultList.Sum(n => n.node.CASHPAY_C).Value, 2);
            totalModel.CASHPAY_D = Math.Round(resultList.Sum(n => n.node.CASHPAY_D).Value, 2);
            totalModel.CASHPAY_TotalB = Math.Round(resultList.Sum(n => n.node.CASHPAY_TotalB).Value, 2);
            // Same percentage rule as the lower levels, computed from the summed node values; a
            // comparison total of zero or below gives 0.
            totalModel.MOM_A = Math.Round((resultList.Sum(n => n.node.CASHPAY_C) <= 0 ? 0 : (resultList.Sum(n => n.node.CASHPAY_A) - resultList.Sum(n => n.node.CASHPAY_C)) * overShowby / resultList.Sum(n => n.node.CASHPAY_C)).Value, 2);
            totalModel.MOM_B = Math.Round((resultList.Sum(n => n.node.CASHPAY_D) <= 0 ? 0 : (resultList.Sum(n => n.node.CASHPAY_B) - resultList.Sum(n => n.node.CASHPAY_D)) * overShowby / resultList.Sum(n => n.node.CASHPAY_D)).Value, 2);
            totalModel.MOMTOTAL = Math.Round((resultList.Sum(n => n.node.CASHPAY_TotalB) <= 0 ? 0 : (resultList.Sum(n => n.node.CASHPAY_TotalA) - resultList.Sum(n => n.node.CASHPAY_TotalB)) * overShowby / resultList.Sum(n => n.node.CASHPAY_TotalB)).Value, 2);

            resultTotalModel.node = totalModel;

            resultTotalModel.children = new List<NestingModel<RevenueQOQModel>>();
            // The top-level nodes become the total's children, so callers receive a single-element
            // list.
            resultTotalModel.children.AddRange(resultList);
            resultTotalList.Add(resultTotalModel);


            #endregion

            return resultTotalList;

        }

        /// <summary>
        /// Turns a comma list into numeric SQL literals; for example " 12, 3.50 ,," becomes
        /// "12,3.50". Blank items are skipped, and any other item that is not a number throws
        /// ArgumentException naming paramName.
        /// </summary>
        private static string ToSqlNumberList(string values, string paramName)
        {
            var numbers = new List<string>();
            foreach (string item in values.Split(','))
            {
                string text = item.Trim();
                if (text == "")
                {
                    continue;
                }
                // Invariant culture makes the dot the decimal separator whatever the server
                // locale. NumberStyles.Number also allows surrounding spaces and a leading sign.
                if (!decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal number))
                {
                    throw new ArgumentException("Invalid numeric list value: " + text, paramName);
                }
                // Re-formatting the parsed value means only digits, a sign and a dot reach the SQL
                // text. Decimal keeps its scale, so 3.50 stays 3.50.
                numbers.Add(number.ToString(CultureInfo.InvariantCulture));
            }
            // If every item was blank, the result is an empty string.
            return string.Join(",", numbers);
        }
    }
}
