/*
 * Reads and writes RTCUSTOMTYPE records (CUSTOMTYPE_ID, COMMODITY_BUSINESS_ID, OPERATE_DATE)
 * through the storage business object of the same name, and each method builds that object on the
 * caller's transaction. The list method sends structured conditions to the store, then filters by
 * keyword in memory, sorts, counts and pages the rows before mapping them to models. The detail,
 * sync and delete methods each set RTCUSTOMTYPE_ID and call Select before reading, updating or
 * deleting a row. SynchroModelToObject is the shared step that copies the model's non-key fields
 * onto the business object before Update or Insert.
 */
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 预约关联列表(公共方法类)
    /// </summary>
    public class RTCUSTOMTYPEHelper
    {
        #region 分页获取预约关联列表数据
        /// <summary>
        /// 分页获取预约关联列表数据
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="TotalCount">总条数</param>
        /// <param name="searchModel">查询条件</param>
        /// <returns></returns>
        public static List<RTCUSTOMTYPEModel> GetRTCUSTOMTYPEList(Transaction transaction, ref int TotalCount, SearchModel<RTCUSTOMTYPEModel> searchModel)
        {
            // Stays empty, but is still returned rather than null, when the paged table holds no
            // rows.
            List<RTCUSTOMTYPEModel> listRTCUSTOMTYPE = new List<RTCUSTOMTYPEModel>();
            string strwhere = "";
            string searchstrwhere = "";
            //搜索条件
            if (searchModel.SearchParameter != null)
            {
                // Structured search conditions become SQL criteria, and WHERE is prefixed only
                // when some criteria came back, so an empty result means FillDataTable gets no
                // filter.
                strwhere = OperationDataHelper<RTCUSTOMTYPEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (strwhere != "")
                {
                    strwhere = "WHERE " + strwhere;
                }
            }
            //获取items列表
            SuperMap.RealEstate.HighWay.Storage.Business.RTCUSTOMTYPE _RTCUSTOMTYPE = new SuperMap.RealEstate.HighWay.Storage.Business.RTCUSTOMTYPE(transaction);
            // Loads every row matching strwhere, and the keyword search, sort and paging below all
            // work on this in-memory table.
            DataTable datatableRTCUSTOMTYPE = _RTCUSTOMTYPE.FillDataTable(strwhere);
            //检索条件
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key may name several columns separated by commas, and each one becomes its own
                // like test on the same value.
                string[] keys = searchModel.keyWord.Key.Split(',');
                // Single quotes in the value are doubled so they stay literal inside the RowFilter
                // expression, and a null value becomes empty, which turns each test into like
                // '%%'.
                string keyValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                foreach (string s in keys)
                {
                    // Example: Key "A,B" with Value "x'y" builds A like '%x''y%' or B like
                    // '%x''y%', so a row is kept if any listed column contains the value.
                    searchstrwhere += (searchstrwhere == "" ? "" : " or ") + s + " like '%" + keyValue + "%'";
                }
            }
            //筛选内容
            if (searchstrwhere != "")
            {
                datatableRTCUSTOMTYPE.DefaultView.RowFilter = searchstrwhere;
            }
            datatableRTCUSTOMTYPE.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies only the rows, in the order, that the view currently shows, so the
            // count and paging that follow see the filtered, sorted result rather than the raw
            // fill.
            datatableRTCUSTOMTYPE = datatableRTCUSTOMTYPE.DefaultView.ToTable();
            // TotalCount is taken before paging, so with 45 matching rows and a page size of 10 it
            // reports 45 while the returned list holds only that page's rows.
            TotalCount = datatableRTCUSTOMTYPE.Rows.Count;
            datatableRTCUSTOMTYPE = CommonHelper.GetDataTableWithPageSize(datatableRTCUSTOMTYPE, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drRTCUSTOMTYPE in datatableRTCUSTOMTYPE.Rows)
            {
                RTCUSTOMTYPEModel rtcustomtypeModel = new RTCUSTOMTYPEModel();
                // Each column is converted with the HZQR.Common parse extensions, TryParseToInt
                // with argument 0 or TryParseToDateTime, rather than by a direct cast.
                rtcustomtypeModel.RTCUSTOMTYPE_ID = drRTCUSTOMTYPE["RTCUSTOMTYPE_ID"].TryParseToInt(0);
                rtcustomtypeModel.CUSTOMTYPE_ID = drRTCUSTOMTYPE["CUSTOMTYPE_ID"].TryParseToInt(0);
                rtcustomtypeModel.COMMODITY_BUSINESS_ID = drRTCUSTOMTYPE["COMMODITY_BUSINESS_ID"].TryParseToInt(0);
                rtcustomtypeModel.OPERATE_DATE = drRTCUSTOMTYPE["OPERATE_DATE"].TryParseToDateTime();
                listRTCUSTOMTYPE.Add(rtcustomtypeModel);
            }
            return listRTCUSTOMTYPE;
        }
        #endregion

        #region 获取预约关联列表项信息
        /// <summary>
        /// 获取预约关联列表项信息
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="RTCUSTOMTYPEId">关联表主表ID</param>
        /// <returns></returns>
        public static RTCUSTOMTYPEModel GetRTCUSTOMTYPEDetail(Transaction transaction, int RTCUSTOMTYPEId)
        {
            // If Select finds no row, this model is returned with no properties loaded from the
            // store rather than null, so callers must inspect its fields to detect a miss.
            RTCUSTOMTYPEModel rtcustomtypeModel = new RTCUSTOMTYPEModel();
            SuperMap.RealEstate.HighWay.Storage.Business.RTCUSTOMTYPE _RTCUSTOMTYPE = new SuperMap.RealEstate.HighWay.Storage.Business.RTCUSTOMTYPE(transaction);
            // The key must be set before Select, because it is what Select uses to find the row it
            // loads into the object.
            _RTCUSTOMTYPE.RTCUSTOMTYPE_ID = RTCUSTOMTYPEId;
            if (_RTCUSTOMTYPE.Select())
            {
                rtcustomtypeModel.RTCUSTOMTYPE_ID = _RTCUSTOMTYPE.RTCUSTOMTYPE_ID;
                rtcustomtypeModel.CUSTOMTYPE_ID = _RTCUSTOMTYPE.CUSTOMTYPE_ID;
                rtcustomtypeModel.COMMODITY_BUSINESS_ID = _RTCUSTOMTYPE.COMMODITY_BUSINESS_ID;
                rtcustomtypeModel.OPERATE_DATE = _RTCUSTOMTYPE.OPERATE_DATE;
            }
            return rtcustomtypeModel;
        }
        #endregion

        #region 同步预约关联列表项数据
        /// <summary>
        /// 同步预约关联列表项数据
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="rtcustomtypeModel">预约关联列表项对象</param>
        /// <returns></returns>
        public static bool SynchroRTCUSTOMTYPE(Transaction transaction, RTCUSTOMTYPEModel rtcustomtypeModel)
        {
            bool result = true;
            SuperMap.RealEstate.HighWay.Storage.Business.RTCUSTOMTYPE _RTCUSTOMTYPE = new SuperMap.RealEstate.HighWay.Storage.Business.RTCUSTOMTYPE(transaction);
            // A null key means a new record and leads to Insert, while a non-null key must match a
            // row that already exists.
            if (rtcustomtypeModel.RTCUSTOMTYPE_ID != null)
            {
                _RTCUSTOMTYPE.RTCUSTOMTYPE_ID = rtcustomtypeModel.RTCUSTOMTYPE_ID;
                if (_RTCUSTOMTYPE.Select())
                {
                    // Select has loaded the stored row, so the copy overwrites only the three
                    // non-key fields and Update targets the key set above.
                    SynchroModelToObject(_RTCUSTOMTYPE, rtcustomtypeModel);
                    _RTCUSTOMTYPE.Update();
                }
                else
                {
                    // A key with no matching row writes nothing and reports false instead of
                    // inserting under that key.
                    result = false;
                }
            }
            else
            {
                SynchroModelToObject(_RTCUSTOMTYPE, rtcustomtypeModel);
                _RTCUSTOMTYPE.Insert();
            }
            // True after an insert or a found-and-updated row, and false only when the given key
            // was not found.
            return result;
        }
        #endregion

        #region 数据对象映射
        /// <summary>
        /// 数据对象映射
        /// </summary>
        /// <param name="_RTCUSTOMTYPE">预约关联列表项对象</param>
        /// <param name="rtcustomtypeModel">预约关联列表项Model</param>
        public static void SynchroModelToObject(SuperMap.RealEstate.HighWay.Storage.Business.RTCUSTOMTYPE _RTCUSTOMTYPE, RTCUSTOMTYPEModel rtcustomtypeModel)
        {
            // The key is not copied, so this mapping never changes which row the business object
            // refers to.
            _RTCUSTOMTYPE.CUSTOMTYPE_ID = rtcustomtypeModel.CUSTOMTYPE_ID;
            _RTCUSTOMTYPE.COMMODITY_BUSINESS_ID = rtcustomtypeModel.COMMODITY_BUSINESS_ID;
            _RTCUSTOMTYPE.OPERATE_DATE = rtcustomtypeModel.OPERATE_DATE;
        }
        #endregion

        #region 删除预约关联列表项数据
        /// <summary>
        /// 删除预约关联列表项数据
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="RTCUSTOMTYPEId">关联表主表ID</param>
        /// <returns></returns>
        public static bool DeleteRTCUSTOMTYPE(Transaction transaction, int? RTCUSTOMTYPEId)
        {
            bool result = true;
            // A null ID skips the lookup and the delete entirely.
            if (RTCUSTOMTYPEId != null)
            {
                SuperMap.RealEstate.HighWay.Storage.Business.RTCUSTOMTYPE _RTCUSTOMTYPE = new SuperMap.RealEstate.HighWay.Storage.Business.RTCUSTOMTYPE(transaction);
                _RTCUSTOMTYPE.RTCUSTOMTYPE_ID = RTCUSTOMTYPEId;
                if (_RTCUSTOMTYPE.Select())
                {
                    _RTCUSTOMTYPE.Delete();
                }
            }
            // result is never changed, so the method returns true whether the row was deleted, was
            // missing, or the ID was null.
            return result;
        }
        #endregion
    }
}
