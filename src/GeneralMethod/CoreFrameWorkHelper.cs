/*
 * Reads and writes the platform's module and module-type records through the framework's Module
 * and ModuleType entities, all within a transaction passed in by the caller. The query methods add
 * optional filters to a SQL condition string and copy each returned row into a plain model. The
 * synchronise methods look up an entity by ID, update it when found and otherwise insert it; in
 * every case a private helper first copies the argument values onto the entity. Deleting a module
 * type is refused while any type still names it as parent. The nested listing loads all module
 * types once and builds a parent-child tree in memory by recursive filtering.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.CoreFrameWork.Modules.Business;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 核心框架辅助类
    /// </summary>
    public class CoreFrameWorkHelper
    {
        #region 框架模块处理
        /// <summary>
        /// 根据条件获取框架模块列表
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="ModuleType_ID">模块类型ID</param>
        /// <param name="Module_ID">模块ID</param>
        /// <param name="Module_Name">模块名称</param>
        /// <returns>模块实体列表</returns>
        public static List<BaseModuleModel> GetBaseModuleList(Transaction transaction, int? ModuleType_ID, int? Module_ID, string Module_Name)
        {
            // The list is created up front, so a query with no matching rows returns an empty list
            // rather than null.
            List<BaseModuleModel> modelList = new List<BaseModuleModel>();
            // The join pulls MODULETYPE_NAME from the type table alongside every module column.
            // Each filter below is appended with AND only when its argument is supplied, so
            // passing nulls and an empty name returns every module that has a matching type row.
            string Strsql = string.Format(@"
                    SELECT A.*,B.MODULETYPE_NAME  FROM PLATFORM_MODULE.T_MODULE A,PLATFORM_MODULE.T_MODULETYPE B
                    WHERE A.MODULETYPE_ID=B.MODULETYPE_ID");
            #region 初始化模块参数
            if (ModuleType_ID != null)
            {
                Strsql += " AND A.MODULETYPE_ID=" + ModuleType_ID;
            }
            if (Module_ID != null)
            {
                Strsql += " AND A.MODULE_ID=" + Module_ID;
            }
            if (!string.IsNullOrEmpty(Module_Name))
            {
                // Single quotes in the name are doubled so the LIKE literal stays closed. The name
                // is wrapped in % signs, so a search for "log" also matches "Login" and "Catalog".
                Strsql += " AND A.MODULE_NAME LIKE '%" + Module_Name.Replace("'", "''") + "%'";
            }
            #endregion

            Module module = new Module(transaction);
            // The finished SQL is run through a Module entity bound to the caller's transaction,
            // so the read sees that transaction's state.
            DataTable dt = module.ExecuteDataTable(Strsql, null, 0, 0);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    BaseModuleModel model = new BaseModuleModel();
                    // Numeric columns go through TryParseToInt with 0 as the fallback, so a null
                    // or unparsable value becomes 0 on the model. Text columns use ToString, which
                    // gives an empty string for DBNull.
                    model.Module_ID = dr["MODULE_ID"].TryParseToInt(0);
                    model.ModuleType_ID = dr["MODULETYPE_ID"].TryParseToInt(0);
                    model.Module_Name = dr["MODULE_NAME"].ToString();
                    model.Module_Guid = dr["MODULE_GUID"].ToString();
                    model.Module_Url = dr["MODULE_URL"].ToString();
                    model.Module_Help = dr["MODULE_HELP"].ToString();
                    model.Module_Icon = dr["MODULE_ICON"].ToString();
                    model.Module_Index = dr["MODULE_INDEX"].TryParseToInt(0);
                    model.Module_Status = dr["MODULE_STATUS"].TryParseToInt(0);
                    model.Module_Desc = dr["MODULE_DESC"].ToString();
                    model.Module_Type = dr["MODULE_TYPE"].TryParseToInt(0);
                    model.Operation_Type = dr["OPERATION_TYPE"].ToString();
                    model.ModuleType_Name = dr["MODULETYPE_NAME"].ToString();
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 同步框架模块
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="Module_ID">模块ID</param>
        /// <param name="ModuleType_ID">模块类型ID</param>
        /// <param name="Module_Name">模块名称</param>
        /// <param name="Module_Url">模块URL地址</param>
        /// <param name="Module_Guid">模块唯一标识ID</param>
        /// <param name="Module_Help">模块帮助地址</param>
        /// <param name="Module_Icon">模块图标地址</param>
        /// <param name="Module_Index">模块排序</param>
        /// <param name="Module_Status">模块状态 默认为正常模式 0：正常 1：禁用</param>
        /// <param name="Module_Desc">模块描述</param>
        /// <param name="Module_Type"> 模块类型 1：页面 2：菜单</param>
        /// <param name="Operation_Type">	操作类型</param>
        public static bool SynchroFrameWorkModule(Transaction transaction, int? Module_ID, int? ModuleType_ID, string Module_Name,
                                            string Module_Url, string Module_Guid, string Module_Help, string Module_Icon,
                                            int? Module_Index, int? Module_Status, string Module_Desc, int? Module_Type, string Operation_Type)
        {
            // Upsert by ID. With an ID, Select decides the path: when it returns true the loaded
            // entity is overwritten and updated, and the method returns Update's own result. When
            // Select returns false, or no ID is given, the entity is reset, filled and inserted,
            // and the method returns true after Insert returns.
            Module module = new Module(transaction);
            if (Module_ID != null)
            {
                module.Module_ID = Module_ID;
                if (module.Select())
                {
                    // The final argument 2 makes GetModuleValue keep the loaded GUID unless a
                    // non-empty one is passed in.
                    GetModuleValue(ModuleType_ID, Module_Name, Module_Guid, Module_Url, Module_Help, Module_Icon, Module_Index, Module_Status, Module_Desc, Module_Type, Operation_Type, module, 2);
                    return module.Update();
                }
                else
                {
                    // The entity is reset before values are copied, so this insert starts from the
                    // same state as the no-ID branch below.
                    module.ResetProperty();
                    // The final argument 1 makes GetModuleValue generate a new GUID when none is
                    // supplied.
                    GetModuleValue(ModuleType_ID, Module_Name, Module_Guid, Module_Url, Module_Help, Module_Icon, Module_Index, Module_Status, Module_Desc, Module_Type, Operation_Type, module, 1);
                    module.Insert();
                    return true;
                };
            }
            else
            {
                module.ResetProperty();
                GetModuleValue(ModuleType_ID, Module_Name, Module_Guid, Module_Url, Module_Help, Module_Icon, Module_Index, Module_Status, Module_Desc, Module_Type, Operation_Type, module, 1);
                module.Insert();
                return true;
            }
        }


        /// <summary>
        /// 获取更新的值
        /// </summary>
        /// <param name="ModuleType_ID">模块类型ID</param>
        /// <param name="Module_Name">模块名称</param>
        /// <param name="Module_Guid">模块唯一标识ID</param>
        /// <param name="Module_Url">模块URL地址</param>
        /// <param name="Module_Help">模块帮助地址</param>
        /// <param name="Module_Icon">模块图标地址</param>
        /// <param name="Module_Index">模块排序</param>
        /// <param name="Module_Status">模块状态 默认为正常模式 0：正常 1：禁用</param>
        /// <param name="Module_Desc">模块描述</param>
        /// <param name="Module_Type"> 模块类型 1：页面 2：菜单</param>
        /// <param name="Operation_Type">	操作类型</param>
        /// <param name="module">模块</param>
        /// <param name="stu">1：插入操作 2：更新</param>
        private static void GetModuleValue(int? ModuleType_ID, string Module_Name, string Module_Guid, string Module_Url, string Module_Help, string Module_Icon, int? Module_Index, int? Module_Status, string Module_Desc, int? Module_Type, string Operation_Type, Module module, int stu)
        {
            // Copies every argument onto the entity, so a null argument overwrites the stored
            // value with null. Module_Guid is the one field handled differently.
            module.ModuleType_ID = ModuleType_ID;
            module.Module_Name = Module_Name;
            // On insert (stu 1) the entity always gets a GUID: the supplied one, or a fresh one
            // from Guid.NewGuid when the argument is null or empty. On update (any other stu) an
            // empty argument leaves the GUID loaded by Select in place. For example, an update
            // with Module_Guid "" keeps the stored value, while an insert with "" gets a new one.
            if (stu == 1)
            {
                if (string.IsNullOrEmpty(Module_Guid))
                {
                    module.Module_Guid = Guid.NewGuid().ToString();
                }
                else
                {
                    module.Module_Guid = Module_Guid;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(Module_Guid))
                {
                    module.Module_Guid = Module_Guid;
                }
            }
            module.Module_Url = Module_Url;
            module.Module_Help = Module_Help;
            module.Module_Icon = Module_Icon;
            module.Module_Index = Module_Index;
            module.Module_Status = Module_Status;
            module.Module_Desc = Module_Desc;
            // The nullable int is cast directly to the framework's nullable ModuleType enum. Null
            // stays null, and a number is carried over as the enum value with that number.
            module.Module_Type = (SuperMap.RealEstate.CoreFrameWork.Enums.ModuleType?)Module_Type;
            module.Operation_Type = Operation_Type;
        }

        /// <summary>
        /// 移除模块
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="Module_ID">模块ID</param>
        public static bool DeleteFrameWorkModule(Transaction transaction, int? Module_ID)
        {
            Module module = new Module(transaction);
            // The delete result is not examined; the method returns true once Delete returns.
            module.Delete(Module_ID);
            return true;
        }
        #endregion

        #region 模块类型处理
        /// <summary>
        /// 获取模块类型（支持条件模糊查询）
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="ModuleType_ID">模块类型ID</param>
        /// <param name="ModuleType_Name">模块类型名称</param>
        /// <param name="ModuleType_Pid">父级ID</param>
        public static List<ModuleTypeModel> GetModuleTypeList(Transaction transaction, int? ModuleType_ID, string ModuleType_Name, int? ModuleType_Pid)
        {
            // Unlike GetBaseModuleList, this list is only created when rows are found, so a query
            // with no matches returns null.
            List<ModuleTypeModel> modelList = null;
            // The condition starts with WHERE 1=1 so each optional filter can be appended with
            // AND, whether or not another filter came before it.
            string Strsql = "" + " WHERE 1=1 ";
            if (ModuleType_ID != null)
            {
                Strsql += " AND MODULETYPE_ID=" + ModuleType_ID;
            }
            if (!string.IsNullOrEmpty(ModuleType_Name))
            {
                Strsql += " AND MODULETYPE_NAME LIKE'%" + ModuleType_Name.Replace("'", "''") + "%'";
            }
            if (ModuleType_Pid != null)
            {
                Strsql += " AND MODULETYPE_PID=" + ModuleType_Pid;
            }
            // FillCollection takes the WHERE clause and returns ModuleType entities, and their
            // properties are copied onto the models.
            List<ModuleType> list = new ModuleType(transaction).FillCollection(Strsql);
            if (list.Count > 0)
            {
                modelList = new List<ModuleTypeModel>();
                foreach (ModuleType ml in list)
                {
                    ModuleTypeModel model = new ModuleTypeModel();
                    model.ModuleType_ID = ml.ModuleType_ID;
                    model.ModuleType_Name = ml.ModuleType_Name;
                    model.ModuleType_Index = ml.ModuleType_Index;
                    model.ModuleType_Desc = ml.ModuleType_Desc;
                    model.ModuleType_PID = ml.ModuleType_PID;
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 同步模块类型
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="ModuleType_ID">模块类型ID</param>
        /// <param name="ModuleType_Name">模块类型名称</param>
        /// <param name="ModuleType_Index">模块类型排序</param>
        /// <param name="ModuleType_Desc">模块类型描述</param>
        /// <param name="ModuleType_PID">模块类型父ID</param>
        public static bool SynchroModuleType(Transaction transaction, int? ModuleType_ID, string ModuleType_Name, int? ModuleType_Index, string ModuleType_Desc, int? ModuleType_PID)
        {
            // Follows the same upsert pattern as SynchroFrameWorkModule. The update path returns
            // Update's result, and both insert paths return true once Insert returns.
            ModuleType moduleType = new ModuleType(transaction);
            if (ModuleType_ID != null)
            {
                moduleType.ModuleType_ID = ModuleType_ID;
                if (moduleType.Select())
                {
                    GetModuleTypeValue(ModuleType_Name, ModuleType_Index, ModuleType_Desc, ModuleType_PID, moduleType);
                    return moduleType.Update();
                }
                else
                {
                    moduleType.ResetProperty();
                    GetModuleTypeValue(ModuleType_Name, ModuleType_Index, ModuleType_Desc, ModuleType_PID, moduleType);
                    moduleType.Insert();
                    return true;
                }
            }
            else
            {
                moduleType.ResetProperty();
                GetModuleTypeValue(ModuleType_Name, ModuleType_Index, ModuleType_Desc, ModuleType_PID, moduleType);
                moduleType.Insert();
                return true;
            }

        }

        /// <summary>
        /// 获取值
        /// </summary>
        private static void GetModuleTypeValue(string ModuleType_Name, int? ModuleType_Index, string ModuleType_Desc, int? ModuleType_PID, ModuleType moduleType)
        {
            // Each argument overwrites the entity's value, null included. There is no special case
            // like the module GUID.
            moduleType.ModuleType_Name = ModuleType_Name;
            moduleType.ModuleType_Index = ModuleType_Index;
            moduleType.ModuleType_Desc = ModuleType_Desc;
            moduleType.ModuleType_PID = ModuleType_PID;
        }
        /// <summary>
        /// 删除指定模块类型
        /// </summary>
        public static bool DeleteModuleType(Transaction transaction, int? ModuleType_ID)
        {
            ModuleType moduleType = new ModuleType(transaction);
            // Counts the types whose parent is this ID. If any exist, the delete is skipped and
            // false is returned, so a parent is only removed after its children are gone.
            if (moduleType.GetCount(" WHERE MODULETYPE_PID=" + ModuleType_ID, null) > 0)
            {
                return false;
            }
            else
            {
                moduleType.Delete(ModuleType_ID);
                return true;
            }
        }
        #endregion

        /// <summary>
        /// 获取嵌套格式的模块类型实体列表数据源
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="ModuleType_PID">父ID</param>
        public static List<NestingModel<ModuleTypeModel>> GetNestingModuleTypeModelLsit(Transaction transaction, int? ModuleType_PID)
        {
            // Builds only the branches under ModuleType_PID. The rows whose parent equals that
            // value become the top-level nodes, and each one gets its subtree from BinData.
            List<NestingModel<ModuleTypeModel>> nestingModelList = new List<NestingModel<ModuleTypeModel>>();
            // The empty condition loads all module types in one query. Every later level is then
            // filtered in memory from this table, without another database call.
            DataTable dataTable = new ModuleType(transaction).FillDataTable("", null, 0, 0);
            // DataTable.Select filters on the parent column and sorts by MODULETYPE_INDEX and then
            // by MODULETYPE_NAME, so siblings appear in index order with name as the tie-break.
            foreach (DataRow dr in dataTable.Select("MODULETYPE_PID = " + ModuleType_PID, "MODULETYPE_INDEX,MODULETYPE_NAME"))
            {
                NestingModel<ModuleTypeModel> curNestingModel = new NestingModel<ModuleTypeModel>();
                ModuleTypeModel model = new ModuleTypeModel();
                model.ModuleType_ID = dr["MODULETYPE_ID"].TryParseToInt(0);
                model.ModuleType_Name = dr["MODULETYPE_NAME"].ToString();
                model.ModuleType_Index = dr["MODULETYPE_INDEX"].TryParseToInt(0);
                model.ModuleType_Desc = dr["MODULETYPE_DESC"].ToString();
                model.ModuleType_PID = dr["MODULETYPE_PID"].TryParseToInt(0);
                curNestingModel.node = model;
                List<NestingModel<ModuleTypeModel>> childNestingModelList = new List<NestingModel<ModuleTypeModel>>();
                // Each top-level node always gets a children list, which is empty when no row
                // names it as parent. Example: with rows {ID 1, PID 0} and {ID 2, PID 1}, a call
                // with PID 0 produces node 1, and BinData(1) adds node 2 with an empty children
                // list.
                BinData(model.ModuleType_ID, childNestingModelList, dataTable);
                curNestingModel.children = childNestingModelList;
                nestingModelList.Add(curNestingModel);
            }
            // The tree holds only the copied models, so the table is cleared and disposed once the
            // recursion is done.
            dataTable.Clear();
            dataTable.Dispose();
            return nestingModelList;
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        /// <param name="ModuleType_PID">父ID</param>
        /// <param name="nestingModelList">格式化集合模型</param>
        /// <param name="dataTable">数据集</param>
        public static void BinData(int? ModuleType_PID, List<NestingModel<ModuleTypeModel>> nestingModelList, DataTable dataTable)
        {
            // Recursive step: finds the rows whose parent is ModuleType_PID, in the same order as
            // the top level, and appends a node for each to the list supplied by the caller. The
            // recursion stops at a type that no row names as parent, because Select then returns
            // no rows.
            foreach (DataRow dr in dataTable.Select("MODULETYPE_PID = " + ModuleType_PID, "MODULETYPE_INDEX,MODULETYPE_NAME"))
            {
                NestingModel<ModuleTypeModel> curNestingModel = new NestingModel<ModuleTypeModel>();
                ModuleTypeModel model = new ModuleTypeModel();
                model.ModuleType_ID = dr["MODULETYPE_ID"].TryParseToInt(0);
                model.ModuleType_Name = dr["MODULETYPE_NAME"].ToString();
                model.ModuleType_Index = dr["MODULETYPE_INDEX"].TryParseToInt(0);
                model.ModuleType_Desc = dr["MODULETYPE_DESC"].ToString();
                model.ModuleType_PID = dr["MODULETYPE_PID"].TryParseToInt(0);
                curNestingModel.node = model;
                // An array's Length is zero or more, so this test passes for every row. Each
                // matching row is added together with its child list, which may be empty.
                if (dataTable.Select("MODULETYPE_PID=" + model.ModuleType_ID).Length >= 0)
                {
                    List<NestingModel<ModuleTypeModel>> childNestingModelList = new List<NestingModel<ModuleTypeModel>>();
                    // The child list is filled by recursing on this node's ID before the node is
                    // added. The whole subtree is therefore complete by the time the node joins
                    // its parent's list.
                    BinData(model.ModuleType_ID, childNestingModelList, dataTable);
                    curNestingModel.children = childNestingModelList;
                    nestingModelList.Add(curNestingModel);
                }
            }
        }
    }
}
