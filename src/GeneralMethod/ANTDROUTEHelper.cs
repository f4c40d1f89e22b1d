/*
 * Maps between rows of the ANTDROUTE business table and ANTDROUTEModel objects for list, detail,
 * save, soft-delete and tree reads. List and tree reads load rows once with FillDataTable under an
 * optional SQL WHERE clause. They then filter, sort, page or nest those rows in memory through
 * DataTable and DataView, so a whole tree comes from a single query. BindDataRowToModel is the
 * shared row-to-model mapping, and SynchroModelToObject is the reverse mapping applied before
 * Insert or Update. Methods that touch the database work through the Transaction the caller passes
 * in.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// All members are static and no fields are shared, so calls need no set-up and can be made in
    /// any order.
    /// </summary>
    public class ANTDROUTEHelper
    {
        /// <summary>
        /// 获取ANTDROUTE模型列表数据
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="TotalCount">数据总条数-返回值</param>
        /// <param name="searchModel">查询条件</param>
        /// <returns></returns>
        public static List<ANTDROUTEModel> GetANTDROUTEList(Transaction transaction, ref int TotalCount, SearchModel<ANTDROUTEModel> searchModel)
        {
            #region 获取数据列表
            // Starts empty, so a query with no matching rows returns an empty list rather than
            // null.
            List<ANTDROUTEModel> antdrouteModelList = new List<ANTDROUTEModel>();

            // Both strings start empty; if the search gives no conditions, no WHERE clause and no
            // row filter are applied.
            string strWhere = "";
            string _keyWord = "";
            //查询条件(精确查询)
            if (searchModel.SearchParameter != null)
            {
                strWhere = OperationDataHelper<ANTDROUTEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                // WHERE is added only when GetWhereSQL returned conditions; otherwise an empty
                // string is passed on to FillDataTable.
                if (strWhere != "")
                {
                    strWhere = "WHERE " + strWhere;
                }
            }
            //构建Business业务类
            SuperMap.RealEstate.FrameWork.Platform.Business.ANTDROUTE busANTDROUTE = new SuperMap.RealEstate.FrameWork.Platform.Business.ANTDROUTE(transaction);
            // Only the exact-match conditions go to the database. Keyword matching, sorting and
            // paging are all done afterwards on this loaded table.
            DataTable dtANTDROUTE = busANTDROUTE.FillDataTable(strWhere);

            //模糊查询
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key is a comma-separated list of column names, and each one becomes a LIKE test
                // joined with OR, so a row matches if any listed column contains the value. For
                // example, Key "ANTDROUTE_NAME,ANTDROUTE_PATH" with Value "user" gives
                // "ANTDROUTE_NAME like '%user%' or ANTDROUTE_PATH like '%user%'".
                string[] arrKeys = searchModel.keyWord.Key.Split(',');
                // Single quotes are doubled so the value stays inside its quoted literal in the
                // RowFilter expression; a null Value is treated as an empty string.
                string keyValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                foreach (string m in arrKeys)
                {
                    // The first term gets no leading " or ", and each later term is joined with
                    // one.
                    _keyWord += (_keyWord == "" ? "" : " or ") + m + " like '%" + keyValue + "%'";
                }
            }
            if (_keyWord != "")
            {
                // The filter applies to the DefaultView only; the table's own rows are unchanged
                // until ToTable copies the view.
                dtANTDROUTE.DefaultView.RowFilter = _keyWord;
            }
            //排序
            dtANTDROUTE.DefaultView.Sort = searchModel.SortStr;
            // Copying the filtered, sorted view into a new table lets the count and the paging
            // below see only matching rows, in sorted order.
            dtANTDROUTE = dtANTDROUTE.DefaultView.ToTable();

            // The count is taken before paging, so it is the number of all matches, not just the
            // page size. For example, with 45 matches and PageSize 20, TotalCount is 45, while the
            // list holds only the rows GetDataTableWithPageSize keeps for the requested page.
            TotalCount = dtANTDROUTE.Rows.Count;
            dtANTDROUTE = CommonHelper.GetDataTableWithPageSize(dtANTDROUTE, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drANTDROUTE in dtANTDROUTE.Rows)
            {
                //转换模型
                ANTDROUTEModel antdrouteModel = new ANTDROUTEModel();
                BindDataRowToModel(drANTDROUTE, antdrouteModel);
                antdrouteModelList.Add(antdrouteModel);
            }
            #endregion

            return antdrouteModelList;
        }

        /// <summary>
        /// 绑定DataRow到模型中
        /// </summary>
        /// <param name="drANTDROUTE"></param>
        /// <param name="antdrouteModel"></param>
        public static void BindDataRowToModel(DataRow drANTDROUTE, ANTDROUTEModel antdrouteModel)
        {
            // Numeric and date columns are set only when the cell's text is non-empty; DBNull
            // converts to "", so a null cell leaves the model property at its default. Text
            // columns are copied directly, which turns DBNull into "".
            if (drANTDROUTE["ANTDROUTE_ID"].ToString() != "")
            {
                antdrouteModel.ANTDROUTE_ID = drANTDROUTE["ANTDROUTE_ID"].TryParseToInt();
            }
            if (drANTDROUTE["ANTDROUTE_PID"].ToString() != "")
            {
                antdrouteModel.ANTDROUTE_PID = drANTDROUTE["ANTDROUTE_PID"].TryParseToInt();
            }
            antdrouteModel.ANTDROUTE_PATH = drANTDROUTE["ANTDROUTE_PATH"].ToString();
            antdrouteModel.ANTDROUTE_NAME = drANTDROUTE["ANTDROUTE_NAME"].ToString();
            antdrouteModel.ANTDROUTE_COMPONENT = drANTDROUTE["ANTDROUTE_COMPONENT"].ToString();
            antdrouteModel.ANTDROUTE_AUTHORITY = drANTDROUTE["ANTDROUTE_AUTHORITY"].ToString();
            antdrouteModel.ANTDROUTE_ICON = drANTDROUTE["ANTDROUTE_ICON"].ToString();
            if (drANTDROUTE["ANTDROUTE_INDEX"].ToString() != "")
            {
                antdrouteModel.ANTDROUTE_INDEX = drANTDROUTE["ANTDROUTE_INDEX"].TryParseToInt();
            }
            if (drANTDROUTE["ANTDROUTE_VISIBLE"].ToString() != "")
            {
                // ANTDROUTE_VISIBLE and ANTDROUTE_STATE are read as short, while ID, PID and INDEX
                // are read as int.
                antdrouteModel.ANTDROUTE_VISIBLE = drANTDROUTE["ANTDROUTE_VISIBLE"].TryParseToShort();
            }
            antdrouteModel.ANTDROUTE_REDIRECT = drANTDROUTE["ANTDROUTE_REDIRECT"].ToString();
            if (drANTDROUTE["ANTDROUTE_STATE"].ToString() != "")
            {
                antdrouteModel.ANTDROUTE_STATE = drANTDROUTE["ANTDROUTE_STATE"].TryParseToShort();
            }
            if (drANTDROUTE["OPERATE_DATE"].ToString() != "")
            {
                // OPERATE_DATE follows the same rule, so a null date stays unset on the model.
                antdrouteModel.OPERATE_DATE = drANTDROUTE["OPERATE_DATE"].TryParseToDateTime();
            }
            antdrouteModel.ANTDROUTE_DESC = drANTDROUTE["ANTDROUTE_DESC"].ToString();
        }

        /// <summary>
        /// 获取ANTDROUTE详细信息数据
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="ANTDROUTEId">ANTDROUTE对象编号</param>
        /// <returns></returns>
        public static ANTDROUTEModel GetANTDROUTEDetail(Transaction transaction, int ANTDROUTEId)
        {
            // If Select finds nothing, this model is returned with default values rather than
            // null, and ANTDROUTE_ID stays null; callers can check that to detect a missing
            // record.
            AlsaRen.Common.Model.ANTDROUTEModel antdrouteModel = new AlsaRen.Common.Model.ANTDROUTEModel();

            SuperMap.RealEstate.FrameWork.Platform.Business.ANTDROUTE _ANTDROUTE = new SuperMap.RealEstate.FrameWork.Platform.Business.ANTDROUTE(transaction);
            _ANTDROUTE.ANTDROUTE_ID = ANTDROUTEId;
            // Select looks the record up by the ANTDROUTE_ID set just above. When it returns true,
            // each business-object property is copied across one by one.
            if (_ANTDROUTE.Select())
            {
                antdrouteModel.ANTDROUTE_ID = _ANTDROUTE.ANTDROUTE_ID;
                antdrouteModel.ANTDROUTE_PID = _ANTDROUTE.ANTDROUTE_PID;
                antdrouteModel.ANTDROUTE_PATH = _ANTDROUTE.ANTDROUTE_PATH;
                antdrouteModel.ANTDROUTE_NAME = _ANTDROUTE.ANTDROUTE_NAME;
                antdrouteModel.ANTDROUTE_COMPONENT = _ANTDROUTE.ANTDROUTE_COMPONENT;
                antdrouteModel.ANTDROUTE_AUTHORITY = _ANTDROUTE.ANTDROUTE_AUTHORITY;
                antdrouteModel.ANTDROUTE_ICON = _ANTDROUTE.ANTDROUTE_ICON;
                antdrouteModel.ANTDROUTE_INDEX = _ANTDROUTE.ANTDROUTE_INDEX;
                antdrouteModel.ANTDROUTE_VISIBLE = _ANTDROUTE.ANTDROUTE_VISIBLE;
                antdrouteModel.ANTDROUTE_REDIRECT = _ANTDROUTE.ANTDROUTE_REDIRECT;
                antdrouteModel.ANTDROUTE_STATE = _ANTDROUTE.ANTDROUTE_STATE;
                antdrouteModel.OPERATE_DATE = _ANTDROUTE.OPERATE_DATE;
                antdrouteModel.ANTDROUTE_DESC = _ANTDROUTE.ANTDROUTE_DESC;
            }

            return antdrouteModel;
        }

        /// <summary>
        /// 更新ANTDROUTE模型数据
        /// </summary>
        /// <param name="transaction">事务对象</param> 
        /// <param name="antdrouteModel">ANTDROUTE模型对象</param>
        /// <returns></returns>
        public static bool SynchroANTDROUTE(Transaction transaction, ANTDROUTEModel antdrouteModel)
        {
            // The result only reports whether a record to update was found; the insert path
            // returns true.
            bool blnResult = true;

            SuperMap.RealEstate.FrameWork.Platform.Business.ANTDROUTE _ANTDROUTE = new SuperMap.RealEstate.FrameWork.Platform.Business.ANTDROUTE(transaction);
            // A non-null ID means update an existing record, and a null ID means insert a new one.
            // For example, ID 12 with no such record returns false and writes nothing.
            if (antdrouteModel.ANTDROUTE_ID != null)
            {
                _ANTDROUTE.ANTDROUTE_ID = antdrouteModel.ANTDROUTE_ID;
                if (_ANTDROUTE.Select())
                {
                    //处理对象
                    SynchroModelToObject(_ANTDROUTE, antdrouteModel);
                    _ANTDROUTE.Update();
                }
                else
                {
                    blnResult = false;
                }
            }
            else
            {
                //处理对象
                SynchroModelToObject(_ANTDROUTE, antdrouteModel);
                // ANTDROUTE_ID is not assigned on this path, because the model's ID is null here.
                _ANTDROUTE.Insert();
            }
            return blnResult;
        }

        /// <summary>
        /// 模型数据绑定ANTDROUTE对象中
        /// </summary>
        /// <param name="_ANTDROUTE"></param>
        /// <param name="antdrouteModel"></param>
        public static void SynchroModelToObject(SuperMap.RealEstate.FrameWork.Platform.Business.ANTDROUTE _ANTDROUTE, ANTDROUTEModel antdrouteModel)
        {
            // ANTDROUTE_ID is never copied, so this mapping cannot change a record's key; on
            // update, the key comes from the earlier Select.
            _ANTDROUTE.ANTDROUTE_PID = antdrouteModel.ANTDROUTE_PID;
            _ANTDROUTE.ANTDROUTE_PATH = antdrouteModel.ANTDROUTE_PATH;
            _ANTDROUTE.ANTDROUTE_NAME = antdrouteModel.ANTDROUTE_NAME;
            _ANTDROUTE.ANTDROUTE_COMPONENT = antdrouteModel.ANTDROUTE_COMPONENT;
            _ANTDROUTE.ANTDROUTE_AUTHORITY = antdrouteModel.ANTDROUTE_AUTHORITY;
            _ANTDROUTE.ANTDROUTE_ICON = antdrouteModel.ANTDROUTE_ICON;
            _ANTDROUTE.ANTDROUTE_INDEX = antdrouteModel.ANTDROUTE_INDEX;
            _ANTDROUTE.ANTDROUTE_VISIBLE = antdrouteModel.ANTDROUTE_VISIBLE;
            _ANTDROUTE.ANTDROUTE_REDIRECT = antdrouteModel.ANTDROUTE_REDIRECT;
            _ANTDROUTE.ANTDROUTE_STATE = antdrouteModel.ANTDROUTE_STATE;
            _ANTDROUTE.OPERATE_DATE = antdrouteModel.OPERATE_DATE;
            _ANTDROUTE.ANTDROUTE_DESC = antdrouteModel.ANTDROUTE_DESC;
        }

        /// <summary>
        /// 删除ANTDROUTE模型数据
        /// </summary>
        /// <param name="transaction">事务对象</param> 
        /// <param name="ANTDROUTEId">ANTDROUTE对象编号</param>
        /// <returns></returns>
        public static bool DeleteANTDROUTE(Transaction transaction, int? ANTDROUTEId)
        {
            // This is a soft delete. The result is false when the ID is null or not found;
            // otherwise it is whatever Update returns.
            bool blnResult = false;

            if (ANTDROUTEId != null)
            {
                SuperMap.RealEstate.FrameWork.Platform.Business.ANTDROUTE _ANTDROUTE = new SuperMap.RealEstate.FrameWork.Platform.Business.ANTDROUTE(transaction);
                _ANTDROUTE.ANTDROUTE_ID = ANTDROUTEId;
                if (_ANTDROUTE.Select())
                {
                    // The row stays in the table with ANTDROUTE_STATE 0, and list and tree reads
                    // still return it unless their filter leaves out state 0.
                    _ANTDROUTE.ANTDROUTE_STATE = 0;

                    blnResult = _ANTDROUTE.Update();
                }
            }

            return blnResult;
        }

        /// <summary>
        /// 获取嵌套Model数据
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="AntdRoutePID">父节点ID</param>
        /// <param name="RouteStatus">菜单状态</param>
        /// <returns></returns>
        public static List<NestingModel<ANTDROUTEModel>> GetNestingAntdRouteList(Transaction transaction, int? AntdRoutePID, string RouteStatus)
        {
            List<NestingModel<ANTDROUTEModel>> nestingModelList = new List<NestingModel<ANTDROUTEModel>>();

            string strWhere = "";
            if (!string.IsNullOrWhiteSpace(RouteStatus))
            {
                // RouteStatus "1,2" produces "WHERE ANTDROUTE_STATE IN (1,2)". The values pass
                // through GetSafeStatusList, so only integers reach the SQL text.
                strWhere += (strWhere == "" ? "WHERE " : " AND ") + "ANTDROUTE_STATE IN (" + GetSafeStatusList(RouteStatus) + ")";
            }

            //构建Business业务类
            DataTable dtAntdRoute = new SuperMap.RealEstate.FrameWork.Platform.Business.ANTDROUTE(transaction).FillDataTable(strWhere);
            // This selects the rows whose parent ID equals AntdRoutePID, ordered by
            // ANTDROUTE_INDEX and then ANTDROUTE_ID; the same order is used at every level. For
            // example, an AntdRoutePID of 5 gives the direct children of route 5.
            foreach (DataRow drAntdRoute in dtAntdRoute.Select("ANTDROUTE_PID = " + AntdRoutePID, "ANTDROUTE_INDEX,ANTDROUTE_ID"))
            {
                NestingModel<ANTDROUTEModel> nestingModel = new NestingModel<ANTDROUTEModel>();

                //转换模型
                ANTDROUTEModel antdrouteModel = new ANTDROUTEModel();
                BindDataRowToModel(drAntdRoute, antdrouteModel);
                nestingModel.node = antdrouteModel;

                //子集数据
                List<NestingModel<ANTDROUTEModel>> childNestingModelList = new List<NestingModel<ANTDROUTEModel>>();
                // The recursive overload fills this node's children from the same table, so no
                // further database queries are made.
                BindChildAntdRoute(antdrouteModel.ANTDROUTE_ID.Value, dtAntdRoute, childNestingModelList);
                nestingModel.children = childNestingModelList;

                nestingModelList.Add(nestingModel);
            }

            // The table is released once the tree is built; the models hold the values copied out
            // of the rows, so they stay usable.
            dtAntdRoute.Clear();
            dtAntdRoute.Dispose();

            return nestingModelList;
        }

        /// <summary>
        /// 获取嵌套树
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="AntdRoutePID">父节点ID</param>
        /// <param name="RouteStatus">菜单状态</param>
        /// <returns></returns>
        public static List<NestingModel<CommonTypeTreeModel>> GetNestingAntdRouteTree(Transaction transaction, int? AntdRoutePID, string RouteStatus)
        {
            List<NestingModel<CommonTypeTreeModel>> nestingModelList = new List<NestingModel<CommonTypeTreeModel>>();

            string strWhere = "";
            if (!string.IsNullOrWhiteSpace(RouteStatus))
            {
                strWhere += (strWhere == "" ? "WHERE " : " AND ") + "ANTDROUTE_STATE IN (" + GetSafeStatusList(RouteStatus) + ")";
            }

            //构建Business业务类
            DataTable dtAntdRoute = new SuperMap.RealEstate.FrameWork.Platform.Business.ANTDROUTE(transaction).FillDataTable(strWhere);
            foreach (DataRow drAntdRoute in dtAntdRoute.Select("ANTDROUTE_PID = " + AntdRoutePID, "ANTDROUTE_INDEX,ANTDROUTE_ID"))
            {
                NestingModel<CommonTypeTreeModel> nestingModel = new NestingModel<CommonTypeTreeModel>();

                //转换模型
                CommonTypeTreeModel treeModel = new CommonTypeTreeModel();
                // The tree form keeps only the route ID as value and the route path as label, so
                // other columns are not carried.
                treeModel.value = drAntdRoute["ANTDROUTE_ID"].TryParseToInt();
                treeModel.label = drAntdRoute["ANTDROUTE_PATH"].ToString();
                nestingModel.node = treeModel;

                //子集数据
                List<NestingModel<CommonTypeTreeModel>> childNestingModelList = new List<NestingModel<CommonTypeTreeModel>>();
                // The list type selects the CommonTypeTreeModel overload of BindChildAntdRoute,
                // which builds the rest of the tree in the same label and value form.
                BindChildAntdRoute(treeModel.value.Value, dtAntdRoute, childNestingModelList);
                nestingModel.children = childNestingModelList;

                nestingModelList.Add(nestingModel);
            }

            dtAntdRoute.Clear();
            dtAntdRoute.Dispose();

            return nestingModelList;
        }

        /// <summary>
        /// 绑定子信息
        /// </summary>
        /// <param name="AntdRoutePId"></param>
        /// <param name="dtAntdRoute"></param>
        /// <param name="nestingModelList"></param>
        public static void BindChildAntdRoute(int AntdRoutePId, DataTable dtAntdRoute, List<NestingModel<ANTDROUTEModel>> nestingModelList, bool MustShowChild = true)
        {
            // This is a depth-first walk that ends at routes no loaded row names as parent. Only
            // rows that passed the status filter are searched, so a child whose parent was
            // filtered out never appears, even if its own status matches.
            foreach (DataRow drAntdRoute in dtAntdRoute.Select("ANTDROUTE_PID = " + AntdRoutePId, "ANTDROUTE_INDEX,ANTDROUTE_ID"))
            {
                //子节点实例模型创建
                NestingModel<ANTDROUTEModel> childNestingModel = new NestingModel<ANTDROUTEModel>();

                //子节点对象模型
                ANTDROUTEModel childAntdRouteModel = new ANTDROUTEModel();
                BindDataRowToModel(drAntdRoute, childAntdRouteModel);
                childNestingModel.node = childAntdRouteModel;

                //递归遍历子节点
                List<NestingModel<ANTDROUTEModel>> childchildNestingModelList = new List<NestingModel<ANTDROUTEModel>>();
                // The child list is filled before it is attached, so each node's children arrive
                // in the same index-then-ID order as their parent's level.
                BindChildAntdRoute(childAntdRouteModel.ANTDROUTE_ID.Value, dtAntdRoute, childchildNestingModelList, MustShowChild);
                childNestingModel.children = childchildNestingModelList;
                nestingModelList.Add(childNestingModel);
            }
        }

        /// <summary>
        /// 绑定子节点
        /// </summary>
        /// <param name="AntdRoutePId"></param>
        /// <param name="dtAntdRoute"></param>
        /// <param name="nestingModelList"></param>
        public static void BindChildAntdRoute(int AntdRoutePId, DataTable dtAntdRoute, List<NestingModel<CommonTypeTreeModel>> nestingModelList)
        {
            // This follows the same walk and order as the ANTDROUTEModel overload but emits ID and
            // path pairs; rows that are not reachable from the starting parent are left out.
            foreach (DataRow drAntdRoute in dtAntdRoute.Select("ANTDROUTE_PID = " + AntdRoutePId, "ANTDROUTE_INDEX,ANTDROUTE_ID"))
            {
                //子节点实例模型创建
                NestingModel<CommonTypeTreeModel> childNestingModel = new NestingModel<CommonTypeTreeModel>();

                //转换模型
                CommonTypeTreeModel treeModel = new CommonTypeTreeModel();
                treeModel.value = drAntdRoute["ANTDROUTE_ID"].TryParseToInt();
                treeModel.label = drAntdRoute["ANTDROUTE_PATH"].ToString();
                childNestingModel.node = treeModel;

                //递归遍历子节点
                List<NestingModel<CommonTypeTreeModel>> childchildNestingModelList = new List<NestingModel<CommonTypeTreeModel>>();
                BindChildAntdRoute(treeModel.value.Value, dtAntdRoute, childchildNestingModelList);
                childNestingModel.children = childchildNestingModelList;

                nestingModelList.Add(childNestingModel);
            }
        }

        /// <summary>
        /// 过滤菜单状态，只保留数字
        /// </summary>
        /// <param name="RouteStatus">菜单状态</param>
        /// <returns></returns>
        private static string GetSafeStatusList(string RouteStatus)
        {
            // Each comma-separated part is trimmed and kept only if it parses as an int, then the
            // kept values are rejoined. For example, " 1, a,2 " becomes "1,2".
            List<string> statusList = new List<string>();
            foreach (string status in RouteStatus.Split(','))
            {
                int statusValue;
                if (int.TryParse(status.Trim(), out statusValue))
                {
                    // Writing out the parsed number rather than the input text means "01" becomes
                    // "1", and only integer text is added to the SQL.
                    statusList.Add(statusValue.ToString());
                }
            }
            // When no part parses, the result is "NULL", which gives "IN (NULL)"; that clause
            // matches no row, so the tree comes back empty.
            return statusList.Count > 0 ? string.Join(",", statusList) : "NULL";
        }
    }
}
