/*
 * Builds a nested report of abnormality counts for the given service areas within a date range.
 * One aggregated SQL query returns one row per shop, with a count column per abnormality type
 * code. The rows are sorted and folded into a tree: region type, then service area, then
 * optionally shop. Each service area and region node sums its children. A single root node named
 * 合计 holds the grand totals and has every region as a child. TotalMust and TotalMay group the type
 * columns into two subtotals at every level.
 */
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.ExchangeData.Business;
using AlsaRen.Common.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 项目审计工作方法
    /// </summary>
    public partial class AuditHelper
    {
        /// <summary>
        /// 查询报备异常
        /// </summary>
        /// <param name="transaction">数据库事物</param>
        /// <param name="ServerpartIds">项目集合</param>
        /// <param name="startDate">查询开始日期</param>
        /// <param name="endDate">查询截止日期</param>
        /// <param name="ShowShop">是否展示门店</param>
        /// <returns></returns>
        public static List<NestingModel<YsabnormalityReportModel>> GetYsabnormalityReport(Transaction transaction, string ServerpartIds, string startDate, string endDate,bool ShowShop = false)
        {
            // Splits the id list on commas, trims each entry and keeps only entries that parse as
            // decimal, so only numeric ids are placed into the IN clause. For example, " 12, 3a
            // ,45" becomes "12,45". A null argument is treated as an empty string.
            string safeServerpartIds = string.Join(",", (ServerpartIds ?? "").Split(',').Select(id => id.Trim()).Where(id => decimal.TryParse(id, out decimal parsedId)));
            // ABNORMALITY_TIME is compared against 14-digit yyyyMMddHHmmss numbers. The upper
            // bound is midnight at the start of the day after endDate, so every time on the end
            // date is included. DateTime.Parse throws a FormatException when either date string
            // cannot be parsed.
            string dateWhere = " AND A.ABNORMALITY_TIME >= " + DateTime.Parse(startDate).ToString("yyyyMMddHHmmss")
                + " AND A.ABNORMALITY_TIME < " + DateTime.Parse(endDate).AddDays(1).ToString("yyyyMMddHHmmss");
            // Drops abnormality rows whose shop has AUDIT_UPLOADSTATE = 0 in the shop table. Shops
            // with any other state, or with a null state, are kept.
            dateWhere += " AND NOT EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP E WHERE E.AUDIT_UPLOADSTATE = 0 AND E.SERVERPARTSHOP_ID = A.SERVERPARTSHOP_ID)";
            // Groups by shop, along with its service area and region columns, and counts rows per
            // type code with SUM over a CASE that yields 1 or 0. Code 3990 is counted in L, M and
            // R alike, so one such row adds 1 to each of the three. EXCEPTIONTYPE counts each
            // listed code once, and its list leaves out 1030 and 1040 (D and E). ORDERBYS is the
            // constant 2 on every row.
            string sql = string.Format(@"SELECT 
                    B.SPREGIONTYPE_ID,B.SPREGIONTYPE_NAME,B.SPREGIONTYPE_INDEX,B.SERVERPART_ID,B.SERVERPART_NAME,
                    B.SERVERPART_CODE,B.SERVERPART_INDEX,
                    C.SERVERPARTSHOP_ID,C.SHOPNAME,C.SHOPSHORTNAME,C.SHOPREGION,2 AS ORDERBYS,
                    SUM(NVL(CASE WHEN A.ABNORMALITY_TYPE = '1010' THEN 1 END,0)) AS EXCEPTIONTYPE_A,
                    SUM(NVL(CASE WHEN A.ABNORMALITY_TYPE = '1011' THEN 1 END,0)) AS EXCEPTIONTYPE_B,
                    SUM(NVL(CASE WHEN A.ABNORMALITY_TYPE = '1020' THEN 1 END,0)) AS EXCEPTIONTYPE_C,
                    SUM(NVL(CASE WHEN A.ABNORMALITY_TYPE = '1030' THEN 1 END,0)) AS EXCEPTIONTYPE_D,
                    SUM(NVL(CASE WHEN A.ABNORMALITY_TYPE = '1040' THEN 1 END,0)) AS EXCEPTIONTYPE_E,
                    SUM(NVL(CASE WHEN A.ABNORMALITY_TYPE = '1050' THEN 1 END,0)) AS EXCEPTIONTYPE_F,
                    SUM(NVL(CASE WHEN A.ABNORMALITY_TYPE = '1099' THEN 1 END,0)) AS EXCEPTIONTYPE_G,
                    SUM(NVL(CASE WHEN A.ABNORMALITY_TYPE = '2010' THEN 1 END,0)) AS EXCEPTIONTYPE_H,
                    SUM(NVL(CASE WHEN A.ABNORMALITY_TYPE = '2011' THEN 1 END,0)) AS EXCEPTIONTYPE_I,
                    SUM(NVL(CASE WHEN A.ABNORMALITY_TYPE = '2020' THEN 1 END,0)) AS EXCEPTIONTYPE_J,
                    SUM(NVL(CASE WHEN A.ABNORMALITY_TYPE = '2030' THEN 1 END,0)) AS EXCEPTIONTYPE_K,
                    SUM(NVL(CASE WHEN A.ABNORMALITY_TYPE IN ('3010','3990') THEN 1 END,0)) AS EXCEPTIONTYPE_L,
                    SUM(NVL(CASE WHEN A.ABNORMALITY_TYPE IN ('3020','3990') THEN 1 END,0)) AS EXCEPTIONTYPE_M,
                    SUM(NVL(CASE WHEN A.ABNORMALITY_TYPE = '3030' THEN 1 END,0)) AS EXCEPTIONTYPE_N,
                    SUM(NVL(CASE WHEN A.ABNORMALITY_TYPE = '3040' THEN 1 END,0)) AS EXCEPTIONTYPE_O,
                    SUM(NVL(CASE WHEN A.ABNORMALITY_TYPE = '3050' THEN 1 END,0)) AS EXCEPTIONTYPE_P,
                    SUM(NVL(CASE WHEN A.ABNORMALITY_TYPE = '3060' THEN 1 END,0)) AS EXCEPTIONTYPE_Q,
                    SUM(NVL(CASE WHEN A.ABNORMALITY_TYPE = '3990' THEN 1 END,0)) AS EXCEPTIONTYPE_R,
                    SUM(NVL(CASE WHEN A.ABNORMALITY_TYPE = '1060' THEN 1 END,0)) AS EXCEPTIONTYPE_Z,
                    SUM(NVL(CASE WHEN A.ABNORMALITY_TYPE IN('1010','1011','1020','1050','1099',
                        '2010','2011','2020','2030','3010','3020','3030','3040','3050',
                        '3060','3990','1060') THEN 1 END,0)) AS EXCEPTIONTYPE
                FROM 
                    HIGHWAY_EXCHANGE.T_YSABNORMALITY A,
                    HIGHWAY_STORAGE.T_SERVERPART B,
                    HIGHWAY_STORAGE.T_SERVERPARTSHOP C 
                WHERE A.SERVERPART_ID = B.SERVERPART_ID AND 
                    A.SERVERPARTSHOP_ID = C.SERVERPARTSHOP_ID AND 
                    B.SERVERPART_ID IN ({0}) {1} 
                GROUP BY 
                    B.SPREGIONTYPE_ID,B.SPREGIONTYPE_NAME,B.SPREGIONTYPE_INDEX,B.SERVERPART_ID,B.SERVERPART_NAME,
                    B.SERVERPART_CODE,B.SERVERPART_INDEX,
                    C.SERVERPARTSHOP_ID,C.SHOPNAME,C.SHOPSHORTNAME,C.SHOPREGION",safeServerpartIds, dateWhere);
            // Runs the finished SQL text with no parameter collection. The returned table has one
            // row per shop that had matching abnormalities.
            DataTable dt = new ABNORMALITY(transaction).ExecuteDataTable(sql, null, 0, 0);
            // Because ORDERBYS is the same on every row, this sort is effectively by region index
            // and then service area index. Converting the view with ToTable makes the sorted order
            // the row order that the LINQ passes below read.
            dt.DefaultView.Sort = "SPREGIONTYPE_INDEX,ORDERBYS,SERVERPART_INDEX";
            dt = dt.DefaultView.ToTable();
            List<NestingModel<YsabnormalityReportModel>> modellist = new List<NestingModel<YsabnormalityReportModel>>();
            // Each distinct (region id, region name) pair, in region index order, becomes one
            // top-level node. KeyValuePair equality compares both key and value, so Distinct
            // collapses the many shop rows of one region into a single entry. Field<decimal>
            // throws if any of these index or id columns is null.
            foreach (var SPREGIONTYPE_inf in dt.AsEnumerable().OrderBy(a => a.Field<decimal>("SPREGIONTYPE_INDEX")).Select(a => new KeyValuePair<decimal, string>(a.Field<decimal>("SPREGIONTYPE_ID"), a.Field<string>("SPREGIONTYPE_NAME"))).Distinct().ToList())
            {
                decimal SPREGIONTYPE_ID = SPREGIONTYPE_inf.Key;
                string SPREGIONTYPE_NAME = SPREGIONTYPE_inf.Value;
                // The region node starts with only its id and name. Its counts are filled in after
                // all of its service areas have been added.
                var SpregiontypeModel = new NestingModel<YsabnormalityReportModel>()
                {
                    node = new YsabnormalityReportModel() { Id = SPREGIONTYPE_ID.ToString(), Name = SPREGIONTYPE_NAME },
                    children = new List<NestingModel<YsabnormalityReportModel>>()
                };
                //项目
                foreach (var SERVERPARTs in dt.AsEnumerable().Where(a => a.Field<decimal>("SPREGIONTYPE_ID") == SPREGIONTYPE_ID).OrderBy(a => a.Field<decimal>("SERVERPART_INDEX")).Select(a => new KeyValuePair<decimal, string>(a.Field<decimal>("SERVERPART_ID"), a.Field<string>("SERVERPART_NAME"))).Distinct().ToList())
                {
                    // Service areas are visited in SERVERPART_INDEX order within the current
                    // region. The same Distinct-on-pair step reduces the per-shop rows to one
                    // entry per service area.
                    decimal SERVERPART_ID = SERVERPARTs.Key;
                    string SERVERPART_NAME = SERVERPARTs.Value;
                    // Collects every shop row of this service area. The sums that follow add those
                    // shop rows into the service area node.
                    var list = dt.AsEnumerable().Where(a => a.Field<decimal>("SERVERPART_ID") == SERVERPART_ID).ToList();
                    // Sum over decimal? skips nulls and returns 0 for an empty sequence, so these
                    // totals are never null. Columns D, E and K are not copied, so they stay unset
                    // on the node.
                    var ServerpartModel = new NestingModel<YsabnormalityReportModel>()
                    {
                        node = new YsabnormalityReportModel()
                        {
                            Id = SERVERPART_ID.ToString(),
                            Name = SERVERPART_NAME,
                            ServerpartId = SERVERPART_ID,
                            ServerpartName = SERVERPART_NAME,
                            SpregiontypeName =  SPREGIONTYPE_NAME,
                            EXCEPTIONTYPE = list.Sum(a => a.Field<decimal?>("EXCEPTIONTYPE")),
                            EXCEPTIONTYPE_A = list.Sum(a => a.Field<decimal?>("EXCEPTIONTYPE_A")),
                            EXCEPTIONTYPE_B = list.Sum(a => a.Field<decimal?>("EXCEPTIONTYPE_B")),
                            EXCEPTIONTYPE_C = list.Sum(a => a.Field<decimal?>("EXCEPTIONTYPE_C")),
                            EXCEPTIONTYPE_F = list.Sum(a => a.Field<decimal?>("EXCEPTIONTYPE_F")),
                            EXCEPTIONTYPE_G = list.Sum(a => a.Field<decimal?>("EXCEPTIONTYPE_G")),
                            EXCEPTIONTYPE_H = list.Sum(a => a.Field<decimal?>("EXCEPTIONTYPE_H")),
                            EXCEPTIONTYPE_I = list.Sum(a => a.Field<decimal?>("EXCEPTIONTYPE_I")),
                            EXCEPTIONTYPE_J = list.Sum(a => a.Field<decimal?>("EXCEPTIONTYPE_J")),
                            EXCEPTIONTYPE_L = list.Sum(a => a.Field<decimal?>("EXCEPTIONTYPE_L")),
                            EXCEPTIONTYPE_M = list.Sum(a => a.Field<decimal?>("EXCEPTIONTYPE_M")),
                            EXCEPTIONTYPE_N = list.Sum(a => a.Field<decimal?>("EXCEPTIONTYPE_N")),
                            EXCEPTIONTYPE_O = list.Sum(a => a.Field<decimal?>("EXCEPTIONTYPE_O")),
                            EXCEPTIONTYPE_P = list.Sum(a => a.Field<decimal?>("EXCEPTIONTYPE_P")),
                            EXCEPTIONTYPE_Q = list.Sum(a => a.Field<decimal?>("EXCEPTIONTYPE_Q")),
                            EXCEPTIONTYPE_R = list.Sum(a => a.Field<decimal?>("EXCEPTIONTYPE_R")),
                            EXCEPTIONTYPE_Z = list.Sum(a => a.Field<decimal?>("EXCEPTIONTYPE_Z"))
                        },
                        children= new List<NestingModel<YsabnormalityReportModel>>()
                    };
                    // TotalMust adds B, C, Z, F, G, L, M and R. For example, a service area with
                    // two 3990 rows and one 1011 row gets 2 (L) + 2 (M) + 2 (R) + 1 (B) = 7.
                    // Lifted decimal? addition makes the total null if any operand is null.
                    ServerpartModel.node.TotalMust = ServerpartModel.node.EXCEPTIONTYPE_B + ServerpartModel.node.EXCEPTIONTYPE_C + ServerpartModel.node.EXCEPTIONTYPE_Z + ServerpartModel.node.EXCEPTIONTYPE_F + ServerpartModel.node.EXCEPTIONTYPE_G + ServerpartModel.node.EXCEPTIONTYPE_L + ServerpartModel.node.EXCEPTIONTYPE_M + ServerpartModel.node.EXCEPTIONTYPE_R;
                    // TotalMay adds A, H, I, J, N, O, P and Q. Together with TotalMust, it covers
                    // every copied type column except EXCEPTIONTYPE itself.
                    ServerpartModel.node.TotalMay = ServerpartModel.node.EXCEPTIONTYPE_A + ServerpartModel.node.EXCEPTIONTYPE_H + ServerpartModel.node.EXCEPTIONTYPE_I + ServerpartModel.node.EXCEPTIONTYPE_J + ServerpartModel.node.EXCEPTIONTYPE_N + ServerpartModel.node.EXCEPTIONTYPE_O + ServerpartModel.node.EXCEPTIONTYPE_P + ServerpartModel.node.EXCEPTIONTYPE_Q;
                    //判断是否显示门店
                    if (ShowShop)
                    {
                        // Shop children are built only when ShowShop is true, so by default
                        // service area nodes keep an empty children list. Shop rows are selected
                        // by matching SERVERPART_NAME, not SERVERPART_ID. Id and name are read as
                        // strings, and each distinct pair is handled once.
                        foreach (var SHOPNAME2 in dt.AsEnumerable().Where(a => a.Field<string>("SERVERPART_NAME") == SERVERPART_NAME).Select(a => new KeyValuePair<string, string>(a.Field<string>("SERVERPARTSHOP_ID"), a.Field<string>("SHOPNAME"))).Distinct().ToList())
                        {
                            // Gathers the rows of this shop id, ordered by short name. Every row
                            // found produces its own child node, so a shop id returned on several
                            // rows appears that many times.
                            var shoplist = dt.AsEnumerable().Where(a => a.Field<string>("SERVERPARTSHOP_ID") == SHOPNAME2.Key).OrderBy(a => a.Field<string>("SHOPSHORTNAME")).ToList();
                            foreach (var shop in shoplist)
                            {
                                // The shop node takes its counts straight from the row, without
                                // summing. Its children list is not set.
                                var ShopModel = new NestingModel<YsabnormalityReportModel>()
                                {
                                    node = new YsabnormalityReportModel()
                                    {
                                        Id = SHOPNAME2.Key,
                                        Name = SHOPNAME2.Value,
                                        ShopId = SHOPNAME2.Key,
                                        ShopName = SHOPNAME2.Value,
                                        SpregiontypeName = SPREGIONTYPE_NAME,
                                        ServerpartId = SERVERPART_ID,
                                        ServerpartName = SERVERPART_NAME,
                                        EXCEPTIONTYPE = shop.Field<decimal?>("EXCEPTIONTYPE"),
                                        EXCEPTIONTYPE_A = shop.Field<decimal?>("EXCEPTIONTYPE_A"),
                                        EXCEPTIONTYPE_B = shop.Field<decimal?>("EXCEPTIONTYPE_B"),
                                        EXCEPTIONTYPE_C = shop.Field<decimal?>("EXCEPTIONTYPE_C"),
                                        EXCEPTIONTYPE_F = shop.Field<decimal?>("EXCEPTIONTYPE_F"),
                                        EXCEPTIONTYPE_G = shop.Field<decimal?>("EXCEPTIONTYPE_G"),
                                        EXCEPTIONTYPE_H = shop.Field<decimal?>("EXCEPTIONTYPE_H"),
                                        EXCEPTIONTYPE_I = shop.Field<decimal?>("EXCEPTIONTYPE_I"),
                                        EXCEPTIONTYPE_J = shop.Field<decimal?>("EXCEPTIONTYPE_J"),
                                        EXCEPTIONTYPE_L = shop.Field<decimal?>("EXCEPTIONTYPE_L"),
                                        EXCEPTIONTYPE_M = shop.Field<decimal?>("EXCEPTIONTYPE_M"),
                                        EXCEPTIONTYPE_N = shop.Field<decimal?>("EXCEPTIONTYPE_N"),
                                        EXCEPTIONTYPE_O = shop.Field<decimal?>("EXCEPTIONTYPE_O"),
                                        EXCEPTIONTYPE_P = shop.Field<decimal?>("EXCEPTIONTYPE_P"),
                                        EXCEPTIONTYPE_Q = shop.Field<decimal?>("EXCEPTIONTYPE_Q"),
                                        EXCEPTIONTYPE_R = shop.Field<decimal?>("EXCEPTIONTYPE_R"),
                                        EXCEPTIONTYPE_Z = shop.Field<decimal?>("EXCEPTIONTYPE_Z")
                                    }
                                };
                                // This applies the same TotalMust grouping as the service area
                                // level, but to one row's values. Because the SQL wraps each count
                                // in NVL(...,0), the operands come back as numbers.
                                ShopModel.node.TotalMust = ShopModel.node.EXCEPTIONTYPE_B + ShopModel.node.EXCEPTIONTYPE_C + ShopModel.node.EXCEPTIONTYPE_Z + ShopModel.node.EXCEPTIONTYPE_F + ShopModel.node.EXCEPTIONTYPE_G + ShopModel.node.EXCEPTIONTYPE_L + ShopModel.node.EXCEPTIONTYPE_M + ShopModel.node.EXCEPTIONTYPE_R;
                                // This is the TotalMay grouping at shop level, using the same
                                // eight columns as the service area level.
                                ShopModel.node.TotalMay = ShopModel.node.EXCEPTIONTYPE_A + ShopModel.node.EXCEPTIONTYPE_H + ShopModel.node.EXCEPTIONTYPE_I + ShopModel.node.EXCEPTIONTYPE_J + ShopModel.node.EXCEPTIONTYPE_N + ShopModel.node.EXCEPTIONTYPE_O + ShopModel.node.EXCEPTIONTYPE_P + ShopModel.node.EXCEPTIONTYPE_Q;
                                // Shop nodes are added only under the service area being built.
                                // They do not affect that service area's sums, which were already
                                // taken from the rows.
                                ServerpartModel.children.Add(ShopModel);
                            }
                        }
                    }
                    // The service area is attached to its region before the region totals are
                    // computed below. That order is required, because those totals read from
                    // children.
                    SpregiontypeModel.children.Add(ServerpartModel);
                }
                // The region's EXCEPTIONTYPE is the sum of its service areas' totals. For example,
                // service areas with 4 and 3 give 7.
                SpregiontypeModel.node.EXCEPTIONTYPE = SpregiontypeModel.children.Sum(a => a.node.EXCEPTIONTYPE);
                // Each per-type region total sums the same column over the service areas. Since
                // the service area values are non-null, these sums are non-null. D, E and K are
                // not carried up to the region.
                SpregiontypeModel.node.EXCEPTIONTYPE_B = SpregiontypeModel.children.Sum(a => a.node.EXCEPTIONTYPE_B);
                SpregiontypeModel.node.EXCEPTIONTYPE_C = SpregiontypeModel.children.Sum(a => a.node.EXCEPTIONTYPE_C);
                SpregiontypeModel.node.EXCEPTIONTYPE_Z = SpregiontypeModel.children.Sum(a => a.node.EXCEPTIONTYPE_Z);
                SpregiontypeModel.node.EXCEPTIONTYPE_F = SpregiontypeModel.children.Sum(a => a.node.EXCEPTIONTYPE_F);
                SpregiontypeModel.node.EXCEPTIONTYPE_G = SpregiontypeModel.children.Sum(a => a.node.EXCEPTIONTYPE_G);
                SpregiontypeModel.node.EXCEPTIONTYPE_L = SpregiontypeModel.children.Sum(a => a.node.EXCEPTIONTYPE_L);
                SpregiontypeModel.node.EXCEPTIONTYPE_M = SpregiontypeModel.children.Sum(a => a.node.EXCEPTIONTYPE_M);
                SpregiontypeModel.node.EXCEPTIONTYPE_R = SpregiontypeModel.children.Sum(a => a.node.EXCEPTIONTYPE_R);
                SpregiontypeModel.node.EXCEPTIONTYPE_A = SpregiontypeModel.children.Sum(a => a.node.EXCEPTIONTYPE_A);
                SpregiontypeModel.node.EXCEPTIONTYPE_H = SpregiontypeModel.children.Sum(a => a.node.EXCEPTIONTYPE_H);
                SpregiontypeModel.node.EXCEPTIONTYPE_I = SpregiontypeModel.children.Sum(a => a.node.EXCEPTIONTYPE_I);
                SpregiontypeModel.node.EXCEPTIONTYPE_J = SpregiontypeModel.children.Sum(a => a.node.EXCEPTIONTYPE_J);
                SpregiontypeModel.node.EXCEPTIONTYPE_N = SpregiontypeModel.children.Sum(a => a.node.EXCEPTIONTYPE_N);
                SpregiontypeModel.node.EXCEPTIONTYPE_O = SpregiontypeModel.children.Sum(a => a.node.EXCEPTIONTYPE_O);
                SpregiontypeModel.node.EXCEPTIONTYPE_P = SpregiontypeModel.children.Sum(a => a.node.EXCEPTIONTYPE_P);
                SpregiontypeModel.node.EXCEPTIONTYPE_Q = SpregiontypeModel.children.Sum(a => a.node.EXCEPTIONTYPE_Q);
                // TotalMust and TotalMay are summed from the children instead of being recomputed
                // from the region's columns. Both ways give the same result because each is a sum
                // of the same columns.
                SpregiontypeModel.node.TotalMust = SpregiontypeModel.children.Sum(a => a.node.TotalMust);
                SpregiontypeModel.node.TotalMay = SpregiontypeModel.children.Sum(a => a.node.TotalMay);
                // Regions are appended in the order produced by the outer loop, which is ascending
                // region index.
                modellist.Add(SpregiontypeModel);

            }
            // The result is always a single-element list holding the grand total node. When the
            // query returns no rows, that node has no children and every total is 0, because Sum
            // over an empty list is 0.
            var newmodellist = new List<NestingModel<YsabnormalityReportModel>>();
            // The grand total node sums the region nodes column by column, using the same set of
            // columns as the region level. It has no Id or service area fields.
            var model = new NestingModel<YsabnormalityReportModel>()
            {
                node = new YsabnormalityReportModel()
                {
                    Name = "合计",
                    EXCEPTIONTYPE = modellist.Sum(a => a.node.EXCEPTIONTYPE),
                    EXCEPTIONTYPE_B = modellist.Sum(a => a.node.EXCEPTIONTYPE_B),
                    EXCEPTIONTYPE_C = modellist.Sum(a => a.node.EXCEPTIONTYPE_C),
                    EXCEPTIONTYPE_Z = modellist.Sum(a => a.node.EXCEPTIONTYPE_Z),
                    EXCEPTIONTYPE_F = modellist.Sum(a => a.node.EXCEPTIONTYPE_F),
                    EXCEPTIONTYPE_G = modellist.Sum(a => a.node.EXCEPTIONTYPE_G),
                    EXCEPTIONTYPE_L = modellist.Sum(a => a.node.EXCEPTIONTYPE_L),
                    EXCEPTIONTYPE_M = modellist.Sum(a => a.node.EXCEPTIONTYPE_M),
                    EXCEPTIONTYPE_R = modellist.Sum(a => a.node.EXCEPTIONTYPE_R),
                    EXCEPTIONTYPE_A = modellist.Sum(a => a.node.EXCEPTIONTYPE_A),
                    EXCEPTIONTYPE_H = modellist.Sum(a => a.node.EXCEPTIONTYPE_H),
                    EXCEPTIONTYPE_I = modellist.Sum(a => a.node.EXCEPTIONTYPE_I),
                    EXCEPTIONTYPE_J = modellist.Sum(a => a.node.EXCEPTIONTYPE_J),
                    EXCEPTIONTYPE_N = modellist.Sum(a => a.node.EXCEPTIONTYPE_N),
                    EXCEPTIONTYPE_O = modellist.Sum(a => a.node.EXCEPTIONTYPE_O),
                    EXCEPTIONTYPE_P = modellist.Sum(a => a.node.EXCEPTIONTYPE_P),
                    EXCEPTIONTYPE_Q = modellist.Sum(a => a.node.EXCEPTIONTYPE_Q),
                    TotalMust = modellist.Sum(a => a.node.TotalMust),
                    TotalMay  = modellist.Sum(a => a.node.TotalMay)
                },
                children = new List<NestingModel<YsabnormalityReportModel>>()
            };
            // Every region node becomes a child of the grand total. This gives the final depth of
            // total, then region, then service area, then optionally shop.
            model.children.AddRange(modellist);
            newmodellist.Add(model);
            // Returns the list holding just the grand total node.
            return newmodellist;
        }
    }
}
