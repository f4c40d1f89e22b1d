/*
 * Builds the text of a JavaScript route configuration file while also registering a menu module
 * through the platform API. GetRoute first looks up a module under menu 13 by URL, then syncs it
 * with the given name and GUID, and links the resulting module ID to role 41. Next it makes sure a
 * route with the requested path exists under parent 65. It then fetches every route and hands them
 * to BindChildRoute, which recursively writes nested objects starting from parent -1. A failed
 * module lookup or module sync returns an empty builder instead of partial text.
 */
using AlsaRen.Common.Config;
using AlsaRen.Common.Model;
using HZQR.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Text;
using SuperMap.RealEstate.FrameWork.Platform.Business;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 创建代码通用方法
    /// </summary>
    public partial class WebPageCodeHelper
    {
        /// <summary>
        /// 获取菜单对应路由
        /// </summary>
        /// <param name="SystemModuleName">菜单名称</param>
        /// <param name="SystemModuleURL">菜单URL</param>
        /// <param name="AntDRoutePath">菜单对应路由</param>
        /// <param name="AntDRouteComponent">路由对应的组件文件</param>
        /// <param name="ModuleGuid">菜单关联Guid值</param>
        /// <returns></returns>
        public static StringBuilder GetRoute(string SystemModuleName, string SystemModuleURL, string AntDRoutePath, string AntDRouteComponent, string ModuleGuid)
        {
            // The header lines go in first; the early returns below discard this builder and
            // return a fresh empty one.
            StringBuilder _Route = new StringBuilder();
            _Route.AppendLine("// 路由配置文件");
            _Route.AppendLine("export default [");

            #region “基础建设”菜单获取
            // The search matches on both menu ID 13 and the exact module URL, so only a module
            // with this URL under that menu is reused.
            SearchModel<SYSTEMMODULEModel> sysmSModel = new SearchModel<SYSTEMMODULEModel>();
            sysmSModel.SearchParameter = new SYSTEMMODULEModel();
            //基础建设
            sysmSModel.SearchParameter.SYSTEMMENU_ID = 13;
            sysmSModel.SearchParameter.SYSTEMMODULE_URL = SystemModuleURL;
            JObject resultPararm = JObject.Parse(CommonHelper.HttpUrlPost(JsonConvert.SerializeObject(sysmSModel), AppSettings.AlsaRenApiMainUrls + "/Platform/GetSYSTEMMODULEList", "application/json", 0));
            // Any Result_Code other than "100" aborts the whole method, so no route text is
            // produced.
            if (resultPararm["Result_Code"].ToString() != "100")
            {
                return new StringBuilder();
            }
            SYSTEMMODULEModel systemModule = new SYSTEMMODULEModel();
            // Only the first match's ID is kept if several modules share the URL. With no match,
            // the ID stays at its default in the record posted below.
            if (resultPararm["Result_Data"]["TotalCount"].TryParseToInt() > 0)
            {
                List<SYSTEMMODULEModel> smresultlist = JsonConvert.DeserializeObject<List<SYSTEMMODULEModel>>(resultPararm["Result_Data"]["List"].ToString());
                systemModule.SYSTEMMODULE_ID = smresultlist[0].SYSTEMMODULE_ID;
            }

            systemModule.SYSTEMMENU_ID = 13;
            systemModule.SYSTEMMODULE_TYPE = 1000;
            systemModule.SYSTEMMODULE_NAME = SystemModuleName;
            systemModule.SYSTEMMODULE_URL = SystemModuleURL;
            systemModule.SYSTEMMODULE_GUID = ModuleGuid;
            systemModule.SYSTEMMODULE_STATUS = 1;
            systemModule.OPERATE_DATE = DateTime.Now;
            // The same model carries the looked-up ID (if any) together with the fresh name, GUID,
            // type 1000 and status 1.
            resultPararm = JObject.Parse(CommonHelper.HttpUrlPost(JsonConvert.SerializeObject(systemModule), AppSettings.AlsaRenApiMainUrls + "/Platform/SynchroSYSTEMMODULE", "application/json", 0));
            if (resultPararm["Result_Code"].ToString() == "100")
            {
                // The API's returned record replaces the local one, so the role link below uses
                // the ID from the response.
                systemModule = JsonConvert.DeserializeObject<SYSTEMMODULEModel>(resultPararm["Result_Data"].ToString());

                //SYSTEMROLEMODULE 超级管理员角色
                SYSTEMROLEMODULEModel systemrolemodule = new SYSTEMROLEMODULEModel();
                systemrolemodule.SYSTEMROLE_ID = 41;
                systemrolemodule.SYSTEMMODULE_ID = systemModule.SYSTEMMODULE_ID;
                // The response of this role-link post is not checked; generation continues whether
                // or not it succeeds.
                CommonHelper.HttpUrlPost(JsonConvert.SerializeObject(systemrolemodule), AppSettings.AlsaRenApiMainUrls + "/Platform/SynchroSYSTEMROLEMODULE", "application/json", 0);
            }
            else
            {
                return new StringBuilder();
            }

            #endregion

            #region 路由添加(包括子级的层级关系）
            SearchModel<ANTDROUTEModel> antdrouteSModel = new SearchModel<ANTDROUTEModel>();
            // The large page size fetches all routes in one call. Sorting by index then ID fixes
            // sibling order in the output, because FindAll keeps list order.
            antdrouteSModel.PageSize = 99999999; // 不分页
            antdrouteSModel.SortStr = "ANTDROUTE_INDEX,ANTDROUTE_ID";
            resultPararm = JObject.Parse(CommonHelper.HttpUrlPost(JsonConvert.SerializeObject(antdrouteSModel), AppSettings.AlsaRenApiMainUrls + "/Platform/GetANTDROUTEList", "application/json", 0));
            // If this query fails, the method still returns the header, the 404/500 entries and
            // the closing bracket, with no routes in between.
            if (resultPararm["Result_Code"].ToString() == "100")
            {
                List<ANTDROUTEModel> RouteList = JsonConvert.DeserializeObject<List<ANTDROUTEModel>>(resultPararm["Result_Data"]["List"].ToString());
                //若存在路由配置路由Path与传入值则取出，否则增加路由配置
                if (!RouteList.Exists(o => o.ANTDROUTE_PID == 65 && o.ANTDROUTE_PATH == AntDRoutePath))
                {
                    ANTDROUTEModel antdroute = new ANTDROUTEModel();
                    antdroute.ANTDROUTE_PID = 65;
                    antdroute.ANTDROUTE_PATH = AntDRoutePath;
                    antdroute.ANTDROUTE_COMPONENT = AntDRouteComponent;
                    antdroute.ANTDROUTE_VISIBLE = 1;
                    antdroute.ANTDROUTE_STATE = 1;
                    antdroute.OPERATE_DATE = DateTime.Now;
                    // The response is ignored. The local copy gets ID 99999 and goes to the end of
                    // the list, so it is written after any existing children of 65.
                    CommonHelper.HttpUrlPost(JsonConvert.SerializeObject(antdroute), AppSettings.AlsaRenApiMainUrls + "/Platform/SynchroANTDROUTE", "application/json", 0);
                    antdroute.ANTDROUTE_ID = 99999;
                    RouteList.Add(antdroute);
                }
                // Top-level routes are those whose parent ID is -1; they are written at one tab of
                // indentation.
                BindChildRoute(_Route, -1, RouteList, 1);
            }

            #endregion

            // These two entries hold only a component, and they are always appended after the
            // generated tree.
            _Route.AppendLine(CommonHelper.GetTabChar(1) + "{");
            _Route.AppendLine(CommonHelper.GetTabChar(2) + "component: './404',");
            _Route.AppendLine(CommonHelper.GetTabChar(1) + "},");
            _Route.AppendLine(CommonHelper.GetTabChar(1) + "{");
            _Route.AppendLine(CommonHelper.GetTabChar(2) + "component: './500',");
            _Route.AppendLine(CommonHelper.GetTabChar(1) + "},");

            _Route.AppendLine("];");

            return _Route;

        }
        /// <summary>
        /// 获取子级路由信息
        /// </summary>
        /// <param name="_Route"></param>
        /// <param name="AntdRoutePID"></param>
        /// <param name="RouteList"></param>
        /// <param name="StartTabChar"></param>
        public static void BindChildRoute(StringBuilder _Route, int AntdRoutePID, List<ANTDROUTEModel> RouteList, int StartTabChar)
        {
            // Only routes with state 1 are written, and each object holds only the properties that
            // are non-blank.
            foreach (ANTDROUTEModel antdRoute in RouteList.FindAll(o => o.ANTDROUTE_PID == AntdRoutePID && o.ANTDROUTE_STATE == 1))
            {
                _Route.AppendLine(CommonHelper.GetTabChar(StartTabChar) + "{");
                // Values are inserted verbatim between single quotes, so a value that itself holds
                // a quote would break the generated file.
                if (!string.IsNullOrWhiteSpace(antdRoute.ANTDROUTE_PATH))
                {
                    _Route.AppendLine(CommonHelper.GetTabChar(StartTabChar + 1) + "path: '" + antdRoute.ANTDROUTE_PATH + "',");
                }
                if (!string.IsNullOrWhiteSpace(antdRoute.ANTDROUTE_NAME))
                {
                    _Route.AppendLine(CommonHelper.GetTabChar(StartTabChar + 1) + "name: '" + antdRoute.ANTDROUTE_NAME + "',");
                }
                if (!string.IsNullOrWhiteSpace(antdRoute.ANTDROUTE_COMPONENT))
                {
                    _Route.AppendLine(CommonHelper.GetTabChar(StartTabChar + 1) + "component: '" + antdRoute.ANTDROUTE_COMPONENT + "',");
                }
                if (!string.IsNullOrWhiteSpace(antdRoute.ANTDROUTE_AUTHORITY))
                {
                    // Authority is written without quotes, so its stored text must already be a
                    // valid JavaScript expression, e.g. an array literal.
                    _Route.AppendLine(CommonHelper.GetTabChar(StartTabChar + 1) + "authority: " + antdRoute.ANTDROUTE_AUTHORITY + ",");
                }
                if (!string.IsNullOrWhiteSpace(antdRoute.ANTDROUTE_ICON))
                {
                    _Route.AppendLine(CommonHelper.GetTabChar(StartTabChar + 1) + "icon: '" + antdRoute.ANTDROUTE_ICON + "',");
                }
                if (!string.IsNullOrWhiteSpace(antdRoute.ANTDROUTE_REDIRECT))
                {
                    _Route.AppendLine(CommonHelper.GetTabChar(StartTabChar + 1) + "redirect: '" + antdRoute.ANTDROUTE_REDIRECT + "',");
                }
                // Only the value 0 hides a route from the menu; any other value writes nothing
                // here.
                if (antdRoute.ANTDROUTE_VISIBLE == 0)
                {
                    _Route.AppendLine(CommonHelper.GetTabChar(StartTabChar + 1) + "hideInMenu: true,");
                }

                // The child check ignores state, so a route whose children are all inactive still
                // gets an empty "routes: [ ]" block.
                if (RouteList.Exists(o => o.ANTDROUTE_PID == antdRoute.ANTDROUTE_ID))
                {
                    _Route.AppendLine(CommonHelper.GetTabChar(StartTabChar + 1) + "routes: [");
                    // Children are indented two levels deeper: a route at 1 has its properties at
                    // 2 and its child objects at 3, inside the array.
                    BindChildRoute(_Route, antdRoute.ANTDROUTE_ID.Value, RouteList, StartTabChar + 2);
                    _Route.AppendLine(CommonHelper.GetTabChar(StartTabChar + 1) + "],");
                }

                // Every object ends with a trailing comma, including the last sibling.
                _Route.AppendLine(CommonHelper.GetTabChar(StartTabChar) + "},");
            }
        }
    }
}
