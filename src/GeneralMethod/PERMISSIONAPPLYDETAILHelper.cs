/*
 * Serves list, detail, save and delete operations for permission-application detail records,
 * moving data between PERMISSIONAPPLYDETAILModel objects and PERMISSIONAPPLYDETAIL entities that
 * all work through the caller's Transaction. The list path filters in SQL, then by keyword and
 * sort in memory, then pages, and maps each row to a model. Saving and deleting both look a record
 * up by PERMISSIONAPPLYDETAIL_ID first. SynchroModelToObject is shared by the update and insert
 * branches.
 */
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using HZQR.Common;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 授权信息申请详情业务逻辑辅助类
    /// </summary>
    public class PERMISSIONAPPLYDETAILHelper
    {
        /// <summary>
        /// 取授权信息申请详情集合
        /// </summary>
        public static List<PERMISSIONAPPLYDETAILModel> GetPERMISSIONAPPLYDETAILList(Transaction transaction, ref int TotalCount, SearchModel<PERMISSIONAPPLYDETAILModel> searchModel)
        {
            List<PERMISSIONAPPLYDETAILModel> list = new List<PERMISSIONAPPLYDETAILModel>();

            // The SQL condition is built only when SearchParameter is set, and "WHERE " is added
            // only when that condition is non-empty, so FillDataTable gets an empty string when
            // there is no filter.
            string where = "";
            string keyWhere = "";
            if (searchModel.SearchParameter != null)
            {
                where = OperationDataHelper<PERMISSIONAPPLYDETAILModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (where != "")
                {
                    where = "WHERE " + where;
                }
            }

            PERMISSIONAPPLYDETAIL _PERMISSIONAPPLYDETAIL = new PERMISSIONAPPLYDETAIL(transaction);
            DataTable _DataTable = _PERMISSIONAPPLYDETAIL.FillDataTable(where);

            // Keyword.Key is a comma-separated list of column names, and each existing column
            // becomes a LIKE test joined with "or". For example, Key "USER_PASSPORT,
            // SERVERPART_NAME" with Value "ab" gives "[USER_PASSPORT] like '%ab%' or
            // [SERVERPART_NAME] like '%ab%'".
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Single quotes are doubled so the value stays inside the quoted literal of the
                // RowFilter expression. A null Value concatenates as an empty string.
                string keyValue = searchModel.keyWord.Value?.Replace("'", "''");
                string[] keyArray = searchModel.keyWord.Key.Split(',');
                foreach (string key in keyArray)
                {
                    string columnName = key.Trim();
                    // Names that are not columns of the loaded table are skipped, so an unknown
                    // key adds no condition.
                    if (!_DataTable.Columns.Contains(columnName))
                    {
                        continue;
                    }
                    // The table's own column name is used and wrapped in brackets, with backslash
                    // and "]" escaped, so names with spaces or brackets parse in the filter
                    // expression.
                    columnName = "[" + _DataTable.Columns[columnName].ColumnName.Replace("\\", "\\\\").Replace("]", "\\]") + "]";
                    keyWhere += ((keyWhere == "") ? "" : " or ") + columnName + " like '%" + keyValue + "%'";
                }
            }

            if (keyWhere != "")
            {
                _DataTable.DefaultView.RowFilter = keyWhere;
            }

            // ToTable copies only the rows that pass the filter, in sorted order. TotalCount is
            // taken from this copy before paging, so it counts every match, not just one page.
            _DataTable.DefaultView.Sort = searchModel.SortStr;
            _DataTable = _DataTable.DefaultView.ToTable();
            TotalCount = _DataTable.Rows.Count;
            _DataTable = CommonHelper.GetDataTableWithPageSize(_DataTable, searchModel.PageSize, searchModel.PageIndex);

            // Each page row is mapped by column name. A missing column makes the DataRow indexer
            // throw, and DBNull text fields become empty strings through ToString.
            foreach (DataRow row in _DataTable.Rows)
            {
                PERMISSIONAPPLYDETAILModel _PERMISSIONAPPLYDETAILModel = new PERMISSIONAPPLYDETAILModel();
                _PERMISSIONAPPLYDETAILModel.PERMISSIONAPPLYDETAIL_ID = row["PERMISSIONAPPLYDETAIL_ID"].TryParseToInt();
                _PERMISSIONAPPLYDETAILModel.PERMISSIONAPPLY_ID = row["PERMISSIONAPPLY_ID"].TryParseToInt();
                _PERMISSIONAPPLYDETAILModel.PERMISSIONAPPLYDETAIL_TYPE = row["PERMISSIONAPPLYDETAIL_TYPE"].TryParseToShort();
                _PERMISSIONAPPLYDETAILModel.USER_PASSPORT = row["USER_PASSPORT"].ToString();
                _PERMISSIONAPPLYDETAILModel.SYSTEMROLE_ID = row["SYSTEMROLE_ID"].TryParseToInt();
                _PERMISSIONAPPLYDETAILModel.SYSTEMROLE_NAME = row["SYSTEMROLE_NAME"].ToString();
                _PERMISSIONAPPLYDETAILModel.PRODEFROLE_ID = row["PRODEFROLE_ID"].TryParseToInt();
                _PERMISSIONAPPLYDETAILModel.PRODEFROLE_NAME = row["PRODEFROLE_NAME"].ToString();
                _PERMISSIONAPPLYDETAILModel.SERVERPART_ID = row["SERVERPART_ID"].TryParseToInt();
                _PERMISSIONAPPLYDETAILModel.SERVERPART_NAME = row["SERVERPART_NAME"].ToString();
                _PERMISSIONAPPLYDETAILModel.SERVERPARTSHOP_ID = row["SERVERPARTSHOP_ID"].TryParseToInt();
                _PERMISSIONAPPLYDETAILModel.SERVERPARTSHOP_NAME = row["SERVERPARTSHOP_NAME"].ToString();
                _PERMISSIONAPPLYDETAILModel.OPERATE_DATE = row["OPERATE_DATE"].TryParseToDateTime();
                list.Add(_PERMISSIONAPPLYDETAILModel);
            }
            return list;
        }

        /// <summary>
        /// 取授权信息申请详情对象
        /// </summary>
        public static PERMISSIONAPPLYDETAILModel GetPERMISSIONAPPLYDETAILDetail(Transaction transaction, int PERMISSIONAPPLYDETAILId)
        {
            // The model is created before the lookup, so a missing record still returns a model
            // that holds only its default values, not null.
            PERMISSIONAPPLYDETAILModel _PERMISSIONAPPLYDETAILModel = new PERMISSIONAPPLYDETAILModel();

            PERMISSIONAPPLYDETAIL _PERMISSIONAPPLYDETAIL = new PERMISSIONAPPLYDETAIL(transaction);
            // The key must be set on the entity before Select, which looks the record up by it.
            _PERMISSIONAPPLYDETAIL.PERMISSIONAPPLYDETAIL_ID = PERMISSIONAPPLYDETAILId;
            if (_PERMISSIONAPPLYDETAIL.Select())
            {
                _PERMISSIONAPPLYDETAILModel.PERMISSIONAPPLYDETAIL_ID = _PERMISSIONAPPLYDETAIL.PERMISSIONAPPLYDETAIL_ID;
                _PERMISSIONAPPLYDETAILModel.PERMISSIONAPPLY_ID = _PERMISSIONAPPLYDETAIL.PERMISSIONAPPLY_ID;
                _PERMISSIONAPPLYDETAILModel.PERMISSIONAPPLYDETAIL_TYPE = _PERMISSIONAPPLYDETAIL.PERMISSIONAPPLYDETAIL_TYPE;
                _PERMISSIONAPPLYDETAILModel.USER_PASSPORT = _PERMISSIONAPPLYDETAIL.USER_PASSPORT;
                _PERMISSIONAPPLYDETAILModel.SYSTEMROLE_ID = _PERMISSIONAPPLYDETAIL.SYSTEMROLE_ID;
                _PERMISSIONAPPLYDETAILModel.SYSTEMROLE_NAME = _PERMISSIONAPPLYDETAIL.SYSTEMROLE_NAME;
                _PERMISSIONAPPLYDETAILModel.PRODEFROLE_ID = _PERMISSIONAPPLYDETAIL.PRODEFROLE_ID;
                _PERMISSIONAPPLYDETAILModel.PRODEFROLE_NAME = _PERMISSIONAPPLYDETAIL.PRODEFROLE_NAME;
                _PERMISSIONAPPLYDETAILModel.SERVERPART_ID = _PERMISSIONAPPLYDETAIL.SERVERPART_ID;
                _PERMISSIONAPPLYDETAILModel.SERVERPART_NAME = _PERMISSIONAPPLYDETAIL.SERVERPART_NAME;
                _PERMISSIONAPPLYDETAILModel.SERVERPARTSHOP_ID = _PERMISSIONAPPLYDETAIL.SERVERPARTSHOP_ID;
                _PERMISSIONAPPLYDETAILModel.SERVERPARTSHOP_NAME = _PERMISSIONAPPLYDETAIL.SERVERPARTSHOP_NAME;
                _PERMISSIONAPPLYDETAILModel.OPERATE_DATE = _PERMISSIONAPPLYDETAIL.OPERATE_DATE;
            }

            return _PERMISSIONAPPLYDETAILModel;
        }

        /// <summary>
        /// 同步授权信息申请详情对象
        /// </summary>
        public static bool SynchroPERMISSIONAPPLYDETAIL(Transaction transaction, PERMISSIONAPPLYDETAILModel permissionapplydetailModel)
        {
            // Starts as true so an insert reports success. Only an update whose record is not
            // found sets it to false.
            bool flag = true;
            PERMISSIONAPPLYDETAIL _PERMISSIONAPPLYDETAIL = new PERMISSIONAPPLYDETAIL(transaction);

            // A model with an ID is treated as an update. A model without one is inserted.
            if (permissionapplydetailModel.PERMISSIONAPPLYDETAIL_ID != null)
            {
                _PERMISSIONAPPLYDETAIL.PERMISSIONAPPLYDETAIL_ID = permissionapplydetailModel.PERMISSIONAPPLYDETAIL_ID;
                if (_PERMISSIONAPPLYDETAIL.Select())
                {
                    // Values are copied only after Select, so the model's fields are what the
                    // entity holds when Update runs.
                    SynchroModelToObject(_PERMISSIONAPPLYDETAIL, permissionapplydetailModel);
                    _PERMISSIONAPPLYDETAIL.Update();
                }
                else
                {
                    // An ID that matches no record is not inserted. The method returns false and
                    // writes nothing.
                    flag = false;
                }
            }
            else
            {
                // The ID is left unset for insert, because SynchroModelToObject never copies
                // PERMISSIONAPPLYDETAIL_ID.
                SynchroModelToObject(_PERMISSIONAPPLYDETAIL, permissionapplydetailModel);
                _PERMISSIONAPPLYDETAIL.Insert();
            }

            return flag;
        }

        /// <summary>
        /// Model同步到实体对象
        /// </summary>
        public static void SynchroModelToObject(PERMISSIONAPPLYDETAIL _PERMISSIONAPPLYDETAIL, PERMISSIONAPPLYDETAILModel permissionapplydetailModel)
        {
            // Every field except PERMISSIONAPPLYDETAIL_ID is copied, so the key the caller set
            // before Select stays unchanged. Null model values overwrite the entity's values.
            _PERMISSIONAPPLYDETAIL.PERMISSIONAPPLY_ID = permissionapplydetailModel.PERMISSIONAPPLY_ID;
            _PERMISSIONAPPLYDETAIL.PERMISSIONAPPLYDETAIL_TYPE = permissionapplydetailModel.PERMISSIONAPPLYDETAIL_TYPE;
            _PERMISSIONAPPLYDETAIL.USER_PASSPORT = permissionapplydetailModel.USER_PASSPORT;
            _PERMISSIONAPPLYDETAIL.SYSTEMROLE_ID = permissionapplydetailModel.SYSTEMROLE_ID;
            _PERMISSIONAPPLYDETAIL.SYSTEMROLE_NAME = permissionapplydetailModel.SYSTEMROLE_NAME;
            _PERMISSIONAPPLYDETAIL.PRODEFROLE_ID = permissionapplydetailModel.PRODEFROLE_ID;
            _PERMISSIONAPPLYDETAIL.PRODEFROLE_NAME = permissionapplydetailModel.PRODEFROLE_NAME;
            _PERMISSIONAPPLYDETAIL.SERVERPART_ID = permissionapplydetailModel.SERVERPART_ID;
            _PERMISSIONAPPLYDETAIL.SERVERPART_NAME = permissionapplydetailModel.SERVERPART_NAME;
            _PERMISSIONAPPLYDETAIL.SERVERPARTSHOP_ID = permissionapplydetailModel.SERVERPARTSHOP_ID;
            _PERMISSIONAPPLYDETAIL.SERVERPARTSHOP_NAME = permissionapplydetailModel.SERVERPARTSHOP_NAME;
            _PERMISSIONAPPLYDETAIL.OPERATE_DATE = permissionapplydetailModel.OPERATE_DATE;
        }


        /// <summary>
        /// 删除单条授权信息申请详情对象
        /// </summary>
        public static bool DeletePERMISSIONAPPLYDETAIL(Transaction transaction, int? PERMISSIONAPPLYDETAILId)
        {
            bool flag = false;
            // A null ID returns false without touching the database. A record that is not found
            // also returns false.
            if (PERMISSIONAPPLYDETAILId != null)
            {
                PERMISSIONAPPLYDETAIL _PERMISSIONAPPLYDETAIL = new PERMISSIONAPPLYDETAIL(transaction);
                _PERMISSIONAPPLYDETAIL.PERMISSIONAPPLYDETAIL_ID = PERMISSIONAPPLYDETAILId;
                if (_PERMISSIONAPPLYDETAIL.Select())
                {
                    _PERMISSIONAPPLYDETAIL.Delete();
                    flag = true;
                }
            }

            return flag;
        }

        /// <summary>
        /// 同步授权信息申请详情集合
        /// </summary>
        public static bool SynchroDetailList(Transaction transaction, List<PERMISSIONAPPLYDETAILModel> DetailList)
        {
            bool flag = false;
            // The flag is overwritten on each pass, so the result shows only the last item.
            // Earlier items that returned false do not stop the loop, and an empty list returns
            // false.
            foreach (PERMISSIONAPPLYDETAILModel _PERMISSIONAPPLYDETAILModel in DetailList)
            {
                flag = SynchroPERMISSIONAPPLYDETAIL(transaction, _PERMISSIONAPPLYDETAILModel);
            }
            return flag;
        }
    }
}
