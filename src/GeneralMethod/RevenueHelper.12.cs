/*
 * Compares revenue figures for two date ranges and returns them as a tree with a grand-total root.
 * GetRevenueQOQ builds SQL that sums daily revenue rows for a current and a comparison range side
 * by side, per service area, trade, business type and shop. It then adds each shop row's short
 * name and latest tenant, and folds the rows into levels of region type, service area and,
 * optionally, shop. Ratios above shop level are recomputed in C# from the summed amounts.
 * ToRevenueQOQNumberList checks and rewrites comma-separated id strings before they are placed in
 * SQL IN clauses.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 经营数据
    /// </summary>
    public partial class RevenueHelper

    {
        /// <summary>
        /// 统计 同比
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartIds">服务区ID</param>
        /// <param name="startDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <param name="MOMstartDate">同期开始时间</param>
        /// <param name="MOMendDate">同期结束时间</param>
        /// <param name="SELECTTYPE">按金额或数量 1:金额,2:数量,3:客单数</param>
        /// <param name="ShowShop">显示商店</param>
        /// <param name="shopNames">商铺简称</param>
        /// <param name="shopTrade">业态编码</param>
        /// <param name="businessType">业态编码</param>
        /// <param name="targetSystem">指标体系 系统内项目 null:不限 1:系统内 0:系统外</param>
        /// <returns></returns>
        public static List<NestingModel<RevenueQOQModel>> GetRevenueQOQ(SuperMap.RealEstate.ServiceModel.Transaction transaction
            , string ServerpartIds
            ,string startDate, string endDate
            , string MOMstartDate, string MOMendDate
            ,int SELECTTYPE=1,bool ShowShop=true,string shopNames="",string shopTrade="",string businessType="",int? targetSystem=null,string SearchKeyName="",string SearchKeyValue="") {

            // Turns the ratio (current − comparison) / comparison into a percentage. It is used
            // for the type, service-area and grand-total ratios; the SQL multiplies shop-level
            // ratios by 100 on its own.
            var  coefficient=100;//同比 系数 百分比 相除数值是小数 要转换成百分比

            System.Data.DataTable dt = new System.Data.DataTable();
            // whereQuery is appended to both period branches of the union. targetSystemWhere goes
            // inside the EXISTS subqueries and the short-name query, and its conditions use alias
            // C, so it only fits queries where T_SERVERPARTSHOP is aliased C.
            string whereQuery = "";
            string targetSystemWhere = "";
            string preWhereTime = "";
            string aftWhereTime = "";
            string field = "";

            // Each id list passes through ToRevenueQOQNumberList, so a non-numeric or empty item
            // throws ArgumentException before any query runs.
            if (!string.IsNullOrEmpty(ServerpartIds))
            {
                whereQuery = whereQuery + " AND SERVERPART_ID IN (" + ToRevenueQOQNumberList(ServerpartIds, nameof(ServerpartIds)) + ") ";
            }
            if (!string.IsNullOrEmpty(shopTrade))
            {
                whereQuery = whereQuery + " AND A.SHOPTRADE IN (" + ToRevenueQOQNumberList(shopTrade, nameof(shopTrade)) + ")";
            }
            if (!string.IsNullOrEmpty(businessType))
            {
                whereQuery = whereQuery + " AND A.BUSINESS_TYPE IN (" + ToRevenueQOQNumberList(businessType, nameof(businessType)) + ")";
            }
            // Only 1 and 0 add a condition. Null or any other number leaves the system filter
            // empty, so shops from both groups are counted.
            if (targetSystem != null)
            {
                // 1 keeps shops with a positive TRANSFER_TYPE. 0 keeps those whose TRANSFER_TYPE
                // is zero or null, because NVL maps null to 0.
                if (targetSystem.Value == 1)
                {
                    targetSystemWhere = " AND C.TRANSFER_TYPE > 0";
                }
                else if (targetSystem.Value == 0)
                {
                    targetSystemWhere = " AND NVL(C.TRANSFER_TYPE,0) = 0";
                }
            }

            // Both ranges are inclusive at each end and compared as yyyyMMdd numbers. A date
            // string DateTime.Parse cannot read throws before any SQL is built.
            var timeFieldName = " AND A.STATISTICS_DATE >= ";
            preWhereTime = timeFieldName + DateTime.Parse(startDate).ToString("yyyyMMdd") +
                " AND STATISTICS_DATE <= " + DateTime.Parse(endDate).ToString("yyyyMMdd");

            aftWhereTime = timeFieldName + DateTime.Parse(MOMstartDate).ToString("yyyyMMdd") +
                " AND STATISTICS_DATE <= " + DateTime.Parse(MOMendDate).ToString("yyyyMMdd");

            // Picks which summed column family the outer query reads. Whatever is chosen comes out
            // under CASHPAY_* names, so for counts the CASHPAY fields of the model carry counts.
            if (SELECTTYPE == 1)
            {
                field = "CASHPAY";
            }
            else if (SELECTTYPE == 2)
            {
                field = "TOTALCOUNT";
            }
            else if (SELECTTYPE == 3)
            {
                field = "TICKETCOUNT";
            }
            // The keyword search applies only when both the name list and the value are non-blank.
            if (!string.IsNullOrWhiteSpace(SearchKeyName) && !string.IsNullOrWhiteSpace(SearchKeyValue))
            {
                string searchKeyNameSql = "";
                // Single quotes are doubled so the value stays inside the LIKE literal.
                string searchKeyValue = SearchKeyValue.Replace("'", "''");
                // Names are matched exactly and case-sensitively, and unknown names are skipped.
                // Recognised names are OR'd together: "Shop,Brand" with value x gives C.SHOPNAME
                // LIKE '%x%' OR C.BRAND_NAME LIKE '%x%'.
                string[] SearchKeyNames = SearchKeyName.Split(',');
                foreach (string item in SearchKeyNames)
                {
                    switch (item)
                    {
                        case "MerchantName":
                            searchKeyNameSql = searchKeyNameSql + (searchKeyNameSql == "" ? "" : " OR ") + "C.SELLER_NAME LIKE '%" + searchKeyValue + "%'";
                            break;
                        case "Brand":
                            searchKeyNameSql = searchKeyNameSql + (searchKeyNameSql == "" ? "" : " OR ") + "C.BRAND_NAME LIKE '%" + searchKeyValue + "%'";
                            break;
                        case "Shop":
                            searchKeyNameSql = searchKeyNameSql + (searchKeyNameSql == "" ? "" : " OR ") + "C.SHOPNAME LIKE '%" + searchKeyValue + "%'";
                            break;
                        case "Serverpart":
                            searchKeyNameSql = searchKeyNameSql + (searchKeyNameSql == "" ? "" : " OR ") + "C.SERVERPART_NAME LIKE '%" + searchKeyValue + "%'";
                            break;
                        default:
                            break;
                    }
                }
                // If no recognised name was given, nothing is added and the search has no effect.
                if (searchKeyNameSql != "")
                {
                    // Adding the search to targetSystemWhere makes it narrow both the EXISTS check
                    // on the revenue rows and the short-name lookup further down.
                    targetSystemWhere += " AND (" + searchKeyNameSql + ")";
                }
            }
            // Both branches aggregate the same daily table per service area, trade, business type
            // and shop id. The first puts current-range sums in the _A/_B/_C positions and zeros
            // in _D/_E/_F. The second puts nine zeros first and its comparison-range sums in the
            // last nine positions. UNION ALL names columns after the first branch, so comparison
            // figures appear as *_D, *_E and *_F, and the column order of the two branches must
            // stay aligned.
            var unionSql = string.Format(@"SELECT 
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
                            SERVERPARTSHOP_ID
                        FROM 
                            PLATFORM_DASHBOARD.T_REVENUEDAILY A 
                        WHERE 
                            A.REVENUEDAILY_STATE = 1 AND 
                            EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP C 
                                WHERE A.SERVERPART_ID = C.SERVERPART_ID AND A.SHOPTRADE = C.SHOPTRADE{0}){1} 
                        GROUP BY 
                            SERVERPART_ID, SHOPTRADE, BUSINESS_TYPE,SERVERPARTSHOP_ID 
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
                            SERVERPARTSHOP_ID 
                        FROM 
                            PLATFORM_DASHBOARD.T_REVENUEDAILY A 
                        WHERE 
                            A.REVENUEDAILY_STATE = 1 AND 
                            EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP C 
                                WHERE A.SERVERPART_ID = C.SERVERPART_ID AND A.SHOPTRADE = C.SHOPTRADE{0}){2} 
                        GROUP BY 
                            SERVERPART_ID, SHOPTRADE, BUSINESS_TYPE,SERVERPARTSHOP_ID ",
                            targetSystemWhere, preWhereTime + whereQuery, aftWhereTime + whereQuery); // 'preWhereTime +whereQuery 表示时间+限制条件

            // The outer query reads only the chosen family and renames it. Current _A, _B and _C
            // become CASHPAY_A, CASHPAY_B and CASHPAY_TotalA; comparison _D, _E and _F become
            // CASHPAY_C, CASHPAY_D and CASHPAY_TotalB. Each MOM is (current − comparison) * 100 /
            // comparison rounded to 2 places, or 0 when the comparison sum is 0: current 120
            // against 100 gives 20.00. A missing index becomes 999999, so such areas sort last.
            var sql = string.Format(@"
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
                            2 AS ORDERBY,MAX(A.SHOP_COUNT) AS SHOPCOUNT,B.SPREGIONTYPE_ID ,A.SERVERPARTSHOP_ID
                        FROM 
                            ({1}) A ,
                            HIGHWAY_STORAGE.T_SERVERPART B 
                        WHERE 
                            A.SERVERPART_ID = B.SERVERPART_ID 
                        GROUP BY 
                            B.SERVERPART_NAME,B.SERVERPART_INDEX,B.SERVERPART_ID,B.SPREGIONTYPE_INDEX,
                            B.SPREGIONTYPE_NAME,B.SPREGIONTYPE_ID,A.SHOPTRADE,A.BUSINESS_TYPE,A.SERVERPARTSHOP_ID " ,
                            field,unionSql
                            );
            
           
            // All three queries run on the caller's transaction through this one business object.
            var sp = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction);
            dt = sp.ExecuteDataTable(sql);
            // The added columns start empty and are filled row by row below. MERCHANTS_ID allows
            // nulls so rows without a tenant can hold DBNull.
            dt.Columns.Add("SHOPSHORTNAME", typeof(string));
            dt.Columns.Add("MERCHANTS_ID", typeof(decimal));
            dt.Columns["MERCHANTS_ID"].AllowDBNull = true;
            dt.Columns.Add("MERCHANTS_NAME", typeof(string));

            // Because this reuses targetSystemWhere, the system and keyword filters also limit
            // which shops can supply a short name.
            var shopTradeNameSql = string.Format(@"SELECT  
                    C.SERVERPART_ID,SHOPNAME,SHOPSHORTNAME,TO_CHAR(SERVERPARTSHOP_ID)AS SERVERPARTSHOP_ID,SHOPTRADE,BUSINESS_TYPE 
                FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP C WHERE ISVALID = 1 {0}", targetSystemWhere);
            var shopTradeNameTable = sp.ExecuteDataTable(shopTradeNameSql);

            #region 填充商铺简称 和租户信息
            //获取商铺的租户信息
            var merchantSql = "SELECT MERCHANTS_ID,MERCHANTS_NAME,PROJECT_STARTDATE,SERVERPARTSHOP_ID FROM CONTRACT_STORAGE.T_BUSINESSPROJECT B WHERE PROJECT_VALID = 1 AND SERVERPARTSHOP_ID IS NOT NULL";
            // Tenant rows are loaded once and searched in memory for every result row. Only valid
            // projects that are tied to a shop are included.
            var MerchantList = sp.ExecuteDataTable(merchantSql).AsEnumerable().ToList();

            // The short name comes from the first shop row with the same SHOPTRADE, not the same
            // shop id, and is "" when no shop row matches.
            foreach (DataRow item in dt.Rows)
            {
                //填充商铺简称
                item["SHOPSHORTNAME"] = shopTradeNameTable.AsEnumerable().FirstOrDefault(c => HZQR.Common.TypeParseExtenions.TryParseToDecimal(c["SHOPTRADE"]) == item.Field<decimal>("SHOPTRADE"))?.Field<string>("SHOPSHORTNAME") ?? "";
                // Rows with a blank shop id are given no tenant, and their tenant columns stay
                // empty.
                if (!string.IsNullOrWhiteSpace(item.Field<string>("SERVERPARTSHOP_ID")))
                {
                    // SERVERPARTSHOP_ID is read as text and may carry several ids separated by
                    // commas. Each id is compared as a string with the tenant's shop id text.
                    var serverpartshop_ids = item.Field<string>("SERVERPARTSHOP_ID").Split(",");


                    //在租户里面筛选符合条件的的租户
                    var sertverpartMerchant = MerchantList.Where(c => serverpartshop_ids.Contains(c["SERVERPARTSHOP_ID"].ToString()))
                        //根据租户合同开始日期的最大值获取供预警展示的租户
                        .OrderByDescending(c => c.Field<DateTime>("PROJECT_STARTDATE")).FirstOrDefault();
                    // When no tenant project matches any of the row's shop ids, both tenant
                    // columns are left as they were.
                    if (sertverpartMerchant != null)
                    {
                        // A null tenant id is written as DBNull, and a null tenant name falls back
                        // to "".
                        item["MERCHANTS_ID"] = (object)sertverpartMerchant.Field<decimal?>("MERCHANTS_ID") ?? DBNull.Value;
                        item["MERCHANTS_NAME"] = sertverpartMerchant.Field<string>("MERCHANTS_NAME") ?? "";
                    }
                }
            }
            #endregion

            #region 构造输出
            // Restricts every level, and the totals, to the listed short names.
            if (!string.IsNullOrEmpty(shopNames))
            {
                // Quotes are doubled and each comma becomes "','", so "A,B" gives SHOPSHORTNAME in
                // ('A','B'). Names must match exactly, so rows whose short name was left "" drop
                // out.
                dt.DefaultView.RowFilter = "SHOPSHORTNAME in ('" + string.Join("','", shopNames.Replace("'", "''").Replace(",", "','")) + "')";
                // The filtered copy replaces dt, so all grouping below sees only matching rows.
                dt = dt.DefaultView.ToTable();
            }

            var result = new List<NestingModel<RevenueQOQModel>>();

            // Level-one keys are distinct pairs of region type id and name, taken in TYPE_INDEX
            // order. Distinct on KeyValuePair compares both parts.
            foreach (var item in dt.AsEnumerable().OrderBy(c => c.Field<decimal>("TYPE_INDEX")).Select(item => new KeyValuePair<string, string>(item.Field<decimal>("SPREGIONTYPE_ID").ToString(), item.Field<string>("TYPE_NAME"))).Distinct().ToList())
            {

                // Rows for this type are picked by TYPE_NAME, not by id.
                var SPREGIONTYPE_NAME = "";
                SPREGIONTYPE_NAME = item.Value;
                /// 统计变量
                var productSales = dt.AsEnumerable().Where(c => c.Field<string>("TYPE_NAME") == item.Value).ToList();

                var type = new NestingModel<RevenueQOQModel> {
                    node= new RevenueQOQModel { Id = "", Name = SPREGIONTYPE_NAME, SPREGIONTYPE_NAME = SPREGIONTYPE_NAME },
                    children = new List<NestingModel<RevenueQOQModel>>()
                    };
                // Sum over decimal? skips nulls and gives 0 for an empty set. Each total is
                // rounded to 2 places.
                type.node.CASHPAY_A = Math.Round(productSales.Sum(c => c.Field<decimal?>("CASHPAY_A")) ?? 0, 2);
                type.node.CASHPAY_B = Math.Round(productSales.Sum(c => c.Field<decimal?>("CASHPAY_B")) ?? 0, 2);
                type.node.CASHPAY_TotalA = Math.Round(productSales.Sum(c => c.Field<decimal?>("CASHPAY_TotalA")) ?? 0, 2);
                type.node.CASHPAY_C = Math.Round(productSales.Sum(c => c.Field<decimal?>("CASHPAY_C")) ?? 0, 2);
                type.node.CASHPAY_D = Math.Round(productSales.Sum(c => c.Field<decimal?>("CASHPAY_D")) ?? 0, 2);
                type.node.CASHPAY_TotalB = Math.Round(productSales.Sum(c => c.Field<decimal?>("CASHPAY_TotalB")) ?? 0, 2);
                // The ratio is recomputed from the summed figures, not averaged from row ratios:
                // (A − C) * 100 / C, where C is the summed comparison amount. Two areas with 50
                // and 70 now against 40 and 60 before give (120 − 100) * 100 / 100 = 20. When the
                // comparison sum is not positive the ratio is 0.
                type.node.MOM_A= Math.Round((productSales.Sum(c => c.Field<decimal?>("CASHPAY_C")) ?? 0) > 0 ?
                        (((productSales.Sum(c => c.Field<decimal?>("CASHPAY_A"))
                            - productSales.Sum(c => c.Field<decimal?>("CASHPAY_C"))) * coefficient) / productSales.Sum(c => c.Field<decimal?>("CASHPAY_C"))) ?? 0
                            : 0 , 2);
                // Same rule for the B pair: (B − D) * 100 / D, or 0 when D's sum is not positive.
                type.node.MOM_B = Math.Round((productSales.Sum(c => c.Field<decimal?>("CASHPAY_D")) ?? 0) > 0 ?
                       (((productSales.Sum(c => c.Field<decimal?>("CASHPAY_B"))
                           - productSales.Sum(c => c.Field<decimal?>("CASHPAY_D"))) * coefficient) / productSales.Sum(c => c.Field<decimal?>("CASHPAY_D"))) ?? 0
                           : 0, 2);
                // Same rule for the full totals: (TotalA − TotalB) * 100 / TotalB.
                type.node.MOMTOTAL = Math.Round((productSales.Sum(c => c.Field<decimal?>("CASHPAY_TotalB")) ?? 0) > 0 ?
                       (((productSales.Sum(c => c.Field<decimal?>("CASHPAY_TotalA"))
                           - productSales.Sum(c => c.Field<decimal?>("CASHPAY_TotalB"))) * coefficient) / productSales.Sum(c => c.Field<decimal?>("CASHPAY_TotalB"))) ?? 0
                           : 0, 2);

                //二级节点
                foreach (var SERVERPARTKv in dt.AsEnumerable().OrderBy(c => c.Field<decimal>("SERVERPART_INDEX")).Where(c => c.Field<string>("TYPE_NAME") == SPREGIONTYPE_NAME)
                    .Select(c => new KeyValuePair<decimal, string>(c.Field<decimal>("SERVERPART_ID"), c.Field<string>("SERVERPART_NAME"))).Distinct().ToList())
                {
                    // Service areas within the type are distinct pairs of id and name, visited in
                    // SERVERPART_INDEX order.
                    var SERVERPART_ID = SERVERPARTKv.Key;
                    var SERVERPART_NAME = SERVERPARTKv.Value;

                    // Rows are picked by SERVERPART_ID alone, so these sums take in every row of
                    // the area in dt.
                    var twoLevelProducSaleTwo = dt.AsEnumerable().Where(c => c.Field<decimal>("SERVERPART_ID")==SERVERPARTKv.Key).ToList();

                    var serverpart = new NestingModel<RevenueQOQModel> {
                         node= new RevenueQOQModel { Id = SERVERPART_ID.ToString(), Name = SERVERPART_NAME, SPREGIONTYPE_NAME = type.node.SPREGIONTYPE_NAME, SERVERPART_ID = SERVERPART_ID, SERVERPART_NAME = SERVERPART_NAME },
                         children = new List<NestingModel<RevenueQOQModel>>()
                    }
                    ;
                    // Area totals follow the same null-skipping sum and 2-place rounding as the
                    // type totals.
                    serverpart.node.CASHPAY_A = Math.Round(twoLevelProducSaleTwo.Sum(c => c.Field<decimal?>("CASHPAY_A")) ?? 0, 2);
                    serverpart.node.CASHPAY_B = Math.Round(twoLevelProducSaleTwo.Sum(c => c.Field<decimal?>("CASHPAY_B")) ?? 0, 2);
                    serverpart.node.CASHPAY_TotalA = Math.Round(twoLevelProducSaleTwo.Sum(c => c.Field<decimal?>("CASHPAY_TotalA")) ?? 0, 2);
                    serverpart.node.CASHPAY_C = Math.Round(twoLevelProducSaleTwo.Sum(c => c.Field<decimal?>("CASHPAY_C")) ?? 0, 2);
                    serverpart.node.CASHPAY_D = Math.Round(twoLevelProducSaleTwo.Sum(c => c.Field<decimal?>("CASHPAY_D")) ?? 0, 2);
                    serverpart.node.CASHPAY_TotalB = Math.Round(twoLevelProducSaleTwo.Sum(c => c.Field<decimal?>("CASHPAY_TotalB")) ?? 0, 2);
                    // Area ratios use the type-level rule on this area's sums, returning 0 when
                    // the comparison sum is not positive.
                    serverpart.node.MOM_A = Math.Round((twoLevelProducSaleTwo.Sum(c => c.Field<decimal?>("CASHPAY_C")) ?? 0) > 0 ?
                           (((twoLevelProducSaleTwo.Sum(c => c.Field<decimal?>("CASHPAY_A"))
                               - twoLevelProducSaleTwo.Sum(c => c.Field<decimal?>("CASHPAY_C"))) * coefficient) / twoLevelProducSaleTwo.Sum(c => c.Field<decimal?>("CASHPAY_C"))) ?? 0
                               : 0
                               , 2);
                    serverpart.node.MOM_B = Math.Round((twoLevelProducSaleTwo.Sum(c => c.Field<decimal?>("CASHPAY_D")) ?? 0) > 0 ?
                           (((twoLevelProducSaleTwo.Sum(c => c.Field<decimal?>("CASHPAY_B"))
                               - twoLevelProducSaleTwo.Sum(c => c.Field<decimal?>("CASHPAY_D"))) * coefficient) / twoLevelProducSaleTwo.Sum(c => c.Field<decimal?>("CASHPAY_D"))) ?? 0
                               : 0
                               , 2);
                    serverpart.node.MOMTOTAL = Math.Round((twoLevelProducSaleTwo.Sum(c => c.Field<decimal?>("CASHPAY_TotalB")) ?? 0) > 0 ?
                           (((twoLevelProducSaleTwo.Sum(c => c.Field<decimal?>("CASHPAY_TotalA"))
                               - twoLevelProducSaleTwo.Sum(c => c.Field<decimal?>("CASHPAY_TotalB"))) * coefficient) / twoLevelProducSaleTwo.Sum(c => c.Field<decimal?>("CASHPAY_TotalB"))) ?? 0
                               : 0
                               , 2);
                    // The node is added before its shops are attached. The list holds the same
                    // object, so children added later still appear under it.
                    type.children.Add(serverpart);

                    // When ShowShop is false the area gets no children, so its ShopCount, summed
                    // over an empty list, comes out as 0, and so does the type's.
                    if (ShowShop)
                    {

                        // Shop keys are distinct pairs of shop id and short name among rows
                        // sharing this area's name.
                        foreach (var SHOPNAME2 in dt.AsEnumerable().Where(c => c.Field<string>("SERVERPART_NAME") == SERVERPART_NAME).Select(c => new KeyValuePair<string, string>(c.Field<string>("SERVERPARTSHOP_ID"), c.Field<string>("SHOPSHORTNAME"))).Distinct())
                        {

                            //获取所有三级数据
                            var ShopTypeList = dt.AsEnumerable().Where(c => c.Field<string>("SERVERPARTSHOP_ID") == SHOPNAME2.Key).OrderBy(c=>c.Field<string>("SHOPSHORTNAME")).ToList();
                            foreach (var SHOPNAME2Type in ShopTypeList)
                            {
                                // The leaf's Id and SERVERPARTSHOP_ID are the shop id text. Its
                                // tenant, business type and trade come from the row filled in
                                // above.
                                var grp = new NestingModel<RevenueQOQModel> {
                                    node= new RevenueQOQModel { Id = SHOPNAME2.Key, Name = SHOPNAME2Type.Field<string>("SHOPSHORTNAME"), SERVERPARTSHOP_ID = SHOPNAME2.Key, SHOPNAME = SHOPNAME2Type.Field<string>("SHOPSHORTNAME"), SPREGIONTYPE_NAME = type.node.SPREGIONTYPE_NAME, SERVERPART_ID = SERVERPART_ID, SERVERPART_NAME = SERVERPART_NAME, MERCHANTS_ID = SHOPNAME2Type.Field<decimal?>("MERCHANTS_ID"), MERCHANTS_NAME = SHOPNAME2Type.Field<string>("MERCHANTS_NAME") ,BUSINESS_TYPE= SHOPNAME2Type.Field<decimal?>("BUSINESS_TYPE"),ShopTrade= SHOPNAME2Type.Field<decimal?>("SHOPTRADE") }
                                };
            // Leaf figures are copied from the SQL row and rounded only when present, so a null
            // stays null instead of becoming 0.
            grp.node.CASHPAY_A= SHOPNAME2Type.Field<decimal?>("CASHPAY_A") !=null? Math.Round(SHOPNAME2Type.Field<decimal?>("CASHPAY_A") ?? 0, 2): SHOPNAME2Type.Field<decimal?>("CASHPAY_A");
                                grp.node.CASHPAY_B = SHOPNAME2Type.Field<decimal?>("CASHPAY_B") != null ? Math.Round(SHOPNAME2Type.Field<decimal?>("CASHPAY_B") ?? 0, 2) : SHOPNAME2Type.Field<decimal?>("CASHPAY_B");
                                grp.node.CASHPAY_TotalA = SHOPNAME2Type.Field<decimal?>("CASHPAY_TotalA") != null ? Math.Round(SHOPNAME2Type.Field<decimal?>("CASHPAY_TotalA") ?? 0, 2) : SHOPNAME2Type.Field<decimal?>("CASHPAY_TotalA");
                                grp.node.CASHPAY_C = SHOPNAME2Type.Field<decimal?>("CASHPAY_C") != null ? Math.Round(SHOPNAME2Type.Field<decimal?>("CASHPAY_C") ?? 0, 2) : SHOPNAME2Type.Field<decimal?>("CASHPAY_C");
                                grp.node.CASHPAY_D = SHOPNAME2Type.Field<decimal?>("CASHPAY_D") != null ? Math.Round(SHOPNAME2Type.Field<decimal?>("CASHPAY_D") ?? 0, 2) : SHOPNAME2Type.Field<decimal?>("CASHPAY_D");
                                grp.node.CASHPAY_TotalB = SHOPNAME2Type.Field<decimal?>("CASHPAY_TotalB") != null ? Math.Round(SHOPNAME2Type.Field<decimal?>("CASHPAY_TotalB") ?? 0, 2) : SHOPNAME2Type.Field<decimal?>("CASHPAY_TotalB");
                                // Leaf ratios are the ones computed in SQL for that single row,
                                // not recomputed here.
                                grp.node.MOM_A= SHOPNAME2Type.Field<decimal?>("MOM_A") != null ? Math.Round(SHOPNAME2Type.Field<decimal?>("MOM_A") ?? 0, 2) : SHOPNAME2Type.Field<decimal?>("MOM_A");
                                grp.node.MOM_B = SHOPNAME2Type.Field<decimal?>("MOM_B") != null ? Math.Round(SHOPNAME2Type.Field<decimal?>("MOM_B") ?? 0, 2) : SHOPNAME2Type.Field<decimal?>("MOM_B");
                                grp.node.MOMTOTAL = SHOPNAME2Type.Field<decimal?>("MOMTOTAL") != null ? Math.Round(SHOPNAME2Type.Field<decimal?>("MOMTOTAL") ?? 0, 2) : SHOPNAME2Type.Field<decimal?>("MOMTOTAL");
                                // Shop count is the row's MAX(SHOP_COUNT). Area and type counts
                                // are sums of these leaf values.
                                grp.node.ShopCount = SHOPNAME2Type.Field<decimal?>("SHOPCOUNT");
                                serverpart.children.Add(grp);
                            }
                        }

                    }
                    //汇总 SERVERPART
                    serverpart.node.ShopCount=serverpart.children.Sum(c=>c.node.ShopCount);
                }
                //汇总 类型
                type.node.ShopCount=type.children.Sum(c=>c.node.ShopCount);
                // The type is added only after its areas and its ShopCount are filled in.
                result.Add(type);

            }
            #endregion
             #region 全部汇总
            // The grand-total root is named 合计 and built from the type nodes, not from dt.
            var FootTableList = new List<NestingModel<RevenueQOQModel>>();
            var FootTable = new NestingModel<RevenueQOQModel>();
            FootTable.node = new RevenueQOQModel { Name = "合计" };
            // Each total adds the already-rounded type totals and rounds again to 2 places.
            FootTable.node.CASHPAY_A= Math.Round(result.Sum(c=>c.node.CASHPAY_A) ?? 0,2);
            FootTable.node.CASHPAY_B= Math.Round(result.Sum(c=>c.node.CASHPAY_B) ?? 0,2);
            FootTable.node.CASHPAY_TotalA= Math.Round(result.Sum(c=>c.node.CASHPAY_TotalA) ?? 0,2);
            FootTable.node.CASHPAY_C= Math.Round(result.Sum(c=>c.node.CASHPAY_C) ?? 0,2);
            FootTable.node.CASHPAY_D= Math.Round(result.Sum(c=>c.node.CASHPAY_D) ?? 0,2);
            FootTable.node.CASHPAY_TotalB= Math.Round(result.Sum(c=>c.node.CASHPAY_TotalB) ?? 0,2);
            // Same ratio rule on the grand totals. If a comparison sum were null, the > 0 test is
            // false and the ratio is 0.
            FootTable.node.MOM_A= Math.Round(result.Sum(c=>c.node.CASHPAY_C) > 0 ?
                           (((result.Sum(c=>c.node.CASHPAY_A)
                               - result.Sum(c=>c.node.CASHPAY_C)) * coefficient) / result.Sum(c=>c.node.CASHPAY_C)) ?? 0
                               : 0
                               , 2);
            FootTable.node.MOM_B = Math.Round(result.Sum(c => c.node.CASHPAY_D) > 0 ?
                           (((result.Sum(c => c.node.CASHPAY_B)
                               - result.Sum(c => c.node.CASHPAY_D)) * coefficient) / result.Sum(c => c.node.CASHPAY_D)) ?? 0
                               : 0
                               , 2);
            FootTable.node.MOMTOTAL =Math.Round( result.Sum(c => c.node.CASHPAY_TotalB) > 0 ?
                           (((result.Sum(c => c.node.CASHPAY_TotalA)
                               - result.Sum(c => c.node.CASHPAY_TotalB)) * coefficient) / result.Sum(c => c.node.CASHPAY_TotalB)) ?? 0
                               : 0
                               , 2);
            // footAll shares the same node object as FootTable, and its children are the type
            // nodes in their built order.
            var footAll = new NestingModel<RevenueQOQModel>();
            footAll.node=FootTable.node;
            footAll.children = new List<NestingModel<RevenueQOQModel>>();
            footAll.children.AddRange(result);
            FootTableList.Add(footAll);
            #endregion

            // The list always holds exactly one root. With no matching rows, that root has zero
            // totals and no children.
            return FootTableList;

        }

        /// <summary>
        /// 将逗号分隔的数字列表规范化为SQL IN子句内容
        /// </summary>
        private static string ToRevenueQOQNumberList(string values, string paramName)
        {
            // Builds the cleaned list that is joined back into an IN clause.
            var items = new List<string>();
            // The string is split on commas only, so an empty part, as in "1,,2" or a trailing
            // comma, fails to parse.
            foreach (string part in values.Split(','))
            {
                decimal number;
                // Each part is trimmed and parsed with the invariant culture, allowing only a
                // leading sign and a decimal point. Spaces inside a part, exponents or group
                // separators make it fail.
                if (!decimal.TryParse(part.Trim(), NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                    CultureInfo.InvariantCulture, out number))
                {
                    // The exception carries the caller's parameter name, so the message points at
                    // the argument that was wrong.
                    throw new ArgumentException("Value must be a comma-separated list of numbers.", paramName);
                }
                // Numbers are rewritten in invariant form, so " 12 , -3.5" becomes "12,-3.5" and
                // no other text reaches the SQL.
                items.Add(number.ToString(CultureInfo.InvariantCulture));
            }
            return string.Join(",", items);
        }
    }
}
