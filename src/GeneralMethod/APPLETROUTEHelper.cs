/*
 * Loads, saves and soft-deletes APPLETROUTE rows through the APPLETROUTE business class, each call
 * working inside the Transaction the caller passes in. The list query filters in SQL first, then
 * applies keyword matching, sorting and paging to the loaded DataTable. The two tree queries load
 * every row that passes the SQL filter once, then build the parent–child nesting from that single
 * table with recursive DataTable.Select calls on APPLETROUTE_PID. BindDataRowToModel and
 * SynchroModelToObject are the shared mapping steps: row to model on the way out, and model to
 * business object before Update or Insert.
 */
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using static System.Net.Mime.MediaTypeNames;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Stateless static helpers; every method receives its Transaction as a parameter, so calls
    /// share nothing but the database.
    /// </summary>
    public class APPLETROUTEHelper
    {
        /// <summary>
        /// 获取小程序路由列表
        /// </summary>
        /// <returns></returns>
        public static List<APPLETROUTEModel> GetAPPLETROUTEList(Transaction transaction, ref int TotalCount, SearchModel<APPLETROUTEModel> searchModel)
        {
            var structureModelList = new List<APPLETROUTEModel>();
            string strSQL = "";
            string strFilter = "";
            // With no SearchParameter, strSQL stays empty and FillDataTable gets no WHERE clause,
            // so every row is loaded before the in-memory steps below.
            if (searchModel.SearchParameter != null)
            {
                // GetWhereSQL returns a bare condition; the WHERE keyword is prefixed only when
                // that condition is non-empty.
                strSQL = OperationDataHelper<APPLETROUTEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (strSQL != "")
                {
                    strSQL = "WHERE " + strSQL;
                }
            }
            var dtResult = new SuperMap.RealEstate.MobileServicePlatform.Business.APPLETROUTE(transaction).FillDataTable(strSQL, null);
            //关键字查询
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Single quotes are doubled so the value stays inside the quoted literal of the
                // DataView filter expression.
                string keyValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                // Key may name several columns separated by commas; each becomes one LIKE term and
                // the terms are joined with OR, so a row matches if any listed column contains the
                // value. Example: Key "APPLETROUTE_NAME,APPLETROUTE_VALUE" with Value "a'b" gives
                // [APPLETROUTE_NAME] like '%a''b%' or [APPLETROUTE_VALUE] like '%a''b%'.
                foreach (string str in searchModel.keyWord.Key.Split(new char[] { ',' }))
                {
                    strFilter += (strFilter == "" ? "" : " or ") + ToColumnReference(str) + " like '%" + keyValue + "%'";
                }
            }
            if (strFilter != "")
            {
                // The keyword filter runs on the loaded DataTable through DataView.RowFilter, not
                // in SQL, after the WHERE clause has already narrowed the rows.
                dtResult.DefaultView.RowFilter = strFilter;
            }
            //排序
            dtResult.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies only the rows the view exposes, in the view's sort order, so the
            // keyword filter and SortStr are fixed into a new table before counting and paging.
            dtResult = dtResult.DefaultView.ToTable();

            //提供数据总数计数
            TotalCount = dtResult.Rows.Count;
            // TotalCount was taken just above from the filtered, sorted table, before this paging
            // step, so it counts every match and not only the rows of the returned page. Paging
            // comes after sorting, so pages follow SortStr.
            dtResult = CommonHelper.GetDataTableWithPageSize(dtResult, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drAPPLETROUTE in dtResult.Rows)
            {
                var structureModel = new APPLETROUTEModel();
                BindDataRowToModel(drAPPLETROUTE, structureModel);
                structureModelList.Add(structureModel);
            }
            return structureModelList;
        }

        /// <summary>
        /// Builds a bracketed column name for a DataColumn expression: trims spaces, then escapes
        /// backslash and closing bracket with a backslash, backslash first so the escapes added for
        /// brackets are not doubled. Example: " A]B " becomes [A\]B].
        /// </summary>
        private static string ToColumnReference(string name)
        {
            return "[" + name.Trim().Replace("\\", "\\\\").Replace("]", "\\]") + "]";
        }

        /// <summary>
        /// Copies one row into the model; the row must contain every column read here. Numeric and
        /// date cells are parsed only when their text is non-empty, and DBNull gives an empty
        /// string, so a null cell leaves that model property as it was. The three string columns
        /// are assigned directly, so a null NAME, VALUE or DESC becomes an empty string.
        /// </summary>
        public static void BindDataRowToModel(DataRow drAPPLETROUTE, APPLETROUTEModel appletrouteModel)
        {
            if (drAPPLETROUTE["APPLETROUTE_ID"].ToString() != "")
            {
                appletrouteModel.APPLETROUTE_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(drAPPLETROUTE["APPLETROUTE_ID"]);
            }
            if (drAPPLETROUTE["APPLETROUTE_PID"].ToString() != "")
            {
                appletrouteModel.APPLETROUTE_PID = HZQR.Common.TypeParseExtenions.TryParseToInt(drAPPLETROUTE["APPLETROUTE_PID"]);
            }
            if (drAPPLETROUTE["APPLET_TYPE"].ToString() != "")
            {
                appletrouteModel.APPLET_TYPE = HZQR.Common.TypeParseExtenions.TryParseToShort(drAPPLETROUTE["APPLET_TYPE"]);
            }
            if (drAPPLETROUTE["APPLET_ID"].ToString() != "")
            {
                appletrouteModel.APPLET_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(drAPPLETROUTE["APPLET_ID"]);
            }
            if (drAPPLETROUTE["APPLETROUTE_TYPE"].ToString() != "")
            {
                appletrouteModel.APPLETROUTE_TYPE = HZQR.Common.TypeParseExtenions.TryParseToShort(drAPPLETROUTE["APPLETROUTE_TYPE"]);
            }
            appletrouteModel.APPLETROUTE_NAME = drAPPLETROUTE["APPLETROUTE_NAME"].ToString();
            appletrouteModel.APPLETROUTE_VALUE = drAPPLETROUTE["APPLETROUTE_VALUE"].ToString();
            if (drAPPLETROUTE["APPLETROUTE_INDEX"].ToString() != "")
            {
                appletrouteModel.APPLETROUTE_INDEX = HZQR.Common.TypeParseExtenions.TryParseToInt(drAPPLETROUTE["APPLETROUTE_INDEX"]);
            }
            if (drAPPLETROUTE["APPLETROUTE_STATE"].ToString() != "")
            {
                appletrouteModel.APPLETROUTE_STATE = HZQR.Common.TypeParseExtenions.TryParseToShort(drAPPLETROUTE["APPLETROUTE_STATE"]);
            }
            if (drAPPLETROUTE["OPERATE_DATE"].ToString() != "")
            {
                appletrouteModel.OPERATE_DATE = HZQR.Common.TypeParseExtenions.TryParseToDateTime(drAPPLETROUTE["OPERATE_DATE"]);
            }
            appletrouteModel.APPLETROUTE_DESC = drAPPLETROUTE["APPLETROUTE_DESC"].ToString();
        }
        /// <summary>
        /// 查看小程序路由详细信息
        /// </summary>
        /// <returns></returns>
        public static APPLETROUTEModel GetAPPLETROUTEDetail(Transaction transaction, int APPLETROUTEId)
        {
            // When no row has this ID, Select returns false and the caller gets a new model with
            // every property at its default, not null.
            var appletrouteModel = new APPLETROUTEModel();
            var structureObject = new SuperMap.RealEstate.MobileServicePlatform.Business.APPLETROUTE(transaction);
            structureObject.APPLETROUTE_ID = APPLETROUTEId;
            if (structureObject.Select())
            {
                appletrouteModel.APPLETROUTE_ID = structureObject.APPLETROUTE_ID;
                appletrouteModel.APPLETROUTE_PID = structureObject.APPLETROUTE_PID;
                appletrouteModel.APPLET_TYPE = structureObject.APPLET_TYPE;
                appletrouteModel.APPLET_ID = structureObject.APPLET_ID;
                appletrouteModel.APPLETROUTE_TYPE = structureObject.APPLETROUTE_TYPE;
                appletrouteModel.APPLETROUTE_NAME = structureObject.APPLETROUTE_NAME;
                appletrouteModel.APPLETROUTE_VALUE = structureObject.APPLETROUTE_VALUE;
                appletrouteModel.APPLETROUTE_INDEX = structureObject.APPLETROUTE_INDEX;
                appletrouteModel.APPLETROUTE_STATE = structureObject.APPLETROUTE_STATE;
                appletrouteModel.OPERATE_DATE = structureObject.OPERATE_DATE;
                appletrouteModel.APPLETROUTE_DESC = structureObject.APPLETROUTE_DESC;
            }
            return appletrouteModel;
        }
        /// <summary>
        /// 同步数据
        /// </summary>
        /// <param name="appletrouteModel">数据</param>
        /// <returns></returns>
        public static bool SynchroAPPLETROUTE(Transaction transaction, APPLETROUTEModel appletrouteModel)
        {
            // Stays true on the update and insert paths; it turns false only when an ID is
            // supplied but no row with that ID exists, and in that case nothing is written.
            bool IsSuccess = true;
            var structureObject = new SuperMap.RealEstate.MobileServicePlatform.Business.APPLETROUTE(transaction);
            // A model carrying an ID means updating an existing row; a model without one is
            // inserted as a new row.
            if (appletrouteModel.APPLETROUTE_ID.HasValue)
            {
                structureObject.APPLETROUTE_ID = appletrouteModel.APPLETROUTE_ID;
                // Select loads the stored row first, so the object still holds its ID when Update
                // runs after the model values are copied over it.
                if (structureObject.Select())
                {
                    SynchroModelToObject(structureObject, appletrouteModel);
                    structureObject.Update();
                }
                else
                {
                    IsSuccess = false;
                }
            }
            else
            {
                SynchroModelToObject(structureObject, appletrouteModel);
                structureObject.Insert();
            }
            return IsSuccess;
        }

        /// <summary>
        /// Copies every model field except APPLETROUTE_ID onto the business object, so on update
        /// the ID set before Select is kept.
        /// </summary>
        public static void SynchroModelToObject(SuperMap.RealEstate.MobileServicePlatform.Business.APPLETROUTE _APPLETROUTE, APPLETROUTEModel appletrouteModel)
        {
            _APPLETROUTE.APPLETROUTE_PID = appletrouteModel.APPLETROUTE_PID;
            _APPLETROUTE.APPLET_TYPE = appletrouteModel.APPLET_TYPE;
            _APPLETROUTE.APPLET_ID = appletrouteModel.APPLET_ID;
            _APPLETROUTE.APPLETROUTE_TYPE = appletrouteModel.APPLETROUTE_TYPE;
            _APPLETROUTE.APPLETROUTE_NAME = appletrouteModel.APPLETROUTE_NAME;
            _APPLETROUTE.APPLETROUTE_VALUE = appletrouteModel.APPLETROUTE_VALUE;
            _APPLETROUTE.APPLETROUTE_INDEX = appletrouteModel.APPLETROUTE_INDEX;
            _APPLETROUTE.APPLETROUTE_STATE = appletrouteModel.APPLETROUTE_STATE;
            _APPLETROUTE.OPERATE_DATE = appletrouteModel.OPERATE_DATE;
            _APPLETROUTE.APPLETROUTE_DESC = appletrouteModel.APPLETROUTE_DESC;
        }
        /// <summary>
        /// 删除小程序路由数据
        /// </summary>
        /// <param name="APPLETROUTEId">小程序路由ID</param>
        /// <returns></returns>
        public static bool DeleteAPPLETROUTE(Transaction transaction, int? APPLETROUTEId)
        {
            bool IsSuccess = false;
            if (APPLETROUTEId != null)
            {
                var structureObject = new SuperMap.RealEstate.MobileServicePlatform.Business.APPLETROUTE(transaction);
                structureObject.APPLETROUTE_ID = APPLETROUTEId;
                if (structureObject.Select())
                {
                    // Deletion is logical: the row stays and APPLETROUTE_STATE is set to 0. False
                    // is returned for a null ID, for an ID with no row, or when Update reports
                    // failure.
                    structureObject.APPLETROUTE_STATE = 0;
                    IsSuccess = structureObject.Update();
                }
            }
            return IsSuccess;
        }

        /// <summary>
        /// Keeps only the comma-separated parts that parse as int after trimming spaces and single
        /// quotes, then joins them with commas, so only integer tokens reach the IN lists below.
        /// Example: " 1,'2',x, 3" gives "1,2,3".
        /// </summary>
        private static string ToNumberList(string values)
        {
            int number;
            return string.Join(",", values.Split(',').Select(s => s.Trim().Trim('\'')).Where(s => int.TryParse(s, out number)));
        }

        /// <summary>
        /// Returns the routes under AppletRoutePID as a nested tree of full models. The three
        /// filter strings are comma lists; each non-blank one adds an IN condition, joined with
        /// AND.
        /// </summary>
        public static List<NestingModel<APPLETROUTEModel>> GetNestingAppletRouteList(Transaction transaction, int? AppletRoutePID,string AppletType,string AppletId, string RouteStatus)
        {
            var resultList = new List<NestingModel<APPLETROUTEModel>>();
            string strSQL = "";
            if (!string.IsNullOrWhiteSpace(AppletType))
            {
                // Example: AppletType "1,2" and RouteStatus "1" give WHERE APPLET_TYPE IN (1,2)
                // AND APPLETROUTE_STATE IN (1).
                strSQL += (strSQL == "" ? "WHERE " : " AND ") + "APPLET_TYPE IN (" + ToNumberList(AppletType) + ")";
            }
            if (!string.IsNullOrWhiteSpace(AppletId))
            {
                strSQL += (strSQL == "" ? "WHERE " : " AND ") + "APPLET_ID IN (" + ToNumberList(AppletId) + ")";
            }
            if (!string.IsNullOrWhiteSpace(RouteStatus))
            {
                strSQL += (strSQL == "" ? "WHERE " : " AND ") + "APPLETROUTE_STATE IN (" + ToNumberList(RouteStatus) + ")";
            }
            // All matching rows are loaded once and the nesting is built from this table alone, so
            // the SQL filter applies at every level; a row it excludes also drops its whole
            // subtree, since that row's children are never reached.
            var dtAppletRoute = new SuperMap.RealEstate.MobileServicePlatform.Business.APPLETROUTE(transaction).FillDataTable(strSQL, null);
            // Top-level rows are those whose parent ID equals AppletRoutePID, ordered by
            // APPLETROUTE_TYPE, then APPLETROUTE_INDEX, then APPLETROUTE_ID; deeper levels sort
            // without APPLETROUTE_TYPE.
            foreach (DataRow drAPPLETROUTE in dtAppletRoute.Select("APPLETROUTE_PID = " + AppletRoutePID, "APPLETROUTE_TYPE,APPLETROUTE_INDEX,APPLETROUTE_ID"))
            {
                var nestingStruct = new NestingModel<APPLETROUTEModel> { node = new APPLETROUTEModel(), children = new List<NestingModel<APPLETROUTEModel>>() };
                BindDataRowToModel(drAPPLETROUTE, nestingStruct.node);
                // Recursion happens only for rows that have children; a leaf keeps the empty
                // children list created above.
                if (dtAppletRoute.Select("APPLETROUTE_PID = " + nestingStruct.node.APPLETROUTE_ID).Length > 0)
                {
                    BindChildAppletRoute(nestingStruct.node.APPLETROUTE_ID.Value, dtAppletRoute, nestingStruct.children);
                }
                resultList.Add(nestingStruct);
            }
            // The models were already filled from the rows, so the table is cleared and disposed
            // before the result is returned.
            dtAppletRoute.Clear();
            dtAppletRoute.Dispose();
            return resultList;
        }
        /// <summary>
        /// Same SQL filter, top-level selection and ordering as GetNestingAppletRouteList, but each
        /// node holds only value (parsed APPLETROUTE_ID) and label (APPLETROUTE_NAME).
        /// </summary>
        public static List<NestingModel<CommonTypeTreeModel>> GetAppletRouteTree(Transaction transaction, int? AppletRoutePID, string AppletType, string AppletId, string RouteStatus)
        {
            var resultList = new List<NestingModel<CommonTypeTreeModel>>();
            string strSQL = "";
            if (!string.IsNullOrWhiteSpace(AppletType))
            {
                strSQL += (strSQL == "" ? "WHERE " : " AND ") + "APPLET_TYPE IN (" + ToNumberList(AppletType) + ")";
            }
            if (!string.IsNullOrWhiteSpace(AppletId))
            {
                strSQL += (strSQL == "" ? "WHERE " : " AND ") + "APPLET_ID IN (" + ToNumberList(AppletId) + ")";
            }
            if (!string.IsNullOrWhiteSpace(RouteStatus))
            {
                strSQL += (strSQL == "" ? "WHERE " : " AND ") + "APPLETROUTE_STATE IN (" + ToNumberList(RouteStatus) + ")";
            }
            var dtAppletRoute = new SuperMap.RealEstate.MobileServicePlatform.Business.APPLETROUTE(transaction).FillDataTable(strSQL, null);
            foreach (DataRow drAPPLETROUTE in dtAppletRoute.Select("APPLETROUTE_PID = " + AppletRoutePID, "APPLETROUTE_TYPE,APPLETROUTE_INDEX,APPLETROUTE_ID"))
            {
                var nestingStruct = new NestingModel<CommonTypeTreeModel> { node = new CommonTypeTreeModel{
                    value=HZQR.Common.TypeParseExtenions.TryParseToInt(drAPPLETROUTE["APPLETROUTE_ID"]),
                    label=drAPPLETROUTE["APPLETROUTE_NAME"].ToString()
                }, children = new List<NestingModel<CommonTypeTreeModel>>() };
                // The parsed ID stored in value is the key for finding child rows in the same
                // table.
                if (dtAppletRoute.Select("APPLETROUTE_PID = " + nestingStruct.node.value).Length > 0)
                {
                    BindChildAppletRoute(nestingStruct.node.value.Value, dtAppletRoute, nestingStruct.children);
                }
                resultList.Add(nestingStruct);
            }
            dtAppletRoute.Clear();
            dtAppletRoute.Dispose();
            return resultList;
        }
        /// <summary>
        /// Recursive step for the full-model tree: adds every row whose parent is AppletRoutePId,
        /// ordered by APPLETROUTE_INDEX then APPLETROUTE_ID, and descends into each row that has
        /// children. The overload is chosen by the list's element type.
        /// </summary>
        public static void BindChildAppletRoute(int AppletRoutePId, DataTable dtAppletRoute, List<NestingModel<APPLETROUTEModel>> nestingModelList)
        {
            foreach (DataRow drAPPLETROUTE in dtAppletRoute.Select("APPLETROUTE_PID = " + AppletRoutePId, "APPLETROUTE_INDEX,APPLETROUTE_ID"))
            {
                var nestingStruct = new NestingModel<APPLETROUTEModel> { node = new APPLETROUTEModel(), children = new List<NestingModel<APPLETROUTEModel>>() };
                BindDataRowToModel(drAPPLETROUTE, nestingStruct.node);
                if (dtAppletRoute.Select("APPLETROUTE_PID = " + nestingStruct.node.APPLETROUTE_ID).Length > 0)
                {
                    BindChildAppletRoute(nestingStruct.node.APPLETROUTE_ID.Value, dtAppletRoute, nestingStruct.children);
                }
                nestingModelList.Add(nestingStruct);
            }
        }
        /// <summary>
        /// Value/label counterpart of the overload above, with the same ordering and the same
        /// source table.
        /// </summary>
        public static void BindChildAppletRoute(int AppletRoutePId, DataTable dtAppletRoute, List<NestingModel<CommonTypeTreeModel>> nestingModelList)
        {
            foreach (DataRow drAPPLETROUTE in dtAppletRoute.Select("APPLETROUTE_PID = " + AppletRoutePId, "APPLETROUTE_INDEX,APPLETROUTE_ID"))
            {
                var nestingStruct = new NestingModel<CommonTypeTreeModel> { node = new CommonTypeTreeModel
                {
                    value = HZQR.Common.TypeParseExtenions.TryParseToInt(drAPPLETROUTE["APPLETROUTE_ID"]),
                    label = drAPPLETROUTE["APPLETROUTE_NAME"].ToString()
                }, children = new List<NestingModel<CommonTypeTreeModel>>() };
                // Recurses for every row without checking for children first; for a leaf the
                // Select finds no rows, so its children list stays empty, the same result the
                // other overload reaches with its check.
                BindChildAppletRoute(nestingStruct.node.value.Value, dtAppletRoute, nestingStruct.children);
                nestingModelList.Add(nestingStruct);
            }
        }
    }
}
