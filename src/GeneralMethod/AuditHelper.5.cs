/*
 * Builds a three-level abnormality-rate report for the given service areas and date range: one
 * grand-total root, one node per region type, and one node per service area under each region. It
 * reads per-area abnormality counts and per-area revenue counts in two separate queries. It copies
 * the revenue counts into the abnormality rows and sorts them. It then builds area nodes, rolls
 * them up into region nodes and rolls those into the root. At every level each rate is recomputed
 * from that level's summed counts rather than averaged from the level below.
 */
using AlsaRen.Common.Model;
using GARNETO.Common;
using SuperMap.RealEstate.ExchangeData.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.WorkFlow;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class AuditHelper
    {
        /// <summary>
        /// Returns a list holding a single root node whose children are the region nodes. The list
        /// is empty when ServerpartIds is rejected. Both dates are parsed here and the whole end
        /// day is included, because the upper bound is the day after endDate.
        /// </summary>
        public static List<NestingModel<AbnormalRateReportModel>> GetAbnormalRateReport(
            Transaction transaction, string ServerpartIds, string startDate, string endDate)
        {
            //转换成百分比
            int NBY = 100;

            // ABNORMALITY_TIME is compared as a 14-digit yyyyMMddHHmmss number, so each date gets
            // "000000" appended. The upper bound is the day after endDate at midnight, exclusive,
            // which includes all of endDate. The parse result is unwrapped with .Value and has no
            // fallback. This line runs before the id check, so a bad date fails even when the id
            // list is empty.
            var ABNOEMALITY_TIME__bETWEN = " AND ABNORMALITY_TIME >= " + startDate.TryParseToDateTime().Value.ToString("yyyyMMdd") + "000000"
                            + " AND ABNORMALITY_TIME < " + endDate.TryParseToDateTime().Value.AddDays(1).ToString("yyyyMMdd") + "000000";
            // ServerpartIds is pasted directly into both IN (...) clauses. Any character other
            // than a digit, comma, space or single quote makes the method return an empty list
            // without querying. A null or empty string does the same.
            if (string.IsNullOrEmpty(ServerpartIds) || ServerpartIds.Any(c => !char.IsDigit(c) && c != ',' && c != ' ' && c != '\''))
            {
                // Callers get an empty list here, not a root node with zero totals.
                return new List<NestingModel<AbnormalRateReportModel>>();
            }
            #region 收费异常数据
            //获取收费异常数据
            string sql = $@"SELECT A.SERVERPART_ID,B.SERVERPART_NAME,B.SPREGIONTYPE_ID,B.SPREGIONTYPE_NAME,B.SPREGIONTYPE_INDEX,B.SERVERPART_INDEX,
                    0 AS TOTALCOUNT,
                    0 AS TICKETCOUNT,
                    SUM(CASE WHEN A.ABNOEMALITY_TYPE = 1011 THEN A.ABNOEMALITY_TOTALCOUNT ELSE 0 END) AS EXCEPTIONCOUNT_1011,
                    SUM(CASE WHEN A.ABNOEMALITY_TYPE = 1050 THEN A.ABNOEMALITY_COUNT ELSE 0 END) AS EXCEPTIONCOUNT_1050,
                    SUM(CASE WHEN A.ABNOEMALITY_TYPE = 1099 THEN A.ABNOEMALITY_COUNT ELSE 0 END) AS EXCEPTIONCOUNT_1099,
                    SUM(CASE WHEN A.ABNOEMALITY_TYPE = 1060 THEN A.ABNOEMALITY_COUNT ELSE 0 END) AS EXCEPTIONCOUNT_1060,
                    SUM(CASE WHEN A.ABNOEMALITY_TYPE = 2010 THEN A.ABNOEMALITY_COUNT ELSE 0 END) AS EXCEPTIONCOUNT_2010,
                    SUM(CASE WHEN A.ABNOEMALITY_TYPE = 3030 THEN A.ABNOEMALITY_COUNT ELSE 0 END) AS EXCEPTIONCOUNT_3030,
                    SUM(CASE WHEN A.ABNOEMALITY_TYPE = 3050 THEN A.ABNOEMALITY_COUNT ELSE 0 END) AS EXCEPTIONCOUNT_3050,
                    SUM(CASE WHEN A.ABNOEMALITY_TYPE = 3010 THEN A.ABNOEMALITY_COUNT ELSE 0 END) AS EXCEPTIONCOUNT_3010,
                    SUM(CASE WHEN A.ABNOEMALITY_TYPE = 3020 THEN A.ABNOEMALITY_COUNT ELSE 0 END) AS EXCEPTIONCOUNT_3020,
                    SUM(CASE WHEN A.ABNOEMALITY_TYPE = 3990 THEN A.ABNOEMALITY_COUNT ELSE 0 END) AS EXCEPTIONCOUNT_3990
			    FROM 
                    HIGHWAY_STORAGE.T_SERVERPART B,
                    (
                        SELECT ABNORMALITY_TYPE AS ABNOEMALITY_TYPE, SERVERPART_ID,SUM(1) AS ABNOEMALITY_COUNT ,SUM(COMMOTITY_COUNT) AS ABNOEMALITY_TOTALCOUNT
                        FROM 
                            HIGHWAY_EXCHANGE.T_YSABNORMALITY
                        WHERE 
                               SERVERPART_ID IN ({ServerpartIds}) {ABNOEMALITY_TIME__bETWEN}
                        GROUP BY 
                            ABNORMALITY_TYPE,SERVERPART_ID 
                    ) A
                WHERE 
                    A.SERVERPART_ID = B.SERVERPART_ID
                GROUP BY 
                    A.SERVERPART_ID,B.SERVERPART_NAME,B.SPREGIONTYPE_ID,B.SPREGIONTYPE_NAME, B.SPREGIONTYPE_INDEX,B.SERVERPART_INDEX";
            // The inner query groups abnormality rows by type and area, giving a row count
            // (SUM(1)) and a summed COMMOTITY_COUNT. The outer query pivots these to one column
            // per type. Type 1011 takes the summed commodity count and every other type takes the
            // row count. TOTALCOUNT and TICKETCOUNT start at 0 and are filled from revenue later.
            // The join to T_SERVERPART means an area with no abnormality rows in range produces no
            // row and so never appears in the report.
            var logging = new ABNORMALITY(transaction);
            // The two trailing zero arguments are passed unchanged to ExecuteDataTable.
            var abnoemalityDt = logging.ExecuteDataTable(sql, null, 0, 0);
            #endregion

            #region 收费数据（收费品种）
            //获取收费数据（收费品种）
            var STATISTICS__bETWEN = " AND STATISTICS_DATE >= " + startDate.TryParseToDateTime().Value.ToString("yyyyMMdd") + " AND STATISTICS_DATE < " + endDate.TryParseToDateTime().Value.AddDays(1).ToString("yyyyMMdd");
            // Revenue rows are counted only when REVENUEDAILY_STATE = 1. STATISTICS_DATE is
            // compared as an 8-digit yyyyMMdd number, using the same exclusive next-day upper
            // bound as the abnormality filter. Totals are summed per area.
            sql = $@"SELECT 
                                SERVERPART_ID,SUM(TOTAL_COUNT) AS TOTAL_COUNT,SUM(TICKET_COUNT) AS TICKET_COUNT
                           FROM 
                                PLATFORM_DASHBOARD.T_REVENUEDAILY 
                           WHERE 
                                REVENUEDAILY_STATE = 1  AND 
                                SERVERPART_ID in ({ServerpartIds}) {STATISTICS__bETWEN} 
                           GROUP BY 
                                SERVERPART_ID";
            // The abnormality query above runs through an ABNORMALITY object and this one through
            // a SERVERPART object, both on the same transaction.
            var logging_S = new SERVERPART(transaction);
            var revenueDt = logging_S.ExecuteDataTable(sql, null, 0, 0);

            // Each abnormality row is matched to the revenue row with the same SERVERPART_ID, and
            // both IDs are read as decimal. The match is a linear scan of the revenue table for
            // every row.
            foreach (DataRow dr in abnoemalityDt.Rows)
            {
                // Fills the TOTALCOUNT placeholder that the abnormality query set to 0 with the
                // matched revenue TOTAL_COUNT.
                dr["TOTALCOUNT"] = revenueDt.AsEnumerable().FirstOrDefault(s=> s.Field<decimal>("SERVERPART_ID") == dr.Field<decimal>("SERVERPART_ID"))?.Field<decimal>("TOTAL_COUNT");
                // Repeats the same lookup for TICKETCOUNT, which later serves as the denominator
                // for most rates.
                dr["TICKETCOUNT"] = revenueDt.AsEnumerable().FirstOrDefault(s => s.Field<decimal>("SERVERPART_ID") == dr.Field<decimal>("SERVERPART_ID"))?.Field<decimal>("TICKET_COUNT");
            }
            #endregion

            // Sorting on region index, then area index, fixes the order in which regions and areas
            // appear in the output tree.
            abnoemalityDt.DefaultView.Sort = "SPREGIONTYPE_INDEX,SERVERPART_INDEX";
            // ToTable copies the rows in view order, so later enumerations see the sorted
            // sequence.
            abnoemalityDt = abnoemalityDt.DefaultView.ToTable();
            var fullData = new List<NestingModel<AbnormalRateReportModel>>();

            #region 组合成结果集
            // Regions are distinct (SPREGIONTYPE_ID, SPREGIONTYPE_NAME) pairs in region-index
            // order. KeyValuePair compares by value, so duplicate rows collapse. Distinct keeps
            // the first occurrence, which preserves the order.
            foreach (var item in abnoemalityDt.AsEnumerable().OrderBy(s => s.Field<decimal>("SPREGIONTYPE_INDEX")).Select(s => new KeyValuePair<decimal, string>(s.Field<decimal>("SPREGIONTYPE_ID"), s.Field<string>("SPREGIONTYPE_NAME"))).Distinct())
            {
                var SPREGIONTYPE_ID = item.Key;
                var SPREGIONTYPE_NAME = item.Value;
                // The region node gets only Id and Name here. Its counts and rates are filled
                // after all its areas are built.
                var NestingModelList = new NestingModel<AbnormalRateReportModel>()
                { node = new AbnormalRateReportModel { Id = SPREGIONTYPE_ID.ToString(), Name = SPREGIONTYPE_NAME }, children = new List<NestingModel<AbnormalRateReportModel>>() };

                // Areas are selected by region name, not region id. They are then ordered by area
                // index and reduced to distinct (id, name) pairs.
                foreach (var SERVERPARTKv in abnoemalityDt.AsEnumerable().Where(s => s.Field<string>("SPREGIONTYPE_NAME") == SPREGIONTYPE_NAME).OrderBy(s => s.Field<decimal>("SERVERPART_INDEX")).Select(s => new KeyValuePair<decimal, string>(s.Field<decimal>("SERVERPART_ID"), s.Field<string>("SERVERPART_NAME"))).Distinct().ToList())
                {
                    var SERVERPART_ID = SERVERPARTKv.Key;
                    var SERVERPART_NAME = SERVERPARTKv.Value;

                    // Gathers every row for this area within this region. The SQL groups by area,
                    // so there is usually one row, but the sums below also cover several.
                    var exceptionData = abnoemalityDt.AsEnumerable().Where(s => s.Field<string>("SPREGIONTYPE_NAME") == SPREGIONTYPE_NAME && s.Field<decimal>("SERVERPART_ID") == SERVERPARTKv.Key).ToList();

                    // Null TICKETCOUNT or TOTALCOUNT cells count as 0 through GetValueOrDefault,
                    // so an area with no matching revenue row gets zero denominators and no rates.
                    var NestingModelChildren = new NestingModel<AbnormalRateReportModel>()
                    {
                        node = new AbnormalRateReportModel
                        {
                            Id = SERVERPART_ID.ToString(),
                            Name = SERVERPART_NAME,
                            ServerpartId = SERVERPART_ID,
                            ServerpartName = SERVERPART_NAME,
                            SpregiontypeName = SPREGIONTYPE_NAME,
                            TICKETCOUNT = exceptionData.Sum(s => s.Field<decimal?>("TICKETCOUNT").GetValueOrDefault()),
                            TOTALCOUNT = exceptionData.Sum(s => s.Field<decimal?>("TOTALCOUNT").GetValueOrDefault()),
                            EXCEPTIONCOUNT_1011 = exceptionData.Sum(s => s.Field<decimal?>("EXCEPTIONCOUNT_1011").GetValueOrDefault()),
                            EXCEPTIONCOUNT_1050 = exceptionData.Sum(s => s.Field<decimal?>("EXCEPTIONCOUNT_1050").GetValueOrDefault()),
                            EXCEPTIONCOUNT_1099 = exceptionData.Sum(s => s.Field<decimal?>("EXCEPTIONCOUNT_1099").GetValueOrDefault()),
                            EXCEPTIONCOUNT_1060 = exceptionData.Sum(s => s.Field<decimal?>("EXCEPTIONCOUNT_1060").GetValueOrDefault()),
                            EXCEPTIONCOUNT_2010 = exceptionData.Sum(s => s.Field<decimal?>("EXCEPTIONCOUNT_2010").GetValueOrDefault()),
                            EXCEPTIONCOUNT_3030 = exceptionData.Sum(s => s.Field<decimal?>("EXCEPTIONCOUNT_3030").GetValueOrDefault()),
                            EXCEPTIONCOUNT_3050 = exceptionData.Sum(s => s.Field<decimal?>("EXCEPTIONCOUNT_3050").GetValueOrDefault()),
                            EXCEPTIONCOUNT_3010 = exceptionData.Sum(s => s.Field<decimal?>("EXCEPTIONCOUNT_3010").GetValueOrDefault()),
                            EXCEPTIONCOUNT_3020 = exceptionData.Sum(s => s.Field<decimal?>("EXCEPTIONCOUNT_3020").GetValueOrDefault()),
                            EXCEPTIONCOUNT_3990 = exceptionData.Sum(s => s.Field<decimal?>("EXCEPTIONCOUNT_3990").GetValueOrDefault()),
                        }
                        ,
                        children = new List<NestingModel<AbnormalRateReportModel>>()
                    };

                    // Types 1011, 3030 and 3050 use TOTALCOUNT as the denominator. Rates stay
                    // unset when it is 0, which avoids dividing by zero.
                    if (NestingModelChildren.node.TOTALCOUNT != 0)
                    {
                        // Percent with two decimals. For example, 3 / 400 = 0.0075, times 100
                        // gives 0.75. Math.Round defaults to rounding half to even, so 1 / 800 *
                        // 100 = 0.125 becomes 0.12.
                        NestingModelChildren.node.EXCEPTIONCOUNT_1011Rate = Math.Round((NestingModelChildren.node.EXCEPTIONCOUNT_1011 / NestingModelChildren.node.TOTALCOUNT * NBY).Value, 2);
                        NestingModelChildren.node.EXCEPTIONCOUNT_3030Rate = Math.Round((NestingModelChildren.node.EXCEPTIONCOUNT_3030 / NestingModelChildren.node.TOTALCOUNT * NBY).Value, 2);
                        NestingModelChildren.node.EXCEPTIONCOUNT_3050Rate = Math.Round((NestingModelChildren.node.EXCEPTIONCOUNT_3050 / NestingModelChildren.node.TOTALCOUNT * NBY).Value, 2);
                    }
                    // The other seven types use TICKETCOUNT as the denominator and are likewise
                    // left unset when it is 0.
                    if (NestingModelChildren.node.TICKETCOUNT != 0)
                    {
                        // For example, 5 / 250 * 100 = 2.00.
                        NestingModelChildren.node.EXCEPTIONCOUNT_1050Rate = Math.Round((NestingModelChildren.node.EXCEPTIONCOUNT_1050 / NestingModelChildren.node.TICKETCOUNT * NBY).Value, 2);
                        NestingModelChildren.node.EXCEPTIONCOUNT_1099Rate = Math.Round((NestingModelChildren.node.EXCEPTIONCOUNT_1099 / NestingModelChildren.node.TICKETCOUNT * NBY).Value, 2);
                        NestingModelChildren.node.EXCEPTIONCOUNT_1060Rate = Math.Round((NestingModelChildren.node.EXCEPTIONCOUNT_1060 / NestingModelChildren.node.TICKETCOUNT * NBY).Value, 2);
                        NestingModelChildren.node.EXCEPTIONCOUNT_2010Rate = Math.Round((NestingModelChildren.node.EXCEPTIONCOUNT_2010 / NestingModelChildren.node.TICKETCOUNT * NBY).Value, 2);
                        NestingModelChildren.node.EXCEPTIONCOUNT_3010Rate = Math.Round((NestingModelChildren.node.EXCEPTIONCOUNT_3010 / NestingModelChildren.node.TICKETCOUNT * NBY).Value, 2);
                        NestingModelChildren.node.EXCEPTIONCOUNT_3020Rate = Math.Round((NestingModelChildren.node.EXCEPTIONCOUNT_3020 / NestingModelChildren.node.TICKETCOUNT * NBY).Value, 2);
                        NestingModelChildren.node.EXCEPTIONCOUNT_3990Rate = Math.Round((NestingModelChildren.node.EXCEPTIONCOUNT_3990 / NestingModelChildren.node.TICKETCOUNT * NBY).Value, 2);
                    }
                    // The area node is appended under its region in area-index order.
                    NestingModelList.children.Add(NestingModelChildren);

                }
                // Region counts are sums of its area nodes and must be set before the region rates
                // are computed from them.
                NestingModelList.node.TICKETCOUNT = NestingModelList.children.Sum(s=>s.node.TICKETCOUNT);
                NestingModelList.node.TOTALCOUNT = NestingModelList.children.Sum(s => s.node.TOTALCOUNT);
                // EXCEPTIONCOUNT_1011 is a summed commodity count carried up unchanged, unlike the
                // row counts of the other types.
                NestingModelList.node.EXCEPTIONCOUNT_1011 = NestingModelList.children.Sum(s => s.node.EXCEPTIONCOUNT_1011);
                NestingModelList.node.EXCEPTIONCOUNT_1050 = NestingModelList.children.Sum(s => s.node.EXCEPTIONCOUNT_1050);
                NestingModelList.node.EXCEPTIONCOUNT_1099 = NestingModelList.children.Sum(s => s.node.EXCEPTIONCOUNT_1099);
                NestingModelList.node.EXCEPTIONCOUNT_1060 = NestingModelList.children.Sum(s => s.node.EXCEPTIONCOUNT_1060);
                NestingModelList.node.EXCEPTIONCOUNT_2010 = NestingModelList.children.Sum(s => s.node.EXCEPTIONCOUNT_2010);
                NestingModelList.node.EXCEPTIONCOUNT_3030 = NestingModelList.children.Sum(s => s.node.EXCEPTIONCOUNT_3030);
                NestingModelList.node.EXCEPTIONCOUNT_3050 = NestingModelList.children.Sum(s => s.node.EXCEPTIONCOUNT_3050);
                NestingModelList.node.EXCEPTIONCOUNT_3010 = NestingModelList.children.Sum(s => s.node.EXCEPTIONCOUNT_3010);
                NestingModelList.node.EXCEPTIONCOUNT_3020 = NestingModelList.children.Sum(s => s.node.EXCEPTIONCOUNT_3020);
                NestingModelList.node.EXCEPTIONCOUNT_3990 = NestingModelList.children.Sum(s => s.node.EXCEPTIONCOUNT_3990);
                // Region rates are recomputed from summed counts. For example, areas with 1/100
                // and 9/100 give 10/200 = 5.00, not the average of the two rates.
                if (NestingModelList.node.TOTALCOUNT != 0)
                {
                    NestingModelList.node.EXCEPTIONCOUNT_1011Rate = Math.Round((NestingModelList.node.EXCEPTIONCOUNT_1011 / NestingModelList.node.TOTALCOUNT * NBY).Value, 2);
                    NestingModelList.node.EXCEPTIONCOUNT_3030Rate = Math.Round((NestingModelList.node.EXCEPTIONCOUNT_3030 / NestingModelList.node.TOTALCOUNT * NBY).Value, 2);
                    NestingModelList.node.EXCEPTIONCOUNT_3050Rate = Math.Round((NestingModelList.node.EXCEPTIONCOUNT_3050 / NestingModelList.node.TOTALCOUNT * NBY).Value, 2);
                }
                // As at area level, rates stay unset when the region's summed TICKETCOUNT is 0.
                if (NestingModelList.node.TICKETCOUNT != 0)
                {
                    NestingModelList.node.EXCEPTIONCOUNT_1050Rate = Math.Round((NestingModelList.node.EXCEPTIONCOUNT_1050 / NestingModelList.node.TICKETCOUNT * NBY).Value, 2);
                    NestingModelList.node.EXCEPTIONCOUNT_1099Rate = Math.Round((NestingModelList.node.EXCEPTIONCOUNT_1099 / NestingModelList.node.TICKETCOUNT * NBY).Value, 2);
                    NestingModelList.node.EXCEPTIONCOUNT_1060Rate = Math.Round((NestingModelList.node.EXCEPTIONCOUNT_1060 / NestingModelList.node.TICKETCOUNT * NBY).Value, 2);
                    NestingModelList.node.EXCEPTIONCOUNT_2010Rate = Math.Round((NestingModelList.node.EXCEPTIONCOUNT_2010 / NestingModelList.node.TICKETCOUNT * NBY).Value, 2);
                    NestingModelList.node.EXCEPTIONCOUNT_3010Rate = Math.Round((NestingModelList.node.EXCEPTIONCOUNT_3010 / NestingModelList.node.TICKETCOUNT * NBY).Value, 2);
                    NestingModelList.node.EXCEPTIONCOUNT_3020Rate = Math.Round((NestingModelList.node.EXCEPTIONCOUNT_3020 / NestingModelList.node.TICKETCOUNT * NBY).Value, 2);
                    NestingModelList.node.EXCEPTIONCOUNT_3990Rate = Math.Round((NestingModelList.node.EXCEPTIONCOUNT_3990 / NestingModelList.node.TICKETCOUNT * NBY).Value, 2);
                }
                // fullData holds the region nodes in region-index order, ready to be rolled up
                // into the root.
                fullData.Add(NestingModelList);
            }
            #endregion

            #region 计算百分比

            // The returned list always holds exactly this one root node once the id check has
            // passed.
            var NestingModelListRes = new List<NestingModel<AbnormalRateReportModel>>();
            // The root is labelled 合计 and has no Id. Its counts sum the region nodes, so with no
            // data it still exists with zero totals and no rates.
            var NestingModelList3 = new NestingModel<AbnormalRateReportModel>()
            {
                node = new AbnormalRateReportModel
                {
                    Name = "合计",
                    TICKETCOUNT = fullData.Sum(s => s.node.TICKETCOUNT),
                    TOTALCOUNT = fullData.Sum(s => s.node.TOTALCOUNT),
                    EXCEPTIONCOUNT_1011 = fullData.Sum(s => s.node.EXCEPTIONCOUNT_1011),
                    EXCEPTIONCOUNT_1050 = fullData.Sum(s => s.node.EXCEPTIONCOUNT_1050),
                    EXCEPTIONCOUNT_1099 = fullData.Sum(s => s.node.EXCEPTIONCOUNT_1099),
                    EXCEPTIONCOUNT_1060 = fullData.Sum(s => s.node.EXCEPTIONCOUNT_1060),
                    EXCEPTIONCOUNT_2010 = fullData.Sum(s => s.node.EXCEPTIONCOUNT_2010),
                    EXCEPTIONCOUNT_3030 = fullData.Sum(s => s.node.EXCEPTIONCOUNT_3030),
                    EXCEPTIONCOUNT_3050 = fullData.Sum(s => s.node.EXCEPTIONCOUNT_3050),
                    EXCEPTIONCOUNT_3010 = fullData.Sum(s => s.node.EXCEPTIONCOUNT_3010),
                    EXCEPTIONCOUNT_3020 = fullData.Sum(s => s.node.EXCEPTIONCOUNT_3020),
                    EXCEPTIONCOUNT_3990 = fullData.Sum(s => s.node.EXCEPTIONCOUNT_3990),
                }
                ,
                children = new List<NestingModel<AbnormalRateReportModel>>()
            };
            // Root rates follow the same denominator split and zero guard as the area and region
            // levels.
            if (NestingModelList3.node.TOTALCOUNT != 0)
            {
                NestingModelList3.node.EXCEPTIONCOUNT_1011Rate = Math.Round((NestingModelList3.node.EXCEPTIONCOUNT_1011 / NestingModelList3.node.TOTALCOUNT * NBY).Value, 2);
                NestingModelList3.node.EXCEPTIONCOUNT_3030Rate = Math.Round((NestingModelList3.node.EXCEPTIONCOUNT_3030 / NestingModelList3.node.TOTALCOUNT * NBY).Value, 2);
                NestingModelList3.node.EXCEPTIONCOUNT_3050Rate = Math.Round((NestingModelList3.node.EXCEPTIONCOUNT_3050 / NestingModelList3.node.TOTALCOUNT * NBY).Value, 2);
            }
            // Guard on the grand-total ticket count, mirroring the region-level guard.
            if (NestingModelList3.node.TICKETCOUNT != 0)
            {
                NestingModelList3.node.EXCEPTIONCOUNT_1050Rate = Math.Round((NestingModelList3.node.EXCEPTIONCOUNT_1050 / NestingModelList3.node.TICKETCOUNT * NBY).Value, 2);
                NestingModelList3.node.EXCEPTIONCOUNT_1099Rate = Math.Round((NestingModelList3.node.EXCEPTIONCOUNT_1099 / NestingModelList3.node.TICKETCOUNT * NBY).Value, 2);
                NestingModelList3.node.EXCEPTIONCOUNT_1060Rate = Math.Round((NestingModelList3.node.EXCEPTIONCOUNT_1060 / NestingModelList3.node.TICKETCOUNT * NBY).Value, 2);
                NestingModelList3.node.EXCEPTIONCOUNT_2010Rate = Math.Round((NestingModelList3.node.EXCEPTIONCOUNT_2010 / NestingModelList3.node.TICKETCOUNT * NBY).Value, 2);
                NestingModelList3.node.EXCEPTIONCOUNT_3010Rate = Math.Round((NestingModelList3.node.EXCEPTIONCOUNT_3010 / NestingModelList3.node.TICKETCOUNT * NBY).Value, 2);
                NestingModelList3.node.EXCEPTIONCOUNT_3020Rate = Math.Round((NestingModelList3.node.EXCEPTIONCOUNT_3020 / NestingModelList3.node.TICKETCOUNT * NBY).Value, 2);
                NestingModelList3.node.EXCEPTIONCOUNT_3990Rate = Math.Round((NestingModelList3.node.EXCEPTIONCOUNT_3990 / NestingModelList3.node.TICKETCOUNT * NBY).Value, 2);
            }
            // The regions become the root's children, which gives the tree root → region → area.
            NestingModelList3.children.AddRange(fullData);
            NestingModelListRes.Add(NestingModelList3);

            // The caller receives a single-element list wrapping the root.
            return NestingModelListRes;
            #endregion
        }
    }
}
