/*
 * Static data-access routines for system roles: a paged and filtered list, a detail view with
 * linked modules and users, create or update with module-link rewriting, soft deletion, several
 * tree builders and per-pattern counts. Each routine takes a caller-supplied Transaction and
 * builds its SYSTEMROLE (or related) entity objects on it, so the reads and writes of one call
 * share that transaction. DataTable rows become SYSTEMROLEModel through BindDataRowToModel, and
 * loaded entities through BindObjectToModel. SynchroModelToObject copies in the other direction
 * before an Insert or Update. The tree builders load the filtered role table once, then recurse
 * over it in memory with DataTable.Select on SYSTEMROLE_PID, treating -1 as the parent of
 * top-level roles.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using MathNet.Numerics;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Holds no fields, so every method depends only on its arguments and on the database as seen
    /// through the transaction passed in.
    /// </summary>
    public class SYSTEMROLEHelper
    {
        #region 基础API
        /// <summary>
        /// 获取系统角色列表
        /// </summary>
        /// <param name="TotalCount">返回数据总数量</param>
        /// <param name="transaction">数据库事务</param>
        /// <param name="searchModel">模糊搜搜条件</param>
        /// <returns>数据列表</returns>
        public static List<SYSTEMROLEModel> GetSYSTEMROLEList(Transaction transaction, ref int TotalCount, SearchModel<SYSTEMROLEModel> searchModel)
        {
            List<SYSTEMROLEModel> returnList = new List<SYSTEMROLEModel>();
            string whereSQL = "";
            if (searchModel.SearchParameter != null)
            {
                // The structured search conditions become a SQL fragment that filters on the
                // database side. The keyword search below is applied later, in memory, on the rows
                // already fetched.
                whereSQL = OperationDataHelper<SYSTEMROLEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (whereSQL != "")
                    whereSQL = "WHERE " + whereSQL;
            }
            // Without search parameters, or when they produce no condition, whereSQL stays empty
            // and the whole role table is loaded.
            DataTable dt = new SYSTEMROLE(transaction).FillDataTable(whereSQL);
            string keyWordFilter = "";
            // searchModel.keyWord.Key is a comma-separated list of column names, and the same
            // value is searched in each of them.
            if (searchModel.keyWord != null && !String.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Single quotes are doubled because the value is placed inside a quoted RowFilter
                // literal; a null value becomes an empty pattern, which with "like '%%'" matches
                // any non-null column value.
                string keyWordValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                foreach (string item in searchModel.keyWord.Key.Split(','))
                {
                    // The terms are joined with "or". For example, Key
                    // "SYSTEMROLE_NAME,SYSTEMROLE_DESC" with Value "adm" gives "SYSTEMROLE_NAME
                    // like '%adm%' or SYSTEMROLE_DESC like '%adm%'".
                    keyWordFilter += (keyWordFilter == "" ? "" : " or ") + item + " like '%" + keyWordValue + "%'";
                }
            }
            if (keyWordFilter != "")
                dt.DefaultView.RowFilter = keyWordFilter;
            //排序
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable materialises the view, so the table now holds only the rows that pass the
            // keyword filter, in the requested sort order.
            dt = dt.DefaultView.ToTable();
            // The total is taken after filtering but before paging, so callers get the full match
            // count while the list holds a single page.
            TotalCount = dt.Rows.Count;
            //取当前页数据
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                SYSTEMROLEModel systemroleModel = new SYSTEMROLEModel();
                BindDataRowToModel(dr, systemroleModel);
                returnList.Add(systemroleModel);
            }
            return returnList;
        }

        /// <summary>
        /// 实体的值传给Model
        /// </summary>
        /// <param name="drSYSTEMROLE"></param>
        /// <param name="systemroleModel"></param>
        public static void BindDataRowToModel(DataRow drSYSTEMROLE, SYSTEMROLEModel systemroleModel)
        {
            // ID, PID, STATUS, STAFF_ID and OPERATE_DATE go straight through the TryParse helpers,
            // while the nullable columns below are assigned only when their text is non-blank.
            systemroleModel.SYSTEMROLE_ID = drSYSTEMROLE["SYSTEMROLE_ID"].TryParseToInt();
            systemroleModel.SYSTEMROLE_PID = drSYSTEMROLE["SYSTEMROLE_PID"].TryParseToInt();
            // A DBNull cell turns into an empty string through ToString, so a null column skips
            // the assignment and the model property keeps its default value.
            if (!String.IsNullOrWhiteSpace(drSYSTEMROLE["SYSTEMROLE_TYPE"].ToString()))
            {
                systemroleModel.SYSTEMROLE_TYPE = drSYSTEMROLE["SYSTEMROLE_TYPE"].TryParseToShort();
            }
            if (!String.IsNullOrWhiteSpace(drSYSTEMROLE["SYSTEMROLE_PROVINCE"].ToString()))
            {
                systemroleModel.SYSTEMROLE_PROVINCE = drSYSTEMROLE["SYSTEMROLE_PROVINCE"].TryParseToInt();
            }
            if (!String.IsNullOrWhiteSpace(drSYSTEMROLE["SYSTEMROLE_BUSINESS"].ToString()))
            {
                systemroleModel.SYSTEMROLE_BUSINESS = drSYSTEMROLE["SYSTEMROLE_BUSINESS"].TryParseToInt();
            }
            if (!String.IsNullOrWhiteSpace(drSYSTEMROLE["SYSTEMROLE_PATTERN"].ToString()))
            {
                systemroleModel.SYSTEMROLE_PATTERN = drSYSTEMROLE["SYSTEMROLE_PATTERN"].TryParseToShort();
            }
            systemroleModel.SYSTEMROLE_NAME = drSYSTEMROLE["SYSTEMROLE_NAME"].ToString();
            if (!String.IsNullOrWhiteSpace(drSYSTEMROLE["SYSTEMROLE_LEVEL"].ToString()))
            {
                systemroleModel.SYSTEMROLE_LEVEL = drSYSTEMROLE["SYSTEMROLE_LEVEL"].TryParseToShort();
            }
            if (!String.IsNullOrWhiteSpace(drSYSTEMROLE["SYSTEMROLE_INDEX"].ToString()))
            {
                systemroleModel.SYSTEMROLE_INDEX = drSYSTEMROLE["SYSTEMROLE_INDEX"].TryParseToInt();
            }
            systemroleModel.SYSTEMROLE_ICO = drSYSTEMROLE["SYSTEMROLE_ICO"].ToString();
            systemroleModel.SYSTEMROLE_STATUS = drSYSTEMROLE["SYSTEMROLE_STATUS"].TryParseToShort();
            systemroleModel.STAFF_ID = drSYSTEMROLE["STAFF_ID"].TryParseToInt();
            systemroleModel.STAFF_NAME = drSYSTEMROLE["STAFF_NAME"].ToString();
            systemroleModel.OPERATE_DATE = drSYSTEMROLE["OPERATE_DATE"].TryParseToDateTime();
            systemroleModel.SYSTEMROLE_DESC = drSYSTEMROLE["SYSTEMROLE_DESC"].ToString();
        }

        /// <summary>
        /// 系统角色详情
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="SYSTEMROLEId">系统角色ID</param>
        /// <returns>系统角色详情</returns>
        public static SYSTEMROLEModel GetSYSTEMROLEDetail(Transaction transaction, int SYSTEMROLEId)
        {
            // When no role has the given ID, this empty model is returned rather than null, and
            // the module and user lists stay unset.
            SYSTEMROLEModel returnModel = new SYSTEMROLEModel();
            SYSTEMROLE _SYSTEMROLE = new SYSTEMROLE(transaction);
            _SYSTEMROLE.SYSTEMROLE_ID = SYSTEMROLEId;
            // Select loads the entity by the SYSTEMROLE_ID set just above and reports whether a
            // row was found.
            if (_SYSTEMROLE.Select())
            {
                BindObjectToModel(_SYSTEMROLE, returnModel);

                //取角色功能
                DataTable dt = SYSTEMMODULEHelper.GetSystemRoleModules(transaction, SYSTEMROLEId.ToString());
                if (dt.Rows.Count > 0)
                {
                    returnModel.SystemModuleList = new int[dt.Rows.Count];
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        returnModel.SystemModuleList[i] = dt.Rows[i]["SYSTEMMODULE_ID"].TryParseToInt();
                    }
                }

                //取人员
                string strSql = string.Format(@"SELECT 
                    A.USER_ID,B.USERTYPE_ID,B.USER_NAME
                FROM 
                    PLATFORM_FRAMEWORK.T_USERSYSTEMROLE A,
                    PLATFORM_FRAMEWORK.T_USER B
                WHERE 
                     A.USER_ID = B.USER_ID AND 
                     A.SYSTEMROLE_ID = {0} AND A.SYSTEMROLE_TYPE ={1}", SYSTEMROLEId, _SYSTEMROLE.SYSTEMROLE_TYPE);
                // The users are those linked through T_USERSYSTEMROLE with both the same role ID
                // and the same role type as the loaded role.
                var dtUser = _SYSTEMROLE.ExecuteDataTable(strSql);
                if (dtUser.Rows.Count > 0)
                {
                    // The IDs, user type IDs and names are each read from a column of the same
                    // query result and converted to lists.
                    returnModel.UserIds = CommonHelper.JoinListFromDataTable(dtUser, "USER_ID", "").Select(s => s.TryParseToInt()).ToList();
                    returnModel.UserTypeIds = CommonHelper.JoinListFromDataTable(dtUser, "USERTYPE_ID", "").Select(s => s.TryParseToInt()).ToList();
                    returnModel.UserNames = CommonHelper.JoinListFromDataTable(dtUser, "USER_NAME", "");
                }
            }
            return returnModel;
        }
        /// <summary>
        /// 实体的值传给Model
        /// </summary>
        ///  <param name="_SYSTEMROLE">系统角色业务类对象</param>
        /// <param name="systemroleModel">系统角色Model对象</param>
        public static void BindObjectToModel(SYSTEMROLE _SYSTEMROLE, SYSTEMROLEModel systemroleModel)
        {
            systemroleModel.SYSTEMROLE_ID = _SYSTEMROLE.SYSTEMROLE_ID;
            systemroleModel.SYSTEMROLE_PID = _SYSTEMROLE.SYSTEMROLE_PID;
            systemroleModel.SYSTEMROLE_TYPE = _SYSTEMROLE.SYSTEMROLE_TYPE;
            systemroleModel.SYSTEMROLE_PROVINCE = _SYSTEMROLE.SYSTEMROLE_PROVINCE;
            systemroleModel.SYSTEMROLE_BUSINESS = _SYSTEMROLE.SYSTEMROLE_BUSINESS;
            systemroleModel.SYSTEMROLE_PATTERN = _SYSTEMROLE.SYSTEMROLE_PATTERN;
            systemroleModel.SYSTEMROLE_NAME = _SYSTEMROLE.SYSTEMROLE_NAME;
            systemroleModel.SYSTEMROLE_LEVEL = _SYSTEMROLE.SYSTEMROLE_LEVEL;
            systemroleModel.SYSTEMROLE_INDEX = _SYSTEMROLE.SYSTEMROLE_INDEX;
            systemroleModel.SYSTEMROLE_ICO = _SYSTEMROLE.SYSTEMROLE_ICO;
            systemroleModel.SYSTEMROLE_STATUS = _SYSTEMROLE.SYSTEMROLE_STATUS;
            systemroleModel.STAFF_ID = _SYSTEMROLE.STAFF_ID;
            systemroleModel.STAFF_NAME = _SYSTEMROLE.STAFF_NAME;
            systemroleModel.OPERATE_DATE = _SYSTEMROLE.OPERATE_DATE;
            systemroleModel.SYSTEMROLE_DESC = _SYSTEMROLE.SYSTEMROLE_DESC;
        }
        /// <summary>
        /// 更新、新建系统角色
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="systemroleModel">系统角色Model对象</param>
        /// <returns></returns>
        public static bool SynchroSYSTEMROLE(Transaction transaction, SYSTEMROLEModel systemroleModel)
        {
            // The result turns false only when an ID is given but no matching row exists. A fresh
            // insert always leaves it true.
            bool flag = true;
            SYSTEMROLE _SYSTEMROLE = new SYSTEMROLE(transaction);
            // A non-null ID means update an existing role, and a null ID means insert a new one.
            if (systemroleModel.SYSTEMROLE_ID != null)
            {
                _SYSTEMROLE.SYSTEMROLE_ID = systemroleModel.SYSTEMROLE_ID;
                if (_SYSTEMROLE.Select())
                {
                    SynchroModelToObject(_SYSTEMROLE, systemroleModel);
                    _SYSTEMROLE.Update();
                }
                else
                    flag = false;
            }
            else
            {
                // For a new role the model fields are copied first, so the defaults from
                // SynchroModelToObject (PID -1, status 1, current time) apply before Insert.
                SynchroModelToObject(_SYSTEMROLE, systemroleModel);
                _SYSTEMROLE.Insert();
                // The ID produced by Insert is copied back into the model, so the caller sees the
                // new key and the module links below can use it.
                systemroleModel.SYSTEMROLE_ID = _SYSTEMROLE.SYSTEMROLE_ID;

            }
            // A null SystemModuleList leaves the existing module links untouched. An empty array
            // clears every link of the role and adds none.
            if (systemroleModel.SystemModuleList != null)
            {
                //清除角色与功能关系
                string sqlDelete = "DELETE FROM T_SYSTEMROLEMODULE WHERE SYSTEMROLE_ID = " + _SYSTEMROLE.SYSTEMROLE_ID.ToString();
                // The old links are removed before the new ones are inserted, so the stored set
                // ends up equal to the array rather than a union with earlier links.
                _SYSTEMROLE.ExecuteNonQuery(sqlDelete);

                //设置角色与功能关系
                if (systemroleModel.SystemModuleList.Length > 0)
                {
                    // Each module ID gets its own link row stamped with the current time. Repeated
                    // IDs in the array produce repeated inserts.
                    foreach (var moduleId in systemroleModel.SystemModuleList)
                    {
                        SYSTEMROLEMODULE _SYSTEMROLEMODULE = new SYSTEMROLEMODULE(_SYSTEMROLE);
                        _SYSTEMROLEMODULE.SYSTEMROLE_ID = _SYSTEMROLE.SYSTEMROLE_ID;
                        _SYSTEMROLEMODULE.SYSTEMMODULE_ID = moduleId;
                        _SYSTEMROLEMODULE.OPERATE_DATE =DateTime.Now;
                        _SYSTEMROLEMODULE.Insert();
                    }
                }
            }
            return flag;
        }
        /// <summary>
        /// Model的值传给实体
        /// </summary>
        /// <param name="_SYSTEMROLE">系统角色业务类对象</param>
        /// <param name="systemroleModel">系统角色Model对象</param>
        public static void SynchroModelToObject(SYSTEMROLE _SYSTEMROLE, SYSTEMROLEModel systemroleModel)
        {
            // A missing parent becomes -1, the value the tree builders use to find top-level
            // roles.
            if (systemroleModel.SYSTEMROLE_PID == null)
            {
                _SYSTEMROLE.SYSTEMROLE_PID = -1;
            }
            else
            {
                _SYSTEMROLE.SYSTEMROLE_PID = systemroleModel.SYSTEMROLE_PID;
            }
            // The type is written only when given, so on update the stored type stays as it was if
            // the model leaves it null.
            if (systemroleModel.SYSTEMROLE_TYPE != null)
            {
                _SYSTEMROLE.SYSTEMROLE_TYPE = (Int16)systemroleModel.SYSTEMROLE_TYPE;
            }
            // These fields are copied even when null, so on update a null in the model overwrites
            // the stored value.
            _SYSTEMROLE.SYSTEMROLE_PROVINCE = systemroleModel.SYSTEMROLE_PROVINCE;
            _SYSTEMROLE.SYSTEMROLE_BUSINESS = systemroleModel.SYSTEMROLE_BUSINESS;
            _SYSTEMROLE.SYSTEMROLE_PATTERN = systemroleModel.SYSTEMROLE_PATTERN;
            _SYSTEMROLE.SYSTEMROLE_NAME = systemroleModel.SYSTEMROLE_NAME;
            _SYSTEMROLE.SYSTEMROLE_LEVEL = systemroleModel.SYSTEMROLE_LEVEL;
            _SYSTEMROLE.SYSTEMROLE_INDEX = systemroleModel.SYSTEMROLE_INDEX;
            _SYSTEMROLE.SYSTEMROLE_ICO = systemroleModel.SYSTEMROLE_ICO;
            // A role with no status in the model is saved with status 1, the value that the
            // ShowStatus filters select.
            if (systemroleModel.SYSTEMROLE_STATUS == null)
            {
                _SYSTEMROLE.SYSTEMROLE_STATUS = 1;
            }
            else
            {
                _SYSTEMROLE.SYSTEMROLE_STATUS = systemroleModel.SYSTEMROLE_STATUS;
            }
            _SYSTEMROLE.STAFF_ID = systemroleModel.STAFF_ID;
            _SYSTEMROLE.STAFF_NAME = systemroleModel.STAFF_NAME;
            // A missing operate date is filled with the current local time.
            if (systemroleModel.OPERATE_DATE == null)
            {
                _SYSTEMROLE.OPERATE_DATE = DateTime.Now;
            }
            else
            {
                _SYSTEMROLE.OPERATE_DATE = systemroleModel.OPERATE_DATE;
            }
            _SYSTEMROLE.SYSTEMROLE_DESC = systemroleModel.SYSTEMROLE_DESC;

        }

        /// <summary>
        /// 删除系统角色
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="SYSTEMROLEId">系统角色ID</param>
        /// <returns></returns>
        public static bool DeleteSYSTEMROLE(Transaction transaction, int? SYSTEMROLEId)
        {
            // Returns false for a null ID or an unknown role. Otherwise it returns the result of
            // Update.
            bool flag = false;
            if(SYSTEMROLEId!=null)
            {
                SYSTEMROLE _SYSTEMROLE = new SYSTEMROLE(transaction);
                _SYSTEMROLE.SYSTEMROLE_ID = SYSTEMROLEId;
                if (_SYSTEMROLE.Select())
                {
                    // Deletion is logical: the row stays and its status is set to 0, so the
                    // ShowStatus filters (SYSTEMROLE_STATUS = 1) hide it while GetSYSTEMROLEList
                    // still returns it.
                    _SYSTEMROLE.SYSTEMROLE_STATUS = 0;
                    flag = _SYSTEMROLE.Update();
                }
            }
            return flag;
        }

        /// <summary>
        /// 系统角色
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="SystemRolePID">起始ID</param>
        /// <returns>系统角色</returns>
        public static List<NestingModel<SYSTEMROLEModel>> GetNestingSystemRoleLsit(Transaction transaction, int? SystemRolePID, bool ShowStatus, int? ProvinceCode, string SystemRolePattern, string SystemRoleName, int? SystemRole_Type)
        {
            List<NestingModel<SYSTEMROLEModel>> returnModelList = new List<NestingModel<SYSTEMROLEModel>>();
            // Each filter appends its condition with "WHERE " when it is the first one and " AND "
            // otherwise, so any subset of the filters yields valid SQL.
            string whereSQL = "";
            if (ShowStatus)
            {
                whereSQL = "WHERE SYSTEMROLE_STATUS = 1";
            }
            if (ProvinceCode != null)
            {
                whereSQL += (whereSQL == "" ? "WHERE " : " AND ") + "SYSTEMROLE_PROVINCE = " + ProvinceCode;
            }
            if (!String.IsNullOrWhiteSpace(SystemRolePattern))
            {
                // The pattern text is split on commas, trimmed, and only parts that parse as short
                // are kept. For example, "1000, x,2000" becomes "1000,2000".
                string patternList = string.Join(",", SystemRolePattern.Split(',').Select(s => s.Trim()).Where(s => short.TryParse(s, out short _)));
                // When no part parses, the clause becomes "IN (NULL)". In SQL that matches no row,
                // so the result is empty instead of ignoring the filter.
                whereSQL += (whereSQL == "" ? "WHERE " : " AND ") + "SYSTEMROLE_PATTERN IN (" + (patternList == "" ? "NULL" : patternList) + ")";
            }
            if (SystemRole_Type != null)
            {
                whereSQL += (whereSQL == "" ? "WHERE " : " AND ") + string.Format(" SYSTEMROLE_TYPE = {0}", SystemRole_Type);
            }
            // All filtered roles are loaded once, and the whole tree is then built from this one
            // table without further queries.
            DataTable allDt = new SYSTEMROLE(transaction).FillDataTable(whereSQL);
            // With -1, every filtered role whose parent is -1 becomes a top-level node, sorted by
            // SYSTEMROLE_INDEX and then by ID.
            if (SystemRolePID == -1)
            {
                foreach (DataRow dr in allDt.Select("SYSTEMROLE_PID = " + SystemRolePID, "SYSTEMROLE_INDEX,SYSTEMROLE_ID"))
                {
                    NestingModel<SYSTEMROLEModel> newmodel = new NestingModel<SYSTEMROLEModel>();
                    SYSTEMROLEModel systemroleModel = new SYSTEMROLEModel();
                    BindDataRowToModel(dr, systemroleModel);
                    newmodel.node = systemroleModel;
                    //子节点
                    List<NestingModel<SYSTEMROLEModel>> children = new List<NestingModel<SYSTEMROLEModel>>();
                    // Children are looked up only in the filtered table, so a child that fails the
                    // status, province, pattern or type filter is left out along with its subtree.
                    BinData(systemroleModel.SYSTEMROLE_ID, children, allDt, SystemRoleName);
                    newmodel.children = children;
                    // With a name filter, a node is kept when its own name contains the text or
                    // when any descendant was kept, so the path to each match survives.
                    if (String.IsNullOrWhiteSpace(SystemRoleName) || children.Count > 0 || systemroleModel.SYSTEMROLE_NAME.Contains(SystemRoleName))
                    {
                        returnModelList.Add(newmodel);
                    }
                }
            }
            else
            {
                // For any other start ID, the single root is loaded by key through the entity. It
                // is not checked against the filters, and only its descendants come from the
                // filtered table.
                SYSTEMROLE _SYSTEMROLE = new SYSTEMROLE(transaction);
                _SYSTEMROLE.SYSTEMROLE_ID = SystemRolePID;
                if (_SYSTEMROLE.Select())
                {
                    NestingModel<SYSTEMROLEModel> newmodel = new NestingModel<SYSTEMROLEModel>();
                    SYSTEMROLEModel systemroleModel = new SYSTEMROLEModel();
                    BindObjectToModel(_SYSTEMROLE, systemroleModel);
                    newmodel.node = systemroleModel;
                    //子节点
                    List<NestingModel<SYSTEMROLEModel>> children = new List<NestingModel<SYSTEMROLEModel>>();
                    BinData(systemroleModel.SYSTEMROLE_ID, children, allDt, SystemRoleName);
                    newmodel.children = children;
                    if (String.IsNullOrWhiteSpace(SystemRoleName) || children.Count > 0 || systemroleModel.SYSTEMROLE_NAME.Contains(SystemRoleName))
                    {
                        returnModelList.Add(newmodel);
                    }
                }
            }
            // The in-memory table is cleared and disposed once the models have been built, since
            // the models hold copies of its values.
            allDt.Clear();
            allDt.Dispose();
            return returnModelList;
        }

        /// <summary>
        /// 绑定树
        /// </summary>
        /// <param name="SystemRolePID"></param>
        /// <param name="nestingModelList"></param>
        /// <param name="dataTable"></param>
        /// <param name="SystemRoleName"></param>
        public static void BinData(int? SystemRolePID, List<NestingModel<SYSTEMROLEModel>> nestingModelList, DataTable dataTable, string SystemRoleName)
        {
            // Recursion keys on SYSTEMROLE_PID. The parent links must form a tree, because a cycle
            // would make this recurse without end.
            foreach (DataRow dr in dataTable.Select("SYSTEMROLE_PID = " + SystemRolePID, "SYSTEMROLE_INDEX,SYSTEMROLE_ID"))
            {
                NestingModel<SYSTEMROLEModel> newmodel = new NestingModel<SYSTEMROLEModel>();
                SYSTEMROLEModel systemroleModel = new SYSTEMROLEModel();
                BindDataRowToModel(dr, systemroleModel);
                newmodel.node = systemroleModel;
                //子节点
                if (dataTable.Select("SYSTEMROLE_PID = " + systemroleModel.SYSTEMROLE_ID).Count() >= 0)
                {
                    List<NestingModel<SYSTEMROLEModel>> children = new List<NestingModel<SYSTEMROLEModel>>();
                    BinData(systemroleModel.SYSTEMROLE_ID, children, dataTable, SystemRoleName);
                    newmodel.children = children;
                    // Same rule as at the top level. For example, with filter "财务", a non-matching
                    // parent whose child matches is kept together with that child, while a
                    // non-matching leaf is dropped.
                    if (String.IsNullOrWhiteSpace(SystemRoleName) || children.Count > 0 || systemroleModel.SYSTEMROLE_NAME.Contains(SystemRoleName))
                    {
                        nestingModelList.Add(newmodel);
                    }
                }
            }
        }
        #endregion

        #region 系统角色的树型结构
        /// <summary>
        /// 用户系统角色树
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="UserId">用户Id</param>
        /// <param name="ShowStatus">是否只显示启用角色</param>
        /// <param name="SystemRole_Type">角色类型</param>
        /// <returns>用户系统角色树</returns>
        public static List<NestingModel<CommonPidModel>> GetUserSystemRoleTree(Transaction transaction, int UserId, bool ShowStatus = false, int? SystemRole_Type = null)
        {
            // Builds a pruned tree that keeps only the roles assigned to the user and their
            // ancestors, each mapped to a pid/value/label/level node.
            List<NestingModel<CommonPidModel>> returnModelList = new List<NestingModel<CommonPidModel>>();
            string whereSQL = "";
            if (ShowStatus)
            {
                whereSQL = "WHERE SYSTEMROLE_STATUS = 1";
            }
            if (SystemRole_Type != null)
            {
                whereSQL += (whereSQL == "" ? "WHERE " : " AND ") + string.Format(" SYSTEMROLE_TYPE = {0}", SystemRole_Type);
            }
            DataTable dt = new SYSTEMROLE(transaction).FillDataTable(whereSQL);
            // The user's roles are fetched separately. Membership is then tested against this
            // table, while the tree shape comes from dt.
            DataTable dtUserSystemRoles = GetUserRoles(transaction, UserId, SystemRole_Type);
            // Top-level roles are fixed to parent -1 here, and there is no start-ID parameter.
            foreach (DataRow dr in dt.Select("SYSTEMROLE_PID = -1", "SYSTEMROLE_INDEX,SYSTEMROLE_ID"))
            {
                NestingModel<CommonPidModel> newmodel = new NestingModel<CommonPidModel>();
                CommonPidModel commonPidModel = new CommonPidModel();
                commonPidModel.pid = dr["SYSTEMROLE_PID"].TryParseToInt();
                commonPidModel.value = dr["SYSTEMROLE_ID"].TryParseToInt();
                commonPidModel.label = dr["SYSTEMROLE_NAME"].ToString();
                commonPidModel.level = dr["SYSTEMROLE_LEVEL"].TryParseToShort();
                newmodel.node = commonPidModel;
                //子节点
                List<NestingModel<CommonPidModel>> children = new List<NestingModel<CommonPidModel>>();
                // Children are built first, because the keep-or-skip decision below depends on
                // whether any of them survived.
                BindUserRole(commonPidModel.value, children, dt, dtUserSystemRoles);
                // A node is dropped when the user holds neither it nor any kept descendant. Its
                // children list is attached only to kept nodes.
                if (children.Count <= 0 && dtUserSystemRoles.Select("SYSTEMROLE_ID = " + commonPidModel.value).Length == 0)
                {
                    continue;
                }
                newmodel.children = children;
                returnModelList.Add(newmodel);
            }
            dt.Clear();
            dt.Dispose();
            return returnModelList;
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="SystemRolePID">父ID</param>
        /// <param name="nestingModelList">结果集</param>
        /// <param name="dtSystemRole">角色数据集</param>
        /// <param name="dtUserSystemRoles">用户角色数据集</param>
        public static void BindUserRole(int? SystemRolePID, List<NestingModel<CommonPidModel>> nestingModelList, DataTable dtSystemRole, DataTable dtUserSystemRoles)
        {
            // Recursive step of GetUserSystemRoleTree, applying the same pruning at each level.
            // The parent links must form a tree.
            foreach (DataRow dr in dtSystemRole.Select("SYSTEMROLE_PID = " + SystemRolePID, "SYSTEMROLE_INDEX,SYSTEMROLE_ID"))
            {
                NestingModel<CommonPidModel> newmodel = new NestingModel<CommonPidModel>();
                CommonPidModel commonPidModel = new CommonPidModel();
                commonPidModel.pid = dr["SYSTEMROLE_PID"].TryParseToInt();
                commonPidModel.value = dr["SYSTEMROLE_ID"].TryParseToInt();
                commonPidModel.label = dr["SYSTEMROLE_NAME"].ToString();
                commonPidModel.level = dr["SYSTEMROLE_LEVEL"].TryParseToShort();
                newmodel.node = commonPidModel;
                if (dtSystemRole.Select("SYSTEMROLE_PID = " + commonPidModel.value).Length >= 0)
                {
                    List<NestingModel<CommonPidModel>> children = new List<NestingModel<CommonPidModel>>();
                    BindUserRole(commonPidModel.value, children, dtSystemRole, dtUserSystemRoles);
                    // For example, if the user holds only a grandchild role, that grandchild, its
                    // parent and the top-level role are kept, and sibling branches without user
                    // roles are skipped.
                    if (children.Count <= 0 && dtUserSystemRoles.Select("SYSTEMROLE_ID = " + commonPidModel.value).Length == 0)
                    {
                        continue;
                    }
                    newmodel.children = children;
                    nestingModelList.Add(newmodel);
                }
            }
        }

        /// <summary>
        /// 系统角色选择列表
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="SystemRolePID">父ID</param>
        /// <param name="ShowStatus">是否只显示启用角色</param>
        /// <param name="ProvinceCode">省ID</param>
        /// <returns>系统角色选择列表</returns>
        public static List<NestingModel<CommonPidModel>> BindingSystemRoleDDL(Transaction transaction, int? SystemRolePID = -1, bool ShowStatus = false, int? ProvinceCode = null, int? SystemRole_Type = null)
        {
            // Builds the full role tree for selection lists with no name or user pruning. By
            // default it starts from the top-level roles (PID -1).
            List<NestingModel<CommonPidModel>> returnModelList = new List<NestingModel<CommonPidModel>>();
            string whereSQL = "";
            if (ShowStatus)
            {
                whereSQL = "WHERE SYSTEMROLE_STATUS = 1";
            }
            if (ProvinceCode != null)
            {
                whereSQL += (whereSQL == "" ? "WHERE " : " AND ") + "SYSTEMROLE_PROVINCE = " + ProvinceCode;
            }
            if (SystemRole_Type != null)
            {
                whereSQL += (whereSQL == "" ? "WHERE " : " AND ") + string.Format(" SYSTEMROLE_TYPE = {0}", SystemRole_Type);
            }
            DataTable dt = new SYSTEMROLE(transaction).FillDataTable(whereSQL);
            // If SystemRolePID is null, the filter text becomes "SYSTEMROLE_PID = " with no value.
            foreach (DataRow dr in dt.Select("SYSTEMROLE_PID = " + SystemRolePID, "SYSTEMROLE_INDEX,SYSTEMROLE_ID"))
            {
                NestingModel<CommonPidModel> newmodel = new NestingModel<CommonPidModel>();
                CommonPidModel commonPidModel = new CommonPidModel();
                commonPidModel.pid = dr["SYSTEMROLE_PID"].TryParseToInt();
                commonPidModel.value = dr["SYSTEMROLE_ID"].TryParseToInt();
                commonPidModel.label = dr["SYSTEMROLE_NAME"].ToString();
                commonPidModel.level = dr["SYSTEMROLE_LEVEL"].TryParseToShort();
                newmodel.node = commonPidModel;
                //子节点
                List<NestingModel<CommonPidModel>> children = new List<NestingModel<CommonPidModel>>();
                // Children come from the same filtered table, so the status, province and type
                // filters apply at every depth.
                BindData(commonPidModel.value, children, dt);
                newmodel.children = children;
                returnModelList.Add(newmodel);
            }
            dt.Clear();
            dt.Dispose();
            return returnModelList;
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="SystemRolePID">父ID</param>
        /// <param name="nestingModelList">结果集</param>
        /// <param name="dataTable">数据集</param>
        public static void BindData(int? SystemRolePID, List<NestingModel<CommonPidModel>> nestingModelList, DataTable dataTable)
        {
            // Recursive step of BindingSystemRoleDDL. Every matching child is added, and leaves
            // get an empty children list.
            foreach (DataRow dr in dataTable.Select("SYSTEMROLE_PID = " + SystemRolePID, "SYSTEMROLE_INDEX,SYSTEMROLE_ID"))
            {
                NestingModel<CommonPidModel> newmodel = new NestingModel<CommonPidModel>();
                CommonPidModel commonPidModel = new CommonPidModel();
                commonPidModel.pid = dr["SYSTEMROLE_PID"].TryParseToInt();
                commonPidModel.value = dr["SYSTEMROLE_ID"].TryParseToInt();
                commonPidModel.label = dr["SYSTEMROLE_NAME"].ToString();
                commonPidModel.level = dr["SYSTEMROLE_LEVEL"].TryParseToShort();
                newmodel.node = commonPidModel;
                if (dataTable.Select("SYSTEMROLE_PID = " + commonPidModel.value).Length >= 0)
                {
                    List<NestingModel<CommonPidModel>> children = new List<NestingModel<CommonPidModel>>();
                    BindData(commonPidModel.value, children, dataTable);
                    newmodel.children = children;
                    nestingModelList.Add(newmodel);
                }
            }
        }

        /// <summary>
        /// 用户角色列表
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="UserId">用户ID</param>
        /// <param name="SystemRole_Type">角色类型</param>
        /// <returns>用户角色列表</returns>
        public static DataTable GetUserRoles(Transaction transaction, int UserId, int? SystemRole_Type)
        {
            // The optional type condition is placed inside the EXISTS subquery, where
            // SYSTEMROLE_TYPE is resolved against the T_USERSYSTEMROLE row B.
            string whereSQL = "";
            if (SystemRole_Type != null)
            {
                whereSQL = string.Format(" AND SYSTEMROLE_TYPE = {0}", SystemRole_Type);
            }
            var sql = string.Format(@"SELECT 
                    A.* 
                FROM 
                    PLATFORM_FRAMEWORK.T_SYSTEMROLE A 
                WHERE 
                    EXISTS (SELECT 1 FROM PLATFORM_FRAMEWORK.T_USERSYSTEMROLE B 
                    WHERE A.SYSTEMROLE_ID = B.SYSTEMROLE_ID AND B.USER_ID = {0} {1})", UserId, whereSQL);
            // A SYSTEMMODULE entity on the same transaction is used here just to run the SQL. The
            // result has the columns of T_SYSTEMROLE for each role linked to the user.
            return new SYSTEMMODULE(transaction).ExecuteDataTable(sql);
        }
        #endregion

        #region 系统角色归类(WEB端)
        /// <summary>
        /// 分类角色数量
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="ProvinceCode">省ID</param>
        /// <param name="SystemRole_Type">角色类型</param>
        /// <returns>分类角色数量</returns>
        public static PatternCountModel GetSystemRoleCount(Transaction transaction, int? ProvinceCode, int? SystemRole_Type)
        {
            // Counts for patterns that have no rows stay at the model's default values.
            PatternCountModel returnModel = new PatternCountModel();
            string whereSQL = "";
            if (ProvinceCode != null)
            {
                whereSQL = " WHERE SYSTEMROLE_PROVINCE = " + ProvinceCode;
            }
            if (SystemRole_Type != null)
            {
                whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + string.Format(" SYSTEMROLE_TYPE = {0}", SystemRole_Type);
            }
            // COUNT(1) is column 0 and SYSTEMROLE_PATTERN is column 1, which is why the loop reads
            // by position rather than by name.
            DataTable dtCount = new SYSTEMROLE(transaction).ExecuteDataTable(string.Format(@"SELECT COUNT(1),SYSTEMROLE_PATTERN FROM PLATFORM_FRAMEWORK.T_SYSTEMROLE {0} GROUP BY SYSTEMROLE_PATTERN", whereSQL));
            foreach (DataRow dr in dtCount.Rows)
            {
                // Only the four listed pattern values are mapped. Any other value, including a
                // null pattern (whose ToString gives an empty string), is ignored.
                switch (dr[1].ToString())
                {
                    case "1000":
                        returnModel.OwnerUnitCount = dr[0].TryParseToInt();
                        break;
                    case "2000":
                        returnModel.MerchantCount = dr[0].TryParseToInt();
                        break;
                    case "3000":
                        returnModel.TouristCount = dr[0].TryParseToInt();
                        break;
                    case "9000":
                        returnModel.AdminCount = dr[0].TryParseToInt();
                        break;
                }
            }
            return returnModel;
        }
        #endregion
    }
}
