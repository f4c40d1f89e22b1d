/*
 * Reads, saves, soft-deletes and moves through an approval workflow the rows of
 * SELLER_STORAGE.T_RTGOODSAUTOTYPE, with every query running on the Transaction the caller passes
 * in. The list method filters on the server with an optional WHERE clause, then filters by
 * keyword, sorts and pages in memory. BindDataRowToModel is the one place a row becomes a model,
 * and every reader uses it. SynchroRTGOODSAUTOTYPE is the single write path: it updates a row when
 * the model's ID exists and inserts a row with a sequence-drawn ID when the model has no ID. The
 * apply, approve and reject methods move a business-approval record between states taken from
 * approval routes and write a log entry for each step. At the states that end or reject the flow,
 * they rewrite the linked rows through GetRTGOODSAUTOTYPEDetailBy and SynchroRTGOODSAUTOTYPE.
 */
using System;
using System.Data;
using System.Collections.Generic;
using SuperMap.RealEstate.ServiceModel;
using AlsaRen.Common.Model;
using AlsaRen.Common.Model.Seller;
using SuperMap.RealEstate.Seller.Storage.Business;

using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod.Seller
{
    /// <summary>
    /// RTGOODSAUTOTYPEHelper
    /// </summary>
    public class RTGOODSAUTOTYPEHelper
    {
        /// <summary>
        /// 获取RTGOODSAUTOTYPEList
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<RTGOODSAUTOTYPEModel> GetRTGOODSAUTOTYPEList(Transaction transaction, ref int TotalCount, SearchModel<RTGOODSAUTOTYPEModel> searchModel)
        {
            // Holds only the rows of the requested page, while TotalCount reports the count before
            // paging.
            List<RTGOODSAUTOTYPEModel> rtgoodsautotypeModelList = new List<RTGOODSAUTOTYPEModel>();
            // whereSQL is the server-side filter built from SearchParameter; _whereSQL is a
            // separate DataView RowFilter expression built from the keyword.
            string whereSQL = "";
            string _whereSQL = "";
            if (searchModel.SearchParameter != null)
            {
                // An empty result means no condition, so the WHERE keyword is added only when
                // there is text to follow it.
                whereSQL = OperationDataHelper<RTGOODSAUTOTYPEModel>.GetWhereSQL(searchModel.SearchParameter, QueryType: searchModel.QueryType);
                if (whereSQL != "")
                {
                    whereSQL = " WHERE " + whereSQL;
                }
            }

            // Every row that passes the server filter is loaded, because the keyword filter, the
            // sort and the paging below all work on this in-memory table.
            DataTable dt = new SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_RTGOODSAUTOTYPE" + whereSQL,null);

            // keyWord.Key is a comma-separated list of column names, and keyWord.Value is matched
            // with LIKE against any of those columns.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] keys = searchModel.keyWord.Key.Split(',');
                // Doubling single quotes keeps the value inside the quoted literal of the
                // RowFilter expression. A null value concatenates as empty text, which gives like
                // '%%'.
                string keyValue = searchModel.keyWord.Value == null ? null : searchModel.keyWord.Value.Replace("'", "''");
                foreach (string key in keys)
                {
                    string columnName = key.Trim();
                    // Names that are not columns of the loaded table are skipped. If no name
                    // matches, _whereSQL stays empty and no keyword filter is applied.
                    if (!dt.Columns.Contains(columnName))
                    {
                        continue;
                    }
                    // Conditions are joined with OR. For example, Key "STAFF_NAME,
                    // RTGOODSAUTOTYPE_DESC" with Value "ab" gives [STAFF_NAME] like '%ab%' or
                    // [RTGOODSAUTOTYPE_DESC] like '%ab%'. Backslash and closing bracket are
                    // escaped for DataColumn expression syntax.
                    _whereSQL += (_whereSQL == "" ? "" : " or ") + "[" + dt.Columns[columnName].ColumnName.Replace("\\", "\\\\").Replace("]", "\\]") + "] like '%" + keyValue + "%'";
                }
            }
            if (_whereSQL != "")
            {
                dt.DefaultView.RowFilter = _whereSQL;
            }
            // SortStr is applied as DataView.Sort, so it must use that syntax, for example
            // "OPERATE_DATE DESC", and must name existing columns.
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies the filtered, sorted view into a new table, so both the count and the
            // paging see rows in view order.
            dt = dt.DefaultView.ToTable();
            // The count is taken after the keyword filter but before paging, so callers can
            // compute the number of pages.
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow dr in dt.Rows)
            {
                RTGOODSAUTOTYPEModel rtgoodsautotypeModel = new RTGOODSAUTOTYPEModel();
                BindDataRowToModel(dr, rtgoodsautotypeModel);
                rtgoodsautotypeModelList.Add(rtgoodsautotypeModel);
            }
            return rtgoodsautotypeModelList;
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="drRTGOODSAUTOTYPE">DataRow</param>
        /// <param name="rtgoodsautotypeModel">RTGOODSAUTOTYPEModel</param>
        public static void BindDataRowToModel(DataRow drRTGOODSAUTOTYPE, RTGOODSAUTOTYPEModel rtgoodsautotypeModel)
        {
            // Numeric and date columns are copied only when their text is non-empty, so DBNull
            // leaves the model property unchanged. Every column named here must exist in the row,
            // or the DataRow indexer throws; the callers use SELECT * for that reason.
            if (drRTGOODSAUTOTYPE["RTGOODSAUTOTYPE_ID"].ToString() != "")
            {
                rtgoodsautotypeModel.RTGOODSAUTOTYPE_ID = drRTGOODSAUTOTYPE["RTGOODSAUTOTYPE_ID"].TryParseToInt();
            }
            if (drRTGOODSAUTOTYPE["GOODSAUTOTYPE_ID"].ToString() != "")
            {
                rtgoodsautotypeModel.GOODSAUTOTYPE_ID = drRTGOODSAUTOTYPE["GOODSAUTOTYPE_ID"].TryParseToInt();
            }
            if (drRTGOODSAUTOTYPE["SELLERCOMMODITY_ID"].ToString() != "")
            {
                rtgoodsautotypeModel.SELLERCOMMODITY_ID = drRTGOODSAUTOTYPE["SELLERCOMMODITY_ID"].TryParseToInt();
            }
            if (drRTGOODSAUTOTYPE["WAREHOUSE_ID"].ToString() != "")
            {
                rtgoodsautotypeModel.WAREHOUSE_ID = drRTGOODSAUTOTYPE["WAREHOUSE_ID"].TryParseToInt();
            }
            if (drRTGOODSAUTOTYPE["APPROVE_STATUS"].ToString() != "")
            {
                // The two status columns are parsed as short, unlike the ID columns, which are
                // parsed as int.
                rtgoodsautotypeModel.APPROVE_STATUS = drRTGOODSAUTOTYPE["APPROVE_STATUS"].TryParseToShort();
            }
            if (drRTGOODSAUTOTYPE["RTGOODSAUTOTYPE_STATUS"].ToString() != "")
            {
                rtgoodsautotypeModel.RTGOODSAUTOTYPE_STATUS = drRTGOODSAUTOTYPE["RTGOODSAUTOTYPE_STATUS"].TryParseToShort();
            }
            if (drRTGOODSAUTOTYPE["STAFF_ID"].ToString() != "")
            {
                rtgoodsautotypeModel.STAFF_ID = drRTGOODSAUTOTYPE["STAFF_ID"].TryParseToInt();
            }
            // DBNull.ToString() gives an empty string, so STAFF_NAME and RTGOODSAUTOTYPE_DESC come
            // back as "" rather than null when the column is empty.
            rtgoodsautotypeModel.STAFF_NAME = drRTGOODSAUTOTYPE["STAFF_NAME"].ToString();
            if (drRTGOODSAUTOTYPE["OPERATE_DATE"].ToString() != "")
            {
                rtgoodsautotypeModel.OPERATE_DATE = drRTGOODSAUTOTYPE["OPERATE_DATE"].TryParseToDateTime();
            }
            rtgoodsautotypeModel.RTGOODSAUTOTYPE_DESC = drRTGOODSAUTOTYPE["RTGOODSAUTOTYPE_DESC"].ToString();
            if (drRTGOODSAUTOTYPE["BUSINESSAPPROVAL_ID"].ToString() != "")
            {
                rtgoodsautotypeModel.BUSINESSAPPROVAL_ID = drRTGOODSAUTOTYPE["BUSINESSAPPROVAL_ID"].TryParseToInt();
            }

        }

        /// <summary>
        /// 获取RTGOODSAUTOTYPE详细信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="RTGOODSAUTOTYPEId"></param>
        /// <returns></returns>
        public static RTGOODSAUTOTYPEModel GetRTGOODSAUTOTYPEDetail(Transaction transaction, int RTGOODSAUTOTYPEId)
        {
            // The method returns a new model even when no row has this ID; in that case no field
            // is bound, so callers must check its ID rather than test the model for null.
            RTGOODSAUTOTYPEModel rtgoodsautotypeModel = new RTGOODSAUTOTYPEModel();
            DataTable dtRTGOODSAUTOTYPE = new SELLERPROINST(transaction).ExecuteDataTable(string.Format("SELECT * FROM SELLER_STORAGE.T_RTGOODSAUTOTYPE WHERE RTGOODSAUTOTYPE_ID ={0}", RTGOODSAUTOTYPEId), null);
            if (dtRTGOODSAUTOTYPE.Rows.Count > 0)
            {
                BindDataRowToModel(dtRTGOODSAUTOTYPE.Rows[0], rtgoodsautotypeModel);
            }
            return rtgoodsautotypeModel;
        }

        /// <summary>
        /// 获取RTGOODSAUTOTYPE详细信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BUSINESSAPPROVAL_ID"></param>
        /// <returns></returns>
        public static List<RTGOODSAUTOTYPEModel> GetRTGOODSAUTOTYPEDetailBy(Transaction transaction, int BUSINESSAPPROVAL_ID)
        {
            List<RTGOODSAUTOTYPEModel> rtgoodsautotypeModelList = new List<RTGOODSAUTOTYPEModel>();
            // Returns every row linked to the approval record, whatever its
            // RTGOODSAUTOTYPE_STATUS, so the approve and reject paths update every item of a
            // submission.
            DataTable dtRTGOODSAUTOTYPE = new SELLERPROINST(transaction).ExecuteDataTable(string.Format("SELECT * FROM SELLER_STORAGE.T_RTGOODSAUTOTYPE WHERE BUSINESSAPPROVAL_ID ={0}", BUSINESSAPPROVAL_ID), null);
            foreach (DataRow dr in dtRTGOODSAUTOTYPE.Rows)
            {
                RTGOODSAUTOTYPEModel rtgoodsautotypeModel = new RTGOODSAUTOTYPEModel();
                BindDataRowToModel(dr, rtgoodsautotypeModel);
                rtgoodsautotypeModelList.Add(rtgoodsautotypeModel);
            }
            return rtgoodsautotypeModelList;
        }
        /// <summary>
        /// 新增或更新RTGOODSAUTOTYPE
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="rtgoodsautotypeModel"></param>
        /// <param name="updateStatus"></param>
        /// <returns></returns>
        public static bool SynchroRTGOODSAUTOTYPE(Transaction transaction, RTGOODSAUTOTYPEModel rtgoodsautotypeModel, bool updateStatus = false)
        {
            // success is never changed, so the method returns false only when it is given an ID
            // that no row has, and true after the statement runs in all other cases.
            bool success = true;
            string excuteSQL = "";
            // Columns in exceptThisColsUpdate are left out of the generated SQL; fieldRelational
            // stays empty, so no field mapping is passed.
            List<string> exceptThisColsUpdate = new List<string>();
            Dictionary<string, string> fieldRelational = new Dictionary<string, string>();

            string tablename = "SELLER_STORAGE.T_RTGOODSAUTOTYPE";
            string primarykey = "RTGOODSAUTOTYPE_ID";
            string seqname = "SEQ_RTGOODSAUTOTYPE";
            SELLERPROINST sELLERPROINSTBusiness = new SELLERPROINST(transaction);
            // Unless updateStatus is true, APPROVE_STATUS is excluded, so ordinary saves cannot
            // change approval. The same list is also passed to the insert call below.
            if (!updateStatus)
            {
                exceptThisColsUpdate.Add("APPROVE_STATUS");
            }
            if (rtgoodsautotypeModel.RTGOODSAUTOTYPE_ID != null)
            {
                // This one WHERE clause serves both the existence check and the generated UPDATE.
                string whereUpdate = " WHERE RTGOODSAUTOTYPE_ID = " + rtgoodsautotypeModel.RTGOODSAUTOTYPE_ID;
                if (sELLERPROINSTBusiness.ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_RTGOODSAUTOTYPE" + whereUpdate, null).Rows.Count > 0)
                {
                    // Mode 1 asks the SQL builder for an update statement restricted by
                    // whereUpdate.
                    excuteSQL = OperationDataHelper<RTGOODSAUTOTYPEModel>.GetTableExcuteSQL(rtgoodsautotypeModel, 1, tablename, primarykey, seqname, fieldRelational, exceptThisColsUpdate, whereUpdate);
                }
                else
                {
                    // There is no insert fallback: a model whose ID is not in the table is not
                    // written at all.
                    return false;
                }
            }
            else
            {
                // New rows always start with APPROVE_STATUS 0 and RTGOODSAUTOTYPE_STATUS 1,
                // overriding whatever the caller set.
                rtgoodsautotypeModel.APPROVE_STATUS = 0;
                rtgoodsautotypeModel.RTGOODSAUTOTYPE_STATUS = 1;
                // The ID comes from the SEQ_RTGOODSAUTOTYPE sequence through an Oracle NEXTVAL
                // FROM DUAL query. It is written into the caller's model before mode 0 builds the
                // insert, so the caller can read the new ID after the call.
                DataTable dtInsPrimArr = sELLERPROINSTBusiness.ExecuteDataTable("SELECT " + seqname + ".NEXTVAL FROM DUAL");
                rtgoodsautotypeModel.RTGOODSAUTOTYPE_ID = dtInsPrimArr.Rows[0][0].TryParseToInt();
                excuteSQL = OperationDataHelper<RTGOODSAUTOTYPEModel>.GetTableExcuteSQL(rtgoodsautotypeModel, 0, tablename, primarykey, seqname, fieldRelational, exceptThisColsUpdate);
            }

            // The affected-row count is not read, so a statement that changes nothing still
            // returns true.
            sELLERPROINSTBusiness.ExecuteNonQuery(excuteSQL);
            return success;
        }

        /// <summary>
        /// 删除RTGOODSAUTOTYPE
        /// </summary>
        /// <param name="transaction">Transaction</param>
        /// <param name="RTGOODSAUTOTYPEIds">RTGOODSAUTOTYPEIds</param>
        /// <returns></returns>
        public static bool DeleteRTGOODSAUTOTYPE(Transaction transaction, string RTGOODSAUTOTYPEIds)
        {
            // Marks rows as removed by setting RTGOODSAUTOTYPE_STATUS to 0; it does not delete
            // them. It returns true only when at least one row changes.
            bool success = false;
            if (!string.IsNullOrEmpty(RTGOODSAUTOTYPEIds))
            {
                List<string> idList = new List<string>();
                foreach (string id in RTGOODSAUTOTYPEIds.Split(','))
                {
                    int parsedId;
                    // Only pieces that parse as int are kept, and their re-formatted text goes
                    // into the IN list. For example, "3, x,5" updates IDs 3 and 5, and a null,
                    // empty or fully unparsable input returns false without a query.
                    if (int.TryParse(id.Trim(), out parsedId))
                    {
                        idList.Add(parsedId.ToString());
                    }
                }
                if (idList.Count > 0)
                {
                    string sql = "UPDATE SELLER_STORAGE.T_RTGOODSAUTOTYPE SET RTGOODSAUTOTYPE_STATUS = 0 WHERE RTGOODSAUTOTYPE_ID IN( " + string.Join(",", idList) + ")";
                    success = new SELLERPROINST(transaction).ExecuteNonQuery(sql) > 0;
                }
            }
            return success;
        }
        /// <summary>
        /// 报审
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool ApplyRTGoodsAutoTypeProinst(Transaction transaction, RTGoodsAutoTypeProinstModel model)
        {
            // A null list returns false; an empty list still saves the approval record and returns
            // true.
            if (model.RtGoodsAutoTypeList != null)
            {
                // The accept code joins operation type and process ID with a hyphen; for example,
                // 5 and 34 give "5-34".
                model.BusinessApprovalModel.ACCEPT_CODE = string.Format("{0}-{1}", model.BusinessApprovalModel.OPERATION_TYPE, model.BusinessApprovalModel.BUSINESSPROCESS_ID);
                // Dates are stored as DateTime.Now.ToString(), so their text follows the current
                // culture.
                model.BusinessApprovalModel.BUSINESS_STARTDATE = DateTime.Now.ToString();
                // A submission puts the approval record into state 2000, the state that approval
                // routes are then looked up from.
                model.BusinessApprovalModel.BUSINESSAPPROVAL_STATE = 2000;
                // The approval record is saved before the items so that each item can be linked to
                // the BUSINESSAPPROVAL_ID the model holds after this save.
                bool success_BUSINESSAPPROVAL = BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, model.BusinessApprovalModel);
                if (success_BUSINESSAPPROVAL)
                {
                    foreach (RTGOODSAUTOTYPEModel item in model.RtGoodsAutoTypeList)
                    {
                        item.BUSINESSAPPROVAL_ID = model.BusinessApprovalModel.BUSINESSAPPROVAL_ID;
                        // Each item is saved with updateStatus false. Items without an ID are
                        // inserted with approve status 0 and status 1. The result is not checked,
                        // so an item with an unknown ID is left unwritten and the method still
                        // returns true.
                        SynchroRTGOODSAUTOTYPE(transaction, item);
                    }
                    return success_BUSINESSAPPROVAL;
                }
            }
            return false;
        }
        /// <summary>
        /// 审批
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="businessApprovalID"></param>
        /// <param name="curProinstState"></param>
        /// <param name="approveedInfo"></param>
        /// <param name="approveedStaffId"></param>
        /// <param name="approveedStaffName"></param>
        /// <param name="nextStaffId"></param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        public static bool ApproveRTGoodsAutoTypeProinst(Transaction transaction, int businessApprovalID, int curProinstState, string approveedInfo, int? approveedStaffId, string approveedStaffName, int? nextStaffId, ref string errorMsg)
        {
            // The flow is: load the approval record, check its state, find the route for the
            // caller's state, then either finish the flow or assign the next approvers. Each
            // failure sets errorMsg and returns false before anything is saved.
            BUSINESSAPPROVALModel bUSINESSAPPROVALModel = BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALDetail(transaction, businessApprovalID);
            if (bUSINESSAPPROVALModel != null && bUSINESSAPPROVALModel.BUSINESSAPPROVAL_ID != null)
            {
                // curProinstState is the state the caller last saw. If the record has already
                // moved past it, approval stops. For example, a record at 2000 passes with caller
                // state 2000, but a record at 4000 fails with caller state 2000.
                if (!(bUSINESSAPPROVALModel.BUSINESSAPPROVAL_STATE > curProinstState))
                {
                    // The log entry is built first; its name is filled in from the route found
                    // below.
                    APPLYAPPROVEModel APPLYAPPROVEModel = new APPLYAPPROVEModel
                    {
                        TABLE_ID = bUSINESSAPPROVALModel.BUSINESSAPPROVAL_ID,
                        TABLE_NAME = "SELLER_STORAGE.T_RTGOODSAUTOTYPE",
                        APPLYAPPROVE_TYPE = curProinstState,
                        APPLYAPPROVE_INFO = approveedInfo,
                        APPLYAPPROVE_DATE = DateTime.Now.ToString(),
                        STAFF_ID = approveedStaffId,
                        STAFF_NAME = approveedStaffName
                    };
                    // Routes are matched on operation type, the caller's state and
                    // APPROVALROUTE_VALID 1. Only the first match is used.
                    SearchModel<APPROVALROUTEModel> searchModel = new SearchModel<APPROVALROUTEModel>
                    {
                        SearchParameter = new APPROVALROUTEModel
                        {
                            OPERATION_TYPE = bUSINESSAPPROVALModel.OPERATION_TYPE,
                            APPROVALROUTE_STATE = curProinstState,
                            APPROVALROUTE_VALID = 1
                        }
                    };
                    List<APPROVALROUTEModel> aPPROVALROUTEModelList = APPROVALROUTEHelper.GetAPPROVALROUTEList(transaction, searchModel);
                    if (aPPROVALROUTEModelList.Count > 0)
                    {
                        APPLYAPPROVEModel.APPLYAPPROVE_NAME = aPPROVALROUTEModelList[0].APPROVALROUTE_NAME;
                        // The new state is the route's NEXT_STATE. In the branch that reports a
                        // missing next step, this change is never saved.
                        bUSINESSAPPROVALModel.BUSINESSAPPROVAL_STATE = aPPROVALROUTEModelList[0].NEXT_STATE;
                        // When the next state is 9000, the record gets an end date and every
                        // linked item gets APPROVE_STATUS 1. That write is possible only because
                        // updateStatus is passed as true.
                        if (aPPROVALROUTEModelList[0].NEXT_STATE == 9000)
                        {
                            bUSINESSAPPROVALModel.BUSINESS_ENDDATE = DateTime.Now.ToString();
                            BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, bUSINESSAPPROVALModel);
                            APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, APPLYAPPROVEModel);
                            List<RTGOODSAUTOTYPEModel> rtgoodsautotypeModelList = RTGOODSAUTOTYPEHelper.GetRTGOODSAUTOTYPEDetailBy(transaction, businessApprovalID);
                            foreach (RTGOODSAUTOTYPEModel rtgoodsautotypeModel in rtgoodsautotypeModelList)
                            {
                                rtgoodsautotypeModel.APPROVE_STATUS = 1;
                                SynchroRTGOODSAUTOTYPE(transaction, rtgoodsautotypeModel, true);
                            }
                        }
                        else
                        {
                            // An explicit next approver takes priority. If that user is not found,
                            // the record is still saved, but it keeps its previous approver
                            // fields.
                            if (nextStaffId != null)
                            {
                                USERModel userModel = USERHelper.GetUSERDetail(transaction, nextStaffId.Value);
                                if (userModel != null && userModel.USER_ID != null)
                                {
                                    bUSINESSAPPROVALModel.APPOVED_IDS = userModel.USER_ID.ToString();
                                    bUSINESSAPPROVALModel.APPOVED_NAME = userModel.USER_NAME;
                                }
                                BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, bUSINESSAPPROVALModel);
                                APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, APPLYAPPROVEModel);
                            }
                            else
                            {
                                // Without a chosen next approver, every user in the record's
                                // UserList becomes an approver as comma lists; for example, users
                                // 7 "A" and 9 "B" give "7,9" and "A,B".
                                if (bUSINESSAPPROVALModel.UserList != null && bUSINESSAPPROVALModel.UserList.Count > 0)
                                {
                                    bUSINESSAPPROVALModel.APPOVED_IDS = "";
                                    bUSINESSAPPROVALModel.APPOVED_NAME = "";
                                    foreach (USERModel userModel in bUSINESSAPPROVALModel.UserList)
                                    {
                                        bUSINESSAPPROVALModel.APPOVED_IDS += (bUSINESSAPPROVALModel.APPOVED_IDS == "" ? "" : ",") + userModel.USER_ID.ToString();
                                        bUSINESSAPPROVALModel.APPOVED_NAME += (bUSINESSAPPROVALModel.APPOVED_NAME == "" ? "" : ",") + userModel.USER_NAME;
                                    }
                                    BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, bUSINESSAPPROVALModel);
                                    APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, APPLYAPPROVEModel);
                                }
                                else
                                {
                                    errorMsg = "下一环节信息不存在，请配置后再审批！";
                                    return false;
                                }
                            }
                        }
                    }
                    else
                    {
                        errorMsg = "业务环节信息不存在，请配置后再审批！";
                        return false;
                    }
                }
                else
                {
                    errorMsg = "流程环节已发生变化，请重新打开流程！";
                    return false;
                }
            }
            else
            {
                errorMsg = "流程信息不存在，请刷新后再操作！";
                return false;
            }
            return true;
        }
        /// <summary>
        /// 驳回
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="businessApprovalID"></param>
        /// <param name="approveedStaffId"></param>
        /// <param name="approveedStaffName"></param>
        /// <param name="approveedInfo"></param>
        /// <param name="targetProinstState"></param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        public static bool RejectRTGoodsAutoTypeProinst(Transaction transaction, int businessApprovalID, int? approveedStaffId, string approveedStaffName, string approveedInfo, int targetProinstState, ref string errorMsg)
        {
            // Returns false with errorMsg when the record is missing, is already at 9000, or is
            // already at 3000. In every other case it returns true, even if the save fails.
            BUSINESSAPPROVALModel bUSINESSAPPROVALModel = BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALDetail(transaction, businessApprovalID);
            if (bUSINESSAPPROVALModel != null && bUSINESSAPPROVALModel.BUSINESSAPPROVAL_ID != null)
            {
                if (bUSINESSAPPROVALModel.BUSINESSAPPROVAL_STATE == 9000)
                {
                    errorMsg = "流程已办结，无法进行此操作！";
                    return false;
                }
                if (bUSINESSAPPROVALModel.BUSINESSAPPROVAL_STATE == 3000)
                {
                    errorMsg = "流程已驳回，请勿重复操作！";
                    return false;
                }
                // The route is looked up with operation type 12 and the current state before the
                // state is changed, so its name labels the step being rejected. The log entry
                // below reads its name without a null check.
                APPROVALROUTEModel aPPROVALROUTEModel = APPROVALROUTEHelper.GetAPPROVALROUTEDetail(transaction, null, 12, bUSINESSAPPROVALModel.BUSINESSAPPROVAL_STATE, 1);
                // A target of 1000 rejects the whole submission: the record goes to 3000, gets an
                // end date and loses its approvers, and each linked item gets
                // RTGOODSAUTOTYPE_STATUS 0, the same mark DeleteRTGOODSAUTOTYPE sets.
                if (targetProinstState == 1000)
                {
                    bUSINESSAPPROVALModel.BUSINESS_ENDDATE = DateTime.Now.ToString();
                    bUSINESSAPPROVALModel.BUSINESSAPPROVAL_STATE = 3000;
                    bUSINESSAPPROVALModel.APPOVED_IDS = "";
                    bUSINESSAPPROVALModel.APPOVED_NAME = "";
                    List<RTGOODSAUTOTYPEModel> rtgoodsautotypeModelList = RTGOODSAUTOTYPEHelper.GetRTGOODSAUTOTYPEDetailBy(transaction, businessApprovalID);
                    foreach (RTGOODSAUTOTYPEModel rtgoodsautotypeModel in rtgoodsautotypeModelList)
                    {
                        rtgoodsautotypeModel.RTGOODSAUTOTYPE_STATUS = 0;
                        // The item is saved with updateStatus false, so its APPROVE_STATUS is left
                        // as it was.
                        SynchroRTGOODSAUTOTYPE(transaction, rtgoodsautotypeModel);
                    }
                }
                else
                {
                    // Any other target sends the record back to that state. Approvers are restored
                    // from the newest log entry of that state, found by sorting on date descending
                    // within a single 9999-row page.
                    bUSINESSAPPROVALModel.BUSINESSAPPROVAL_STATE = targetProinstState;
                    SearchModel<APPLYAPPROVEModel> searchModel = new SearchModel<APPLYAPPROVEModel>
                    {
                        SearchParameter = new APPLYAPPROVEModel
                        {
                            TABLE_ID = bUSINESSAPPROVALModel.BUSINESSAPPROVAL_ID,
                            TABLE_NAME = "SELLER_STORAGE.T_RTGOODSAUTOTYPE",
                            APPLYAPPROVE_TYPE = targetProinstState
                        },
                        PageIndex = 1,
                        PageSize = 9999,
                        SortStr = "APPLYAPPROVE_DATE desc"
                    };
                    List<APPLYAPPROVEModel> aPPLYAPPROVEModelList = APPLYAPPROVEHelper.GetAPPLYAPPROVEList(transaction, searchModel);
                    // If no earlier log entry exists for the target state, the record keeps its
                    // current approvers.
                    if (aPPLYAPPROVEModelList.Count > 0)
                    {
                        bUSINESSAPPROVALModel.APPOVED_IDS = aPPLYAPPROVEModelList[0].STAFF_ID.ToString();
                        bUSINESSAPPROVALModel.APPOVED_NAME = aPPLYAPPROVEModelList[0].STAFF_NAME;
                    }
                }
                // The rejecting staff name and reason are recorded on both paths before the save.
                bUSINESSAPPROVALModel.REJECTSTAFF_NAME = approveedStaffName;
                bUSINESSAPPROVALModel.REJECT_INFO = approveedInfo;
                bool success_BUSINESSAPPROVAL = BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, bUSINESSAPPROVALModel);
                if (success_BUSINESSAPPROVAL)
                {
                    // The reject log entry is written only when the approval record saved. Its
                    // type is 3000, and its name is the route name followed by the reject suffix.
                    APPLYAPPROVEModel addAPPLYAPPROVEModel = new APPLYAPPROVEModel
                    {
                        TABLE_ID = bUSINESSAPPROVALModel.BUSINESSAPPROVAL_ID,
                        TABLE_NAME = "SELLER_STORAGE.T_RTGOODSAUTOTYPE",
                        APPLYAPPROVE_TYPE = 3000,
                        APPLYAPPROVE_NAME = aPPROVALROUTEModel.APPROVALROUTE_NAME + "驳回",
                        APPLYAPPROVE_INFO = approveedInfo,
                        APPLYAPPROVE_DATE = DateTime.Now.ToString(),
                        STAFF_ID = approveedStaffId,
                        STAFF_NAME = approveedStaffName
                    };
                    APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, addAPPLYAPPROVEModel);
                }
            }
            else
            {
                errorMsg = "流程信息不存在，请刷新后再操作！";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when any row, in any status and including those marked 0, references the
        /// given GOODSAUTOTYPE_ID.
        /// </summary>
        public static bool CheckRtGoodsAutoType(Transaction transaction, int goodsAutoTypeId)
        {
            string tsql = string.Format("SELECT * FROM SELLER_STORAGE.T_RTGOODSAUTOTYPE WHERE GOODSAUTOTYPE_ID={0}", goodsAutoTypeId);
            DataTable dt = new SELLERPROINST(transaction).ExecuteDataTable(tsql);
            return dt.Rows.Count > 0;
        }

        /// <summary>
        /// 检查该商品是否已经在某个
        /// </summary>
        public static bool CheckIsExistGoods(Transaction transaction,int? goodsAutoTypeId, int? SellerCommodityId)
        {
            // Returns true when any row, in any status, pairs this commodity with this type.
            string tsql = string.Format("SELECT RTGOODSAUTOTYPE_ID FROM SELLER_STORAGE.T_RTGOODSAUTOTYPE WHERE  SELLERCOMMODITY_ID={0} AND GOODSAUTOTYPE_ID={1}", SellerCommodityId, goodsAutoTypeId);
            DataTable dt = new SELLERPROINST(transaction).ExecuteDataTable(tsql);
            return dt.Rows.Count > 0;
        }
    }
}
