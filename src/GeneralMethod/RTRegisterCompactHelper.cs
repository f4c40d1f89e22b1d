/*
 * Provides list, detail, insert-or-update and delete operations for RTREGISTERCOMPACT records,
 * each working on a RTREGISTERCOMPACT business object bound to the caller's transaction. The list
 * method filters in SQL first, then applies an in-memory keyword filter, sort and page on the
 * resulting DataTable. The save and delete methods look a record up by RTREGISTERCOMPACT_ID before
 * changing it, and the save method reuses SynchroModelToObject to copy model fields onto the
 * object.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.Contract.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System.Collections.Generic;
using System.Data;

namespace AlsaRen.Common.GeneralMethod
{
    public class RTREGISTERCOMPACTHelper
    {
        #region RTREGISTERCOMPACT

        /// <summary>
        /// 获取RTREGISTERCOMPACT列表
        /// </summary>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<RTREGISTERCOMPACTModel> GetRTREGISTERCOMPACTList(Transaction transaction, ref int TotalCount, SearchModel<RTREGISTERCOMPACTModel> searchModel)
        {
            List<RTREGISTERCOMPACTModel> ret = new List<RTREGISTERCOMPACTModel>();
            // strWhere stays empty when there are no search parameters, so FillDataTable then
            // receives an empty condition.
            string strWhere = "";
            string filer = "";
            if (searchModel.SearchParameter != null)
            {
                strWhere = OperationDataHelper<RTREGISTERCOMPACTModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (strWhere != "") strWhere = "WHERE " + strWhere;
            }
            RTREGISTERCOMPACT _RTREGISTERCOMPACT = new RTREGISTERCOMPACT(transaction);
            DataTable dt = _RTREGISTERCOMPACT.FillDataTable(strWhere);
            // Each comma-separated name in keyWord.Key becomes one LIKE clause joined with "or".
            // For example, Key "NAME, CODE" with Value "a'b" gives "[NAME] like '%a''b%' or [CODE]
            // like '%a''b%'".
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // The single quote is doubled so the value stays inside the quoted literal of the
                // RowFilter expression.
                string keyValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                string[] keyArr = searchModel.keyWord.Key.Split(',');
                foreach (string item in keyArr)
                {
                    string columnName = item.Trim();
                    // Names that are not columns of the loaded table are skipped, so a bad key
                    // cannot break the filter expression.
                    if (!dt.Columns.Contains(columnName))
                    {
                        continue;
                    }
                    // DataColumnCollection lookups ignore case, so this takes the column's own
                    // spelling.
                    columnName = dt.Columns[columnName].ColumnName;
                    // Inside brackets, RowFilter syntax treats backslash and closing bracket as
                    // special, so both are escaped with a backslash.
                    filer += (filer == "" ? "" : " or ") + "[" + columnName.Replace("\\", "\\\\").Replace("]", "\\]") + "] like '%" + keyValue + "%'";
                }
            }
            if (filer != "")
            {
                dt.DefaultView.RowFilter = filer;
            }
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies only the filtered rows in sorted order, so the count below and the
            // paging after it see that result.
            dt = dt.DefaultView.ToTable();
            // The total is taken before paging, so it counts all matching rows, for example 45,
            // even when the page holds fewer.
            TotalCount = dt.Rows.Count;
            dt = dt.GetDataTableWithPageSize(searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                RTREGISTERCOMPACTModel model = new RTREGISTERCOMPACTModel();
                model.RTREGISTERCOMPACT_ID = dr["RTREGISTERCOMPACT_ID"].TryParseToInt(0);
                model.REGISTERCOMPACT_ID = dr["REGISTERCOMPACT_ID"].TryParseToInt(0);
				model.SERVERPART_ID = dr["SERVERPART_ID"].TryParseToInt(0);
				model.PROVINCE_CODE = dr["PROVINCE_CODE"].TryParseToInt(0);
                ret.Add(model);
            }
            return ret;
        }

        /// <summary>
        /// 获取RTREGISTERCOMPACT详情
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="RTRegisterCompactId"></param>
        /// <returns></returns>
        public static RTREGISTERCOMPACTModel GetRTREGISTERCOMPACTDetail(Transaction transaction, int? RTRegisterCompactId, int? RegisterCompactId)
        {
            RTREGISTERCOMPACTModel ret = new RTREGISTERCOMPACTModel();
            RTREGISTERCOMPACT _RTREGISTERCOMPACT = new RTREGISTERCOMPACT(transaction);
            // RTRegisterCompactId takes priority. RegisterCompactId is searched only when the
            // first is null, and with neither set, nothing is looked up.
            if (RTRegisterCompactId.HasValue)
            {
                _RTREGISTERCOMPACT.RTREGISTERCOMPACT_ID = RTRegisterCompactId;
                _RTREGISTERCOMPACT.Select();
            }
            else if (RegisterCompactId.HasValue)
            {
                _RTREGISTERCOMPACT.AddSearchParameter("REGISTERCOMPACT_ID", RegisterCompactId);
                _RTREGISTERCOMPACT.Search();
            }
            // When no record is found, an empty model is returned rather than null, so callers
            // must check its RTREGISTERCOMPACT_ID.
            if (_RTREGISTERCOMPACT.PropertyObject != null)
            {
                if (_RTREGISTERCOMPACT.RTREGISTERCOMPACT_ID != null)
                {
                    ret.RTREGISTERCOMPACT_ID = _RTREGISTERCOMPACT.RTREGISTERCOMPACT_ID;
					ret.REGISTERCOMPACT_ID = _RTREGISTERCOMPACT.REGISTERCOMPACT_ID;
					ret.SERVERPART_ID = _RTREGISTERCOMPACT.SERVERPART_ID;
					ret.PROVINCE_CODE = _RTREGISTERCOMPACT.PROVINCE_CODE;
                }
            }
            return ret;
        }

        /// <summary>
        /// 更新RTREGISTERCOMPACT
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="rtregistercompactModel"></param>
        /// <returns></returns>
        public static bool SynchroRTREGISTERCOMPACT(Transaction transaction, RTREGISTERCOMPACTModel rtregistercompactModel)
        {
            bool success = true;
            RTREGISTERCOMPACT _RTREGISTERCOMPACT = new RTREGISTERCOMPACT(transaction);

            // A model with an ID is treated as an update and must match an existing row. Without
            // an ID, a new row is inserted and the method returns true.
            if (rtregistercompactModel.RTREGISTERCOMPACT_ID.HasValue)
            {
                _RTREGISTERCOMPACT.RTREGISTERCOMPACT_ID = rtregistercompactModel.RTREGISTERCOMPACT_ID;
                if (_RTREGISTERCOMPACT.Select())
                {
                    SynchroModelToObject(_RTREGISTERCOMPACT, rtregistercompactModel);
                    _RTREGISTERCOMPACT.Update();
                }
                else
                {
                    // The update is skipped when Select returns false, and false is reported to
                    // the caller.
                    success = false;
                }
            }
            else
            {
                SynchroModelToObject(_RTREGISTERCOMPACT, rtregistercompactModel);
                _RTREGISTERCOMPACT.Insert();
            }
            return success;
        }

        /// <summary>
        /// 实体化RTREGISTERCOMPACT
        /// </summary>
        /// <param name="_RTREGISTERCOMPACT"></param>
        /// <param name="rtregistercompactModel"></param>
        public static void SynchroModelToObject(RTREGISTERCOMPACT _RTREGISTERCOMPACT, RTREGISTERCOMPACTModel rtregistercompactModel)
        {
            // RTREGISTERCOMPACT_ID is not copied, so the key set before Select stays in place for
            // Update.
            _RTREGISTERCOMPACT.REGISTERCOMPACT_ID = rtregistercompactModel.REGISTERCOMPACT_ID;
            _RTREGISTERCOMPACT.SERVERPART_ID = rtregistercompactModel.SERVERPART_ID;
            _RTREGISTERCOMPACT.PROVINCE_CODE = rtregistercompactModel.PROVINCE_CODE;
        }

        /// <summary>
        /// 删除RTREGISTERCOMPACT
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="RTREGISTERCOMPACTId"></param>
        /// <returns></returns>
        public static bool DeleteRTREGISTERCOMPACT(Transaction transaction, int? RTREGISTERCOMPACTId)
        {
            // Returns false for a null ID or when Select finds no row, and true only after Delete
            // has been called.
            bool ret = false;
            if (RTREGISTERCOMPACTId.HasValue)
            {
                RTREGISTERCOMPACT _RTREGISTERCOMPACT = new RTREGISTERCOMPACT(transaction);
                _RTREGISTERCOMPACT.RTREGISTERCOMPACT_ID = RTREGISTERCOMPACTId;
                if (_RTREGISTERCOMPACT.Select())
                {
                    _RTREGISTERCOMPACT.Delete();
                    ret = true;
                }
            }
            return ret;
        }

        #endregion RTREGISTERCOMPACT
    }
}
