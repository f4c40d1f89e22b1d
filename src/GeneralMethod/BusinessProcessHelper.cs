/*
 * Lists, inspects, deletes and advances business approval records and the commodity workflow
 * instances behind them, with every read and write going through the caller's transaction.
 * GetBusinessProcessList builds a SQL WHERE from the search model and loads the matching approval
 * rows. It then narrows those rows in memory with a DataView row filter drawn from module ids, the
 * user's approval route, shop authorities and the pending state, sorts and pages them, and maps
 * each row through BindProcessModel. GetBusinessProcessDetail and DeleteBusinessProcess find one
 * approval by process id plus an accept code. CreateCommodityProInst inserts a workflow instance,
 * and only after the commodity upload succeeds does it write the approval record, the opinion, the
 * progress row and a message. ApproveCommodityProInst moves that instance's stage back or forward
 * and writes the same set of records.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 业务流程处理帮助类
    /// </summary>
    public class BusinessProcessHelper
    {
        /// <summary>
        /// 获取业务流程列表
        /// </summary>
        /// <param name="transaction">事务处理类</param>
        /// <param name="TotalCount">总记录数</param>
        /// <param name="searchModel">查询参数信息</param>
        /// <param name="UserId">用户Id</param>
        /// <returns></returns>
        public static List<BusinessProcessModel> GetBusinessProcessList(Transaction transaction, ref int TotalCount, SearchModel<BusinessProcessModel> searchModel, int? UserId)
        {
            // Result list; it stays empty when no row survives the database query, the in-memory
            // filter or the paging.
            List<BusinessProcessModel> modelList = new List<BusinessProcessModel>();
            // Used here only to run the hand-built SELECT through ExecuteDataTable; no search
            // parameters are added to it.
            SuperMap.RealEstate.FrameWork.Platform.Business.BUSINESSAPPROVAL objBUSINESSAPPROVAL = new SuperMap.RealEstate.FrameWork.Platform.Business.BUSINESSAPPROVAL(transaction);

            // Copied from the search parameter and later compared with 0, 1 and 2 to choose which
            // ownership and pending terms join the in-memory filter; null adds none of them.
            int? PendState = null;//待审批标记，10--待审批，0--已审批
            // Becomes true when the requested state is, or the state list text contains, 3000 or
            // 9000; those states are then added to each route's state list, and the PendState 1
            // branch stops excluding them.
            bool IsIncludePendState = false;//待审批流程，是否包含已驳回的流程状态
            // Conditions sent to the database; each piece starts with " AND " so it can follow the
            // fixed BUSINESSAPPROVAL_STATE > 0 clause.
            string WHERESQL = "";//查询SQL
            // Keyword condition in DataView expression syntax; it is applied to the loaded table,
            // not sent to the database.
            string WHERESQLKey = "";
            // OR-joined DataView condition that limits rows by module ids, approval route and
            // ownership; it is combined with the keyword condition before filtering.
            string RoleWhereSQL = "";//用户角色过滤SQL
            string ModuleGuid = "";
            string Operation_Type = "";
            if (searchModel.SearchParameter != null)
            {
                // The listed property names are the ones this method turns into conditions by hand
                // below; they go to the generic builder as its last argument.
                string _WHERE_SQL_ = OperationDataHelper<BusinessProcessModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "Operation_Type", "BusinessProcess_StartDate", "BusinessProcess_EndDate", "Serverpart_IDS", "Serverpart_Codes", "ApproveStaff_ID", "ApproveStaff_Name", "BusinessProcess_State", "BusinessProcess_StateSearch", "PendState", "BillState", "ModuleGuid", "NextState" });
                ModuleGuid = searchModel.SearchParameter.ModuleGuid;
                Operation_Type = searchModel.SearchParameter.Operation_Type;
                PendState = searchModel.SearchParameter.PendState;
                // The model property BusinessProcess_Desc maps to the table column
                // BUSINESSAPPROVAL_DESC, so the name is rewritten inside the generated condition.
                if (_WHERE_SQL_ != "") WHERESQL += " AND " + _WHERE_SQL_.Replace("BusinessProcess_Desc", "BUSINESSAPPROVAL_DESC");

                if (!string.IsNullOrWhiteSpace(Operation_Type))
                {
                    // Operation_Type may be a comma list, e.g. "7,9" gives " AND OPERATION_TYPE IN
                    // (7,9)"; SafeNumberList strips every other character first.
                    WHERESQL += " AND OPERATION_TYPE IN (" + SafeNumberList(Operation_Type) + ")";
                }

                // BillState 0 matches rows whose BILL_STATE column is null; any other non-null
                // value is compared for equality.
                if (searchModel.SearchParameter.BillState == 0)
                {
                    WHERESQL += " AND BILL_STATE IS NULL";
                }
                else if (searchModel.SearchParameter.BillState != null)
                {
                    WHERESQL += " AND BILL_STATE = " + searchModel.SearchParameter.BillState;
                }

                // Exact string match only, so "13" takes this branch but "13,14" does not. For
                // these types the warehouse id of the user's first seller passport, when one
                // exists, replaces Serverpart_IDS before the condition is built.
                if (Operation_Type == "13" || Operation_Type == "14" || Operation_Type == "15")
                {
                    var RTSELLERPASSPORTs = RTSELLERPASSPORTHelper.GetRTSELLERPASSPORTList(transaction, new SearchModel<RTSELLERPASSPORTModel> { SearchParameter = new RTSELLERPASSPORTModel { USER_ID = UserId }, PageIndex = 1, PageSize = 999999 });
                    if (RTSELLERPASSPORTs.Count > 0)
                    {
                        searchModel.SearchParameter.Serverpart_IDS = RTSELLERPASSPORTs[0].WAREHOUSE_ID;
                    }
                    // SERVERPART_IDS holds a comma list, so both sides are wrapped in commas to
                    // match whole ids: ",3,12," LIKE '%,12,%' is true, while id 2 does not match.
                    WHERESQL += " AND EXISTS (SELECT 1 FROM SELLER_STORAGE.T_WAREHOUSE C WHERE C.WAREHOUSE_ID IN (" + SafeNumberList(searchModel.SearchParameter.Serverpart_IDS) + ") AND ',' || A.SERVERPART_IDS || ',' LIKE '%,' || C.WAREHOUSE_ID || ',%')";
                }
                else if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.Serverpart_IDS))
                {
                    // Service-area ids take priority over codes; only one of the two conditions is
                    // added.
                    WHERESQL += " AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPART B WHERE B.SERVERPART_ID IN (" + SafeNumberList(searchModel.SearchParameter.Serverpart_IDS) + ") AND ',' || A.SERVERPART_IDS || ',' LIKE '%,' || B.SERVERPART_ID || ',%')";
                }
                else if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.Serverpart_Codes))
                {
                    // Each code is quoted and embedded quotes are doubled, e.g. "A01,B02" becomes
                    // IN ('A01','B02'); this path also leaves out operation types 10, 13, 14 and
                    // 15.
                    WHERESQL += " AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPART B WHERE B.SERVERPART_CODE IN ('" + searchModel.SearchParameter.Serverpart_Codes.Replace("'", "''").Replace(",", "','") + "') AND ',' || A.SERVERPART_IDS || ',' LIKE '%,' || B.SERVERPART_ID || ',%') AND OPERATION_TYPE NOT IN (10,13,14,15)";
                }

                // A single exact state takes priority over the comma list in
                // BusinessProcess_StateSearch.
                if (searchModel.SearchParameter.BusinessProcess_State != null)
                {
                    // 3000 and 9000 are also the states that get SORTNUM 1 in the query, so by
                    // default they sort after the others.
                    if (searchModel.SearchParameter.BusinessProcess_State == 9000 || searchModel.SearchParameter.BusinessProcess_State == 3000) IsIncludePendState = true;

                    WHERESQL += " AND BUSINESSAPPROVAL_STATE = " + searchModel.SearchParameter.BusinessProcess_State;
                }
                else if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.BusinessProcess_StateSearch))
                {
                    // Contains is a substring test on the raw text, so any list containing "9000"
                    // or "3000" as text sets the flag.
                    IsIncludePendState = (searchModel.SearchParameter.BusinessProcess_StateSearch.Contains("9000") || searchModel.SearchParameter.BusinessProcess_StateSearch.Contains("3000"));

                    WHERESQL += " AND BUSINESSAPPROVAL_STATE IN (" + SafeNumberList(searchModel.SearchParameter.BusinessProcess_StateSearch) + ")";
                }

                // Each test below is a substring search on the caller's module id list. The
                // outcome is a list of operation types to hide, with optional exceptions for rows
                // not yet at state 2000.
                if (!string.IsNullOrWhiteSpace(ModuleGuid))
                {
                    string _OPERATION_TYPE = "";
                    string OTFileter = "";
                    string OT9Filter = "";
                    //出场批复
                    if (!ModuleGuid.Contains("60ee4604-0830-4056-931d-d1f7e111810c") && ModuleGuid.Contains("1d46081b-6ff8-44d5-9205-31c72bdb4328"))
                    {
                        _OPERATION_TYPE = "7";
                        //没有经理，只有店长，则过滤出场批复
                        OTFileter = "1";
                    }
                    //单据经理
                    else if (!ModuleGuid.Contains("60ee4604-0830-4056-931d-d1f7e111810c") && !ModuleGuid.Contains("1d46081b-6ff8-44d5-9205-31c72bdb4328"))
                    {
                        _OPERATION_TYPE = "7";
                    }
                    //单据审批
                    if (ModuleGuid.Contains("b0b63a75-56c9-4f1d-aacb-a26e62b47e3e") && !ModuleGuid.Contains("27109d64-63f9-4bb9-ab90-4c2c92296c73"))
                    {
                        // Appends with a comma only when a type is already present, giving "7,9"
                        // or just "9".
                        _OPERATION_TYPE += (_OPERATION_TYPE == "" ? "" : ",") + "9";
                        OT9Filter = "1";
                    }
                    else if (!ModuleGuid.Contains("b0b63a75-56c9-4f1d-aacb-a26e62b47e3e") && !ModuleGuid.Contains("27109d64-63f9-4bb9-ab90-4c2c92296c73"))
                    {
                        _OPERATION_TYPE += (_OPERATION_TYPE == "" ? "" : ",") + "9";
                    }

                    // When nothing was collected RoleWhereSQL stays empty, and the default rule
                    // further down is used instead.
                    if (_OPERATION_TYPE != "")
                    {
                        RoleWhereSQL = "Operation_Type not in (" + _OPERATION_TYPE + ")";
                        //有店长，没有经理，则过滤已执行的流程
                        if (OTFileter == "1")
                        {
                            RoleWhereSQL += " or (Operation_Type = 7 and BUSINESSAPPROVAL_STATE <> 2000)";
                        }
                        //有单据审批，没有单据经理，则过滤已执行的流程
                        if (OT9Filter == "1")
                        {
                            RoleWhereSQL += " or (Operation_Type = 9 and BUSINESSAPPROVAL_STATE <> 2000)";
                        }
                    }
                }

                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.BusinessProcess_StartDate))
                {
                    // Only the part before the first space is kept, so any time of day is dropped;
                    // DateTime.Parse throws on text it cannot read.
                    string BusinessProcess_StartDate = searchModel.SearchParameter.BusinessProcess_StartDate.Split(' ')[0];
                    // BUSINESS_STARTDATE is compared as a yyyyMMddHHmmss number, so the start day
                    // begins at 000000.
                    WHERESQL += " AND BUSINESS_STARTDATE >= " + DateTime.Parse(BusinessProcess_StartDate).ToString("yyyyMMddHHmmss");
                }

                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.BusinessProcess_EndDate))
                {
                    string BusinessProcess_EndDate = searchModel.SearchParameter.BusinessProcess_EndDate.Split(' ')[0];
                    // One day is added and a strict < is used, so the whole end day is included.
                    WHERESQL += " AND BUSINESS_STARTDATE < " + DateTime.Parse(BusinessProcess_EndDate).AddDays(1).ToString("yyyyMMddHHmmss");
                }
            }

            //查询业务流程信息
            string _SQL = @"SELECT A.*,',' || A.SERVERPARTSHOP_ID || ',' AS RELATE_SHOP,
                    CASE WHEN BUSINESSAPPROVAL_STATE IN (3000,9000) THEN 1 ELSE 0 END AS SORTNUM 
                FROM PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL A WHERE BUSINESSAPPROVAL_STATE > 0" + WHERESQL;

            // Every matching row is loaded. Paging happens only after the in-memory filter, so
            // TotalCount counts rows that pass the role rules.
            DataTable dt = objBUSINESSAPPROVAL.ExecuteDataTable(_SQL);

            // Stays null when no rows are loaded or no user is given; BindProcessModel then leaves
            // NextState null.
            List<APPROVALROUTEModel> RouteList = null;
            //根据人员权限进一步过滤
            if (dt.Rows.Count > 0)
            {
                // Default rule when the module ids gave no restriction: types below 11 pass. When
                // a user is given, rows whose APPOVED_IDS text equals that id exactly and whose
                // state is below 9000 also pass.
                if (RoleWhereSQL == "")
                {
                    //推送消息审批人没有权限限制
                    RoleWhereSQL = "Operation_Type < 11";
                    if (UserId != null) RoleWhereSQL += " or (APPOVED_IDS = '" + UserId + "' and BUSINESSAPPROVAL_STATE < 9000)";
                }
                //登录账号的权限过滤
                if (UserId != null)
                {
                    int? NextStateMark = null;
                    // Returns the user's route entries for the requested operation type and sets
                    // NextStateMark through the ref argument.
                    RouteList = APPROVALROUTEHelper.GetUserApprovalRoute(transaction, UserId.Value, Operation_Type, ref NextStateMark);
                    if (RouteList.Count > 0)
                    {
                        //查询业务审批环节是否针对门店
                        foreach (int operationType in RouteList.Select(o => o.OPERATION_TYPE).Distinct())
                        {
                            string StateList = RouteList.Where(o => o.OPERATION_TYPE == operationType).Select(o => o.APPROVALROUTE_STATE.ToString()).Aggregate((current, next) => current + ", " + next);
                            if (!string.IsNullOrWhiteSpace(StateList))
                            {
                                //开启门店审批设置、且出场只能授权销售
                                if (NextStateMark == 2000)
                                {
                                    List<USERAUTHORITYModel> UserAuths = USERAUTHORITYHelper.GetUSERAUTHORITYList(transaction, new SearchModel<USERAUTHORITYModel> { SearchParameter = new USERAUTHORITYModel { USER_ID = UserId }, PageIndex = 1, PageSize = 999999 });
                                    if (UserAuths.Count > 0)
                                    {
                                        string joinSQL = "";
                                        // Builds an OR of shop matches, e.g. authorised shops 5
                                        // and 8 give "RELATE_SHOP like '%,5,%' or RELATE_SHOP like
                                        // '%,8,%'".
                                        foreach (USERAUTHORITYModel UserAuth in UserAuths)
                                        {
                                            joinSQL += (joinSQL == "" ? "" : " or ") + "RELATE_SHOP like '%," + UserAuth.SERVERPARTSHOP_ID + ",%'";
                                        }

                                        // PendState 2 lets through every row of this type in the
                                        // authorised shops, whatever its state. Otherwise only
                                        // rows at a route state (plus 3000/9000 when requested)
                                        // that no one has approved yet pass.
                                        if (PendState == 2)
                                        {
                                            RoleWhereSQL += " or (Operation_Type = " + operationType + " and (" + joinSQL + "))";
                                        }
                                        else
                                        {
                                            RoleWhereSQL += " or (Operation_Type = " + operationType + " and BUSINESSAPPROVAL_STATE in (" + StateList + (IsIncludePendState ? ",3000,9000" : "") + ") and APPOVED_IDS is null and (" + joinSQL + "))";
                                        }
                                    }
                                    else
                                    {
                                        // With no shop authority this term adds only rows of other
                                        // types, so rows of this type must pass through some other
                                        // OR term.
                                        RoleWhereSQL += " or Operation_Type <> " + operationType;
                                    }
                                }
                                else
                                {
                                    //查询流程信息列表
                                    if (PendState == 2)
                                    {
                                        // Same split without the shop restriction: PendState 2
                                        // passes every row of the type; otherwise the state and
                                        // unapproved rules apply.
                                        RoleWhereSQL += " or Operation_Type = " + operationType;
                                    }
                                    else
                                    {
                                        RoleWhereSQL += " or (Operation_Type = " + operationType + " and BUSINESSAPPROVAL_STATE in (" + StateList + (IsIncludePendState ? ",3000,9000" : "") + ") and APPOVED_IDS is null)";
                                    }
                                }
                            }
                            else
                            {
                                // Reached when a type's state list text is blank; the term then
                                // admits only other operation types.
                                RoleWhereSQL += " or Operation_Type <> " + operationType;
                            }
                        }
                    }

                    // PendState 1 adds rows in which the user appears as an approver in the
                    // apply-approve records, plus rows the user submitted. Unless 3000/9000 were
                    // requested, the whole OR expression is then wrapped and states 0, 3000 and
                    // 9000 are removed from every term.
                    if (PendState == 1)
                    {
                        // Ids are taken from all loaded rows, before any in-memory filtering, so
                        // the approver lookup covers the full query result.
                        string _BUSINESSAPPROVAL_IDS = CommonHelper.JoinStrFromDataTable(dt, "BUSINESSAPPROVAL_ID");
                        //查询部门所属审批流程列表
                        List<APPLYAPPROVEModel> APPLYAPPROVEs = APPLYAPPROVEHelper.GetAPPLYAPPROVEList(transaction, new SearchModel<APPLYAPPROVEModel> { SearchParameter = new APPLYAPPROVEModel { TABLE_IDS = _BUSINESSAPPROVAL_IDS, STAFF_ID = UserId }, PageIndex = 1, PageSize = 999999 });
                        if (APPLYAPPROVEs.Count > 0)
                        {
                            // Adds a condition on BUSINESSAPPROVAL_ID built from the distinct
                            // TABLE_IDs found; it joins with " or " only when something is already
                            // present.
                            RoleWhereSQL += (RoleWhereSQL == "" ? "" : " or ") + HZQR.Common.Common.Common.GetInString("BUSINESSAPPROVAL_ID", APPLYAPPROVEs.Select(o => o.TABLE_ID.ToString()).Distinct().ToList());
                        }
                        //只查询当前审批人对应的流程信息
                        RoleWhereSQL += (RoleWhereSQL == "" ? "" : " or ") + "STAFF_ID = " + UserId;
                        // The parentheses matter: without them the AND would bind only to the last
                        // OR term.
                        if (!IsIncludePendState) RoleWhereSQL = "(" + RoleWhereSQL + ") and BUSINESSAPPROVAL_STATE not in (0,3000,9000)";
                    }
                    else if (PendState == 0)
                    {
                        //查看自己提交的流程信息
                        RoleWhereSQL += (RoleWhereSQL == "" ? "" : " or ") + "(STAFF_ID = " + UserId + " and BUSINESSAPPROVAL_STATE = 1000)";
                    }
                }

                //生成把数据对象的条件信息
                if (searchModel.keyWord != null)
                {
                    // Key is a comma list of column names; one value is searched in all of them
                    // with OR. Quotes in the value are doubled for the expression syntax.
                    if (!string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
                    {
                        string keyValue = searchModel.keyWord.Value == null ? null : searchModel.keyWord.Value.Replace("'", "''");
                        string[] key = searchModel.keyWord.Key.Split(',');
                        for (int i = 0; i < key.Length; i++)
                        {
                            // Matched case-insensitively and mapped to the table's description
                            // column.
                            if (key[i].ToUpper() == "BUSINESSPROCESS_DESC")
                            {
                                WHERESQLKey += (WHERESQLKey == "" ? "" : " or ") + "BUSINESSAPPROVAL_DESC like '%" + keyValue + "%'";
                            }
                            else
                            {
                                string columnName = key[i].Trim();
                                // Any other name is used only when the loaded table has that
                                // column; DataColumnCollection.Contains ignores case, and unknown
                                // names are skipped without error.
                                if (dt.Columns.Contains(columnName))
                                {
                                    // The name is put in brackets, where DataView expression
                                    // syntax needs a backslash before a closing bracket.
                                    WHERESQLKey += (WHERESQLKey == "" ? "" : " or ") + "[" + dt.Columns[columnName].ColumnName.Replace("]", "\\]") + "] like '%" + keyValue + "%'";
                                }
                            }
                        }
                    }
                }

                // Both parts must hold: e.g. keyword "X" and role "A or B" give "(X) and (A or
                // B)"; with no keyword the role part is used alone.
                if (RoleWhereSQL != "") WHERESQLKey = WHERESQLKey == "" ? RoleWhereSQL : "(" + WHERESQLKey + ") and (" + RoleWhereSQL + ")";

                if (WHERESQLKey != "") dt.DefaultView.RowFilter = WHERESQLKey;
                // A caller's sort string is uppercased and model property names are mapped to
                // columns. The default puts SORTNUM 0 rows first, then the latest end date and the
                // latest start date.
                dt.DefaultView.Sort = (!string.IsNullOrWhiteSpace(searchModel.SortStr) ? searchModel.SortStr.ToUpper().Replace("BUSINESSPROCESS_ENDDATE", "BUSINESS_ENDDATE").Replace("BUSINESSPROCESS_STARTDATE", "BUSINESS_STARTDATE").Replace("BUSINESSPROCESS_STATE", "BUSINESSAPPROVAL_STATE") : "SORTNUM,BUSINESS_ENDDATE desc,BUSINESS_STARTDATE desc");
                // Copies the filtered, sorted view into a new table so that counting and paging
                // see only the surviving rows in order.
                dt = dt.DefaultView.ToTable();
            }

            // Set before paging, so the caller receives the full filtered count.
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow dr in dt.Rows)
            {
                BusinessProcessModel businessProcessModel = new BusinessProcessModel();
                // ModuleGuid is "" when no search parameter was given; Contains on "" then finds
                // none of the ids.
                BindProcessModel(businessProcessModel, dr, ModuleGuid,RouteList);
                modelList.Add(businessProcessModel);
            }
            return modelList;
        }

        /// <summary>
        /// 过滤数字列表中的非法字符
        /// </summary>
        /// <param name="numberList">以逗号分隔的数字列表</param>
        /// <returns></returns>
        private static string SafeNumberList(string numberList)
        {
            // Removes every character that is not a digit, comma, hyphen or space, e.g. "7,9;x"
            // becomes "7,9"; null is returned as null.
            return numberList == null ? null : Regex.Replace(numberList, @"[^0-9,\- ]", "");
        }

        /// <summary>
        /// 绑定业务流程模型标记
        /// </summary>
        /// <param name="businessProcessModel">待更新模型</param>
        /// <param name="drBusinessProcess">数据信息</param>
        /// <param name="ModuleGuid">模块ID</param>
        public static void BindProcessModel(BusinessProcessModel businessProcessModel, DataRow drBusinessProcess, string ModuleGuid ,List<APPROVALROUTEModel> RouteList)
        {
            // Every column read below must exist in the row, or the indexer throws; rows from the
            // A.* query above supply them. Nullable numbers are set only when the column text is
            // not blank.
            if (!string.IsNullOrWhiteSpace(drBusinessProcess["BUSINESSAPPROVAL_ID"].ToString())) businessProcessModel.BusinessApproval_ID = drBusinessProcess["BUSINESSAPPROVAL_ID"].TryParseToInt();

            businessProcessModel.BusinessProcess_Name = drBusinessProcess["BusinessProcess_Name"].ToString();

            if (!string.IsNullOrWhiteSpace(drBusinessProcess["PROINST_ID"].ToString())) businessProcessModel.Proinst_ID = drBusinessProcess["PROINST_ID"].TryParseToInt();
            businessProcessModel.Operation_Type = drBusinessProcess["Operation_Type"].ToString();
            // Type 10 uses the approval id as the process id and takes the stored accept code.
            // Other types, apart from type 11, build the code as "<process id>-<type>", e.g.
            // process 345 of type 7 gives "345-7".
            if (businessProcessModel.Operation_Type == "10")
            {
                businessProcessModel.BusinessProcess_ID = drBusinessProcess["BUSINESSAPPROVAL_ID"].TryParseToInt();
                businessProcessModel.Accept_Code = drBusinessProcess["ACCEPT_CODE"].ToString();
            }
            else
            {
                businessProcessModel.BusinessProcess_ID = drBusinessProcess["BusinessProcess_ID"].TryParseToInt();
                if (businessProcessModel.Operation_Type == "11")
                {
                    businessProcessModel.Accept_Code = businessProcessModel.Accept_Code;
                }
                else
                {
                    businessProcessModel.Accept_Code = businessProcessModel.BusinessProcess_ID + "-" + businessProcessModel.Operation_Type;
                }
            }

            if (!string.IsNullOrWhiteSpace(drBusinessProcess["STAFF_ID"].ToString())) businessProcessModel.Staff_ID = drBusinessProcess["STAFF_ID"].TryParseToInt();
            businessProcessModel.Staff_Name = drBusinessProcess["STAFF_NAME"].ToString();
            if (drBusinessProcess["APPOVED_IDS"].ToString() != "") businessProcessModel.ApproveStaff_ID = drBusinessProcess["APPOVED_IDS"].TryParseToInt();
            businessProcessModel.ApproveStaff_Name = drBusinessProcess["APPOVED_NAME"].ToString();
            businessProcessModel.Serverpart_IDS = drBusinessProcess["SERVERPART_IDS"].ToString();
            if (!string.IsNullOrWhiteSpace(drBusinessProcess["Serverpart_ID"].ToString())) businessProcessModel.Serverpart_ID = drBusinessProcess["Serverpart_ID"].TryParseToInt();
            businessProcessModel.Serverpart_Name = drBusinessProcess["Serverpart_Name"].ToString();
            businessProcessModel.ServerpartShop_ID = drBusinessProcess["SERVERPARTSHOP_ID"].ToString();
            businessProcessModel.ServerpartShop_Name = drBusinessProcess["SERVERPARTSHOP_NAME"].ToString();

            if (!string.IsNullOrWhiteSpace(drBusinessProcess["BUSINESS_STARTDATE"].ToString())) businessProcessModel.BusinessProcess_StartDate = drBusinessProcess["BUSINESS_STARTDATE"].ToString().TranslateDateTime();

            if (!string.IsNullOrWhiteSpace(drBusinessProcess["BUSINESS_ENDDATE"].ToString())) businessProcessModel.BusinessProcess_EndDate = drBusinessProcess["BUSINESS_ENDDATE"].ToString().TranslateDateTime();

            if (!string.IsNullOrWhiteSpace(drBusinessProcess["BUSINESSAPPROVAL_STATE"].ToString())) businessProcessModel.BusinessProcess_State = drBusinessProcess["BUSINESSAPPROVAL_STATE"].TryParseToInt();
            businessProcessModel.BusinessProcess_Desc = drBusinessProcess["BUSINESSAPPROVAL_DESC"].ToString();
            businessProcessModel.RejectStaff_Name = drBusinessProcess["REJECTSTAFF_NAME"].ToString();
            businessProcessModel.Reject_Info = drBusinessProcess["REJECT_INFO"].ToString();
            // The default pending flag is 1 only for state 9000; types 7 and 8 override it below.
            businessProcessModel.PendState = (businessProcessModel.BusinessProcess_State == 9000 ? 1 : 0);
            if (drBusinessProcess["BILL_STATE"].ToString() != "") businessProcessModel.BillState = drBusinessProcess["BILL_STATE"].TryParseToInt();
            //登记出场
            if (businessProcessModel.Operation_Type == "7")
            {
                businessProcessModel.PendState = 1;
                switch (businessProcessModel.BusinessProcess_State)
                {
                    //根据登记出场审批权限判断当前环节的审批权限
                    case 2000:
                        if (ModuleGuid.Contains("60ee4604-0830-4056-931d-d1f7e111810c"))
                        {
                            businessProcessModel.PendState = 0;
                        }
                        break;
                    case 2010:
                        if (ModuleGuid.Contains("1d46081b-6ff8-44d5-9205-31c72bdb4328"))
                        {
                            businessProcessModel.PendState = 0;
                        }
                        break;
                    //无操作权限
                    default:
                        break;
                }
            }
            else if (businessProcessModel.Operation_Type == "8")
            {
                //根据审批出场审批权限判断当前环节的审批权限
                if (businessProcessModel.BusinessProcess_State == 2000)
                {
                    if (!ModuleGuid.Contains("27109d64-63f9-4bb9-ab90-4c2c92296c73")) businessProcessModel.PendState = 1;
                }
                else
                {
                    businessProcessModel.PendState = 1;
                }
            }

            //当前环节流转的下一个环节状态
            businessProcessModel.NextState = RouteList == null ? null : RouteList.AsEnumerable().FirstOrDefault(s => s.APPROVALROUTE_STATE == drBusinessProcess["BUSINESSAPPROVAL_STATE"].TryParseToInt(0))?.NEXT_STATE;
        }

        /// <summary>
        /// 获取业务流程明细
        /// </summary>
        /// <param name="transaction">事务处理类</param>
        /// <param name="BusinessProcessID">业务流程ID</param>
        /// <returns></returns>
        public static BusinessProcessModel GetBusinessProcessDetail(Transaction transaction, int BusinessProcessID, string AcceptCode)
        {
            // Always returns a model; when no record matches, all of its fields stay at their
            // defaults.
            BusinessProcessModel businessProcessModel = new BusinessProcessModel();
            SuperMap.RealEstate.FrameWork.Platform.Business.BUSINESSAPPROVAL objBUSINESSAPPROVAL = new SuperMap.RealEstate.FrameWork.Platform.Business.BUSINESSAPPROVAL(transaction);
            // Both the process id and the accept code take part in the lookup.
            objBUSINESSAPPROVAL.AddSearchParameter("BUSINESSPROCESS_ID", BusinessProcessID);
            objBUSINESSAPPROVAL.AddSearchParameter("ACCEPT_CODE", AcceptCode);
            if (objBUSINESSAPPROVAL.Search())
            {
                businessProcessModel.BusinessApproval_ID = objBUSINESSAPPROVAL.BUSINESSAPPROVAL_ID;
                businessProcessModel.BusinessProcess_ID = objBUSINESSAPPROVAL.BUSINESSPROCESS_ID;
                businessProcessModel.BusinessProcess_Name = objBUSINESSAPPROVAL.BUSINESSPROCESS_NAME;
                businessProcessModel.Proinst_ID = objBUSINESSAPPROVAL.PROINST_ID;
                businessProcessModel.Operation_Type = objBUSINESSAPPROVAL.Operation_Type.TryParseToString();
                // The accept code is rebuilt as "<process id>-<type>", not read from the record.
                businessProcessModel.Accept_Code = businessProcessModel.BusinessProcess_ID + "-" + businessProcessModel.Operation_Type;
                businessProcessModel.Staff_ID = objBUSINESSAPPROVAL.STAFF_ID;
                businessProcessModel.Staff_Name = objBUSINESSAPPROVAL.STAFF_NAME;
                businessProcessModel.ApproveStaff_Name = objBUSINESSAPPROVAL.APPOVED_NAME;
                businessProcessModel.Serverpart_ID = objBUSINESSAPPROVAL.SERVERPART_ID;
                businessProcessModel.Serverpart_Name = objBUSINESSAPPROVAL.SERVERPART_NAME;
                // Dates are converted only when present, leaving the model's dates null otherwise.
                if (objBUSINESSAPPROVAL.BUSINESS_STARTDATE != null) businessProcessModel.BusinessProcess_StartDate = objBUSINESSAPPROVAL.BUSINESS_STARTDATE.ToString().TranslateDateTime();
                if (objBUSINESSAPPROVAL.BUSINESS_ENDDATE != null) businessProcessModel.BusinessProcess_EndDate = objBUSINESSAPPROVAL.BUSINESS_ENDDATE.ToString().TranslateDateTime();
                businessProcessModel.BusinessProcess_State = objBUSINESSAPPROVAL.BUSINESSAPPROVAL_STATE;
                businessProcessModel.BusinessProcess_Desc = objBUSINESSAPPROVAL.BUSINESSAPPROVAL_DESC;
                businessProcessModel.RejectStaff_Name = objBUSINESSAPPROVAL.REJECTSTAFF_NAME;
                businessProcessModel.Reject_Info = objBUSINESSAPPROVAL.REJECT_INFO;
            }
            return businessProcessModel;
        }

        /// <summary>
        /// 删除业务流程流程
        /// </summary>
        /// <param name="transaction">事务处理类</param>
        /// <param name="BusinessProcessID">业务流程ID</param>
        /// <returns></returns>
        public static bool DeleteBusinessProcess(Transaction transaction, int BusinessProcessID, string AcceptCode)
        {
            // The result reflects only the update of the linked record; the approval row's own
            // Update result is not counted.
            bool isSuccess = false;
            SuperMap.RealEstate.FrameWork.Platform.Business.BUSINESSAPPROVAL objBUSINESSAPPROVAL = new SuperMap.RealEstate.FrameWork.Platform.Business.BUSINESSAPPROVAL(transaction);
            objBUSINESSAPPROVAL.AddSearchParameter("BUSINESSPROCESS_ID", BusinessProcessID);
            // The text after the first hyphen is used as the operation type, e.g. "345-6" gives
            // "6"; a code without a hyphen throws IndexOutOfRangeException.
            objBUSINESSAPPROVAL.AddSearchParameter("OPERATION_TYPE", AcceptCode.Split('-')[1]);
            if (objBUSINESSAPPROVAL.Search())
            {
                //修改业务流程为删除状态
                objBUSINESSAPPROVAL.BUSINESSAPPROVAL_STATE = 0;
                objBUSINESSAPPROVAL.Update();

                //业务流程类型为工作流程
                if (objBUSINESSAPPROVAL.Operation_Type == 6)
                {
                    if (objBUSINESSAPPROVAL.PROINST_ID != null)
                    {
                        SuperMap.RealEstate.WorkFlow.Instance.Business.ProInst objProInst = new SuperMap.RealEstate.WorkFlow.Instance.Business.ProInst(transaction);
                        objProInst.ProInst_ID = objBUSINESSAPPROVAL.PROINST_ID == null ? null : (long?)objBUSINESSAPPROVAL.PROINST_ID;
                        if (objProInst.Select())
                        {
                            // ProInst state 0 marks the linked workflow instance as deleted as
                            // well.
                            objProInst.ProInst_State = 0;
                            isSuccess = objProInst.Update();
                        }
                    }
                    else
                    {
                        SuperMap.RealEstate.HighWay.Running.Business.HIGHWAYPROINST objHIGHWAYPROINST = new SuperMap.RealEstate.HighWay.Running.Business.HIGHWAYPROINST(transaction);
                        objHIGHWAYPROINST.HIGHWAYPROINST_ID = objBUSINESSAPPROVAL.BUSINESSPROCESS_ID;
                        if (objHIGHWAYPROINST.Select())
                        {
                            // Next id 0 moves the highway instance off every active stage; the
                            // Update result is not captured here.
                            objHIGHWAYPROINST.HIGHWAYPROINST_NEXTID = 0;
                            objHIGHWAYPROINST.Update();
                        }
                    }
                }
                else
                {
                    // Other types are linked to a permission application that shares the process
                    // id; its state is set to 0.
                    SuperMap.RealEstate.FrameWork.Platform.Business.PERMISSIONAPPLY objPERMISSIONAPPLY = new SuperMap.RealEstate.FrameWork.Platform.Business.PERMISSIONAPPLY(transaction);
                    objPERMISSIONAPPLY.PERMISSIONAPPLY_ID = BusinessProcessID;
                    if (objPERMISSIONAPPLY.Select())
                    {
                        objPERMISSIONAPPLY.PERMISSIONAPPLY_STATE = 0;
                        isSuccess = objPERMISSIONAPPLY.Update();
                    }
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// 推送消息
        /// </summary>
        /// <param name="transaction">事务处理类</param>
        /// <param name="MessageType">消息类型</param>
        /// <param name="MessageTitle">标题</param>
        /// <param name="MessageContent">内容</param>
        /// <param name="messageModel">消息推送信息</param>
        /// <param name="businessapprovalModel">业务流程信息</param>
        public static bool SendMessage(Transaction transaction, int MessageType, string MessageTitle, string MessageContent, string TableName, MESSAGEModel messageModel, BUSINESSAPPROVALModel businessapprovalModel)
        {
            // Fills the caller's model in place. Sender and recipient are both the approval's
            // staff member; SendMessage returns the SynchroMESSAGE result.
            messageModel.MESSAGE_TYPE = MessageType;
            messageModel.MESSAGE_TITLE = MessageTitle;
            messageModel.MESSAGE_CONTENT = MessageContent;
            messageModel.TABLE_ID = businessapprovalModel.BUSINESSPROCESS_ID;
            messageModel.TABLE_NAME = TableName;
            messageModel.SENDSTAFF_ID = businessapprovalModel.STAFF_ID;
            messageModel.SENDSTAFF_NAME = businessapprovalModel.STAFF_NAME;
            // Send and operate times are local DateTime.Now strings in the current culture's
            // format.
            messageModel.SEND_DATE = DateTime.Now.ToString();
            messageModel.RECSTAFF_ID = businessapprovalModel.STAFF_ID;
            messageModel.RECSTAFF_NAME = businessapprovalModel.STAFF_NAME;
            messageModel.MESSAGE_STATE = 1;
            messageModel.OPERATE_DATE = DateTime.Now.ToString();
            messageModel.ACCEPT_CODE = businessapprovalModel.ACCEPT_CODE;
            return MESSAGEHelper.SynchroMESSAGE(transaction, messageModel);
        }

        /// <summary>
        /// 生成商品业务流程
        /// </summary>
        /// <param name="transaction">事务处理类</param>
        /// <param name="FailureString">失败原因</param>
        /// <param name="ProinstName">工作流名称</param>
        /// <param name="UserId">处理人</param>
        /// <returns></returns>
        public static bool CreateCommodityProInst(Transaction transaction, ref string FailureString, string ProinstName, int UserId, int OperateType, int ServerpartId, string ServerpartShopIds, List<SaleCommodityModel> CommodityList, List<RTQCProinstModel> RTQCProinstList)
        {
            // Stays false when the user or the service area is missing, or when the commodity
            // upload fails; FailureString names the user in both lookup failures.
            bool isSuccess = false;
            SuperMap.RealEstate.FrameWork.Platform.Business.USER objUSER = new SuperMap.RealEstate.FrameWork.Platform.Business.USER(transaction);
            SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART objSERVERPART = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction);
            objUSER.USER_ID = UserId;
            objSERVERPART.SERVERPART_ID = ServerpartId;
            if (objUSER.Select() && objSERVERPART.Select())
            {
                SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldEnum objFieldEnum = new SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldEnum(transaction);
                // The service area's province code is resolved through the field-enum dictionary;
                // the value stays "" when the lookup fails.
                objFieldEnum.FieldEnum_ID = objSERVERPART.PROVINCE_CODE;
                string _Province_Code = "";
                if (objFieldEnum.Select())
                {
                    _Province_Code = objFieldEnum.FieldEnum_Value;
                }

                SuperMap.RealEstate.HighWay.Running.Business.HIGHWAYPROINST objHIGHWAYPROINST = new SuperMap.RealEstate.HighWay.Running.Business.HIGHWAYPROINST(transaction);
                // Accept_Code holds the operation code; 100100 is described as a new commodity and
                // any other value as an edit.
                objHIGHWAYPROINST.Accept_Code = OperateType.ToString();
                objHIGHWAYPROINST.Dept_ID = objSERVERPART.SERVERPART_ID;
                objHIGHWAYPROINST.Dept_Name = objSERVERPART.SERVERPART_NAME;
                objHIGHWAYPROINST.Staff_Id = objUSER.USER_ID;
                objHIGHWAYPROINST.Staff_Name = objUSER.USER_NAME;
                objHIGHWAYPROINST.HIGHWAYPROINST_CREATEDATE = DateTime.Now;
                // A new instance starts at stage 2000, and ApproveCommodityProInst compares
                // requested stages against this value.
                objHIGHWAYPROINST.HIGHWAYPROINST_NEXTID = 2000;//下一流程固定为审核阶段

                string _OperationDesc = (OperateType == 100100 ? "新增商品" : "信息修改");
                string _Op_ServerpartShopName = "";
                // Shop short names are grouped so each appears once; blank names are skipped, e.g.
                // names A and B give "A,B【新增商品】" for code 100100.
                DataTable _Accept_ServerpartShops = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP(transaction).ExecuteDataTable("SELECT SHOPSHORTNAME FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP WHERE SERVERPARTSHOP_ID IN (" + SafeNumberList(ServerpartShopIds) + ") GROUP BY SHOPSHORTNAME");
                foreach (DataRow dr in _Accept_ServerpartShops.Rows)
                {
                    if (!string.IsNullOrEmpty(dr[0].ToString())) _Op_ServerpartShopName += (_Op_ServerpartShopName == "" ? "" : ",") + dr[0].ToString();
                }
                objHIGHWAYPROINST.HIGHWAYPROINST_DESC = _Op_ServerpartShopName + "【" + _OperationDesc + "】";
                // The instance row is inserted before the upload; HIGHWAYPROINST_ID is read after
                // Insert, and the .Value below throws if it is still null.
                objHIGHWAYPROINST.Insert();

                BUSINESSAPPROVALModel businessapprovalModel = new BUSINESSAPPROVALModel();
                //工作流ID作为对应的业务流程ID
                businessapprovalModel.BUSINESSPROCESS_ID = objHIGHWAYPROINST.HIGHWAYPROINST_ID;
                //操作类型为生成工作流程
                businessapprovalModel.OPERATION_TYPE = 6;
                //业务流程名
                businessapprovalModel.BUSINESSPROCESS_NAME = objHIGHWAYPROINST.HIGHWAYPROINST_DESC;
                //受理号
                businessapprovalModel.ACCEPT_CODE = businessapprovalModel.OPERATION_TYPE + "-" + objHIGHWAYPROINST.Accept_Code;
                //服务站ID
                businessapprovalModel.SERVERPART_ID = objHIGHWAYPROINST.Dept_ID;
                // The single service-area id doubles as the id list, so the comma-wrapped LIKE
                // matching in GetBusinessProcessList finds it.
                businessapprovalModel.SERVERPART_IDS = objHIGHWAYPROINST.Dept_ID.TryParseToString();
                businessapprovalModel.SERVERPART_NAME = objHIGHWAYPROINST.Dept_Name;
                //受理人ID
                businessapprovalModel.STAFF_ID = objHIGHWAYPROINST.Staff_Id;
                //受理人
                businessapprovalModel.STAFF_NAME = objHIGHWAYPROINST.Staff_Name;
                //申请时间
                businessapprovalModel.BUSINESS_STARTDATE = objHIGHWAYPROINST.HIGHWAYPROINST_CREATEDATE.ToString();
                //业务状态为当前流程环节
                businessapprovalModel.BUSINESSAPPROVAL_STATE = objHIGHWAYPROINST.HIGHWAYPROINST_NEXTID;
                businessapprovalModel.BUSINESSAPPROVAL_DESC = objHIGHWAYPROINST.HIGHWAYPROINST_DESC;

                // Commodities are linked to the new instance id; the approval record, opinion,
                // progress row and message below are written only when this returns true.
                isSuccess = SaleCommodityHelper.UploadBusinessCommodity(transaction, ref FailureString, objUSER.BUSINESSMAN_ID, objHIGHWAYPROINST.HIGHWAYPROINST_ID.Value, ServerpartShopIds, CommodityList, RTQCProinstList);

                if (isSuccess)
                {
                    // Writes the approval record at state 2000; its return value is not checked.
                    BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, businessapprovalModel);
                    //将申请意见添加到实例驳回意见中
                    SuperMap.RealEstate.HighWay.Running.Business.ACTINSTOPINION objACTINSTOPINION = new SuperMap.RealEstate.HighWay.Running.Business.ACTINSTOPINION(transaction);
                    objACTINSTOPINION.HIGHWAYPROINST_ID = objHIGHWAYPROINST.HIGHWAYPROINST_ID;
                    // Type 1000 with mark 1000 records the application itself as the first
                    // opinion.
                    objACTINSTOPINION.APPROVED_TYPE = 1000;
                    objACTINSTOPINION.STAFF_ID = objUSER.USER_ID;
                    objACTINSTOPINION.STAFF_NAME = objUSER.USER_NAME;
                    objACTINSTOPINION.APPROVED_STAFF = objUSER.USER_NAME; ;
                    objACTINSTOPINION.APPROVED_INFO = _OperationDesc + "申请";
                    objACTINSTOPINION.APPROVED_DATE = DateTime.Now;
                    objACTINSTOPINION.APPROVED_MARK = 1000;
                    objACTINSTOPINION.APPROVED_NAME = "申请";
                    objACTINSTOPINION.APPROVED_DESC = "申请业务：" + objHIGHWAYPROINST.HIGHWAYPROINST_DESC;

                    objACTINSTOPINION.Insert();

                    //将申请数据加到审批进度状况信息表中
                    SuperMap.RealEstate.HighWay.Running.Business.APPROVED objAPPROVED = new SuperMap.RealEstate.HighWay.Running.Business.APPROVED(transaction);
                    objAPPROVED.HIGHWAYPROINST_ID = objHIGHWAYPROINST.HIGHWAYPROINST_ID;
                    objAPPROVED.Approved_Type = 1000;
                    objAPPROVED.Approved_Info = _OperationDesc + "申请";
                    objAPPROVED.APPROVED_STAFFID = objUSER.USER_ID;
                    objAPPROVED.Approved_Staff = objUSER.USER_NAME;
                    objAPPROVED.Approved_Date = DateTime.Now;
                    objAPPROVED.Approved_Mark = 2000;
                    objAPPROVED.Approved_Name = _OperationDesc + "申请";

                    // Hours since the instance was created, rounded to 6 decimals; it is close to
                    // zero for the application entry.
                    objAPPROVED.TIME_EFFICIENCY = (DateTime.Now - objHIGHWAYPROINST.HIGHWAYPROINST_CREATEDATE.Value).TotalHours.Round(6);
                    objAPPROVED.Insert();

                    // A confirmation to the applicant, who is both sender and recipient, with
                    // process state 1000.
                    MESSAGEModel messageModel = new MESSAGEModel();
                    messageModel.MESSAGE_TYPE = 1000;
                    messageModel.MESSAGE_TITLE = "商品申请提交";
                    messageModel.MESSAGE_CONTENT = "您申请的 " + objHIGHWAYPROINST.HIGHWAYPROINST_DESC + " 业务已提交成功";
                    messageModel.TABLE_ID = objHIGHWAYPROINST.HIGHWAYPROINST_ID;
                    messageModel.TABLE_NAME = "HIGHWAY_RUNNING.T_HIGHWAYPROINST";
                    messageModel.SENDSTAFF_ID = objHIGHWAYPROINST.Staff_Id;
                    messageModel.SENDSTAFF_NAME = objHIGHWAYPROINST.Staff_Name;
                    messageModel.SEND_DATE = DateTime.Now.ToString();
                    messageModel.RECSTAFF_ID = objHIGHWAYPROINST.Staff_Id;
                    messageModel.RECSTAFF_NAME = objHIGHWAYPROINST.Staff_Name;
                    messageModel.MESSAGE_STATE = 1;
                    messageModel.OPERATE_DATE = DateTime.Now.ToString();
                    messageModel.ACCEPT_CODE = businessapprovalModel.ACCEPT_CODE;
                    messageModel.BUSINESSPROCESS_STATE = 1000;
                    MESSAGEHelper.SynchroMESSAGE(transaction, messageModel);
                }
            }
            else
            {
                FailureString = "用户信息不存在！";
            }
            return isSuccess;
        }

        /// <summary>
        /// 审批商品业务流程
        /// </summary>
        /// <param name="transaction">事务处理类</param>
        /// <param name="FailureString">失败原因</param>
        /// <param name="HighwayProinstId">高速路工作流实例ID</param>
        /// <param name="UserId">用户ID</param>
        /// <param name="ApproveInfo">审核意见</param>
        /// <param name="ApproveType">审核类型，0：驳回 1：同意</param>
        /// <param name="ApproveState">审核状态</param>
        /// <returns></returns>
        public static bool ApproveCommodityProInst(Transaction transaction, ref string FailureString, int HighwayProinstId, int UserId, string ApproveInfo, int ApproveType, int ApproveState)
        {
            // Stays false when the user or instance is missing, a stage check fails, or the
            // approval sync fails.
            bool isSuccess = false;
            SuperMap.RealEstate.FrameWork.Platform.Business.USER objUSER = new SuperMap.RealEstate.FrameWork.Platform.Business.USER(transaction);
            objUSER.USER_ID = UserId;
            SuperMap.RealEstate.HighWay.Running.Business.HIGHWAYPROINST objHIGHWAYPROINST = new SuperMap.RealEstate.HighWay.Running.Business.HIGHWAYPROINST(transaction);
            objHIGHWAYPROINST.HIGHWAYPROINST_ID = HighwayProinstId;
            if (objUSER.Select() && objHIGHWAYPROINST.Select())
            {
                // Resolved only for EndProinst, which runs when the final stage 9000 is approved;
                // it stays "" when either lookup fails.
                string _Province_Code = "";
                SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART objSERVERPART = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction);
                objSERVERPART.SERVERPART_ID = objHIGHWAYPROINST.Dept_ID;
                if (objSERVERPART.Select())
                {
                    SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldEnum objFieldEnum = new SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldEnum(transaction);
                    objFieldEnum.FieldEnum_ID = objSERVERPART.PROVINCE_CODE;
                    if (objFieldEnum.Select())
                    {
                        _Province_Code = objFieldEnum.FieldEnum_Value;
                    }
                }

                // Chooses the same description text as CreateCommodityProInst, from the instance's
                // stored code.
                string _OperationDesc = (objHIGHWAYPROINST.Accept_Code == "100100" ? "新增商品" : "信息修改");
                switch (ApproveType)
                {
                    //驳回
                    case 0:
                        //判断当前环节是否已经变更
                        if (objHIGHWAYPROINST.HIGHWAYPROINST_NEXTID <= ApproveState)
                        {
                            FailureString = "当前环节已变更，请刷新后再操作！";
                            return isSuccess;
                        }
                        objHIGHWAYPROINST.HIGHWAYPROINST_NEXTID = ApproveState;

                        if (objHIGHWAYPROINST.Update())
                        {
                            SearchModel<BUSINESSAPPROVALModel> Search = new SearchModel<BUSINESSAPPROVALModel>();
                            Search.SearchParameter = new BUSINESSAPPROVALModel { OPERATION_TYPE = 6, BUSINESSPROCESS_ID = objHIGHWAYPROINST.HIGHWAYPROINST_ID, ACCEPT_CODE = "6-" + objHIGHWAYPROINST.Accept_Code };
                            int _TotalCount = 0;
                            // Takes the first approval row for this instance and code; an empty
                            // result throws ArgumentOutOfRangeException.
                            BUSINESSAPPROVALModel businessapprovalModel = BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALList(transaction, ref _TotalCount, Search)[0];
                            businessapprovalModel.BUSINESSAPPROVAL_STATE = ApproveState;
                            //同步业务审批流程状态
                            if (isSuccess = BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, businessapprovalModel))
                            {
                                //记录订单审批意见
                                SuperMap.RealEstate.HighWay.Running.Business.ACTINSTOPINION objACTINSTOPINION = new SuperMap.RealEstate.HighWay.Running.Business.ACTINSTOPINION(transaction);
                                objACTINSTOPINION.HIGHWAYPROINST_ID = objHIGHWAYPROINST.HIGHWAYPROINST_ID;
                                // 9999 marks a rejection in both the opinion and the progress
                                // records.
                                objACTINSTOPINION.APPROVED_TYPE = 9999;
                                objACTINSTOPINION.STAFF_ID = objUSER.USER_ID;
                                objACTINSTOPINION.STAFF_NAME = objUSER.USER_NAME;
                                objACTINSTOPINION.APPROVED_STAFF = objUSER.USER_NAME;
                                objACTINSTOPINION.APPROVED_INFO = ApproveInfo;
                                objACTINSTOPINION.APPROVED_DATE = DateTime.Now;
                                objACTINSTOPINION.APPROVED_MARK = 1000;
                                objACTINSTOPINION.APPROVED_NAME = "驳回";
                                objACTINSTOPINION.APPROVED_DESC = "驳回业务：" + objHIGHWAYPROINST.HIGHWAYPROINST_DESC;
                                objACTINSTOPINION.Insert();

                                //更新审批进度状况信息
                                SuperMap.RealEstate.HighWay.Running.Business.APPROVED objAPPROVED = new SuperMap.RealEstate.HighWay.Running.Business.APPROVED(transaction);
                                objAPPROVED.HIGHWAYPROINST_ID = objHIGHWAYPROINST.HIGHWAYPROINST_ID;
                                objAPPROVED.Approved_Type = 9999;
                                objAPPROVED.Approved_Info = ApproveInfo;
                                objAPPROVED.APPROVED_STAFFID = objUSER.USER_ID;
                                objAPPROVED.Approved_Staff = objUSER.USER_NAME;
                                objAPPROVED.Approved_Date = DateTime.Now;
                                objAPPROVED.Approved_Mark = 2000;
                                objAPPROVED.Approved_Name = "驳回";

                                objAPPROVED.TIME_EFFICIENCY = (DateTime.Now - objHIGHWAYPROINST.HIGHWAYPROINST_CREATEDATE.Value).TotalHours.Round(6);
                                objAPPROVED.Insert();

                                // Tells the applicant that the request was rejected, with process
                                // state 3000.
                                MESSAGEModel messageModel = new MESSAGEModel();
                                messageModel.MESSAGE_TYPE = 1000;
                                messageModel.MESSAGE_TITLE = _OperationDesc + "驳回";
                                messageModel.MESSAGE_CONTENT = "您申请的 " + objHIGHWAYPROINST.HIGHWAYPROINST_DESC + " 业务已驳回";
                                messageModel.TABLE_ID = objHIGHWAYPROINST.HIGHWAYPROINST_ID;
                                messageModel.TABLE_NAME = "HIGHWAY_RUNNING.T_HIGHWAYPROINST";
                                messageModel.SENDSTAFF_ID = objHIGHWAYPROINST.Staff_Id;
                                messageModel.SENDSTAFF_NAME = objHIGHWAYPROINST.Staff_Name;
                                messageModel.SEND_DATE = DateTime.Now.ToString();
                                messageModel.RECSTAFF_ID = objHIGHWAYPROINST.Staff_Id;
                                messageModel.RECSTAFF_NAME = objHIGHWAYPROINST.Staff_Name;
                                messageModel.MESSAGE_STATE = 1;
                                messageModel.OPERATE_DATE = DateTime.Now.ToString();
                                messageModel.ACCEPT_CODE = businessapprovalModel.ACCEPT_CODE;
                                messageModel.BUSINESSPROCESS_STATE = 3000;
                                MESSAGEHelper.SynchroMESSAGE(transaction, messageModel);

                                SuperMap.RealEstate.HighWay.Running.Business.ACTINSTOPINION objACTINSTOPINION1 = new SuperMap.RealEstate.HighWay.Running.Business.ACTINSTOPINION(transaction);
                                // Finds opinions recorded at the stage being returned to; the
                                // newest one decides who receives the pending-approval notice.
                                DataTable dtACTINSTOPINFO = objACTINSTOPINION1.FillDataTable("WHERE HIGHWAYPROINST_ID = " + objHIGHWAYPROINST.HIGHWAYPROINST_ID + " AND APPROVED_TYPE = " + ApproveState);
                                if (dtACTINSTOPINFO.Rows.Count > 0)
                                {
                                    DataRow[] drACTINSTOPINFO = dtACTINSTOPINFO.Select("", "APPROVED_DATE desc");
                                    // The same message object is refilled rather than recreated,
                                    // so every field the first message set is overwritten here.
                                    messageModel.MESSAGE_TYPE = 2000;
                                    messageModel.MESSAGE_TITLE = "业务待审批";
                                    messageModel.MESSAGE_CONTENT = objHIGHWAYPROINST.Staff_Name + "申请的 " + objHIGHWAYPROINST.HIGHWAYPROINST_DESC + " 业务已驳回";
                                    messageModel.TABLE_ID = objHIGHWAYPROINST.HIGHWAYPROINST_ID;
                                    messageModel.TABLE_NAME = "HIGHWAY_RUNNING.T_HIGHWAYPROINST";
                                    messageModel.SENDSTAFF_ID = objUSER.USER_ID;
                                    messageModel.SENDSTAFF_NAME = objUSER.USER_NAME;
                                    messageModel.SEND_DATE = DateTime.Now.ToString();
                                    messageModel.RECSTAFF_ID = drACTINSTOPINFO[0]["STAFF_ID"].TryParseToInt();
                                    messageModel.RECSTAFF_NAME = drACTINSTOPINFO[0]["STAFF_NAME"].ToString();
                                    messageModel.MESSAGE_STATE = 1;
                                    messageModel.OPERATE_DATE = DateTime.Now.ToString();
                                    messageModel.ACCEPT_CODE = businessapprovalModel.ACCEPT_CODE;
                                    messageModel.BUSINESSPROCESS_STATE = 2000;
                                    MESSAGEHelper.SynchroMESSAGE(transaction, messageModel);
                                }
                            }
                        }
                        break;
                    //同意
                    case 1:
                        //判断当前环节是否已经变更
                        if (objHIGHWAYPROINST.HIGHWAYPROINST_NEXTID >= ApproveState)
                        {
                            FailureString = "当前环节已变更，请刷新后再操作！";
                            return isSuccess;
                        }
                        // The stage being approved is kept, because the opinion and progress
                        // records are typed by it rather than by the new stage.
                        int _NextId = objHIGHWAYPROINST.HIGHWAYPROINST_NEXTID.Value;
                        objHIGHWAYPROINST.HIGHWAYPROINST_NEXTID = ApproveState;
                        if (objHIGHWAYPROINST.Update())
                        {
                            SearchModel<BUSINESSAPPROVALModel> Search = new SearchModel<BUSINESSAPPROVALModel>();
                            Search.SearchParameter = new BUSINESSAPPROVALModel { OPERATION_TYPE = 6, BUSINESSPROCESS_ID = objHIGHWAYPROINST.HIGHWAYPROINST_ID, ACCEPT_CODE = "6-" + objHIGHWAYPROINST.Accept_Code };
                            int _TotalCount = 0;
                            BUSINESSAPPROVALModel businessapprovalModel = BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALList(transaction, ref _TotalCount, Search)[0];
                            businessapprovalModel.BUSINESSAPPROVAL_STATE = ApproveState;
                            //同步业务审批流程状态
                            if (isSuccess = BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, businessapprovalModel))
                            {
                                //记录订单审批意见
                                SuperMap.RealEstate.HighWay.Running.Business.ACTINSTOPINION objACTINSTOPINION = new SuperMap.RealEstate.HighWay.Running.Business.ACTINSTOPINION(transaction);
                                objACTINSTOPINION.HIGHWAYPROINST_ID = objHIGHWAYPROINST.HIGHWAYPROINST_ID;
                                objACTINSTOPINION.APPROVED_TYPE = _NextId;
                                objACTINSTOPINION.STAFF_ID = objUSER.USER_ID;
                                objACTINSTOPINION.STAFF_NAME = objUSER.USER_NAME;
                                objACTINSTOPINION.APPROVED_STAFF = objUSER.USER_NAME;
                                objACTINSTOPINION.APPROVED_INFO = ApproveInfo;
                                objACTINSTOPINION.APPROVED_DATE = DateTime.Now;
                                objACTINSTOPINION.APPROVED_MARK = 1000;
                                objACTINSTOPINION.APPROVED_NAME = "审批";
                                objACTINSTOPINION.APPROVED_DESC = "审批业务：" + objHIGHWAYPROINST.HIGHWAYPROINST_DESC;
                                objACTINSTOPINION.Insert();

                                //更新审批进度状况信息
                                SuperMap.RealEstate.HighWay.Running.Business.APPROVED objAPPROVED = new SuperMap.RealEstate.HighWay.Running.Business.APPROVED(transaction);
                                objAPPROVED.HIGHWAYPROINST_ID = objHIGHWAYPROINST.HIGHWAYPROINST_ID;
                                // Narrowed to short; stage values such as 2000 or 3000 fit.
                                objAPPROVED.Approved_Type = (short)_NextId;
                                objAPPROVED.Approved_Info = ApproveInfo;
                                objAPPROVED.APPROVED_STAFFID = objUSER.USER_ID;
                                objAPPROVED.Approved_Staff = objUSER.USER_NAME;
                                objAPPROVED.Approved_Date = DateTime.Now;
                                objAPPROVED.Approved_Mark = 2000;
                                objAPPROVED.Approved_Name = "审批";

                                objAPPROVED.TIME_EFFICIENCY = (DateTime.Now - objHIGHWAYPROINST.HIGHWAYPROINST_CREATEDATE.Value).TotalHours.Round(6);

                                objAPPROVED.Insert();

                                MESSAGEModel messageModel = new MESSAGEModel();
                                messageModel.MESSAGE_TYPE = 1000;
                                messageModel.MESSAGE_TITLE = _OperationDesc + "审批";
                                messageModel.MESSAGE_CONTENT = "您申请的 " + objHIGHWAYPROINST.HIGHWAYPROINST_DESC + " 业务已审批成功";
                                messageModel.TABLE_ID = objHIGHWAYPROINST.HIGHWAYPROINST_ID;
                                messageModel.TABLE_NAME = "HIGHWAY_RUNNING.T_HIGHWAYPROINST";
                                messageModel.SENDSTAFF_ID = objHIGHWAYPROINST.Staff_Id;
                                messageModel.SENDSTAFF_NAME = objHIGHWAYPROINST.Staff_Name;
                                messageModel.SEND_DATE = DateTime.Now.ToString();
                                messageModel.RECSTAFF_ID = objHIGHWAYPROINST.Staff_Id;
                                messageModel.RECSTAFF_NAME = objHIGHWAYPROINST.Staff_Name;
                                messageModel.MESSAGE_STATE = 1;
                                messageModel.OPERATE_DATE = DateTime.Now.ToString();
                                messageModel.ACCEPT_CODE = businessapprovalModel.ACCEPT_CODE;
                                // Tells the applicant that a stage was approved, with process
                                // state 2000, whatever the new stage is.
                                messageModel.BUSINESSPROCESS_STATE = 2000;
                                MESSAGEHelper.SynchroMESSAGE(transaction, messageModel);

                                //记录工作流状态 以及 操作申请单据的审批状态
                                if (ApproveState == 9000)
                                {
                                    // Only the final stage 9000 ends the instance, passing its
                                    // code and the resolved province code.
                                    HIGHWAYPROINSTHelper.EndProinst(transaction, HighwayProinstId, objHIGHWAYPROINST.Accept_Code, _Province_Code);
                                }
                            }
                        }
                        break;
                }
            }
            else
            {
                FailureString = "用户信息不存在！";
            }
            return isSuccess;
        }
    }
}
