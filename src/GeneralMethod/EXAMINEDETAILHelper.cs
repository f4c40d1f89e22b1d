/*
 * Lists, reads, saves and soft-deletes rows of HIGHWAY_STORAGE.T_EXAMINEDETAIL through a
 * data-access object opened on the caller's transaction. The list method builds an optional SQL
 * WHERE and loads the matching rows. It then applies a keyword filter, sort, count and paging in
 * memory and maps each row through BindDataRowToModel, which the detail lookup also uses. Saving
 * updates by id when the model carries one and inserts under a new sequence value when it does
 * not. Deleting sets EXAMINEDETAIL_STATE to 0 instead of removing the row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 高速公路管理考核表操作帮助
    /// </summary>
    public class EXAMINEDETAILHelper
    {
        /// <summary>
        /// 获取高速公路管理考核表列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<EXAMINEDETAILModel> GetEXAMINEDETAILList(Transaction transaction, ref int TotalCount, SearchModel<EXAMINEDETAILModel> searchModel)
        {
            List<EXAMINEDETAILModel> dtoList = new List<EXAMINEDETAILModel>();
            string condition = "";
            string keyWord = "";

            if (searchModel.SearchParameter != null)
            {
                // The WHERE prefix is added only when the helper returns non-empty text, so no
                // search parameters means the whole table is loaded.
                condition = OperationDataHelper<EXAMINEDETAILModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (condition != "")
                {
                    condition = " WHERE " + condition;
                }
            }

            SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST dalEXAMINEDETAIL = new SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction);
            // Every row matching the WHERE is loaded; filtering by keyword, sorting and paging
            // happen afterwards in memory.
            DataTable dt = dalEXAMINEDETAIL.ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_EXAMINEDETAIL" + condition, null);

            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (var w in searchModel.keyWord.Key.Split(','))
                {
                    // Each comma-separated column name in Key gets a LIKE term on Value, joined
                    // with OR; "EXAMINE_POSITION,EXAMINE_CONTENT" with "gate" gives
                    // "EXAMINE_POSITION like '%gate%' or EXAMINE_CONTENT like '%gate%'".
                    keyWord += (keyWord == "" ? "" : " or ") + w + " like '%" + searchModel.keyWord.Value?.Replace("'", "''") + "%'";
                }
            }

            if (keyWord != "")
            {
                dt.DefaultView.RowFilter = keyWord;
            }

            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();
            // TotalCount counts all filtered rows before paging, not the size of the page.
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex); //分页
            foreach (DataRow dr in dt.Rows)
            {
                EXAMINEDETAILModel model = new EXAMINEDETAILModel();
                BindDataRowToModel(dr, model);
                dtoList.Add(model);
            }
            return dtoList;
        }
        
        
        /// <summary>
        /// 绑定数据行到DTO对象
        /// </summary>
        /// <param name="drEXAMINEDETAIL"></param>
        /// <param name="examinedetailModel"></param>
        public static void BindDataRowToModel(DataRow drEXAMINEDETAIL, EXAMINEDETAILModel examinedetailModel)
        {
            // Id, state, score and date columns are parsed only when their text is non-empty, so a
            // database NULL leaves the model property unset instead of attempting a parse.
            if (drEXAMINEDETAIL["EXAMINEDETAIL_ID"].ToString() != "")
            {
                examinedetailModel.EXAMINEDETAIL_ID = drEXAMINEDETAIL["EXAMINEDETAIL_ID"].TryParseToInt();
            }
            if (drEXAMINEDETAIL["EXAMINE_ID"].ToString() != "")
            {
                examinedetailModel.EXAMINE_ID = drEXAMINEDETAIL["EXAMINE_ID"].TryParseToInt();
            }
            // Text columns use ToString, so a NULL becomes an empty string.
            examinedetailModel.EXAMINE_POSITION = drEXAMINEDETAIL["EXAMINE_POSITION"].ToString();
            examinedetailModel.EXAMINE_CONTENT = drEXAMINEDETAIL["EXAMINE_CONTENT"].ToString();
            if (drEXAMINEDETAIL["DEDUCTION_SCORE"].ToString() != "")
            {
                examinedetailModel.DEDUCTION_SCORE = drEXAMINEDETAIL["DEDUCTION_SCORE"].TryParseToDouble();
            }
            examinedetailModel.DEDUCTION_REASON = drEXAMINEDETAIL["DEDUCTION_REASON"].ToString();
            examinedetailModel.EXAMINEDETAIL_URL = drEXAMINEDETAIL["EXAMINEDETAIL_URL"].ToString();
            examinedetailModel.EXAMINEDEAL_URL = drEXAMINEDETAIL["EXAMINEDEAL_URL"].ToString();
            if (drEXAMINEDETAIL["EXAMINEDETAIL_STATE"].ToString() != "")
            {
                // The state column is read as a short; DeleteEXAMINEDETAIL marks rows by writing 0
                // into it.
                examinedetailModel.EXAMINEDETAIL_STATE = drEXAMINEDETAIL["EXAMINEDETAIL_STATE"].TryParseToShort();
            }
            if (drEXAMINEDETAIL["EXAMINEDETAIL_OPERATEDATE"].ToString() != "")
            {
                examinedetailModel.EXAMINEDETAIL_OPERATEDATE = drEXAMINEDETAIL["EXAMINEDETAIL_OPERATEDATE"].TryParseToDateTime();
            }
            examinedetailModel.EXAMINEDETAIL_DESC = drEXAMINEDETAIL["EXAMINEDETAIL_DESC"].ToString();
        }
        
        /// <summary>
        /// 获取高速公路管理考核表信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="EXAMINEDETAILId"></param>
        /// <returns></returns>
        public static EXAMINEDETAILModel GetEXAMINEDETAILDetail(Transaction transaction, int EXAMINEDETAILId)
        {
            // An unfilled model is returned when no row has the id, never null.
            EXAMINEDETAILModel examinedetailModel = new EXAMINEDETAILModel();
            string condition = "WHERE EXAMINEDETAIL_ID = " + EXAMINEDETAILId.ToString();
            SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST dalEXAMINEDETAIL = new SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction);
            DataTable dt = dalEXAMINEDETAIL.ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_EXAMINEDETAIL " + condition, null);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], examinedetailModel);
            }
            return examinedetailModel;
        }

        /// <summary>
        /// 同步高速公路管理考核表信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="examinedetailModel"></param>
        /// <returns></returns>
        public static bool SynchroEXAMINEDETAIL(Transaction transaction, EXAMINEDETAILModel examinedetailModel)
        {
            // The row count of the final statement is not checked; true is returned once it runs.
            bool synchroSign = true;
            string sql;
            List<string> removeFieldList = new List<string>();
            Dictionary<string, string> dicPrimaryKeys = new Dictionary<string, string>();
            string tableName = "HIGHWAY_STORAGE.T_EXAMINEDETAIL";
            string priKey = "EXAMINEDETAIL_ID";
            string seqName = "SEQ_EXAMINEDETAIL";
            SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST dalEXAMINEDETAIL = new SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction);
            // A model with an id is treated as an update, and the row must already exist: an
            // unknown id returns false with nothing written.
            if (examinedetailModel.EXAMINEDETAIL_ID != null)
            {
                string strWhere = " WHERE EXAMINEDETAIL_ID = " + examinedetailModel.EXAMINEDETAIL_ID.ToString();
                if (dalEXAMINEDETAIL.ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_EXAMINEDETAIL" + strWhere, null).Rows.Count > 0)
                {
                    sql = OperationDataHelper<EXAMINEDETAILModel>.GetTableExcuteSQL(examinedetailModel, 1, tableName, priKey, seqName, dicPrimaryKeys, removeFieldList, strWhere);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // A new key is drawn from the sequence with NEXTVAL FROM DUAL and stored in the
                // model before the insert SQL is built, so the caller's model carries the new id
                // afterwards.
                DataTable dtId = dalEXAMINEDETAIL.ExecuteDataTable("SELECT " + seqName + ".NEXTVAL FROM DUAL", null);
                examinedetailModel.EXAMINEDETAIL_ID = dtId.Rows[0][0].TryParseToInt();
                sql = OperationDataHelper<EXAMINEDETAILModel>.GetTableExcuteSQL(examinedetailModel, 0, tableName, priKey, seqName, dicPrimaryKeys, removeFieldList);
            }
            // The statement runs on the caller's transaction; no commit is made here.
            dalEXAMINEDETAIL.ExecuteNonQuery(sql, null);
            return synchroSign;
        }

        /// <summary>
        /// 删除高速公路管理考核表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="EXAMINEDETAILId"></param>
        /// <returns></returns>
        public static bool DeleteEXAMINEDETAIL(Transaction transaction, int? EXAMINEDETAILId)
        {
            bool deleteSign = false;
            // A null id returns false without any query.
            if (EXAMINEDETAILId != null)
            {
                // Soft delete: the row stays in the table with state 0, so list queries still
                // return it unless their search parameters filter on EXAMINEDETAIL_STATE.
                string sql = "UPDATE HIGHWAY_STORAGE.T_EXAMINEDETAIL SET EXAMINEDETAIL_STATE = 0 WHERE EXAMINEDETAIL_ID = " + EXAMINEDETAILId;
                SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST dalEXAMINEDETAIL = new SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction);
                // True only when at least one row was updated, so an id with no row gives false.
                if (dalEXAMINEDETAIL.ExecuteNonQuery(sql, null) > 0)
                {
                    deleteSign = true;
                }
            }
            return deleteSign;
        }
    }
}
