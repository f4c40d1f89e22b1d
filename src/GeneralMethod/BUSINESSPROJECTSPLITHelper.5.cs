/*
 * Builds a nested settlement summary for a date range: SPREGIONTYPE region nodes hold service-area
 * (SERVERPART) nodes, and those hold contract-project or shop rows. The public method runs three
 * queries: contract projects, daily pushed revenue, and stored split records for the period. It
 * merges them in memory with DataTable Select, Compute and DefaultView filters, and fills the
 * caller's RevenueCompareModel with pushed and project revenue totals by business type. Matching
 * pushed revenue to projects marks rows through PROJECT_STATE, so pushed rows no project claimed
 * show up as separate shop rows. The numbering counter rootindex and the tables'
 * DefaultView.RowFilter are shared, reassigned state across every section, so the sections must
 * run in the order written.
 */
using AlsaRen.Common.Config;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class BUSINESSPROJECTSPLITHelper
    {
        /// <summary>
        /// 业态经营项目机构合同拆分数据（高速服务区-月量结算台账统计-2023安徽）
        /// </summary>
        public static List<NestingModel<ProjectSplitSummaryModel>> GetProjectSummary(Transaction transaction, string SPRegionTypeId, string ServerpartId, string MerchantId,
            string BusinessType, string SettlementModes, string CompactType, string StartDate, string EndDate, bool ShowOwnerDif, bool ShowSubDif,
            ref RevenueCompareModel revenueCompareModel)
        {
            // Top-level result in output order: first regions that have contract rows, then
            // regions that have only pushed revenue, then at most one node with SPREGIONTYPE_ID 0
            // for multi-area contracts.
            List<NestingModel<ProjectSplitSummaryModel>> projectSplitList = new List<NestingModel<ProjectSplitSummaryModel>>();
            // Starts as an SQL fragment appended to the revenue query. From the per-area loops
            // onward it is reused as an in-memory DataTable filter expression, and each assignment
            // there replaces the earlier text.
            string serverpartSql = "";
            // Both bounds become yyyyMMdd text, e.g. "2023-06-01" → "20230601". The queries use
            // them unquoted in BETWEEN, so the range is inclusive at both ends. DateTime.Parse
            // uses the current culture and throws on unparseable input before any query runs.
            string sDate = DateTime.Parse(StartDate).ToString("yyyyMMdd"),
                eDate = DateTime.Parse(EndDate).ToString("yyyyMMdd");

            // Collects AND clauses that are injected into both halves of the contract UNION. Every
            // list goes through ToSafeIdList, so only numeric items reach the SQL text. MerchantId
            // and CompactType narrow only the contract query.
            string whereSql = "";
            if (!string.IsNullOrWhiteSpace(MerchantId))
                whereSql += $" AND C.MERCHANTS_ID IN ({ToSafeIdList(MerchantId)})";
            // BusinessType narrows the contract query here. The pushed revenue is filtered
            // separately in memory after its codes are remapped.
            if (!string.IsNullOrWhiteSpace(BusinessType))
                whereSql += $" AND C.BUSINESS_TYPE IN ({ToSafeIdList(BusinessType)})";
            // Applies only to the contract register A; the revenue query has no compact table.
            if (!string.IsNullOrWhiteSpace(CompactType))
                whereSql += $" AND A.COMPACT_TYPE IN ({ToSafeIdList(CompactType)})";
            if (!string.IsNullOrWhiteSpace(SettlementModes))
            {
                // Contract projects are filtered by their SETTLEMENT_MODES column.
                whereSql += $" AND C.SETTLEMENT_MODES IN ({ToSafeIdList(SettlementModes)})";
                // The same list is matched against ROYALTYRATE in the revenue query, where alias C
                // is the shop table, not the project table.
                serverpartSql += $" AND C.ROYALTYRATE IN ({ToSafeIdList(SettlementModes)})";
            }
            if (!string.IsNullOrWhiteSpace(SPRegionTypeId))
            {
                // Alias B is the SERVERPART table in both queries, so the same region filter fits
                // each.
                whereSql += $" AND B.SPREGIONTYPE_ID IN ({ToSafeIdList(SPRegionTypeId)})";
                // Adds the same region restriction to the pushed-revenue query.
                serverpartSql += $" AND B.SPREGIONTYPE_ID IN ({ToSafeIdList(SPRegionTypeId)})";
            }
            if (!string.IsNullOrWhiteSpace(ServerpartId))
            {
                // Service-area filter for the contract query.
                whereSql += $" AND B.SERVERPART_ID IN ({ToSafeIdList(ServerpartId)})";
                // The same service-area filter is added to the revenue query. Because
                // serverpartSql is built only from region, area and settlement filters, merchant
                // and compact filters never narrow pushed revenue.
                serverpartSql += $" AND B.SERVERPART_ID IN ({ToSafeIdList(ServerpartId)})";
            }

            // Two result shapes are combined with UNION ALL. Compact types other than 340002 and
            // 340003 give one row per contract, service area and project, with full region
            // columns. Those two types are grouped per project: WM_CONCAT joins their service-area
            // IDs and names, and the region columns are NULL. That NULL is how later code sends
            // these rows to the multi-area section. TO_CHAR makes the first half's SERVERPART_ID
            // text so it matches the concatenated text of the second half.
            string strsql = $@"SELECT 
                    B.SPREGIONTYPE_ID,B.SPREGIONTYPE_NAME,B.SPREGIONTYPE_INDEX,
                    TO_CHAR(B.SERVERPART_ID) AS SERVERPART_ID,B.SERVERPART_NAME,B.SERVERPART_INDEX,
                    A.REGISTERCOMPACT_ID,A.COMPACT_NAME,A.COMPACT_TYPE,
                    C.BUSINESSPROJECT_ID,C.SERVERPARTSHOP_ID,C.SERVERPARTSHOP_NAME,
                    C.MERCHANTS_ID,C.MERCHANTS_NAME,C.PROJECT_STARTDATE,C.PROJECT_ENDDATE,
                    C.SETTLEMENT_MODES,C.BUSINESS_TYPE,D.BUSINESS_TRADE,
                    C.CLOSED_DATE,C.SWITCH_DATE,C.SWITCH_MODES 
                FROM 
                    CONTRACT_STORAGE.T_REGISTERCOMPACT A,
                    HIGHWAY_STORAGE.T_SERVERPART B,
                    CONTRACT_STORAGE.T_BUSINESSPROJECT C,
                    CONTRACT_STORAGE.T_REGISTERCOMPACTSUB D 
                WHERE 
                    EXISTS (SELECT 1 FROM CONTRACT_STORAGE.T_RTREGISTERCOMPACT E 
                        WHERE A.REGISTERCOMPACT_ID = E.REGISTERCOMPACT_ID AND 
                            B.SERVERPART_ID = E.SERVERPART_ID) AND  
                    EXISTS (SELECT 1 FROM CONTRACT_STORAGE.T_RTBUSINESSPROJECT E 
                        WHERE A.REGISTERCOMPACT_ID = E.REGISTERCOMPACT_ID AND 
                            C.BUSINESSPROJECT_ID = E.BUSINESSPROJECT_ID) AND 
                    A.REGISTERCOMPACT_ID = D.REGISTERCOMPACT_ID AND 
                    A.COMPACT_TYPE NOT IN (340002,340003) AND 
                    A.COMPACT_DETAILS = 1000 AND 
                    A.COMPACT_STATE = 1000 AND C.PROJECT_VALID = 1{whereSql} 
                UNION ALL 
                SELECT 
                    NULL,NULL,NULL,
                    WM_CONCAT(B.SERVERPART_ID),WM_CONCAT(B.SERVERPART_NAME),NULL,
                    A.REGISTERCOMPACT_ID,A.COMPACT_NAME,A.COMPACT_TYPE,
                    C.BUSINESSPROJECT_ID,C.SERVERPARTSHOP_ID,C.SERVERPARTSHOP_NAME,
                    C.MERCHANTS_ID,C.MERCHANTS_NAME,C.PROJECT_STARTDATE,C.PROJECT_ENDDATE,
                    C.SETTLEMENT_MODES,C.BUSINESS_TYPE,D.BUSINESS_TRADE,
                    C.CLOSED_DATE,C.SWITCH_DATE,C.SWITCH_MODES 
                FROM 
                    CONTRACT_STORAGE.T_REGISTERCOMPACT A,
                    HIGHWAY_STORAGE.T_SERVERPART B,
                    CONTRACT_STORAGE.T_BUSINESSPROJECT C,
                    CONTRACT_STORAGE.T_REGISTERCOMPACTSUB D 
                WHERE 
                    EXISTS (SELECT 1 FROM CONTRACT_STORAGE.T_RTREGISTERCOMPACT E 
                        WHERE A.REGISTERCOMPACT_ID = E.REGISTERCOMPACT_ID AND 
                            B.SERVERPART_ID = E.SERVERPART_ID) AND  
                    EXISTS (SELECT 1 FROM CONTRACT_STORAGE.T_RTBUSINESSPROJECT E 
                        WHERE A.REGISTERCOMPACT_ID = E.REGISTERCOMPACT_ID AND 
                            C.BUSINESSPROJECT_ID = E.BUSINESSPROJECT_ID) AND 
                    A.REGISTERCOMPACT_ID = D.REGISTERCOMPACT_ID AND 
                    A.COMPACT_TYPE IN (340002,340003) AND 
                    A.COMPACT_DETAILS = 1000 AND 
                    A.COMPACT_STATE = 1000 AND C.PROJECT_VALID = 1{whereSql} 
                GROUP BY 
                    A.REGISTERCOMPACT_ID,A.COMPACT_NAME,A.COMPACT_TYPE,
                    C.BUSINESSPROJECT_ID,C.SERVERPARTSHOP_ID,C.SERVERPARTSHOP_NAME,
                    C.MERCHANTS_ID,C.MERCHANTS_NAME,C.PROJECT_STARTDATE,C.PROJECT_ENDDATE,
                    C.SETTLEMENT_MODES,C.BUSINESS_TYPE,D.BUSINESS_TRADE,
                    C.CLOSED_DATE,C.SWITCH_DATE,C.SWITCH_MODES";
            // The contract query runs through a SERVERPART instance bound to the caller's
            // transaction. The other two queries follow the same pattern with SERVERPARTSHOP and
            // RAWMATERIALRANK.
            DataTable projectSplitDT = new SERVERPART(transaction).ExecuteDataTable(strsql);

            // When either difference flag is set, "1 = 2" returns an empty table that still has
            // every column later code reads. All push totals then come out 0, no project matches
            // pushed revenue, and no shop-only rows are built. Otherwise the revenue type is
            // remapped: 1000 becomes 3000 when NVL(A.COMMISSION_TYPE, C.COMMISSION_TYPE) is 1000,
            // and 4000 in every other case. Type 2000 becomes 1000, and any other type becomes
            // 2000.
            if (ShowOwnerDif || ShowSubDif)
                strsql = $@"SELECT 
                        NULL AS BUSINESS_TYPE,
                        B.SPREGIONTYPE_ID,B.SPREGIONTYPE_INDEX,B.SPREGIONTYPE_NAME,B.SERVERPART_ID,
                        B.SERVERPART_INDEX,B.SERVERPART_NAME,A.REVENUE_AMOUNT,A.REVENUEDAILY_ID,
                        0 AS PROJECT_STATE,NULL AS SERVERPARTSHOP_ID,NULL AS SHOPTRADE,
                        NULL AS SELLER_NAME,NULL AS SHOPSHORTNAME 
                    FROM 
                        PLATFORM_DASHBOARD.T_REVENUEDAILY A,
                        HIGHWAY_STORAGE.T_SERVERPART B 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID AND 1 = 2";
            else
                strsql = $@"SELECT 
                        CASE A.BUSINESS_TYPE WHEN 1000 THEN CASE NVL(A.COMMISSION_TYPE,C.COMMISSION_TYPE) 
                            WHEN 1000 THEN 3000 ELSE 4000 END WHEN 2000 THEN 1000 ELSE 2000 END AS BUSINESS_TYPE,
                        B.SPREGIONTYPE_ID,B.SPREGIONTYPE_INDEX,B.SPREGIONTYPE_NAME,B.SERVERPART_ID,
                        B.SERVERPART_INDEX,B.SERVERPART_NAME,A.REVENUE_AMOUNT,A.REVENUEDAILY_ID,0 AS PROJECT_STATE,
                        ',' || WM_CONCAT(C.SERVERPARTSHOP_ID) || ',' AS SERVERPARTSHOP_ID,A.SHOPTRADE,
                        MAX(SELLER_NAME) AS SELLER_NAME,WM_CONCAT(DISTINCT SHOPSHORTNAME) AS SHOPSHORTNAME 
                    FROM 
                        PLATFORM_DASHBOARD.T_REVENUEDAILY A,
                        HIGHWAY_STORAGE.T_SERVERPART B,
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP C 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID AND B.PROVINCE_CODE = 3544 AND 
                        A.SERVERPART_ID = C.SERVERPART_ID AND A.SHOPTRADE = C.SHOPTRADE AND 
                        B.STATISTIC_TYPE = 1000 AND B.STATISTICS_TYPE = 1000 AND 
                        C.ISVALID = 1 AND B.SERVERPART_CODE NOT IN ({AppSettings.TestServerpartCode}){serverpartSql} AND 
                        A.REVENUEDAILY_STATE = 1 AND A.STATISTICS_DATE BETWEEN {sDate} AND {eDate} 
                    GROUP BY 
                        CASE A.BUSINESS_TYPE WHEN 1000 THEN CASE NVL(A.COMMISSION_TYPE,C.COMMISSION_TYPE) 
                            WHEN 1000 THEN 3000 ELSE 4000 END WHEN 2000 THEN 1000 ELSE 2000 END,A.SHOPTRADE,
                        B.SPREGIONTYPE_ID,B.SPREGIONTYPE_INDEX,B.SPREGIONTYPE_NAME,B.SERVERPART_ID,
                        B.SERVERPART_INDEX,B.SERVERPART_NAME,A.REVENUE_AMOUNT,A.REVENUEDAILY_ID";
            // In the normal branch each row is one daily revenue record per remapped type and shop
            // trade. SERVERPARTSHOP_ID is wrapped as ",12,15," so a later LIKE '%,12,%' matches
            // whole IDs only, and 12 never hits 112. PROJECT_STATE starts at 0 on every row. Test
            // service-area codes from AppSettings are excluded.
            DataTable pushRevenueDT = new SERVERPARTSHOP(transaction).ExecuteDataTable(strsql);
            // This filter compares against the remapped codes, so BusinessType "1000" keeps
            // revenue that was stored as 2000.
            if (!string.IsNullOrWhiteSpace(BusinessType))
            {
                pushRevenueDT.DefaultView.RowFilter = "BUSINESS_TYPE in (" + ToSafeIdList(BusinessType) + ")";
                // ToTable copies the filtered rows into a new table that replaces pushRevenueDT.
                // Every later PROJECT_STATE mark and filter acts on this copy.
                pushRevenueDT = pushRevenueDT.DefaultView.ToTable();
            }
            // Pushed totals per remapped code: 1000 for coop, 2000 for rent, 3000 for self-coop
            // and 4000 for self. Compute yields DBNull when no row matches, and that result passes
            // through TryParseToDecimal with 0.
            revenueCompareModel.PushCoopRevenue = TypeParseExtenions.TryParseToDecimal(pushRevenueDT.Compute("sum(REVENUE_AMOUNT)", "BUSINESS_TYPE = 1000"), 0);
            revenueCompareModel.PushRentRevenue = TypeParseExtenions.TryParseToDecimal(pushRevenueDT.Compute("sum(REVENUE_AMOUNT)", "BUSINESS_TYPE = 2000"), 0);
            revenueCompareModel.PushSelfCoopRevenue = TypeParseExtenions.TryParseToDecimal(pushRevenueDT.Compute("sum(REVENUE_AMOUNT)", "BUSINESS_TYPE = 3000"), 0);
            revenueCompareModel.PushSelfRevenue = TypeParseExtenions.TryParseToDecimal(pushRevenueDT.Compute("sum(REVENUE_AMOUNT)", "BUSINESS_TYPE = 4000"), 0);
            // An empty filter sums every row. The CASE only produces the four codes, so this
            // equals the sum of the four lines above.
            revenueCompareModel.PushRevenue = TypeParseExtenions.TryParseToDecimal(pushRevenueDT.Compute("sum(REVENUE_AMOUNT)", ""), 0);

            // Split records count only with state 1 and ACCOUNT_TYPE 1000 inside the period.
            // SELECT * must supply every column read later, such as ROYALTY_PRICE, MINTURNOVER,
            // GUARANTEERATIO and the daily sums. A project usually has several dated rows.
            strsql = $@"SELECT * FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT WHERE BUSINESSPROJECTSPLIT_STATE = 1 AND ACCOUNT_TYPE = 1000 AND STATISTICS_DATE BETWEEN {sDate} AND {eDate}";
            DataTable basedataDT = new RAWMATERIALRANK(transaction).ExecuteDataTable(strsql);

            // Running top-level number shared by every section. Child rows get
            // "rootindex.indexCount", e.g. "3.2". The counter advances only when a service-area or
            // merchant node is kept, so a dropped node's number is reused by the next one.
            int rootindex = 1;
            #region M服务区与驻场排序
            //进场合同
            if (projectSplitDT.Select("SPREGIONTYPE_ID is not null").Length > 0 ||
                pushRevenueDT.Select("SPREGIONTYPE_ID is not null").Length > 0)
            {
                // This section runs when either table has region rows. spregionSqlStr collects the
                // IDs of regions emitted from contract data, so the push-only pass after the loop
                // skips them.
                string spregionSqlStr = "";
                // Distinct regions come from the contract table alone, ordered by
                // SPREGIONTYPE_INDEX and then ID. Regions seen only in pushed revenue are handled
                // after this loop.
                DataRow[] spregionDT = projectSplitDT.DefaultView.ToTable(true, new string[] { "SPREGIONTYPE_ID", "SPREGIONTYPE_INDEX", "SPREGIONTYPE_NAME" })
                    .Select($"SPREGIONTYPE_ID is not null", "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID");
                foreach (DataRow dr in spregionDT)
                {
                    // IDs of service areas in this region that gained a kept node. They are
                    // excluded when this region's leftover pushed areas are listed.
                    string serverpartIdStr = "";
                    // All amounts start at 0 and are replaced by child sums only if the region
                    // ends up with children.
                    NestingModel<ProjectSplitSummaryModel> spregion = new NestingModel<ProjectSplitSummaryModel>()
                    {
                        node = new ProjectSplitSummaryModel()
                        {
                            SPREGIONTYPE_ID = TypeParseExtenions.TryParseToInt(dr["SPREGIONTYPE_ID"], 0),
                            SPREGIONTYPE_NAME = dr["SPREGIONTYPE_NAME"].ToString(),
                            MONTHROYALTY_PRICE = 0,//月租金(万元)
                            ACCOUNT_AMOUNT = 0,
                            ROYALTY_PRICE = 0,
                            SUBROYALTY_PRICE = 0,
                            TICKET_FEE = 0,
                            REVENUE_AMOUNT = 0,
                            CASHPAY_AMOUNT = 0,
                            MOBILEPAY_AMOUNT = 0,
                            OTHERPAY_AMOUNT = 0,
                        },
                        children = new List<NestingModel<ProjectSplitSummaryModel>>(),
                    };

                    // The view stays filtered to this region until the next assignment. Only the
                    // distinct service-area list below depends on it.
                    projectSplitDT.DefaultView.RowFilter = $"SPREGIONTYPE_ID = {dr["SPREGIONTYPE_ID"]}";
                    // The service areas of this region are listed in SERVERPART_INDEX, then ID
                    // order.
                    foreach (DataRow serverpartDR in projectSplitDT.DefaultView.ToTable(true, new string[] { "SERVERPART_ID", "SERVERPART_INDEX", "SERVERPART_NAME" })
                        .Select("", "SERVERPART_INDEX,SERVERPART_ID"))
                    {
                        // The node takes the current rootindex even though it may later be dropped
                        // for having no children.
                        NestingModel<ProjectSplitSummaryModel> serverpart = new NestingModel<ProjectSplitSummaryModel>()
                        {
                            node = new ProjectSplitSummaryModel()
                            {
                                index = rootindex + "",
                                SERVERPART_ID = TypeParseExtenions.TryParseToInt(serverpartDR["SERVERPART_ID"], 0),
                                SERVERPART_NAME = serverpartDR["SERVERPART_NAME"].ToString(),
                                MONTHROYALTY_PRICE = 0,//月租金(万元)
                                ACCOUNT_AMOUNT = 0,
                                ROYALTY_PRICE = 0,
                                SUBROYALTY_PRICE = 0,
                                TICKET_FEE = 0,
                                REVENUE_AMOUNT = 0,
                                CASHPAY_AMOUNT = 0,
                                MOBILEPAY_AMOUNT = 0,
                                OTHERPAY_AMOUNT = 0,
                            },
                            children = new List<NestingModel<ProjectSplitSummaryModel>>(),
                        };

                        // Numbers kept children from 1 within this service area.
                        int indexCount = 1;
                        // Select on the table ignores the view filter. The ID is quoted because
                        // SERVERPART_ID is text after TO_CHAR, and "is not null" keeps out the
                        // grouped multi-area rows. Rows come in BUSINESSPROJECT_ID order.
                        foreach (DataRow projectDR in projectSplitDT.Select($"SPREGIONTYPE_ID is not null and SERVERPART_ID = '{serverpartDR["SERVERPART_ID"]}'", "BUSINESSPROJECT_ID"))
                        {
                            //有关闭日期的剔除
                            if (projectDR["CLOSED_DATE"].ToString() != "" &&
                                Convert.ToInt32(projectDR["CLOSED_DATE"]) <= int.Parse(DateTime.Parse(StartDate).ToString("yyyyMMdd")))
                                continue;

                            // Projects whose CLOSED_DATE, read as a yyyyMMdd integer, is on or
                            // before the start day have already been skipped. For example,
                            // 20230601 <= 20230601 skips a project closed on a start date of
                            // 2023-06-01. Only the first name in a comma list is kept.
                            NestingModel<ProjectSplitSummaryModel> projectTemp = new NestingModel<ProjectSplitSummaryModel>()
                            {
                                node = new ProjectSplitSummaryModel()
                                {
                                    index = rootindex + "." + indexCount,
                                    MERCHANTS_ID = TypeParseExtenions.TryParseToInt(projectDR["MERCHANTS_ID"], 0),
                                    MERCHANTS_NAME = projectDR["MERCHANTS_NAME"].ToString(),
                                    REGISTERCOMPACT_ID = TypeParseExtenions.TryParseToInt(projectDR["REGISTERCOMPACT_ID"], 0),
                                    BUSINESSPROJECT_ID = TypeParseExtenions.TryParseToInt(projectDR["BUSINESSPROJECT_ID"], 0),
                                    SERVERPARTSHOP_ID = projectDR["SERVERPARTSHOP_ID"].ToString(),
                                    SERVERPARTSHOP_NAME = projectDR["SERVERPARTSHOP_NAME"].ToString().Split(',')[0],
                                    COMPACT_TYPE = TypeParseExtenions.TryParseToInt(projectDR["COMPACT_TYPE"], 0),
                                    BUSINESS_TYPE = TypeParseExtenions.TryParseToInt(projectDR["BUSINESS_TYPE"], 0),
                                    SETTLEMENT_MODES = TypeParseExtenions.TryParseToInt(projectDR["SETTLEMENT_MODES"], 0),
                                }
                            };

                            //推送数据
                            if (projectDR["SERVERPARTSHOP_ID"].ToString() != "")
                            {
                                // pushIdstr is the comma list used in the IN filters below. idlist
                                // stops a revenue row from being added twice when it matches
                                // several of the project's shop IDs.
                                string pushIdstr = "";
                                List<string> idlist = new List<string>();
                                // Example: for project shops "12,15" and a revenue row tagged
                                // ",12,15,", both IDs match the row, but its REVENUEDAILY_ID is
                                // added once.
                                foreach (string pushId in projectDR["SERVERPARTSHOP_ID"].ToString().Split(','))
                                {
                                    // The comma-wrapped pattern matches a whole shop ID inside the
                                    // concatenated SERVERPARTSHOP_ID column.
                                    foreach (DataRow pushdr in pushRevenueDT.Select("SERVERPARTSHOP_ID like '%," + pushId + ",%'"))
                                    {
                                        if (!idlist.Contains(pushdr["REVENUEDAILY_ID"].ToString()))
                                        {
                                            idlist.Add(pushdr["REVENUEDAILY_ID"].ToString());
                                            pushIdstr += (pushIdstr == "" ? "" : ",") + pushdr["REVENUEDAILY_ID"];
                                        }
                                        // Claimed rows are marked so the shop-only listing, which
                                        // filters on PROJECT_STATE = 0, leaves them out. The rows
                                        // stay in the table, so another project that shares a shop
                                        // ID matches them too.
                                        pushdr["PROJECT_STATE"] = 1;
                                    }
                                }
                                // REVENUEDAILY_ID values are numeric, so the IN list needs no
                                // quotes. SHOPTRADE takes the largest trade among the matched
                                // rows.
                                if (idlist.Count > 0)
                                {
                                    projectTemp.node.PUSHREVENUE_AMOUNT = TypeParseExtenions.TryParseToDecimal(pushRevenueDT.Compute("sum(REVENUE_AMOUNT)", $"REVENUEDAILY_ID in ({pushIdstr})"), 0);
                                    projectTemp.node.SHOPTRADE = TypeParseExtenions.TryParseToInt(pushRevenueDT.Compute("max(SHOPTRADE)", $"REVENUEDAILY_ID in ({pushIdstr})"), 0);
                                }
                                else
                                    projectTemp.node.PUSHREVENUE_AMOUNT = 0;
                            }

                            // Keeps the segment after the first '区'. Split returns the piece
                            // between the first and second '区', so "X区Y区Z" yields "Y".
                            if (projectTemp.node.SERVERPARTSHOP_NAME.Contains("区"))
                                projectTemp.node.SERVERPARTSHOP_NAME = projectTemp.node.SERVERPARTSHOP_NAME.Split('区')[1];
                            // An empty BUSINESS_TRADE leaves the property unassigned instead of
                            // parsing to 0.
                            if (projectDR["BUSINESS_TRADE"].ToString() != "")
                                projectTemp.node.BUSINESS_TRADE = TypeParseExtenions.TryParseToInt(projectDR["BUSINESS_TRADE"], 0);

                            //运营结束日期小于统计月第一日且无推送报表则跳过
                            if (Convert.ToDateTime(projectDR["PROJECT_ENDDATE"]) < DateTime.Parse(StartDate).Date &&
                                projectTemp.node.PUSHREVENUE_AMOUNT == 0)
                                continue;

                            // Projects whose end date falls before the start day and that matched
                            // no pushed revenue have been skipped, so ended projects with pushed
                            // revenue still appear. This filter selects the project's split
                            // records.
                            string businessProjectstr = $"BUSINESSPROJECT_ID = {projectDR["BUSINESSPROJECT_ID"]}";
                            // Without split records, the project keeps only its contract fields
                            // and pushed amount, except for the conversion in the else branch.
                            if (basedataDT.Select(businessProjectstr).Length > 0)
                            {
                                //有基础数据才能判断哪天切换的
                                if (projectDR["SWITCH_DATE"].ToString() != "")
                                {
                                    // The date text passes through TranslateDateTime before it is
                                    // parsed.
                                    DateTime switchDate = DateTime.Parse(HZQR.Common.Common.Common.TranslateDateTime(projectDR["SWITCH_DATE"].ToString()));
                                    // The switch applies when the switch date is on or before
                                    // either bound, so any switch up to EndDate replaces
                                    // SETTLEMENT_MODES with SWITCH_MODES.
                                    if (switchDate <= DateTime.Parse(StartDate) || switchDate <= DateTime.Parse(EndDate))
                                        projectTemp.node.SETTLEMENT_MODES = TypeParseExtenions.TryParseToInt(projectDR["SWITCH_MODES"], 0);
                                }

                                //改结算方式的,获取统计日期最近的那行(目前该月份只改一次)
                                DataRow drTemp = basedataDT.Select(businessProjectstr, "STATISTICS_DATE desc")[0];
                                // drTemp is the latest-dated split row. Single-value fields are
                                // read from it, while amounts are summed over all rows. A project
                                // starting after EndDate takes its BUSINESS_TYPE from that split
                                // row.
                                if (Convert.ToDateTime(projectDR["PROJECT_STARTDATE"]) > DateTime.Parse(EndDate).Date)
                                    projectTemp.node.BUSINESS_TYPE = TypeParseExtenions.TryParseToInt(drTemp["BUSINESS_TYPE"], 0);//结算方式改变，租赁场景

                                // The monthly price and both theory values come from the latest
                                // row only, not from a sum.
                                projectTemp.node.MONTHROYALTY_PRICE = TypeParseExtenions.TryParseToDecimal(drTemp["ROYALTY_PRICE"], 0);
                                projectTemp.node.ROYALTY_THEORY = TypeParseExtenions.TryParseToDecimal(drTemp["ROYALTY_THEORY"], 0);
                                projectTemp.node.SUBROYALTY_THEORY = TypeParseExtenions.TryParseToDecimal(drTemp["SUBROYALTY_THEORY"], 0);
                                // Period totals: each Compute sums every split row of this
                                // project, e.g. 30 daily rows for a month.
                                projectTemp.node.REVENUE_AMOUNT = TypeParseExtenions.TryParseToDecimal(basedataDT.Compute("sum(REVENUEDAILY_AMOUNT)", businessProjectstr), 0);
                                projectTemp.node.ROYALTY_PRICE = TypeParseExtenions.TryParseToDecimal(basedataDT.Compute("sum(ROYALTYDAILY_PRICE)", businessProjectstr), 0);
                                projectTemp.node.SUBROYALTY_PRICE = TypeParseExtenions.TryParseToDecimal(basedataDT.Compute("sum(SUBROYALTYDAILY_PRICE)", businessProjectstr), 0);
                                projectTemp.node.TICKET_FEE = TypeParseExtenions.TryParseToDecimal(basedataDT.Compute("sum(TICKETDAILY_FEE)", businessProjectstr), 0);
                                projectTemp.node.ROYALTYDAILY_THEORY = TypeParseExtenions.TryParseToDecimal(basedataDT.Compute("sum(ROYALTYDAILY_THEORY)", businessProjectstr), 0);
                                projectTemp.node.SUBROYALTYDAILY_THEORY = TypeParseExtenions.TryParseToDecimal(basedataDT.Compute("sum(SUBROYALTYDAILY_THEORY)", businessProjectstr), 0);
                                projectTemp.node.DIFDAILY_REVENUE = TypeParseExtenions.TryParseToDecimal(basedataDT.Compute("sum(DIFDAILY_REVENUE)", businessProjectstr), 0);//差异综合
                                // Only type 1000 gets COMPLETE_STATE. It is true when MINTURNOVER
                                // <= REVENUE_AMOUNT × GUARANTEERATIO / 100 on the latest row. For
                                // example, revenue 200000 at ratio 10 gives 20000, so a
                                // MINTURNOVER of 15000 is true and 25000 is false.
                                if (projectTemp.node.BUSINESS_TYPE == 1000)
                                {
                                    if (TypeParseExtenions.TryParseToDecimal(drTemp["MINTURNOVER"], 0) <= TypeParseExtenions.TryParseToDecimal(drTemp["REVENUE_AMOUNT"], 0) * TypeParseExtenions.TryParseToDecimal(drTemp["GUARANTEERATIO"], 0) / 100)
                                        projectTemp.node.COMPLETE_STATE = true;
                                    else
                                        projectTemp.node.COMPLETE_STATE = false;
                                }
                            }
                            else
                            {
                                // A project of type 3000 that has no split records and starts
                                // after EndDate is turned into type 4000. Its pushed revenue is
                                // copied into the revenue, royalty and royalty-theory fields, the
                                // sub-royalty amounts become 0, and SETTLEMENT_MODES is cleared.
                                if (projectTemp.node.BUSINESS_TYPE == 3000 &&
                                    Convert.ToDateTime(projectDR["PROJECT_STARTDATE"]) > DateTime.Parse(EndDate).Date)//海东运营与小岭新建(没有基础数据的)
                                {
                                    projectTemp.node.BUSINESS_TYPE = 4000;
                                    projectTemp.node.SETTLEMENT_MODES = null;
                                    projectTemp.node.MONTHROYALTY_PRICE = projectTemp.node.PUSHREVENUE_AMOUNT;
                                    projectTemp.node.ROYALTY_THEORY = projectTemp.node.PUSHREVENUE_AMOUNT;
                                    projectTemp.node.SUBROYALTY_THEORY = 0;
                                    projectTemp.node.REVENUE_AMOUNT = projectTemp.node.PUSHREVENUE_AMOUNT;
                                    projectTemp.node.ROYALTY_PRICE = projectTemp.node.PUSHREVENUE_AMOUNT;
                                    projectTemp.node.SUBROYALTY_PRICE = 0;
                                    projectTemp.node.TICKET_FEE = 0;
                                    projectTemp.node.ROYALTYDAILY_THEORY = projectTemp.node.PUSHREVENUE_AMOUNT;
                                    projectTemp.node.SUBROYALTYDAILY_THEORY = 0;
                                    projectTemp.node.DIFDAILY_REVENUE = 0;
                                }
                            }
                            #region 合同项目为统计月有推送而且填报的推送与租金不对账
                            // With a flag set, only mismatches survive. Each flag drops projects
                            // whose reported amount equals the daily theory sum, so with both
                            // flags a row must differ on both the owner and sub sides.
                            if (ShowOwnerDif && projectTemp.node.ROYALTY_PRICE == projectTemp.node.ROYALTYDAILY_THEORY)
                                continue;
                            if (ShowSubDif && projectTemp.node.SUBROYALTY_PRICE == projectTemp.node.SUBROYALTYDAILY_THEORY)
                                continue;
                            #endregion

                            // A kept project is added, advances the child number and counts toward
                            // ProjectCount.
                            serverpart.children.Add(projectTemp);
                            indexCount++;
                            revenueCompareModel.ProjectCount++;
                            // The project revenue is added to the total for its final type. Codes
                            // outside the four cases are counted in ProjectCount but add no
                            // revenue.
                            switch (projectTemp.node.BUSINESS_TYPE)
                            {
                                case 1000:
                                    revenueCompareModel.ProjectCoopRevenue += TypeParseExtenions.TryParseToDecimal(projectTemp.node.REVENUE_AMOUNT, 0);
                                    break;
                                case 2000:
                                    revenueCompareModel.ProjectRentRevenue += TypeParseExtenions.TryParseToDecimal(projectTemp.node.REVENUE_AMOUNT, 0);
                                    break;
                                case 3000:
                                    revenueCompareModel.ProjectSelfCoopRevenue += TypeParseExtenions.TryParseToDecimal(projectTemp.node.REVENUE_AMOUNT, 0);
                                    break;
                                case 4000:
                                    revenueCompareModel.ProjectSelfRevenue += TypeParseExtenions.TryParseToDecimal(projectTemp.node.REVENUE_AMOUNT, 0);
                                    break;
                            }
                        }
                        // Lists pushed revenue that no project in this service area claimed. This
                        // runs only when both flags are off, which is also the only case where the
                        // revenue table has rows.
                        if (!ShowOwnerDif && !ShowSubDif)
                        {
                            // The filter is rebuilt per service area. The ID is quoted because the
                            // column is compared as text here.
                            serverpartSql = $"PROJECT_STATE = 0 and SERVERPART_ID = '{serverpartDR["SERVERPART_ID"]}'";
                            pushRevenueDT.DefaultView.RowFilter = serverpartSql;
                            // One shop row is built per distinct trade, short name and remapped
                            // type among the unclaimed rows.
                            DataTable spDT = pushRevenueDT.DefaultView.ToTable(true, new string[] { "SHOPTRADE", "SHOPSHORTNAME", "BUSINESS_TYPE" });
                            foreach (DataRow shopDR in spDT.Select("", "SHOPSHORTNAME,SHOPTRADE"))
                            {
                                // Narrows the unclaimed rows to this shop combination. Text
                                // columns are quoted and BUSINESS_TYPE is compared as a number.
                                string wherestr = serverpartSql +
                                    $" and SHOPSHORTNAME = '{shopDR["SHOPSHORTNAME"]}' and BUSINESS_TYPE = {shopDR["BUSINESS_TYPE"]}" +
                                    $" and SHOPTRADE = '{shopDR["SHOPTRADE"]}'";
                                // Revenue and pushed revenue are the same sum. SERVERPARTSHOP_ID
                                // takes the largest concatenated list and trims the outer commas,
                                // e.g. ",12,15," → "12,15". BUSINESSPROJECT_ID is left unassigned,
                                // which is the field the service-area ProjectCount tests.
                                NestingModel<ProjectSplitSummaryModel> shoptemp = new NestingModel<ProjectSplitSummaryModel>()
                                {
                                    node = new ProjectSplitSummaryModel()
                                    {
                                        index = rootindex + "." + indexCount,
                                        MERCHANTS_NAME = pushRevenueDT.Compute("max(SELLER_NAME)", wherestr).ToString(),
                                        SERVERPARTSHOP_ID = pushRevenueDT.Compute("max(SERVERPARTSHOP_ID)", wherestr).ToString().Trim(','),
                                        SERVERPARTSHOP_NAME = shopDR["SHOPSHORTNAME"].ToString(),
                                        BUSINESS_TYPE = TypeParseExtenions.TryParseToInt(shopDR["BUSINESS_TYPE"], 0),
                                        REVENUE_AMOUNT = TypeParseExtenions.TryParseToDecimal(pushRevenueDT.Compute("sum(REVENUE_AMOUNT)", wherestr), 0),
                                        PUSHREVENUE_AMOUNT = TypeParseExtenions.TryParseToDecimal(pushRevenueDT.Compute("sum(REVENUE_AMOUNT)", wherestr), 0),
                                        SHOPTRADE = TypeParseExtenions.TryParseToInt(shopDR["SHOPTRADE"], 0),
                                    },
                                };

                                // Types 1000 and 2000 put all revenue into SUBROYALTY_PRICE. Type
                                // 4000 puts it into ROYALTY_PRICE under a fixed operator name. A
                                // 3000 row gets neither royalty field set and adds to no project
                                // total.
                                switch (shoptemp.node.BUSINESS_TYPE)
                                {
                                    case 1000:
                                        shoptemp.node.ROYALTY_PRICE = 0;
                                        shoptemp.node.SUBROYALTY_PRICE = shoptemp.node.REVENUE_AMOUNT;
                                        revenueCompareModel.ProjectCoopRevenue += TypeParseExtenions.TryParseToDecimal(shoptemp.node.REVENUE_AMOUNT, 0);
                                        break;
                                    case 2000:
                                        shoptemp.node.ROYALTY_PRICE = 0;
                                        shoptemp.node.SUBROYALTY_PRICE = shoptemp.node.REVENUE_AMOUNT;
                                        revenueCompareModel.ProjectRentRevenue += TypeParseExtenions.TryParseToDecimal(shoptemp.node.REVENUE_AMOUNT, 0);
                                        break;
                                    case 4000:
                                        shoptemp.node.MERCHANTS_NAME = "样例运营集团";
                                        shoptemp.node.ROYALTY_PRICE = shoptemp.node.REVENUE_AMOUNT;
                                        shoptemp.node.SUBROYALTY_PRICE = 0;
                                        revenueCompareModel.ProjectSelfRevenue += TypeParseExtenions.TryParseToDecimal(shoptemp.node.REVENUE_AMOUNT, 0);
                                        break;
                                }
                                // Theory fields mirror the prices, so reported and theoretical
                                // amounts always agree on shop-only rows.
                                shoptemp.node.ROYALTY_THEORY = shoptemp.node.ROYALTY_PRICE;
                                shoptemp.node.SUBROYALTY_THEORY = shoptemp.node.SUBROYALTY_PRICE;
                                shoptemp.node.ROYALTYDAILY_THEORY = shoptemp.node.ROYALTY_PRICE;
                                shoptemp.node.SUBROYALTYDAILY_THEORY = shoptemp.node.SUBROYALTY_PRICE;
                                // Shop rows share the child numbering with the project rows above
                                // them, continuing after the last project.
                                serverpart.children.Add(shoptemp);
                                indexCount++;
                            }
                        }

                        // Only service areas with at least one child are kept. Their amounts are
                        // the sums of their children, and their ID is recorded so the leftover
                        // pass skips them.
                        if (serverpart.children.Count > 0)
                        {
                            serverpart.node.MONTHROYALTY_PRICE = serverpart.children.Sum(o => o.node.MONTHROYALTY_PRICE);
                            serverpart.node.ACCOUNT_AMOUNT = serverpart.children.Sum(o => o.node.ACCOUNT_AMOUNT);
                            serverpart.node.ROYALTY_PRICE = serverpart.children.Sum(o => o.node.ROYALTY_PRICE);
                            serverpart.node.SUBROYALTY_PRICE = serverpart.children.Sum(o => o.node.SUBROYALTY_PRICE);
                            serverpart.node.TICKET_FEE = serverpart.children.Sum(o => o.node.TICKET_FEE);
                            serverpart.node.CASHPAY_AMOUNT = serverpart.children.Sum(o => o.node.CASHPAY_AMOUNT);
                            serverpart.node.MOBILEPAY_AMOUNT = serverpart.children.Sum(o => o.node.MOBILEPAY_AMOUNT);
                            serverpart.node.OTHERPAY_AMOUNT = serverpart.children.Sum(o => o.node.OTHERPAY_AMOUNT);
                            serverpart.node.REVENUE_AMOUNT = serverpart.children.Sum(o => o.node.REVENUE_AMOUNT);
                            serverpart.node.PUSHREVENUE_AMOUNT = serverpart.children.Sum(o => o.node.PUSHREVENUE_AMOUNT);
                            serverpart.node.ROYALTY_THEORY = serverpart.children.Sum(o => o.node.ROYALTY_THEORY);
                            serverpart.node.SUBROYALTY_THEORY = serverpart.children.Sum(o => o.node.SUBROYALTY_THEORY);
                            serverpart.node.ROYALTYDAILY_THEORY = serverpart.children.Sum(o => o.node.ROYALTYDAILY_THEORY);
                            serverpart.node.SUBROYALTYDAILY_THEORY = serverpart.children.Sum(o => o.node.SUBROYALTYDAILY_THEORY);
                            serverpart.node.DIFDAILY_REVENUE = serverpart.children.Sum(o => o.node.DIFDAILY_REVENUE);
                            // Counts children that carry a BUSINESSPROJECT_ID, meaning contract
                            // projects and not shop-only rows.
                            serverpart.node.ProjectCount = serverpart.children.Count(o => o.node.BUSINESSPROJECT_ID != null);
                            spregion.children.Add(serverpart);
                            rootindex++;
                            // Collects kept service-area IDs as an unquoted numeric list for the
                            // NOT IN filter.
                            serverpartIdStr += (serverpartIdStr == "" ? "" : ",") + serverpartDR["SERVERPART_ID"];
                        }
                    }
                    // Second pass over this region: service areas that have pushed revenue but
                    // gained no kept node from contract rows. It needs the difference flags off,
                    // because only then does the revenue table hold data.
                    if (!ShowOwnerDif && !ShowSubDif)
                    {
                        // Selects the region's revenue rows, minus kept service areas. No
                        // PROJECT_STATE condition is applied here.
                        serverpartSql = $"SPREGIONTYPE_ID = {dr["SPREGIONTYPE_ID"]}";
                        if (serverpartIdStr != "")
                            serverpartSql += " and SERVERPART_ID not in (" + serverpartIdStr + ")";
                        pushRevenueDT.DefaultView.RowFilter = serverpartSql;
                        // Distinct leftover service areas, in the same index-then-ID order as the
                        // contract pass.
                        foreach (DataRow serverpartDR in pushRevenueDT.DefaultView.ToTable(true, new string[] { "SERVERPART_ID", "SERVERPART_INDEX", "SERVERPART_NAME" })
                            .Select("", "SERVERPART_INDEX,SERVERPART_ID"))
                        {
                            // Numbered in sequence after the contract-based service areas of the
                            // same region.
                            NestingModel<ProjectSplitSummaryModel> serverpart = new NestingModel<ProjectSplitSummaryModel>()
                            {
                                node = new ProjectSplitSummaryModel()
                                {
                                    index = rootindex + "",
                                    SERVERPART_ID = TypeParseExtenions.TryParseToInt(serverpartDR["SERVERPART_ID"], 0),
                                    SERVERPART_NAME = serverpartDR["SERVERPART_NAME"].ToString(),
                                    MONTHROYALTY_PRICE = 0,//月租金(万元)
                                    ACCOUNT_AMOUNT = 0,
                                    ROYALTY_PRICE = 0,
                                    SUBROYALTY_PRICE = 0,
                                    TICKET_FEE = 0,
                                    REVENUE_AMOUNT = 0,
                                    CASHPAY_AMOUNT = 0,
                                    MOBILEPAY_AMOUNT = 0,
                                    OTHERPAY_AMOUNT = 0,
                                },
                                children = new List<NestingModel<ProjectSplitSummaryModel>>(),
                            };

                            int indexCount = 1;
                            // Every revenue row of this service area is listed, whether it was
                            // claimed or not.
                            serverpartSql = $"SERVERPART_ID = '{serverpartDR["SERVERPART_ID"]}'";
                            pushRevenueDT.DefaultView.RowFilter = serverpartSql;
                            // One row is built per distinct trade, short name and type.
                            DataTable spDT = pushRevenueDT.DefaultView.ToTable(true, new string[] { "SHOPTRADE", "SHOPSHORTNAME", "BUSINESS_TYPE" });
                            foreach (DataRow shopDR in spDT.Select("", "SHOPSHORTNAME,SHOPTRADE"))
                            {
                                // Same shop filter as in the contract pass, without the
                                // PROJECT_STATE term.
                                string wherestr = serverpartSql +
                                    $" and SHOPSHORTNAME = '{shopDR["SHOPSHORTNAME"]}' and BUSINESS_TYPE = {shopDR["BUSINESS_TYPE"]}" +
                                    $" and SHOPTRADE = '{shopDR["SHOPTRADE"]}'";
                                // Built exactly like the shop rows in the contract pass, so a
                                // change to either must be repeated in the other.
                                NestingModel<ProjectSplitSummaryModel> shoptemp = new NestingModel<ProjectSplitSummaryModel>()
                                {
                                    node = new ProjectSplitSummaryModel()
                                    {
                                        index = rootindex + "." + indexCount,
                                        MERCHANTS_NAME = pushRevenueDT.Compute("max(SELLER_NAME)", wherestr).ToString(),
                                        SERVERPARTSHOP_ID = pushRevenueDT.Compute("max(SERVERPARTSHOP_ID)", wherestr).ToString().Trim(','),
                                        SERVERPARTSHOP_NAME = shopDR["SHOPSHORTNAME"].ToString(),
                                        BUSINESS_TYPE = TypeParseExtenions.TryParseToInt(shopDR["BUSINESS_TYPE"], 0),
                                        REVENUE_AMOUNT = TypeParseExtenions.TryParseToDecimal(pushRevenueDT.Compute("sum(REVENUE_AMOUNT)", wherestr), 0),
                                        PUSHREVENUE_AMOUNT = TypeParseExtenions.TryParseToDecimal(pushRevenueDT.Compute("sum(REVENUE_AMOUNT)", wherestr), 0),
                                        SHOPTRADE = TypeParseExtenions.TryParseToInt(shopDR["SHOPTRADE"], 0),
                                    },
                                };

                                // Same type-based split of revenue into royalty or sub-royalty as
                                // above.
                                switch (shoptemp.node.BUSINESS_TYPE)
                                {
                                    case 1000:
                                        shoptemp.node.ROYALTY_PRICE = 0;
                                        shoptemp.node.SUBROYALTY_PRICE = shoptemp.node.REVENUE_AMOUNT;
                                        revenueCompareModel.ProjectCoopRevenue += TypeParseExtenions.TryParseToDecimal(shoptemp.node.REVENUE_AMOUNT, 0);
                                        break;
                                    case 2000:
                                        shoptemp.node.ROYALTY_PRICE = 0;
                                        shoptemp.node.SUBROYALTY_PRICE = shoptemp.node.REVENUE_AMOUNT;
                                        revenueCompareModel.ProjectRentRevenue += TypeParseExtenions.TryParseToDecimal(shoptemp.node.REVENUE_AMOUNT, 0);
                                        break;
                                    case 4000:
                                        shoptemp.node.MERCHANTS_NAME = "样例运营集团";
                                        shoptemp.node.ROYALTY_PRICE = shoptemp.node.REVENUE_AMOUNT;
                                        shoptemp.node.SUBROYALTY_PRICE = 0;
                                        revenueCompareModel.ProjectSelfRevenue += TypeParseExtenions.TryParseToDecimal(shoptemp.node.REVENUE_AMOUNT, 0);
                                        break;
                                }
                                // Theory fields copy the prices.
                                shoptemp.node.ROYALTY_THEORY = shoptemp.node.ROYALTY_PRICE;
                                shoptemp.node.SUBROYALTY_THEORY = shoptemp.node.SUBROYALTY_PRICE;
                                shoptemp.node.ROYALTYDAILY_THEORY = shoptemp.node.ROYALTY_PRICE;
                                shoptemp.node.SUBROYALTYDAILY_THEORY = shoptemp.node.SUBROYALTY_PRICE;
                                serverpart.children.Add(shoptemp);
                                indexCount++;
                            }

                            // These amounts are summed without a children check, because a listed
                            // service area always has at least one revenue row. ProjectCount is
                            // not set here.
                            serverpart.node.MONTHROYALTY_PRICE = serverpart.children.Sum(o => o.node.MONTHROYALTY_PRICE);
                            serverpart.node.ACCOUNT_AMOUNT = serverpart.children.Sum(o => o.node.ACCOUNT_AMOUNT);
                            serverpart.node.ROYALTY_PRICE = serverpart.children.Sum(o => o.node.ROYALTY_PRICE);
                            serverpart.node.SUBROYALTY_PRICE = serverpart.children.Sum(o => o.node.SUBROYALTY_PRICE);
                            serverpart.node.TICKET_FEE = serverpart.children.Sum(o => o.node.TICKET_FEE);
                            serverpart.node.CASHPAY_AMOUNT = serverpart.children.Sum(o => o.node.CASHPAY_AMOUNT);
                            serverpart.node.MOBILEPAY_AMOUNT = serverpart.children.Sum(o => o.node.MOBILEPAY_AMOUNT);
                            serverpart.node.OTHERPAY_AMOUNT = serverpart.children.Sum(o => o.node.OTHERPAY_AMOUNT);
                            serverpart.node.REVENUE_AMOUNT = serverpart.children.Sum(o => o.node.REVENUE_AMOUNT);
                            serverpart.node.PUSHREVENUE_AMOUNT = serverpart.children.Sum(o => o.node.PUSHREVENUE_AMOUNT);
                            serverpart.node.ROYALTY_THEORY = serverpart.children.Sum(o => o.node.ROYALTY_THEORY);
                            serverpart.node.SUBROYALTY_THEORY = serverpart.children.Sum(o => o.node.SUBROYALTY_THEORY);
                            serverpart.node.ROYALTYDAILY_THEORY = serverpart.children.Sum(o => o.node.ROYALTYDAILY_THEORY);
                            serverpart.node.SUBROYALTYDAILY_THEORY = serverpart.children.Sum(o => o.node.SUBROYALTYDAILY_THEORY);
                            serverpart.node.DIFDAILY_REVENUE = serverpart.children.Sum(o => o.node.DIFDAILY_REVENUE);
                            // The service area is kept and the top-level counter advances.
                            spregion.children.Add(serverpart);
                            rootindex++;
                        }
                    }

                    // A region is kept only if it gained service areas. Its ID is then recorded so
                    // the push-only pass below does not repeat it.
                    if (spregion.children.Count > 0)
                    {
                        spregion.node.MONTHROYALTY_PRICE = spregion.children.Sum(o => o.node.MONTHROYALTY_PRICE);
                        spregion.node.ACCOUNT_AMOUNT = spregion.children.Sum(o => o.node.ACCOUNT_AMOUNT);
                        spregion.node.ROYALTY_PRICE = spregion.children.Sum(o => o.node.ROYALTY_PRICE);
                        spregion.node.SUBROYALTY_PRICE = spregion.children.Sum(o => o.node.SUBROYALTY_PRICE);
                        spregion.node.TICKET_FEE = spregion.children.Sum(o => o.node.TICKET_FEE);
                        spregion.node.CASHPAY_AMOUNT = spregion.children.Sum(o => o.node.CASHPAY_AMOUNT);
                        spregion.node.MOBILEPAY_AMOUNT = spregion.children.Sum(o => o.node.MOBILEPAY_AMOUNT);
                        spregion.node.OTHERPAY_AMOUNT = spregion.children.Sum(o => o.node.OTHERPAY_AMOUNT);
                        spregion.node.REVENUE_AMOUNT = spregion.children.Sum(o => o.node.REVENUE_AMOUNT);
                        spregion.node.PUSHREVENUE_AMOUNT = spregion.children.Sum(o => o.node.PUSHREVENUE_AMOUNT);
                        spregion.node.ROYALTY_THEORY = spregion.children.Sum(o => o.node.ROYALTY_THEORY);
                        spregion.node.SUBROYALTY_THEORY = spregion.children.Sum(o => o.node.SUBROYALTY_THEORY);
                        spregion.node.ROYALTYDAILY_THEORY = spregion.children.Sum(o => o.node.ROYALTYDAILY_THEORY);
                        spregion.node.SUBROYALTYDAILY_THEORY = spregion.children.Sum(o => o.node.SUBROYALTYDAILY_THEORY);
                        spregion.node.DIFDAILY_REVENUE = spregion.children.Sum(o => o.node.DIFDAILY_REVENUE);
                        // Region ProjectCount is the sum of its service areas' counts.
                        spregion.node.ProjectCount = spregion.children.Sum(o => o.node.ProjectCount);
                        projectSplitList.Add(spregion);
                        spregionSqlStr += (spregionSqlStr == "" ? "" : ",") + dr["SPREGIONTYPE_ID"];
                    }
                }
                // Keeps only the regions not emitted above. With no regions emitted, the filter is
                // empty and the view keeps every row.
                serverpartSql = "";
                if (spregionSqlStr != "")
                    serverpartSql = "SPREGIONTYPE_ID not in (" + spregionSqlStr + ")";
                pushRevenueDT.DefaultView.RowFilter = serverpartSql;
                #region 无合同无服务区
                // Regions that appear only in pushed revenue. This needs the outer condition,
                // which is met when the revenue table alone has region rows.
                if (!ShowOwnerDif && !ShowSubDif)
                {
                    // The distinct region list is materialised before the loop, so reassigning
                    // RowFilter inside it has no effect on the list.
                    DataRow[] spregionDT1 = pushRevenueDT.DefaultView.ToTable(true, new string[] { "SPREGIONTYPE_ID", "SPREGIONTYPE_INDEX", "SPREGIONTYPE_NAME" })
                        .Select($"SPREGIONTYPE_ID is not null", "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID");
                    foreach (DataRow dr in spregionDT1)
                    {
                        // Region node for revenue that no contract region covered.
                        NestingModel<ProjectSplitSummaryModel> spregion = new NestingModel<ProjectSplitSummaryModel>()
                        {
                            node = new ProjectSplitSummaryModel()
                            {
                                SPREGIONTYPE_ID = TypeParseExtenions.TryParseToInt(dr["SPREGIONTYPE_ID"], 0),
                                SPREGIONTYPE_NAME = dr["SPREGIONTYPE_NAME"].ToString(),
                                MONTHROYALTY_PRICE = 0,//月租金(万元)
                                ACCOUNT_AMOUNT = 0,
                                ROYALTY_PRICE = 0,
                                SUBROYALTY_PRICE = 0,
                                TICKET_FEE = 0,
                                REVENUE_AMOUNT = 0,
                                CASHPAY_AMOUNT = 0,
                                MOBILEPAY_AMOUNT = 0,
                                OTHERPAY_AMOUNT = 0,
                            },
                            children = new List<NestingModel<ProjectSplitSummaryModel>>(),
                        };

                        // Replaces the NOT IN filter with this region only.
                        pushRevenueDT.DefaultView.RowFilter = $"SPREGIONTYPE_ID = {dr["SPREGIONTYPE_ID"]}";
                        // Distinct service areas of this region, in index-then-ID order.
                        foreach (DataRow serverpartDR in pushRevenueDT.DefaultView.ToTable(true, new string[] { "SERVERPART_ID", "SERVERPART_INDEX", "SERVERPART_NAME" })
                            .Select("", "SERVERPART_INDEX,SERVERPART_ID"))
                        {
                            // Built like the leftover service-area nodes, taking the next
                            // top-level number.
                            NestingModel<ProjectSplitSummaryModel> serverpart = new NestingModel<ProjectSplitSummaryModel>()
                            {
                                node = new ProjectSplitSummaryModel()
                                {
                                    index = rootindex + "",
                                    SERVERPART_ID = TypeParseExtenions.TryParseToInt(serverpartDR["SERVERPART_ID"], 0),
                                    SERVERPART_NAME = serverpartDR["SERVERPART_NAME"].ToString(),
                                    MONTHROYALTY_PRICE = 0,//月租金(万元)
                                    ACCOUNT_AMOUNT = 0,
                                    ROYALTY_PRICE = 0,
                                    SUBROYALTY_PRICE = 0,
                                    TICKET_FEE = 0,
                                    REVENUE_AMOUNT = 0,
                                    CASHPAY_AMOUNT = 0,
                                    MOBILEPAY_AMOUNT = 0,
                                    OTHERPAY_AMOUNT = 0,
                                },
                                children = new List<NestingModel<ProjectSplitSummaryModel>>(),
                            };

                            int indexCount = 1;
                            // The shop list uses every row of the service area, with no
                            // PROJECT_STATE condition.
                            serverpartSql = $"SERVERPART_ID = '{serverpartDR["SERVERPART_ID"]}'";
                            pushRevenueDT.DefaultView.RowFilter = serverpartSql;
                            DataTable spDT = pushRevenueDT.DefaultView.ToTable(true, new string[] { "SHOPTRADE", "SHOPSHORTNAME", "BUSINESS_TYPE" });
                            foreach (DataRow shopDR in spDT.Select("", "SHOPSHORTNAME,SHOPTRADE"))
                            {
                                // Per-shop filter combining service area, short name, type and
                                // trade.
                                string wherestr = serverpartSql +
                                    $" and SHOPSHORTNAME = '{shopDR["SHOPSHORTNAME"]}' and BUSINESS_TYPE = {shopDR["BUSINESS_TYPE"]}" +
                                    $" and SHOPTRADE = '{shopDR["SHOPTRADE"]}'";
                                // Same shop construction as the two passes above, where
                                // MERCHANTS_NAME comes from the largest SELLER_NAME.
                                NestingModel<ProjectSplitSummaryModel> shoptemp = new NestingModel<ProjectSplitSummaryModel>()
                                {
                                    node = new ProjectSplitSummaryModel()
                                    {
                                        index = rootindex + "." + indexCount,
                                        MERCHANTS_NAME = pushRevenueDT.Compute("max(SELLER_NAME)", wherestr).ToString(),
                                        SERVERPARTSHOP_ID = pushRevenueDT.Compute("max(SERVERPARTSHOP_ID)", wherestr).ToString().Trim(','),
                                        SERVERPARTSHOP_NAME = shopDR["SHOPSHORTNAME"].ToString(),
                                        BUSINESS_TYPE = TypeParseExtenions.TryParseToInt(shopDR["BUSINESS_TYPE"], 0),
                                        REVENUE_AMOUNT = TypeParseExtenions.TryParseToDecimal(pushRevenueDT.Compute("sum(REVENUE_AMOUNT)", wherestr), 0),
                                        PUSHREVENUE_AMOUNT = TypeParseExtenions.TryParseToDecimal(pushRevenueDT.Compute("sum(REVENUE_AMOUNT)", wherestr), 0),
                                        SHOPTRADE = TypeParseExtenions.TryParseToInt(shopDR["SHOPTRADE"], 0),
                                    },
                                };

                                // Same revenue split by type, added to the project-side totals.
                                switch (shoptemp.node.BUSINESS_TYPE)
                                {
                                    case 1000:
                                        shoptemp.node.ROYALTY_PRICE = 0;
                                        shoptemp.node.SUBROYALTY_PRICE = shoptemp.node.REVENUE_AMOUNT;
                                        revenueCompareModel.ProjectCoopRevenue += TypeParseExtenions.TryParseToDecimal(shoptemp.node.REVENUE_AMOUNT, 0);
                                        break;
                                    case 2000:
                                        shoptemp.node.ROYALTY_PRICE = 0;
                                        shoptemp.node.SUBROYALTY_PRICE = shoptemp.node.REVENUE_AMOUNT;
                                        revenueCompareModel.ProjectRentRevenue += TypeParseExtenions.TryParseToDecimal(shoptemp.node.REVENUE_AMOUNT, 0);
                                        break;
                                    case 4000:
                                        shoptemp.node.MERCHANTS_NAME = "样例运营集团";
                                        shoptemp.node.ROYALTY_PRICE = shoptemp.node.REVENUE_AMOUNT;
                                        shoptemp.node.SUBROYALTY_PRICE = 0;
                                        revenueCompareModel.ProjectSelfRevenue += TypeParseExtenions.TryParseToDecimal(shoptemp.node.REVENUE_AMOUNT, 0);
                                        break;
                                }
                                // Theory fields copy the prices.
                                shoptemp.node.ROYALTY_THEORY = shoptemp.node.ROYALTY_PRICE;
                                shoptemp.node.SUBROYALTY_THEORY = shoptemp.node.SUBROYALTY_PRICE;
                                shoptemp.node.ROYALTYDAILY_THEORY = shoptemp.node.ROYALTY_PRICE;
                                shoptemp.node.SUBROYALTYDAILY_THEORY = shoptemp.node.SUBROYALTY_PRICE;
                                serverpart.children.Add(shoptemp);
                                indexCount++;
                            }

                            // The service area always has revenue rows, so its totals are summed
                            // without a guard.
                            serverpart.node.MONTHROYALTY_PRICE = serverpart.children.Sum(o => o.node.MONTHROYALTY_PRICE);
                            serverpart.node.ACCOUNT_AMOUNT = serverpart.children.Sum(o => o.node.ACCOUNT_AMOUNT);
                            serverpart.node.ROYALTY_PRICE = serverpart.children.Sum(o => o.node.ROYALTY_PRICE);
                            serverpart.node.SUBROYALTY_PRICE = serverpart.children.Sum(o => o.node.SUBROYALTY_PRICE);
                            serverpart.node.TICKET_FEE = serverpart.children.Sum(o => o.node.TICKET_FEE);
                            serverpart.node.CASHPAY_AMOUNT = serverpart.children.Sum(o => o.node.CASHPAY_AMOUNT);
                            serverpart.node.MOBILEPAY_AMOUNT = serverpart.children.Sum(o => o.node.MOBILEPAY_AMOUNT);
                            serverpart.node.OTHERPAY_AMOUNT = serverpart.children.Sum(o => o.node.OTHERPAY_AMOUNT);
                            serverpart.node.REVENUE_AMOUNT = serverpart.children.Sum(o => o.node.REVENUE_AMOUNT);
                            serverpart.node.PUSHREVENUE_AMOUNT = serverpart.children.Sum(o => o.node.PUSHREVENUE_AMOUNT);
                            serverpart.node.ROYALTY_THEORY = serverpart.children.Sum(o => o.node.ROYALTY_THEORY);
                            serverpart.node.SUBROYALTY_THEORY = serverpart.children.Sum(o => o.node.SUBROYALTY_THEORY);
                            serverpart.node.ROYALTYDAILY_THEORY = serverpart.children.Sum(o => o.node.ROYALTYDAILY_THEORY);
                            serverpart.node.SUBROYALTYDAILY_THEORY = serverpart.children.Sum(o => o.node.SUBROYALTYDAILY_THEORY);
                            serverpart.node.DIFDAILY_REVENUE = serverpart.children.Sum(o => o.node.DIFDAILY_REVENUE);
                            spregion.children.Add(serverpart);
                            rootindex++;
                        }

                        // No children check is needed, since a region reached here always has at
                        // least one service area. ProjectCount sums service-area counts that this
                        // pass never sets.
                        spregion.node.MONTHROYALTY_PRICE = spregion.children.Sum(o => o.node.MONTHROYALTY_PRICE);
                        spregion.node.ACCOUNT_AMOUNT = spregion.children.Sum(o => o.node.ACCOUNT_AMOUNT);
                        spregion.node.ROYALTY_PRICE = spregion.children.Sum(o => o.node.ROYALTY_PRICE);
                        spregion.node.SUBROYALTY_PRICE = spregion.children.Sum(o => o.node.SUBROYALTY_PRICE);
                        spregion.node.TICKET_FEE = spregion.children.Sum(o => o.node.TICKET_FEE);
                        spregion.node.CASHPAY_AMOUNT = spregion.children.Sum(o => o.node.CASHPAY_AMOUNT);
                        spregion.node.MOBILEPAY_AMOUNT = spregion.children.Sum(o => o.node.MOBILEPAY_AMOUNT);
                        spregion.node.OTHERPAY_AMOUNT = spregion.children.Sum(o => o.node.OTHERPAY_AMOUNT);
                        spregion.node.REVENUE_AMOUNT = spregion.children.Sum(o => o.node.REVENUE_AMOUNT);
                        spregion.node.PUSHREVENUE_AMOUNT = spregion.children.Sum(o => o.node.PUSHREVENUE_AMOUNT);
                        spregion.node.ROYALTY_THEORY = spregion.children.Sum(o => o.node.ROYALTY_THEORY);
                        spregion.node.SUBROYALTY_THEORY = spregion.children.Sum(o => o.node.SUBROYALTY_THEORY);
                        spregion.node.ROYALTYDAILY_THEORY = spregion.children.Sum(o => o.node.ROYALTYDAILY_THEORY);
                        spregion.node.SUBROYALTYDAILY_THEORY = spregion.children.Sum(o => o.node.SUBROYALTYDAILY_THEORY);
                        spregion.node.DIFDAILY_REVENUE = spregion.children.Sum(o => o.node.DIFDAILY_REVENUE);
                        spregion.node.ProjectCount = spregion.children.Sum(o => o.node.ProjectCount);
                        // Push-only regions are added after all contract-based regions.
                        projectSplitList.Add(spregion);
                    }
                }
                #endregion
            }
            #endregion
            #region 无服务区有合同
            // Multi-area contracts from the second UNION half, whose region is NULL, are grouped
            // under one node. This section runs whether or not the region section ran.
            if (projectSplitDT.Select("SPREGIONTYPE_ID is null").Length > 0)
            {
                // Region ID 0 and a fixed label mark the node that gathers contracts spanning
                // several service areas.
                NestingModel<ProjectSplitSummaryModel> noRegionModel = new NestingModel<ProjectSplitSummaryModel>()
                {
                    node = new ProjectSplitSummaryModel()
                    {
                        SPREGIONTYPE_ID = 0,
                        SPREGIONTYPE_NAME = "多服务区经营合同",
                        MONTHROYALTY_PRICE = 0,//月租金(万元)
                        ACCOUNT_AMOUNT = 0,
                        ROYALTY_PRICE = 0,
                        SUBROYALTY_PRICE = 0,
                        TICKET_FEE = 0,
                        REVENUE_AMOUNT = 0,
                        CASHPAY_AMOUNT = 0,
                        MOBILEPAY_AMOUNT = 0,
                        OTHERPAY_AMOUNT = 0,
                    },
                    children = new List<NestingModel<ProjectSplitSummaryModel>>(),
                };

                // Distinct merchants among the NULL-region rows, ordered by name.
                projectSplitDT.DefaultView.RowFilter = $"SPREGIONTYPE_ID is null";
                foreach (DataRow merchantDR in projectSplitDT.DefaultView.ToTable(true, new string[] { "MERCHANTS_ID", "MERCHANTS_NAME" })
                    .Select("", "MERCHANTS_NAME"))
                {
                    // Merchant nodes take top-level numbers in the same sequence as the service
                    // areas.
                    NestingModel<ProjectSplitSummaryModel> merchantTemp = new NestingModel<ProjectSplitSummaryModel>()
                    {
                        node = new ProjectSplitSummaryModel()
                        {
                            index = rootindex + "",
                            MERCHANTS_ID = TypeParseExtenions.TryParseToInt(merchantDR["MERCHANTS_ID"], 0),
                            MERCHANTS_NAME = merchantDR["MERCHANTS_NAME"].ToString(),
                            MONTHROYALTY_PRICE = 0,//月租金(万元)
                            ACCOUNT_AMOUNT = 0,
                            ROYALTY_PRICE = 0,
                            SUBROYALTY_PRICE = 0,
                            TICKET_FEE = 0,
                            REVENUE_AMOUNT = 0,
                            CASHPAY_AMOUNT = 0,
                            MOBILEPAY_AMOUNT = 0,
                            OTHERPAY_AMOUNT = 0,
                        },
                        children = new List<NestingModel<ProjectSplitSummaryModel>>(),
                    };

                    // Numbers this merchant's projects from 1.
                    int indexCount = 1;
                    // MERCHANTS_ID is compared as a number and the rows come in BUSINESSPROJECT_ID
                    // order. No closed-date, end-date or pushed-revenue checks are made in this
                    // section.
                    foreach (DataRow noRegionDR in projectSplitDT.Select($"MERCHANTS_ID = {merchantDR["MERCHANTS_ID"]} and SPREGIONTYPE_ID is null", "BUSINESSPROJECT_ID"))
                    {
                        // SERVERPART_NAME holds the concatenated names of every service area on
                        // the contract, and SERVERPART_ID is set to 0.
                        NestingModel<ProjectSplitSummaryModel> noRegion = new NestingModel<ProjectSplitSummaryModel>()
                        {
                            node = new ProjectSplitSummaryModel()
                            {
                                index = rootindex + "." + indexCount,
                                SERVERPART_ID = 0,
                                SERVERPART_NAME = noRegionDR["SERVERPART_NAME"].ToString(),
                                REGISTERCOMPACT_ID = TypeParseExtenions.TryParseToInt(noRegionDR["REGISTERCOMPACT_ID"], 0),
                                BUSINESSPROJECT_ID = TypeParseExtenions.TryParseToInt(noRegionDR["BUSINESSPROJECT_ID"], 0),
                                SERVERPARTSHOP_ID = noRegionDR["SERVERPARTSHOP_ID"].ToString(),
                                SERVERPARTSHOP_NAME = noRegionDR["SERVERPARTSHOP_NAME"].ToString().Split(',')[0],
                                COMPACT_TYPE = TypeParseExtenions.TryParseToInt(noRegionDR["COMPACT_TYPE"], 0),
                                BUSINESS_TYPE = TypeParseExtenions.TryParseToInt(noRegionDR["BUSINESS_TYPE"], 0),
                                SETTLEMENT_MODES = TypeParseExtenions.TryParseToInt(noRegionDR["SETTLEMENT_MODES"], 0),
                            },
                        };
                        // Same '区' trimming as for single-area projects.
                        if (noRegion.node.SERVERPARTSHOP_NAME.Contains("区"))
                            noRegion.node.SERVERPARTSHOP_NAME = noRegion.node.SERVERPARTSHOP_NAME.Split('区')[1];
                        if (noRegionDR["BUSINESS_TRADE"].ToString() != "")
                            noRegion.node.BUSINESS_TRADE = TypeParseExtenions.TryParseToInt(noRegionDR["BUSINESS_TRADE"], 0);

                        // With split records, the same monthly price, theory and period sums are
                        // taken. There is no switch-date handling, type override or COMPLETE_STATE
                        // here.
                        string businessProjectstr = $"BUSINESSPROJECT_ID = {noRegionDR["BUSINESSPROJECT_ID"]}";
                        if (basedataDT.Select(businessProjectstr).Length > 0)
                        {
                            // Latest-dated split row of this project.
                            DataRow drTemp = basedataDT.Select(businessProjectstr, "STATISTICS_DATE desc")[0];
                            noRegion.node.MONTHROYALTY_PRICE = TypeParseExtenions.TryParseToDecimal(drTemp["ROYALTY_PRICE"], 0);
                            noRegion.node.ROYALTY_THEORY = TypeParseExtenions.TryParseToDecimal(drTemp["ROYALTY_THEORY"], 0);
                            noRegion.node.SUBROYALTY_THEORY = TypeParseExtenions.TryParseToDecimal(drTemp["SUBROYALTY_THEORY"], 0);
                            noRegion.node.REVENUE_AMOUNT = TypeParseExtenions.TryParseToDecimal(basedataDT.Compute("sum(REVENUEDAILY_AMOUNT)", businessProjectstr), 0);
                            noRegion.node.ROYALTY_PRICE = TypeParseExtenions.TryParseToDecimal(basedataDT.Compute("sum(ROYALTYDAILY_PRICE)", businessProjectstr), 0);
                            noRegion.node.SUBROYALTY_PRICE = TypeParseExtenions.TryParseToDecimal(basedataDT.Compute("sum(SUBROYALTYDAILY_PRICE)", businessProjectstr), 0);
                            noRegion.node.TICKET_FEE = TypeParseExtenions.TryParseToDecimal(basedataDT.Compute("sum(TICKETDAILY_FEE)", businessProjectstr), 0);
                            noRegion.node.ROYALTYDAILY_THEORY = TypeParseExtenions.TryParseToDecimal(basedataDT.Compute("sum(ROYALTYDAILY_THEORY)", businessProjectstr), 0);
                            noRegion.node.SUBROYALTYDAILY_THEORY = TypeParseExtenions.TryParseToDecimal(basedataDT.Compute("sum(SUBROYALTYDAILY_THEORY)", businessProjectstr), 0);
                            noRegion.node.DIFDAILY_REVENUE = TypeParseExtenions.TryParseToDecimal(basedataDT.Compute("sum(DIFDAILY_REVENUE)", businessProjectstr), 0);//差异综合
                        }
                        #region 合同项目为统计月有推送而且填报的推送与租金不对账
                        // Same mismatch filters as for single-area projects.
                        if (ShowOwnerDif && noRegion.node.ROYALTY_PRICE == noRegion.node.ROYALTYDAILY_THEORY)
                            continue;
                        if (ShowSubDif && noRegion.node.SUBROYALTY_PRICE == noRegion.node.SUBROYALTYDAILY_THEORY)
                            continue;
                        #endregion
                        // The project is counted in ProjectCount, but its revenue is added to none
                        // of the per-type project totals.
                        merchantTemp.children.Add(noRegion);
                        indexCount++;
                        revenueCompareModel.ProjectCount++;
                    }
                    // Merchants with no surviving projects are dropped without using up a number.
                    if (merchantTemp.children.Count > 0)
                    {
                        merchantTemp.node.MONTHROYALTY_PRICE = merchantTemp.children.Sum(o => o.node.MONTHROYALTY_PRICE);
                        merchantTemp.node.ACCOUNT_AMOUNT = merchantTemp.children.Sum(o => o.node.ACCOUNT_AMOUNT);
                        merchantTemp.node.ROYALTY_PRICE = merchantTemp.children.Sum(o => o.node.ROYALTY_PRICE);
                        merchantTemp.node.SUBROYALTY_PRICE = merchantTemp.children.Sum(o => o.node.SUBROYALTY_PRICE);
                        merchantTemp.node.TICKET_FEE = merchantTemp.children.Sum(o => o.node.TICKET_FEE);
                        merchantTemp.node.CASHPAY_AMOUNT = merchantTemp.children.Sum(o => o.node.CASHPAY_AMOUNT);
                        merchantTemp.node.MOBILEPAY_AMOUNT = merchantTemp.children.Sum(o => o.node.MOBILEPAY_AMOUNT);
                        merchantTemp.node.OTHERPAY_AMOUNT = merchantTemp.children.Sum(o => o.node.OTHERPAY_AMOUNT);
                        merchantTemp.node.REVENUE_AMOUNT = merchantTemp.children.Sum(o => o.node.REVENUE_AMOUNT);
                        merchantTemp.node.PUSHREVENUE_AMOUNT = merchantTemp.children.Sum(o => o.node.PUSHREVENUE_AMOUNT);
                        merchantTemp.node.ROYALTY_THEORY = merchantTemp.children.Sum(o => o.node.ROYALTY_THEORY);
                        merchantTemp.node.SUBROYALTY_THEORY = merchantTemp.children.Sum(o => o.node.SUBROYALTY_THEORY);
                        merchantTemp.node.ROYALTYDAILY_THEORY = merchantTemp.children.Sum(o => o.node.ROYALTYDAILY_THEORY);
                        merchantTemp.node.SUBROYALTYDAILY_THEORY = merchantTemp.children.Sum(o => o.node.SUBROYALTYDAILY_THEORY);
                        merchantTemp.node.DIFDAILY_REVENUE = merchantTemp.children.Sum(o => o.node.DIFDAILY_REVENUE);
                        // Counts children carrying a BUSINESSPROJECT_ID.
                        merchantTemp.node.ProjectCount = merchantTemp.children.Count(o => o.node.BUSINESSPROJECT_ID != null);
                        noRegionModel.children.Add(merchantTemp);
                        rootindex++;
                    }
                }
                // The multi-area node is emitted only if some merchant survived, and it always
                // comes last.
                if (noRegionModel.children.Count > 0)
                {
                    noRegionModel.node.MONTHROYALTY_PRICE = noRegionModel.children.Sum(o => o.node.MONTHROYALTY_PRICE);
                    noRegionModel.node.ACCOUNT_AMOUNT = noRegionModel.children.Sum(o => o.node.ACCOUNT_AMOUNT);
                    noRegionModel.node.ROYALTY_PRICE = noRegionModel.children.Sum(o => o.node.ROYALTY_PRICE);
                    noRegionModel.node.SUBROYALTY_PRICE = noRegionModel.children.Sum(o => o.node.SUBROYALTY_PRICE);
                    noRegionModel.node.TICKET_FEE = noRegionModel.children.Sum(o => o.node.TICKET_FEE);
                    noRegionModel.node.CASHPAY_AMOUNT = noRegionModel.children.Sum(o => o.node.CASHPAY_AMOUNT);
                    noRegionModel.node.MOBILEPAY_AMOUNT = noRegionModel.children.Sum(o => o.node.MOBILEPAY_AMOUNT);
                    noRegionModel.node.OTHERPAY_AMOUNT = noRegionModel.children.Sum(o => o.node.OTHERPAY_AMOUNT);
                    noRegionModel.node.REVENUE_AMOUNT = noRegionModel.children.Sum(o => o.node.REVENUE_AMOUNT);
                    noRegionModel.node.PUSHREVENUE_AMOUNT = noRegionModel.children.Sum(o => o.node.PUSHREVENUE_AMOUNT);
                    noRegionModel.node.ROYALTY_THEORY = noRegionModel.children.Sum(o => o.node.ROYALTY_THEORY);
                    noRegionModel.node.SUBROYALTY_THEORY = noRegionModel.children.Sum(o => o.node.SUBROYALTY_THEORY);
                    noRegionModel.node.ROYALTYDAILY_THEORY = noRegionModel.children.Sum(o => o.node.ROYALTYDAILY_THEORY);
                    noRegionModel.node.SUBROYALTYDAILY_THEORY = noRegionModel.children.Sum(o => o.node.SUBROYALTYDAILY_THEORY);
                    noRegionModel.node.DIFDAILY_REVENUE = noRegionModel.children.Sum(o => o.node.DIFDAILY_REVENUE);
                    noRegionModel.node.ProjectCount = noRegionModel.children.Sum(o => o.node.ProjectCount);
                    projectSplitList.Add(noRegionModel);
                }
            }
            #endregion
            // If neither section found data, the list is empty.
            return projectSplitList;
        }

        /// <summary>
        /// 过滤逗号分隔的编码列表，只保留数字项
        /// </summary>
        private static string ToSafeIdList(string idList)
        {
            // Splits on commas, trims each item and keeps those parsed by decimal.TryParse with
            // the invariant culture. For example, " 12, a ,3.5" becomes "12,3.5". If no item
            // parses, the result is an empty string.
            return string.Join(",", idList.Split(',').Select(o => o.Trim())
                .Where(o => decimal.TryParse(o, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value)));
        }
    }
}
