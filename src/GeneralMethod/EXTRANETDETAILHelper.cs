/*
 * Moves rows of the EXTRANETDETAIL business table between the database and EXTRANETDETAILModel
 * objects, working through a Transaction that the caller supplies. Listing builds a SQL WHERE
 * clause from the search parameters and loads the matching rows into a DataTable. It then filters
 * those rows in memory by keyword, sorts them, counts them and pages them before mapping each row
 * to a model. Detail lookup, save and delete each create a new business object on the same
 * transaction, set its ID and call Select before reading, updating or deleting. Saving chooses
 * update or insert by whether the model has an ID, and both paths copy fields through
 * SynchroModelToObject. None of these methods commits the transaction.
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
    public class EXTRANETDETAILHelper
    {
        /// <summary>
        /// 获取查询外网IP地址表的列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<EXTRANETDETAILModel> GetEXTRANETDETAILList(Transaction transaction, ref int TotalCount, SearchModel<EXTRANETDETAILModel> searchModel)
        {
            // Returns one page of models, and through TotalCount the number of rows that matched
            // before paging.
            var list = new List<EXTRANETDETAILModel>();
            string strWhere = "";
            string strKeyWordWhere = "";
            if (searchModel.SearchParameter != null)
            {
                // GetWhereSQL gives bare conditions. "WHERE " is added only when there are
                // conditions, so an empty search calls FillDataTable with an empty string.
                strWhere = OperationDataHelper<EXTRANETDETAILModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (strWhere != "")
                {
                    strWhere = "WHERE " + strWhere;
                }
            }
            // Only the search parameters reach the database. The keyword filter and the sort below
            // work in memory on every row loaded here.
            DataTable dtEXTRANETDETAIL = new SuperMap.RealEstate.ExchangeData.Business.EXTRANETDETAIL(transaction).FillDataTable(strWhere);
            if (searchModel.keyWord != null && !String.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key is a comma-separated list of column names, and each name becomes an OR term
                // tested against the same Value. For Key "VIDEOIP,LOGUSERNAME" and Value "10." the
                // filter is "VIDEOIP like '%10.%' or LOGUSERNAME like '%10.%'". Single quotes in
                // Value are doubled so they stay literal inside the RowFilter string, and a null
                // Value concatenates as empty, giving '%%'.
                string[] keyWords = searchModel.keyWord.Key.Split(',');
                foreach (string key in keyWords)
                {
                    strKeyWordWhere = strKeyWordWhere + (strKeyWordWhere == "" ? "" : " or ") + key + " like '%" + searchModel.keyWord.Value?.Replace("'", "''") + "%'";
                }
            }
            if (strKeyWordWhere != "")
            {
                dtEXTRANETDETAIL.DefaultView.RowFilter = strKeyWordWhere;
            }
            // ToTable materialises the filtered and sorted view, so the count and the page cut
            // below both see the same rows in the same order.
            dtEXTRANETDETAIL.DefaultView.Sort = searchModel.SortStr;
            dtEXTRANETDETAIL = dtEXTRANETDETAIL.DefaultView.ToTable();
            // The count is taken after filtering but before paging, so the caller can work out the
            // number of pages.
            TotalCount = dtEXTRANETDETAIL.Rows.Count;
            dtEXTRANETDETAIL = CommonHelper.GetDataTableWithPageSize(dtEXTRANETDETAIL, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drEXTRANETDETAIL in dtEXTRANETDETAIL.Rows)
            {
                EXTRANETDETAILModel extranetdetailModel = new EXTRANETDETAILModel();
                // Integer columns go through TryParseToInt. Text columns use ToString, so a DBNull
                // value becomes an empty string.
                extranetdetailModel.EXTRANETDETAIL_ID = drEXTRANETDETAIL["EXTRANETDETAIL_ID"].TryParseToInt();
                extranetdetailModel.EXTRANET_ID = drEXTRANETDETAIL["EXTRANET_ID"].TryParseToInt();
                extranetdetailModel.VEDIO_TYPE = drEXTRANETDETAIL["VEDIO_TYPE"].TryParseToInt();
                extranetdetailModel.VIDEOIP = drEXTRANETDETAIL["VIDEOIP"].ToString();
                extranetdetailModel.VIDEO_PUBLICIP = drEXTRANETDETAIL["VIDEO_PUBLICIP"].ToString();
                extranetdetailModel.VIDEO_INTRANETIP = drEXTRANETDETAIL["VIDEO_INTRANETIP"].ToString();
                extranetdetailModel.VIDEOPORT = drEXTRANETDETAIL["VIDEOPORT"].ToString();
                extranetdetailModel.LOGUSERNAME = drEXTRANETDETAIL["LOGUSERNAME"].ToString();
                extranetdetailModel.LOGPASSWORD = drEXTRANETDETAIL["LOGPASSWORD"].ToString();
                extranetdetailModel.LOGINPORT = drEXTRANETDETAIL["LOGINPORT"].ToString();
                extranetdetailModel.EXTRANETDETAIL_DESC = drEXTRANETDETAIL["EXTRANETDETAIL_DESC"].ToString();
                list.Add(extranetdetailModel);
            }
            return list;
        }
        
        /// <summary>
        /// 获取外网IP地址表详情
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="EXTRANETDETAILId">实例ID</param>
        /// <returns></returns>
        public static EXTRANETDETAILModel GetEXTRANETDETAILDetail(Transaction transaction, int EXTRANETDETAILId)
        {
            // If Select finds no row, this model is returned with none of its fields set here,
            // rather than null.
            EXTRANETDETAILModel extranetdetailModel = new EXTRANETDETAILModel();
            var _EXTRANETDETAIL = new SuperMap.RealEstate.ExchangeData.Business.EXTRANETDETAIL(transaction);
            // Select loads the record by the key set on this line.
            _EXTRANETDETAIL.EXTRANETDETAIL_ID = EXTRANETDETAILId;
            if (_EXTRANETDETAIL.Select())
            {
                extranetdetailModel.EXTRANETDETAIL_ID = _EXTRANETDETAIL.EXTRANETDETAIL_ID;
                extranetdetailModel.EXTRANET_ID = _EXTRANETDETAIL.EXTRANET_ID;
                extranetdetailModel.VEDIO_TYPE = _EXTRANETDETAIL.VEDIO_TYPE;
                extranetdetailModel.VIDEOIP = _EXTRANETDETAIL.VIDEOIP;
                extranetdetailModel.VIDEO_PUBLICIP = _EXTRANETDETAIL.VIDEO_PUBLICIP;
                extranetdetailModel.VIDEO_INTRANETIP = _EXTRANETDETAIL.VIDEO_INTRANETIP;
                extranetdetailModel.VIDEOPORT = _EXTRANETDETAIL.VIDEOPORT;
                extranetdetailModel.LOGUSERNAME = _EXTRANETDETAIL.LOGUSERNAME;
                extranetdetailModel.LOGPASSWORD = _EXTRANETDETAIL.LOGPASSWORD;
                extranetdetailModel.LOGINPORT = _EXTRANETDETAIL.LOGINPORT;
                extranetdetailModel.EXTRANETDETAIL_DESC = _EXTRANETDETAIL.EXTRANETDETAIL_DESC;
            }
            return extranetdetailModel;
        }

        /// <summary>
        /// 保存对象
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="extranetdetailModel">外网IP地址表对象</param>
        /// <returns></returns>
        public static bool SynchroEXTRANETDETAIL(Transaction transaction, EXTRANETDETAILModel extranetdetailModel)
        {
            // Stays true unless an update targets an ID that has no stored row.
            bool actionResult = true;
            var _EXTRANETDETAIL = new SuperMap.RealEstate.ExchangeData.Business.EXTRANETDETAIL(transaction);
            // A null ID means a new record to insert. A non-null ID must already exist.
            if (extranetdetailModel.EXTRANETDETAIL_ID != null)
            {
                _EXTRANETDETAIL.EXTRANETDETAIL_ID = extranetdetailModel.EXTRANETDETAIL_ID;
                // Select loads the stored row first. The fields are then overwritten and Update
                // writes them back under the same key.
                if (_EXTRANETDETAIL.Select())
                {
                    SynchroModelToObject(_EXTRANETDETAIL, extranetdetailModel);
                    _EXTRANETDETAIL.Update();
                }
                else
                {
                    // There is no insert fallback: nothing is written and the caller gets false.
                    actionResult = false;
                }
            }
            else
            {
                SynchroModelToObject(_EXTRANETDETAIL, extranetdetailModel);
                _EXTRANETDETAIL.Insert();
                // Reads the ID from the business object after Insert and writes it into the
                // caller's model.
                extranetdetailModel.EXTRANETDETAIL_ID = _EXTRANETDETAIL.EXTRANETDETAIL_ID;
            }
            return actionResult;
        }

        /// <summary>
        /// Copies every field except EXTRANETDETAIL_ID, so the insert and update paths share it
        /// without touching the key the caller set before Select.
        /// </summary>
        public static void SynchroModelToObject(SuperMap.RealEstate.ExchangeData.Business.EXTRANETDETAIL _EXTRANETDETAIL, EXTRANETDETAILModel extranetdetailModel)
        {
            _EXTRANETDETAIL.EXTRANET_ID = extranetdetailModel.EXTRANET_ID;
            _EXTRANETDETAIL.VEDIO_TYPE = extranetdetailModel.VEDIO_TYPE;
            _EXTRANETDETAIL.VIDEOIP = extranetdetailModel.VIDEOIP;
            _EXTRANETDETAIL.VIDEO_PUBLICIP = extranetdetailModel.VIDEO_PUBLICIP;
            _EXTRANETDETAIL.VIDEO_INTRANETIP = extranetdetailModel.VIDEO_INTRANETIP;
            _EXTRANETDETAIL.VIDEOPORT = extranetdetailModel.VIDEOPORT;
            _EXTRANETDETAIL.LOGUSERNAME = extranetdetailModel.LOGUSERNAME;
            _EXTRANETDETAIL.LOGPASSWORD = extranetdetailModel.LOGPASSWORD;
            _EXTRANETDETAIL.LOGINPORT = extranetdetailModel.LOGINPORT;
            _EXTRANETDETAIL.EXTRANETDETAIL_DESC = extranetdetailModel.EXTRANETDETAIL_DESC;
        }

        #region 删除EXTRANETDETAIL记录
        /// <summary>
        /// 删除EXTRANETDETAIL记录
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="EXTRANETDETAILId">外网IP地址表ID</param>
        /// <returns>删除标记</returns>
        public static bool DeleteEXTRANETDETAIL(Transaction transaction, int? EXTRANETDETAILId)
        {
            // Never reassigned, so the method returns true whether the ID is null, no row is
            // found, or a row is deleted.
            bool result = true;
            if (EXTRANETDETAILId != null)
            {
                var _EXTRANETDETAIL = new SuperMap.RealEstate.ExchangeData.Business.EXTRANETDETAIL(transaction);
                _EXTRANETDETAIL.EXTRANETDETAIL_ID = EXTRANETDETAILId;
                // Delete runs only after Select has found the row.
                if (_EXTRANETDETAIL.Select())
                {
                    _EXTRANETDETAIL.Delete();
                }
            }
            return result;
        }
        #endregion
    }
}
