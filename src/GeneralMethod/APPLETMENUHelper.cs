/*
 * Reads, maps, saves and soft-deletes applet menu records through the APPLETMENU business object,
 * always built on the Transaction the caller passes in, and builds a two-level menu list for one
 * client. GetAPPLETMENUList loads the table with a WHERE clause, then filters, sorts and pages it
 * in memory and maps each row with BindDataRowToModel. GetAPPLETMENUDetail and SynchroAPPLETMENU
 * copy fields between the business object and the model, the latter through SynchroModelToObject.
 * DeleteAPPLETMENU sets the state to 0 rather than removing the row. GetWeChatAppletMenuList joins
 * module and menu tables, groups the rows under the module types of one APPGUID, and reduces
 * status lists with GetNumberList before they go into the SQL.
 */
using SuperMap.RealEstate.ServiceModel;
using HZQR.Common;
using System.Xml.Serialization;
using System.Collections.Generic;
using System;
using System.Data;
using Newtonsoft.Json;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Stateless static helper; every method creates its own business object on the given
    /// transaction, so no data is shared between calls.
    /// </summary>
    public class APPLETMENUHelper
    {
        /// <summary>
        /// 获取小程序菜单信息列表
        /// </summary>
        /// <param name="transaction">数据请求通道</param>
        /// <param name="TotalCount">记录总数</param>
        /// <param name="searchModel">查询条件</param>
        /// <returns>小程序菜单对象列表</returns>
        public static List<APPLETMENUModel> GetAPPLETMENUList(Transaction transaction, ref int TotalCount, SearchModel<APPLETMENUModel> searchModel)
        {
            List<APPLETMENUModel> listModelAPPLETMENU = new List<APPLETMENUModel>();
            string strSearch = "";
            string strKeyWordFilter = "";
            // With no SearchParameter, or when GetWhereSQL yields no condition, FillDataTable gets
            // no WHERE text; the prefix is added only to a non-empty condition.
            if (searchModel.SearchParameter != null)
            {
                strSearch = OperationDataHelper<APPLETMENUModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (strSearch != "")
                {
                    strSearch = "WHERE " + strSearch;
                }
            }
            SuperMap.RealEstate.MobileServicePlatform.Business.APPLETMENU businessAPPLETMENU = new SuperMap.RealEstate.MobileServicePlatform.Business.APPLETMENU(transaction);
            DataTable dtAPPLETMENU = businessAPPLETMENU.FillDataTable(strSearch);
            // Each comma-separated column name in keyWord.Key becomes a LIKE test on the same
            // keyWord.Value, joined with or; for example Key "APPLETMENU_NAME,APPLETMENU_DESC" and
            // Value "home" give "APPLETMENU_NAME like '%home%' or APPLETMENU_DESC like '%home%'".
            // This filter runs on the loaded DataView, not in the database.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] strKeys = searchModel.keyWord.Key.Split(',');
                foreach (string strKey in strKeys)
                {
                    if (strKeyWordFilter != "")
                    {
                        strKeyWordFilter = strKeyWordFilter + " or ";
                    }
                    strKeyWordFilter = strKeyWordFilter + strKey + " like '%" + searchModel.keyWord.Value + "%'";
                }
            }
            if (strKeyWordFilter != "")
            {
                dtAPPLETMENU.DefaultView.RowFilter = strKeyWordFilter;
            }
            // ToTable copies the filtered and sorted view into a new table, so the row count and
            // paging below see only matching rows in sort order.
            dtAPPLETMENU.DefaultView.Sort = searchModel.SortStr;
            dtAPPLETMENU = dtAPPLETMENU.DefaultView.ToTable();
            // The total is taken after filtering but before paging, so it counts every matching
            // row, not just the returned page.
            TotalCount = dtAPPLETMENU.Rows.Count;
            dtAPPLETMENU = CommonHelper.GetDataTableWithPageSize(dtAPPLETMENU, searchModel.PageSize, searchModel.PageIndex);

            // Each row left on the page becomes a new model in the same order.
            foreach (DataRow drAPPLETMENU in dtAPPLETMENU.Rows)
            {
                APPLETMENUModel appletmenuModel = new APPLETMENUModel();
                BindDataRowToModel(drAPPLETMENU, appletmenuModel);

                listModelAPPLETMENU.Add(appletmenuModel);
            }

            return listModelAPPLETMENU;
        }

        /// <summary>
        /// 将数据行转换为小程序菜单数据模型
        /// </summary>
        /// <param name="drAPPLETMENU">数据源</param>
        /// <param name="appletmenuModel">对象模型</param>
        public static void BindDataRowToModel(DataRow drAPPLETMENU, APPLETMENUModel appletmenuModel)
        {

            // Numeric and date columns are parsed only when their text is non-empty, so a DBNull
            // value, whose ToString is empty, leaves the model property as it was; string columns
            // are copied directly, where DBNull becomes an empty string.
            if (drAPPLETMENU["APPLETMENU_ID"].ToString() != "")
            {
                appletmenuModel.APPLETMENU_ID = drAPPLETMENU["APPLETMENU_ID"].TryParseToInt();
            }

            if (drAPPLETMENU["MODULE_ID"].ToString() != "")
            {
                appletmenuModel.MODULE_ID = drAPPLETMENU["MODULE_ID"].TryParseToInt();
            }
            appletmenuModel.APPLETMENU_NAME = drAPPLETMENU["APPLETMENU_NAME"].ToString();
            appletmenuModel.APPLETMENU_IMAGEPATH = drAPPLETMENU["APPLETMENU_IMAGEPATH"].ToString();
            appletmenuModel.APPLETMENU_IMAGEDEFAULT = drAPPLETMENU["APPLETMENU_IMAGEDEFAULT"].ToString();
            appletmenuModel.APPLETMENU_HOMEURL = drAPPLETMENU["APPLETMENU_HOMEURL"].ToString();
            if (drAPPLETMENU["APPLETMENU_INDEX"].ToString() != "")
            {
                appletmenuModel.APPLETMENU_INDEX = drAPPLETMENU["APPLETMENU_INDEX"].TryParseToInt();
            }

            if (drAPPLETMENU["APPLETMENU_STATE"].ToString() != "")
            {
                // The state column is parsed as a short, unlike the other numeric columns.
                appletmenuModel.APPLETMENU_STATE = drAPPLETMENU["APPLETMENU_STATE"].TryParseToShort();
            }

            if (drAPPLETMENU["OPERATE_DATE"].ToString() != "")
            {
                appletmenuModel.OPERATE_DATE = TypeParseExtenions.TryParseToDateTime(drAPPLETMENU["OPERATE_DATE"]);
            }
            appletmenuModel.APPLETMENU_DESC = drAPPLETMENU["APPLETMENU_DESC"].ToString();

        }


        /// <summary>
        /// 获取小程序菜单数据详情
        /// </summary>
        /// <param name="transaction">数据请求通道</param>
        /// <param name="APPLETMENUId">小程序菜单ID</param>
        /// <param name="moduleId">模块ID</param>
        /// <returns>小程序菜单对象数据</returns>
        public static APPLETMENUModel GetAPPLETMENUDetail(Transaction transaction, int? APPLETMENUId, int? moduleId)
        {
            APPLETMENUModel modelAPPLETMENU = new APPLETMENUModel();
            SuperMap.RealEstate.MobileServicePlatform.Business.APPLETMENU businessAPPLETMENU = new SuperMap.RealEstate.MobileServicePlatform.Business.APPLETMENU(transaction);
            // An ID takes priority: Select loads that one record and moduleId is ignored.
            // Otherwise Search runs, filtered by MODULE_ID only when moduleId is given.
            if (APPLETMENUId.HasValue)
            {
                businessAPPLETMENU.APPLETMENU_ID = APPLETMENUId;
                businessAPPLETMENU.Select();
            }
            else
            {
                if (moduleId.HasValue)
                {
                    businessAPPLETMENU.AddSearchParameter("MODULE_ID", moduleId);
                }
                businessAPPLETMENU.Search();
            }
            // Fields are copied only when a record with an ID was loaded; otherwise the caller
            // gets a new, empty model, not null.
            if (businessAPPLETMENU.PropertyObject != null)
            {
                if (businessAPPLETMENU.APPLETMENU_ID.HasValue)
                {
                    modelAPPLETMENU.APPLETMENU_ID = businessAPPLETMENU.APPLETMENU_ID;
                    modelAPPLETMENU.MODULE_ID = businessAPPLETMENU.MODULE_ID;
                    modelAPPLETMENU.APPLETMENU_NAME = businessAPPLETMENU.APPLETMENU_NAME;
                    modelAPPLETMENU.APPLETMENU_IMAGEPATH = businessAPPLETMENU.APPLETMENU_IMAGEPATH;
                    modelAPPLETMENU.APPLETMENU_IMAGEDEFAULT = businessAPPLETMENU.APPLETMENU_IMAGEDEFAULT;
                    modelAPPLETMENU.APPLETMENU_HOMEURL = businessAPPLETMENU.APPLETMENU_HOMEURL;
                    modelAPPLETMENU.APPLETMENU_INDEX = businessAPPLETMENU.APPLETMENU_INDEX;
                    modelAPPLETMENU.APPLETMENU_STATE = businessAPPLETMENU.APPLETMENU_STATE;
                    modelAPPLETMENU.OPERATE_DATE = businessAPPLETMENU.OPERATE_DATE;
                    modelAPPLETMENU.APPLETMENU_DESC = businessAPPLETMENU.APPLETMENU_DESC;
                }
            }
            return modelAPPLETMENU;
        }

        /// <summary>
        /// 保存小程序菜单信息
        /// </summary>
        /// <param name="transaction">数据请求通道</param>
        /// <param name="appletmenuModel">小程序菜单模型对象</param>
        /// <returns>是否更新成功</returns>
        public static bool SynchroAPPLETMENU(Transaction transaction, APPLETMENUModel appletmenuModel)
        {
            bool Success = true;
            SuperMap.RealEstate.MobileServicePlatform.Business.APPLETMENU businessAPPLETMENU = new SuperMap.RealEstate.MobileServicePlatform.Business.APPLETMENU(transaction);

            // A model with an ID is treated as an update and the record must already exist; a
            // model without an ID is inserted.
            if (appletmenuModel.APPLETMENU_ID.HasValue)
            {
                businessAPPLETMENU.APPLETMENU_ID = appletmenuModel.APPLETMENU_ID;
                if (businessAPPLETMENU.Select())
                {
                    SynchroModelToObject(businessAPPLETMENU, appletmenuModel);
                    businessAPPLETMENU.Update();
                }
                else
                {
                    // Success becomes false only here, when Select finds no record for the ID; the
                    // results of Update and Insert do not change it.
                    Success = false;
                }
            }
            else
            {
                SynchroModelToObject(businessAPPLETMENU, appletmenuModel);
                businessAPPLETMENU.Insert();
            }
            return Success;
        }

        /// <summary>
        /// 将小程序菜单信息数据模型更新到小程序菜单对象中
        /// </summary>
        /// <param name="_APPLETMENU">小程序菜单对象</param>
        /// <param name="appletmenuModel">小程序菜单模型对象</param>
        public static void SynchroModelToObject(SuperMap.RealEstate.MobileServicePlatform.Business.APPLETMENU _APPLETMENU, APPLETMENUModel appletmenuModel)
        {
            // Every field except APPLETMENU_ID is copied, so the key set before Select, or left
            // unset for Insert, is not overwritten by the model.
            _APPLETMENU.MODULE_ID = appletmenuModel.MODULE_ID;
            _APPLETMENU.APPLETMENU_NAME = appletmenuModel.APPLETMENU_NAME;
            _APPLETMENU.APPLETMENU_IMAGEPATH = appletmenuModel.APPLETMENU_IMAGEPATH;
            _APPLETMENU.APPLETMENU_IMAGEDEFAULT = appletmenuModel.APPLETMENU_IMAGEDEFAULT;
            _APPLETMENU.APPLETMENU_HOMEURL = appletmenuModel.APPLETMENU_HOMEURL;
            _APPLETMENU.APPLETMENU_INDEX = appletmenuModel.APPLETMENU_INDEX;
            _APPLETMENU.APPLETMENU_STATE = appletmenuModel.APPLETMENU_STATE;
            _APPLETMENU.OPERATE_DATE = appletmenuModel.OPERATE_DATE;
            _APPLETMENU.APPLETMENU_DESC = appletmenuModel.APPLETMENU_DESC;
        }

        /// <summary>
        /// 删除指定的小程序菜单
        /// </summary>
        /// <param name="transaction">数据请求通道</param>
        /// <param name="APPLETMENUId">小程序菜单ID</param>
        /// <returns>是否更新成功</returns>
        public static bool DeleteAPPLETMENU(Transaction transaction, int? APPLETMENUId)
        {
            bool Success = false;
            // A null ID, or an ID that Select cannot find, returns false without any write.
            if (APPLETMENUId.HasValue)
            {
                SuperMap.RealEstate.MobileServicePlatform.Business.APPLETMENU businessAPPLETMENU = new SuperMap.RealEstate.MobileServicePlatform.Business.APPLETMENU(transaction);

                businessAPPLETMENU.APPLETMENU_ID = APPLETMENUId;
                if (businessAPPLETMENU.Select())
                {
                    // Setting the state to 0 and updating keeps the row in the table; the result
                    // of Update becomes the return value.
                    businessAPPLETMENU.APPLETMENU_STATE = 0;
                    Success = businessAPPLETMENU.Update();
                }
            }
            return Success;
        }

        /// <summary>
        /// 获取小程序菜单列表
        /// </summary>
        /// <param name="transaction">数据请求通道</param>
        /// <param name="APPGuid">客户端Guid</param>
        /// <param name="ModuleStatus">模块状态</param>
        /// <param name="AppletMenuStatus">小程序菜单状态</param>
        /// <returns>小程序菜单列表</returns>
        public static List<WeChatAppletMenuModel> GetWeChatAppletMenuList(Transaction transaction, string APPGuid, string ModuleStatus, string AppletMenuStatus)
        {
            List<WeChatAppletMenuModel> listModelWeChatAppletMenu = new List<WeChatAppletMenuModel>();

            // Single quotes in APPGuid are doubled before it is placed in the literal, and a null
            // APPGuid becomes an empty literal; this table supplies the first-level groups.
            DataTable dtMODULETYPE = new SuperMap.RealEstate.MobileServicePlatform.Business.MODULETYPE(transaction).FillDataTable("WHERE APPGUID = '" + (APPGuid ?? "").Replace("'", "''") + "'");//获取appID下一级菜单
            string strWhere = "";
            // Each status list is reduced by GetNumberList and appended with a leading AND; for
            // example ModuleStatus "1, 2" gives " AND A.MODULE_STATE IN (1,2)".
            if (!string.IsNullOrWhiteSpace(ModuleStatus))
            {
                strWhere = strWhere + " AND A.MODULE_STATE IN (" + GetNumberList(ModuleStatus) + ")";

            }
            if (!string.IsNullOrWhiteSpace(AppletMenuStatus))
            {
                strWhere = strWhere + " AND B.APPLETMENU_STATE IN (" + GetNumberList(AppletMenuStatus) + ")";
            }
            // The join on MODULE_ID is not limited to this APPGUID; the grouping below keeps only
            // rows whose MODULETYPE_ID belongs to one of the loaded module types.
            string strsql = string.Format(@"SELECT 
                    A.MODULETYPE_ID,A.MODULE_NAME,A.MODULE_GUID,A.MODULE_INDEX,
                    B.APPLETMENU_ID,B.APPLETMENU_NAME,B.APPLETMENU_IMAGEPATH,
                    B.APPLETMENU_IMAGEDEFAULT,B.APPLETMENU_HOMEURL,B.APPLETMENU_INDEX 
                FROM 
                    MOBILESERVICE_PLATFORM.T_MODULE A,
                    MOBILESERVICE_PLATFORM.T_APPLETMENU B 
                WHERE 
                    A.MODULE_ID = B.MODULE_ID{0}", strWhere);
            DataTable dtAPPLETMENU = new SuperMap.RealEstate.MobileServicePlatform.Business.APPLETMENU(transaction).ExecuteDataTable(strsql);
            // An empty filter selects all module types, ordered by MODULETYPE_INDEX and then
            // MODULETYPE_ID.
            foreach (DataRow drModuletype in dtMODULETYPE.Select("", "MODULETYPE_INDEX,MODULETYPE_ID"))//遍历一级菜单
            {
                WeChatAppletMenuModel modelWeChatAppletMenu = new WeChatAppletMenuModel();
                modelWeChatAppletMenu.name = drModuletype["MODULETYPE_NAME"].ToString();
                // The MODULETYPE_ID value is placed unquoted in the DataTable filter expression. A
                // module type with no matching menu rows is skipped, so every returned group has a
                // non-empty list.
                if (dtAPPLETMENU.Select("MODULETYPE_ID = " + drModuletype["MODULETYPE_ID"]).Length > 0)
                {
                    modelWeChatAppletMenu.list = new List<WeChatAppletMenuModuleModel>();
                    // Within a group, items are ordered by APPLETMENU_INDEX, then MODULE_INDEX,
                    // then APPLETMENU_ID.
                    foreach (DataRow drAPPLETMENU in dtAPPLETMENU.Select("MODULETYPE_ID = " + drModuletype["MODULETYPE_ID"], "APPLETMENU_INDEX,MODULE_INDEX,APPLETMENU_ID"))
                    {
                        WeChatAppletMenuModuleModel modelAPPLETMENU = new WeChatAppletMenuModuleModel();
                        // name and id come from the module columns, while modelName, image paths
                        // and homeUrl come from the menu columns.
                        modelAPPLETMENU.name = drAPPLETMENU["MODULE_NAME"].ToString();
                        modelAPPLETMENU.id = drAPPLETMENU["MODULE_GUID"].ToString();
                        modelAPPLETMENU.modelName = drAPPLETMENU["APPLETMENU_NAME"].ToString();
                        modelAPPLETMENU.imagePath = drAPPLETMENU["APPLETMENU_IMAGEPATH"].ToString();
                        modelAPPLETMENU.noImagePath = drAPPLETMENU["APPLETMENU_IMAGEDEFAULT"].ToString();
                        modelAPPLETMENU.homeUrl = drAPPLETMENU["APPLETMENU_HOMEURL"].ToString();

                        modelWeChatAppletMenu.list.Add(modelAPPLETMENU);
                    }
                    listModelWeChatAppletMenu.Add(modelWeChatAppletMenu);
                }
            }
            // Both tables are released after the loop; the returned list holds only strings copied
            // out of the rows.
            dtMODULETYPE.Clear();
            dtAPPLETMENU.Dispose();
            return listModelWeChatAppletMenu;
        }

        /// <summary>
        /// 只保留数字列表中的数字、负号与逗号
        /// </summary>
        /// <param name="numberList">以逗号分隔的数字列表</param>
        /// <returns>可安全拼接的数字列表</returns>
        private static string GetNumberList(string numberList)
        {
            System.Text.StringBuilder sbNumberList = new System.Text.StringBuilder();
            // Digits, commas and minus signs are kept in order and every other character is
            // dropped, spaces included; for example "1, -2" becomes "1,-2".
            foreach (char c in numberList)
            {
                if (char.IsDigit(c) || c == ',' || c == '-')
                {
                    sbNumberList.Append(c);
                }
            }
            return sbNumberList.ToString();
        }
    }
}
