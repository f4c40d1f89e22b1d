/*
 * Moves system module records between the platform's SYSTEMMODULE business object and
 * SYSTEMMODULEModel for listing, detail, insert or update, soft delete, and building per-menu
 * module lists and trees. Every database call goes through a SYSTEMMODULE object built on the
 * Transaction the caller passes in, and the class keeps no state of its own. GetUserModules and
 * GetSystemRoleModules run raw SQL and return a DataTable. GetSystemModuleList and
 * GetSystemModuleTree then take such a table and cut it down to one menu. SynchroSYSTEMMODULE uses
 * SynchroModelToObject to copy model fields onto the business object before it inserts or updates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 系统模块帮助类
    /// </summary>
    public class SYSTEMMODULEHelper
    {

        /// <summary>
        /// 获取系统模块信息列表
        /// </summary>
        /// <param name="searchModel">查询条件(传入值)</param>
        /// <param name="TotalCount">返回数据总数</param>
        public static List<SYSTEMMODULEModel> GetSYSTEMMODULEList(Transaction transaction,ref int TotalCount,SearchModel<SYSTEMMODULEModel> searchModel)
        {
            List<SYSTEMMODULEModel> systemmoduleModelList = new List<SYSTEMMODULEModel>();

            string WhereSQL = "";

            string RowFilterStr = "";

            if (searchModel.SearchParameter != null)
            {
                // The condition text comes from OperationDataHelper, built from SearchParameter
                // and QueryType. "WHERE " is added only when that text is non-empty, so a search
                // with no usable parameters sends an empty string and gets an unfiltered query.
                WhereSQL = OperationDataHelper<SYSTEMMODULEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);

                if (WhereSQL != "")
                {
                    WhereSQL = "WHERE " + WhereSQL;
                }
            }

            SuperMap.RealEstate.FrameWork.Platform.Business.SYSTEMMODULE sYSTEMMODULE_BLL = new SuperMap.RealEstate.FrameWork.Platform.Business.SYSTEMMODULE(transaction);

            // The keyword filter, sorting and paging below are not done in SQL. They are applied
            // in memory to this table through its DefaultView.
            DataTable dtSYSTEMMODULE = sYSTEMMODULE_BLL.FillDataTable(WhereSQL, null, 0, 0);

            // keyWord.Key is a comma-separated list of column names and keyWord.Value is the
            // search text. Each column gets a "contains" LIKE test, and the tests are joined with
            // OR. For example, Key "SYSTEMMODULE_NAME,SYSTEMMODULE_URL" with Value "abc" gives
            // "[SYSTEMMODULE_NAME] like '%abc%' or [SYSTEMMODULE_URL] like '%abc%'".
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] keyArray = searchModel.keyWord.Key.Split(',');

                // The search text is escaped once, outside the loop, because the same value is
                // used for every column.
                string likeValue = EscapeLikeValue(Convert.ToString(searchModel.keyWord.Value));

                foreach (var key in keyArray)
                {
                    // Each column name is trimmed before it is bracketed, so a Key such as "A, B"
                    // still names column B and not " B".
                    RowFilterStr += (RowFilterStr == "" ? "" : " or ") + EscapeColumnName(key.Trim()) + " like '%" + likeValue + "%'";
                }
            }

            if (RowFilterStr != "")
            {
                dtSYSTEMMODULE.DefaultView.RowFilter = RowFilterStr;
            }

            dtSYSTEMMODULE.DefaultView.Sort = searchModel.SortStr;

            // ToTable turns the filtered, sorted view into a new table, so the row count and
            // paging below see only matching rows, in sorted order.
            dtSYSTEMMODULE = dtSYSTEMMODULE.DefaultView.ToTable();

            // TotalCount is taken before paging. Callers therefore get the number of all matches,
            // not the size of the returned page.
            TotalCount = dtSYSTEMMODULE.Rows.Count;

            // After this call the table holds only the rows CommonHelper picks for PageSize and
            // PageIndex, and only those rows become models.
            dtSYSTEMMODULE = CommonHelper.GetDataTableWithPageSize(dtSYSTEMMODULE, searchModel.PageSize, searchModel.PageIndex);

            for (int i = 0; i < dtSYSTEMMODULE.Rows.Count; i++)
            {
                SYSTEMMODULEModel SYSTEMMODULEModel_Model = new SYSTEMMODULEModel();

                SYSTEMMODULEModel_Model.SYSTEMMODULE_ID = dtSYSTEMMODULE.Rows[i]["SYSTEMMODULE_ID"].TryParseToInt(0);
                SYSTEMMODULEModel_Model.SYSTEMMENU_ID = dtSYSTEMMODULE.Rows[i]["SYSTEMMENU_ID"].TryParseToInt(0);
                // The type column is parsed as an int and then cast to short, the type the model
                // field uses. STATUS on the line further down is handled the same way.
                SYSTEMMODULEModel_Model.SYSTEMMODULE_TYPE = (short)dtSYSTEMMODULE.Rows[i]["SYSTEMMODULE_TYPE"].TryParseToInt(0);
                SYSTEMMODULEModel_Model.SYSTEMMODULE_NAME = dtSYSTEMMODULE.Rows[i]["SYSTEMMODULE_NAME"].ToString();
                SYSTEMMODULEModel_Model.SYSTEMMODULE_INDEX = dtSYSTEMMODULE.Rows[i]["SYSTEMMODULE_INDEX"].TryParseToInt(0);
                SYSTEMMODULEModel_Model.SYSTEMMODULE_GUID = dtSYSTEMMODULE.Rows[i]["SYSTEMMODULE_GUID"].ToString();

                // When a row has no GUID, the model gets a value derived from its ID by ToEncrypt
                // instead, so the returned GUID field is never blank.
                if (string.IsNullOrWhiteSpace(SYSTEMMODULEModel_Model.SYSTEMMODULE_GUID))
                {
                    SYSTEMMODULEModel_Model.SYSTEMMODULE_GUID = SYSTEMMODULEModel_Model.SYSTEMMODULE_ID.ToEncrypt();
                }

                SYSTEMMODULEModel_Model.SYSTEMMODULE_URL = dtSYSTEMMODULE.Rows[i]["SYSTEMMODULE_URL"].ToString();
                SYSTEMMODULEModel_Model.SYSTEMMODULE_ICO = dtSYSTEMMODULE.Rows[i]["SYSTEMMODULE_ICO"].ToString();
                SYSTEMMODULEModel_Model.SYSTEMMODULE_STATUS = (short)dtSYSTEMMODULE.Rows[i]["SYSTEMMODULE_STATUS"].TryParseToInt(0);
                SYSTEMMODULEModel_Model.STAFF_ID = dtSYSTEMMODULE.Rows[i]["STAFF_ID"].TryParseToInt(0);
                SYSTEMMODULEModel_Model.STAFF_NAME = dtSYSTEMMODULE.Rows[i]["STAFF_NAME"].ToString();
                SYSTEMMODULEModel_Model.OPERATE_DATE = dtSYSTEMMODULE.Rows[i]["OPERATE_DATE"].TryParseToDateTime();
                SYSTEMMODULEModel_Model.SYSTEMMODULE_DESC = dtSYSTEMMODULE.Rows[i]["SYSTEMMODULE_DESC"].ToString();


                systemmoduleModelList.Add(SYSTEMMODULEModel_Model);
            }

            return systemmoduleModelList;
        }

        /// <summary>
        /// Wraps a name in brackets for DataColumn expression syntax, escaping backslash and
        /// closing bracket with a backslash. This way names with spaces or symbols are read as one
        /// column. For example, "A]B" becomes "[A\]B]".
        /// </summary>
        private static string EscapeColumnName(string columnName)
        {
            return "[" + columnName.Replace("\\", "\\\\").Replace("]", "\\]") + "]";
        }

        /// <summary>
        /// Makes the search text literal inside a DataView LIKE pattern. A single quote is doubled
        /// so it cannot end the string literal, and *, %, [ and ] are each wrapped in brackets so
        /// they are not treated as wildcards. For example, "50%'s" becomes "50[%]''s". A null value
        /// yields an empty string.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in value ?? "")
            {
                switch (c)
                {
                    case '\'':
                        sb.Append("''");
                        break;
                    case '*':
                    case '%':
                    case '[':
                    case ']':
                        sb.Append('[').Append(c).Append(']');
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 获取系统模块详情
        /// </summary>
        /// <param name="SYSTEMMODULEId">系统模块ID</param>
        public static SYSTEMMODULEModel GetSYSTEMMODULEDetail(Transaction transaction,int SYSTEMMODULEId)
        {
            // The model is created before the lookup. When no record matches the ID, the caller
            // gets a model with default fields rather than null.
            SYSTEMMODULEModel SYSTEMMODULEModel_Model = new SYSTEMMODULEModel();

            SuperMap.RealEstate.FrameWork.Platform.Business.SYSTEMMODULE sYSTEMMODULE_BLL = new SuperMap.RealEstate.FrameWork.Platform.Business.SYSTEMMODULE(transaction);

            sYSTEMMODULE_BLL.SYSTEMMODULE_ID = SYSTEMMODULEId;

            // Select looks the record up by the SYSTEMMODULE_ID set just above. Its result decides
            // whether the fields are copied.
            if (sYSTEMMODULE_BLL.Select())
            {
                SYSTEMMODULEModel_Model.SYSTEMMODULE_ID = sYSTEMMODULE_BLL.SYSTEMMODULE_ID;
                SYSTEMMODULEModel_Model.SYSTEMMENU_ID = sYSTEMMODULE_BLL.SYSTEMMENU_ID;
                SYSTEMMODULEModel_Model.SYSTEMMODULE_TYPE = sYSTEMMODULE_BLL.SYSTEMMODULE_TYPE;
                SYSTEMMODULEModel_Model.SYSTEMMODULE_NAME = sYSTEMMODULE_BLL.SYSTEMMODULE_NAME;
                SYSTEMMODULEModel_Model.SYSTEMMODULE_INDEX = sYSTEMMODULE_BLL.SYSTEMMODULE_INDEX;
                SYSTEMMODULEModel_Model.SYSTEMMODULE_GUID = sYSTEMMODULE_BLL.SYSTEMMODULE_GUID;
                SYSTEMMODULEModel_Model.SYSTEMMODULE_URL = sYSTEMMODULE_BLL.SYSTEMMODULE_URL;
                SYSTEMMODULEModel_Model.SYSTEMMODULE_ICO = sYSTEMMODULE_BLL.SYSTEMMODULE_ICO;
                SYSTEMMODULEModel_Model.SYSTEMMODULE_STATUS = sYSTEMMODULE_BLL.SYSTEMMODULE_STATUS;
                SYSTEMMODULEModel_Model.STAFF_ID = sYSTEMMODULE_BLL.STAFF_ID;
                SYSTEMMODULEModel_Model.STAFF_NAME = sYSTEMMODULE_BLL.STAFF_NAME;
                SYSTEMMODULEModel_Model.OPERATE_DATE = sYSTEMMODULE_BLL.OPERATE_DATE;
                SYSTEMMODULEModel_Model.SYSTEMMODULE_DESC = sYSTEMMODULE_BLL.SYSTEMMODULE_DESC;
            }

            return SYSTEMMODULEModel_Model;
        }

        /// <summary>
        /// 新增或更新系统模块信息
        /// </summary>
        /// <param name="systemmoduleModel">系统模块实体类</param>
        public static bool SynchroSYSTEMMODULE(Transaction transaction,SYSTEMMODULEModel systemmoduleModel)
        {
            // IsSuccess is set to false only in the branch where an ID is given but no stored
            // record matches it.
            bool IsSuccess = true;

            // A blank GUID is replaced on the caller's model before anything is copied. Both
            // insert and update then write a non-empty GUID, and the caller sees the new value.
            if (string.IsNullOrWhiteSpace(systemmoduleModel.SYSTEMMODULE_GUID))
            {
                systemmoduleModel.SYSTEMMODULE_GUID = Guid.NewGuid().ToString();
            }


            SuperMap.RealEstate.FrameWork.Platform.Business.SYSTEMMODULE sYSTEMMODULE_BLL = new SuperMap.RealEstate.FrameWork.Platform.Business.SYSTEMMODULE(transaction);

            // 更新与添加的判断
            if (systemmoduleModel.SYSTEMMODULE_ID != null)
            {
                // 更新
                sYSTEMMODULE_BLL.SYSTEMMODULE_ID = systemmoduleModel.SYSTEMMODULE_ID;

                // The stored record is loaded first, so fields that SynchroModelToObject leaves
                // alone keep their stored values. This includes SYSTEMMODULE_TYPE when the model's
                // type is null.
                if (sYSTEMMODULE_BLL.Select())
                {
                    SynchroModelToObject(sYSTEMMODULE_BLL, systemmoduleModel);

                    sYSTEMMODULE_BLL.Update();
                }
                else
                {
                    IsSuccess = false;
                }
            }
            else {
                // 添加
                SynchroModelToObject(sYSTEMMODULE_BLL, systemmoduleModel);
                sYSTEMMODULE_BLL.Insert();

                // The ID is read back from the business object after Insert, so the caller's model
                // carries the key of the new row.
                systemmoduleModel.SYSTEMMODULE_ID = sYSTEMMODULE_BLL.SYSTEMMODULE_ID;
            }

            return IsSuccess;
        }

        /// <summary>
        /// 数据模型赋值
        /// </summary>
        /// <param name="_SYSTEMMODULE">系统模块实体</param>
        /// <param name="systemmoduleModel">系统模块实体类</param>
        public static void SynchroModelToObject(SuperMap.RealEstate.FrameWork.Platform.Business.SYSTEMMODULE _SYSTEMMODULE,SYSTEMMODULEModel systemmoduleModel)
        {
            // Copies every model field except SYSTEMMODULE_ID, which callers set on the object
            // themselves. Null fields are copied as null, with three exceptions. A null TYPE is
            // skipped, so the object keeps its current value. A null STATUS becomes 1. A null
            // OPERATE_DATE becomes the local DateTime.Now.
            _SYSTEMMODULE.SYSTEMMENU_ID = systemmoduleModel.SYSTEMMENU_ID;
            if (systemmoduleModel.SYSTEMMODULE_TYPE != null)
            {
                _SYSTEMMODULE.SYSTEMMODULE_TYPE = systemmoduleModel.SYSTEMMODULE_TYPE;
            }
            _SYSTEMMODULE.SYSTEMMODULE_NAME = systemmoduleModel.SYSTEMMODULE_NAME;
            _SYSTEMMODULE.SYSTEMMODULE_INDEX = systemmoduleModel.SYSTEMMODULE_INDEX;
            _SYSTEMMODULE.SYSTEMMODULE_GUID = systemmoduleModel.SYSTEMMODULE_GUID;
            _SYSTEMMODULE.SYSTEMMODULE_URL = systemmoduleModel.SYSTEMMODULE_URL;
            _SYSTEMMODULE.SYSTEMMODULE_ICO = systemmoduleModel.SYSTEMMODULE_ICO;
            if (systemmoduleModel.SYSTEMMODULE_STATUS == null)
            {
                _SYSTEMMODULE.SYSTEMMODULE_STATUS = 1;
            }
            else {
                _SYSTEMMODULE.SYSTEMMODULE_STATUS = systemmoduleModel.SYSTEMMODULE_STATUS;
            }
            _SYSTEMMODULE.STAFF_ID = systemmoduleModel.STAFF_ID;
            _SYSTEMMODULE.STAFF_NAME = systemmoduleModel.STAFF_NAME;
            if (systemmoduleModel.OPERATE_DATE == null)
            {
                _SYSTEMMODULE.OPERATE_DATE = DateTime.Now;
            }
            else {
                _SYSTEMMODULE.OPERATE_DATE = systemmoduleModel.OPERATE_DATE;
            }
            _SYSTEMMODULE.SYSTEMMODULE_DESC = systemmoduleModel.SYSTEMMODULE_DESC;
        }

        /// <summary>
        /// 删除系统模块信息
        /// </summary>
        /// <param name="SYSTEMMODULEId">系统模块Id</param>
        public static bool DeleteSYSTEMMODULE(Transaction transaction,int? SYSTEMMODULEId)
        {
            // Deletion is a soft delete: the row stays and its status is set to 0, in contrast to
            // the default status 1 used on save. The method returns false for a null ID or a
            // missing record, and otherwise returns the result of Update.
            bool result = false;
            if (SYSTEMMODULEId != null)
            {
                SuperMap.RealEstate.FrameWork.Platform.Business.SYSTEMMODULE sYSTEMMODULE_BLL = new SuperMap.RealEstate.FrameWork.Platform.Business.SYSTEMMODULE(transaction);

                sYSTEMMODULE_BLL.SYSTEMMODULE_ID = SYSTEMMODULEId;

                if (sYSTEMMODULE_BLL.Select())
                {
                    sYSTEMMODULE_BLL.SYSTEMMODULE_STATUS = 0;

                    result = sYSTEMMODULE_BLL.Update();
                }
            }
            return result;
        }

        /// <summary>
        /// 获取系统模块信息列表
        /// </summary>
        /// <param name="SystemMenuId">系统菜单Id</param>
        /// <param name="dtUserModule">系统模块数据</param>
        public static List<SYSTEMMODULEModel> GetSystemModuleList(int SystemMenuId,DataTable dtUserModule)
        {
            List<SYSTEMMODULEModel> systemmoduleModelList = new List<SYSTEMMODULEModel>();

            // dtUserModule is expected to have T_SYSTEMMODULE columns, as returned by
            // GetUserModules or GetSystemRoleModules. Rows are kept for one menu and ordered by
            // SYSTEMMODULE_INDEX, then by ID. SystemMenuId is an int, so the filter compares
            // numbers, for example "SYSTEMMENU_ID = 7".
            DataRow[] drs = dtUserModule.Select("SYSTEMMENU_ID = " + SystemMenuId, "SYSTEMMODULE_INDEX,SYSTEMMODULE_ID");

            foreach (DataRow item in drs)
            {
                SYSTEMMODULEModel SYSTEMMODULEModel_Model = new SYSTEMMODULEModel();

                SYSTEMMODULEModel_Model.SYSTEMMODULE_ID = item["SYSTEMMODULE_ID"].TryParseToInt();
                SYSTEMMODULEModel_Model.SYSTEMMENU_ID = item["SYSTEMMENU_ID"].TryParseToInt();
                SYSTEMMODULEModel_Model.SYSTEMMODULE_TYPE = item["SYSTEMMODULE_TYPE"].TryParseToShort();
                SYSTEMMODULEModel_Model.SYSTEMMODULE_NAME = item["SYSTEMMODULE_NAME"].ToString();
                SYSTEMMODULEModel_Model.SYSTEMMODULE_INDEX = item["SYSTEMMODULE_INDEX"].TryParseToInt();
                SYSTEMMODULEModel_Model.SYSTEMMODULE_GUID = item["SYSTEMMODULE_GUID"].ToString();

                // This uses the same fallback as the paged list: a blank GUID is replaced by the
                // value ToEncrypt gives for the module ID.
                if (string.IsNullOrWhiteSpace(SYSTEMMODULEModel_Model.SYSTEMMODULE_GUID))
                {
                    SYSTEMMODULEModel_Model.SYSTEMMODULE_GUID = SYSTEMMODULEModel_Model.SYSTEMMODULE_ID.ToEncrypt();
                }

                SYSTEMMODULEModel_Model.SYSTEMMODULE_URL = item["SYSTEMMODULE_URL"].ToString();
                SYSTEMMODULEModel_Model.SYSTEMMODULE_ICO = item["SYSTEMMODULE_ICO"].ToString();
                SYSTEMMODULEModel_Model.SYSTEMMODULE_STATUS = item["SYSTEMMODULE_STATUS"].TryParseToShort();
                SYSTEMMODULEModel_Model.STAFF_ID = item["STAFF_ID"].TryParseToInt();
                SYSTEMMODULEModel_Model.STAFF_NAME = item["STAFF_NAME"].ToString();
                SYSTEMMODULEModel_Model.OPERATE_DATE = item["OPERATE_DATE"].TryParseToDateTime();
                SYSTEMMODULEModel_Model.SYSTEMMODULE_DESC = item["SYSTEMMODULE_DESC"].ToString();


                systemmoduleModelList.Add(SYSTEMMODULEModel_Model);
            }

            return systemmoduleModelList;
        }

        /// <summary>
        /// 获取系统模块树信息
        /// </summary>
        /// <param name="SystemMenuId">系统菜单Id</param>
        /// <param name="dtUserModule">系统模块数据</param>
        public static List<Common.Model.CommonTypeModel> GetSystemModuleTree(int SystemMenuId, DataTable dtUserModule)
        {
            List<CommonTypeModel> commonType_ModelList = new List<CommonTypeModel>();

            // The filter and order are the same as in GetSystemModuleList, so tree nodes come out
            // in the same order as the module list for that menu.
            DataRow[] drs = dtUserModule.Select("SYSTEMMENU_ID = " + SystemMenuId, "SYSTEMMODULE_INDEX,SYSTEMMODULE_ID");

            foreach (DataRow item in drs)
            {
                Common.Model.CommonTypeModel commonType_Model = new Common.Model.CommonTypeModel();

                commonType_Model.value = item["SYSTEMMODULE_ID"].TryParseToInt();
                commonType_Model.label = item["SYSTEMMODULE_NAME"].ToString();
                // Module nodes are marked with type 2, and key joins type and ID. For example,
                // module ID 15 gives key "2-15" and value 15.
                commonType_Model.type = 2;
                commonType_Model.key = commonType_Model.type + "-" + commonType_Model.value;
                commonType_Model.ico = item["SYSTEMMODULE_ICO"].ToString();

                commonType_ModelList.Add(commonType_Model);
            }

            return commonType_ModelList;
        }

        #region 获取系统模块数据
        /// <summary>
        /// 获取系统模块数据
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="UserId">用户Id</param>
        public static System.Data.DataTable GetUserModules(Transaction transaction, int UserId)
        {
            //查询当前登录人所在的系统角色分配的系统模块
            string strSql = string.Format(@"SELECT 
                    A.* 
                FROM 
                    PLATFORM_FRAMEWORK.T_SYSTEMMODULE A 
                WHERE 
                    EXISTS (SELECT 1 FROM PLATFORM_FRAMEWORK.T_SYSTEMROLEMODULE B,
                        PLATFORM_FRAMEWORK.T_USERSYSTEMROLE C,
                        PLATFORM_FRAMEWORK.T_SYSTEMROLE D 
                    WHERE A.SYSTEMMODULE_ID = B.SYSTEMMODULE_ID AND 
                        B.SYSTEMROLE_ID = C.SYSTEMROLE_ID AND 
                        B.SYSTEMROLE_ID = D.SYSTEMROLE_ID AND C.USER_ID = {0})", UserId);

            // The query is run through the SYSTEMMODULE business object on the caller's
            // transaction. UserId is an int, so it goes into the SQL as a plain number. Because
            // EXISTS is used, a module granted by several of the user's roles still appears once.
            // Joining D also requires that each granting role exists in T_SYSTEMROLE.
            return new SYSTEMMODULE(transaction).ExecuteDataTable(strSql);
        }
        #endregion

        #region 获取系统角色对应的系统模块数据
        /// <summary>
        /// 获取系统角色对应的系统模块数据
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="SystemRoleId">系统角色Id</param>
        public static System.Data.DataTable GetSystemRoleModules(Transaction transaction, string SystemRoleId)
        {
            //只保留数字格式的系统角色Id
            string roleIdFilter = "";
            // When SystemRoleId is null, empty or whitespace, no role filter is added, and the
            // query returns modules assigned to any role.
            if (!string.IsNullOrWhiteSpace(SystemRoleId))
            {
                // roleId exists only as the out target of int.TryParse, and its value is never
                // read.
                int roleId;
                // Ids are split on commas and trimmed, and any that do not parse as int are
                // dropped. For example, " 3, x,5" gives "  AND D.SYSTEMROLE_ID IN (3,5)".
                roleIdFilter = "  AND D.SYSTEMROLE_ID IN (" + string.Join(",", SystemRoleId.Split(',')
                    .Select(id => id.Trim()).Where(id => int.TryParse(id, out roleId))) + ")";
            }

            //查询指定系统角色分配的系统模块
            string strSql = string.Format(@"SELECT 
                    A.* 
                FROM 
                    PLATFORM_FRAMEWORK.T_SYSTEMMODULE A 
                WHERE 
                    EXISTS (SELECT 1 FROM PLATFORM_FRAMEWORK.T_SYSTEMROLEMODULE B,
                        PLATFORM_FRAMEWORK.T_SYSTEMROLE D 
                    WHERE A.SYSTEMMODULE_ID = B.SYSTEMMODULE_ID AND 
                        B.SYSTEMROLE_ID = D.SYSTEMROLE_ID{0})", roleIdFilter);

            // Each module assigned to at least one of the selected roles is returned once, as in
            // GetUserModules, with no user lookup involved.
            return new SYSTEMMODULE(transaction).ExecuteDataTable(strSql);
        }
        #endregion
    }
}
