/*
 * Reads, filters, pages, loads in detail, saves and logically deletes rows of
 * PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL, mapping each row to a BUSINESSAPPROVALModel. The list
 * query builds a SQL WHERE clause from the search model and runs it. It then applies the keyword
 * filter, the sort and the paging in memory, and maps every row through BindDataRowToModel. The
 * detail query uses the same mapping, then adds user-type labels to names, the approval history,
 * the current route step and a list of earlier steps. SynchroBUSINESSAPPROVAL inserts or updates
 * depending on whether the model has an id. GetBUSINESSAPPROVALS builds models from
 * BusinessProcess records instead of this table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.ServiceModel;
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using AlsaRen.Common.GeneralMethod;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class BUSINESSAPPROVALHelper
    {
        /// <summary>
        /// 获取BUSINESSAPPROVAL列表
        /// </summary>
        public static List<BUSINESSAPPROVALModel> GetBUSINESSAPPROVALList(Transaction transaction, SearchModel<BUSINESSAPPROVALModel> searchModel)
        {
            // The count is only needed by the overload; it is thrown away here.
            int TotalCount = 0;
            return GetBUSINESSAPPROVALList(transaction, ref TotalCount, searchModel);
        }

        /// <summary>
        /// 获取BUSINESSAPPROVAL列表
        /// </summary>
        public static List<BUSINESSAPPROVALModel> GetBUSINESSAPPROVALList(Transaction transaction, ref int TotalCount, SearchModel<BUSINESSAPPROVALModel> searchModel)
        {
            List<BUSINESSAPPROVALModel> modelList = new List<BUSINESSAPPROVALModel>();
            string sqlwhere = "";
            string keywhere = "";
            if (searchModel.SearchParameter != null)
            {
                // GetWhereSQL is told to skip these property names because they are ranges, comma
                // lists or values filled in outside the table, and the code below turns them into
                // clauses by hand; SynchroBUSINESSAPPROVAL leaves the same names out of the saved
                // columns.
                sqlwhere = OperationDataHelper<BUSINESSAPPROVALModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "BUSINESS_STARTDATE", "BUSINESS_ENDDATE" ,"OPERATION_TYPES", "BUSINESS_STARTDATE_Start", "BUSINESS_STARTDATE_End", "BUSINESS_ENDDATE_Start", "BUSINESS_ENDDATE_End" ,"BUSINESSAPPROVAL_STATES", "EFFECTIVE_DATE_Start", "EFFECTIVE_DATE_End", "BUSINESSAPPROVAL_NAME"}); // 获取SQL查询条件
                // The WHERE keyword is added only when GetWhereSQL produced a condition, so an
                // empty search leaves sqlwhere empty.
                if (sqlwhere != "")
                {
                    sqlwhere = " WHERE " + sqlwhere;
                }

                // Each extra clause below checks whether sqlwhere is still empty, so it opens with
                // WHERE if it is first and joins with AND otherwise.
                if (searchModel.SearchParameter.OPERATION_TYPES.TryParseToString() != "")
                {
                    // GetSafeNumberList keeps only the entries that parse as numbers, so an input
                    // such as " '1', 2 ,x" becomes OPERATION_TYPE IN (1,2).
                    sqlwhere += ((sqlwhere == "") ? " WHERE " : " AND ") + "OPERATION_TYPE IN (" + GetSafeNumberList(searchModel.SearchParameter.OPERATION_TYPES.TryParseToString()) + ")";
                }

                // Dates are stored as 14-digit yyyyMMddHHmmss numbers, so a start day becomes
                // yyyyMMdd followed by 000000 and is compared as a number; DateTime.Parse throws
                // if the text is not a date.
                if (searchModel.SearchParameter.BUSINESS_STARTDATE_Start.TryParseToString() != "")
                {
                    sqlwhere += ((sqlwhere == "") ? " WHERE " : " AND ") + "BUSINESS_STARTDATE >= " + DateTime.Parse(searchModel.SearchParameter.BUSINESS_STARTDATE_Start).ToString("yyyyMMdd") + "000000";
                }

                if (searchModel.SearchParameter.BUSINESS_STARTDATE_End.TryParseToString() != "")
                {
                    // The end bound gets 240000 after the day, so any stored time on that day (at
                    // most 235959) still passes the <= test.
                    sqlwhere += ((sqlwhere == "") ? " WHERE " : " AND ") + "BUSINESS_STARTDATE <= " + DateTime.Parse(searchModel.SearchParameter.BUSINESS_STARTDATE_End).ToString("yyyyMMdd") + "240000";
                }

                if (searchModel.SearchParameter.BUSINESS_ENDDATE_Start.TryParseToString() != "")
                {
                    sqlwhere += ((sqlwhere == "") ? " WHERE " : " AND ") + "BUSINESS_ENDDATE >= " + DateTime.Parse(searchModel.SearchParameter.BUSINESS_ENDDATE_Start).ToString("yyyyMMdd") + "000000";
                }

                if (searchModel.SearchParameter.BUSINESS_ENDDATE_End.TryParseToString() != "")
                {
                    sqlwhere += ((sqlwhere == "") ? " WHERE " : " AND ") + "BUSINESS_ENDDATE <= " + DateTime.Parse(searchModel.SearchParameter.BUSINESS_ENDDATE_End).ToString("yyyyMMdd") + "240000";
                }

                // Same number-list filtering as OPERATION_TYPES, applied to the state column.
                if (searchModel.SearchParameter.BUSINESSAPPROVAL_STATES.TryParseToString() != "") // 业务审核状态@1
                {
                    sqlwhere += ((sqlwhere == "") ? " WHERE " : " AND ") + "BUSINESSAPPROVAL_STATE IN (" + GetSafeNumberList(searchModel.SearchParameter.BUSINESSAPPROVAL_STATES.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.EFFECTIVE_DATE_Start.TryParseToString() != "")
                {
                    sqlwhere += ((sqlwhere == "") ? " WHERE " : " AND ") + "EFFECTIVE_DATE >= " + DateTime.Parse(searchModel.SearchParameter.EFFECTIVE_DATE_Start).ToString("yyyyMMdd") + "000000";
                }
                if (searchModel.SearchParameter.EFFECTIVE_DATE_End.TryParseToString() != "")
                {
                    sqlwhere += ((sqlwhere == "") ? " WHERE " : " AND ") + "EFFECTIVE_DATE <= " + DateTime.Parse(searchModel.SearchParameter.EFFECTIVE_DATE_End).ToString("yyyyMMdd") + "240000";
                }
            }

            // Every row that matches the SQL conditions is fetched, because the keyword filter,
            // the sort and the paging below all run on the DataTable in memory.
            DataTable dtRe = new PERMISSIONAPPLY(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL" + sqlwhere, null);

            // 进行关键字查询
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // keyWord.Key is a comma-separated list of column names, and each one becomes
                // "column like '%value%'" joined by "or"; single quotes in the value are doubled
                // to fit the RowFilter expression syntax.
                string[] keys = searchModel.keyWord.Key.Split(',');
                foreach (string key in keys)
                {
                    keywhere += (keywhere == "" ? "" : " or ") + key + " like '%" + ("" + searchModel.keyWord.Value).Replace("'", "''") + "%'";
                }
            }

            if (keywhere != "")
            {
                // The filter applies to the DefaultView and only takes effect when the view is
                // copied out by ToTable below.
                dtRe.DefaultView.RowFilter = keywhere;
            }

            // SortStr uses DataView sort syntax; ToTable then builds a new table that holds only
            // the filtered rows, in sorted order.
            dtRe.DefaultView.Sort = searchModel.SortStr;
            dtRe = dtRe.DefaultView.ToTable();

            // The total is taken before paging, so it counts every match and not just the page
            // returned.
            TotalCount = dtRe.Rows.Count;
            // Only the rows of the requested page, chosen by PageSize and PageIndex, are left for
            // mapping.
            dtRe = CommonHelper.GetDataTableWithPageSize(dtRe, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow dr in dtRe.Rows)
            {
                BUSINESSAPPROVALModel businessapprovalModel = new BUSINESSAPPROVALModel();
                BindDataRowToModel(dr, businessapprovalModel);
                modelList.Add(businessapprovalModel);
            }
            return modelList;
        }

        /// <summary>
        /// 过滤逗号分隔的数值列表，仅保留数字
        /// </summary>
        private static string GetSafeNumberList(string values)
        {
            // Splits on commas, trims spaces and single quotes from each piece, and keeps a piece
            // only if long.TryParse accepts it, writing it back in plain form; for example " '12',
            // 3 ,abc" gives "12,3", and empty input gives "".
            List<string> numberList = new List<string>();
            if (!string.IsNullOrWhiteSpace(values))
            {
                foreach (string value in values.Split(','))
                {
                    string number = value.Trim().Trim('\'').Trim();
                    long parsed;
                    if (long.TryParse(number, out parsed))
                    {
                        numberList.Add(parsed.ToString());
                    }
                }
            }
            return string.Join(",", numberList);
        }

        /// <summary>
        /// 初始化BUSINESSAPPROVAL模型
        /// </summary>
        public static void BindDataRowToModel(DataRow drBUSINESSAPPROVAL, BUSINESSAPPROVALModel businessapprovalModel)
        {
            // Numeric columns are assigned only when their text is non-empty, so a DBNull value
            // (whose ToString is "") leaves the model property untouched; string columns are
            // always copied, even when empty.
            if (drBUSINESSAPPROVAL["BUSINESSAPPROVAL_ID"].ToString() != "")
            {
                businessapprovalModel.BUSINESSAPPROVAL_ID = drBUSINESSAPPROVAL["BUSINESSAPPROVAL_ID"].TryParseToInt();
            }
            if (drBUSINESSAPPROVAL["OPERATION_TYPE"].ToString() != "")
            {
                businessapprovalModel.OPERATION_TYPE = drBUSINESSAPPROVAL["OPERATION_TYPE"].TryParseToInt();
            }
            if (drBUSINESSAPPROVAL["BUSINESSPROCESS_ID"].ToString() != "")
            {
                businessapprovalModel.BUSINESSPROCESS_ID = drBUSINESSAPPROVAL["BUSINESSPROCESS_ID"].TryParseToInt();
            }
            businessapprovalModel.BUSINESSPROCESS_NAME = drBUSINESSAPPROVAL["BUSINESSPROCESS_NAME"].ToString();
            if (drBUSINESSAPPROVAL["PROINST_ID"].ToString() != "")
            {
                businessapprovalModel.PROINST_ID = drBUSINESSAPPROVAL["PROINST_ID"].TryParseToInt();
            }
            businessapprovalModel.ACCEPT_CODE = drBUSINESSAPPROVAL["ACCEPT_CODE"].ToString();
            if (drBUSINESSAPPROVAL["SERVERPART_ID"].ToString() != "")
            {
                businessapprovalModel.SERVERPART_ID = drBUSINESSAPPROVAL["SERVERPART_ID"].TryParseToInt();
            }
            businessapprovalModel.SERVERPART_NAME = drBUSINESSAPPROVAL["SERVERPART_NAME"].ToString();
            if (drBUSINESSAPPROVAL["STAFF_ID"].ToString() != "")
            {
                businessapprovalModel.STAFF_ID = drBUSINESSAPPROVAL["STAFF_ID"].TryParseToInt();
            }
            businessapprovalModel.STAFF_NAME = drBUSINESSAPPROVAL["STAFF_NAME"].ToString();
            businessapprovalModel.REJECTSTAFF_NAME = drBUSINESSAPPROVAL["REJECTSTAFF_NAME"].ToString();
            businessapprovalModel.REJECT_INFO = drBUSINESSAPPROVAL["REJECT_INFO"].ToString();
            if (!string.IsNullOrWhiteSpace(drBUSINESSAPPROVAL["BUSINESS_STARTDATE"].ToString()))
            {
                // Date columns are stored in the database form and pass through TranslateDateTime
                // before they go into the model's string properties.
                businessapprovalModel.BUSINESS_STARTDATE = drBUSINESSAPPROVAL["BUSINESS_STARTDATE"].ToString().TranslateDateTime();
            }
            if (!string.IsNullOrWhiteSpace(drBUSINESSAPPROVAL["BUSINESS_ENDDATE"].ToString()))
            {
                businessapprovalModel.BUSINESS_ENDDATE = drBUSINESSAPPROVAL["BUSINESS_ENDDATE"].ToString().TranslateDateTime();
            }
            if (drBUSINESSAPPROVAL["BUSINESSAPPROVAL_STATE"].ToString() != "")
            {
                businessapprovalModel.BUSINESSAPPROVAL_STATE = drBUSINESSAPPROVAL["BUSINESSAPPROVAL_STATE"].TryParseToInt();
            }
            businessapprovalModel.BUSINESSAPPROVAL_DESC = drBUSINESSAPPROVAL["BUSINESSAPPROVAL_DESC"].ToString();
            businessapprovalModel.SERVERPART_IDS = drBUSINESSAPPROVAL["SERVERPART_IDS"].ToString();
            businessapprovalModel.APPOVED_NAME = drBUSINESSAPPROVAL["APPOVED_NAME"].ToString();
            if (!string.IsNullOrWhiteSpace(drBUSINESSAPPROVAL["EFFECTIVE_DATE"].ToString()))
            {
                businessapprovalModel.EFFECTIVE_DATE = drBUSINESSAPPROVAL["EFFECTIVE_DATE"].ToString().TranslateDateTime();
            }
            businessapprovalModel.SERVERPARTSHOP_ID = drBUSINESSAPPROVAL["SERVERPARTSHOP_ID"].ToString();
            businessapprovalModel.SERVERPARTSHOP_NAME = drBUSINESSAPPROVAL["SERVERPARTSHOP_NAME"].ToString();
            businessapprovalModel.APPOVED_IDS = drBUSINESSAPPROVAL["APPOVED_IDS"].ToString();
            if (drBUSINESSAPPROVAL["REJECT_TYPE"].ToString() != "")
            {
                // REJECT_TYPE and BILL_STATE are parsed as short, not int.
                businessapprovalModel.REJECT_TYPE = drBUSINESSAPPROVAL["REJECT_TYPE"].TryParseToShort();
            }
            if (drBUSINESSAPPROVAL["BILL_STATE"].ToString() != "")
            {
                businessapprovalModel.BILL_STATE = drBUSINESSAPPROVAL["BILL_STATE"].TryParseToShort();
            }
        }


        /// <summary>
        /// 获取BUSINESSAPPROVAL详情
        /// </summary>
        public static BUSINESSAPPROVALModel GetBUSINESSAPPROVALDetail(Transaction transaction, int BUSINESSAPPROVALId)
        {
            BUSINESSAPPROVALModel businessapprovalModel = new BUSINESSAPPROVALModel();
            // The id is an int, so it is put straight into the SQL text.
            string sqlwhere = "WHERE BUSINESSAPPROVAL_ID = " + BUSINESSAPPROVALId.ToString(); // 根据实体构造查询条件
            DataTable dtRe = new PERMISSIONAPPLY(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL " + sqlwhere, null);
            // If no row matches, the method returns a new model whose properties all keep their
            // defaults.
            if (dtRe.Rows.Count > 0)
            {
                DataRow dr = dtRe.Rows[0];
                BindDataRowToModel(dr, businessapprovalModel);

                // The applicant name gets its user type in 【】 unless it already contains 【. If the
                // stored name is blank, the USER_NAME from the user record is used in its place.
                // This lookup needs STAFF_ID, the user and the user type all to be present.
                if (string.IsNullOrWhiteSpace(businessapprovalModel.STAFF_NAME) || !businessapprovalModel.STAFF_NAME.Contains("【"))
                {
                    //获取申请人的用户类型
                    if (businessapprovalModel.STAFF_ID.HasValue)
                    {
                        USERModel user = USERHelper.GetUSERDetail(transaction, businessapprovalModel.STAFF_ID.Value);
                        if (user != null)
                        {
                            if (user.USERTYPE_ID.HasValue)
                            {
                                var userType = USERTYPEHelper.GetUSERTYPEDetail(transaction, user.USERTYPE_ID.Value);
                                if (userType != null && !string.IsNullOrWhiteSpace(userType.USERTYPE_NAME))
                                {
                                    if (string.IsNullOrWhiteSpace(businessapprovalModel.STAFF_NAME))
                                    {
                                        businessapprovalModel.STAFF_NAME = user.USER_NAME + "【" + userType.USERTYPE_NAME + "】";
                                    }
                                    else 
                                    {
                                        businessapprovalModel.STAFF_NAME += "【" + userType.USERTYPE_NAME + "】";
                                    }
                                }
                            }
                        }
                    }
                }
                if (!string.IsNullOrWhiteSpace(businessapprovalModel.APPOVED_IDS))
                {
                    // The approver names are rebuilt from APPOVED_IDS by joining T_USER with
                    // T_USERTYPE, unless APPOVED_NAME already holds a 【 label. Each user becomes
                    // "name【type】", and the users are joined by commas in the order the database
                    // returns them. If no users are found, the stored name is kept.
                    if (string.IsNullOrWhiteSpace(businessapprovalModel.APPOVED_NAME) || !businessapprovalModel.APPOVED_NAME.Contains("【"))
                    {
                        string sql = @"SELECT 
                            A.USER_ID,A.USER_NAME,B.USERTYPE_ID,B.USERTYPE_NAME 
                        FROM 
                            PLATFORM_FRAMEWORK.T_USER A,
                            PLATFORM_FRAMEWORK.T_USERTYPE B 
                        WHERE 
                            A.USERTYPE_ID = B.USERTYPE_ID AND A.USER_ID IN (" + GetSafeNumberList(businessapprovalModel.APPOVED_IDS) + ")";
                        DataTable dt = new USER(transaction).ExecuteDataTable(sql, null);
                        if (dt.Rows.Count > 0)
                        {
                            string usernames = "";
                            foreach (DataRow user in dt.Rows)
                            {
                                usernames += (usernames == "" ? "" : ",") + user["USER_NAME"]?.ToString() + "【" + user["USERTYPE_NAME"]?.ToString() + "】";
                            }

                            businessapprovalModel.APPOVED_NAME = usernames;
                        }
                    }
                }

                // Fetches the approval history tied to this table and id: up to 9999 entries,
                // sorted by APPLYAPPROVE_DATE.
                SearchModel<APPLYAPPROVEModel> search = new SearchModel<APPLYAPPROVEModel>()
                {
                    SearchParameter = new APPLYAPPROVEModel() { TABLE_ID = BUSINESSAPPROVALId, TABLE_NAME = "PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL" },
                    PageIndex = 1,
                    PageSize = 9999,
                    SortStr = "APPLYAPPROVE_DATE"
                };
                businessapprovalModel.approveList = APPLYAPPROVEHelper.GetAPPLYAPPROVEList(transaction, search); // 查询出审批人
                // Route steps are looked up only when OPERATION_TYPE is above 10; a null
                // OPERATION_TYPE fails this test, so those fields stay unset.
                if (businessapprovalModel.OPERATION_TYPE > 10)
                {
                    // The current step is found from the operation type, the current state, and
                    // the server part and shop ids read straight from the raw row.
                    var step = APPROVALROUTEHelper.GetAPPROVALROUTEDetail(transaction, null, businessapprovalModel.OPERATION_TYPE, businessapprovalModel.BUSINESSAPPROVAL_STATE, 1, true, dr["SERVERPART_IDS"].ToString(), dr["SERVERPARTSHOP_ID"].ToString()); // 查询当前审批步骤
                    if (step != null && step.APPROVALROUTE_ID.HasValue)
                    {
                        businessapprovalModel.BUSINESSAPPROVAL_NAME = step.APPROVALROUTE_NAME;
                        businessapprovalModel.UserList = step.UserList;
                    }
                    businessapprovalModel.rejectList = new List<APPROVALROUTEModel>();
                    // Builds rejectList from history entries whose type is below the current
                    // state, newest first, keeping one entry per state. For example, with state
                    // 3000 and two type-2000 entries, only the later 2000 approver is kept, next
                    // to any 1000 entry.
                    foreach (APPLYAPPROVEModel approveModel in businessapprovalModel.approveList.Where(o => o.APPLYAPPROVE_TYPE < businessapprovalModel.BUSINESSAPPROVAL_STATE).OrderByDescending(o => o.APPLYAPPROVE_DATE.TryParseToDateTime()))
                    {
                        if (businessapprovalModel.rejectList.Count == 0 || !businessapprovalModel.rejectList.Exists(o => o.APPROVALROUTE_STATE == approveModel.APPLYAPPROVE_TYPE))
                        {
                            APPROVALROUTEModel rejectModel = new APPROVALROUTEModel()
                            {
                                APPROVALROUTE_NAME = approveModel.APPLYAPPROVE_NAME,
                                APPROVALROUTE_STATE = approveModel.APPLYAPPROVE_TYPE,
                                APPROVALSTAFF_ID = approveModel.STAFF_ID.TryParseToString(),
                                APPROVALSTAFF_NAME = approveModel.STAFF_NAME
                            };

                            businessapprovalModel.rejectList.Add(rejectModel);
                        }
                    }

                    // A step for state 1000 is always added if the history has none. It points
                    // back to the applicant and takes its name from the route step for state 1000,
                    // looked up without server-part filters.
                    if (!businessapprovalModel.rejectList.Exists(o => o.APPROVALROUTE_STATE == 1000))
                    {
                        businessapprovalModel.rejectList.Add(new APPROVALROUTEModel()
                        {
                            APPROVALROUTE_NAME = APPROVALROUTEHelper.GetAPPROVALROUTEDetail(transaction, null, businessapprovalModel.OPERATION_TYPE, 1000, 1, false)?.APPROVALROUTE_NAME,
                            APPROVALROUTE_STATE = 1000,
                            APPROVALSTAFF_ID = businessapprovalModel.STAFF_ID.TryParseToString(),
                            APPROVALSTAFF_NAME = businessapprovalModel.STAFF_NAME
                        });
                    }
                }
            }
            return businessapprovalModel;
        }

        /// <summary>
        /// 更新BUSINESSAPPROVAL信息
        /// </summary>
        public static bool SynchroBUSINESSAPPROVAL(Transaction transaction, BUSINESSAPPROVALModel businessapprovalModel)
        {
            // The method returns true once the SQL has run; the only false result is an update
            // whose id has no row.
            bool bl = true;
            string sql;

            // -----------------------------------------------添加或修改数据-----------------------------------------------
            List<string> noAttributeList = new List<string>(); // 忽略字段
            Dictionary<string, string> forceConvertAttributeDic = new Dictionary<string, string>(); // 强制属性转化  
            string dataBaseTableName = "PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL"; // 表名
            string primaryKeyName = "BUSINESSAPPROVAL_ID"; // 主键
            string sequenceName = "SEQ_BUSINESSAPPROVAL"; // 序列
            PERMISSIONAPPLY businessapprovalDao = new PERMISSIONAPPLY(transaction);
            // These properties are search inputs or computed lists rather than table columns, so
            // the generated SQL leaves them out.
            noAttributeList.Add("OPERATION_TYPES");
            noAttributeList.Add("BUSINESS_STARTDATE_Start");
            noAttributeList.Add("BUSINESS_STARTDATE_End");
            noAttributeList.Add("BUSINESS_ENDDATE_Start");
            noAttributeList.Add("BUSINESS_ENDDATE_End");
            noAttributeList.Add("BUSINESSAPPROVAL_STATES");
            noAttributeList.Add("EFFECTIVE_DATE_Start");
            noAttributeList.Add("EFFECTIVE_DATE_End");
            noAttributeList.Add("BUSINESSAPPROVAL_NAME");
            noAttributeList.Add("UserList");
            noAttributeList.Add("approveList");
            noAttributeList.Add("rejectList");
            // 强制属性转化
            if (!string.IsNullOrWhiteSpace(businessapprovalModel.BUSINESS_STARTDATE))
                forceConvertAttributeDic.Add("BUSINESS_STARTDATE", DateTime.Parse(businessapprovalModel.BUSINESS_STARTDATE).ToString("yyyyMMddHHmmss"));
            else
                forceConvertAttributeDic.Add("BUSINESS_STARTDATE", "NULL");
            if (!string.IsNullOrWhiteSpace(businessapprovalModel.BUSINESS_ENDDATE))
                forceConvertAttributeDic.Add("BUSINESS_ENDDATE", DateTime.Parse(businessapprovalModel.BUSINESS_ENDDATE).ToString("yyyyMMddHHmmss"));
            else
                forceConvertAttributeDic.Add("BUSINESS_ENDDATE", "NULL");
            if (!string.IsNullOrWhiteSpace(businessapprovalModel.EFFECTIVE_DATE))
                forceConvertAttributeDic.Add("EFFECTIVE_DATE", DateTime.Parse(businessapprovalModel.EFFECTIVE_DATE).ToString("yyyyMMddHHmmss"));
            else
                forceConvertAttributeDic.Add("EFFECTIVE_DATE", "NULL");

            // A set id means an update. The row is checked first, and a missing row returns false
            // without writing anything.
            if (businessapprovalModel.BUSINESSAPPROVAL_ID != null)// 修改
            {
                string sqlWhere = " WHERE BUSINESSAPPROVAL_ID = " + businessapprovalModel.BUSINESSAPPROVAL_ID.ToString(); // 根据实体构造查询条件
                DataTable dtTemp = businessapprovalDao.ExecuteDataTable("SELECT * FROM PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL" + sqlWhere, null);
                if (dtTemp.Rows.Count > 0)
                    sql = OperationDataHelper<BUSINESSAPPROVALModel>.GetTableExcuteSQL(businessapprovalModel, 1, dataBaseTableName, primaryKeyName, sequenceName, forceConvertAttributeDic, noAttributeList, sqlWhere);
                else
                    return false;
            }
            else// 添加
            {
                // For an insert, the next sequence value is read first and stored in the model, so
                // the caller can see the new id after the call; mode 0 asks GetTableExcuteSQL for
                // an insert and mode 1 for an update.
                DataTable dtTemp = businessapprovalDao.ExecuteDataTable("SELECT " + sequenceName + ".NEXTVAL FROM DUAL", null);
                businessapprovalModel.BUSINESSAPPROVAL_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(dtTemp.Rows[0][0]); // 设置主键
                sql = OperationDataHelper<BUSINESSAPPROVALModel>.GetTableExcuteSQL(businessapprovalModel, 0, dataBaseTableName, primaryKeyName, sequenceName, forceConvertAttributeDic, noAttributeList, "");
            }
            // Runs the one insert or update statement inside the caller's transaction.
            businessapprovalDao.ExecuteNonQuery(sql, null); // 更新数据
            // -----------------------------------------------添加或修改数据-----------------------------------------------

            return bl;
        }

        /// <summary>
        /// 删除BUSINESSAPPROVAL信息
        /// </summary>
        public static bool DeleteBUSINESSAPPROVAL(Transaction transaction, int? BUSINESSAPPROVALId)
        {
            bool bl = false;
            if (BUSINESSAPPROVALId != null)
            {
                // Deletion is logical: it sets BUSINESSAPPROVAL_STATE to 0 and keeps the row. The
                // result is true only when a row was changed, and a null id returns false without
                // running any SQL.
                string sql = "UPDATE PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL SET BUSINESSAPPROVAL_STATE = " + 0 + " WHERE BUSINESSAPPROVAL_ID = " + BUSINESSAPPROVALId.ToString(); // 逻辑删除数据
                if (new PERMISSIONAPPLY(transaction).ExecuteNonQuery(sql, null) > 0)
                    bl = true;
            }
            return bl;
        }

        /// <summary>
        /// 获取商户业务审核数据
        /// </summary>
        public static List<BUSINESSAPPROVALModel> GetBUSINESSAPPROVALS(Transaction transaction, string OPERATION_TYPE, int STAFF_ID, int PageIndex, int PageSize, ref int TotalCount)
        {
            List<BUSINESSAPPROVALModel> businessapprovalModelList = new List<BUSINESSAPPROVALModel>();
            // These results come from BusinessProcess records for the given staff member, newest
            // start date first. Paging and TotalCount are both handled inside
            // BusinessProcessHelper.GetBusinessProcessList.
            SearchModel<BusinessProcessModel> search = new SearchModel<BusinessProcessModel>()
            {
                SearchParameter = new BusinessProcessModel() { Operation_Type = OPERATION_TYPE },
                PageIndex = PageIndex,
                PageSize = PageSize,
                SortStr = "BusinessProcess_StartDate desc"
            };
            List<BusinessProcessModel> processList = BusinessProcessHelper.GetBusinessProcessList(transaction, ref TotalCount, search, STAFF_ID);
            if (processList.Count > 0)
            {
                foreach(BusinessProcessModel process in processList)
                {
                    // Only the properties listed here are set; EFFECTIVE_DATE, REJECT_TYPE,
                    // BILL_STATE and the lists stay at their defaults, and APPOVED_IDS is the
                    // approver id turned into a string.
                    BUSINESSAPPROVALModel businessapprovalModel = new BUSINESSAPPROVALModel()
                    {
                        BUSINESSAPPROVAL_ID = process.BusinessApproval_ID,
                        BUSINESSPROCESS_ID = process.BusinessProcess_ID,
                        BUSINESSPROCESS_NAME = process.BusinessProcess_Name,
                        ACCEPT_CODE = process.Accept_Code,
                        OPERATION_TYPE = process.Operation_Type.TryParseToInt(),
                        PROINST_ID = process.Proinst_ID,
                        SERVERPART_ID = process.Serverpart_ID,
                        SERVERPART_NAME = process.Serverpart_Name,
                        SERVERPARTSHOP_ID = process.ServerpartShop_ID,
                        SERVERPARTSHOP_NAME = process.ServerpartShop_Name,
                        STAFF_ID = process.Staff_ID,
                        STAFF_NAME = process.Staff_Name,
                        APPOVED_IDS = process.ApproveStaff_ID.TryParseToString(),
                        APPOVED_NAME = process.ApproveStaff_Name,
                        REJECTSTAFF_NAME = process.RejectStaff_Name,
                        REJECT_INFO = process.Reject_Info,
                        BUSINESS_STARTDATE = process.BusinessProcess_StartDate,
                        BUSINESS_ENDDATE = process.BusinessProcess_EndDate,
                        BUSINESSAPPROVAL_STATE = process.BusinessProcess_State,
                        BUSINESSAPPROVAL_DESC = process.BusinessProcess_Desc
                    };
                    businessapprovalModelList.Add(businessapprovalModel);
                }
            }
            return businessapprovalModelList;
        }
    }
}
