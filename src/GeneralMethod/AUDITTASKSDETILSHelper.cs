/*
 * Lists, reads, saves and soft-deletes audit task detail records through the AUDITTASKSDETILS
 * business object, using the transaction passed in to each call. The list method loads rows that
 * match a WHERE clause built from the search parameters. It then filters them by a keyword in
 * memory, sorts, counts and pages them, and maps each row to a model through BindDataRowToModel.
 * Save and delete both Select by ID on a new business object before writing back. Deleting only
 * sets ISVALID to 0 and updates the row, so the row stays in the table.
 */
using HZQR.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Stateless static helpers; no data is shared between calls except through the transaction and
    /// the database.
    /// </summary>
    public class AUDITTASKSDETILSHelper
    {

        /// <summary>
        /// 获取数据库中所有信息
        /// </summary>
        /// <returns>模型数据集</returns>
        public static List<Model.AUDITTASKSDETILSModel> GetAUDITTASKSDETILSList(SuperMap.RealEstate.ServiceModel.Transaction transaction, ref int TotalCount, Model.SearchModel<Model.AUDITTASKSDETILSModel> searchModel)
        {
            // Filters in two stages: first in SQL through FillDataTable, then in memory through
            // the DataView. TotalCount gets the full filtered count, and the returned list holds
            // only one page.
            List<Model.AUDITTASKSDETILSModel> audittasksdetilsList = new List<Model.AUDITTASKSDETILSModel>();

            //处理在列表里作为条件查询的字符串
            string queryConditions = "";
            string keyWordQuery = "";

            if (searchModel.SearchParameter != null)
            {
                // The WHERE keyword is added only when the built condition is non-empty, so a null
                // or empty search loads every row.
                queryConditions = OperationDataHelper<Model.AUDITTASKSDETILSModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "");
                if (queryConditions != "")
                {
                    queryConditions = "WHERE " + queryConditions;
                }
            }
            //获取所有数据
            SuperMap.RealEstate.HighWay.SellData.Business.AUDITTASKSDETILS AUDITTASKSDETILS = new SuperMap.RealEstate.HighWay.SellData.Business.AUDITTASKSDETILS(transaction);
            DataTable dtAUDITTASKSDETILS = AUDITTASKSDETILS.FillDataTable(queryConditions);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))//对结果进行筛选
            {
                // Key is a comma-separated list of column names and Value is the text searched for
                // in each of them.
                string[] arrstr = searchModel.keyWord.Key.Split(',');
                foreach (string str in arrstr)
                {
                    // Joins one LIKE test per column with "or". For example, Key
                    // "STAFF_NAME,AUDITTASKS_DESC" and Value "ab'c" give STAFF_NAME like '%ab''c%'
                    // or AUDITTASKS_DESC like '%ab''c%'. Doubling the quote keeps it inside the
                    // literal, and a null Value becomes an empty string, which matches any
                    // non-null text.
                    keyWordQuery = keyWordQuery + (keyWordQuery == "" ? "" : " or ") + str + " like '%" + (searchModel.keyWord.Value + "").Replace("'", "''") + "%'";
                }
            }
            if (keyWordQuery != "")
            {
                dtAUDITTASKSDETILS.DefaultView.RowFilter = keyWordQuery;
            }
            // Sorting must come before ToTable, because ToTable copies the view in its filtered
            // and sorted order and paging then slices that order.
            dtAUDITTASKSDETILS.DefaultView.Sort = searchModel.SortStr;
            dtAUDITTASKSDETILS = dtAUDITTASKSDETILS.DefaultView.ToTable();
            // The count is read after filtering but before paging, so it is the number of all
            // matching rows and not the size of one page.
            TotalCount = dtAUDITTASKSDETILS.Rows.Count;
            dtAUDITTASKSDETILS = CommonHelper.GetDataTableWithPageSize(dtAUDITTASKSDETILS, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drAUDITTASKSDETILS in dtAUDITTASKSDETILS.Rows)
            {
                Model.AUDITTASKSDETILSModel audittasksdetilsModel = new Model.AUDITTASKSDETILSModel();
                // Each row gets its own new model, so no values carry over from the previous row.
                BindDataRowToModel(drAUDITTASKSDETILS, audittasksdetilsModel);
                audittasksdetilsList.Add(audittasksdetilsModel);
            }
            return audittasksdetilsList;
        }


        /// <summary>
        /// 将DataRow的数据绑定到模型
        /// </summary>
        public static void BindDataRowToModel(DataRow drAUDITTASKSDETILS, Model.AUDITTASKSDETILSModel audittasksdetilsModel)
        {

            // Numeric and date columns are parsed only when their text is non-empty. A DBNull
            // gives "" from ToString, so that model property keeps its default. Every column read
            // here must exist in the table, or the DataRow indexer throws.
            if (drAUDITTASKSDETILS["AUDITTASKSDETILS_ID"].ToString() != "")
            {
                audittasksdetilsModel.AUDITTASKSDETILS_ID = drAUDITTASKSDETILS["AUDITTASKSDETILS_ID"].TryParseToInt(0);
            }
            if (drAUDITTASKSDETILS["AUDITTASKS_ID"].ToString() != "")
            {
                audittasksdetilsModel.AUDITTASKS_ID = drAUDITTASKSDETILS["AUDITTASKS_ID"].TryParseToInt(0);
            }
            if (drAUDITTASKSDETILS["STRATTIME"].ToString() != "")
            {
                audittasksdetilsModel.STRATTIME = drAUDITTASKSDETILS["STRATTIME"].TryParseToInt(0);
            }
            if (drAUDITTASKSDETILS["ENDTIME"].ToString() != "")
            {
                audittasksdetilsModel.ENDTIME = drAUDITTASKSDETILS["ENDTIME"].TryParseToInt(0);
            }
            if (drAUDITTASKSDETILS["OPERATE_DATE"].ToString() != "")
            {
                audittasksdetilsModel.OPERATE_DATE = drAUDITTASKSDETILS["OPERATE_DATE"].TryParseToDateTime();
            }
            if (drAUDITTASKSDETILS["STAFF_ID"].ToString() != "")
            {
                audittasksdetilsModel.STAFF_ID = drAUDITTASKSDETILS["STAFF_ID"].TryParseToInt(0);
            }
            // Text columns are copied without a check, so a DBNull becomes an empty string and not
            // null.
            audittasksdetilsModel.STAFF_NAME = drAUDITTASKSDETILS["STAFF_NAME"].ToString();
            audittasksdetilsModel.AUDITTASKS_DESC = drAUDITTASKSDETILS["AUDITTASKS_DESC"].ToString();
            if (drAUDITTASKSDETILS["ISVALID"].ToString() != "")
            {
                audittasksdetilsModel.ISVALID = drAUDITTASKSDETILS["ISVALID"].TryParseToShort(0);
            }
            audittasksdetilsModel.CHECKACCOUNT_CODE = drAUDITTASKSDETILS["CHECKACCOUNT_CODE"].ToString();
        }

        /// <summary>
        /// 获取指定ID的明细模型
        /// </summary>
        /// <param name="AUDITTASKSDETILSId">明细ID</param>
        /// <returns></returns>
        public static Model.AUDITTASKSDETILSModel GetAUDITTASKSDETILSDetail(SuperMap.RealEstate.ServiceModel.Transaction transaction, int AUDITTASKSDETILSId)
        {
            // When no row matches, the caller gets this unfilled model and not null.
            Model.AUDITTASKSDETILSModel AUDITTASKSDETILSModel = new Model.AUDITTASKSDETILSModel();

            SuperMap.RealEstate.HighWay.SellData.Business.AUDITTASKSDETILS AUDITTASKSDETILS = new SuperMap.RealEstate.HighWay.SellData.Business.AUDITTASKSDETILS(transaction);
            AUDITTASKSDETILS.AUDITTASKSDETILS_ID = AUDITTASKSDETILSId;
            // Select loads the record for the ID set just above and reports whether it was found.
            // The fields are copied only in that case.
            if (AUDITTASKSDETILS.Select())
            {
                AUDITTASKSDETILSModel.AUDITTASKSDETILS_ID = AUDITTASKSDETILS.AUDITTASKSDETILS_ID;
                AUDITTASKSDETILSModel.AUDITTASKS_ID = AUDITTASKSDETILS.AUDITTASKS_ID;
                AUDITTASKSDETILSModel.STRATTIME = AUDITTASKSDETILS.STRATTIME;
                AUDITTASKSDETILSModel.ENDTIME = AUDITTASKSDETILS.ENDTIME;
                AUDITTASKSDETILSModel.OPERATE_DATE = AUDITTASKSDETILS.OPERATE_DATE;
                AUDITTASKSDETILSModel.STAFF_ID = AUDITTASKSDETILS.STAFF_ID;
                AUDITTASKSDETILSModel.STAFF_NAME = AUDITTASKSDETILS.STAFF_NAME;
                AUDITTASKSDETILSModel.AUDITTASKS_DESC = AUDITTASKSDETILS.AUDITTASKS_DESC;
                AUDITTASKSDETILSModel.ISVALID = AUDITTASKSDETILS.ISVALID;
                AUDITTASKSDETILSModel.CHECKACCOUNT_CODE = AUDITTASKSDETILS.CHECKACCOUNT_CODE;
            }
            return AUDITTASKSDETILSModel;
        }

        /// <summary>
        /// 同步模型到数据库
        /// </summary>
        /// <param name="audittasksdetilsModel">同页面关联的模型</param>
        /// <returns>同步是否成功</returns>
        public static bool SynchroAUDITTASKSDETILS(SuperMap.RealEstate.ServiceModel.Transaction transaction, Model.AUDITTASKSDETILSModel audittasksdetilsModel)
        {
            // The flag turns false only when an ID is given but Select finds no row. The insert
            // branch keeps it true.
            bool isSuccessed = true;
            SuperMap.RealEstate.HighWay.SellData.Business.AUDITTASKSDETILS AUDITTASKSDETILS = new SuperMap.RealEstate.HighWay.SellData.Business.AUDITTASKSDETILS(transaction);
            // A non-null ID means an existing record to update, and a null ID means a new record
            // to insert.
            if (audittasksdetilsModel.AUDITTASKSDETILS_ID != null)//判断是修改还是新增 修改情况下
            {
                AUDITTASKSDETILS.AUDITTASKSDETILS_ID = audittasksdetilsModel.AUDITTASKSDETILS_ID; //将ID赋值
                // Select runs before the field copy, so fields loaded from the stored row that
                // SynchroModelToObject does not touch keep their stored values on Update.
                if (AUDITTASKSDETILS.Select())
                {
                    SynchroModelToObject(AUDITTASKSDETILS, audittasksdetilsModel);
                    AUDITTASKSDETILS.Update();
                }
                else
                {
                    isSuccessed = false;
                }

            }
            else
            {
                // The ID is never assigned on this path, so Insert works from the copied fields
                // alone.
                SynchroModelToObject(AUDITTASKSDETILS, audittasksdetilsModel);
                AUDITTASKSDETILS.Insert();
            }
            return isSuccessed;
        }

        /// <summary>
        /// 将模型同步到对象
        /// </summary>
        /// <param name="_AUDITTASKSDETILS">调用业务</param>
        /// <param name="audittasksdetilsModel">同页面关联的模型</param>
        public static void SynchroModelToObject(SuperMap.RealEstate.HighWay.SellData.Business.AUDITTASKSDETILS _AUDITTASKSDETILS, Model.AUDITTASKSDETILSModel audittasksdetilsModel)
        {
            // Every field except AUDITTASKSDETILS_ID is copied, including nulls. The target row is
            // therefore chosen only by whatever ID the caller set on the business object
            // beforehand.
            _AUDITTASKSDETILS.AUDITTASKS_ID = audittasksdetilsModel.AUDITTASKS_ID;
            _AUDITTASKSDETILS.STRATTIME = audittasksdetilsModel.STRATTIME;
            _AUDITTASKSDETILS.ENDTIME = audittasksdetilsModel.ENDTIME;
            _AUDITTASKSDETILS.OPERATE_DATE = audittasksdetilsModel.OPERATE_DATE;
            _AUDITTASKSDETILS.STAFF_ID = audittasksdetilsModel.STAFF_ID;
            _AUDITTASKSDETILS.STAFF_NAME = audittasksdetilsModel.STAFF_NAME;
            _AUDITTASKSDETILS.AUDITTASKS_DESC = audittasksdetilsModel.AUDITTASKS_DESC;
            _AUDITTASKSDETILS.ISVALID = audittasksdetilsModel.ISVALID;
            _AUDITTASKSDETILS.CHECKACCOUNT_CODE = audittasksdetilsModel.CHECKACCOUNT_CODE;
        }

        /// <summary>
        /// 删除指定ID的模型
        /// </summary>
        /// <param name="AUDITTASKSDETILSId">要删除AUDITTASKSDETILS管理ID</param>
        /// <returns>返回是否删除成功</returns>
        public static bool DeleteAUDITTASKSDETILS(SuperMap.RealEstate.ServiceModel.Transaction transaction, int? AUDITTASKSDETILSId)
        {
            // Returns false for a null ID or an ID with no matching row; otherwise it returns the
            // result of Update.
            bool isSuccessed = false;
            if (AUDITTASKSDETILSId != null)
            {
                SuperMap.RealEstate.HighWay.SellData.Business.AUDITTASKSDETILS AUDITTASKSDETILS = new SuperMap.RealEstate.HighWay.SellData.Business.AUDITTASKSDETILS(transaction);
                AUDITTASKSDETILS.AUDITTASKSDETILS_ID = AUDITTASKSDETILSId;
                if (AUDITTASKSDETILS.Select())
                {
                    // A soft delete: the row is kept and marked with ISVALID 0, so it can still be
                    // found by ID afterwards.
                    AUDITTASKSDETILS.ISVALID = 0;
                    isSuccessed = AUDITTASKSDETILS.Update();
                }
            }
            return isSuccessed;
        }
    }
}
