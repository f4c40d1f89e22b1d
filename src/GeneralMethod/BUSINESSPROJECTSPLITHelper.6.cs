/*
 * Builds a three-level revenue and royalty summary tree for a date range: merchant, then service
 * area, then project or shop. It combines contract projects, daily pushed revenue and stored daily
 * split records. The three result sets are each loaded once into a DataTable and then filtered in
 * memory. The order of the passes matters because of one piece of shared state: each revenue row's
 * PROJECT_STATE is set to 1 when a leaf claims it, and later passes only pick up rows still at 0.
 * The passes run in order: merchants found among projects, then merchants that got no node from
 * revenue left unclaimed, then unclaimed revenue rows with no merchant. Totals for the comparison
 * model are written through the ref argument as the tree grows, and FilterIdList reduces each
 * comma-separated id argument to integers before it is spliced into SQL.
 */
using AlsaRen.Common.Config;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class BUSINESSPROJECTSPLITHelper
    {
        #region 公司==>项目

        /// <summary>
        /// Returns one node per merchant, each holding service-area nodes whose children are leaves
        /// for contract projects or for revenue shops no project covers, and every parent carries
        /// the sums of its children. SPRegionTypeId through CompactType are comma-separated id
        /// lists; an empty one adds no condition. StartDate and EndDate must parse as dates or
        /// DateTime.Parse throws. When ShowOwnerDif or ShowSubDif is true, the revenue table comes
        /// back empty, no shop-only leaves are built, and project leaves whose actual royalty
        /// equals its daily theory value are dropped.
        /// </summary>
        public static List<NestingModel<ProjectSplitSummaryModel>> GetProjectMerchantSummary(Transaction transaction, string SPRegionTypeId, string ServerpartId, string MerchantId, string BusinessType, string SettlementModes, string CompactType, string StartDate, string EndDate, bool ShowOwnerDif, bool ShowSubDif, ref RevenueCompareModel revenueCompareModel)
        {
            // Merchant nodes are appended in the order the passes produce them, so the node for
            // rows without a merchant, when built, comes last.
            var res = new List<NestingModel<ProjectSplitSummaryModel>>();
            // Conditions for the revenue query. It receives the region and service-area filters
            // and a settlement filter on the shop alias C; merchant, business type and compact
            // type are not added here.
            string serverpartwhere = "";

            string sDate, eDate, swhere, sql;

            // Three in-memory tables: project rows, pushed revenue rows and split rows, all read
            // again and again by the passes below.
            DataTable dtproject;
            DataTable dtshop;
            DataTable dtsplit;
            // Running service-area counter shared by every pass. It labels each area node and,
            // together with a per-area leaf counter, each leaf, so leaves read 3.1, 3.2 under area
            // 3. It advances each time an area node is added to the tree.
            int index;

            // bizD2 is also the cut-off used later to decide whether a project starts after the
            // requested period.
            var bizD1 = DateTime.Parse(StartDate);
            var bizD2 = DateTime.Parse(EndDate);
            // Both dates become eight-digit yyyyMMdd text and are spliced unquoted into BETWEEN
            // clauses, so STATISTICS_DATE is compared as a number and the range includes both
            // ends.
            sDate = bizD1.ToString("yyyyMMdd");
            eDate = bizD2.ToString("yyyyMMdd");

            // Each list is reduced to integer ids. A null or blank list stays blank and adds no
            // condition, while a list with no valid id becomes NULL, so its IN clause selects
            // nothing.
            SPRegionTypeId = FilterIdList(SPRegionTypeId);
            ServerpartId = FilterIdList(ServerpartId);
            MerchantId = FilterIdList(MerchantId);
            BusinessType = FilterIdList(BusinessType);
            SettlementModes = FilterIdList(SettlementModes);
            CompactType = FilterIdList(CompactType);

            // swhere first collects the project-query conditions; later the same variable is
            // reused to hold DataTable filter expressions for dtshop.
            swhere = "";
            if (!string.IsNullOrWhiteSpace(SPRegionTypeId))
            {
                swhere += " AND B.SPREGIONTYPE_ID IN (" + SPRegionTypeId + ")";
                // Alias B is the service-area table in both queries, so the region and area
                // conditions can go into both clauses unchanged.
                serverpartwhere += " AND B.SPREGIONTYPE_ID IN (" + SPRegionTypeId + ")";


            }
            if (!string.IsNullOrWhiteSpace(ServerpartId))
            {
                swhere += " AND B.SERVERPART_ID IN (" + ServerpartId + ")";
                serverpartwhere += " AND B.SERVERPART_ID IN (" + ServerpartId + ")";


            }
            if (!string.IsNullOrWhiteSpace(MerchantId))
            {
                // Merchant, business type and compact type filter only the project query; business
                // type is applied to the revenue rows separately, in memory, after they are
                // loaded.
                swhere += " AND C.MERCHANTS_ID IN (" + MerchantId + ")";
            }
            if (!string.IsNullOrWhiteSpace(BusinessType))
            {
                swhere += " AND C.BUSINESS_TYPE IN (" + BusinessType + ")";
            }
            if (!string.IsNullOrWhiteSpace(SettlementModes))
            {
                swhere += " AND C.SETTLEMENT_MODES IN (" + SettlementModes + ")";
                // The same id list filters the project table on SETTLEMENT_MODES and the revenue
                // query on the shop column ROYALTYRATE.
                serverpartwhere += " AND C.ROYALTYRATE IN (" + SettlementModes + ")";

            }
            if (!string.IsNullOrWhiteSpace(CompactType))
            {
                swhere += " AND A.COMPACT_TYPE IN (" + CompactType + ")";
            }




            // For compact types other than 340002 and 340003, the first half of the union returns
            // one row per project and linked service area. The second half returns one row per
            // project for those two types, with every linked area id and name joined by WM_CONCAT
            // and the region columns null. SERVERPART_ID is converted to text in the first half so
            // both halves share a column type, which is why later filters quote it. RELATE_SHOP
            // wraps the shop id in commas so a LIKE '%,id,%' test matches whole ids only.
            sql = string.Format(@"SELECT 
                    B.SPREGIONTYPE_ID,B.SPREGIONTYPE_NAME,B.SPREGIONTYPE_INDEX,
                    TO_CHAR(B.SERVERPART_ID) AS SERVERPART_ID,B.SERVERPART_NAME,B.SERVERPART_INDEX,
                    A.REGISTERCOMPACT_ID,A.COMPACT_NAME,A.COMPACT_TYPE,
                    C.BUSINESSPROJECT_ID,C.SERVERPARTSHOP_ID,C.SERVERPARTSHOP_NAME,
                    C.MERCHANTS_ID,C.MERCHANTS_NAME,C.PROJECT_STARTDATE,C.PROJECT_ENDDATE,
                    C.SETTLEMENT_MODES,C.BUSINESS_TYPE,D.BUSINESS_TRADE,
                    ',' || C.SERVERPARTSHOP_ID || ',' AS RELATE_SHOP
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
                    A.COMPACT_STATE = 1000 AND C.PROJECT_VALID = 1{0} 
                UNION ALL 
                SELECT 
                    NULL,NULL,NULL,
                    WM_CONCAT(B.SERVERPART_ID),WM_CONCAT(B.SERVERPART_NAME),NULL,
                    A.REGISTERCOMPACT_ID,A.COMPACT_NAME,A.COMPACT_TYPE,
                    C.BUSINESSPROJECT_ID,C.SERVERPARTSHOP_ID,C.SERVERPARTSHOP_NAME,
                    C.MERCHANTS_ID,C.MERCHANTS_NAME,C.PROJECT_STARTDATE,C.PROJECT_ENDDATE,
                    C.SETTLEMENT_MODES,C.BUSINESS_TYPE,D.BUSINESS_TRADE,
                    ',' || C.SERVERPARTSHOP_ID || ',' AS RELATE_SHOP 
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
                    A.COMPACT_STATE = 1000 AND C.PROJECT_VALID = 1{0} 
                GROUP BY 
                    A.REGISTERCOMPACT_ID,A.COMPACT_NAME,A.COMPACT_TYPE,
                    C.BUSINESSPROJECT_ID,C.SERVERPARTSHOP_ID,C.SERVERPARTSHOP_NAME,
                    C.MERCHANTS_ID,C.MERCHANTS_NAME,C.PROJECT_STARTDATE,C.PROJECT_ENDDATE,
                    C.SETTLEMENT_MODES,C.BUSINESS_TYPE,D.BUSINESS_TRADE", swhere);

            // The project rows stay in memory for the whole method; dtproject.Select is later used
            // to ask whether any project covers a given shop.
            dtproject = new SERVERPART(transaction).ExecuteDataTable(sql);




            // In difference mode the revenue query carries the condition 1 = 2, so it returns an
            // empty table with the same columns, and every later Compute, Select and RowFilter
            // call on it still runs.
            if (ShowOwnerDif || ShowSubDif)
            {
                sql = string.Format(@"SELECT 
                        NULL AS BUSINESS_TYPE,
                        B.SPREGIONTYPE_ID,B.SPREGIONTYPE_INDEX,B.SPREGIONTYPE_NAME,B.SERVERPART_ID,
                        B.SERVERPART_INDEX,B.SERVERPART_NAME,A.REVENUE_AMOUNT,A.REVENUEDAILY_ID,
                        0 AS PROJECT_STATE,NULL AS SERVERPARTSHOP_ID,NULL AS MERCHANTS_ID,
                        NULL AS MERCHANTS_NAME,NULL AS SHOPSHORTNAME 
                    FROM 
                        PLATFORM_DASHBOARD.T_REVENUEDAILY A,
                        HIGHWAY_STORAGE.T_SERVERPART B 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID AND 1 = 2");
            }
            else
            {
                // Pushed daily revenue is grouped per revenue row and service area, with the ids
                // of the matching shops joined and wrapped in commas, e.g. ',12,34,'.
                // BUSINESS_TYPE is remapped: source 2000 becomes 1000; source 1000 becomes 3000
                // when the commission type (the row's value, else the shop's) is 1000 and 4000
                // otherwise; any other source becomes 2000. A source-1000 row with no commission
                // type of its own but 1000 on the shop therefore reports 3000. PROJECT_STATE
                // starts at 0 on every row.
                sql = string.Format(@"SELECT 
                        CASE A.BUSINESS_TYPE WHEN 1000 THEN CASE NVL(A.COMMISSION_TYPE,C.COMMISSION_TYPE) 
                            WHEN 1000 THEN 3000 ELSE 4000 END WHEN 2000 THEN 1000 ELSE 2000 END AS BUSINESS_TYPE,
                        B.SPREGIONTYPE_ID,B.SPREGIONTYPE_INDEX,B.SPREGIONTYPE_NAME,B.SERVERPART_ID,
                        B.SERVERPART_INDEX,B.SERVERPART_NAME,A.REVENUE_AMOUNT,A.REVENUEDAILY_ID,0 AS PROJECT_STATE,
                        ',' || WM_CONCAT(C.SERVERPARTSHOP_ID) || ',' AS SERVERPARTSHOP_ID,
                        MAX(SELLER_ID) AS MERCHANTS_ID,MAX(SELLER_NAME) AS MERCHANTS_NAME,
                        WM_CONCAT(DISTINCT SHOPSHORTNAME) AS SHOPSHORTNAME 
                    FROM 
                        PLATFORM_DASHBOARD.T_REVENUEDAILY A,
                        HIGHWAY_STORAGE.T_SERVERPART B,
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP C 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID AND B.PROVINCE_CODE = 3544 AND 
                        A.SERVERPART_ID = C.SERVERPART_ID AND A.SHOPTRADE = C.SHOPTRADE AND 
                        B.STATISTIC_TYPE = 1000 AND B.STATISTICS_TYPE = 1000 AND 
                        C.ISVALID = 1 AND B.SERVERPART_CODE NOT IN ({1}){0} AND 
                        A.STATISTICS_DATE BETWEEN {2} AND {3} 
                    GROUP BY 
                        CASE A.BUSINESS_TYPE WHEN 1000 THEN CASE NVL(A.COMMISSION_TYPE,C.COMMISSION_TYPE) 
                            WHEN 1000 THEN 3000 ELSE 4000 END WHEN 2000 THEN 1000 ELSE 2000 END,
                        B.SPREGIONTYPE_ID,B.SPREGIONTYPE_INDEX,B.SPREGIONTYPE_NAME,B.SERVERPART_ID,
                        B.SERVERPART_INDEX,B.SERVERPART_NAME,A.REVENUE_AMOUNT,A.REVENUEDAILY_ID",
                serverpartwhere, AppSettings.TestServerpartCode, sDate, eDate);
            }

            // These revenue rows are shared by all the passes; their PROJECT_STATE values change
            // in memory as leaves claim them.
            dtshop = new SERVERPARTSHOP(transaction).ExecuteDataTable(sql);
            if (!string.IsNullOrWhiteSpace(BusinessType))
            {
                // The filter uses the remapped codes 1000 to 4000. ToTable copies the matching
                // rows into a new table, so later RowFilter settings on dtshop start from this
                // reduced set.
                dtshop.DefaultView.RowFilter = "BUSINESS_TYPE in (" + BusinessType + ")";
                dtshop = dtshop.DefaultView.ToTable();
            }

            // Push totals per remapped type are overwritten on the ref model, while project totals
            // further down are added with +=, so those add onto whatever values the caller passed
            // in. Compute returns DBNull when no row matches, and the stored value then depends on
            // TryParseToDecimal.
            revenueCompareModel.PushCoopRevenue = dtshop.Compute("sum(REVENUE_AMOUNT)", "BUSINESS_TYPE = 1000").TryParseToDecimal();
            revenueCompareModel.PushRentRevenue = dtshop.Compute("sum(REVENUE_AMOUNT)", "BUSINESS_TYPE = 2000").TryParseToDecimal();
            revenueCompareModel.PushSelfCoopRevenue = dtshop.Compute("sum(REVENUE_AMOUNT)", "BUSINESS_TYPE = 3000").TryParseToDecimal();
            revenueCompareModel.PushSelfRevenue = dtshop.Compute("sum(REVENUE_AMOUNT)", "BUSINESS_TYPE = 4000").TryParseToDecimal();
            // An empty filter sums every row, so PushRevenue covers all four types together.
            revenueCompareModel.PushRevenue = dtshop.Compute("sum(REVENUE_AMOUNT)", "").TryParseToDecimal();


            // Split rows for every project in the period are loaded at once, regardless of the
            // input filters; each project leaf later picks its own rows by BUSINESSPROJECT_ID.
            sql = "SELECT * FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT WHERE BUSINESSPROJECTSPLIT_STATE = 1 AND STATISTICS_DATE BETWEEN " + sDate + " AND " + eDate;

            dtsplit = new RAWMATERIALRANK(transaction).ExecuteDataTable(sql);
            // The first area node added in any pass gets label 1.
            index = 1;





            //按公司统计
            if (dtproject.Select("MERCHANTS_ID is not null").Length > 0 || dtshop.Select("MERCHANTS_ID is not null").Length > 0)
            {
                // Comma-joined ids of merchants that got a node in this pass, used afterwards so
                // the pass over leftover revenue skips them. The enclosing block runs when either
                // table has a row with a merchant id.
                var merchantsIds = "";
                // Distinct merchant id and name pairs from the projects, sorted by name then id.
                // The view has no row filter yet, so all project rows are considered, and a
                // merchant listed under two names yields two nodes.
                var dts = dtproject.DefaultView.ToTable(true, new[] { "MERCHANTS_ID" , "MERCHANTS_NAME"}).Select("MERCHANTS_ID is not null", "MERCHANTS_NAME,MERCHANTS_ID");

                foreach (DataRow dr in dts)
                {
                    // Areas added under this merchant, kept so the revenue-only area pass for the
                    // same merchant does not repeat them.
                    var serverpartids = "";

                    // Merchant node starts with zeroed amounts, which are replaced by the sums of
                    // its area nodes only if at least one area is added.
                    var node = new NestingModel<ProjectSplitSummaryModel>
                    {
                        node = new ProjectSplitSummaryModel()
                        {
                            MERCHANTS_ID = dr["MERCHANTS_ID"].TryParseToInt(),
                            MERCHANTS_NAME = dr["MERCHANTS_NAME"].ToString(),
                            MONTHROYALTY_PRICE = 0,
                            ACCOUNT_AMOUNT = 0,
                            ROYALTY_PRICE = 0,
                            SUBROYALTY_PRICE = 0,
                            TICKET_FEE = 0,
                            REVENUE_AMOUNT = 0,
                            CASHPAY_AMOUNT = 0,
                            MOBILEPAY_AMOUNT = 0,
                            OTHERPAY_AMOUNT = 0,
                            ProjectCount = 0,
                        },
                        children = new List<NestingModel<ProjectSplitSummaryModel>>(),
                    };
                    // The view filter limits the distinct area list to this merchant. It does not
                    // affect dtproject.Select, which searches all rows regardless of the view
                    // filter.
                    dtproject.DefaultView.RowFilter = "MERCHANTS_ID = " + dr["MERCHANTS_ID"]?.ToString();
                    // Distinct areas are sorted by region index and id, then by area index and id.
                    // For the grouped compact types SERVERPART_ID is a comma list and the region
                    // columns are null, so those projects form area rows of their own.
                    var serverparts = dtproject.DefaultView.ToTable(true, new string[] { "SPREGIONTYPE_ID", "SPREGIONTYPE_INDEX", "SPREGIONTYPE_NAME", "SERVERPART_ID", "SERVERPART_INDEX", "SERVERPART_NAME" })
                        .Select("", "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID,SERVERPART_INDEX,SERVERPART_ID");
                    
                    foreach (DataRow dr2 in serverparts)
                    {
                        // Area node label is the running counter as text; amounts are filled from
                        // its leaves once they are known.
                        var node2 = new NestingModel<ProjectSplitSummaryModel>
                        {
                            node = new ProjectSplitSummaryModel()
                            {
                                index = index + "",
                                SERVERPART_ID = dr2["SERVERPART_ID"].TryParseToInt(),
                                SERVERPART_NAME = dr2["SERVERPART_NAME"].ToString(),
                                MONTHROYALTY_PRICE = 0,
                                ACCOUNT_AMOUNT = 0,
                                ROYALTY_PRICE = 0,
                                SUBROYALTY_PRICE = 0,
                                TICKET_FEE = 0,
                                REVENUE_AMOUNT = 0,
                                CASHPAY_AMOUNT = 0,
                                MOBILEPAY_AMOUNT = 0,
                                OTHERPAY_AMOUNT = 0,
                                ProjectCount = 0,
                            },
                            children = new List<NestingModel<ProjectSplitSummaryModel>>(),
                        };

                        // Per-area leaf counter. It only advances when a leaf is kept, so labels
                        // stay consecutive after skipped projects.
                        var ychildIndex = 1;
                        // Projects of this merchant in this area, ordered by project id;
                        // SERVERPART_ID is quoted because it is a text column.
                        foreach (DataRow project in dtproject.Select("MERCHANTS_ID = " + dr["MERCHANTS_ID"]?.ToString() + " and SERVERPART_ID = '" + dr2["SERVERPART_ID"]?.ToString() + "'", "BUSINESSPROJECT_ID"))
                        {

                            // Project leaf label is the area number, a dot, then the leaf number,
                            // e.g. 4.2 for the second kept project in area 4.
                            var node3 = new NestingModel<ProjectSplitSummaryModel>
                            {
                                node = new ProjectSplitSummaryModel()
                                {
                                    index = index + "." + ychildIndex,
                                    REGISTERCOMPACT_ID = project["REGISTERCOMPACT_ID"].TryParseToInt(),
                                    BUSINESSPROJECT_ID = project["BUSINESSPROJECT_ID"].TryParseToInt(),
                                    SERVERPARTSHOP_ID = project["SERVERPARTSHOP_ID"].ToString(),
                                    SERVERPARTSHOP_NAME = project["SERVERPARTSHOP_NAME"].ToString().Split(',')[0],
                                    COMPACT_TYPE = project["COMPACT_TYPE"].TryParseToInt(),
                                    BUSINESS_TYPE = project["BUSINESS_TYPE"].TryParseToInt(),
                                    SETTLEMENT_MODES = project["SETTLEMENT_MODES"].TryParseToInt(),
                                },
                            };



                            
                            // A project with no shop id skips push matching and leaves
                            // PUSHREVENUE_AMOUNT at its initial value.
                            if(project["SERVERPARTSHOP_ID"].ToString() != "")
                            {
                                var pushid = "";
                                // Revenue row ids already counted for this project. A single
                                // revenue row can list several of the project's shops and would
                                // otherwise be summed twice.
                                var haspushids = new List<string>();
                                foreach(var shopid in project["SERVERPARTSHOP_ID"].ToString().Split(','))
                                {
                                    // Each revenue row's comma-wrapped shop list is searched for
                                    // the whole id: shop 12 matches ',5,12,' but not ',112,'.
                                    foreach(DataRow shopsplit in dtshop.Select("SERVERPARTSHOP_ID like '%," + shopid + ",%'"))
                                    {
                                        if (!haspushids.Contains(shopsplit["REVENUEDAILY_ID"].ToString()))
                                        {
                                            haspushids.Add(shopsplit["REVENUEDAILY_ID"].ToString());
                                            pushid += (pushid == "" ? "" : ",") + shopsplit["REVENUEDAILY_ID"]?.ToString();
                                        }
                                        // Each matching row is marked as claimed, including
                                        // repeats, so the later passes treat it as covered by a
                                        // project.
                                        shopsplit["PROJECT_STATE"] = 1;
                                    }
                                }
                                if (haspushids.Count > 0)
                                {
                                    // Sums revenue over the collected ids. Rows 7 and 9 give the
                                    // filter REVENUEDAILY_ID in (7,9), and the result is those two
                                    // rows' REVENUE_AMOUNT added together.
                                    node3.node.PUSHREVENUE_AMOUNT = dtshop.Compute("sum(REVENUE_AMOUNT)", "REVENUEDAILY_ID in (" + pushid + ")").TryParseToDecimal();
                                }
                                else
                                {
                                    // A project whose shops match no revenue row reports zero push
                                    // revenue; if it also has no split record, its revenue below
                                    // is zero too.
                                    node3.node.PUSHREVENUE_AMOUNT = 0;
                                }
                            }

                            


                            // Keeps only the text after the first '区' and before any second one:
                            // 'X区Y' gives 'Y', and 'X区Y区Z' also gives 'Y'. A name ending in '区'
                            // becomes empty.
                            if (node3.node.SERVERPARTSHOP_NAME.Contains("区"))
                            {
                                node3.node.SERVERPARTSHOP_NAME = node3.node.SERVERPARTSHOP_NAME.Split('区')[1];
                            }


                            
                            // A missing trade converts to an empty string, so BUSINESS_TRADE is
                            // left unset instead of being parsed.
                            if (project["BUSINESS_TRADE"].ToString() != "")
                            {
                                node3.node.BUSINESS_TRADE = project["BUSINESS_TRADE"].TryParseToInt();
                            }
                            

                            // The project id is spliced unquoted, so it is compared as a number
                            // with the split table's column.
                            var filter = "BUSINESSPROJECT_ID = " + project["BUSINESSPROJECT_ID"]?.ToString();
                            if (dtsplit.Select(filter).Length > 0)
                            {
                                // The newest split row in the period supplies the monthly and
                                // theory values, while the daily fields below are summed over
                                // every matching row. With daily rows of 100, 200 and 300 revenue,
                                // REVENUE_AMOUNT becomes 600, but MONTHROYALTY_PRICE comes from
                                // the latest row alone.
                                var split = dtsplit.Select(filter, "STATISTICS_DATE desc")[0];
                                // A project that starts after the period end takes its business
                                // type from the split record instead of the contract.
                                if (Convert.ToDateTime(project["PROJECT_STARTDATE"]) > bizD2.Date)
                                {
                                    node3.node.BUSINESS_TYPE = split["BUSINESS_TYPE"].TryParseToInt();
                                }
                                node3.node.MONTHROYALTY_PRICE = split["ROYALTY_PRICE"].TryParseToDecimal();
                                node3.node.ROYALTY_THEORY = split["ROYALTY_THEORY"].TryParseToDecimal();
                                node3.node.SUBROYALTY_THEORY = split["SUBROYALTY_THEORY"].TryParseToDecimal();
                                node3.node.REVENUE_AMOUNT = dtsplit.Compute("sum(REVENUEDAILY_AMOUNT)", filter).TryParseToDecimal();
                                node3.node.ROYALTY_PRICE = dtsplit.Compute("sum(ROYALTYDAILY_PRICE)", filter).TryParseToDecimal();
                                node3.node.SUBROYALTY_PRICE = dtsplit.Compute("sum(SUBROYALTYDAILY_PRICE)", filter).TryParseToDecimal();
                                node3.node.TICKET_FEE = dtsplit.Compute("sum(TICKETDAILY_FEE)", filter).TryParseToDecimal();
                                node3.node.ROYALTYDAILY_THEORY = dtsplit.Compute("sum(ROYALTYDAILY_THEORY)", filter).TryParseToDecimal();
                                node3.node.SUBROYALTYDAILY_THEORY = dtsplit.Compute("sum(SUBROYALTYDAILY_THEORY)", filter).TryParseToDecimal();
                                node3.node.DIFDAILY_REVENUE = dtsplit.Compute("sum(DIFDAILY_REVENUE)", filter).TryParseToDecimal();

                            }
                            else//如果无分割记录
                            {
                                // Without split records, pushed revenue stands in for revenue and
                                // goes whole to one side. Types 1000 and 2000 put it all in the
                                // sub-royalty fields, type 3000 puts it in the royalty fields, and
                                // type 4000 or any other value sets neither. For example, 500
                                // pushed under type 2000 gives SUBROYALTY_PRICE 500 and
                                // ROYALTY_PRICE 0.
                                node3.node.REVENUE_AMOUNT = node3.node.PUSHREVENUE_AMOUNT;
                                node3.node.DIFDAILY_REVENUE = 0;
                                switch (node3.node.BUSINESS_TYPE)
                                {
                                    case 1000://合作
                                    case 2000:
                                        node3.node.MONTHROYALTY_PRICE = 0;
                                        node3.node.ROYALTY_PRICE = 0;
                                        node3.node.ROYALTY_THEORY = 0;
                                        node3.node.ROYALTYDAILY_THEORY = 0;


                                        // The pushed revenue fills all three sub-royalty fields
                                        // and the royalty fields stay zero, so actual equals
                                        // theory on both sides and either difference filter drops
                                        // this leaf.
                                        node3.node.SUBROYALTY_PRICE = node3.node.REVENUE_AMOUNT;
                                        node3.node.SUBROYALTY_THEORY = node3.node.REVENUE_AMOUNT;
                                        node3.node.SUBROYALTYDAILY_THEORY = node3.node.REVENUE_AMOUNT;
                                        break;
                                    case 3000://自营合作
                                        // Type 3000 mirrors this, with the royalty fields taking
                                        // the revenue and the sub-royalty fields set to zero.
                                        node3.node.MONTHROYALTY_PRICE = node3.node.REVENUE_AMOUNT;
                                        node3.node.ROYALTY_PRICE = node3.node.REVENUE_AMOUNT;
                                        node3.node.ROYALTY_THEORY = node3.node.REVENUE_AMOUNT;
                                        node3.node.ROYALTYDAILY_THEORY = node3.node.REVENUE_AMOUNT;
                                        node3.node.SUBROYALTY_PRICE = 0;
                                        node3.node.SUBROYALTY_THEORY = 0;
                                        node3.node.SUBROYALTYDAILY_THEORY = 0;

                                        // A type 3000 project starting after the period end is
                                        // reported as 4000 with no settlement mode, and its
                                        // revenue then goes to the 4000 total below.
                                        if (Convert.ToDateTime(project["PROJECT_STARTDATE"]) > bizD2.Date)
                                        {
                                            node3.node.BUSINESS_TYPE = 4000;
                                            node3.node.SETTLEMENT_MODES = null;
                                        }
                                        break;
                                }
                            }
                            // Difference filters drop leaves whose actual value equals the daily
                            // theory value. With ShowOwnerDif, royalty 1200 against theory 1200 is
                            // skipped, while 1200 against 1150 is kept. With both flags set, a
                            // leaf must differ on both sides to stay. A skipped leaf adds nothing
                            // to the counters or totals.
                            if (ShowOwnerDif && node3.node.ROYALTY_PRICE == node3.node.ROYALTYDAILY_THEORY)
                            {
                                continue;
                            }
                            if (ShowSubDif && node3.node.SUBROYALTY_PRICE == node3.node.SUBROYALTYDAILY_THEORY)
                            {
                                continue;
                            }
                            node2.children.Add(node3);
                            ychildIndex++;


                            // Counts project leaves only; the shop-only leaves built later do not
                            // change ProjectCount on the model.
                            revenueCompareModel.ProjectCount++;

                            // Totals follow the leaf's final business type, after any
                            // reclassification above; a value outside the four codes adds to no
                            // total.
                            switch (node3.node.BUSINESS_TYPE)
                            {
                                case 1000://合作
                                    revenueCompareModel.ProjectCoopRevenue += node3.node.REVENUE_AMOUNT.TryParseToDecimal();
                                    break;
                                case 2000:
                                    revenueCompareModel.ProjectRentRevenue += node3.node.REVENUE_AMOUNT.TryParseToDecimal();
                                    break;
                                case 3000://自营合作
                                    revenueCompareModel.ProjectSelfCoopRevenue += node3.node.REVENUE_AMOUNT.TryParseToDecimal();
                                    break;
                                case 4000://自营
                                    revenueCompareModel.ProjectSelfRevenue += node3.node.REVENUE_AMOUNT.TryParseToDecimal();
                                    break;
                            }
                        }
                        // Shop-only leaves: this merchant's revenue rows in this area that no
                        // project claimed become leaves of their own. Merchant and area ids are
                        // compared as quoted text here.
                        if(!ShowOwnerDif && !ShowSubDif)
                        {
                            swhere = "PROJECT_STATE = 0 and MERCHANTS_ID = '" + dr["MERCHANTS_ID"]?.ToString() + "' and SERVERPART_ID = '" + dr2["SERVERPART_ID"]?.ToString() + "'";
                            dtshop.DefaultView.RowFilter = swhere;

                            // Rows are grouped per leaf by the distinct shop list, short name and
                            // type, and the groups are sorted by short name.
                            var shops = dtshop.DefaultView.ToTable(true, new string[] { "SERVERPARTSHOP_ID", "SHOPSHORTNAME" , "BUSINESS_TYPE" })
                        .Select("", "SHOPSHORTNAME");

                            foreach (DataRow drdf in shops)
                            {
                                // A group is skipped if any of its shop ids appears in any
                                // project's RELATE_SHOP, whatever the merchant or area, because
                                // dtproject.Select ignores the view filter. The rows of a skipped
                                // group stay unclaimed.
                                var it = false;
                                foreach (var v in drdf["SERVERPARTSHOP_ID"].ToString().Trim(',').Split(','))
                                {
                                    if (dtproject.Select("RELATE_SHOP like '%," + v + ",%'").Length > 0)
                                    {
                                        it = true;
                                        break;
                                    }
                                }
                                if (!it)
                                {
                                    // Narrows the area filter to this exact shop list, short name
                                    // and type, so the sum and the claim below touch only this
                                    // leaf's rows.
                                    var swhere2 = swhere + " and SERVERPARTSHOP_ID = '" + drdf["SERVERPARTSHOP_ID"]?.ToString() + "' and SHOPSHORTNAME = '" + drdf["SHOPSHORTNAME"]?.ToString() + "' and BUSINESS_TYPE = " + drdf["BUSINESS_TYPE"]?.ToString();
                                    var node3 = new NestingModel<ProjectSplitSummaryModel>
                                    {
                                        node = new ProjectSplitSummaryModel()
                                        {
                                            index = index + "." + ychildIndex,
                                            SERVERPARTSHOP_ID = drdf["SERVERPARTSHOP_ID"].ToString().Trim(','),
                                            SERVERPARTSHOP_NAME = drdf["SHOPSHORTNAME"].ToString(),
                                            BUSINESS_TYPE = drdf["BUSINESS_TYPE"].TryParseToInt(),
                                            REVENUE_AMOUNT = dtshop.Compute("sum(REVENUE_AMOUNT)", swhere2).TryParseToDecimal(),
                                            PUSHREVENUE_AMOUNT = dtshop.Compute("sum(REVENUE_AMOUNT)", swhere2).TryParseToDecimal(),
                                        },
                                    };
                                    // Each shop-only leaf puts its whole revenue on one side by
                                    // type. A type 3000 group has no case here, so its royalty
                                    // fields keep their initial values and it adds to no model
                                    // total.
                                    switch (node3.node.BUSINESS_TYPE)
                                    {
                                        case 1000://合作
                                            node3.node.ROYALTY_PRICE = 0;
                                            node3.node.SUBROYALTY_PRICE = node3.node.REVENUE_AMOUNT;
                                            revenueCompareModel.ProjectCoopRevenue += node3.node.REVENUE_AMOUNT.TryParseToDecimal();
                                            break;
                                        case 2000:
                                            node3.node.ROYALTY_PRICE = 0;
                                            node3.node.SUBROYALTY_PRICE = node3.node.REVENUE_AMOUNT;
                                            revenueCompareModel.ProjectRentRevenue += node3.node.REVENUE_AMOUNT.TryParseToDecimal();
                                            break;
                                        case 4000://自营
                                            // Type 4000 leaves get a fixed merchant name literal.
                                            node3.node.MERCHANTS_NAME = "样例企业";
                                            node3.node.ROYALTY_PRICE = node3.node.REVENUE_AMOUNT;
                                            node3.node.SUBROYALTY_PRICE = 0;
                                            revenueCompareModel.ProjectSelfRevenue += node3.node.REVENUE_AMOUNT.TryParseToDecimal();
                                            break;
                                    }

                                    // Theory fields copy the actual values, so actual and theory
                                    // are equal on these leaves.
                                    node3.node.ROYALTY_THEORY = node3.node.ROYALTY_PRICE;
                                    node3.node.SUBROYALTY_THEORY = node3.node.SUBROYALTY_PRICE;
                                    node3.node.ROYALTYDAILY_THEORY = node3.node.ROYALTY_PRICE;
                                    node3.node.SUBROYALTYDAILY_THEORY = node3.node.SUBROYALTY_PRICE;



                                    node2.children.Add(node3);
                                    // Marks these rows as claimed so the later passes over other
                                    // merchants and over rows without a merchant do not count them
                                    // again.
                                    foreach (var v in dtshop.Select(swhere2))
                                    {
                                        v["PROJECT_STATE"] = 1;
                                    }
                                    ychildIndex++;
                                }
                            }
                        }
                        

                        // An area node enters the tree only with at least one leaf. Its amounts
                        // are the leaf sums, and its ProjectCount is the number of leaves,
                        // shop-only leaves included.
                        if (node2.children.Count > 0)//子节点不为空
                        {
                            node2.node.MONTHROYALTY_PRICE = node2.children.Sum(o => o.node.MONTHROYALTY_PRICE);
                            node2.node.ACCOUNT_AMOUNT = node2.children.Sum(o => o.node.ACCOUNT_AMOUNT);
                            node2.node.ROYALTY_PRICE = node2.children.Sum(o => o.node.ROYALTY_PRICE);
                            node2.node.SUBROYALTY_PRICE = node2.children.Sum(o => o.node.SUBROYALTY_PRICE);
                            node2.node.TICKET_FEE = node2.children.Sum(o => o.node.TICKET_FEE);
                            node2.node.CASHPAY_AMOUNT = node2.children.Sum(o => o.node.CASHPAY_AMOUNT);
                            node2.node.MOBILEPAY_AMOUNT = node2.children.Sum(o => o.node.MOBILEPAY_AMOUNT);
                            node2.node.OTHERPAY_AMOUNT = node2.children.Sum(o => o.node.OTHERPAY_AMOUNT);
                            node2.node.REVENUE_AMOUNT = node2.children.Sum(o => o.node.REVENUE_AMOUNT);
                            node2.node.PUSHREVENUE_AMOUNT = node2.children.Sum(o => o.node.PUSHREVENUE_AMOUNT);
                            node2.node.ROYALTY_THEORY = node2.children.Sum(o => o.node.ROYALTY_THEORY);
                            node2.node.SUBROYALTY_THEORY = node2.children.Sum(o => o.node.SUBROYALTY_THEORY);
                            node2.node.ROYALTYDAILY_THEORY = node2.children.Sum(o => o.node.ROYALTYDAILY_THEORY);
                            node2.node.SUBROYALTYDAILY_THEORY = node2.children.Sum(o => o.node.SUBROYALTYDAILY_THEORY);
                            node2.node.DIFDAILY_REVENUE = node2.children.Sum(o => o.node.DIFDAILY_REVENUE);
                            node2.node.ProjectCount = node2.children.Count;
                            node.children.Add(node2);
                            index += 1;
                            // Remembered so the revenue-only area pass for this merchant leaves
                            // this area out.
                            serverpartids += (serverpartids == "" ? "" : ",") + dr2["SERVERPART_ID"]?.ToString();
                        }
                        
                    }
                    // Areas where this merchant has revenue but got no area node above get nodes
                    // built from revenue rows alone. With areas 3 and 8 already added for merchant
                    // 5, the filter is MERCHANTS_ID = 5 and SERVERPART_ID not in (3,8).
                    if(!ShowOwnerDif && !ShowSubDif)
                    {
                        swhere = "MERCHANTS_ID = " + dr["MERCHANTS_ID"]?.ToString();
                        if (serverpartids != "")
                        {
                            swhere += " and SERVERPART_ID not in (" + serverpartids + ")";
                        }
                        dtshop.DefaultView.RowFilter = swhere;

                        foreach (DataRow dr2 in dtshop.DefaultView.ToTable(true, new string[] { "SPREGIONTYPE_ID", "SPREGIONTYPE_INDEX", "SPREGIONTYPE_NAME", "SERVERPART_ID", "SERVERPART_INDEX", "SERVERPART_NAME" })
                        .Select("", "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID,SERVERPART_INDEX,SERVERPART_ID"))
                        {
                            // Revenue-only area node, labelled with the running counter like the
                            // project areas.
                            var node2 = new NestingModel<ProjectSplitSummaryModel>
                            {
                                node = new ProjectSplitSummaryModel()
                                {
                                    index = index + "",
                                    SERVERPART_ID = dr2["SERVERPART_ID"].TryParseToInt(),
                                    SERVERPART_NAME = dr2["SERVERPART_NAME"].ToString(),
                                    MONTHROYALTY_PRICE = 0,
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

                            // Leaf numbering restarts at 1 for each area.
                            var ychildIndex = 1;

                            // The merchant id is unquoted here and the area id quoted; the
                            // expression is also the base for each leaf's narrower filter.
                            swhere = "MERCHANTS_ID = " + dr["MERCHANTS_ID"]?.ToString() + " and SERVERPART_ID = '" + dr2["SERVERPART_ID"]?.ToString() + "'";
                            dtshop.DefaultView.RowFilter = swhere;

                            var shops = dtshop.DefaultView.ToTable(true, new string[] { "SERVERPARTSHOP_ID", "SHOPSHORTNAME", "BUSINESS_TYPE" })
                        .Select("", "SHOPSHORTNAME");

                            // The same project-coverage test as above decides which shop groups
                            // become leaves.
                            foreach (DataRow drdf in shops)
                            {
                                var it = false;
                                foreach (var v in drdf["SERVERPARTSHOP_ID"].ToString().Trim(',').Split(','))
                                {
                                    if(dtproject.Select("RELATE_SHOP like '%," + v + ",%'").Length > 0)
                                    {
                                        it = true;
                                        break;
                                    }
                                }
                                if (!it)
                                {
                                    var swhere2 = swhere + " and SERVERPARTSHOP_ID = '" + drdf["SERVERPARTSHOP_ID"]?.ToString() + "' and SHOPSHORTNAME = '" + drdf["SHOPSHORTNAME"]?.ToString() + "' and BUSINESS_TYPE = " + drdf["BUSINESS_TYPE"]?.ToString();
                                    var node3 = new NestingModel<ProjectSplitSummaryModel>
                                    {
                                        node = new ProjectSplitSummaryModel()
                                        {
                                            index = index + "." + ychildIndex,
                                            SERVERPARTSHOP_ID = drdf["SERVERPARTSHOP_ID"].ToString(),
                                            SERVERPARTSHOP_NAME = drdf["SHOPSHORTNAME"].ToString(),
                                            BUSINESS_TYPE = drdf["BUSINESS_TYPE"].TryParseToInt(),
                                            REVENUE_AMOUNT = dtshop.Compute("sum(REVENUE_AMOUNT)", swhere2).TryParseToDecimal(),
                                            PUSHREVENUE_AMOUNT = dtshop.Compute("sum(REVENUE_AMOUNT)", swhere2).TryParseToDecimal(),
                                        },
                                    };
                                    // Type handling matches the shop-only leaves above: coop and
                                    // rent revenue goes to the sub-royalty side, type 4000 to the
                                    // royalty side.
                                    switch (node3.node.BUSINESS_TYPE)
                                    {
                                        case 1000://合作
                                            node3.node.ROYALTY_PRICE = 0;
                                            node3.node.SUBROYALTY_PRICE = node3.node.REVENUE_AMOUNT;
                                            revenueCompareModel.ProjectCoopRevenue += node3.node.REVENUE_AMOUNT.TryParseToDecimal();
                                            break;
                                        case 2000:
                                            node3.node.ROYALTY_PRICE = 0;
                                            node3.node.SUBROYALTY_PRICE = node3.node.REVENUE_AMOUNT;
                                            revenueCompareModel.ProjectRentRevenue += node3.node.REVENUE_AMOUNT.TryParseToDecimal();
                                            break;
                                        case 4000://自营
                                            node3.node.MERCHANTS_NAME = "样例企业";
                                            node3.node.ROYALTY_PRICE = node3.node.REVENUE_AMOUNT;
                                            node3.node.SUBROYALTY_PRICE = 0;
                                            revenueCompareModel.ProjectSelfRevenue += node3.node.REVENUE_AMOUNT.TryParseToDecimal();
                                            break;
                                    }

                                    node3.node.ROYALTY_THEORY = node3.node.ROYALTY_PRICE;
                                    node3.node.SUBROYALTY_THEORY = node3.node.SUBROYALTY_PRICE;
                                    node3.node.ROYALTYDAILY_THEORY = node3.node.ROYALTY_PRICE;
                                    node3.node.SUBROYALTYDAILY_THEORY = node3.node.SUBROYALTY_PRICE;

                                    node2.children.Add(node3);
                                    // Marks the rows claimed, so the leftover-merchant and
                                    // no-merchant passes skip them.
                                    foreach (var v in dtshop.Select(swhere2))
                                    {
                                        v["PROJECT_STATE"] = 1;
                                    }
                                    ychildIndex++;
                                }
                            }

                            // In this pass the area node is added, and the counter advanced,
                            // without a check that any leaf was built.
                            node2.node.MONTHROYALTY_PRICE = node2.children.Sum(o => o.node.MONTHROYALTY_PRICE);
                            node2.node.ACCOUNT_AMOUNT = node2.children.Sum(o => o.node.ACCOUNT_AMOUNT);
                            node2.node.ROYALTY_PRICE = node2.children.Sum(o => o.node.ROYALTY_PRICE);
                            node2.node.SUBROYALTY_PRICE = node2.children.Sum(o => o.node.SUBROYALTY_PRICE);
                            node2.node.TICKET_FEE = node2.children.Sum(o => o.node.TICKET_FEE);
                            node2.node.CASHPAY_AMOUNT = node2.children.Sum(o => o.node.CASHPAY_AMOUNT);
                            node2.node.MOBILEPAY_AMOUNT = node2.children.Sum(o => o.node.MOBILEPAY_AMOUNT);
                            node2.node.OTHERPAY_AMOUNT = node2.children.Sum(o => o.node.OTHERPAY_AMOUNT);
                            node2.node.REVENUE_AMOUNT = node2.children.Sum(o => o.node.REVENUE_AMOUNT);
                            node2.node.PUSHREVENUE_AMOUNT = node2.children.Sum(o => o.node.PUSHREVENUE_AMOUNT);
                            node2.node.ROYALTY_THEORY = node2.children.Sum(o => o.node.ROYALTY_THEORY);
                            node2.node.SUBROYALTY_THEORY = node2.children.Sum(o => o.node.SUBROYALTY_THEORY);
                            node2.node.ROYALTYDAILY_THEORY = node2.children.Sum(o => o.node.ROYALTYDAILY_THEORY);
                            node2.node.SUBROYALTYDAILY_THEORY = node2.children.Sum(o => o.node.SUBROYALTYDAILY_THEORY);
                            node2.node.DIFDAILY_REVENUE = node2.children.Sum(o => o.node.DIFDAILY_REVENUE);
                            node2.node.ProjectCount = node2.children.Count;
                            node.children.Add(node2);
                            index += 1;
                            
                        }
                    }
                    
                    // A merchant node enters the result only when it has an area. Its ProjectCount
                    // is the sum of its areas' counts, and its id is recorded for the exclusion
                    // below.
                    if (node.children.Count > 0)//子节点不为空
                    {
                        node.node.MONTHROYALTY_PRICE = node.children.Sum(o => o.node.MONTHROYALTY_PRICE);
                        node.node.ACCOUNT_AMOUNT = node.children.Sum(o => o.node.ACCOUNT_AMOUNT);
                        node.node.ROYALTY_PRICE = node.children.Sum(o => o.node.ROYALTY_PRICE);
                        node.node.SUBROYALTY_PRICE = node.children.Sum(o => o.node.SUBROYALTY_PRICE);
                        node.node.TICKET_FEE = node.children.Sum(o => o.node.TICKET_FEE);
                        node.node.CASHPAY_AMOUNT = node.children.Sum(o => o.node.CASHPAY_AMOUNT);
                        node.node.MOBILEPAY_AMOUNT = node.children.Sum(o => o.node.MOBILEPAY_AMOUNT);
                        node.node.OTHERPAY_AMOUNT = node.children.Sum(o => o.node.OTHERPAY_AMOUNT);
                        node.node.REVENUE_AMOUNT = node.children.Sum(o => o.node.REVENUE_AMOUNT);
                        node.node.PUSHREVENUE_AMOUNT = node.children.Sum(o => o.node.PUSHREVENUE_AMOUNT);
                        node.node.ROYALTY_THEORY = node.children.Sum(o => o.node.ROYALTY_THEORY);
                        node.node.SUBROYALTY_THEORY = node.children.Sum(o => o.node.SUBROYALTY_THEORY);
                        node.node.ROYALTYDAILY_THEORY = node.children.Sum(o => o.node.ROYALTYDAILY_THEORY);
                        node.node.SUBROYALTYDAILY_THEORY = node.children.Sum(o => o.node.SUBROYALTYDAILY_THEORY);
                        node.node.DIFDAILY_REVENUE = node.children.Sum(o => o.node.DIFDAILY_REVENUE);
                        node.node.ProjectCount = node.children.Sum(o => o.node.ProjectCount);
                        res.Add(node);

                        merchantsIds += (merchantsIds == "" ? "" : ",") + dr["MERCHANTS_ID"]?.ToString();
                    }
                }
                // Unclaimed revenue rows of merchants without a node become merchant nodes of
                // their own. If merchants 5 and 8 already have nodes, the filter is PROJECT_STATE
                // = 0 and MERCHANTS_ID not in (5,8).
                swhere = "PROJECT_STATE = 0";
                if(merchantsIds != "")
                {
                    swhere += " and MERCHANTS_ID not in (" + merchantsIds + ")";
                }
                dtshop.DefaultView.RowFilter = swhere;



                if(!ShowOwnerDif && !ShowSubDif)
                {
                    // The merchant list is read from the filtered view before the loop changes
                    // RowFilter, so it stays fixed for the whole loop.
                    foreach (DataRow dr in dtshop.DefaultView.ToTable(true, new string[] { "MERCHANTS_ID", "MERCHANTS_NAME" })
                        .Select("MERCHANTS_ID is not null", "MERCHANTS_NAME,MERCHANTS_ID"))
                    {

                        // A leftover merchant node starts at zero and is filled from its areas
                        // only if at least one is added.
                        var node = new NestingModel<ProjectSplitSummaryModel>
                        {
                            node = new ProjectSplitSummaryModel()
                            {
                                MERCHANTS_ID = dr["MERCHANTS_ID"].TryParseToInt(),
                                MERCHANTS_NAME = dr["MERCHANTS_NAME"].ToString(),
                                MONTHROYALTY_PRICE = 0,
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
                        // Areas for this merchant come only from rows still unclaimed.
                        dtshop.DefaultView.RowFilter = "PROJECT_STATE = 0 and MERCHANTS_ID = " + dr["MERCHANTS_ID"]?.ToString();
                        var serverparts = dtshop.DefaultView.ToTable(true, new string[] { "SPREGIONTYPE_ID", "SPREGIONTYPE_INDEX", "SPREGIONTYPE_NAME", "SERVERPART_ID", "SERVERPART_INDEX", "SERVERPART_NAME" })
                        .Select("", "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID,SERVERPART_INDEX,SERVERPART_ID");
                        

                        foreach (DataRow dr2 in serverparts)
                        {
                            var node2 = new NestingModel<ProjectSplitSummaryModel>
                            {
                                node = new ProjectSplitSummaryModel()
                                {
                                    index = index + "",
                                    SERVERPART_ID = dr2["SERVERPART_ID"].TryParseToInt(),
                                    SERVERPART_NAME = dr2["SERVERPART_NAME"].ToString(),
                                    MONTHROYALTY_PRICE = 0,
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

                            var ychildIndex = 1;

                            // Quoted merchant and area ids, limited to unclaimed rows, so rows
                            // claimed in earlier passes cannot reappear here.
                            swhere = "PROJECT_STATE = 0 and MERCHANTS_ID = '" + dr["MERCHANTS_ID"]?.ToString() + "' and SERVERPART_ID = '" + dr2["SERVERPART_ID"]?.ToString() + "'";
                            dtshop.DefaultView.RowFilter = swhere;

                            var shops = dtshop.DefaultView.ToTable(true, new string[] { "SERVERPARTSHOP_ID", "SHOPSHORTNAME", "BUSINESS_TYPE" })
                        .Select("", "SHOPSHORTNAME");

                            // The same project-coverage test again: groups whose shops appear in
                            // any project are left out.
                            foreach (DataRow drdf in shops)
                            {
                                var it = false;
                                foreach (var v in drdf["SERVERPARTSHOP_ID"].ToString().Trim(',').Split(','))
                                {
                                    if (dtproject.Select("RELATE_SHOP like '%," + v + ",%'").Length > 0)
                                    {
                                        it = true;
                                        break;
                                    }
                                }
                                if (!it)
                                {
                                    var swhere2 = swhere + " and SERVERPARTSHOP_ID = '" + drdf["SERVERPARTSHOP_ID"]?.ToString() + "' and SHOPSHORTNAME = '" + drdf["SHOPSHORTNAME"]?.ToString() + "' and BUSINESS_TYPE = " + drdf["BUSINESS_TYPE"]?.ToString();
                                    var node3 = new NestingModel<ProjectSplitSummaryModel>
                                    {
                                        node = new ProjectSplitSummaryModel()
                                        {
                                            index = index + "." + ychildIndex,
                                            SERVERPARTSHOP_ID = drdf["SERVERPARTSHOP_ID"].ToString(),
                                            SERVERPARTSHOP_NAME = drdf["SHOPSHORTNAME"].ToString(),
                                            BUSINESS_TYPE = drdf["BUSINESS_TYPE"].TryParseToInt(),
                                            REVENUE_AMOUNT = dtshop.Compute("sum(REVENUE_AMOUNT)", swhere2).TryParseToDecimal(),
                                            PUSHREVENUE_AMOUNT = dtshop.Compute("sum(REVENUE_AMOUNT)", swhere2).TryParseToDecimal(),
                                        },
                                    };
                                    // Type handling and fixed merchant name match the earlier
                                    // shop-only leaves.
                                    switch (node3.node.BUSINESS_TYPE)
                                    {
                                        case 1000://合作
                                            node3.node.ROYALTY_PRICE = 0;
                                            node3.node.SUBROYALTY_PRICE = node3.node.REVENUE_AMOUNT;
                                            revenueCompareModel.ProjectCoopRevenue += node3.node.REVENUE_AMOUNT.TryParseToDecimal();
                                            break;
                                        case 2000:
                                            node3.node.ROYALTY_PRICE = 0;
                                            node3.node.SUBROYALTY_PRICE = node3.node.REVENUE_AMOUNT;
                                            revenueCompareModel.ProjectRentRevenue += node3.node.REVENUE_AMOUNT.TryParseToDecimal();
                                            break;
                                        case 4000://自营
                                            node3.node.MERCHANTS_NAME = "样例企业";
                                            node3.node.ROYALTY_PRICE = node3.node.REVENUE_AMOUNT;
                                            node3.node.SUBROYALTY_PRICE = 0;
                                            revenueCompareModel.ProjectSelfRevenue += node3.node.REVENUE_AMOUNT.TryParseToDecimal();
                                            break;
                                    }

                                    node3.node.ROYALTY_THEORY = node3.node.ROYALTY_PRICE;
                                    node3.node.SUBROYALTY_THEORY = node3.node.SUBROYALTY_PRICE;
                                    node3.node.ROYALTYDAILY_THEORY = node3.node.ROYALTY_PRICE;
                                    node3.node.SUBROYALTYDAILY_THEORY = node3.node.SUBROYALTY_PRICE;



                                    node2.children.Add(node3);
                                    // Claims the rows, so the no-merchant pass below cannot pick
                                    // them up.
                                    foreach (var v in dtshop.Select(swhere2))
                                    {
                                        v["PROJECT_STATE"] = 1;
                                    }
                                    ychildIndex++;
                                }
                            }

                            // An area with no leaves is dropped and does not advance the counter.
                            if (node2.children.Count > 0)//子节点不为空
                            {
                                node2.node.MONTHROYALTY_PRICE = node2.children.Sum(o => o.node.MONTHROYALTY_PRICE);
                                node2.node.ACCOUNT_AMOUNT = node2.children.Sum(o => o.node.ACCOUNT_AMOUNT);
                                node2.node.ROYALTY_PRICE = node2.children.Sum(o => o.node.ROYALTY_PRICE);
                                node2.node.SUBROYALTY_PRICE = node2.children.Sum(o => o.node.SUBROYALTY_PRICE);
                                node2.node.TICKET_FEE = node2.children.Sum(o => o.node.TICKET_FEE);
                                node2.node.CASHPAY_AMOUNT = node2.children.Sum(o => o.node.CASHPAY_AMOUNT);
                                node2.node.MOBILEPAY_AMOUNT = node2.children.Sum(o => o.node.MOBILEPAY_AMOUNT);
                                node2.node.OTHERPAY_AMOUNT = node2.children.Sum(o => o.node.OTHERPAY_AMOUNT);
                                node2.node.REVENUE_AMOUNT = node2.children.Sum(o => o.node.REVENUE_AMOUNT);
                                node2.node.PUSHREVENUE_AMOUNT = node2.children.Sum(o => o.node.PUSHREVENUE_AMOUNT);
                                node2.node.ROYALTY_THEORY = node2.children.Sum(o => o.node.ROYALTY_THEORY);
                                node2.node.SUBROYALTY_THEORY = node2.children.Sum(o => o.node.SUBROYALTY_THEORY);
                                node2.node.ROYALTYDAILY_THEORY = node2.children.Sum(o => o.node.ROYALTYDAILY_THEORY);
                                node2.node.SUBROYALTYDAILY_THEORY = node2.children.Sum(o => o.node.SUBROYALTYDAILY_THEORY);
                                node2.node.DIFDAILY_REVENUE = node2.children.Sum(o => o.node.DIFDAILY_REVENUE);
                                node2.node.ProjectCount = node2.children.Count;
                                node.children.Add(node2);
                                index += 1;
                            }

                        }

                        // A merchant is added only when at least one of its areas survived.
                        if (node.children.Count > 0)//子节点不为空
                        {
                            node.node.MONTHROYALTY_PRICE = node.children.Sum(o => o.node.MONTHROYALTY_PRICE);
                            node.node.ACCOUNT_AMOUNT = node.children.Sum(o => o.node.ACCOUNT_AMOUNT);
                            node.node.ROYALTY_PRICE = node.children.Sum(o => o.node.ROYALTY_PRICE);
                            node.node.SUBROYALTY_PRICE = node.children.Sum(o => o.node.SUBROYALTY_PRICE);
                            node.node.TICKET_FEE = node.children.Sum(o => o.node.TICKET_FEE);
                            node.node.CASHPAY_AMOUNT = node.children.Sum(o => o.node.CASHPAY_AMOUNT);
                            node.node.MOBILEPAY_AMOUNT = node.children.Sum(o => o.node.MOBILEPAY_AMOUNT);
                            node.node.OTHERPAY_AMOUNT = node.children.Sum(o => o.node.OTHERPAY_AMOUNT);
                            node.node.REVENUE_AMOUNT = node.children.Sum(o => o.node.REVENUE_AMOUNT);
                            node.node.PUSHREVENUE_AMOUNT = node.children.Sum(o => o.node.PUSHREVENUE_AMOUNT);
                            node.node.ROYALTY_THEORY = node.children.Sum(o => o.node.ROYALTY_THEORY);
                            node.node.SUBROYALTY_THEORY = node.children.Sum(o => o.node.SUBROYALTY_THEORY);
                            node.node.ROYALTYDAILY_THEORY = node.children.Sum(o => o.node.ROYALTYDAILY_THEORY);
                            node.node.SUBROYALTYDAILY_THEORY = node.children.Sum(o => o.node.SUBROYALTYDAILY_THEORY);
                            node.node.DIFDAILY_REVENUE = node.children.Sum(o => o.node.DIFDAILY_REVENUE);
                            node.node.ProjectCount = node.children.Sum(o => o.node.ProjectCount);
                            res.Add(node);
                        }
                    }
                }
                    
            }

            // Last pass: unclaimed revenue rows with no merchant id are gathered under a single
            // node with MERCHANTS_ID 0 and a fixed name.
            if (!ShowOwnerDif && !ShowSubDif)
            {
                // The node is only built when such rows exist.
                if (dtshop.Select("MERCHANTS_ID is null and PROJECT_STATE = 0").Length > 0)//子节点不为空
                {
                    var node1 = new NestingModel<ProjectSplitSummaryModel>
                    {
                        node = new ProjectSplitSummaryModel()
                        {
                            MERCHANTS_ID = 0,
                            MERCHANTS_NAME = "无经营商户门店",
                            MONTHROYALTY_PRICE = 0,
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
                    dtshop.DefaultView.RowFilter = "MERCHANTS_ID is null and PROJECT_STATE = 0";
                    // Areas come from those leftover rows, sorted like the other passes.
                    var serverparts = dtshop.DefaultView.ToTable(true, new string[] { "SPREGIONTYPE_ID", "SPREGIONTYPE_INDEX", "SPREGIONTYPE_NAME", "SERVERPART_ID", "SERVERPART_INDEX", "SERVERPART_NAME" })
                        .Select("", "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID,SERVERPART_INDEX,SERVERPART_ID");

                    foreach (DataRow dr2 in serverparts)
                    {
                        var node2 = new NestingModel<ProjectSplitSummaryModel>
                        {
                            node = new ProjectSplitSummaryModel()
                            {
                                index = index + "",
                                SERVERPART_ID = dr2["SERVERPART_ID"].TryParseToInt(),
                                SERVERPART_NAME = dr2["SERVERPART_NAME"].ToString(),
                                MONTHROYALTY_PRICE = 0,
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

                        var ychildIndex = 1;

                        // Area filter over leftover rows without a merchant; each leaf adds its
                        // shop list, short name and type to it.
                        swhere = "MERCHANTS_ID is null and PROJECT_STATE = 0 and SERVERPART_ID = '" + dr2["SERVERPART_ID"]?.ToString() + "'";
                        dtshop.DefaultView.RowFilter = swhere;

                        var shops = dtshop.DefaultView.ToTable(true, new string[] { "SERVERPARTSHOP_ID", "SHOPSHORTNAME", "BUSINESS_TYPE" })
                        .Select("", "SHOPSHORTNAME");

                        // Every remaining shop group becomes a leaf here, without the
                        // project-coverage test used in the merchant passes. Rows are not marked
                        // claimed, because no pass follows.
                        foreach (DataRow drdf in shops)
                        {
                            var swhere2 = swhere + " and SERVERPARTSHOP_ID = '" + drdf["SERVERPARTSHOP_ID"]?.ToString() + "' and SHOPSHORTNAME = '" + drdf["SHOPSHORTNAME"]?.ToString() + "' and BUSINESS_TYPE = " + drdf["BUSINESS_TYPE"]?.ToString();
                            var node3 = new NestingModel<ProjectSplitSummaryModel>
                            {
                                node = new ProjectSplitSummaryModel()
                                {
                                    index = index + "." + ychildIndex,
                                    SERVERPARTSHOP_ID = drdf["SERVERPARTSHOP_ID"].ToString(),
                                    SERVERPARTSHOP_NAME = drdf["SHOPSHORTNAME"].ToString(),
                                    BUSINESS_TYPE = drdf["BUSINESS_TYPE"].TryParseToInt(),
                                    REVENUE_AMOUNT = dtshop.Compute("sum(REVENUE_AMOUNT)", swhere2).TryParseToDecimal(),
                                    PUSHREVENUE_AMOUNT = dtshop.Compute("sum(REVENUE_AMOUNT)", swhere2).TryParseToDecimal(),
                                },
                            };
                            // As before, coop and rent revenue goes to the sub-royalty side,
                            // self-run revenue to the royalty side, and type 3000 sets neither.
                            switch (node3.node.BUSINESS_TYPE)
                            {
                                case 1000://合作
                                    node3.node.ROYALTY_PRICE = 0;
                                    node3.node.SUBROYALTY_PRICE = node3.node.REVENUE_AMOUNT;
                                    revenueCompareModel.ProjectCoopRevenue += node3.node.REVENUE_AMOUNT.TryParseToDecimal();
                                    break;
                                case 2000:
                                    node3.node.ROYALTY_PRICE = 0;
                                    node3.node.SUBROYALTY_PRICE = node3.node.REVENUE_AMOUNT;
                                    revenueCompareModel.ProjectRentRevenue += node3.node.REVENUE_AMOUNT.TryParseToDecimal();
                                    break;
                                case 4000://自营
                                    node3.node.MERCHANTS_NAME = "样例企业";
                                    node3.node.ROYALTY_PRICE = node3.node.REVENUE_AMOUNT;
                                    node3.node.SUBROYALTY_PRICE = 0;
                                    revenueCompareModel.ProjectSelfRevenue += node3.node.REVENUE_AMOUNT.TryParseToDecimal();
                                    break;
                            }

                            node3.node.ROYALTY_THEORY = node3.node.ROYALTY_PRICE;
                            node3.node.SUBROYALTY_THEORY = node3.node.SUBROYALTY_PRICE;
                            node3.node.ROYALTYDAILY_THEORY = node3.node.ROYALTY_PRICE;
                            node3.node.SUBROYALTYDAILY_THEORY = node3.node.SUBROYALTY_PRICE;



                            node2.children.Add(node3);

                            ychildIndex++;
                        }

                        // The area came from rows matching the same conditions, so it has at least
                        // one shop group and is added without a check.
                        node2.node.MONTHROYALTY_PRICE = node2.children.Sum(o => o.node.MONTHROYALTY_PRICE);
                        node2.node.ACCOUNT_AMOUNT = node2.children.Sum(o => o.node.ACCOUNT_AMOUNT);
                        node2.node.ROYALTY_PRICE = node2.children.Sum(o => o.node.ROYALTY_PRICE);
                        node2.node.SUBROYALTY_PRICE = node2.children.Sum(o => o.node.SUBROYALTY_PRICE);
                        node2.node.TICKET_FEE = node2.children.Sum(o => o.node.TICKET_FEE);
                        node2.node.CASHPAY_AMOUNT = node2.children.Sum(o => o.node.CASHPAY_AMOUNT);
                        node2.node.MOBILEPAY_AMOUNT = node2.children.Sum(o => o.node.MOBILEPAY_AMOUNT);
                        node2.node.OTHERPAY_AMOUNT = node2.children.Sum(o => o.node.OTHERPAY_AMOUNT);
                        node2.node.REVENUE_AMOUNT = node2.children.Sum(o => o.node.REVENUE_AMOUNT);
                        node2.node.PUSHREVENUE_AMOUNT = node2.children.Sum(o => o.node.PUSHREVENUE_AMOUNT);
                        node2.node.ROYALTY_THEORY = node2.children.Sum(o => o.node.ROYALTY_THEORY);
                        node2.node.SUBROYALTY_THEORY = node2.children.Sum(o => o.node.SUBROYALTY_THEORY);
                        node2.node.ROYALTYDAILY_THEORY = node2.children.Sum(o => o.node.ROYALTYDAILY_THEORY);
                        node2.node.SUBROYALTYDAILY_THEORY = node2.children.Sum(o => o.node.SUBROYALTYDAILY_THEORY);
                        node2.node.DIFDAILY_REVENUE = node2.children.Sum(o => o.node.DIFDAILY_REVENUE);
                        node2.node.ProjectCount = node2.children.Count;
                        node1.children.Add(node2);
                        index += 1;

                    }

                    // The node's amounts are the area sums, and its ProjectCount adds up the
                    // areas' leaf counts.
                    if (node1.children.Count > 0)//子节点不为空
                    {
                        node1.node.MONTHROYALTY_PRICE = node1.children.Sum(o => o.node.MONTHROYALTY_PRICE);
                        node1.node.ACCOUNT_AMOUNT = node1.children.Sum(o => o.node.ACCOUNT_AMOUNT);
                        node1.node.ROYALTY_PRICE = node1.children.Sum(o => o.node.ROYALTY_PRICE);
                        node1.node.SUBROYALTY_PRICE = node1.children.Sum(o => o.node.SUBROYALTY_PRICE);
                        node1.node.TICKET_FEE = node1.children.Sum(o => o.node.TICKET_FEE);
                        node1.node.CASHPAY_AMOUNT = node1.children.Sum(o => o.node.CASHPAY_AMOUNT);
                        node1.node.MOBILEPAY_AMOUNT = node1.children.Sum(o => o.node.MOBILEPAY_AMOUNT);
                        node1.node.OTHERPAY_AMOUNT = node1.children.Sum(o => o.node.OTHERPAY_AMOUNT);
                        node1.node.REVENUE_AMOUNT = node1.children.Sum(o => o.node.REVENUE_AMOUNT);
                        node1.node.PUSHREVENUE_AMOUNT = node1.children.Sum(o => o.node.PUSHREVENUE_AMOUNT);
                        node1.node.ROYALTY_THEORY = node1.children.Sum(o => o.node.ROYALTY_THEORY);
                        node1.node.SUBROYALTY_THEORY = node1.children.Sum(o => o.node.SUBROYALTY_THEORY);
                        node1.node.ROYALTYDAILY_THEORY = node1.children.Sum(o => o.node.ROYALTYDAILY_THEORY);
                        node1.node.SUBROYALTYDAILY_THEORY = node1.children.Sum(o => o.node.SUBROYALTYDAILY_THEORY);
                        node1.node.DIFDAILY_REVENUE = node1.children.Sum(o => o.node.DIFDAILY_REVENUE);
                        node1.node.ProjectCount = node1.children.Sum(o => o.node.ProjectCount);
                        res.Add(node1);
                    }
                }
                
            }

            // The list is empty when no pass produced a node.
            return res;
        }

        #endregion

        /// <summary>
        /// Normalises a comma-separated id list before it is spliced into an IN clause. Each token
        /// is trimmed and kept only if it parses as a long, then written back in standard form, so
        /// ' 12, abc,007' gives '12,7'. Null or blank input comes back unchanged so callers skip
        /// the condition. Input with no valid token gives 'NULL', which keeps the IN clause
        /// well-formed while matching no row.
        /// </summary>
        private static string FilterIdList(string ids)
        {
            if (string.IsNullOrWhiteSpace(ids))
            {
                return ids;
            }
            var list = new List<string>();
            foreach (var item in ids.Split(','))
            {
                long id;
                // Empty tokens from doubled or trailing commas fail to parse and are dropped, so
                // '1,,2,' gives '1,2'.
                if (long.TryParse(item.Trim(), out id))
                {
                    list.Add(id.ToString());
                }
            }
            return list.Count > 0 ? string.Join(",", list) : "NULL";
        }
    }
}
