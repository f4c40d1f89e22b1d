/*
 * Builds an abnormal-behavior report as a tree of region type, then service area, then shop, all
 * wrapped under one total node. Three tables are loaded up front: the shop list for the requested
 * service areas, abnormality counts grouped by shop and type, and daily revenue counts. Each shop
 * takes its count totals from the A or B revenue columns depending on SHOPREGION, adds up its
 * exception counts by type, and gets percentages. The same counts and percentages are then rolled
 * up into each service area, each region type and the total. When ShowShop is false, shop nodes
 * are removed only after they have fed their service area's sums.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.ExchangeData.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 统计梱包算法类
    /// </summary>
    public partial class AuditHelper
    {

        /// <summary>
        /// 异常情况报表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartIds"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        public static List<NestingModel<SpecialBehaviorModel>> GetSpecialBehaviorReport(Transaction transaction, string ServerpartIds
            , string startDate, string endDate, bool ShowShop = false)
        {
            // Region-type nodes collected here become the children of the single total node built
            // at the end.
            var mmSpecialBehaviorData = new List<NestingModel<SpecialBehaviorModel>>();//异常行为实体

            // Used only as the factor that turns an exception ratio into a percentage. For
            // example, 3 exceptions out of 200 gives 3 / 200 * 100 = 1.5.
            var SP_EarlyImportDays = 100;

            // Keeps only digits and commas, because the id list is spliced directly into the IN
            // (...) clauses of all three queries; a null argument is treated as an empty string.
            ServerpartIds = Regex.Replace(ServerpartIds ?? "", "[^0-9,]", "");

            // ABNORMALITY_TIME is compared as a 14-digit yyyyMMddHHmmss value. The end date is
            // moved forward one day and used as an exclusive bound, so the whole last day is
            // included.
            string dateSql0 = " AND ABNORMALITY_TIME >= "
                     + startDate.TryParseToDateTime().Value.ToString("yyyyMMdd") + "000000 AND ABNORMALITY_TIME < "
                     + endDate.TryParseToDateTime().Value.AddDays(1).ToString("yyyyMMdd") + "000000";

            // Shop master list: joins service areas to their valid shops that have a shop code,
            // using the statistic-type filters. GROUP BY over every selected column removes
            // duplicate rows, and this table alone decides which nodes the tree contains.
            var sql = $@"
		        SELECT  
                        E.SPREGIONTYPE_ID,E.SPREGIONTYPE_INDEX,E.SERVERPART_INDEX,E.SERVERPART_CODE,
                        E.SERVERPART_ID,E.SPREGIONTYPE_NAME,E.SERVERPART_NAME,
                        F.SHOPNAME,
                        F.SERVERPARTSHOP_ID,F.SHOPREGION
                FROM 
                        HIGHWAY_STORAGE.T_SERVERPART E, 
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP F
                WHERE 
                        E.SERVERPART_ID = F.SERVERPART_ID AND 
                        E.STATISTICS_TYPE = 1000 AND E.STATISTIC_TYPE = 1000 AND 
                        F.ISVALID = 1 AND SHOPCODE IS NOT NULL AND F.STATISTIC_TYPE = 1000 AND 
                        E.SERVERPART_ID in ({ServerpartIds})
		        GROUP BY         
                        E.SPREGIONTYPE_ID,E.SPREGIONTYPE_INDEX,E.SERVERPART_INDEX,E.SERVERPART_CODE,
                        E.SERVERPART_ID,E.SPREGIONTYPE_NAME,E.SERVERPART_NAME,F.SHOPNAME,F.SERVERPARTSHOP_ID,F.SHOPREGION";
            var tabSERVERPARTSHOP = new SERVERPART(transaction).ExecuteDataTable(sql);

            // Per shop and abnormality type, ABNOEMALITY_COUNT is the number of records and
            // ABNOEMALITY_TOTALCOUNT is the summed COMMOTITY_COUNT. The NOT EXISTS clause drops
            // abnormalities of shops whose AUDIT_UPLOADSTATE is 0.
            sql = $@"SELECT 
                            SERVERPART_ID,SERVERPARTSHOP_ID,SHOPNAME,ABNORMALITY_TYPE,
                            SUM(1) AS ABNOEMALITY_COUNT,
                            SUM(COMMOTITY_COUNT) AS ABNOEMALITY_TOTALCOUNT
			            FROM 
                            HIGHWAY_EXCHANGE.T_YSABNORMALITY A
                        WHERE 
                            ABNORMALITY_TYPE IN (1010,1011,1020,2020) {dateSql0} AND SERVERPART_ID IN ({ServerpartIds}) AND 
                            NOT EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP E 
                            WHERE E.SERVERPART_ID = A.SERVERPART_ID AND 
                                E.AUDIT_UPLOADSTATE = 0 AND E.SERVERPARTSHOP_ID = A.SERVERPARTSHOP_ID) 
                        GROUP BY 
                            SERVERPART_ID,SERVERPARTSHOP_ID,SHOPNAME,ABNORMALITY_TYPE";
            // Only the four types listed in the query are returned, which matches the cases
            // handled in the switch further down.
            var tabABNORMALITY = new ABNOEMALITYANALYSIS(transaction).ExecuteDataTable(sql);

            //天
            string dateSql = " AND STATISTICS_DATE >= "
                                + startDate.TryParseToDateTime().Value.ToString("yyyyMMdd")
                                + " AND STATISTICS_DATE < " + endDate.TryParseToDateTime().Value.AddDays(1).ToString("yyyyMMdd");
            // STATISTICS_DATE is compared as an 8-digit yyyyMMdd value, with the same exclusive
            // next-day end bound. The A and B variants of the item and ticket counts are summed
            // per service area and SERVERPARTSHOP_ID value.
            sql = $@"SELECT 
                                SERVERPART_ID,SERVERPARTSHOP_ID,SUM(TOTAL_COUNT_B) AS TOTAL_COUNT_B,SUM(TOTAL_COUNT_A) AS TOTAL_COUNT_A
                                ,SUM(TICKET_COUNT_B) AS TICKET_COUNT_B,SUM(TICKET_COUNT_A) AS TICKET_COUNT_A
                           FROM 
                                PLATFORM_DASHBOARD.T_REVENUEDAILY 
                           WHERE 
                                REVENUEDAILY_STATE = 1  AND 
                                SERVERPART_ID in ({ServerpartIds}) {dateSql} 
                           GROUP BY 
                                SERVERPART_ID,SERVERPARTSHOP_ID";
            var tabReveueDaily = new SERVERPART(transaction).ExecuteDataTable(sql);

            //异常行为情况
            foreach (var SPREGIONTYPE_NAMEKv in tabSERVERPARTSHOP.AsEnumerable()
                            .OrderBy(s => s.Field<decimal>("SPREGIONTYPE_INDEX"))
                            .Select(s => new KeyValuePair<string, string>((s.Field<decimal?>("SPREGIONTYPE_ID") + ""), s.Field<string>("SPREGIONTYPE_NAME"))).Distinct().ToList())
            {
                // Region types are ordered by SPREGIONTYPE_INDEX and made distinct as (id, name)
                // pairs. The key is the id converted to a string, so a null id becomes an empty
                // string.
                var SPREGIONTYPE_ID = SPREGIONTYPE_NAMEKv.Key;
                var SPREGIONTYPE_NAME = SPREGIONTYPE_NAMEKv.Value;
                // Region nodes carry only Id and Name; their counts are filled in after all their
                // service areas are built.
                var SpecialBehaviorModel = new NestingModel<SpecialBehaviorModel> { node = new SpecialBehaviorModel() { Id = SPREGIONTYPE_ID.ToString(), Name = SPREGIONTYPE_NAME }, children = new List<NestingModel<SpecialBehaviorModel>>() };

                // Service areas are matched to the region by name, ordered by SERVERPART_INDEX and
                // made distinct as (id, name) pairs.
                foreach (var SERVERPARTKv in tabSERVERPARTSHOP.AsEnumerable().Where(s => s.Field<string>("SPREGIONTYPE_NAME") == SPREGIONTYPE_NAME).OrderBy(s => s.Field<decimal>("SERVERPART_INDEX")).Select(s => new KeyValuePair<decimal, string>(s.Field<decimal>("SERVERPART_ID"), s.Field<string>("SERVERPART_NAME"))).Distinct().ToList())
                {
                    var SERVERPART_ID = SERVERPARTKv.Key;
                    var SERVERPART_NAME = SERVERPARTKv.Value;
                    var lsts = tabSERVERPARTSHOP.AsEnumerable().Where(s => s.Field<string>("SPREGIONTYPE_NAME") == SPREGIONTYPE_NAME && s.Field<decimal>("SERVERPART_ID") == SERVERPARTKv.Key).ToList();

                    // The service-area node repeats its region name so rows stay self-describing
                    // once flattened or when shops are hidden.
                    var SpecialBehaviorModel1 = new NestingModel<SpecialBehaviorModel>
                    {
                        node = new SpecialBehaviorModel() { Id = SERVERPART_ID.ToString(), Name = SERVERPART_NAME, ServerpartId = SERVERPART_ID, ServerpartName = SERVERPART_NAME, SpregiontypeName = SPREGIONTYPE_NAME },
                        children = new List<NestingModel<SpecialBehaviorModel>>()
                    };
                    // Shops are matched by region name and service-area name rather than by id,
                    // and made distinct as (shop id string, shop name) pairs.
                    foreach (var SHOPKv in tabSERVERPARTSHOP.AsEnumerable().Where(s => s.Field<string>("SPREGIONTYPE_NAME") == SPREGIONTYPE_NAME && s.Field<string>("SERVERPART_NAME") == SERVERPART_NAME).Select(s => new KeyValuePair<string, string>(s.Field<decimal>("SERVERPARTSHOP_ID") + "", s.Field<string>("SHOPNAME"))).Distinct().ToList())
                    {
                        var SpecialBehaviorModel2 = new NestingModel<SpecialBehaviorModel> { node = new SpecialBehaviorModel() { Id = SHOPKv.Key, Name = SHOPKv.Value, ShopId = SHOPKv.Key, ShopName = SHOPKv.Value, SpregiontypeName = SPREGIONTYPE_NAME, ServerpartId = SERVERPART_ID, ServerpartName = SERVERPART_NAME } };
                        // Read only to get SHOPREGION. The match always exists because the shop
                        // pair was taken from this same table.
                        var row = tabSERVERPARTSHOP.AsEnumerable().First(s => s.Field<string>("SPREGIONTYPE_NAME") == SPREGIONTYPE_NAME && s.Field<string>("SERVERPART_NAME") == SERVERPART_NAME && s.Field<decimal>("SERVERPARTSHOP_ID") + "" == SHOPKv.Key);
                        // The revenue SERVERPARTSHOP_ID column is read as text and split on
                        // commas, and a row counts for every shop id it lists. For example, a row
                        // holding "12,15" adds its counts to both shop 12 and shop 15 of that
                        // service area.
                        var lstReveueDaily1 = tabReveueDaily.AsEnumerable().Where(s =>
                        {
                            if (s.Field<decimal>("SERVERPART_ID") == SERVERPART_ID)
                            {
                                var str = s.Field<string>("SERVERPARTSHOP_ID");
                                if (str == null) return false;
                                return str.Split(",").Contains(SHOPKv.Key);

                            }
                            return false;
                        }).ToList();
                        if (lstReveueDaily1 != null)
                        {
                            // A SHOPREGION above 30 selects the B columns, otherwise the A
                            // columns; for example 31 uses TOTAL_COUNT_B. Null cells count as 0,
                            // and no matching rows gives totals of 0.
                            var SHOPREGION = row.Field<decimal>("SHOPREGION");

                            SpecialBehaviorModel2.node.TOTALCOUNT_1019 = (SHOPREGION > 30 ? lstReveueDaily1.Sum(s => s.Field<decimal?>("TOTAL_COUNT_B") ?? 0) : lstReveueDaily1.Sum(s => s.Field<decimal?>("TOTAL_COUNT_A") ?? 0));
                            // The 1029 and 2029 totals both come from the ticket counts, so those
                            // two exception types share one denominator.
                            SpecialBehaviorModel2.node.TOTALCOUNT_1029 = (SHOPREGION > 30 ? lstReveueDaily1.Sum(s => s.Field<decimal?>("TICKET_COUNT_B") ?? 0) : lstReveueDaily1.Sum(s => s.Field<decimal?>("TICKET_COUNT_A") ?? 0));
                            SpecialBehaviorModel2.node.TOTALCOUNT_2029 = (SHOPREGION > 30 ? lstReveueDaily1.Sum(s => s.Field<decimal?>("TICKET_COUNT_B") ?? 0) : lstReveueDaily1.Sum(s => s.Field<decimal?>("TICKET_COUNT_A") ?? 0));
                        }


                        // DataTable.Select matches on the shop id alone, compared as a string
                        // literal.
                        foreach (var rows in tabABNORMALITY.Select("SERVERPARTSHOP_ID = '" + SHOPKv.Key + "'"))
                        {
                            switch (rows["ABNORMALITY_TYPE"].ToString())
                            {
                                // Types 1010 and 1011 both add the summed commodity quantity,
                                // whereas 1020 and 2020 add the number of records.
                                // GetValueOrDefault starts each count at 0 the first time a type
                                // appears.
                                case "1010":
                                case "1011":
                                    SpecialBehaviorModel2.node.EXCEPTIONCOUNT_1019 = SpecialBehaviorModel2.node.EXCEPTIONCOUNT_1019.GetValueOrDefault() + rows["ABNOEMALITY_TOTALCOUNT"].TryParseToDecimal();

                                    break;
                                case "1020":
                                    SpecialBehaviorModel2.node.EXCEPTIONCOUNT_1029 = SpecialBehaviorModel2.node.EXCEPTIONCOUNT_1029.GetValueOrDefault() + rows["ABNOEMALITY_COUNT"].TryParseToDecimal();

                                    break;
                                case "2020":
                                    SpecialBehaviorModel2.node.EXCEPTIONCOUNT_2029 = SpecialBehaviorModel2.node.EXCEPTIONCOUNT_2029.GetValueOrDefault() + rows["ABNOEMALITY_COUNT"].TryParseToDecimal();

                                    break;
                            }
                        }
                        // Percentage = exception count / total * 100, rounded to 2 decimals. It
                        // stays null when the total is null or 0, which avoids dividing by zero,
                        // or when no abnormality of that type was found. For example, 3 type-1020
                        // records against 150 tickets gives 2.00.
                        SpecialBehaviorModel2.node.EXCEPTION_1019 = (SpecialBehaviorModel2.node.TOTALCOUNT_1019 == null || SpecialBehaviorModel2.node.TOTALCOUNT_1019 == 0 || SpecialBehaviorModel2.node.EXCEPTIONCOUNT_1019 == null) ? (decimal?)null : Math.Round(((SpecialBehaviorModel2.node.EXCEPTIONCOUNT_1019 / SpecialBehaviorModel2.node.TOTALCOUNT_1019) * SP_EarlyImportDays).Value, 2);
                        SpecialBehaviorModel2.node.EXCEPTION_1029 = (SpecialBehaviorModel2.node.TOTALCOUNT_1029 == null || SpecialBehaviorModel2.node.TOTALCOUNT_1029 == 0 || SpecialBehaviorModel2.node.EXCEPTIONCOUNT_1029 == null) ? (decimal?)null : Math.Round(((SpecialBehaviorModel2.node.EXCEPTIONCOUNT_1029 / SpecialBehaviorModel2.node.TOTALCOUNT_1029) * SP_EarlyImportDays).Value, 2);
                        SpecialBehaviorModel2.node.EXCEPTION_2029 = (SpecialBehaviorModel2.node.TOTALCOUNT_2029 == null || SpecialBehaviorModel2.node.TOTALCOUNT_2029 == 0 || SpecialBehaviorModel2.node.EXCEPTIONCOUNT_2029 == null) ? (decimal?)null : Math.Round(((SpecialBehaviorModel2.node.EXCEPTIONCOUNT_2029 / SpecialBehaviorModel2.node.TOTALCOUNT_2029) * SP_EarlyImportDays).Value, 2);
                        // Each shop node is finished before it is attached, because the
                        // service-area sums below read the children's values.
                        SpecialBehaviorModel1.children.Add(SpecialBehaviorModel2);
                    }


                    // Summing with GetValueOrDefault always gives non-null counts at this level,
                    // and 0 for an area with no shops.
                    SpecialBehaviorModel1.node.EXCEPTIONCOUNT_1019 = SpecialBehaviorModel1.children.Sum(s => s.node.EXCEPTIONCOUNT_1019.GetValueOrDefault());
                    SpecialBehaviorModel1.node.TOTALCOUNT_1019 = SpecialBehaviorModel1.children.Sum(s => s.node.TOTALCOUNT_1019.GetValueOrDefault());

                    SpecialBehaviorModel1.node.EXCEPTIONCOUNT_1029 = SpecialBehaviorModel1.children.Sum(s => s.node.EXCEPTIONCOUNT_1029.GetValueOrDefault());
                    SpecialBehaviorModel1.node.TOTALCOUNT_1029 = SpecialBehaviorModel1.children.Sum(s => s.node.TOTALCOUNT_1029.GetValueOrDefault());

                    SpecialBehaviorModel1.node.EXCEPTIONCOUNT_2029 = SpecialBehaviorModel1.children.Sum(s => s.node.EXCEPTIONCOUNT_2029.GetValueOrDefault());
                    SpecialBehaviorModel1.node.TOTALCOUNT_2029 = SpecialBehaviorModel1.children.Sum(s => s.node.TOTALCOUNT_2029.GetValueOrDefault());

                    // Because the counts are non-null here, a percentage is null only when the
                    // total is 0. It is a ratio of summed counts, not an average of shop
                    // percentages: shops at 1/100 and 9/100 give 10/200 = 5.00.
                    SpecialBehaviorModel1.node.EXCEPTION_1019 = (SpecialBehaviorModel1.node.TOTALCOUNT_1019 == null || SpecialBehaviorModel1.node.TOTALCOUNT_1019 == 0 || SpecialBehaviorModel1.node.EXCEPTIONCOUNT_1019 == null) ? (decimal?)null : Math.Round(((SpecialBehaviorModel1.node.EXCEPTIONCOUNT_1019 / SpecialBehaviorModel1.node.TOTALCOUNT_1019) * SP_EarlyImportDays).Value, 2);
                    SpecialBehaviorModel1.node.EXCEPTION_1029 = (SpecialBehaviorModel1.node.TOTALCOUNT_1029 == null || SpecialBehaviorModel1.node.TOTALCOUNT_1029 == 0 || SpecialBehaviorModel1.node.EXCEPTIONCOUNT_1029 == null) ? (decimal?)null : Math.Round(((SpecialBehaviorModel1.node.EXCEPTIONCOUNT_1029 / SpecialBehaviorModel1.node.TOTALCOUNT_1029) * SP_EarlyImportDays).Value, 2);
                    SpecialBehaviorModel1.node.EXCEPTION_2029 = (SpecialBehaviorModel1.node.TOTALCOUNT_2029 == null || SpecialBehaviorModel1.node.TOTALCOUNT_2029 == 0 || SpecialBehaviorModel1.node.EXCEPTIONCOUNT_2029 == null) ? (decimal?)null : Math.Round(((SpecialBehaviorModel1.node.EXCEPTIONCOUNT_2029 / SpecialBehaviorModel1.node.TOTALCOUNT_2029) * SP_EarlyImportDays).Value, 2);

                    // Clearing happens after the rollup, so the area keeps its totals while its
                    // shop rows are hidden.
                    if (!ShowShop)
                    {
                        SpecialBehaviorModel1.children.Clear();
                    }

                    SpecialBehaviorModel.children.Add(SpecialBehaviorModel1);
                }

                // Region figures are summed from the service-area nodes, which already hold their
                // shops' counts even when ShowShop cleared those shops.
                SpecialBehaviorModel.node.EXCEPTIONCOUNT_1019 = SpecialBehaviorModel.children.Sum(s => s.node.EXCEPTIONCOUNT_1019.GetValueOrDefault());
                SpecialBehaviorModel.node.TOTALCOUNT_1019 = SpecialBehaviorModel.children.Sum(s => s.node.TOTALCOUNT_1019.GetValueOrDefault());

                SpecialBehaviorModel.node.EXCEPTIONCOUNT_1029 = SpecialBehaviorModel.children.Sum(s => s.node.EXCEPTIONCOUNT_1029.GetValueOrDefault());
                SpecialBehaviorModel.node.TOTALCOUNT_1029 = SpecialBehaviorModel.children.Sum(s => s.node.TOTALCOUNT_1029.GetValueOrDefault());

                SpecialBehaviorModel.node.EXCEPTIONCOUNT_2029 = SpecialBehaviorModel.children.Sum(s => s.node.EXCEPTIONCOUNT_2029.GetValueOrDefault());
                SpecialBehaviorModel.node.TOTALCOUNT_2029 = SpecialBehaviorModel.children.Sum(s => s.node.TOTALCOUNT_2029.GetValueOrDefault());

                // Same ratio rule as the lower levels, recomputed from the region's summed counts.
                SpecialBehaviorModel.node.EXCEPTION_1019 = (SpecialBehaviorModel.node.TOTALCOUNT_1019 == null || SpecialBehaviorModel.node.TOTALCOUNT_1019 == 0 || SpecialBehaviorModel.node.EXCEPTIONCOUNT_1019 == null) ? (decimal?)null : Math.Round(((SpecialBehaviorModel.node.EXCEPTIONCOUNT_1019 / SpecialBehaviorModel.node.TOTALCOUNT_1019) * SP_EarlyImportDays).Value, 2);
                SpecialBehaviorModel.node.EXCEPTION_1029 = (SpecialBehaviorModel.node.TOTALCOUNT_1029 == null || SpecialBehaviorModel.node.TOTALCOUNT_1029 == 0 || SpecialBehaviorModel.node.EXCEPTIONCOUNT_1029 == null) ? (decimal?)null : Math.Round(((SpecialBehaviorModel.node.EXCEPTIONCOUNT_1029 / SpecialBehaviorModel.node.TOTALCOUNT_1029) * SP_EarlyImportDays).Value, 2);
                SpecialBehaviorModel.node.EXCEPTION_2029 = (SpecialBehaviorModel.node.TOTALCOUNT_2029 == null || SpecialBehaviorModel.node.TOTALCOUNT_2029 == 0 || SpecialBehaviorModel.node.EXCEPTIONCOUNT_2029 == null) ? (decimal?)null : Math.Round(((SpecialBehaviorModel.node.EXCEPTIONCOUNT_2029 / SpecialBehaviorModel.node.TOTALCOUNT_2029) * SP_EarlyImportDays).Value, 2);

                mmSpecialBehaviorData.Add(SpecialBehaviorModel);
            }

            // The returned list always holds exactly one element, the total node.
            var ll1 = new List<NestingModel<SpecialBehaviorModel>>();
            //合计
            var origin = new NestingModel<SpecialBehaviorModel>
            {
                node = new SpecialBehaviorModel() { Name = "合计", EXCEPTIONCOUNT_1019 = mmSpecialBehaviorData.Sum(s => s.node.EXCEPTIONCOUNT_1019.GetValueOrDefault()), TOTALCOUNT_1019 = mmSpecialBehaviorData.Sum(s => s.node.TOTALCOUNT_1019.GetValueOrDefault()), EXCEPTIONCOUNT_1029 = mmSpecialBehaviorData.Sum(s => s.node.EXCEPTIONCOUNT_1029.GetValueOrDefault()), TOTALCOUNT_1029 = mmSpecialBehaviorData.Sum(s => s.node.TOTALCOUNT_1029.GetValueOrDefault()), EXCEPTIONCOUNT_2029 = mmSpecialBehaviorData.Sum(s => s.node.EXCEPTIONCOUNT_2029.GetValueOrDefault()), TOTALCOUNT_2029 = mmSpecialBehaviorData.Sum(s => s.node.TOTALCOUNT_2029.GetValueOrDefault()) },
                children = new List<NestingModel<SpecialBehaviorModel>>()
            };
            // Total percentages come from counts summed across all region nodes. With no shops at
            // all, every count is 0 and every percentage is null.
            origin.node.EXCEPTION_1019 = (origin.node.TOTALCOUNT_1019 == null || origin.node.TOTALCOUNT_1019 == 0 || origin.node.EXCEPTIONCOUNT_1019 == null) ? (decimal?)null : Math.Round(((origin.node.EXCEPTIONCOUNT_1019 / origin.node.TOTALCOUNT_1019) * SP_EarlyImportDays).Value, 2);
            origin.node.EXCEPTION_1029 = (origin.node.TOTALCOUNT_1029 == null || origin.node.TOTALCOUNT_1029 == 0 || origin.node.EXCEPTIONCOUNT_1029 == null) ? (decimal?)null : Math.Round(((origin.node.EXCEPTIONCOUNT_1029 / origin.node.TOTALCOUNT_1029) * SP_EarlyImportDays).Value, 2);
            origin.node.EXCEPTION_2029 = (origin.node.TOTALCOUNT_2029 == null || origin.node.TOTALCOUNT_2029 == 0 || origin.node.EXCEPTIONCOUNT_2029 == null) ? (decimal?)null : Math.Round(((origin.node.EXCEPTIONCOUNT_2029 / origin.node.TOTALCOUNT_2029) * SP_EarlyImportDays).Value, 2);

            // Region nodes are attached under the total, giving total → region type → service area
            // → shop (shops only when ShowShop is true).
            origin.children.AddRange(mmSpecialBehaviorData);
            ll1.Add(origin);
            return ll1;
        }

    }

}
