/*
 * Reads and writes RTMERCHANTS rows through a caller-supplied Transaction, converting them to and
 * from RTMERCHANTSModel. Listing builds a SQL WHERE clause from the search parameters, loads the
 * rows, then filters them in memory by keyword, sorts, counts and pages them. BindDataRowToModel
 * turns each remaining row into a model and skips numeric or date columns whose text is empty.
 * Detail lookup, save and delete each bind a new business object to the transaction, set its ID
 * and call Select first. Saving updates an existing row or inserts a new one through the shared
 * SynchroModelToObject copy. Deleting keeps the row: it sets RTMERCHANTS_STATE to 0 and calls
 * Update.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AlsaRen.Common.Model;
using SuperMap.RealEstate;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod
{
    public class RTMERCHANTSHelper
    {
        /// <summary>
        /// 获取查询商户联系人表的列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<RTMERCHANTSModel> GetRTMERCHANTSList(Transaction transaction, ref int TotalCount, SearchModel<RTMERCHANTSModel> searchModel)
        {
            // Returns one page of models. TotalCount receives the number of rows that matched
            // before paging.
            var list = new List<RTMERCHANTSModel>();
            string strWhere = "";
            string strKeyWordWhere = "";
            if (searchModel.SearchParameter != null)
            {
                // An empty condition leaves strWhere empty, and FillDataTable then loads rows
                // without a WHERE clause.
                strWhere = OperationDataHelper<RTMERCHANTSModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (strWhere != "")
                {
                    strWhere = "WHERE " + strWhere;
                }
            }
            // Only the search parameters are sent to the database. Keyword filtering and sorting
            // below work in memory on all loaded rows.
            DataTable dtRTMERCHANTS = new SuperMap.RealEstate.HighWay.Storage.Business.RTMERCHANTS(transaction).FillDataTable(strWhere);
            if (searchModel.keyWord != null && !String.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] keyWords = searchModel.keyWord.Key.Split(',');
                foreach (string key in keyWords)
                {
                    // Each comma-separated name in Key is ORed against the same Value. For
                    // example, Key "RTMERCHANTS_LINKMAN,RTMERCHANTS_MOBILEPHONE" with Value "13"
                    // gives "RTMERCHANTS_LINKMAN like '%13%' or RTMERCHANTS_MOBILEPHONE like
                    // '%13%'". Single quotes in Value are doubled for the RowFilter syntax.
                    strKeyWordWhere = strKeyWordWhere + (strKeyWordWhere == "" ? "" : " or ") + key + " like '%" + searchModel.keyWord.Value?.Replace("'", "''") + "%'";
                }
            }
            if (strKeyWordWhere != "")
            {
                dtRTMERCHANTS.DefaultView.RowFilter = strKeyWordWhere;
            }
            dtRTMERCHANTS.DefaultView.Sort = searchModel.SortStr;
            // Materialising the view fixes the filtered rows and their order before they are
            // counted and paged.
            dtRTMERCHANTS = dtRTMERCHANTS.DefaultView.ToTable();
            // Counted before paging so the caller gets the full match count, not the size of one
            // page.
            TotalCount = dtRTMERCHANTS.Rows.Count;
            dtRTMERCHANTS = CommonHelper.GetDataTableWithPageSize(dtRTMERCHANTS, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drRTMERCHANTS in dtRTMERCHANTS.Rows)
            {
                RTMERCHANTSModel rtmerchantsModel = new RTMERCHANTSModel();
                // Mapping is delegated so every row uses the same null handling.
                BindDataRowToModel(drRTMERCHANTS, rtmerchantsModel);
                list.Add(rtmerchantsModel);
            }
            return list;
        }

        /// <summary>
        /// Each numeric or date column is converted only when its text is non-empty.
        /// DBNull.ToString() is empty, so a null column leaves that model property unset instead of
        /// passing it to a parser. Text columns are copied with ToString, so a null becomes an
        /// empty string. The DataRow name indexer throws if a named column is missing from the
        /// table.
        /// </summary>
        public static void BindDataRowToModel(DataRow drRTMERCHANTS, RTMERCHANTSModel rtmerchantsModel)
        {
            if (drRTMERCHANTS["RTMERCHANTS_ID"].ToString() != "")
            {
                rtmerchantsModel.RTMERCHANTS_ID = drRTMERCHANTS["RTMERCHANTS_ID"].TryParseToInt();
            }
            if (drRTMERCHANTS["MERCHANTS_ID"].ToString() != "")
            {
                rtmerchantsModel.MERCHANTS_ID = drRTMERCHANTS["MERCHANTS_ID"].TryParseToInt();
            }
            rtmerchantsModel.MERCHANTS_TYPE = drRTMERCHANTS["MERCHANTS_TYPE"].ToString();
            if (drRTMERCHANTS["Operation_Type"].ToString() != "")
            {
                rtmerchantsModel.Operation_Type = drRTMERCHANTS["Operation_Type"].TryParseToInt();
            }
            if (drRTMERCHANTS["PRODEF_ID"].ToString() != "")
            {
                rtmerchantsModel.PRODEF_ID = drRTMERCHANTS["PRODEF_ID"].TryParseToInt();
            }
            rtmerchantsModel.RTMERCHANTS_LINKMAN = drRTMERCHANTS["RTMERCHANTS_LINKMAN"].ToString();
            rtmerchantsModel.RTMERCHANTS_TELEPHONE = drRTMERCHANTS["RTMERCHANTS_TELEPHONE"].ToString();
            rtmerchantsModel.RTMERCHANTS_MOBILEPHONE = drRTMERCHANTS["RTMERCHANTS_MOBILEPHONE"].ToString();
            rtmerchantsModel.RTMERCHANTS_EMAIL = drRTMERCHANTS["RTMERCHANTS_EMAIL"].ToString();
            rtmerchantsModel.RTMERCHANTS_ADDRESS = drRTMERCHANTS["RTMERCHANTS_ADDRESS"].ToString();
            if (drRTMERCHANTS["RTMERCHANTS_STATE"].ToString() != "")
            {
                // RTMERCHANTS_STATE is parsed as a short, unlike the other numeric columns.
                rtmerchantsModel.RTMERCHANTS_STATE = drRTMERCHANTS["RTMERCHANTS_STATE"].TryParseToShort();
            }
            if (drRTMERCHANTS["STAFF_ID"].ToString() != "")
            {
                rtmerchantsModel.STAFF_ID = drRTMERCHANTS["STAFF_ID"].TryParseToInt();
            }
            rtmerchantsModel.STAFF_NAME = drRTMERCHANTS["STAFF_NAME"].ToString();
            if (drRTMERCHANTS["OPERATE_DATE"].ToString() != "")
            {
                // OPERATE_DATE is the only column parsed as a DateTime.
                rtmerchantsModel.OPERATE_DATE = drRTMERCHANTS["OPERATE_DATE"].TryParseToDateTime();
            }
            rtmerchantsModel.RTMERCHANTS_DESC = drRTMERCHANTS["RTMERCHANTS_DESC"].ToString();
            rtmerchantsModel.BANK_ACCOUNT = drRTMERCHANTS["BANK_ACCOUNT"].ToString();
            rtmerchantsModel.BANK_NAME = drRTMERCHANTS["BANK_NAME"].ToString();
            rtmerchantsModel.MERCHANTS_DRAWER = drRTMERCHANTS["MERCHANTS_DRAWER"].ToString();
            if (drRTMERCHANTS["SERVERPART_ID"].ToString() != "")
            {
                rtmerchantsModel.SERVERPART_ID = drRTMERCHANTS["SERVERPART_ID"].TryParseToInt();
            }
            rtmerchantsModel.SERVERPART_NAME = drRTMERCHANTS["SERVERPART_NAME"].ToString();
        }

        /// <summary>
        /// 获取商户联系人表详情
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="RTMERCHANTSId">实例ID</param>
        /// <returns></returns>
        public static RTMERCHANTSModel GetRTMERCHANTSDetail(Transaction transaction, int RTMERCHANTSId)
        {
            // If Select finds no row, this model is returned without any of the fields below being
            // set.
            RTMERCHANTSModel rtmerchantsModel = new RTMERCHANTSModel();
            var _RTMERCHANTS = new SuperMap.RealEstate.HighWay.Storage.Business.RTMERCHANTS(transaction);
            _RTMERCHANTS.RTMERCHANTS_ID = RTMERCHANTSId;
            if (_RTMERCHANTS.Select())
            {
                rtmerchantsModel.RTMERCHANTS_ID = _RTMERCHANTS.RTMERCHANTS_ID;
                rtmerchantsModel.MERCHANTS_ID = _RTMERCHANTS.MERCHANTS_ID;
                rtmerchantsModel.MERCHANTS_TYPE = _RTMERCHANTS.MERCHANTS_TYPE;
                // Operation_Type goes through ToInt32, while the other fields are assigned
                // directly.
                rtmerchantsModel.Operation_Type = _RTMERCHANTS.Operation_Type.ToInt32();
                rtmerchantsModel.PRODEF_ID = _RTMERCHANTS.PRODEF_ID;
                rtmerchantsModel.RTMERCHANTS_LINKMAN = _RTMERCHANTS.RTMERCHANTS_LINKMAN;
                rtmerchantsModel.RTMERCHANTS_TELEPHONE = _RTMERCHANTS.RTMERCHANTS_TELEPHONE;
                rtmerchantsModel.RTMERCHANTS_MOBILEPHONE = _RTMERCHANTS.RTMERCHANTS_MOBILEPHONE;
                rtmerchantsModel.RTMERCHANTS_EMAIL = _RTMERCHANTS.RTMERCHANTS_EMAIL;
                rtmerchantsModel.RTMERCHANTS_ADDRESS = _RTMERCHANTS.RTMERCHANTS_ADDRESS;
                rtmerchantsModel.RTMERCHANTS_STATE = _RTMERCHANTS.RTMERCHANTS_STATE;
                rtmerchantsModel.STAFF_ID = _RTMERCHANTS.STAFF_ID;
                rtmerchantsModel.STAFF_NAME = _RTMERCHANTS.STAFF_NAME;
                rtmerchantsModel.OPERATE_DATE = _RTMERCHANTS.OPERATE_DATE;
                rtmerchantsModel.RTMERCHANTS_DESC = _RTMERCHANTS.RTMERCHANTS_DESC;
                rtmerchantsModel.BANK_ACCOUNT = _RTMERCHANTS.BANK_ACCOUNT;
                rtmerchantsModel.BANK_NAME = _RTMERCHANTS.BANK_NAME;
                rtmerchantsModel.MERCHANTS_DRAWER = _RTMERCHANTS.MERCHANTS_DRAWER;
                rtmerchantsModel.SERVERPART_ID = _RTMERCHANTS.SERVERPART_ID;
                rtmerchantsModel.SERVERPART_NAME = _RTMERCHANTS.SERVERPART_NAME;
            }
            return rtmerchantsModel;
        }

        /// <summary>
        /// 保存对象
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="rtmerchantsModel">商户联系人表对象</param>
        /// <returns></returns>
        public static bool SynchroRTMERCHANTS(Transaction transaction, RTMERCHANTSModel rtmerchantsModel)
        {
            // Stays true unless an update names an ID with no stored row.
            bool actionResult = true;
            var _RTMERCHANTS = new SuperMap.RealEstate.HighWay.Storage.Business.RTMERCHANTS(transaction);
            // A null ID takes the insert path. A non-null ID must match an existing row.
            if (rtmerchantsModel.RTMERCHANTS_ID != null)
            {
                _RTMERCHANTS.RTMERCHANTS_ID = rtmerchantsModel.RTMERCHANTS_ID;
                // Loading the stored row first means fields SynchroModelToObject does not copy
                // keep their stored values when Update runs.
                if (_RTMERCHANTS.Select())
                {
                    SynchroModelToObject(_RTMERCHANTS, rtmerchantsModel);
                    _RTMERCHANTS.Update();
                }
                else
                {
                    // No insert is attempted; the caller gets false and nothing is written.
                    actionResult = false;
                }
            }
            else
            {
                SynchroModelToObject(_RTMERCHANTS, rtmerchantsModel);
                // The model's RTMERCHANTS_ID stays null after this insert, because nothing here
                // copies a key back.
                _RTMERCHANTS.Insert();
            }
            return actionResult;
        }

        /// <summary>
        /// Copies every field except RTMERCHANTS_ID and Operation_Type. On update, those two keep
        /// the values that Select loaded.
        /// </summary>
        public static void SynchroModelToObject(SuperMap.RealEstate.HighWay.Storage.Business.RTMERCHANTS _RTMERCHANTS, RTMERCHANTSModel rtmerchantsModel)
        {
            _RTMERCHANTS.MERCHANTS_ID = rtmerchantsModel.MERCHANTS_ID;
            _RTMERCHANTS.MERCHANTS_TYPE = rtmerchantsModel.MERCHANTS_TYPE;
            _RTMERCHANTS.PRODEF_ID = rtmerchantsModel.PRODEF_ID;
            _RTMERCHANTS.RTMERCHANTS_LINKMAN = rtmerchantsModel.RTMERCHANTS_LINKMAN;
            _RTMERCHANTS.RTMERCHANTS_TELEPHONE = rtmerchantsModel.RTMERCHANTS_TELEPHONE;
            _RTMERCHANTS.RTMERCHANTS_MOBILEPHONE = rtmerchantsModel.RTMERCHANTS_MOBILEPHONE;
            _RTMERCHANTS.RTMERCHANTS_EMAIL = rtmerchantsModel.RTMERCHANTS_EMAIL;
            _RTMERCHANTS.RTMERCHANTS_ADDRESS = rtmerchantsModel.RTMERCHANTS_ADDRESS;
            _RTMERCHANTS.RTMERCHANTS_STATE = rtmerchantsModel.RTMERCHANTS_STATE;
            _RTMERCHANTS.STAFF_ID = rtmerchantsModel.STAFF_ID;
            _RTMERCHANTS.STAFF_NAME = rtmerchantsModel.STAFF_NAME;
            _RTMERCHANTS.OPERATE_DATE = rtmerchantsModel.OPERATE_DATE;
            _RTMERCHANTS.RTMERCHANTS_DESC = rtmerchantsModel.RTMERCHANTS_DESC;
            _RTMERCHANTS.BANK_ACCOUNT = rtmerchantsModel.BANK_ACCOUNT;
            _RTMERCHANTS.BANK_NAME = rtmerchantsModel.BANK_NAME;
            _RTMERCHANTS.MERCHANTS_DRAWER = rtmerchantsModel.MERCHANTS_DRAWER;
            _RTMERCHANTS.SERVERPART_ID = rtmerchantsModel.SERVERPART_ID;
            _RTMERCHANTS.SERVERPART_NAME = rtmerchantsModel.SERVERPART_NAME;
        }

        #region 删除RTMERCHANTS记录
        /// <summary>
        /// 删除RTMERCHANTS记录
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="RTMERCHANTSId">商户联系人表ID</param>
        /// <returns>删除标记 true:删除成功 false:删除失败</returns>
        public static bool DeleteRTMERCHANTS(Transaction transaction, int? RTMERCHANTSId)
        {
            // Stays false for a null ID or a missing row. Otherwise it takes the result of Update.
            bool result = false;
            if (RTMERCHANTSId != null)
            {
                var _RTMERCHANTS = new SuperMap.RealEstate.HighWay.Storage.Business.RTMERCHANTS(transaction);
                _RTMERCHANTS.RTMERCHANTS_ID = RTMERCHANTSId;
                if (_RTMERCHANTS.Select())
                {
                    // A soft delete: the row stays in the table with state 0. List queries still
                    // return it unless the search parameters filter on RTMERCHANTS_STATE.
                    _RTMERCHANTS.RTMERCHANTS_STATE = 0;
                    // The return value of Update becomes the method's result.
                    result = _RTMERCHANTS.Update();
                }
            }
            return result;
        }
        #endregion
    }
}
