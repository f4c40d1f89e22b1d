/*
 * Reads and writes rows of the EXTRANET business table (server part id, IP, video IP and port,
 * login user, password and port) through business objects bound to the caller's transaction. The
 * list query narrows rows in SQL from the search parameters, then filters by keyword, sorts and
 * pages in memory on the loaded DataTable. Detail, save and delete each find a row by setting
 * EXTRANET_ID and calling Select. Save uses SynchroModelToObject on both its insert and update
 * paths. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.CoreFrameWork.Dictionary;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 运算商加密信息接口数据操作类
    /// </summary>
    public class EXTRANETHelper
    {
        /// <summary>
        /// 查询运算商加密信息信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<EXTRANETModel> GetEXTRANETList(Transaction transaction, ref int TotalCount, SearchModel<EXTRANETModel> searchModel)
        {
            var extranetList = new List<EXTRANETModel>();
            string whereSql = "";
            string kWhere = "";
            if (searchModel.SearchParameter != null)
            {
                // GetWhereSQL turns the search parameter and QueryType into a condition string.
                // WHERE is added only when that string is non-empty, so a missing parameter or one
                // with no set fields loads every row.
                whereSql = OperationDataHelper<EXTRANETModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (whereSql != "")
                {
                    whereSql = "WHERE " + whereSql;
                }
            }
            var _EXTRANET = new SuperMap.RealEstate.ExchangeData.Business.EXTRANET(transaction);
            // All rows that pass the SQL condition are loaded into memory. The keyword filter,
            // sort and paging below work on this DataTable, not in the database.
            DataTable dt = _EXTRANET.FillDataTable(whereSql);//查询条件
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (var item in searchModel.keyWord.Key.Split(','))
                {
                    // Key is a comma-separated list of column names, each tested with like and
                    // joined by or, with single quotes in Value doubled. Example: Key
                    // "EXTRANET_IP,VIDEOIP" and Value "10.1" give EXTRANET_IP like '%10.1%' or
                    // VIDEOIP like '%10.1%'.
                    kWhere += (kWhere == "" ? "" : " or ") + item + " like '%" + searchModel.keyWord.Value?.Replace("'", "''") + "%'";
                }
            }
            if (kWhere != "")
            {
                dt.DefaultView.RowFilter = kWhere;//设置过滤条件
            }
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies out only the rows the view shows, in SortStr order, so the count and
            // paging below see the filtered, sorted set.
            dt = dt.DefaultView.ToTable();//获取排序后table
            // The count is taken before paging, so callers get the total across all pages while
            // the list holds one page.
            TotalCount = dt.Rows.Count;//获取记录数
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow row in dt.Rows)
            {
                var extranet = new EXTRANETModel();
                extranet.EXTRANET_ID = row["EXTRANET_ID"].TryParseToInt();
                extranet.SERVERPART_ID = row["SERVERPART_ID"].TryParseToInt();
                extranet.EXTRANET_IP = row["EXTRANET_IP"].ToString();
                extranet.VIDEOIP = row["VIDEOIP"].ToString();
                extranet.VIDEOPORT = row["VIDEOPORT"].ToString();
                extranet.LOGUSERNAME = row["LOGUSERNAME"].ToString();
                extranet.LOGPASSWORD = row["LOGPASSWORD"].ToString();
                extranet.LOGINPORT = row["LOGINPORT"].ToString();
                extranetList.Add(extranet);
            }
            return extranetList;
        }

        /// <summary>
        /// 运算商加密信息详情
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="EXTRANETId"></param>
        /// <returns></returns>
        public static EXTRANETModel GetEXTRANETDetail(Transaction transaction, int EXTRANETId)
        {
            // A new model is returned even when no row exists. Its EXTRANET_ID then stays unset,
            // which is how a caller can tell the row was not found.
            EXTRANETModel eXTRANET = new EXTRANETModel();

            var _EXTRANET = new SuperMap.RealEstate.ExchangeData.Business.EXTRANET(transaction);
            _EXTRANET.EXTRANET_ID = EXTRANETId;
            if (_EXTRANET.Select())
            {
                eXTRANET.EXTRANET_ID = _EXTRANET.EXTRANET_ID;
                eXTRANET.SERVERPART_ID = _EXTRANET.SERVERPART_ID;
                eXTRANET.EXTRANET_IP = _EXTRANET.EXTRANET_IP;
                eXTRANET.VIDEOIP = _EXTRANET.VIDEOIP;
                eXTRANET.VIDEOPORT = _EXTRANET.VIDEOPORT;
                eXTRANET.LOGUSERNAME = _EXTRANET.LOGUSERNAME;
                eXTRANET.LOGPASSWORD = _EXTRANET.LOGPASSWORD;
                eXTRANET.LOGINPORT = _EXTRANET.LOGINPORT;
            }
            return eXTRANET;
        }

        /// <summary>
        /// 新增、修改运算商加密信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="extranetModel"></param>
        /// <returns></returns>
        public static bool SynchroEXTRANET(Transaction transaction, EXTRANETModel extranetModel)
        {
            bool result = true;
            var _EXTRANET = new SuperMap.RealEstate.ExchangeData.Business.EXTRANET(transaction);
            // A model with an id can only update. If Select finds no row with that id, nothing is
            // written and false is returned; no insert happens.
            if (extranetModel.EXTRANET_ID.HasValue)
            {
                _EXTRANET.EXTRANET_ID = extranetModel.EXTRANET_ID;
                if (_EXTRANET.Select())
                {
                    SynchroModelToObject(_EXTRANET, extranetModel);
                    _EXTRANET.Update();
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                SynchroModelToObject(_EXTRANET, extranetModel);
                _EXTRANET.Insert();
                // The key assigned by Insert is copied back into the caller's model, so the caller
                // learns the new row id.
                extranetModel.EXTRANET_ID = _EXTRANET.EXTRANET_ID;
            }
            return result;
        }

        /// <summary>
        /// Model到对象赋值
        /// </summary>
        /// <param name="_EXTRANET"></param>
        /// <param name="extranetModel"></param>
        public static void SynchroModelToObject(SuperMap.RealEstate.ExchangeData.Business.EXTRANET _EXTRANET, EXTRANETModel extranetModel)
        {
            // Copies every column except EXTRANET_ID. The key stays whatever the object already
            // holds: the caller's id on update, or the one Insert assigns.
            _EXTRANET.SERVERPART_ID = extranetModel.SERVERPART_ID;
            _EXTRANET.EXTRANET_IP = extranetModel.EXTRANET_IP;
            _EXTRANET.VIDEOIP = extranetModel.VIDEOIP;
            _EXTRANET.VIDEOPORT = extranetModel.VIDEOPORT;
            _EXTRANET.LOGUSERNAME = extranetModel.LOGUSERNAME;
            _EXTRANET.LOGPASSWORD = extranetModel.LOGPASSWORD;
            _EXTRANET.LOGINPORT = extranetModel.LOGINPORT;
        }

        /// <summary>
        /// 删除运算商加密信息-物理删除
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="EXTRANETId"></param>
        /// <returns></returns>
        public static bool DeleteEXTRANET(Transaction transaction, int? EXTRANETId)
        {
            bool result = true;
            // A null id, or an id with no matching row, deletes nothing. The method returns true
            // on every path, so the result does not show whether a row was removed.
            if (EXTRANETId.HasValue)
            {
                var _EXTRANET = new SuperMap.RealEstate.ExchangeData.Business.EXTRANET(transaction);
                _EXTRANET.EXTRANET_ID = EXTRANETId;
                if (_EXTRANET.Select())
                {
                    _EXTRANET.Delete();
                }
            }
            return result;
        }
    }
}
