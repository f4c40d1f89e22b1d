/*
 * Builds a three-level summary tree of project split figures (region type, then service area, then
 * business project) for a date range. GetProjectSplitSummary runs two queries: one for the split
 * rows and one for the shop expense rows. It then walks the distinct region types and service
 * areas through the split table's DefaultView. For each business project it reads the latest row,
 * sums figures over the range, and adjusts them with boundary-day rows and shop expenses. Each
 * project's totals are added into its service area node, and each service area's totals into its
 * region node; ToIdList cleans the id filters before they enter the SQL.
 */
using AlsaRen.Common.Model;
using GARNETO.Common;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BA = SuperMap.RealEstate.PlatForm.Dashboard.Business;
using BM = SuperMap.RealEstate.HighWay.Storage.Business;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class BUSINESSPROJECTSPLITHelper
    {
        /// <summary>
        /// Returns one node per region type found in the split rows; the list is empty when the
        /// query returns no rows. The three id arguments are comma-separated lists and may be blank
        /// to skip that filter.
        /// </summary>
        public static List<NestingModel<ProjectSplitSummaryModel>> GetProjectSplitSummary(Transaction transaction, string SPRegionTypeId, string ServerpartId, string MerchantId, string StartDate, string EndDate)
        {
            List<NestingModel<ProjectSplitSummaryModel>> list = new List<NestingModel<ProjectSplitSummaryModel>>();

            // 上个月最后一天
            string lastMonthEndDate = DateTime.Parse(DateTime.Parse(StartDate).ToString("yyyy-MM-01"))
                .AddDays(-1)
                .ToString("yyyyMMdd")
                .TryParseToInt(0).ToString();
            // The day before StartDate, as a yyyyMMdd string. For a StartDate on the 15th, the
            // month-end value above is the previous month's last day and this value is the 14th.
            // For a StartDate on the 1st, both values are the same day.
            var lastEndDate = DateTime.Parse(StartDate)
                .AddDays(-1)
                .ToString("yyyyMMdd")
               .TryParseToInt(0).ToString();
            // Upper bound shared by the split query; STATISTICS_DATE is compared to it as a
            // number.
            string endDate = DateTime.Parse(EndDate).ToString("yyyyMMdd");
            // Extra AND clauses appended to the split query's WHERE, one per non-blank id filter.
            string daStr = "";
            if (!string.IsNullOrWhiteSpace(SPRegionTypeId))
            {
                daStr += $@" AND B.SPREGIONTYPE_ID IN ({ToIdList(SPRegionTypeId)})";
            }
            if (!string.IsNullOrWhiteSpace(ServerpartId))
            {
                daStr += $@" AND B.SERVERPART_ID IN ({ToIdList(ServerpartId)})";
            }
            if (!string.IsNullOrWhiteSpace(MerchantId))
            {
                daStr += $@" AND A.MERCHANTS_ID IN ({ToIdList(MerchantId)})";
            }
            // The lower date bound takes the earlier of the two boundary days. The first of
            // StartDate's month never falls after StartDate, so the previous month's last day is
            // never later than the day before StartDate, and the bound resolves to
            // lastMonthEndDate. This pulls in rows before StartDate so their values can be
            // subtracted later.
            string Sql = $@"SELECT 
                    B.SPREGIONTYPE_ID,B.SPREGIONTYPE_NAME,B.SPREGIONTYPE_INDEX,
                    B.SERVERPART_ID,B.SERVERPART_NAME,B.SERVERPART_INDEX,A.STATISTICS_DATE,
                    C.MERCHANTS_ID,C.MERCHANTS_NAME,D.SETTLEMENT_MODES,D.BUSINESS_TRADE,D.BUSINESS_TYPE,
                    A.REGISTERCOMPACT_ID,C.BUSINESSPROJECT_ID,C.SERVERPARTSHOP_ID,C.SERVERPARTSHOP_NAME,
                    A.REVENUEDAILY_AMOUNT AS REVENUE_AMOUNT,A.MOBILEPAY_AMOUNT,A.CASHPAY_AMOUNT,A.OTHERPAY_AMOUNT,
                    A.ROYALTYDAILY_PRICE AS ROYALTY_PRICE,A.SUBROYALTYDAILY_PRICE AS SUBROYALTY_PRICE,A.TICKETDAILY_FEE AS TICKET_FEE 
                FROM 
                    PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT A,
                    HIGHWAY_STORAGE.T_SERVERPART B,
                    CONTRACT_STORAGE.T_BUSINESSPROJECT C,
                    CONTRACT_STORAGE.T_REGISTERCOMPACTSUB D 
                WHERE 
                    A.SERVERPART_ID = B.SERVERPART_ID AND 
                    A.BUSINESSPROJECT_ID = C.BUSINESSPROJECT_ID AND 
                    A.REGISTERCOMPACT_ID = D.REGISTERCOMPACT_ID AND 
                    C.SETTLEMENT_MODES IN (3000,4000) AND C.PROJECT_VALID = 1 AND 
                    A.BUSINESSPROJECTSPLIT_STATE = 1 AND A.ACCOUNT_TYPE = 1000 AND 
                    A.STATISTICS_DATE BETWEEN {((lastMonthEndDate.TryParseToInt(0) > lastEndDate.TryParseToInt(0)) ? lastEndDate : lastMonthEndDate)} AND {endDate}{daStr}";
            // All later grouping, lookups and sums work on this one in-memory table, so no further
            // split queries are issued.
            DataTable dtBUSINESSPROJECTSPLIT = new BA.RAWMATERIALRANK(transaction).ExecuteDataTable(Sql);

            // Shop expense rows whose STATISTICS_MONTH lies between StartDate and EndDate, both
            // written as yyyyMMdd. These rows feed MONTHROYALTY_PRICE and ACCOUNT_AMOUNT below.
            DataTable dtSERVERPARTSHOP = new BM.SERVERPARTSHOP(transaction).ExecuteDataTable($@"SELECT 
                    A.SERVERPART_ID,A.SERVERPARTSHOP_ID,A.SHOPEXPENSE_AMOUNT,A.STATISTICS_MONTH 
                FROM 
                    HIGHWAY_STORAGE.T_SHOPEXPENSE A,
                    HIGHWAY_STORAGE.T_SERVERPART B 
                WHERE 
                    A.SERVERPART_ID = B.SERVERPART_ID AND 
                    A.SHOPEXPENSE_TYPE = 9000 AND 
                    A.SHOPEXPENSE_STATE = 1 AND 
                    A.STATISTICS_MONTH >= {DateTime.Parse(StartDate).ToString("yyyyMMdd")} AND 
                    A.STATISTICS_MONTH <= {DateTime.Parse(EndDate).ToString("yyyyMMdd")}");

            // Service area numbering is not reset per region, so it runs on across regions. For
            // example, two areas in the first region get 1 and 2, and the next region's first area
            // gets 3.
            int index_SERVERPART = 1;
            // Distinct region types, ordered by SPREGIONTYPE_INDEX and then by id. ToTable is
            // evaluated before any RowFilter is set, so it sees every row.
            foreach (DataRow dr_SPREGIONTYPE in dtBUSINESSPROJECTSPLIT.DefaultView.ToTable(true, new string[]{
                "SPREGIONTYPE_ID","SPREGIONTYPE_INDEX","SPREGIONTYPE_NAME"}).Select("", "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID"))
            {
                var provinceNesting = new NestingModel<ProjectSplitSummaryModel>
                {
                    node = new ProjectSplitSummaryModel
                    {
                        SPREGIONTYPE_ID = dr_SPREGIONTYPE["SPREGIONTYPE_ID"].TryParseToInt(0),
                        SPREGIONTYPE_NAME = dr_SPREGIONTYPE["SPREGIONTYPE_NAME"].ToString(),
                        MONTHROYALTY_PRICE = 0.00M,
                        ACCOUNT_AMOUNT = 0.00M,
                        ROYALTY_PRICE = 0.00M,
                        SUBROYALTY_PRICE = 0.00M,
                        TICKET_FEE = 0.00M,
                        REVENUE_AMOUNT = 0.00M,
                        CASHPAY_AMOUNT = 0.00M,
                        MOBILEPAY_AMOUNT = 0.00M,
                        OTHERPAY_AMOUNT = 0.00M
                    },
                    children = new List<NestingModel<ProjectSplitSummaryModel>>()
                };
                // Narrows the view to this region before the service areas are listed. Because the
                // next level overwrites RowFilter, it has to be set again on every region pass.
                dtBUSINESSPROJECTSPLIT.DefaultView.RowFilter = "SPREGIONTYPE_ID = " + dr_SPREGIONTYPE["SPREGIONTYPE_ID"];
                // The distinct service area table is built once when this foreach starts, so
                // changing RowFilter inside the loop does not change which areas are visited.
                foreach (DataRow dr_SERVERPART in dtBUSINESSPROJECTSPLIT.DefaultView.ToTable(true, new string[]{
                        "SERVERPART_ID","SERVERPART_INDEX","SERVERPART_NAME"}).Select("", "SERVERPART_INDEX,SERVERPART_ID"))
                {
                    var serviceNesting = new NestingModel<ProjectSplitSummaryModel>
                    {
                        node = new ProjectSplitSummaryModel
                        {
                            index = index_SERVERPART.ToString() ?? "",
                            SERVERPART_ID = dr_SERVERPART["SERVERPART_ID"].TryParseToInt(0),
                            SERVERPART_NAME = dr_SERVERPART["SERVERPART_NAME"].ToString(),
                            MONTHROYALTY_PRICE = 0.00M,
                            ACCOUNT_AMOUNT = 0.00M,
                            ROYALTY_PRICE = 0.00M,
                            SUBROYALTY_PRICE = 0.00M,
                            TICKET_FEE = 0.00M,
                            REVENUE_AMOUNT = 0.00M,
                            CASHPAY_AMOUNT = 0.00M,
                            MOBILEPAY_AMOUNT = 0.00M,
                            OTHERPAY_AMOUNT = 0.00M
                        },
                        children = new List<NestingModel<ProjectSplitSummaryModel>>()
                    };
                    // Replaces the region filter with this service area's id, so the distinct
                    // project list below comes from this area's rows only.
                    dtBUSINESSPROJECTSPLIT.DefaultView.RowFilter = "SERVERPART_ID = " + dr_SERVERPART["SERVERPART_ID"];
                    // Project numbering restarts at 1 in each service area, giving indexes such as
                    // 3.1 and 3.2.
                    int index_Business = 1;
                    foreach (DataRow dr_BUSINESSPROJECT in dtBUSINESSPROJECTSPLIT.DefaultView.ToTable(true, new string[] {
                        "BUSINESSPROJECT_ID"}).Select("", "BUSINESSPROJECT_ID"))
                    {
                        // DataTable.Select and Compute ignore DefaultView.RowFilter. From here on,
                        // only the BUSINESSPROJECT_ID condition narrows the rows.
                        string strWhere = "BUSINESSPROJECT_ID = " + dr_BUSINESSPROJECT["BUSINESSPROJECT_ID"];
                        // Sorted by date descending, so index 0 is the project's latest row. At
                        // least one row exists because the id came from this table.
                        DataRow dr_Current = dtBUSINESSPROJECTSPLIT.Select(strWhere, "STATISTICS_DATE desc")[0];

                        // The project's rows on the two boundary days before StartDate are looked
                        // up here, before strWhere gains its StartDate clause, which would exclude
                        // them.
                        DataRow[] dr_LastMonthEndRows = dtBUSINESSPROJECTSPLIT.Select(strWhere + " and STATISTICS_DATE = " + lastMonthEndDate, "STATISTICS_DATE");
                        DataRow[] lastDRows = dtBUSINESSPROJECTSPLIT.Select(strWhere + " and STATISTICS_DATE = " + lastEndDate, "STATISTICS_DATE");
                        // From here on, strWhere covers the project's rows from StartDate through
                        // endDate, because the query already capped dates at endDate.
                        strWhere += " and STATISTICS_DATE >= " + DateTime.Parse(StartDate).ToString("yyyyMMdd");

                        // Descriptive fields and the three pay amounts come from the latest row.
                        // Revenue, royalty, sub-royalty and ticket values are sums over the range,
                        // and MONTHROYALTY_PRICE starts as the royalty sum before the adjustments
                        // below.
                        var businessNesting = new NestingModel<ProjectSplitSummaryModel>
                        {
                            node = new ProjectSplitSummaryModel
                            {
                                index = index_SERVERPART.ToString() + "." + index_Business.ToString(),
                                MERCHANTS_ID = dr_Current["MERCHANTS_ID"].TryParseToInt(0),
                                MERCHANTS_NAME = dr_Current["MERCHANTS_NAME"].ToString(),
                                REGISTERCOMPACT_ID = dr_Current["REGISTERCOMPACT_ID"].TryParseToInt(0),
                                BUSINESSPROJECT_ID = dr_Current["BUSINESSPROJECT_ID"].TryParseToInt(0),
                                SERVERPARTSHOP_ID = dr_Current["SERVERPARTSHOP_ID"].ToString(),
                                SERVERPARTSHOP_NAME = dr_Current["SERVERPARTSHOP_NAME"].ToString().Split(',')[0],
                                BUSINESS_TYPE = dr_Current["BUSINESS_TYPE"].TryParseToInt(0),
                                SETTLEMENT_MODES = dr_Current["SETTLEMENT_MODES"].TryParseToInt(0),

                                MONTHROYALTY_PRICE = dtBUSINESSPROJECTSPLIT.Compute("sum(ROYALTY_PRICE)", strWhere).TryParseToDecimal(0.00M),
                                REVENUE_AMOUNT = dtBUSINESSPROJECTSPLIT.Compute("sum(REVENUE_AMOUNT)", strWhere).TryParseToDecimal(0.00M),
                                ROYALTY_PRICE = dtBUSINESSPROJECTSPLIT.Compute("sum(ROYALTY_PRICE)", strWhere).TryParseToDecimal(0.00M),
                                SUBROYALTY_PRICE = dtBUSINESSPROJECTSPLIT.Compute("sum(SUBROYALTY_PRICE)", strWhere).TryParseToDecimal(0.00M),
                                TICKET_FEE = dtBUSINESSPROJECTSPLIT.Compute("sum(TICKET_FEE)", strWhere).TryParseToDecimal(0.00M),
                                CASHPAY_AMOUNT = dr_Current["CASHPAY_AMOUNT"].TryParseToDecimal(0.00M),
                                MOBILEPAY_AMOUNT = dr_Current["MOBILEPAY_AMOUNT"].TryParseToDecimal(0.00M),
                                OTHERPAY_AMOUNT = dr_Current["OTHERPAY_AMOUNT"].TryParseToDecimal(0.00M)
                            }
                        };
                        // The shop name has already been cut at its first comma. If it contains 区,
                        // only the text between the first and second 区 is kept, so "A区B" becomes
                        // "B".
                        if (businessNesting.node.SERVERPARTSHOP_NAME.Contains("区"))
                        {
                            businessNesting.node.SERVERPARTSHOP_NAME = businessNesting.node.SERVERPARTSHOP_NAME.Split('区')[1];
                        }
                        // An empty BUSINESS_TRADE cell leaves the model's own value in place
                        // instead of parsing it.
                        if (dr_Current["BUSINESS_TRADE"].ToString() != "")
                        {
                            businessNesting.node.BUSINESS_TRADE = dr_Current["BUSINESS_TRADE"].TryParseToInt(0);
                        }
                        // The month-end row's royalty is subtracted only when the latest row is
                        // later than that row. If the project's latest row is the month-end row
                        // itself, the range holds no rows and nothing is subtracted.
                        if (dr_LastMonthEndRows.Length != 0 && dr_LastMonthEndRows[0]["STATISTICS_DATE"].TryParseToInt(0) < dr_Current["STATISTICS_DATE"].TryParseToInt(0))
                        {
                            businessNesting.node.MONTHROYALTY_PRICE -= dr_LastMonthEndRows[0]["ROYALTY_PRICE"].TryParseToDecimal(0.00M);
                        }
                        // The pay amounts become the latest values minus those of the day before
                        // StartDate. Because the test is <=, a project whose latest row is that
                        // day ends up with all three at zero.
                        if (lastDRows.Length != 0 && lastDRows[0]["STATISTICS_DATE"].TryParseToInt(0) <= dr_Current["STATISTICS_DATE"].TryParseToInt(0))
                        {
                            businessNesting.node.CASHPAY_AMOUNT -= lastDRows[0]["CASHPAY_AMOUNT"].TryParseToDecimal(0.00M);
                            businessNesting.node.MOBILEPAY_AMOUNT -= lastDRows[0]["MOBILEPAY_AMOUNT"].TryParseToDecimal(0.00M);
                            businessNesting.node.OTHERPAY_AMOUNT -= lastDRows[0]["OTHERPAY_AMOUNT"].TryParseToDecimal(0.00M);
                        }

                        // Adds this shop's expenses for the range. SERVERPARTSHOP_ID goes straight
                        // into an IN list, so a comma-separated value matches several shops.
                        businessNesting.node.MONTHROYALTY_PRICE += dtSERVERPARTSHOP.Compute("sum(SHOPEXPENSE_AMOUNT)", $@"SERVERPARTSHOP_ID in (" + dr_Current["SERVERPARTSHOP_ID"] + $@") and STATISTICS_MONTH >= " + DateTime.Parse(StartDate).ToString("yyyyMMdd") + $@" and STATISTICS_MONTH <=" + DateTime.Parse(EndDate).ToString("yyyyMMdd")).TryParseToDecimal(0.00M);
                        // Without a lower month bound, this filter sums every loaded expense row
                        // for the shop up to EndDate, and the loaded rows start at StartDate.
                        businessNesting.node.ACCOUNT_AMOUNT = dtSERVERPARTSHOP.Compute("sum(SHOPEXPENSE_AMOUNT)", $@"SERVERPARTSHOP_ID in (" + dr_Current["SERVERPARTSHOP_ID"] + $@") and STATISTICS_MONTH <=" + DateTime.Parse(EndDate).ToString("yyyyMMdd")).TryParseToDecimal(0.00M);

                        // Rolls the finished project figures into its service area. The area
                        // started at zero, so after the loop it holds the sum over its projects.
                        serviceNesting.node.MONTHROYALTY_PRICE += businessNesting.node.MONTHROYALTY_PRICE;
                        serviceNesting.node.ACCOUNT_AMOUNT += businessNesting.node.ACCOUNT_AMOUNT;
                        serviceNesting.node.ROYALTY_PRICE += businessNesting.node.ROYALTY_PRICE;
                        serviceNesting.node.SUBROYALTY_PRICE += businessNesting.node.SUBROYALTY_PRICE;
                        serviceNesting.node.TICKET_FEE += businessNesting.node.TICKET_FEE;
                        serviceNesting.node.CASHPAY_AMOUNT += businessNesting.node.CASHPAY_AMOUNT;
                        serviceNesting.node.MOBILEPAY_AMOUNT += businessNesting.node.MOBILEPAY_AMOUNT;
                        serviceNesting.node.OTHERPAY_AMOUNT += businessNesting.node.OTHERPAY_AMOUNT;
                        serviceNesting.node.REVENUE_AMOUNT += businessNesting.node.REVENUE_AMOUNT;

                        serviceNesting.children.Add(businessNesting);
                        index_Business++;
                    }
                    // Rolls the service area totals into the region in the same way, after all of
                    // its projects have been added.
                    provinceNesting.node.MONTHROYALTY_PRICE += serviceNesting.node.MONTHROYALTY_PRICE;
                    provinceNesting.node.ACCOUNT_AMOUNT += serviceNesting.node.ACCOUNT_AMOUNT;
                    provinceNesting.node.ROYALTY_PRICE += serviceNesting.node.ROYALTY_PRICE;
                    provinceNesting.node.SUBROYALTY_PRICE += serviceNesting.node.SUBROYALTY_PRICE;
                    provinceNesting.node.TICKET_FEE += serviceNesting.node.TICKET_FEE;
                    provinceNesting.node.CASHPAY_AMOUNT += serviceNesting.node.CASHPAY_AMOUNT;
                    provinceNesting.node.MOBILEPAY_AMOUNT += serviceNesting.node.MOBILEPAY_AMOUNT;
                    provinceNesting.node.OTHERPAY_AMOUNT += serviceNesting.node.OTHERPAY_AMOUNT;
                    provinceNesting.node.REVENUE_AMOUNT += serviceNesting.node.REVENUE_AMOUNT;
                    provinceNesting.children.Add(serviceNesting);
                    index_SERVERPART++;
                }
                // Regions are appended in the order of the sorted distinct list, so the result
                // follows SPREGIONTYPE_INDEX.
                list.Add(provinceNesting);
            }
            return list;
        }

        /// <summary>
        /// Splits on commas, trims each entry and keeps only entries that parse as long, so "1,
        /// 2,x" becomes "1,2". Only numeric ids reach the IN lists built from it.
        /// </summary>
        private static string ToIdList(string ids)
        {
            return string.Join(",", ids.Split(',').Select(s => s.Trim()).Where(s => long.TryParse(s, out _)));
        }
    }
}
