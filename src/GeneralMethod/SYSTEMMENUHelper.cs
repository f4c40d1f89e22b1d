/*
 * Reads, saves, soft-deletes and nests system menu records held in the SYSTEMMENU business table,
 * with modules from SYSTEMMODULE attached where asked. The list query filters in SQL first, then
 * filters by keyword, sorts and pages in memory. The tree builders load every needed menu row once
 * into a DataTable. They pick the roots by parent ID and then recurse through
 * BindChildBusinessSystem or BindChildSystemMenu, which re-query that same table for each level.
 * The user and role variants prune menus that end up with no modules and no kept submenus. The
 * other variants keep every menu found.
 */
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.Model;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 系统菜单 帮助类
    /// </summary>
    public class SYSTEMMENUHelper
    {
        public static List<SYSTEMMENUModel> GetSYSTEMMENUList(Transaction transaction, ref int TotalCount, SearchModel<SYSTEMMENUModel> searchModel)
        {
            // Returns one page of menus, with TotalCount set by reference to the number of
            // matching rows before paging.
            List<SYSTEMMENUModel> list = new List<SYSTEMMENUModel>();
            string strWhere = "";
            string strFilter = "";
            if (searchModel.SearchParameter != null)
            {
                // The helper turns the filled search parameter into a condition; the WHERE keyword
                // is added only when that condition is non-empty, so an empty search loads every
                // row.
                strWhere = OperationDataHelper<SYSTEMMENUModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (strWhere != "")
                {
                    strWhere = "WHERE " + strWhere;
                }
            }
            DataTable dt = new SuperMap.RealEstate.FrameWork.Platform.Business.SYSTEMMENU(transaction).FillDataTable(strWhere, null);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key is a comma-separated list of column names, and each named column is matched
                // against the same Value. Names that are not columns of the loaded table are
                // skipped, so a key naming only unknown columns leaves the rows unfiltered.
                string[] strKeyArray = searchModel.keyWord.Key.Split(',');
                foreach (var strKey in strKeyArray)
                {
                    string columnName = strKey.Trim();
                    if (!dt.Columns.Contains(columnName))
                    {
                        continue;
                    }
                    // Builds a DataView expression joined by "or". Column names are bracketed,
                    // with backslash and ] escaped by a backslash, and single quotes in the value
                    // are doubled. For example, Key "SYSTEMMENU_NAME, SYSTEMMENU_DESC" with Value
                    // "ab" gives "[SYSTEMMENU_NAME] like '%ab%' or [SYSTEMMENU_DESC] like '%ab%'".
                    strFilter += (strFilter == "" ? "" : " or ") + "[" +
                                 columnName.Replace("\\", "\\\\").Replace("]", "\\]") + "] like '%" +
                                 searchModel.keyWord.Value?.ToString().Replace("'", "''") + "%'";
                }
            }

            if (strFilter != "")
            {
                dt.DefaultView.RowFilter = strFilter;
            }
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies the view's filtered, sorted rows into a new table, so the count and
            // the paging below see only matching rows, in order.
            dt = dt.DefaultView.ToTable();
            // The total is taken before paging so that callers get the full match count, not the
            // page size.
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                SYSTEMMENUModel systemmenuModel = new SYSTEMMENUModel();
                BindDataRowToModel(dr, systemmenuModel);
                list.Add(systemmenuModel);
            }
            return list;
        }

        public static void BindDataRowToModel(DataRow drSYSTEMMENU, SYSTEMMENUModel systemmenuModel)
        {
            // INDEX and LEVEL below are assigned only when the cell text is non-blank, so a blank
            // cell leaves the model's existing value untouched. The other fields are always
            // assigned from the row.
            systemmenuModel.SYSTEMMENU_ID = drSYSTEMMENU["SYSTEMMENU_ID"].TryParseToInt();
            systemmenuModel.SYSTEMMENU_PID = drSYSTEMMENU["SYSTEMMENU_PID"].TryParseToInt();
            systemmenuModel.SYSTEMMENU_NAME = drSYSTEMMENU["SYSTEMMENU_NAME"].ToString();
            if (!string.IsNullOrWhiteSpace(drSYSTEMMENU["SYSTEMMENU_INDEX"].ToString()))
            {
                systemmenuModel.SYSTEMMENU_INDEX = drSYSTEMMENU["SYSTEMMENU_INDEX"].TryParseToInt();
            }
            if (!string.IsNullOrWhiteSpace(drSYSTEMMENU["SYSTEMMENU_LEVEL"].ToString()))
            {
                systemmenuModel.SYSTEMMENU_LEVEL = drSYSTEMMENU["SYSTEMMENU_LEVEL"].TryParseToShort();
            }
            systemmenuModel.SYSTEMMENU_ICO = drSYSTEMMENU["SYSTEMMENU_ICO"].ToString();
            systemmenuModel.SYSTEMMENU_STATUS = drSYSTEMMENU["SYSTEMMENU_STATUS"].TryParseToShort();
            systemmenuModel.STAFF_ID = drSYSTEMMENU["STAFF_ID"].TryParseToInt();
            systemmenuModel.STAFF_NAME = drSYSTEMMENU["STAFF_NAME"].ToString();
            systemmenuModel.OPERATE_DATE = drSYSTEMMENU["OPERATE_DATE"].TryParseToDateTime();
            systemmenuModel.SYSTEMMENU_DESC = drSYSTEMMENU["SYSTEMMENU_DESC"].ToString();
        }

        public static SYSTEMMENUModel GetSYSTEMMENUDetail(Transaction transaction, int SYSTEMMENUId)
        {
            // When no row has the given ID, Select fails and the model is returned with none of
            // its fields set from the table.
            SYSTEMMENUModel systemmenuModel = new SYSTEMMENUModel();
            SuperMap.RealEstate.FrameWork.Platform.Business.SYSTEMMENU _SYSTEMMENU = new SuperMap.RealEstate.FrameWork.Platform.Business.SYSTEMMENU(transaction);
            _SYSTEMMENU.SYSTEMMENU_ID = SYSTEMMENUId;
            if (_SYSTEMMENU.Select())
            {
                systemmenuModel.SYSTEMMENU_ID = _SYSTEMMENU.SYSTEMMENU_ID;
                systemmenuModel.SYSTEMMENU_PID = _SYSTEMMENU.SYSTEMMENU_PID;
                systemmenuModel.SYSTEMMENU_NAME = _SYSTEMMENU.SYSTEMMENU_NAME;
                systemmenuModel.SYSTEMMENU_INDEX = _SYSTEMMENU.SYSTEMMENU_INDEX;
                systemmenuModel.SYSTEMMENU_LEVEL = _SYSTEMMENU.SYSTEMMENU_LEVEL;
                systemmenuModel.SYSTEMMENU_ICO = _SYSTEMMENU.SYSTEMMENU_ICO;
                systemmenuModel.SYSTEMMENU_STATUS = _SYSTEMMENU.SYSTEMMENU_STATUS;
                systemmenuModel.STAFF_ID = _SYSTEMMENU.STAFF_ID;
                systemmenuModel.STAFF_NAME = _SYSTEMMENU.STAFF_NAME;
                systemmenuModel.OPERATE_DATE = _SYSTEMMENU.OPERATE_DATE;
                systemmenuModel.SYSTEMMENU_DESC = _SYSTEMMENU.SYSTEMMENU_DESC;
            }
            return systemmenuModel;
        }

        public static bool SynchroSYSTEMMENU(Transaction transaction, SYSTEMMENUModel systemmenuModel)
        {
            // The result only reports whether an ID given for an update matched a row. The insert
            // path always returns true, and the outcome of Update or Insert is not part of the
            // result.
            bool IsExists = true;
            SuperMap.RealEstate.FrameWork.Platform.Business.SYSTEMMENU _SYSTEMMENU = new SuperMap.RealEstate.FrameWork.Platform.Business.SYSTEMMENU(transaction);
            // A non-null SYSTEMMENU_ID means an update of that row. A null ID means an insert; the
            // ID is not copied by SynchroModelToObject.
            if (systemmenuModel.SYSTEMMENU_ID != null)
            {
                _SYSTEMMENU.SYSTEMMENU_ID = systemmenuModel.SYSTEMMENU_ID;
                if (_SYSTEMMENU.Select())
                {
                    // Select loads the stored row first, so the copy below overwrites the fields
                    // that SynchroModelToObject sets before Update writes them back.
                    SynchroModelToObject(_SYSTEMMENU, systemmenuModel);
                    _SYSTEMMENU.Update();
                }
                else
                {
                    IsExists = false;
                }
            }
            else
            {
                SynchroModelToObject(_SYSTEMMENU, systemmenuModel);
                _SYSTEMMENU.Insert();
            }
            return IsExists;
        }

        public static void SynchroModelToObject(SuperMap.RealEstate.FrameWork.Platform.Business.SYSTEMMENU _SYSTEMMENU, SYSTEMMENUModel systemmenuModel)
        {
                // A missing parent becomes -1, the value the tree builders use to pick root menus,
                // so a menu saved without a parent appears at the top level.
                if (systemmenuModel.SYSTEMMENU_PID == null)
                {
                    _SYSTEMMENU.SYSTEMMENU_PID = -1;
                }
                else
                {
                    _SYSTEMMENU.SYSTEMMENU_PID = systemmenuModel.SYSTEMMENU_PID;
                }
            _SYSTEMMENU.SYSTEMMENU_NAME = systemmenuModel.SYSTEMMENU_NAME;
            _SYSTEMMENU.SYSTEMMENU_INDEX = systemmenuModel.SYSTEMMENU_INDEX;
            _SYSTEMMENU.SYSTEMMENU_LEVEL = systemmenuModel.SYSTEMMENU_LEVEL;
            _SYSTEMMENU.SYSTEMMENU_ICO = systemmenuModel.SYSTEMMENU_ICO;
                // A missing status defaults to 1. 1 is the status that the ShowStatus filters
                // select, and DeleteSYSTEMMENU sets 0.
                if (systemmenuModel.SYSTEMMENU_STATUS == null)
                {
                    _SYSTEMMENU.SYSTEMMENU_STATUS = 1;
                }
                else
                {
                    _SYSTEMMENU.SYSTEMMENU_STATUS = systemmenuModel.SYSTEMMENU_STATUS;
                }
            _SYSTEMMENU.STAFF_ID = systemmenuModel.STAFF_ID;
            _SYSTEMMENU.STAFF_NAME = systemmenuModel.STAFF_NAME;
                // A missing operate date is filled with the local time of the save.
                if (systemmenuModel.OPERATE_DATE == null)
                {
                    _SYSTEMMENU.OPERATE_DATE = DateTime.Now;
                }
                else
                {
                    _SYSTEMMENU.OPERATE_DATE = systemmenuModel.OPERATE_DATE;
                }
            _SYSTEMMENU.SYSTEMMENU_DESC = systemmenuModel.SYSTEMMENU_DESC;
        }

        public static bool DeleteSYSTEMMENU(Transaction transaction, int? SYSTEMMENUId)
        {
            // Deletion is logical: the row stays and only its status is set to 0. The method
            // returns false for a null ID or an unknown ID; otherwise it returns Update's result.
            bool IsSuccess = false;
            if (SYSTEMMENUId != null)
            {
                SuperMap.RealEstate.FrameWork.Platform.Business.SYSTEMMENU _SYSTEMMENU = new SuperMap.RealEstate.FrameWork.Platform.Business.SYSTEMMENU(transaction);
                _SYSTEMMENU.SYSTEMMENU_ID = SYSTEMMENUId;
                if (_SYSTEMMENU.Select())
                {
                    _SYSTEMMENU.SYSTEMMENU_STATUS = 0;
                    IsSuccess = _SYSTEMMENU.Update();
                }
            }
            return IsSuccess;
        }

        /// <summary>
        /// 获取嵌套式系统菜单列表
        /// </summary>
        /// <param name="SystemMenuPID"></param>
        /// <returns></returns>
        public static List<NestingModel<SYSTEMMENUModel>> GetNestingSystemMenuList(Transaction transaction, int? SystemMenuPID = -1, string MenuStatus = "", bool ShowStatus = false, bool ShowModule = false)
        {
            // Builds SYSTEMMENUModel nodes under SystemMenuPID, which defaults to -1 and so starts
            // at the root menus. Every child menu is kept whether or not it has modules.
            List<NestingModel<SYSTEMMENUModel>> nestingModelList = new List<NestingModel<SYSTEMMENUModel>>();
            string strWhere = "";
            if (!string.IsNullOrWhiteSpace(MenuStatus))
            {
                // MenuStatus is a comma-separated list, and only entries that parse as integers
                // are kept. For example, " 1, x,0" becomes "1,0" in the IN list.
                string safeMenuStatus = string.Join(",", MenuStatus.Split(',')
                    .Select(s => s.Trim()).Where(s => int.TryParse(s, out int status)));
                strWhere += (strWhere == "" ? "WHERE " : " AND ") + "SYSTEMMENU_STATUS IN (" + safeMenuStatus + ")";
            }
            // ShowStatus adds status = 1 with AND, so when it is combined with MenuStatus both
            // conditions must hold.
            if (ShowStatus)
            {
                strWhere += (strWhere == "" ? "WHERE " : " AND ") + "SYSTEMMENU_STATUS = 1";
            }
            DataTable dtSYSTEMMENU =
                new SuperMap.RealEstate.FrameWork.Platform.Business.SYSTEMMENU(transaction).FillDataTable(strWhere);
            DataTable dtSYSTEMMODULE = new DataTable();
            if (ShowModule)
            {
                // The module table is filtered with the same status conditions by renaming the
                // column in the already built clause.
                strWhere = strWhere.Replace("SYSTEMMENU_STATUS", "SYSTEMMODULE_STATUS");
                dtSYSTEMMODULE =
                    new SuperMap.RealEstate.FrameWork.Platform.Business.SYSTEMMODULE(transaction).FillDataTable(strWhere);
            }
            // Only rows whose parent is SystemMenuPID start the tree. Ordering by SYSTEMMENU_INDEX
            // and then SYSTEMMENU_ID gives siblings a fixed order even when their indexes are
            // equal.
            foreach (DataRow dr in dtSYSTEMMENU.Select("SYSTEMMENU_PID = " + SystemMenuPID,
                "SYSTEMMENU_INDEX,SYSTEMMENU_ID"))
            {
                NestingModel<SYSTEMMENUModel> tempNestingModel = new NestingModel<SYSTEMMENUModel>();
                SYSTEMMENUModel tempSystemMenuModel = new SYSTEMMENUModel();
                BindDataRowToModel(dr, tempSystemMenuModel);
                if (ShowModule)
                {
                    // Modules are matched to this menu by ID from the preloaded module table
                    // rather than by a new query.
                    tempSystemMenuModel.SystemModuleList =
                        SYSTEMMODULEHelper.GetSystemModuleList(tempSystemMenuModel.SYSTEMMENU_ID.Value, dtSYSTEMMODULE);
                }
                tempNestingModel.node = tempSystemMenuModel;
                List<NestingModel<SYSTEMMENUModel>> tempNestingModelList = new List<NestingModel<SYSTEMMENUModel>>();
                // MustShowChild is true, so every descendant is kept. Because the condition
                // short-circuits, SystemModuleList is never read when ShowModule is false.
                BindChildBusinessSystem(tempSystemMenuModel.SYSTEMMENU_ID.Value, dtSYSTEMMENU, dtSYSTEMMODULE,
                    tempNestingModelList, ShowModule, true);
                tempNestingModel.children = tempNestingModelList;
                nestingModelList.Add(tempNestingModel);
            }
            // The nodes hold values read out of the rows, so both tables can be cleared and
            // disposed once the tree is built.
            dtSYSTEMMENU.Clear();
            dtSYSTEMMODULE.Clear();
            dtSYSTEMMENU.Dispose();
            dtSYSTEMMODULE.Dispose();
            return nestingModelList;
        }

        /// <summary>
        /// 获取系统菜单嵌套样式树
        /// </summary>
        /// <returns></returns>
        public static List<NestingModel<CommonTypeTreeModel>> GetNestingSystemMenuTree(Transaction transaction, int? SystemMenuPID = -1, bool ShowStatus = false, bool ShowModule = false)
        {
            // Builds a lighter tree of CommonTypeTreeModel nodes for the menus under
            // SystemMenuPID. Menus use type 1, and each node's value holds the menu ID.
            List<NestingModel<CommonTypeTreeModel>> nestingModelList = new List<NestingModel<CommonTypeTreeModel>>();
            string strWhere = "";
            if (ShowStatus)
            {
                // Unlike GetNestingSystemMenuList, there is no status list here; only the optional
                // active-status filter applies.
                strWhere = "WHERE SYSTEMMENU_STATUS = 1";
            }
            DataTable dtSYSTEMMENU =
                new SuperMap.RealEstate.FrameWork.Platform.Business.SYSTEMMENU(transaction).FillDataTable(strWhere);
            DataTable dtSYSTEMMODULE = new DataTable();
            if (ShowModule)
            {
                strWhere = strWhere.Replace("SYSTEMMENU_STATUS", "SYSTEMMODULE_STATUS");
                dtSYSTEMMODULE =
                    new SuperMap.RealEstate.FrameWork.Platform.Business.SYSTEMMODULE(transaction).FillDataTable(strWhere);
            }
            foreach (DataRow dr in dtSYSTEMMENU.Select("SYSTEMMENU_PID = " + SystemMenuPID,
                "SYSTEMMENU_INDEX,SYSTEMMENU_ID"))
            {
                NestingModel<CommonTypeTreeModel> tempNestingModel = new NestingModel<CommonTypeTreeModel>();
                CommonTypeTreeModel tempTreeModel = new CommonTypeTreeModel
                {
                    value = dr["SYSTEMMENU_ID"].TryParseToInt(),
                    label = dr["SYSTEMMENU_NAME"].ToString(),
                    type = 1,
                    ico = dr["SYSTEMMENU_ICO"].ToString()
                };
                // The key joins type and ID. For example, menu 42 gets "1-42", which keeps menu
                // keys distinct from nodes of other types.
                tempTreeModel.key = tempTreeModel.type + "-" + tempTreeModel.value;
                if (ShowModule)
                {
                    // The tree node's own children hold this menu's modules. Submenus go into the
                    // NestingModel's children list below, so the two kinds stay in separate lists.
                    tempTreeModel.children =
                        SYSTEMMODULEHelper.GetSystemModuleTree(tempTreeModel.value.Value, dtSYSTEMMODULE);
                }
                tempNestingModel.node = tempTreeModel;
                List<NestingModel<CommonTypeTreeModel>> tempNestingModelList = new List<NestingModel<CommonTypeTreeModel>>();
                BindChildSystemMenu(tempTreeModel.value.Value, dtSYSTEMMENU, dtSYSTEMMODULE, tempNestingModelList, ShowModule);
                tempNestingModel.children = tempNestingModelList;
                nestingModelList.Add(tempNestingModel);
            }
            dtSYSTEMMENU.Clear();
            dtSYSTEMMODULE.Clear();
            dtSYSTEMMENU.Dispose();
            dtSYSTEMMODULE.Dispose();
            return nestingModelList;
        }

        /// <summary>
        /// 获取人员模块列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="UserId"></param>
        /// <returns></returns>
        public static List<NestingModel<SYSTEMMENUModel>> GetUserModuleList(Transaction transaction, int UserId)
        {
            // Builds the menu tree for one user, keeping only menus that lead to modules from
            // GetUserModules.
            List<NestingModel<SYSTEMMENUModel>> nestingModelList = new List<NestingModel<SYSTEMMENUModel>>();
            // All menus are loaded without a status filter; what is shown is decided by the user's
            // modules.
            DataTable dtSYSTEMMENU =
                new SuperMap.RealEstate.FrameWork.Platform.Business.SYSTEMMENU(transaction).FillDataTable();
            DataTable dtUserModule = SYSTEMMODULEHelper.GetUserModules(transaction, UserId);
            foreach (DataRow dr in dtSYSTEMMENU.Select("SYSTEMMENU_PID = -1", "SYSTEMMENU_INDEX,SYSTEMMENU_ID"))
            {
                NestingModel<SYSTEMMENUModel> tempNestingModel = new NestingModel<SYSTEMMENUModel>();
                SYSTEMMENUModel tempSystemMenuModel = new SYSTEMMENUModel();
                BindDataRowToModel(dr, tempSystemMenuModel);
                // Modules are attached at every level, so a menu can keep its place through its
                // own modules.
                tempSystemMenuModel.SystemModuleList =
                    SYSTEMMODULEHelper.GetSystemModuleList(tempSystemMenuModel.SYSTEMMENU_ID.Value, dtUserModule);
                tempNestingModel.node = tempSystemMenuModel;
                List<NestingModel<SYSTEMMENUModel>> tempNestingModelList = new List<NestingModel<SYSTEMMENUModel>>();
                // MustShowChild is false, so each submenu is pruned when it has no modules and no
                // kept submenus of its own.
                BindChildBusinessSystem(tempSystemMenuModel.SYSTEMMENU_ID.Value, dtSYSTEMMENU, dtUserModule,
                    tempNestingModelList, true, false);
                // The same pruning applies to roots. For example, a root whose only submenu has no
                // user modules, and no kept submenus below it, is left out entirely.
                if (tempSystemMenuModel.SystemModuleList.Count > 0 || tempNestingModelList.Count > 0)
                {
                    tempNestingModel.children = tempNestingModelList;
                    nestingModelList.Add(tempNestingModel);
                }
            }
            dtSYSTEMMENU.Clear();
            dtUserModule.Clear();
            dtSYSTEMMENU.Dispose();
            dtUserModule.Dispose();
            return nestingModelList;
        }

        /// <summary>
        /// 获取角色系统菜单角色信息
        /// </summary>
        /// <returns></returns>
        public static List<NestingModel<CommonTypeTreeModel>> GetSystemRoleModuleTree(Transaction transaction,
            string SystemRoleId)
        {
            // Builds the module tree for a role in the CommonTypeTreeModel shape, pruning menus
            // that lead to none of the role's modules.
            List<NestingModel<CommonTypeTreeModel>> nestingModelList = new List<NestingModel<CommonTypeTreeModel>>();
            DataTable dtSYSTEMMENU =
                new SuperMap.RealEstate.FrameWork.Platform.Business.SYSTEMMENU(transaction).FillDataTable();
            DataTable dtSYSTEMMODULE = SYSTEMMODULEHelper.GetSystemRoleModules(transaction, SystemRoleId);
            foreach (DataRow dr in dtSYSTEMMENU.Select("SYSTEMMENU_PID = -1", "SYSTEMMENU_INDEX,SYSTEMMENU_ID"))
            {
                NestingModel<CommonTypeTreeModel> tempNestingModel = new NestingModel<CommonTypeTreeModel>();
                CommonTypeTreeModel tempTreeModel = new CommonTypeTreeModel();
                tempTreeModel.value = dr["SYSTEMMENU_ID"].TryParseToInt();
                tempTreeModel.label = dr["SYSTEMMENU_NAME"].ToString();
                tempTreeModel.type = 1;
                tempTreeModel.key = tempTreeModel.type + "-" + tempTreeModel.value;
                tempTreeModel.ico = dr["SYSTEMMENU_ICO"].ToString();
                // Every root is given its role modules here, so children is always assigned before
                // the Count check below.
                tempTreeModel.children =
                    SYSTEMMODULEHelper.GetSystemModuleTree(tempTreeModel.value.Value, dtSYSTEMMODULE);
                tempNestingModel.node = tempTreeModel;
                List<NestingModel<CommonTypeTreeModel>> tempNestingModelList = new List<NestingModel<CommonTypeTreeModel>>();
                // Passing true turns on both module attachment and pruning in BindChildSystemMenu.
                BindChildSystemMenu(tempTreeModel.value.Value, dtSYSTEMMENU, dtSYSTEMMODULE, tempNestingModelList, true);
                if (tempTreeModel.children.Count > 0 || tempNestingModelList.Count > 0)
                {
                    tempNestingModel.children = tempNestingModelList;
                    nestingModelList.Add(tempNestingModel);
                }
            }
            dtSYSTEMMENU.Clear();
            dtSYSTEMMODULE.Clear();
            dtSYSTEMMENU.Dispose();
            dtSYSTEMMODULE.Dispose();
            return nestingModelList;
        }

        /// <summary>
        /// 绑定子业务系统(分层组装菜单树)
        /// </summary>
        /// <param name="SystemMenuPId">父级菜单ID</param>
        /// <param name="dtSystemMenu">全部的系统菜单</param>
        /// <param name="dtUserModule">人员模块列表</param>
        /// <param name="nestingModelList"></param>
        /// <param name="IsUserModule">是否是人员模块</param>
        /// <param name="MustShowChild">子菜单是否必须要渲染</param>
        public static void BindChildBusinessSystem(int SystemMenuPId, DataTable dtSystemMenu, DataTable dtUserModule,
            List<NestingModel<SYSTEMMENUModel>> nestingModelList, bool IsUserModule = false,
            bool MustShowChild = true)
        {
            // Each call handles one level of the tree and recurses on every child's ID. The parent
            // links are expected to form a tree, because each level selects by parent ID from the
            // same full table.
            foreach (DataRow dr in dtSystemMenu.Select("SYSTEMMENU_PID = " + SystemMenuPId,
                "SYSTEMMENU_INDEX,SYSTEMMENU_ID"))
            {
                NestingModel<SYSTEMMENUModel> tempNestingModel = new NestingModel<SYSTEMMENUModel>();
                SYSTEMMENUModel tempSystemMenuModel = new SYSTEMMENUModel();
                BindDataRowToModel(dr, tempSystemMenuModel);
                // When IsUserModule is false, SystemModuleList is never assigned here. It is read
                // below only when MustShowChild is false.
                if (IsUserModule)
                {
                    tempSystemMenuModel.SystemModuleList =
                        SYSTEMMODULEHelper.GetSystemModuleList(tempSystemMenuModel.SYSTEMMENU_ID.Value, dtUserModule);
                }
                tempNestingModel.node = tempSystemMenuModel;
                List<NestingModel<SYSTEMMENUModel>> tempNestingModelList = new List<NestingModel<SYSTEMMENUModel>>();
                // The children are built before the keep decision, so whether a menu is kept can
                // depend on whether any of its descendants were kept.
                BindChildBusinessSystem(tempSystemMenuModel.SYSTEMMENU_ID.Value, dtSystemMenu, dtUserModule,
                    tempNestingModelList, IsUserModule, MustShowChild);
                // With MustShowChild true every row is added. Otherwise a row is added only if it
                // has modules or at least one kept submenu.
                if (MustShowChild || (tempSystemMenuModel.SystemModuleList.Count > 0 || tempNestingModelList.Count > 0))
                {
                    tempNestingModel.children = tempNestingModelList;
                    nestingModelList.Add(tempNestingModel);
                }
            }
        }

        /// <summary>
        /// 获取子菜单
        /// </summary>
        /// <param name="SystemMenuPId"></param>
        /// <param name="dtSystemMenu"></param>
        /// <param name="dtUserModule"></param>
        /// <param name="nestingModelList"></param>
        /// <param name="IsUserModule"></param>
        public static void BindChildSystemMenu(int SystemMenuPId, DataTable dtSystemMenu, DataTable dtUserModule,
            List<NestingModel<CommonTypeTreeModel>> nestingModelList, bool IsUserModule = false)
        {
            // Mirrors BindChildBusinessSystem for CommonTypeTreeModel nodes, with IsUserModule
            // controlling both module attachment and pruning.
            foreach (DataRow dr in dtSystemMenu.Select("SYSTEMMENU_PID = " + SystemMenuPId,
                "SYSTEMMENU_INDEX,SYSTEMMENU_ID"))
            {
                NestingModel<CommonTypeTreeModel> tempNestingModel = new NestingModel<CommonTypeTreeModel>();
                CommonTypeTreeModel tempTreeModel = new CommonTypeTreeModel();
                tempTreeModel.value = dr["SYSTEMMENU_ID"].TryParseToInt();
                tempTreeModel.label = dr["SYSTEMMENU_NAME"].ToString();
                tempTreeModel.type = 1;
                tempTreeModel.key = tempTreeModel.type + "-" + tempTreeModel.value;
                tempTreeModel.ico = dr["SYSTEMMENU_ICO"].ToString();
                // Without IsUserModule the tree node's children are never assigned, so they are
                // not read below.
                if (IsUserModule)
                {
                    tempTreeModel.children = SYSTEMMODULEHelper.GetSystemModuleTree(tempTreeModel.value.Value,
                        dtUserModule);
                }
                tempNestingModel.node = tempTreeModel;
                List<NestingModel<CommonTypeTreeModel>> tempNestingModelList = new List<NestingModel<CommonTypeTreeModel>>();
                BindChildSystemMenu(tempTreeModel.value.Value, dtSystemMenu, dtUserModule, tempNestingModelList,
                    IsUserModule);
                // With IsUserModule false every menu is kept, and the short-circuit keeps children
                // from being read. With it true, a menu is kept only if it has modules or kept
                // submenus.
                if ((IsUserModule == false || tempTreeModel.children.Count > 0 || tempNestingModelList.Count >0))
                {
                    tempNestingModel.children = tempNestingModelList;
                    nestingModelList.Add(tempNestingModel);
                }
            }
            
        }
    }
}
