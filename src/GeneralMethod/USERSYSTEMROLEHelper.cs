/*
 * Reads, pages, inserts, updates and deletes rows of PLATFORM_FRAMEWORK.T_USERSYSTEMROLE, which
 * link a user to a system role. Each method builds SQL text and runs it through a PERMISSIONAPPLY
 * bound to the caller's transaction. The list query filters in SQL, then does keyword matching,
 * sorting and paging in memory on the returned DataTable. BindDataRowToModel maps each row into a
 * model. SynchroDetailList reconciles a role's stored links with a supplied list by comparing
 * "USER_ID-SYSTEMROLE_ID" keys, inserting the new ones and deleting the surplus ones.
 */
using System;
using System.Collections.Generic;
using System.Data;
using HZQR.Common;
using AlsaRen.Common.Model;
using System.Linq;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.FrameWork.Platform.Business;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 用户系统角色表,存储用户和系统角色之间的对应关系
    /// </summary>
    public class USERSYSTEMROLEHelper
    {
        /// <summary>
        /// 用户系统角色表,存储用户和系统角色之间的对应关系 分页列表
        /// </summary>
        public static List<USERSYSTEMROLEModel> GetUSERSYSTEMROLEList(Transaction transaction, ref int TotalCount, SearchModel<USERSYSTEMROLEModel> searchModel)
        {
            List<USERSYSTEMROLEModel> pageResult = new List<USERSYSTEMROLEModel>();
            string whereSql = "";
            string keyWhereSql = "";

            if (searchModel.SearchParameter != null)
            {
                // The three comma-separated list fields are excluded from the generic condition
                // builder because they are turned into IN-style conditions below.
                whereSql = OperationDataHelper<USERSYSTEMROLEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "",
                    new string[] { "USER_IDS", "SYSTEMROLE_IDS", "SYSTEMROLE_TYPES" });
                if (whereSql != "")
                {
                    // WHERE is added only when the builder returned a condition, so the clauses
                    // below can tell whether to start with WHERE or AND.
                    whereSql = " WHERE " + whereSql;
                }

                if (searchModel.SearchParameter.USER_IDS.TryParseToString() != "")
                {
                    // For example, USER_IDS "3,5" is split and passed to GetInString for USER_ID,
                    // and the result is joined with AND when a condition already exists.
                    whereSql += (whereSql == "" ? " WHERE " : " AND ") + "" + HZQR.Common.Common.Common.GetInString("USER_ID", searchModel.SearchParameter.USER_IDS.Split(',').ToList()) + "";
                }
                if (searchModel.SearchParameter.SYSTEMROLE_IDS.TryParseToString() != "")
                {
                    whereSql += (whereSql == "" ? " WHERE " : " AND ") + "" + HZQR.Common.Common.Common.GetInString("SYSTEMROLE_ID", searchModel.SearchParameter.SYSTEMROLE_IDS.Split(',').ToList()) + "";
                }
                if (searchModel.SearchParameter.SYSTEMROLE_TYPES.TryParseToString() != "")
                {
                    // Each type goes through TryParseToInt before joining, so "1,2" gives
                    // SYSTEMROLE_TYPE IN (1,2), written straight into the SQL text.
                    whereSql += (whereSql == "" ? " WHERE " : " AND ") + "SYSTEMROLE_TYPE IN (" +
                        string.Join(",", searchModel.SearchParameter.SYSTEMROLE_TYPES.Split(',').Select(t => t.TryParseToInt())) + ")";
                }
            }

            // All filtering up to here happens in the database; everything after works on this
            // DataTable.
            DataTable dt = new SuperMap.RealEstate.FrameWork.Platform.Business.PERMISSIONAPPLY(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_FRAMEWORK.T_USERSYSTEMROLE" + whereSql);

            //存在关键字模糊查询
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // keyWord.Key is a comma-separated list of column names, and keyWord.Value is the
                // text searched for in each of them.
                var keyList = searchModel.keyWord.Key.Split(',');
                foreach (var item in keyList)
                {
                    string columnName = item.Trim();
                    // Names that are blank or missing from the result are skipped, so an unknown
                    // column never reaches the RowFilter.
                    if (columnName == "" || !dt.Columns.Contains(columnName))
                    {
                        continue;
                    }
                    columnName = dt.Columns[columnName].ColumnName;
                    // Builds a DataView filter that ORs one LIKE test per column. Brackets wrap
                    // the column name, with backslash and ']' escaped, and single quotes in the
                    // value are doubled. For example, Key "USER_ID,SYSTEMROLE_TYPE" with value "5"
                    // gives [USER_ID] like '%5%' or [SYSTEMROLE_TYPE] like '%5%'.
                    keyWhereSql += (keyWhereSql == "" ? "" : " or ") + "[" + columnName.Replace("\\", "\\\\").Replace("]", "\\]") + "] like '%"
                                          + ("" + searchModel.keyWord.Value).Replace("'", "''") + "%'";
                }
            }

            //存在关键字模糊查询
            if (keyWhereSql != "")
            {
                dt.DefaultView.RowFilter = keyWhereSql;
            }
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable materializes the filtered, sorted view, so the count and the paging below
            // see only matching rows, in sort order.
            dt = dt.DefaultView.ToTable();
            //总数量
            TotalCount = dt.Rows.Count;
            // TotalCount is taken before paging, so it reports every match rather than only the
            // rows on this page.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                USERSYSTEMROLEModel usersystemroleModel = new USERSYSTEMROLEModel();
                BindDataRowToModel(dr, usersystemroleModel);
                pageResult.Add(usersystemroleModel);
            }
            return pageResult;
        }

        /// <summary>
        /// 将DataRow绑定到实体类上
        /// </summary>
        /// <param name="drUSERSYSTEMROLE"></param>
        /// <param name="usersystemroleModel"></param>
        public static void BindDataRowToModel(DataRow drUSERSYSTEMROLE, USERSYSTEMROLEModel usersystemroleModel)
        {
            // Each column is checked for empty text before parsing, so a DBNull value leaves the
            // model property at its default.
            if (drUSERSYSTEMROLE["USERSYSTEMROLE_ID"].ToString() != "")
            {
                usersystemroleModel.USERSYSTEMROLE_ID = drUSERSYSTEMROLE["USERSYSTEMROLE_ID"].TryParseToInt();
            }
            if (drUSERSYSTEMROLE["USER_ID"].ToString() != "")
            {
                usersystemroleModel.USER_ID = drUSERSYSTEMROLE["USER_ID"].TryParseToInt();
            }
            if (drUSERSYSTEMROLE["SYSTEMROLE_ID"].ToString() != "")
            {
                usersystemroleModel.SYSTEMROLE_ID = drUSERSYSTEMROLE["SYSTEMROLE_ID"].TryParseToInt();
            }
            if (drUSERSYSTEMROLE["OPERATE_DATE"].ToString() != "")
            {
                usersystemroleModel.OPERATE_DATE = drUSERSYSTEMROLE["OPERATE_DATE"].TryParseToDateTime();
            }
            if (drUSERSYSTEMROLE["SYSTEMROLE_TYPE"].ToString() != "")
            {
                usersystemroleModel.SYSTEMROLE_TYPE = drUSERSYSTEMROLE["SYSTEMROLE_TYPE"].TryParseToInt();
            }
        }

        /// <summary>
        /// 得到用户系统角色表,存储用户和系统角色之间的对应关系 详情
        /// </summary>
        public static USERSYSTEMROLEModel GetUSERSYSTEMROLEDetail(Transaction transaction, int USERSYSTEMROLEId)
        {
            USERSYSTEMROLEModel usersystemroleModel = new USERSYSTEMROLEModel();
            // The integer id is written directly into the SQL text.
            string whereSql = "WHERE USERSYSTEMROLE_ID = " + USERSYSTEMROLEId;
            DataTable dt = new SuperMap.RealEstate.FrameWork.Platform.Business.PERMISSIONAPPLY(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_FRAMEWORK.T_USERSYSTEMROLE " + whereSql);
            // When no row matches, an empty model is returned rather than null.
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], usersystemroleModel);
            }
            return usersystemroleModel;
        }

        /// <summary>
        /// 添加(修改)用户系统角色表,存储用户和系统角色之间的对应关系
        /// </summary>
        public static bool SynchroUSERSYSTEMROLE(Transaction transaction, USERSYSTEMROLEModel usersystemroleModel)
        {
            bool bReturn = true;
            string cmdText = "";
            //忽略的字段
            List<string> ignoreDefFields = new List<string>();
            // 映射数据表字段与模型成员字段的关系
            Dictionary<string, string> mappingFields = new Dictionary<string, string>();
            // 数据表
            string tablename = "PLATFORM_FRAMEWORK.T_USERSYSTEMROLE";
            // 键表
            string keyFieldName = "USERSYSTEMROLE_ID";
            // 序列
            string seqName = "SEQ_USERSYSTEMROLE";
            PERMISSIONAPPLY PERMISSIONAPPLY = new PERMISSIONAPPLY(transaction);
            // These list-filter fields are not table columns, so they are left out of the
            // generated SQL.
            ignoreDefFields.Add("USER_IDS");
            ignoreDefFields.Add("SYSTEMROLE_IDS");
            ignoreDefFields.Add("SYSTEMROLE_TYPES");
            // A non-null USERSYSTEMROLE_ID means update; a null one means insert.
            if (usersystemroleModel.USERSYSTEMROLE_ID != null)
            {
                // 更新
                string editIndent = " WHERE USERSYSTEMROLE_ID = " + usersystemroleModel.USERSYSTEMROLE_ID;
                //验证是否存在，不存在直接返回
                int num = PERMISSIONAPPLY.ExecuteDataTable("SELECT * FROM PLATFORM_FRAMEWORK.T_USERSYSTEMROLE" + editIndent).Rows.Count;
                if (num <= 0)
                {
                    // Updating an id that does not exist returns false without writing anything.
                    return false;
                }
                // Mode 1 generates an UPDATE limited by the WHERE clause built above.
                cmdText = OperationDataHelper<USERSYSTEMROLEModel>.GetTableExcuteSQL(usersystemroleModel, 1, tablename, keyFieldName, seqName, mappingFields, ignoreDefFields, editIndent);
            }
            else
            {
                // 新增

                DataTable maxCode = PERMISSIONAPPLY.ExecuteDataTable("SELECT " + seqName + ".NEXTVAL FROM DUAL");
                // The next sequence value is fetched first and stored on the model, so the caller
                // can read the new id after the call.
                usersystemroleModel.USERSYSTEMROLE_ID = maxCode.Rows[0][0].TryParseToInt();

                // Mode 0 generates an INSERT using the id just assigned.
                cmdText = OperationDataHelper<USERSYSTEMROLEModel>.GetTableExcuteSQL(usersystemroleModel, 0, tablename, keyFieldName, seqName, mappingFields, ignoreDefFields, "");
            }
            int retn = PERMISSIONAPPLY.ExecuteNonQuery(cmdText);
            // Returns true whenever the statement runs; the affected-row count in retn is not
            // checked.
            return bReturn;
        }

        /// <summary>
        /// 刪除用户系统角色表,存储用户和系统角色之间的对应关系
        /// </summary>
        /// <returns></returns>
        public static bool DeleteUSERSYSTEMROLE(Transaction transaction, int? USERSYSTEMROLEId)
        {
            bool bReturn = false;
            if (USERSYSTEMROLEId != null)
            {
                // A null id returns false without running any query.
                int retn = new PERMISSIONAPPLY(transaction).ExecuteNonQuery(string.Format("DELETE FROM PLATFORM_FRAMEWORK.T_USERSYSTEMROLE WHERE USERSYSTEMROLE_ID = {0}", USERSYSTEMROLEId));
                // Returns true only if at least one row was deleted.
                bReturn = retn > 0;
            }
            return bReturn;
        }

        /// <summary>
        /// 同步角色管理
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="synchroDetailList"></param>
        /// <returns></returns>
        public static bool SynchroDetailList(Transaction transaction, SynchroDetailListModel synchroDetailList)
        {
            // A null input or a role id of 0 is rejected before any database work.
            if (synchroDetailList == null || synchroDetailList.SYSTEMROLE_ID == 0)
                return false;

            List<USERSYSTEMROLEModel> newUSERSYSTEMROLEList = synchroDetailList.DetailList;
            int SYSTEMROLE_ID = synchroDetailList.SYSTEMROLE_ID;
            //给输入的数据赋值
            foreach (var usersystemroleModel in synchroDetailList.DetailList)
            {
                // Every incoming item takes the request's role id, so its comparison key matches
                // the stored rows of that role.
                usersystemroleModel.SYSTEMROLE_ID = SYSTEMROLE_ID;
            }
            bool bReturn = false;
            int num = 0;
            //原有数据
            List<USERSYSTEMROLEModel> oldUSERSYSTEMROLEList = USERSYSTEMROLEHelper.GetUSERSYSTEMROLEList(transaction, ref num, new SearchModel<USERSYSTEMROLEModel>() { PageSize = 99999999, PageIndex = 1, SearchParameter = new USERSYSTEMROLEModel() { SYSTEMROLE_ID = SYSTEMROLE_ID } });
            //新增的数据
            foreach (var usersystemroleItem in newUSERSYSTEMROLEList.Except(oldUSERSYSTEMROLEList, f => String.Format("{0}-{1}", f.USER_ID, f.SYSTEMROLE_ID)).ToList())
            {
                // Incoming items whose key is not among the stored rows are written. One with a
                // USERSYSTEMROLE_ID updates that row, and one without it gets a new id.
                bReturn = USERSYSTEMROLEHelper.SynchroUSERSYSTEMROLE(transaction, usersystemroleItem);
            }
            //删除的数据
            foreach (var usersystemroleItem in oldUSERSYSTEMROLEList.Except(newUSERSYSTEMROLEList, f => String.Format("{0}-{1}", f.USER_ID, f.SYSTEMROLE_ID)).ToList())
            {
                // Stored rows whose key is absent from the incoming list are deleted by their id.
                bReturn = USERSYSTEMROLEHelper.DeleteUSERSYSTEMROLE(transaction, usersystemroleItem.USERSYSTEMROLE_ID);
            }

            // The result reflects only the last insert or delete; if nothing was added or removed
            // it stays false.
            return bReturn;
        }
    }
}
