/*
 * Reads, saves and soft-deletes rows of the MODULETYPE table through the MODULETYPE business
 * object bound to the caller's Transaction, and converts them to and from MODULETYPEModel. The
 * paged list query sends only a WHERE clause to the server, then filters by keyword, sorts and
 * pages the returned DataTable in memory. The tree query loads module types for one app, modules,
 * and optionally applet menus, each once, and nests top-level modules under their type, passing
 * deeper levels to MODULEHelper.BindChildModule. BindDataRowToModel serves both queries, and
 * SynchroModelToObject serves both the insert and update paths of SynchroMODULETYPE.
 */
using HZQR.Common;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.MobileServicePlatform.Interface;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Every member is static and the class holds no fields; each call builds its own business
    /// objects on the transaction it is given.
    /// </summary>
    public class MODULETYPEHelper
    {
        #region 获取菜单类别列表
        /// <summary>
        /// TotalCount is the number of rows left after the server WHERE and the in-memory keyword
        /// filter, counted before paging, so it can exceed the size of the returned page.
        /// </summary>
        public static List<MODULETYPEModel> GetMODULETYPEList(Transaction transaction, ref int TotalCount, SearchModel<MODULETYPEModel> searchModel)
        {
            List<MODULETYPEModel> result = new List<MODULETYPEModel>();
            string whereSQL = "";
            string keyFilter = "";
            if (searchModel.SearchParameter != null)
            {
                // GetWhereSQL returns a bare condition; the WHERE keyword is added only when it is
                // non-empty, so an empty condition fetches every row.
                whereSQL = OperationDataHelper<MODULETYPEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (whereSQL != "")
                {
                    whereSQL = "WHERE " + whereSQL;
                }
            }
            //先用biuiness获取服务器查询的数据
            DataTable dtMODULETYPE = new SuperMap.RealEstate.MobileServicePlatform.Business.MODULETYPE(transaction).FillDataTable(whereSQL);
            //过滤不需要的数据
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key is a comma-separated list of column names, and each one becomes a LIKE
                // clause on the same Value, joined by OR; for example, Key
                // "MODULETYPE_NAME,MODULETYPE_CODE" with Value "a" gives "MODULETYPE_NAME like
                // '%a%' or MODULETYPE_CODE like '%a%'".
                string[] keys = searchModel.keyWord.Key.Split(',');
                foreach (string key in keys)
                {
                    keyFilter = keyFilter + (keyFilter == "" ? "" : " or ") + key + " like '%" + searchModel.keyWord.Value + "%'";
                }
            }
            if (keyFilter != "")
            {
                // RowFilter is evaluated by the DataView expression engine on the fetched rows,
                // not by the database.
                dtMODULETYPE.DefaultView.RowFilter = keyFilter;
            }
            //进行排序处理，比如：CREATETIME DESC
            dtMODULETYPE.DefaultView.Sort = searchModel.SortStr;
            // ToTable materialises the filtered and sorted view, so the count and the paging below
            // see only matching rows, in sorted order.
            dtMODULETYPE = dtMODULETYPE.DefaultView.ToTable();
            //获取总的条数
            TotalCount = dtMODULETYPE.Rows.Count;
            //根据索引获取特定的数据
            dtMODULETYPE = CommonHelper.GetDataTableWithPageSize(dtMODULETYPE, searchModel.PageSize, searchModel.PageIndex);
            //解析数据
            foreach (DataRow dr in dtMODULETYPE.Rows)
            {
                MODULETYPEModel _MODULETYPEModel = new MODULETYPEModel();
                BindDataRowToModel(dr, _MODULETYPEModel);
                result.Add(_MODULETYPEModel);
            }
            return result;
        }
        #endregion
        #region 解析DataRow数据到Model
        /// <summary>
        /// Numeric and date columns are assigned only when their text form is non-empty, so a
        /// DBNull, whose ToString is empty, leaves that model property untouched; string columns
        /// are always assigned, and DBNull becomes an empty string. The row must contain every
        /// column read here, or the DataRow indexer throws.
        /// </summary>
        public static void BindDataRowToModel(DataRow drMODULETYPE, MODULETYPEModel moduletypeModel)
        {
            if (drMODULETYPE["MODULETYPE_ID"].ToString() != "")
            {
                moduletypeModel.MODULETYPE_ID = (Int32?)drMODULETYPE["MODULETYPE_ID"].TryParseToInt();
            }
            if (drMODULETYPE["WECHATPUBLICSIGN_ID"].ToString() != "")
            {
                moduletypeModel.WECHATPUBLICSIGN_ID = (Int32?)drMODULETYPE["WECHATPUBLICSIGN_ID"].TryParseToInt();
            }
            if (drMODULETYPE["APPMANAGE_ID"].ToString() != "")
            {
                moduletypeModel.APPMANAGE_ID = (Int32?)drMODULETYPE["APPMANAGE_ID"].TryParseToInt();
            }
            moduletypeModel.APPGUID = drMODULETYPE["APPGUID"].ToString();
            moduletypeModel.MODULETYPE_NAME = drMODULETYPE["MODULETYPE_NAME"].ToString();
            moduletypeModel.MODULETYPE_CODE = drMODULETYPE["MODULETYPE_CODE"].ToString();
            if (drMODULETYPE["MODULETYPE_INDEX"].ToString() != "")
            {
                moduletypeModel.MODULETYPE_INDEX = (Int32?)drMODULETYPE["MODULETYPE_INDEX"].TryParseToInt();
            }
            if (drMODULETYPE["MODULETYPE_STATE"].ToString() != "")
            {
                moduletypeModel.MODULETYPE_STATE = (Int16?)drMODULETYPE["MODULETYPE_STATE"].TryParseToShort();
            }
            if (drMODULETYPE["ADDTIME"].ToString() != "")
            {
                moduletypeModel.ADDTIME = drMODULETYPE["ADDTIME"].TryParseToDateTime();
            }
            if (drMODULETYPE["STAFF_ID"].ToString() != "")
            {
                moduletypeModel.STAFF_ID = (Int32?)drMODULETYPE["STAFF_ID"].TryParseToInt();
            }
            moduletypeModel.STAFF_NAME = drMODULETYPE["STAFF_NAME"].ToString();
            if (drMODULETYPE["OPERATE_DATE"].ToString() != "")
            {
                moduletypeModel.OPERATE_DATE = drMODULETYPE["OPERATE_DATE"].TryParseToDateTime();
            }
            moduletypeModel.MODULETYPE_DESC = drMODULETYPE["MODULETYPE_DESC"].ToString();
        }
        #endregion
        #region 获取菜单类别详情
        /// <summary>
        /// Select loads the row whose MODULETYPE_ID is set on the business object; when it returns
        /// false, the freshly constructed model is returned instead of null, so callers tell a miss
        /// by its unset MODULETYPE_ID.
        /// </summary>
        public static MODULETYPEModel GetMODULETYPEDetail(Transaction transaction, Int32 MODULETYPEId)
        {
            MODULETYPEModel _MODULETYPE = new MODULETYPEModel();
            SuperMap.RealEstate.MobileServicePlatform.Business.MODULETYPE _business = new SuperMap.RealEstate.MobileServicePlatform.Business.MODULETYPE(transaction);
            _business.MODULETYPE_ID = MODULETYPEId;
            if (_business.Select())
            {
                _MODULETYPE.MODULETYPE_ID = _business.MODULETYPE_ID;
                _MODULETYPE.WECHATPUBLICSIGN_ID = _business.WECHATPUBLICSIGN_ID;
                _MODULETYPE.APPMANAGE_ID = _business.APPMANAGE_ID;
                _MODULETYPE.APPGUID = _business.APPGUID;
                _MODULETYPE.MODULETYPE_NAME = _business.MODULETYPE_NAME;
                _MODULETYPE.MODULETYPE_CODE = _business.MODULETYPE_CODE;
                _MODULETYPE.MODULETYPE_INDEX = _business.MODULETYPE_INDEX;
                _MODULETYPE.MODULETYPE_STATE = _business.MODULETYPE_STATE;
                _MODULETYPE.ADDTIME = _business.ADDTIME;
                _MODULETYPE.STAFF_ID = _business.STAFF_ID;
                _MODULETYPE.STAFF_NAME = _business.STAFF_NAME;
                _MODULETYPE.OPERATE_DATE = _business.OPERATE_DATE;
                _MODULETYPE.MODULETYPE_DESC = _business.MODULETYPE_DESC;
            }
            return _MODULETYPE;
        }
        #endregion
        #region 同步菜单类别到数据库
        /// <summary>
        /// A null MODULETYPE_ID means insert, and a non-null one means update of an existing row.
        /// The method returns false only when that id cannot be selected, and true on both write
        /// paths whatever Update or Insert report.
        /// </summary>
        public static bool SynchroMODULETYPE(Transaction transaction, MODULETYPEModel moduletypeModel)
        {
            bool falg = true;
            SuperMap.RealEstate.MobileServicePlatform.Business.MODULETYPE _MODULETYPE = new SuperMap.RealEstate.MobileServicePlatform.Business.MODULETYPE(transaction);
            if (moduletypeModel.MODULETYPE_ID != null)
            {
                _MODULETYPE.MODULETYPE_ID = moduletypeModel.MODULETYPE_ID;
                if (_MODULETYPE.Select())
                {
                    // Select first fills the business object with the stored values, and the
                    // mapped fields are then overwritten from the model before Update.
                    SynchroModelToObject(_MODULETYPE, moduletypeModel);
                    _MODULETYPE.Update();
                }
                else
                {
                    falg = false;
                }
            }
            else
            {
                SynchroModelToObject(_MODULETYPE, moduletypeModel);
                _MODULETYPE.Insert();
            }
            return falg;
        }
        #endregion
        #region 菜单类别Model对象解析到Object
        /// <summary>
        /// Copies every model field except MODULETYPE_ID, so the key already set on the business
        /// object, or left unset for an insert, is kept; values are copied as they are, nulls
        /// included, so an update overwrites the stored columns with whatever the model holds.
        /// </summary>
        public static void SynchroModelToObject(SuperMap.RealEstate.MobileServicePlatform.Business.MODULETYPE _MODULETYPE, MODULETYPEModel moduletypeModel)
        {
            _MODULETYPE.WECHATPUBLICSIGN_ID = moduletypeModel.WECHATPUBLICSIGN_ID;
            _MODULETYPE.APPMANAGE_ID = moduletypeModel.APPMANAGE_ID;
            _MODULETYPE.APPGUID = moduletypeModel.APPGUID;
            _MODULETYPE.MODULETYPE_NAME = moduletypeModel.MODULETYPE_NAME;
            _MODULETYPE.MODULETYPE_CODE = moduletypeModel.MODULETYPE_CODE;
            _MODULETYPE.MODULETYPE_INDEX = moduletypeModel.MODULETYPE_INDEX;
            _MODULETYPE.MODULETYPE_STATE = moduletypeModel.MODULETYPE_STATE;
            _MODULETYPE.ADDTIME = moduletypeModel.ADDTIME;
            _MODULETYPE.STAFF_ID = moduletypeModel.STAFF_ID;
            _MODULETYPE.STAFF_NAME = moduletypeModel.STAFF_NAME;
            _MODULETYPE.OPERATE_DATE = moduletypeModel.OPERATE_DATE;
            _MODULETYPE.MODULETYPE_DESC = moduletypeModel.MODULETYPE_DESC;
        }
        #endregion
        #region 删除菜单类别
        /// <summary>
        /// Soft delete: the row stays in the table and MODULETYPE_STATE is set to 0. Returns false
        /// for a null id or an id that Select cannot find, otherwise the result of Update.
        /// </summary>
        public static bool DeleteMODULETYPE(Transaction transaction, int? MODULETYPEId)
        {
            bool flag = false;
            if (MODULETYPEId != null)
            {
                SuperMap.RealEstate.MobileServicePlatform.Business.MODULETYPE _moduletype = new SuperMap.RealEstate.MobileServicePlatform.Business.MODULETYPE(transaction);
                _moduletype.MODULETYPE_ID = MODULETYPEId;
                if (_moduletype.Select())
                {
                    _moduletype.MODULETYPE_STATE = 0;
                    flag = _moduletype.Update();
                }
            }
            return flag;
        }
        #endregion
        /// <summary>
        /// 获取菜单类别模块列表与功能菜单列表
        /// </summary>
        /// <param name="MustShowChild">是否一定要显示出子菜单</param>
        public static List<NestingModel<MODULETYPEModel>> GetModuleTypeList(Transaction transaction, string APPGuid, string ModuleTypeStatus, string ModuleStatus, string AppletMenuStatus, bool MustShowChild, Boolean ShowAppletMenu = false)
        {
            List<NestingModel<MODULETYPEModel>> result = new List<NestingModel<MODULETYPEModel>>();
            string where = "";
            if (!string.IsNullOrWhiteSpace(ModuleTypeStatus))
            {
                where = " AND MODULETYPE_STATE IN (" + ToNumberList(ModuleTypeStatus) + ")";
            }
            // Module types are limited to one APPGUID, with single quotes doubled so the literal
            // stays intact; a null APPGuid gives the condition APPGUID = ''. The optional state
            // filter is appended with AND.
            DataTable dtMODULETYPE = new SuperMap.RealEstate.MobileServicePlatform.Business.MODULETYPE(transaction).FillDataTable("WHERE APPGUID = '" + APPGuid?.Replace("'", "''") + "'" + where);
            where = "";
            if (!string.IsNullOrWhiteSpace(ModuleStatus))
            {
                where = "WHERE MODULE_STATE IN (" + ToNumberList(ModuleStatus) + ")";
            }
            // Modules are loaded with only the state filter and no app restriction, then matched
            // to each type in memory by MODULETYPE_ID.
            DataTable dtMODULE = new SuperMap.RealEstate.MobileServicePlatform.Business.MODULE(transaction).FillDataTable(where);
            DataTable dtAPPLETMENU = null;
            if (ShowAppletMenu)
            {
                where = "";
                if (!string.IsNullOrWhiteSpace(AppletMenuStatus))
                {
                    where = "WHERE APPLETMENU_STATE IN (" + ToNumberList(AppletMenuStatus) + ")";
                }
                // dtAPPLETMENU stays null unless ShowAppletMenu is true, and every later use of it
                // is guarded by the same flag.
                dtAPPLETMENU = ShowAppletMenu ? new SuperMap.RealEstate.MobileServicePlatform.Business.APPLETMENU(transaction).FillDataTable(where) : null;
            }
            // An empty filter returns all rows, ordered by MODULETYPE_INDEX with MODULETYPE_ID
            // breaking ties.
            foreach (DataRow dr in dtMODULETYPE.Select("", "MODULETYPE_INDEX,MODULETYPE_ID"))
            {
                NestingModel<MODULETYPEModel> nestingModel = new NestingModel<MODULETYPEModel>();
                MODULETYPEModel moduletypeModel = new MODULETYPEModel();
                BindDataRowToModel(dr, moduletypeModel);
                // ModuleList is assigned only when at least one loaded module references this
                // type.
                if (dtMODULE.Select("MODULETYPE_ID = " + dr["MODULETYPE_ID"]?.ToString()).Length > 0)
                {
                    moduletypeModel.ModuleList = new List<NestingModel<MODULEModel>>();
                    // Only top-level modules, those whose MODULE_PGUID is null, are placed
                    // directly under the type, ordered by MODULE_INDEX and then MODULE_ID.
                    foreach (DataRow item in dtMODULE.Select("MODULE_PGUID is null and MODULETYPE_ID = " + dr["MODULETYPE_ID"]?.ToString(), "MODULE_INDEX,MODULE_ID"))
                    {
                        NestingModel<MODULEModel> childNestingModel = new NestingModel<MODULEModel>();
                        MODULEModel moduleModel = new MODULEModel();
                        MODULEHelper.BindDataRowToModel(item, moduleModel);
                        if(ShowAppletMenu)
                        {
                            // When several applet menu rows share this MODULE_ID, only the first
                            // one returned is bound to the module.
                            if(dtAPPLETMENU.Select("MODULE_ID = " + moduleModel.MODULE_ID.ToString()).Length > 0)
                            {
                                moduleModel.appletMenuModel = new APPLETMENUModel();
                                APPLETMENUHelper.BindDataRowToModel(dtAPPLETMENU.Select("MODULE_ID = " + moduleModel.MODULE_ID.ToString())[0], moduleModel.appletMenuModel);
                            }
                        }
                        childNestingModel.node = moduleModel;
                        childNestingModel.children = new List<NestingModel<MODULEModel>>();
                        childNestingModel.children = new List<NestingModel<MODULEModel>>();
                        // BindChildModule is given this module's GUID, the loaded module and
                        // applet menu tables, and the children list to fill, and it is called only
                        // when some module names this GUID as its parent.
                        if (dtMODULE.Select("MODULE_PGUID = '" + moduleModel.MODULE_GUID + "'").Length > 0)
                        {
                            MODULEHelper.BindChildModule(transaction, moduleModel.MODULE_GUID, dtMODULE, dtAPPLETMENU, childNestingModel.children, MustShowChild);
                        }
                        moduletypeModel.ModuleList.Add(childNestingModel);
                    }
                }
                nestingModel.node = moduletypeModel;
                result.Add(nestingModel);
            }
            // The tables are cleared and disposed only after every model has been built from their
            // rows.
            dtMODULETYPE.Clear();
            dtMODULE.Clear();
            dtMODULETYPE.Dispose();
            dtMODULE.Dispose();
            if (dtAPPLETMENU != null)
            {
                dtAPPLETMENU.Clear();
                dtAPPLETMENU.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Trims each comma-separated item, parses it as an int and rejoins the results; for
        /// example, " 1, 2" becomes "1,2". An empty or non-numeric item makes int.Parse throw a
        /// FormatException, so only integers can reach the IN clauses above.
        /// </summary>
        private static string ToNumberList(string values)
        {
            return string.Join(",", values.Split(',').Select(v => int.Parse(v.Trim()).ToString()));
        }
    }
}
