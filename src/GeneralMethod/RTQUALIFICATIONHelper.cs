/*
 * Reads and writes RTQUALIFICATION rows (QUALIFICATION_ID, TABLE_ID, TABLE_NAME, OPERATE_DATE,
 * STAFF_ID, STAFF_NAME) through the merchant business object of the same name, and each method
 * builds that object on the caller's transaction. The list method runs a pipeline: it filters in
 * the store, filters by keyword in memory, sorts, counts and pages, then turns each remaining row
 * into a model with BindDataRowToModel. The detail, sync and delete methods each set
 * RTQUALIFICATION_ID and call Select first. Sync then copies the non-key fields with
 * SynchroModelToObject and either updates the row or inserts a new one.
 */
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Newtonsoft.Json;
using HZQR.Common;
using SuperMap.RealEstate.Enums;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 资质关联列表(公共方法类)
    /// </summary>
    public class RTQUALIFICATIONHelper
    {
        #region 获取资质关联列表数据
        /// <summary>
        /// 分页获取资质关联列表数据
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="TotalCount">总条数</param>
        /// <param name="searchModel">查询条件</param>
        /// <returns></returns>
        public static List<RTQUALIFICATIONModel> GetRTQUALIFICATIONList(Transaction transaction, ref int TotalCount, SearchModel<RTQUALIFICATIONModel> searchModel)
        {
            // Returned empty, never null, when nothing is left on the requested page.
            List<RTQUALIFICATIONModel> listRTQUALIFICATION = new List<RTQUALIFICATIONModel>();
            string strwhere = "";
            string searchstrwhere = "";
            //搜索条件
            if (searchModel.SearchParameter != null)
            {
                // GetWhereSQL turns the search model into criteria for FillDataTable, and a blank
                // result means the store is queried without a WHERE clause.
                strwhere = OperationDataHelper<RTQUALIFICATIONModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (strwhere != "")
                {
                    strwhere = "WHERE " + strwhere;
                }
            }
            //获取items列表
            SuperMap.RealEstate.Coop.Merchant.Business.RTQUALIFICATION _RTQUALIFICATION = new SuperMap.RealEstate.Coop.Merchant.Business.RTQUALIFICATION(transaction);
            // Every row matching strwhere is loaded here, and keyword matching, sorting and paging
            // are then done on this DataTable in memory, not in the database.
            DataTable datatableRTQUALIFICATION = _RTQUALIFICATION.FillDataTable(strwhere);            
            //检索条件
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] keys = searchModel.keyWord.Key.Split(',');
                // Doubling single quotes turns a value such as a'b into a''b, so the quote stays
                // literal in the filter expression, and a null value becomes empty and matches
                // everything.
                string keyValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                foreach (string s in keys)
                {
                    // Column names are joined with or, so Key "TABLE_NAME,STAFF_NAME" with Value
                    // "a" gives TABLE_NAME like '%a%' or STAFF_NAME like '%a%'.
                    searchstrwhere += (searchstrwhere == "" ? "" : " or ") + s + " like '%" + keyValue + "%'";
                }
            }
            //筛选内容
            if (searchstrwhere != "")
            {
                // Left unset when there is no keyword, so the view then shows every filled row.
                datatableRTQUALIFICATION.DefaultView.RowFilter = searchstrwhere;
            }
            datatableRTQUALIFICATION.DefaultView.Sort = searchModel.SortStr;
            // Materialises the view so that the row count and paging both use the filtered and
            // sorted rows.
            datatableRTQUALIFICATION = datatableRTQUALIFICATION.DefaultView.ToTable();
            // Counts every match before paging, which lets callers compute page totals while
            // receiving a single page.
            TotalCount = datatableRTQUALIFICATION.Rows.Count;
            datatableRTQUALIFICATION = CommonHelper.GetDataTableWithPageSize(datatableRTQUALIFICATION, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drRTQUALIFICATION in datatableRTQUALIFICATION.Rows)
            {
                RTQUALIFICATIONModel rtqualificationModel = new RTQUALIFICATIONModel();
                // Column-to-property conversion lives in BindDataRowToModel, so a change to the
                // row layout belongs there.
                BindDataRowToModel(drRTQUALIFICATION, rtqualificationModel);
                listRTQUALIFICATION.Add(rtqualificationModel);
            }
            return listRTQUALIFICATION;
        }
        #endregion

        #region 数据对象解析
        /// <summary>
        /// 资质变更历史关系表
        /// </summary>
        /// <param name="drRTQUALIFICATION"></param>
        /// <param name="rtqualificationModel"></param>
        public static void BindDataRowToModel(DataRow drRTQUALIFICATION,RTQUALIFICATIONModel rtqualificationModel)
        {
            // DBNull.ToString() returns an empty string, so each of these checks leaves its
            // property unassigned for a null or blank cell instead of parsing it.
            if (drRTQUALIFICATION["RTQUALIFICATION_ID"].ToString()!="")
            {
                rtqualificationModel.RTQUALIFICATION_ID =drRTQUALIFICATION["RTQUALIFICATION_ID"].TryParseToInt(0);
            }
            if (drRTQUALIFICATION["QUALIFICATION_ID"].ToString()!="")
            {
                rtqualificationModel.QUALIFICATION_ID =drRTQUALIFICATION["QUALIFICATION_ID"].TryParseToInt(0);
            }
            if (drRTQUALIFICATION["TABLE_ID"].ToString()!="")
            {
                rtqualificationModel.TABLE_ID =drRTQUALIFICATION["TABLE_ID"].TryParseToInt(0);
            }
            // Text columns are copied without a check, so a DBNull cell becomes an empty string
            // rather than null.
            rtqualificationModel.TABLE_NAME =drRTQUALIFICATION["TABLE_NAME"].ToString();
            if (drRTQUALIFICATION["OPERATE_DATE"].ToString()!="")
            {
                rtqualificationModel.OPERATE_DATE =drRTQUALIFICATION["OPERATE_DATE"].TryParseToDateTime();
            }
            if (drRTQUALIFICATION["STAFF_ID"].ToString()!="")
            {
                rtqualificationModel.STAFF_ID =drRTQUALIFICATION["STAFF_ID"].TryParseToInt(0);
            }
            rtqualificationModel.STAFF_NAME =drRTQUALIFICATION["STAFF_NAME"].ToString();
        }
        #endregion
        #region 获取资质关联列表项信息
        /// <summary>
        /// 获取资质关联列表项信息
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="RTQUALIFICATIONId">资质关联详细表ID</param>
        /// <returns></returns>
        public static RTQUALIFICATIONModel GetRTQUALIFICATIONDetail(Transaction transaction, int RTQUALIFICATIONId)
        {
            // Returned unchanged when Select misses, so an unknown ID yields a model with no
            // fields loaded rather than null.
            RTQUALIFICATIONModel rtqualificationModel = new RTQUALIFICATIONModel();
            SuperMap.RealEstate.Coop.Merchant.Business.RTQUALIFICATION _RTQUALIFICATION = new SuperMap.RealEstate.Coop.Merchant.Business.RTQUALIFICATION(transaction);
            _RTQUALIFICATION.RTQUALIFICATION_ID = RTQUALIFICATIONId;
            // Select reads the row for the key set just above and fills the object's properties
            // that are copied below.
            if (_RTQUALIFICATION.Select())
            {
                rtqualificationModel.RTQUALIFICATION_ID = _RTQUALIFICATION.RTQUALIFICATION_ID;
                rtqualificationModel.QUALIFICATION_ID = _RTQUALIFICATION.QUALIFICATION_ID;
                rtqualificationModel.TABLE_ID = _RTQUALIFICATION.TABLE_ID;
                rtqualificationModel.TABLE_NAME = _RTQUALIFICATION.TABLE_NAME;
                rtqualificationModel.OPERATE_DATE = _RTQUALIFICATION.OPERATE_DATE;
                rtqualificationModel.STAFF_ID = _RTQUALIFICATION.STAFF_ID;
                rtqualificationModel.STAFF_NAME = _RTQUALIFICATION.STAFF_NAME;
            }
            return rtqualificationModel;
        }
        #endregion

        #region 同步资质关联列表项数据
        /// <summary>
        /// 同步资质关联列表项数据
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="rtqualificationModel">资质关联列表项对象</param>
        /// <returns></returns>
        public static bool SynchroRTQUALIFICATION(Transaction transaction, RTQUALIFICATIONModel rtqualificationModel)
        {
            bool result = true;
            SuperMap.RealEstate.Coop.Merchant.Business.RTQUALIFICATION _RTQUALIFICATION = new SuperMap.RealEstate.Coop.Merchant.Business.RTQUALIFICATION(transaction);
            // A null key inserts a new row, while a non-null key updates the existing row, or
            // returns false if there is none.
            if (rtqualificationModel.RTQUALIFICATION_ID != null)
            {
                _RTQUALIFICATION.RTQUALIFICATION_ID = rtqualificationModel.RTQUALIFICATION_ID;
                // Loading first means the update starts from the stored row, and an ID with no row
                // is caught here before anything is written.
                if (_RTQUALIFICATION.Select())
                {
                    SynchroModelToObject(_RTQUALIFICATION, rtqualificationModel);
                    _RTQUALIFICATION.Update();
                }
                else
                {
                    // Nothing is written for an unknown key, and the caller learns this only from
                    // the false result.
                    result = false;
                }
            }
            else
            {
                // This method never assigns RTQUALIFICATION_ID before Insert, because
                // SynchroModelToObject does not copy the key.
                SynchroModelToObject(_RTQUALIFICATION, rtqualificationModel);
                _RTQUALIFICATION.Insert();
            }
            return result;
        }
        #endregion

        #region 数据对象映射
        /// <summary>
        /// 数据对象映射
        /// </summary>
        /// <param name="_RTQUALIFICATION">资质关联列表项对象</param>
        /// <param name="rtqualificationModel">资质关联列表项Model</param>
        public static void SynchroModelToObject(SuperMap.RealEstate.Coop.Merchant.Business.RTQUALIFICATION _RTQUALIFICATION, RTQUALIFICATIONModel rtqualificationModel)
        {
            // Copies six fields and leaves RTQUALIFICATION_ID as already set on the object, so an
            // update cannot move the record to another key.
            _RTQUALIFICATION.QUALIFICATION_ID = rtqualificationModel.QUALIFICATION_ID;
            _RTQUALIFICATION.TABLE_ID = rtqualificationModel.TABLE_ID;
            _RTQUALIFICATION.TABLE_NAME = rtqualificationModel.TABLE_NAME;
            _RTQUALIFICATION.OPERATE_DATE = rtqualificationModel.OPERATE_DATE;
            _RTQUALIFICATION.STAFF_ID = rtqualificationModel.STAFF_ID;
            _RTQUALIFICATION.STAFF_NAME = rtqualificationModel.STAFF_NAME;
        }
        #endregion

        #region 删除资质变更-关系表数据
        /// <summary>
        /// 删除资质变更-关系表数据
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="RTQUALIFICATIONId">资质关联详细表ID</param>
        /// <returns></returns>
        public static bool DeleteRTQUALIFICATION(Transaction transaction, int? RTQUALIFICATIONId)
        {
            bool result = true;
            // A null ID is ignored, and a non-null ID is deleted only if Select finds its row.
            if (RTQUALIFICATIONId != null)
            {
                SuperMap.RealEstate.Coop.Merchant.Business.RTQUALIFICATION _RTQUALIFICATION = new SuperMap.RealEstate.Coop.Merchant.Business.RTQUALIFICATION(transaction);
                _RTQUALIFICATION.RTQUALIFICATION_ID = RTQUALIFICATIONId;
                if (_RTQUALIFICATION.Select())
                {
                    _RTQUALIFICATION.Delete();
                }
            }
            // Every path returns true, so a missing row or a null ID is not reported as a failure.
            return result;
        }
        #endregion
    }
}
