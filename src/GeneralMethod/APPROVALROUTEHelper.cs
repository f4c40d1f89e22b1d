/*
 * Reads, saves and disables approval-route rows in PLATFORM_FRAMEWORK.T_APPROVALROUTE and maps
 * them to APPROVALROUTEModel. The list query builds a SQL WHERE from the search model, then
 * filters by keyword, sorts and pages in memory on the returned DataTable, and fills staff names
 * and system role ids for the rows of the current page only. The detail lookup finds one route by
 * id or by operation type plus state, and can follow NEXT_STATE to the next valid route to list
 * the users who may act on it. Saving takes new ids from a sequence and rejects a state that
 * another valid route of the same operation type already uses. Deleting only sets
 * APPROVALROUTE_VALID to 0, and the read methods share BindDataRowToModel to copy columns into the
 * model.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using SuperMap.RealEstate;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using AlsaRen.Common.Model;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Stateless static helper with no fields; every member runs its statements through the
    /// Transaction the caller passes in.
    /// </summary>
    public class APPROVALROUTEHelper
    {
        #region APPROVALROUTE
        /// <summary>
        /// 获取APPROVALROUTEList
        /// </summary>
        public static List<APPROVALROUTEModel> GetAPPROVALROUTEList(Transaction transaction, SearchModel<APPROVALROUTEModel> searchModel)
        {
            // Convenience overload for callers that do not need the total; the count is written
            // into a local and dropped.
            int index = 0;
            return GetAPPROVALROUTEList(transaction, ref index, searchModel);
        }

        /// <summary>
        /// 获取APPROVALROUTEList
        /// </summary>
        public static List<APPROVALROUTEModel> GetAPPROVALROUTEList(Transaction transaction, ref int TotalCount, SearchModel<APPROVALROUTEModel> searchModel)
        {
            List<APPROVALROUTEModel> list = new List<APPROVALROUTEModel>();
            // sqlWhere is sent to the database, while strWhere is a DataView RowFilter expression
            // applied after the rows are fetched.
            string sqlWhere = "";
            string strWhere = "";
            if (searchModel.SearchParameter != null)
            {
                // The four excluded names are handled by hand: the two plural lists become IN
                // conditions below, and the name and role id properties are filled after the
                // query.
                sqlWhere = OperationDataHelper<APPROVALROUTEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType,
                    "", new string[] { "APPROVALROUTE_STATES", "OPERATION_TYPES", "APPROVALSTAFF_NAME", "SYSTEMROLEIDS" });
                // The WHERE keyword is added only when GetWhereSQL produced conditions, so later
                // clauses must test for an empty string to choose between WHERE and AND.
                if (sqlWhere != "") { sqlWhere = " WHERE " + sqlWhere; }

                // A comma list such as "1000, x,2000" becomes "IN (1000,2000)" because
                // GetIntListString drops entries that are not integers.
                if (searchModel.SearchParameter.APPROVALROUTE_STATES.TryParseToString() != "")
                {
                    sqlWhere += (sqlWhere == "" ? " WHERE " : " AND ") +
                        "APPROVALROUTE_STATE IN (" + GetIntListString(searchModel.SearchParameter.APPROVALROUTE_STATES.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.OPERATION_TYPES.TryParseToString() != "")
                {
                    sqlWhere += (sqlWhere == "" ? " WHERE " : " AND ") +
                        "OPERATION_TYPE IN (" + GetIntListString(searchModel.SearchParameter.OPERATION_TYPES.TryParseToString()) + ")";
                }
            }

            // All rows that match the SQL are fetched; keyword filtering, sorting and paging then
            // run in memory, so TotalCount covers the whole filtered set.
            DataTable dtAPPROVALROUTE = new PERMISSIONAPPLY(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_FRAMEWORK.T_APPROVALROUTE" + sqlWhere);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // keyWord.Key is a comma list of column names, and each known column adds a LIKE
                // test joined with OR; Key "APPROVALROUTE_NAME,X" with Value "A" gives
                // "[APPROVALROUTE_NAME] like '%A%'", and X is skipped.
                foreach (var item in searchModel.keyWord.Key.Split(','))
                {
                    string columnName = item.Trim();
                    if (columnName == "" || !dtAPPROVALROUTE.Columns.Contains(columnName))
                    {
                        continue;
                    }
                    // Backslash and ] are escaped for the bracketed column syntax of DataColumn
                    // expressions, and single quotes in the value are doubled so it stays one
                    // string literal.
                    strWhere += (strWhere == "" ? "" : " or ") + ("[" + dtAPPROVALROUTE.Columns[columnName].ColumnName.Replace("\\", "\\\\").Replace("]", "\\]") +
                        "] like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'");
                }
            }
            // The filter is set only if at least one named column exists, so a key that names no
            // real column leaves every row in.
            if (strWhere != "") { dtAPPROVALROUTE.DefaultView.RowFilter = strWhere; }
            dtAPPROVALROUTE.DefaultView.Sort = searchModel.SortStr;
            // ToTable materialises the filtered and sorted view so the count and the paging below
            // see that order.
            dtAPPROVALROUTE = dtAPPROVALROUTE.DefaultView.ToTable();
            // Counted before paging, so this is the total across all pages.
            TotalCount = dtAPPROVALROUTE.Rows.Count;
            dtAPPROVALROUTE = CommonHelper.GetDataTableWithPageSize(dtAPPROVALROUTE, searchModel.PageSize, searchModel.PageIndex);
            // Staff ids of the current page only: rows "3,5" and "5,7" give "3,5,7", which keeps
            // the user and role lookups to one batched query each.
            string userid_str = CommonHelper.JoinListFromDataTable(dtAPPROVALROUTE, "APPROVALSTAFF_ID")
                .SelectMany(s => s.Split(",")).Distinct().Select(s => s.TryParseToInt()).JoinAsString(",");
            int userCount = 0;
            // The very large PageSize makes sure a single page holds every requested user;
            // userCount is only a scratch ref for the count.
            var User = USERHelper.GetUSERList(transaction, ref userCount, new SearchModel<USERModel>
            {
                PageIndex = 1,
                PageSize = 9999999,
                SearchParameter = new USERModel
                {
                   USER_IDS = userid_str
                }
            });
            // The user list must not repeat a USER_ID, because ToDictionary throws on duplicate
            // keys.
            Dictionary<int?, string> users = User.ToDictionary(s => s.USER_ID, s => s.USER_NAME);
            // Role rows for the same users, limited to SYSTEMROLE_TYPE 2000.
            var systemroles = USERSYSTEMROLEHelper.GetUSERSYSTEMROLEList(transaction, ref userCount, new SearchModel<USERSYSTEMROLEModel>
            {
                PageIndex = 1,
                PageSize = 9999999,
                SearchParameter = new USERSYSTEMROLEModel
                {
                    USER_IDS = userid_str,
                    SYSTEMROLE_TYPE = 2000
                }
            });
            foreach (DataRow row in dtAPPROVALROUTE.Rows)
            {
                APPROVALROUTEModel approvalrouteModel = new APPROVALROUTEModel();
                BindDataRowToModel(row, approvalrouteModel);
                list.Add(approvalrouteModel);
                var drAPPROVALSTAFF_IDS = (approvalrouteModel.APPROVALSTAFF_ID.Split(",").Select(s => s.TryParseToInt()).ToList());
                // Names keep the position of their ids, and an id with no user yields an empty
                // entry, so ids "3,9" with user 9 missing give "Name3,".
                approvalrouteModel.APPROVALSTAFF_NAME = drAPPROVALSTAFF_IDS.Select(s => users.TryGetValue(s, out string value) ? value : "").JoinAsString(",");
                // SYSTEMROLEIDS is the distinct set of roles held by any staff member listed on
                // this route.
                approvalrouteModel.SYSTEMROLEIDS = systemroles.Where(s => drAPPROVALSTAFF_IDS.Any(x => s.USER_ID.Value == x)).Select(s => s.SYSTEMROLE_ID.Value).Distinct().ToList();
            }
            return list;
        }
        /// <summary>
        /// Numeric and date columns are assigned only when their text is non-empty, so DBNull
        /// leaves the model's default; the two string columns are always assigned, and DBNull
        /// becomes "". The row must carry every column named here, or the DataRow indexer throws.
        /// </summary>
        public static void BindDataRowToModel(DataRow drAPPROVALROUTE, APPROVALROUTEModel approvalrouteModel)
        {
            if (drAPPROVALROUTE["APPROVALROUTE_ID"].ToString() != "")
            {
                approvalrouteModel.APPROVALROUTE_ID = drAPPROVALROUTE["APPROVALROUTE_ID"].TryParseToInt();
            }
            approvalrouteModel.APPROVALROUTE_NAME = drAPPROVALROUTE["APPROVALROUTE_NAME"].ToString();
            if (drAPPROVALROUTE["APPROVALROUTE_STATE"].ToString() != "")
            {
                approvalrouteModel.APPROVALROUTE_STATE = drAPPROVALROUTE["APPROVALROUTE_STATE"].TryParseToInt();
            }
            if (drAPPROVALROUTE["OPERATION_TYPE"].ToString() != "")
            {
                approvalrouteModel.OPERATION_TYPE = drAPPROVALROUTE["OPERATION_TYPE"].TryParseToInt();
            }
            approvalrouteModel.APPROVALSTAFF_ID = drAPPROVALROUTE["APPROVALSTAFF_ID"].ToString();
            if (drAPPROVALROUTE["NEXT_STATE"].ToString() != "")
            {
                approvalrouteModel.NEXT_STATE = drAPPROVALROUTE["NEXT_STATE"].TryParseToInt();
            }
            if (drAPPROVALROUTE["RECORD_DATE"].ToString() != "")
            {
                approvalrouteModel.RECORD_DATE = drAPPROVALROUTE["RECORD_DATE"].TryParseToDateTime();
            }
            if (drAPPROVALROUTE["APPROVALROUTE_VALID"].ToString() != "")
            {
                approvalrouteModel.APPROVALROUTE_VALID = drAPPROVALROUTE["APPROVALROUTE_VALID"].TryParseToInt();
            }
            if (drAPPROVALROUTE["USER_PATTERN"].ToString() != "")
            {
                approvalrouteModel.USER_PATTERN = drAPPROVALROUTE["USER_PATTERN"].TryParseToInt();
            }
        }
        public static APPROVALROUTEModel GetAPPROVALROUTEDetail(Transaction transaction, int? APPROVALROUTEId, int? OperationType, int? CurState, int? IsValid, bool? ShowApprovalUser = false, string ServerpartIds = "", string ShopIds = "")
        {
            APPROVALROUTEModel approvalrouteModel = new APPROVALROUTEModel();
            // The id wins over operation type and state, and IsValid only narrows the second form.
            string strWhere = "WHERE ";
            if (APPROVALROUTEId != null)
            {
                strWhere += "APPROVALROUTE_ID = " + APPROVALROUTEId;
            }
            else if (OperationType != null && CurState != null)
            {
                strWhere += "OPERATION_TYPE = " + OperationType + " AND APPROVALROUTE_STATE = " + CurState;
                if (IsValid != null)
                {
                    strWhere += " AND APPROVALROUTE_VALID = " + IsValid;
                }
            }
            else
            {
                // A condition that is never true, so a call without enough keys returns a blank
                // model instead of reading the whole table.
                strWhere += "1 = 2";
            }
            DataTable dtAPPROVALROUTE = new PERMISSIONAPPLY(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_FRAMEWORK.T_APPROVALROUTE " + strWhere);
            if (dtAPPROVALROUTE.Rows.Count > 0)
            {
                // Only the first matching row is bound, so duplicate state rows for one operation
                // type resolve to whichever the database returns first.
                BindDataRowToModel(dtAPPROVALROUTE.Rows[0], approvalrouteModel);
                // For NEXT_STATE 9000 no next route is looked up; otherwise the valid route of the
                // same operation type at NEXT_STATE is loaded, and the nested call passes false so
                // it recurses only one level.
                if (ShowApprovalUser == true && approvalrouteModel.NEXT_STATE != 9000)
                {
                    var routeitem = GetAPPROVALROUTEDetail(transaction, null, approvalrouteModel.OPERATION_TYPE, approvalrouteModel.NEXT_STATE, 1, false, ServerpartIds, ShopIds);
                    // If no next route exists, routeitem is a blank model with no pattern and no
                    // staff, and UserList stays unset.
                    if (routeitem.USER_PATTERN == 2000)
                    {
                        // With pattern 2000 the candidates are the users holding authority on the
                        // given shops; without ShopIds nothing is looked up.
                        if (!string.IsNullOrWhiteSpace(ShopIds))
                        {
                            var shops = USERAUTHORITYHelper.GetUSERAUTHORITYList(transaction, new SearchModel<USERAUTHORITYModel>
                            {
                                SearchParameter = new USERAUTHORITYModel
                                {
                                    SERVERPARTSHOP_IDS = ShopIds,
                                },
                                PageIndex = 1,
                                PageSize = 99999
                            });
                            if (shops.Count > 0)
                            {
                                var userids = string.Join(",", shops.Select(o => o.USER_ID.ToString()).Distinct().ToList());
                                approvalrouteModel.UserList = USERHelper.GetUSERList(transaction, new SearchModel<USERModel>
                                {
                                    SearchParameter = new USERModel
                                    {
                                        USER_IDS = userids,
                                    },
                                    PageIndex = 1,
                                    PageSize = 9999
                                });
                            }
                        }
                    }
                    else if (!string.IsNullOrWhiteSpace(routeitem.APPROVALSTAFF_ID))
                    {
                        // For operation types 13, 14 and 15 the staff ids are narrowed through
                        // seller passport records for ServerpartIds given as warehouse ids; other
                        // types pass the staff ids and ServerpartIds straight to the user query.
                        if (OperationType != null 
                            && (OperationType == 13 || OperationType == 14 || OperationType == 15))
                        {
                            var passport = RTSELLERPASSPORTHelper.GetRTSELLERPASSPORTList(transaction, new SearchModel<RTSELLERPASSPORTModel>
                            {
                                SearchParameter = new RTSELLERPASSPORTModel
                                {
                                    USER_IDS = routeitem.APPROVALSTAFF_ID,
                                    WAREHOUSE_IDS = ServerpartIds,
                                },
                                PageIndex = 1,
                                PageSize = 999999
                            });
                            if (passport.Count > 0)
                            {
                                approvalrouteModel.UserList = USERHelper.GetUSERList(transaction, new SearchModel<USERModel>
                                {
                                    SearchParameter = new USERModel
                                    {
                                        USER_IDS = string.Join(",", passport.Select(o => o.USER_ID)),
                                    },
                                    PageIndex = 1,
                                    PageSize = 9999
                                });
                            }
                        }
                        else
                        {
                            approvalrouteModel.UserList = USERHelper.GetUSERList(transaction, new SearchModel<USERModel>
                            {
                                SearchParameter = new USERModel
                                {
                                    USER_IDS = routeitem.APPROVALSTAFF_ID,
                                    ServerpartIds = ServerpartIds
                                },
                                PageIndex = 1,
                                PageSize = 9999
                            });
                        }
                    }
                }
            }
            // UserList on the returned model lists the users of the next route, not of this one.
            return approvalrouteModel;
        }
        /// <summary>
        /// 同步APPROVALROUTE
        /// </summary>
        public static bool SynchroAPPROVALROUTE(Transaction transaction, APPROVALROUTEModel approvalrouteModel, ref string msg)
        {
            // Every path that reaches the end returns true; the failures return false early.
            bool result = true;
            // Defaults are applied before the SQL is built, so a saved row always has a date and a
            // validity flag.
            if (approvalrouteModel.RECORD_DATE == null)
            {
                approvalrouteModel.RECORD_DATE = DateTime.Now;
            }
            if (approvalrouteModel.APPROVALROUTE_VALID == null)
            {
                approvalrouteModel.APPROVALROUTE_VALID = 1;
            }

            string sql = "";
            List<string> filterColumn = new List<string>();
            Dictionary<string, string> dicSubFieldIndex = new Dictionary<string, string>();
            string TableName = "PLATFORM_FRAMEWORK.T_APPROVALROUTE";
            string IndexFieldName = "APPROVALROUTE_ID";
            string SeqName = "SEQ_APPROVALROUTE";
            var _PERMISSIONAPPLY = new PERMISSIONAPPLY(transaction);
            // True when another valid route already uses this state for this operation type; on
            // update the route's own id is excluded, so saving id 5 unchanged does not clash with
            // itself.
            bool CheckState()
            {
                string where = $" WHERE APPROVALROUTE_VALID = 1 AND APPROVALROUTE_STATE = " + $"{approvalrouteModel.APPROVALROUTE_STATE} AND OPERATION_TYPE = {approvalrouteModel.OPERATION_TYPE}";
                if (approvalrouteModel.APPROVALROUTE_ID.HasValue)
                {
                    where += $" AND APPROVALROUTE_ID<>{approvalrouteModel.APPROVALROUTE_ID} ";
                }
                return _PERMISSIONAPPLY.ExecuteDataTable("SELECT * FROM PLATFORM_FRAMEWORK.T_APPROVALROUTE" + where).Rows.Count > 0;
            }
            // Properties that are not table columns, kept out of the generated SQL.
            filterColumn.Add("APPROVALROUTE_STATES");
            filterColumn.Add("OPERATION_TYPES");
            filterColumn.Add("APPROVALSTAFF_NAME");
            filterColumn.Add("SYSTEMROLEIDS");
            filterColumn.Add("UserList");
            // Runs before both update and insert, so a duplicate state is rejected either way with
            // msg set.
            if (CheckState())
            {
                msg = "当前业务类型下面存在相同的业务状态";
                return false;
            }
            // An id that names no existing row returns false without setting msg.
            if (approvalrouteModel.APPROVALROUTE_ID != null)
            {
                string sqlWhere = " WHERE APPROVALROUTE_ID = " + approvalrouteModel.APPROVALROUTE_ID;

                if (_PERMISSIONAPPLY.ExecuteDataTable("SELECT * FROM PLATFORM_FRAMEWORK.T_APPROVALROUTE" + sqlWhere).Rows.Count > 0)
                {
                    // Built with mode 1 and the WHERE of the existing row.
                    sql = OperationDataHelper<APPROVALROUTEModel>.GetTableExcuteSQL(approvalrouteModel, 1,
                        TableName, IndexFieldName, SeqName, dicSubFieldIndex, filterColumn, sqlWhere);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // A new id is taken from the sequence and stored on the model before the SQL is
                // generated, so the caller sees the assigned id afterwards.
                DataTable dt_IndexTable = _PERMISSIONAPPLY.ExecuteDataTable("SELECT " + SeqName + ".NEXTVAL FROM DUAL");
                approvalrouteModel.APPROVALROUTE_ID = dt_IndexTable.Rows[0][0].TryParseToInt();
                // Built with mode 0 and no WHERE.
                sql = OperationDataHelper<APPROVALROUTEModel>.GetTableExcuteSQL(approvalrouteModel, 0,
                    TableName, IndexFieldName, SeqName, dicSubFieldIndex, filterColumn, "");
            }
            _PERMISSIONAPPLY.ExecuteNonQuery(sql);
            return result;
        }
        /// <summary>
        /// 禁用APPROVALROUTE
        /// </summary>
        public static bool DeleteAPPROVALROUTE(Transaction transaction, int? APPROVALROUTEId)
        {
            // A soft disable: the row stays in the table, and the result is true only if the
            // UPDATE touched a row; a null id returns false.
            bool result = false;
            if (APPROVALROUTEId != null)
            {
                string sql = "UPDATE PLATFORM_FRAMEWORK.T_APPROVALROUTE SET APPROVALROUTE_VALID = 0" +
                    " WHERE APPROVALROUTE_ID = " + APPROVALROUTEId;
                if (new PERMISSIONAPPLY(transaction).ExecuteNonQuery(sql) > 0)
                {
                    result = true;
                }
            }
            return result;
        }
        /// <summary>
        /// UserPattern is set from the user before any route is read. Pattern 2000 users get the
        /// valid routes whose USER_PATTERN is 2000; other users get the valid routes whose staff
        /// list contains their id. An unknown user gives an empty list.
        /// </summary>
        public static List<APPROVALROUTEModel> GetUserApprovalRoute(Transaction transaction, int UserId, string OperationType, ref int? UserPattern)
        {
            var list = new List<APPROVALROUTEModel>();
            var user = USERHelper.GetUSERDetail(transaction, UserId, false);
            if (user == null || user.USER_ID == null)
                return list;
            UserPattern = user.USER_PATTERN;
            string sql;
            var str = "";
            if (!string.IsNullOrWhiteSpace(OperationType))
                str += " AND OPERATION_TYPE IN (" + GetIntListString(OperationType) + ")";
            if (UserPattern == 2000)
            {
                sql = string.Format(@"SELECT * FROM PLATFORM_FRAMEWORK.T_APPROVALROUTE 
                    WHERE APPROVALROUTE_VALID = 1 AND USER_PATTERN = {0}{1}", UserPattern, str);
            }
            else
            {
                // Wrapping both sides in commas makes only whole ids match, so user 5 does not
                // match a staff list "15,25".
                sql = string.Format(@"SELECT * FROM PLATFORM_FRAMEWORK.T_APPROVALROUTE 
                    WHERE APPROVALROUTE_VALID = 1 AND (',' || APPROVALSTAFF_ID || ',' LIKE '%,{0},%'{1})", UserId, str);
            }
            var dt = new ANTDROUTE(transaction).ExecuteDataTable(sql);
            foreach (DataRow row in dt.Rows)
            {
                // A pattern-2000 route that names staff is kept only when this user is among them;
                // one with an empty staff list is kept for every such user.
                if (row["USER_PATTERN"].ToString() == "2000"
                    && row["APPROVALSTAFF_ID"].ToString() != ""
                    && ("," + row["APPROVALSTAFF_ID"]?.ToString() + ",").Contains("," + UserId.ToString() + ",") == false)
                {
                    continue;
                }
                APPROVALROUTEModel approvalrouteModel = new APPROVALROUTEModel();
                BindDataRowToModel(row, approvalrouteModel);
                list.Add(approvalrouteModel);
            }
            return list;
        }

        /// <summary>
        /// Trims each entry and keeps only those that parse as int, so " 1, a ,3" gives "1,3" and
        /// input with no integers gives "".
        /// </summary>
        private static string GetIntListString(string values)
        {
            return string.Join(",", values.Split(',').Select(s => s.Trim()).Where(s => int.TryParse(s, out _)));
        }
        #endregion
    }
}
