/*
 * Maps module records between the data-layer MODULE object, DataTable rows and MODULEModel, with
 * every database call running on a caller-supplied Transaction. Listing filters first in SQL and
 * then in memory, then sorts, counts and pages the rows before binding each one. Detail, save and
 * delete each work on one record by id, and delete only sets its state to 0. BindChildModule turns
 * a flat module table into a nested tree by matching each row's MODULE_PGUID to its parent's
 * MODULE_GUID.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
namespace AlsaRen.Common.GeneralMethod
{
    public class MODULEHelper
    {
        /// <summary>
        /// Filtering runs in two stages: SearchParameter becomes a SQL WHERE clause applied when
        /// the table is filled, and the keyword becomes a RowFilter on the DataView. TotalCount is
        /// set after filtering and sorting but before paging, so it counts every matching row, not
        /// just the returned page.
        /// </summary>
        public static List<MODULEModel> GetMODULEList(Transaction transaction, ref int TotalCount, SearchModel<MODULEModel> searchModel)
        {
            List<MODULEModel> MODULEModelList = new List<MODULEModel>();
            string whereSQL = "";
            string strkeyWord = "";

            if (searchModel.SearchParameter != null)
            {

                whereSQL = OperationDataHelper<MODULEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                // The WHERE keyword is added only when a condition was built, so an empty search
                // fills the table without a clause.
                if (whereSQL != "")
                {
                    whereSQL = "WHERE " + whereSQL;
                }
            }

            MODULE _MODULE = new MODULE(transaction);
            DataTable dt = _MODULE.FillDataTable(whereSQL);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key may name several comma-separated columns, and each gets a LIKE on the same
                // value, joined with OR. For example, Key "MODULE_NAME,MODULE_CODE" with Value
                // "a'b" gives "MODULE_NAME like '%a''b%' or MODULE_CODE like '%a''b%'". Quotes are
                // doubled so they stay inside the literal, and a null Value concatenates as empty,
                // giving '%%'.
                var keyList = searchModel.keyWord.Key.Split(',');
                string keyValue = searchModel.keyWord.Value == null ? null : searchModel.keyWord.Value.Replace("'", "''");
                foreach (var key in keyList)
                {
                    strkeyWord += (strkeyWord == "" ? "" : " or ") + key + " like '%" + keyValue + "%'";
                }
            }
            if (strkeyWord != "")
            {
                dt.DefaultView.RowFilter = strkeyWord;
            }
            // ToTable copies only the filtered rows, in sorted order, so the count and paging
            // below see that view rather than the whole fill.
            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();

            TotalCount = dt.Rows.Count;

            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow drMODULE in dt.Rows)
            {
                MODULEModel MODULEModel = new MODULEModel();
                BindDataRowToModel(drMODULE, MODULEModel);
                MODULEModelList.Add(MODULEModel);
            }

            return MODULEModelList;
        }

        /// <summary>
        /// Numeric and date columns are assigned only when the cell's text is non-empty, so DBNull
        /// leaves those properties at their defaults. String columns are always assigned, and
        /// DBNull becomes "". Every column named here must exist in the row. The list method and
        /// BindChildModule both use this binding.
        /// </summary>
        public static void BindDataRowToModel(DataRow drMODULE, MODULEModel moduleModel)
        {
            if (drMODULE["MODULE_ID"].ToString() != "")
                moduleModel.MODULE_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(drMODULE["MODULE_ID"]);
            if (drMODULE["MODULETYPE_ID"].ToString() != "")
                moduleModel.MODULETYPE_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(drMODULE["MODULETYPE_ID"]);
            moduleModel.MODULE_PGUID = drMODULE["MODULE_PGUID"].ToString();
            moduleModel.MODULE_NAME = drMODULE["MODULE_NAME"].ToString();
            moduleModel.MODULE_CODE = drMODULE["MODULE_CODE"].ToString();
            if (drMODULE["MODULE_INDEX"].ToString() != "")
                moduleModel.MODULE_INDEX = HZQR.Common.TypeParseExtenions.TryParseToInt(drMODULE["MODULE_INDEX"]);
            if (drMODULE["MODULE_STATE"].ToString() != "")
                moduleModel.MODULE_STATE = HZQR.Common.TypeParseExtenions.TryParseToShort(drMODULE["MODULE_STATE"]);
            moduleModel.MODULE_URL = drMODULE["MODULE_URL"].ToString();
            moduleModel.MODULE_GUID = drMODULE["MODULE_GUID"].ToString();
            if (drMODULE["ADDTIME"].ToString() != "")
                moduleModel.ADDTIME = HZQR.Common.TypeParseExtenions.TryParseToDateTime(drMODULE["ADDTIME"]);
            if (drMODULE["STAFF_ID"].ToString() != "")
                moduleModel.STAFF_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(drMODULE["STAFF_ID"]);
            moduleModel.STAFF_NAME = drMODULE["STAFF_NAME"].ToString();
            if (drMODULE["OPERATE_DATE"].ToString() != "")
                moduleModel.OPERATE_DATE = HZQR.Common.TypeParseExtenions.TryParseToDateTime(drMODULE["OPERATE_DATE"]);
            moduleModel.MODULE_DESC = drMODULE["MODULE_DESC"].ToString();
        }


        /// <summary>
        /// When no row matches the id, an empty model is returned rather than null. When a row is
        /// found, the linked applet menu is looked up by module id with null as the second
        /// argument.
        /// </summary>
        public static MODULEModel GetMODULEDetail(Transaction transaction, int MODULEId)
        {
            MODULEModel MODULEModel = new MODULEModel();
            MODULE _MODULE = new MODULE(transaction);
            _MODULE.MODULE_ID = MODULEId;
            if (_MODULE.Select())
            {
                MODULEModel.MODULE_ID = _MODULE.MODULE_ID;
                MODULEModel.MODULETYPE_ID = _MODULE.MODULETYPE_ID;
                MODULEModel.MODULE_PGUID = _MODULE.MODULE_PGUID;
                MODULEModel.MODULE_NAME = _MODULE.MODULE_NAME;
                MODULEModel.MODULE_CODE = _MODULE.MODULE_CODE;
                MODULEModel.MODULE_INDEX = _MODULE.MODULE_INDEX;
                MODULEModel.MODULE_STATE = _MODULE.MODULE_STATE;
                MODULEModel.MODULE_URL = _MODULE.MODULE_URL;
                MODULEModel.MODULE_GUID = _MODULE.MODULE_GUID;
                MODULEModel.ADDTIME = _MODULE.ADDTIME;
                MODULEModel.STAFF_ID = _MODULE.STAFF_ID;
                MODULEModel.STAFF_NAME = _MODULE.STAFF_NAME;
                MODULEModel.OPERATE_DATE = _MODULE.OPERATE_DATE;
                MODULEModel.MODULE_DESC = _MODULE.MODULE_DESC;
                //绑定关联表
                MODULEModel.appletMenuModel = APPLETMENUHelper.GetAPPLETMENUDetail(transaction, null, _MODULE.MODULE_ID);
            }


            return MODULEModel;
        }

        /// <summary>
        /// A non-null MODULE_ID means update and a null one means insert. The result is false only
        /// when an id is given and no row exists for it. After an insert, the key held by the data
        /// object is written back into the model so the caller can see it.
        /// </summary>
        public static bool SynchroMODULE(Transaction transaction, MODULEModel moduleModel)
        {
            bool result = true;
            MODULE _MODULE = new MODULE(transaction);
            if (moduleModel.MODULE_ID != null)
            {
                //修改
                _MODULE.MODULE_ID = moduleModel.MODULE_ID;
                // Select runs before the model values are copied in, so the loaded row does not
                // overwrite the incoming values.
                if (_MODULE.Select())
                {
                    SynchroModelToObject(_MODULE, moduleModel);
                    _MODULE.Update();
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                //新增
                SynchroModelToObject(_MODULE, moduleModel);
                _MODULE.Insert();
                moduleModel.MODULE_ID = _MODULE.MODULE_ID;
            }

            return result;
        }

        /// <summary>
        /// MODULE_ID is not copied, so the key set before Select is kept on update, and on insert
        /// it is left to the data object.
        /// </summary>
        public static void SynchroModelToObject(MODULE _MODULE, MODULEModel moduleModel)
        {
            _MODULE.MODULETYPE_ID = moduleModel.MODULETYPE_ID;
            _MODULE.MODULE_PGUID = moduleModel.MODULE_PGUID;
            _MODULE.MODULE_NAME = moduleModel.MODULE_NAME;
            _MODULE.MODULE_CODE = moduleModel.MODULE_CODE;
            _MODULE.MODULE_INDEX = moduleModel.MODULE_INDEX;
            _MODULE.MODULE_STATE = moduleModel.MODULE_STATE;
            _MODULE.MODULE_URL = moduleModel.MODULE_URL;
            _MODULE.MODULE_GUID = moduleModel.MODULE_GUID;
            _MODULE.ADDTIME = moduleModel.ADDTIME;
            _MODULE.STAFF_ID = moduleModel.STAFF_ID;
            _MODULE.STAFF_NAME = moduleModel.STAFF_NAME;
            _MODULE.OPERATE_DATE = moduleModel.OPERATE_DATE;
            _MODULE.MODULE_DESC = moduleModel.MODULE_DESC;
        }

        /// <summary>
        /// A null id or a missing row returns false. Otherwise the row is kept and MODULE_STATE is
        /// set to 0, and the result of Update is returned.
        /// </summary>
        public static bool DeleteMODULE(Transaction transaction, int? MODULEId)
        {
            bool result = false;
            if (MODULEId != null)
            {
                MODULE _MODULE = new MODULE(transaction);
                _MODULE.MODULE_ID = MODULEId;
                if (_MODULE.Select())
                {
                    _MODULE.MODULE_STATE = 0;
                    result = _MODULE.Update();
                }
            }

            return result;
        }

        /// <summary>
        /// 循环绑定子结点
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ModulePGuid"></param>
        /// <param name="dtModule"></param>
        /// <param name="dtAppletModule"></param>
        /// <param name="nestingModelList"></param>
        public static void BindChildModule(Transaction transaction, string ModulePGuid, DataTable dtModule, DataTable dtAppletModule, List<NestingModel<MODULEModel>> nestingModelList, bool MustShowChild = true)
        {
            // Rows are ordered by MODULE_INDEX, with MODULE_ID breaking ties. The recursion ends
            // only if following parent guids never leads back to a row already visited. The
            // transaction is passed down unchanged and is not used here.
            var dataRowArray = dtModule.Select("MODULE_PGUID = '" + ModulePGuid + "'", "MODULE_INDEX,MODULE_ID");
            foreach (DataRow drModule in dataRowArray)
            {
                NestingModel<MODULEModel> nestingModel = new NestingModel<MODULEModel>();
                MODULEModel moduleMode = new MODULEModel();
                BindDataRowToModel(drModule, moduleMode);
                if (dtAppletModule != null && dtAppletModule.Rows.Count > 0)
                {
                    // If several applet rows share the module id, only the first is bound.
                    var appleteRow = dtAppletModule.Select("MODULE_ID = " + moduleMode.MODULE_ID.ToString());
                    if (appleteRow.Length > 0)
                    {
                        moduleMode.appletMenuModel = new APPLETMENUModel();
                        APPLETMENUHelper.BindDataRowToModel(appleteRow[0], moduleMode.appletMenuModel);
                    }
                }
                nestingModel.node = moduleMode;
                nestingModel.children = new List<NestingModel<MODULEModel>>();
                // Leaves skip the recursive call but still get an empty, non-null children list.
                if(dtModule.Select("MODULE_PGUID = '" + moduleMode.MODULE_GUID + "'").Length > 0)
                {
                    BindChildModule(transaction, moduleMode.MODULE_GUID, dtModule, dtAppletModule, nestingModel.children, MustShowChild);
                }
                // With MustShowChild false, a node is kept only if it has an applet menu or a kept
                // descendant. For a chain A→B→C where only C has an applet row, C is kept, then B
                // because it has one child, then A. Without that row, the whole chain is dropped.
                if (MustShowChild || moduleMode.appletMenuModel != null || nestingModel.children.Count > 0)
                {
                    nestingModelList.Add(nestingModel);
                }
            }
        }

    }
}
