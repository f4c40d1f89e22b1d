/*
 * Builds a three-level approval-status report (region, then service area, then shop and business
 * project) from business projects that have valid monthly split records. GetApprovalReport first
 * loads the matching project-month rows with one SQL query, filtered by area, shop and month
 * range. It then narrows them in memory by settlement mode and keyword, using EscapeLikeValue to
 * build the RowFilter text. It then loads approval records for the annual process (type 11, from
 * revenue confirmations) and the monthly process (type 12, from split-month records). Counts are
 * computed per shop and added upward into the matching service-area and region nodes as the tree
 * is built.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.Contract.Storage.Business;
using SuperMap.RealEstate.Contract.Storage.References;
using SuperMap.RealEstate.FrameWork.Business;
using SuperMap.RealEstate.ServiceModel;
using AlsaRen.Common.Model;


namespace AlsaRen.Common.GeneralMethod
{
    public partial class BUSINESSPROJECTHelper
    {
        /// <summary>
        /// Returns an empty list when the main query or the in-memory filters leave no rows; the
        /// approval-route list is still fetched in that case. Blank filter arguments are ignored,
        /// and a month string that is neither six digits nor parseable by DateTime.Parse raises a
        /// FormatException.
        /// </summary>
        public static List<NestingModel<ApprovalReportModel>> GetApprovalReport(Transaction transaction, string ServerpartId, string ServerpartShopId, string StartMonth, string EndMonth, string SettlementMode, string SearchKeyName, string SearchKeyValue)
        {
            List<NestingModel<ApprovalReportModel>> NestingReport = new List<NestingModel<ApprovalReportModel>>();

            string sql = "";
            string sql_where = "";

            // The SQL WHERE fragments are collected here and spliced into the main query at its
            // {0} placeholder, after the fixed conditions.
            if (!string.IsNullOrWhiteSpace(ServerpartId))
            {
                sql_where += " AND C.SERVERPART_ID IN (" + ToIdList(ServerpartId) + ")";
            }

            if (!string.IsNullOrWhiteSpace(ServerpartShopId))
            {
                // A.SERVERPARTSHOP_ID can hold a comma-separated list, so both sides are wrapped
                // in commas to match whole ids only: "12,34" becomes ",12,34,", which matches
                // '%,34,%' but would not match '%,3,%'.
                sql_where += string.Format(@" AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP S 
                    WHERE ',' || A.SERVERPARTSHOP_ID || ',' LIKE '%,' || S.SERVERPARTSHOP_ID || ',%' AND 
                        S.SERVERPARTSHOP_ID IN ({0}))", ToIdList(ServerpartShopId));
            }

            // Six-digit input is used as a yyyyMM month as given; any other text is parsed as a
            // date and reduced to its year and month.
            if (!string.IsNullOrWhiteSpace(StartMonth))
                sql_where += " AND B.STATISTICS_MONTH >= " + (StartMonth.Length == 6 && StartMonth.All(char.IsDigit) ? StartMonth : DateTime.Parse(StartMonth).ToString("yyyyMM"));
            if (!string.IsNullOrWhiteSpace(EndMonth))
                sql_where += " AND B.STATISTICS_MONTH <= " + (EndMonth.Length == 6 && EndMonth.All(char.IsDigit) ? EndMonth : DateTime.Parse(EndMonth).ToString("yyyyMM"));

            // Rows are grouped per project, month and royalty id, so one service area group can
            // merge several C rows through WM_CONCAT. DATA_TYPE is 2 when the statistics month is
            // the month of the split's ENDDATE or of the project's CLOSED_DATE, and 1 otherwise.
            // The annual-process counts below only use rows with DATA_TYPE 2.
            sql = string.Format(@"SELECT 
                    WM_CONCAT(DISTINCT C.SPREGIONTYPE_ID) AS SPREGIONTYPE_ID,
                    WM_CONCAT(DISTINCT C.SPREGIONTYPE_NAME) AS SPREGIONTYPE_NAME,
                    TO_NUMBER(MIN(C.SPREGIONTYPE_INDEX)) AS SPREGIONTYPE_INDEX,
                    WM_CONCAT(DISTINCT C.SERVERPART_ID) AS SERVERPART_ID,
                    WM_CONCAT(DISTINCT C.SERVERPART_NAME) AS SERVERPART_NAME,
                    TO_NUMBER(MIN(C.SERVERPART_INDEX)) AS SERVERPART_INDEX,
                    MIN(C.SERVERPART_CODE) AS SERVERPART_CODE,
                    A.BUSINESSPROJECT_ID,A.BUSINESSPROJECT_NAME,A.REGISTERCOMPACT_ID,A.COMPACT_NAME,
                    A.MERCHANTS_ID,A.MERCHANTS_NAME,A.SERVERPARTSHOP_ID,A.SERVERPARTSHOP_NAME,
                    A.BUSINESS_TYPE,A.SETTLEMENT_MODES,A.CLOSED_DATE,A.SWITCH_DATE,A.SWITCH_MODES,
                    B.STATISTICS_MONTH,B.SHOPROYALTY_ID,A.PROJECT_STARTDATE,A.PROJECT_ENDDATE,
                    CASE WHEN SUBSTR(B.ENDDATE,1,6) = B.STATISTICS_MONTH OR 
                        SUBSTR(A.CLOSED_DATE,1,6) = B.STATISTICS_MONTH THEN 2 ELSE 1 END AS DATA_TYPE 
                FROM 
                    CONTRACT_STORAGE.T_BUSINESSPROJECT A,
                    CONTRACT_STORAGE.T_REGISTERCOMPACT D,
                    PLATFORM_DASHBOARD.T_BIZPSPLITMONTH B,
                    HIGHWAY_STORAGE.T_SERVERPART C 
                WHERE 
                    A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND A.PROJECT_VALID = 1 AND 
                    EXISTS (SELECT 1 FROM CONTRACT_STORAGE.T_RTREGISTERCOMPACT T 
                        WHERE A.REGISTERCOMPACT_ID = T.REGISTERCOMPACT_ID AND 
                            D.REGISTERCOMPACT_ID = T.REGISTERCOMPACT_ID AND 
                            C.SERVERPART_ID = T.SERVERPART_ID) AND 
                    B.BIZPSPLITMONTH_STATE = 1 AND B.ACCOUNT_TYPE = 1000 AND 
                    D.COMPACT_TYPE IN (340001,510001,520001) AND B.SHOPROYALTY_ID > 0{0} 
                GROUP BY 
                    A.BUSINESSPROJECT_ID,A.BUSINESSPROJECT_NAME,A.REGISTERCOMPACT_ID,A.COMPACT_NAME,
                    A.MERCHANTS_ID,A.MERCHANTS_NAME,A.SERVERPARTSHOP_ID,A.SERVERPARTSHOP_NAME,
                    A.BUSINESS_TYPE,A.SETTLEMENT_MODES,A.CLOSED_DATE,A.SWITCH_DATE,A.SWITCH_MODES,
                    A.PROJECT_STARTDATE,A.PROJECT_ENDDATE,B.STATISTICS_MONTH,B.SHOPROYALTY_ID,
                    CASE WHEN SUBSTR(B.ENDDATE,1,6) = B.STATISTICS_MONTH OR 
                        SUBSTR(A.CLOSED_DATE,1,6) = B.STATISTICS_MONTH THEN 2 ELSE 1 END", sql_where);

            DataTable dtBusiness = new BUSINESSPROJECT(transaction).ExecuteDataTable(sql);

            string wherer = "";

            // Settlement mode and keyword filters run on the DataTable after the query, so they
            // use DataView RowFilter syntax rather than SQL. Multiple conditions are joined with
            // "and".
            if (!string.IsNullOrWhiteSpace(SettlementMode))
            {
                wherer += (wherer == "" ? "" : " and ") + string.Format("(SETTLEMENT_MODES in ({0}) or SWITCH_MODES in ({0}))", ToIdList(SettlementMode));
            }
            if (!string.IsNullOrWhiteSpace(SearchKeyName) && !string.IsNullOrWhiteSpace(SearchKeyValue))
            {
                string temp = "";
                // SearchKeyName is a comma list of result column names. Names that are not columns
                // of the result are skipped, and the matching columns are ORed together, so a row
                // passes if any listed column contains the value.
                foreach (var item in SearchKeyName.Split(','))
                {
                    string columnName = item.Trim();
                    if (!dtBusiness.Columns.Contains(columnName))
                    {
                        continue;
                    }
                    // The column name is taken from the table's own column object and bracketed.
                    // The value goes through EscapeLikeValue, so wildcard characters and quotes in
                    // it are matched literally.
                    temp += (temp == "" ? "" : " or ") + "[" + dtBusiness.Columns[columnName].ColumnName + "] like '%" + EscapeLikeValue(SearchKeyValue) + "%'";
                }
                if (temp != "")
                {
                    wherer += (wherer == "" ? "" : " and ") + "(" + temp + ")";
                }
            }

            if (wherer != "")
            {
                dtBusiness.DefaultView.RowFilter = wherer;
                // ToTable copies only the filtered rows into a new table. DataTable.Select, used
                // for the counts below, works on all table rows and ignores the view's RowFilter,
                // so without this copy the filters would not apply to the counts.
                dtBusiness = dtBusiness.DefaultView.ToTable();
            }

            //审批信息
            List<APPROVALROUTEModel> ApprovalList = APPROVALROUTEHelper.GetAPPROVALROUTEList(transaction, new SearchModel<APPROVALROUTEModel>()
            {
                SearchParameter = new APPROVALROUTEModel()
                {
                    OPERATION_TYPES = "11,12",
                    APPROVALROUTE_VALID = 1
                },
                PageIndex = 1,
                PageSize = 99
            });

            #region
            //审批数量
            if (dtBusiness.Rows.Count > 0)
            {
                // The same IN-list of project ids is reused for both approval queries. The column
                // names in it are rewritten per query, including STATISTICS_MONTH to
                // BUSINESS_MONTH for the revenue-confirmation table.
                List<string> proceIDs = CommonHelper.JoinListFromDataTable(dtBusiness, "BUSINESSPROJECT_ID");
                sql_where = HZQR.Common.Common.Common.GetInString("BUSINESSPROJECT_ID", proceIDs);

                new SHOPROYALTY(transaction).FillDataTable("WHERE " + sql_where);

                // The month bounds are added to the shared fragment a second time, under the split
                // table's STATISTICS_MONTH name.
                if (!string.IsNullOrWhiteSpace(StartMonth))
                    sql_where += " AND A.STATISTICS_MONTH >= " + (StartMonth.Length == 6 && StartMonth.All(char.IsDigit) ? StartMonth : DateTime.Parse(StartMonth).ToString("yyyyMM"));
                if (!string.IsNullOrWhiteSpace(EndMonth))
                    sql_where += " AND A.STATISTICS_MONTH <= " + (EndMonth.Length == 6 && EndMonth.All(char.IsDigit) ? EndMonth : DateTime.Parse(EndMonth).ToString("yyyyMM"));

                // The rows from this query back the annual-process (type 11) counts. Because of
                // the GROUP BY, each project contributes one row per distinct combination of
                // approval state and approvers, not one row per month. States 0, 3000 and 9999 are
                // excluded.
                sql = string.Format(@"SELECT 
                        A.BUSINESSPROJECT_ID,B.BUSINESSAPPROVAL_STATE,B.APPOVED_IDS,B.APPOVED_NAME 
                    FROM 
                        CONTRACT_STORAGE.T_REVENUECONFIRM A,
                        PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL B 
                    WHERE 
                        A.BUSINESSPROJECT_ID = B.BUSINESSPROCESS_ID AND 
                        A.BUSINESSAPPROVAL_ID = B.BUSINESSAPPROVAL_ID AND 
                        B.BUSINESSAPPROVAL_STATE NOT IN (0,3000,9999) AND {0} 
                    GROUP BY 
                        A.BUSINESSPROJECT_ID,B.BUSINESSAPPROVAL_STATE,B.APPOVED_IDS,B.APPOVED_NAME", sql_where.Replace("BUSINESSPROJECT_ID", "A.BUSINESSPROJECT_ID").Replace("STATISTICS_MONTH", "BUSINESS_MONTH"));
                DataTable dsale = new REVENUECONFIRM(transaction).ExecuteDataTable(sql);

                // The rows from this query back the monthly-process (type 12) counts: split-month
                // records in state 2 joined to their type-12 approvals, one row per split record
                // and approval. States 0 and 3000 are excluded.
                sql = @"SELECT 
	                    A.BIZPSPLITMONTH_ID,A.STATISTICS_MONTH,A.BUSINESSPROJECT_ID,
                        B.BUSINESSAPPROVAL_ID,B.BUSINESSAPPROVAL_STATE,B.APPOVED_IDS,B.APPOVED_NAME 
                    FROM 
                        PLATFORM_DASHBOARD.T_BIZPSPLITMONTH A,
                        PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL B 
                    WHERE 
                        A.BIZPSPLITMONTH_ID = B.BUSINESSPROCESS_ID AND B.OPERATION_TYPE = 12 AND 
                        A.BIZPSPLITMONTH_STATE = 2 AND BUSINESSAPPROVAL_STATE NOT IN (0,3000) AND " + sql_where.Replace("BUSINESSPROJECT_ID", "A.BUSINESSPROJECT_ID");
                DataTable dshopfee = new BUSINESSPROJECT(transaction).ExecuteDataTable(sql);

                #region
                // Distinct regions are listed, ordered by region index and then by id. Each region
                // becomes a top-level node whose counts start at zero and are raised as shops are
                // processed.
                foreach (DataRow drRegion in dtBusiness.DefaultView.ToTable(true, new string[] { "SPREGIONTYPE_ID", "SPREGIONTYPE_NAME", "SPREGIONTYPE_INDEX" }).Select("", "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID"))
                {
                    NestingModel<ApprovalReportModel> regionModel = new NestingModel<ApprovalReportModel>()
                    {
                        node = new ApprovalReportModel()
                        {
                            SPREGIONTYPE_ID = drRegion["SPREGIONTYPE_ID"].ToString(),
                            SPREGIONTYPE_NAME = drRegion["SPREGIONTYPE_NAME"].ToString(),
                            ApprovalCountList = new List<CommonTypeTreeModel>() {
                                new CommonTypeTreeModel { label = "月度结算审批",value=12, children = new List<CommonTypeModel>() },
                                new CommonTypeTreeModel { label = "年度结算审批",value=11, children = new List<CommonTypeModel>() }
                            }
                        },
                        children = new List<NestingModel<ApprovalReportModel>>()
                    };

                    #region
                    // Every node gets the same count layout for both processes, in this order:
                    // "pending start" first with no key, then one entry per valid route ordered by
                    // route state and keyed by that state, then "finished" keyed 9000. Shop totals
                    // are added to parent nodes by looking up these keys, so the layout must be
                    // identical at all three levels.
                    foreach (CommonTypeTreeModel processModel in regionModel.node.ApprovalCountList)
                    {
                        processModel.children.Add(new CommonTypeModel { label = "待发起", value = 0 });

                        foreach (APPROVALROUTEModel approve in ApprovalList.FindAll(o => o.OPERATION_TYPE == processModel.value).OrderBy(o => o.APPROVALROUTE_STATE))
                        {
                            processModel.children.Add(new CommonTypeModel { label = approve.APPROVALROUTE_NAME, value = 0, key = approve.APPROVALROUTE_STATE.ToString() ?? "" });
                        }

                        processModel.children.Add(new CommonTypeModel { label = "已审结", value = 0, key = "9000" });
                    }
                    #endregion

                    // This narrows the view to the current region before the distinct service-area
                    // list is taken from it.
                    dtBusiness.DefaultView.RowFilter = "SPREGIONTYPE_ID = '" + drRegion["SPREGIONTYPE_ID"] + "'";
                    // Distinct service areas in the region are listed, ordered by index and then
                    // by code.
                    foreach (DataRow drServerPart in dtBusiness.DefaultView.ToTable(true, new string[] { "SERVERPART_ID", "SERVERPART_NAME", "SERVERPART_INDEX", "SERVERPART_CODE" }).Select("", "SERVERPART_INDEX,SERVERPART_CODE"))
                    {
                        NestingModel<ApprovalReportModel> partnerModel = new NestingModel<ApprovalReportModel>()
                        {
                            node = new ApprovalReportModel()
                            {
                                SPREGIONTYPE_ID = drRegion["SPREGIONTYPE_ID"].ToString(),
                                SPREGIONTYPE_NAME = drRegion["SPREGIONTYPE_NAME"].ToString(),
                                SERVERPART_ID = drServerPart["SERVERPART_ID"].ToString(),
                                SERVERPART_NAME = drServerPart["SERVERPART_NAME"].ToString(),
                                ApprovalCountList = new List<CommonTypeTreeModel>() {
                                    new CommonTypeTreeModel { label = "月度结算审批",value=12, children = new List<CommonTypeModel>() },
                                    new CommonTypeTreeModel { label = "年度结算审批",value=11, children = new List<CommonTypeModel>() }
                                }
                            },
                            children = new List<NestingModel<ApprovalReportModel>>()
                        };

                        #region
                        foreach (CommonTypeTreeModel processModel in partnerModel.node.ApprovalCountList)
                        {
                            processModel.children.Add(new CommonTypeModel { label = "待发起", value = 0 });

                            foreach (APPROVALROUTEModel approve in ApprovalList.FindAll(o => o.OPERATION_TYPE == processModel.value).OrderBy(o => o.APPROVALROUTE_STATE))
                            {
                                processModel.children.Add(new CommonTypeModel { label = approve.APPROVALROUTE_NAME, value = 0, key = approve.APPROVALROUTE_STATE.ToString() ?? "" });
                            }

                            processModel.children.Add(new CommonTypeModel { label = "已审结", value = 0, key = "9000" });
                        }
                        #endregion

                        // This replaces the region filter set above, so only SERVERPART_ID narrows
                        // the shop and project list for this node.
                        dtBusiness.DefaultView.RowFilter = "SERVERPART_ID = '" + drServerPart["SERVERPART_ID"] + "'";
                        // Each distinct shop, project, contract and merchant combination becomes a
                        // leaf node, ordered by shop name and then by project id.
                        foreach (DataRow drShop in dtBusiness.DefaultView.ToTable(true, new string[] { "SERVERPARTSHOP_ID", "SERVERPARTSHOP_NAME", "BUSINESSPROJECT_ID", "BUSINESSPROJECT_NAME", "REGISTERCOMPACT_ID", "COMPACT_NAME", "MERCHANTS_ID", "MERCHANTS_NAME" }).Select("", "SERVERPARTSHOP_NAME,BUSINESSPROJECT_ID"))
                        {
                            NestingModel<ApprovalReportModel> shopModel = new NestingModel<ApprovalReportModel>()
                            {
                                node = new ApprovalReportModel()
                                {
                                    SPREGIONTYPE_ID = drRegion["SPREGIONTYPE_ID"].ToString(),
                                    SPREGIONTYPE_NAME = drRegion["SPREGIONTYPE_NAME"].ToString(),
                                    SERVERPART_ID = drServerPart["SERVERPART_ID"].ToString(),
                                    SERVERPART_NAME = drServerPart["SERVERPART_NAME"].ToString(),
                                    SERVERPARTSHOP_ID = drShop["SERVERPARTSHOP_ID"].ToString(),
                                    SERVERPARTSHOP_NAME = drShop["SERVERPARTSHOP_NAME"].ToString(),
                                    BUSINESSPROJECT_ID = drShop["BUSINESSPROJECT_ID"].TryParseToInt(),
                                    BUSINESSPROJECT_NAME = drShop["BUSINESSPROJECT_NAME"].ToString(),
                                    REGISTERCOMPACT_ID = drShop["REGISTERCOMPACT_ID"].TryParseToInt(),
                                    COMPACT_NAME = drShop["COMPACT_NAME"].ToString(),
                                    MERCHANTS_ID = drShop["MERCHANTS_ID"].TryParseToInt(),
                                    MERCHANTS_NAME = drShop["MERCHANTS_NAME"].ToString(),
                                    ApprovalCountList = new List<CommonTypeTreeModel>() {
                                        new CommonTypeTreeModel { label = "月度结算审批",value=12, children = new List<CommonTypeModel>() },
                                        new CommonTypeTreeModel { label = "年度结算审批",value=11, children = new List<CommonTypeModel>() }
                                    }
                                }
                            };

                            #region
                            foreach (CommonTypeTreeModel processModel in shopModel.node.ApprovalCountList)
                            {
                                // The pending entry's value is not set here; it is computed after
                                // the other entries of the same process have been counted.
                                processModel.children.Add(new CommonTypeModel { label = "待发起" });

                                foreach (APPROVALROUTEModel approve in ApprovalList.FindAll(o => o.OPERATION_TYPE == processModel.value).OrderBy(o => o.APPROVALROUTE_STATE))
                                {
                                    // Rows in the approval table for this project whose approval
                                    // state equals this route's state are counted. Type 11 counts
                                    // rows from the revenue-confirmation results, and type 12
                                    // counts rows from the split-month results.
                                    string current = "BUSINESSPROJECT_ID = " + drShop["BUSINESSPROJECT_ID"]?.ToString() + " and BUSINESSAPPROVAL_STATE = " + approve.APPROVALROUTE_STATE.ToString();

                                    CommonTypeModel approvalModel = new CommonTypeModel { label = approve.APPROVALROUTE_NAME, value = processModel.value == 11 ? dsale.Select(current).Length : dshopfee.Select(current).Length, key = approve.APPROVALROUTE_STATE.ToString() ?? "" };
                                    processModel.children.Add(approvalModel);

                                    // The shop count is added to the entry with the same process
                                    // and route key in the service-area node and in the region
                                    // node. The lookup depends on both nodes having been built
                                    // from the same ApprovalList.
                                    partnerModel.node.ApprovalCountList.Find(o => o.value == processModel.value).children.Find(o => o.key == approvalModel.key).value += approvalModel.value;
                                    regionModel.node.ApprovalCountList.Find(o => o.value == processModel.value).children.Find(o => o.key == approvalModel.key).value += approvalModel.value;
                                }

                                // State 9000 is counted separately as the "finished" entry,
                                // whether or not a route has that state.
                                string whereor = "BUSINESSPROJECT_ID = " + drShop["BUSINESSPROJECT_ID"]?.ToString() + " and BUSINESSAPPROVAL_STATE = 9000";
                                CommonTypeModel endModel = new CommonTypeModel { label = "已审结", value = processModel.value == 11 ? dsale.Select(whereor).Length : dshopfee.Select(whereor).Length, key = "9000" };
                                processModel.children.Add(endModel);

                                partnerModel.node.ApprovalCountList.Find(o => o.value == processModel.value).children.Find(o => o.key == endModel.key).value += endModel.value;
                                regionModel.node.ApprovalCountList.Find(o => o.value == processModel.value).children.Find(o => o.key == endModel.key).value += endModel.value;

                                // For the monthly process, the expected total is every filtered
                                // row of the project. For the annual process, only rows with
                                // DATA_TYPE 2 are counted.
                                string filterReport = "BUSINESSPROJECT_ID = " + drShop["BUSINESSPROJECT_ID"]?.ToString();
                                if (processModel.value == 11)

                                {
                                    filterReport += " and DATA_TYPE = 2";
                                }

                                // Pending is the expected total minus all counted entries. For
                                // example, with 3 project rows, 1 approval at a route state and 1
                                // at 9000, pending is 3 − 2 = 1. The result can go negative if
                                // there are more approval rows than project rows.
                                processModel.children[0].value = dtBusiness.Select(filterReport).Length - processModel.children.Sum(o => o.value);

                                // Parent pending entries are the only entries built without a key,
                                // so a blank key finds them.
                                partnerModel.node.ApprovalCountList.Find(o => o.value == processModel.value).children.Find(o => string.IsNullOrWhiteSpace(o.key)).value += processModel.children[0].value;
                                regionModel.node.ApprovalCountList.Find(o => o.value == processModel.value).children.Find(o => string.IsNullOrWhiteSpace(o.key)).value += processModel.children[0].value;
                            }
                            #endregion
                            partnerModel.children.Add(shopModel);
                        }
                        regionModel.children.Add(partnerModel);
                    }
                    NestingReport.Add(regionModel);
                }
                #endregion
            }
            #endregion

            // Regions that have no service areas never occur, because every region comes from an
            // existing row.
            return NestingReport;
        }

        /// <summary>
        /// Prepares a value for a DataView LIKE pattern. It brackets *, %, [ and ] so they match
        /// literally, and doubles single quotes so the value stays inside its quoted string. For
        /// example, "50%" becomes "50[%]" and "a'b" becomes "a''b".
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char c in value)
            {
                // In RowFilter syntax, a bracketed character is taken literally, so "[" becomes
                // "[[]".
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    sb.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    sb.Append("''");
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
