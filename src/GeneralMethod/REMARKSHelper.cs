/*
 * Maps REMARKS records between the storage business object and REMARKSModel for list, detail, save
 * and delete operations, all on a caller-supplied Transaction. Listing loads rows that match a SQL
 * WHERE clause built from the search parameters. It then narrows them in memory with a keyword row
 * filter, sorts, counts and pages them, and maps each row. Saving updates the record when an ID is
 * given and found, and otherwise inserts; both paths copy fields through SynchroModelToObject.
 * Deleting sets the status to 0 instead of removing the row.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 备注对象模型-Helper
    /// </summary>
    public class REMARKSHelper
    {
        /// <summary>
        /// 获取带分页REMARKS列表
        /// </summary>
        /// <returns>REMARKS列表</returns>
        public static List<REMARKSModel> GetREMARKSList(Transaction transaction, ref int TotalCount, SearchModel<REMARKSModel> searchModel) 
        {
            List<REMARKSModel> REMARKSList = new List<REMARKSModel>();
            string strWhere = "";
            string strFilter = "";
            if (searchModel.SearchParameter != null)
            {
                strWhere = OperationDataHelper<REMARKSModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                // The WHERE prefix is added only when GetWhereSQL returns text; an empty result
                // loads every row.
                if (strWhere != "")
                    strWhere = "WHERE " + strWhere;
            }
            var table = new SuperMap.RealEstate.Contract.Storage.Business.REMARKS(transaction).FillDataTable(strWhere);

            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] Keys = searchModel.keyWord.Key.Split(',');
                foreach (var key in Keys)
                {
                    // Each comma-separated key is used as a column name, and the keys are joined
                    // with "or". For example, Key "TABLE_NAME,STAFF_NAME" with Value "ab" gives
                    // "TABLE_NAME like '%ab%' or STAFF_NAME like '%ab%'". Single quotes in the
                    // value are doubled, but the keys go in as given. A null Value yields the
                    // pattern '%%'.
                    strFilter += (strFilter == "" ? "" : " or ") + key + " like '%" + searchModel.keyWord.Value?.Replace("'", "''") + "%'";
                }
            }
            if (strFilter != "")
                table.DefaultView.RowFilter = strFilter;
            table.DefaultView.Sort = searchModel.SortStr;
            // ToTable materializes the filter and sort, so the count and the paging below see only
            // the filtered, ordered rows.
            table = table.DefaultView.ToTable();
            // The count is taken before paging, so it is the full filtered total, not the size of
            // the returned page.
            TotalCount = table.Rows.Count;//记录总数
            table = CommonHelper.GetDataTableWithPageSize(table, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in table.Rows)
            {
                REMARKSModel remarksModel = new REMARKSModel();
                // Null or non-numeric cells become 0 rather than throwing.
                remarksModel.REMARKS_ID = dr["REMARKS_ID"].TryParseToInt(0);
                remarksModel.TABLE_ID = dr["TABLE_ID"].TryParseToInt(0);
                remarksModel.TABLE_NAME = dr["TABLE_NAME"].ToString();
                remarksModel.REMARKS_CONTENT = dr["REMARKS_CONTENT"].ToString();
                remarksModel.STAFF_ID = dr["STAFF_ID"].TryParseToInt(0);
                remarksModel.STAFF_NAME = dr["STAFF_NAME"].ToString();
                remarksModel.OPERATE_DATE = HZQR.Common.Common.Common.TranslateDateTime(dr["OPERATE_DATE"].ToString());
                // TryParseToInt yields an int, which is narrowed to the model's short status.
                remarksModel.REMARKS_STATUS =(short) dr["REMARKS_STATUS"].TryParseToInt(0);
                REMARKSList.Add(remarksModel);
            }
            return REMARKSList;
        }
        /// <summary>
        /// 根据ID获取REMARKS对象
        /// </summary>
        /// <param name="REMARKSId">实体对象Id</param>
        /// <returns>实体对象</returns>
        public static REMARKSModel GetREMARKSDetail(Transaction transaction,int REMARKSId)
        {
            REMARKSModel remarksModel = new REMARKSModel();
            var _RealEstate = new SuperMap.RealEstate.Contract.Storage.Business.REMARKS(transaction);
            _RealEstate.REMARKS_ID = REMARKSId;
            // When no row matches, the new model is returned with its fields unset, not null.
            if (_RealEstate.Select())
            {
                remarksModel.REMARKS_ID = _RealEstate.REMARKS_ID;
                remarksModel.TABLE_ID = _RealEstate.TABLE_ID;
                remarksModel.TABLE_NAME = _RealEstate.TABLE_NAME;
                remarksModel.REMARKS_CONTENT = _RealEstate.REMARKS_CONTENT;
                remarksModel.STAFF_ID = _RealEstate.STAFF_ID;
                remarksModel.STAFF_NAME = _RealEstate.STAFF_NAME;
                // The stored date is a number, so it is turned into a string before
                // TranslateDateTime formats it.
                remarksModel.OPERATE_DATE = HZQR.Common.Common.Common.TranslateDateTime(_RealEstate.OPERATE_DATE.TryParseToString());
                remarksModel.REMARKS_STATUS = _RealEstate.REMARKS_STATUS;
            }
            return remarksModel;
        }

        /// <summary>
        /// 增加或修改REMARKS
        /// </summary>
        /// <param name="remarksModel">remarks模型</param>
        /// <returns>bool</returns>
        public static bool SynchroREMARKS(Transaction transaction, REMARKSModel remarksModel)
        {
            bool flag = true;
            var _REMARKS = new SuperMap.RealEstate.Contract.Storage.Business.REMARKS(transaction);
            // With an ID, only an existing record is updated; a missing one returns false and
            // nothing is inserted. Without an ID, a new record is inserted and the flag stays
            // true.
            if (remarksModel.REMARKS_ID.HasValue)
            {
                _REMARKS.REMARKS_ID = remarksModel.REMARKS_ID;
                if (_REMARKS.Select())
                {
                    SynchroModelToObject(_REMARKS, remarksModel);
                    _REMARKS.Update();
                }
                else
                {
                    flag = false;
                }
            }
            else
            {
                SynchroModelToObject(_REMARKS, remarksModel);
                _REMARKS.Insert();
            }
            return flag;
        }
        /// <summary>
        /// REMARKS模型数据到实体
        /// </summary>
        /// <param name="_REMARKS"></param>
        /// <param name="remarksModel"></param>
        public static void SynchroModelToObject(SuperMap.RealEstate.Contract.Storage.Business.REMARKS _REMARKS, REMARKSModel remarksModel)
        {
            // REMARKS_ID is not copied here; SynchroREMARKS sets it before Select when updating.
            _REMARKS.TABLE_ID = remarksModel.TABLE_ID;
            _REMARKS.TABLE_NAME = remarksModel.TABLE_NAME;
            _REMARKS.REMARKS_CONTENT = remarksModel.REMARKS_CONTENT;
            _REMARKS.STAFF_ID = remarksModel.STAFF_ID;
            _REMARKS.STAFF_NAME = remarksModel.STAFF_NAME;
            if (!string.IsNullOrWhiteSpace(remarksModel.OPERATE_DATE))
            {
                // The date is stored as one 14-digit number made of the year, month, day, hour,
                // minute and second digits in that order. DateTime.Parse throws when the text is
                // not a readable date.
                _REMARKS.OPERATE_DATE = long.Parse(DateTime.Parse(remarksModel.OPERATE_DATE).ToString("yyyyMMddHHmmss"));
            }
            else 
            {
                // A blank date is replaced by the current local time in the same 14-digit form.
                _REMARKS.OPERATE_DATE = long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss"));
            }
            _REMARKS.REMARKS_STATUS = remarksModel.REMARKS_STATUS;
        }
        /// <summary>
        /// 根据Id删除REMARKS
        /// </summary>
        /// <param name="REMARKSId">REMARKSId</param>
        /// <returns>bool</returns>
        public static bool DeleteREMARKS(Transaction transaction, int? REMARKSId)
        {
            bool flag = false; ;
            if (REMARKSId != null)
            {
                var _REMARKS = new SuperMap.RealEstate.Contract.Storage.Business.REMARKS(transaction);
                _REMARKS.REMARKS_ID = REMARKSId;
                if (_REMARKS.Select())
                {
                    // This is a soft delete: the status is set to 0, and the result of Update is
                    // returned. A null ID or a missing row returns false.
                    _REMARKS.REMARKS_STATUS = 0;
                    flag = _REMARKS.Update();
                }
            }
            return flag;
        }
    }
}
