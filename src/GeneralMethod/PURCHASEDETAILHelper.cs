/*
 * Reads, writes and soft-deletes rows of SELLER_STORAGE.T_PURCHASEDETAIL through SELLERPROINST
 * objects built on the caller's Transaction. The list query builds an optional WHERE clause and
 * loads the matching rows. It then filters, sorts and pages them in memory, maps each row with
 * BindDataRowToModel and attaches the newest image URL. The detail lookup reuses the same mapper
 * for one row. Sync updates an existing row by id, or draws a new id from a sequence and inserts.
 * Delete sets the state column to 0 instead of removing the row, and no method here commits or
 * rolls back the transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Seller.Storage.Business;
using System.Data;
using GARNETO.Common;
using AlsaRen.Common.Model;
using AlsaRen.Common.GeneralMethod.Seller;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// PURCHASEDETAIL操作
    /// </summary>
    public class PURCHASEDETAILHelper
    {
        #region 获取PURCHASEDETAIL列表
        /// <summary>
        /// 获取PURCHASEDETAIL列表
        /// </summary>
        /// <param name="transaction">操作事务</param>
        /// <param name="TotalCount">总记录数</param>
        /// <param name="searchModel">查询条件</param>
        public static List<PURCHASEDETAILModel> GetPURCHASEDETAILList(Transaction transaction, ref int TotalCount, SearchModel<PURCHASEDETAILModel> searchModel)
        {
            List<PURCHASEDETAILModel> purchasedetailModelList = new List<PURCHASEDETAILModel>();
            string whereSQL = "";
            string keySQL = "";
            if (searchModel.SearchParameter != null)
            {
                whereSQL = OperationDataHelper<PURCHASEDETAILModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", Array.Empty<string>());
                // OperationDataHelper builds the condition from SearchParameter and QueryType. An
                // empty result means no condition, so " WHERE " is added only when something came
                // back.
                if (whereSQL != "")
                {
                    whereSQL = " WHERE " + whereSQL;
                }
            }
            // The database applies only the parameter condition. The keyword filter, sort and
            // paging below all run on this in-memory DataTable.
            DataTable dt = new SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_PURCHASEDETAIL" + whereSQL, null, 0, 0);
            //关键字搜索
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Single quotes are doubled so the value stays inside the quoted literal of the
                // filter expression: a value of a'b becomes a''b. A null Value is treated as
                // empty, which matches every row.
                string keyValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                foreach (string key in searchModel.keyWord.Key.Split(','))
                {
                    // Key is a comma-separated list of column names, and each one becomes a LIKE
                    // test joined with "or". For example, Key "COMMODITY_NAME,COMMODITY_CODE" with
                    // Value "tea" gives "COMMODITY_NAME like '%tea%' or COMMODITY_CODE like
                    // '%tea%'".
                    keySQL += (keySQL == "" ? "" : " or ") + key + " like '%" + keyValue + "%'";
                }
            }
            if (keySQL != "")
            {
                // RowFilter takes a DataColumn expression, not SQL, and it is evaluated against
                // the rows already loaded.
                dt.DefaultView.RowFilter = keySQL;
            }
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies the filtered and sorted view into a new table. This lets the count
            // and the paging below see only the narrowed rows in their sorted order.
            dt = dt.DefaultView.ToTable();
            // The count is taken before paging, so it holds every match after the keyword filter,
            // not just the rows on the requested page.
            TotalCount = dt.Rows.Count;
            // CommonHelper cuts out the single page selected by PageSize and PageIndex.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            if (dt.Rows.Count > 0)
            {
                // Images are fetched once for the whole page rather than once per row, and each
                // row is matched against this table below.
                DataTable imageDT = IMAGEHelper.GetBillImageTable(transaction, dt);

                foreach (DataRow drPURCHASEDETAIL in dt.Rows)
                {
                    PURCHASEDETAILModel purchasedetailModelResult = new PURCHASEDETAILModel();
                    BindDataRowToModel(drPURCHASEDETAIL, purchasedetailModelResult);

                    // Image rows link to the commodity through TABLE_ID. When no image matches,
                    // IMAGE_PATH keeps whatever the new model holds by default.
                    if (imageDT.Select("TABLE_ID = " + purchasedetailModelResult.SELLERCOMMODITY_ID).Length > 0)
                    {
                        // Sorting the matches by IMAGE_DATE descending and taking the first row
                        // picks the most recent image.
                        purchasedetailModelResult.IMAGE_PATH = imageDT.Select("TABLE_ID = " + purchasedetailModelResult.SELLERCOMMODITY_ID, "IMAGE_DATE desc")[0]["IMAGE_URL"].ToString();
                    }
                    purchasedetailModelList.Add(purchasedetailModelResult);
                }
            }
            return purchasedetailModelList;
        }

        /// <summary>
        /// A DBNull column turns into "" through ToString, so each guarded numeric property is
        /// assigned only when the column has a value and otherwise keeps its default. Text columns
        /// are copied directly, so a null there becomes "".
        /// </summary>
        public static void BindDataRowToModel(DataRow drPURCHASEDETAIL, PURCHASEDETAILModel purchasedetailModel)
        {
            if (drPURCHASEDETAIL["PURCHASEDETAIL_ID"].ToString() != "")
            {
                purchasedetailModel.PURCHASEDETAIL_ID = drPURCHASEDETAIL["PURCHASEDETAIL_ID"].TryParseToInt();
            }
            if (drPURCHASEDETAIL["PURCHASE_ID"].ToString() != "")
            {
                purchasedetailModel.PURCHASE_ID = drPURCHASEDETAIL["PURCHASE_ID"].TryParseToInt();
            }
            if (drPURCHASEDETAIL["SELLERCOMMODITY_ID"].ToString() != "")
            {
                purchasedetailModel.SELLERCOMMODITY_ID = drPURCHASEDETAIL["SELLERCOMMODITY_ID"].TryParseToInt();
            }
            purchasedetailModel.COMMODITY_NAME = drPURCHASEDETAIL["COMMODITY_NAME"].ToString();
            purchasedetailModel.COMMODITY_CODE = drPURCHASEDETAIL["COMMODITY_CODE"].ToString();
            purchasedetailModel.COMMODITY_BARCODE = drPURCHASEDETAIL["COMMODITY_BARCODE"].ToString();
            purchasedetailModel.COMMODITY_BOXCODE = drPURCHASEDETAIL["COMMODITY_BOXCODE"].ToString();
            purchasedetailModel.COMMODITY_RULE = drPURCHASEDETAIL["COMMODITY_RULE"].ToString();
            purchasedetailModel.COMMODITY_WEIGHT = drPURCHASEDETAIL["COMMODITY_WEIGHT"].ToString();
            purchasedetailModel.PURCHASE_UNIT = drPURCHASEDETAIL["PURCHASE_UNIT"].ToString();
            if (drPURCHASEDETAIL["UNIT_COUNT"].ToString() != "")
            {
                purchasedetailModel.UNIT_COUNT = drPURCHASEDETAIL["UNIT_COUNT"].TryParseToDouble();
            }
            if (drPURCHASEDETAIL["PURCHASE_COUNT"].ToString() != "")
            {
                purchasedetailModel.PURCHASE_COUNT = drPURCHASEDETAIL["PURCHASE_COUNT"].TryParseToDouble();
            }

            if (drPURCHASEDETAIL["TOTAL_COUNT"].ToString() != "")
            {
                purchasedetailModel.TOTAL_COUNT = drPURCHASEDETAIL["TOTAL_COUNT"].TryParseToDouble();
            }
            if (drPURCHASEDETAIL["PURCHASE_BOXPRICE"].ToString() != "")
            {
                purchasedetailModel.PURCHASE_BOXPRICE = drPURCHASEDETAIL["PURCHASE_BOXPRICE"].TryParseToDouble();
            }
            if (drPURCHASEDETAIL["PURCHASE_TAXPRICE"].ToString() != "")
            {
                purchasedetailModel.PURCHASE_TAXPRICE = drPURCHASEDETAIL["PURCHASE_TAXPRICE"].TryParseToDouble();
            }
            if (drPURCHASEDETAIL["PURCHASE_PRICE"].ToString() != "")
            {
                purchasedetailModel.PURCHASE_PRICE = drPURCHASEDETAIL["PURCHASE_PRICE"].TryParseToDouble();
            }
            if (drPURCHASEDETAIL["DUTY_PARAGRAPH"].ToString() != "")
            {
                purchasedetailModel.DUTY_PARAGRAPH = drPURCHASEDETAIL["DUTY_PARAGRAPH"].TryParseToInt();
            }
            if (drPURCHASEDETAIL["TOTAL_TAXPRICE"].ToString() != "")
            {
                purchasedetailModel.TOTAL_TAXPRICE = drPURCHASEDETAIL["TOTAL_TAXPRICE"].TryParseToDouble();
            }
            if (drPURCHASEDETAIL["TOTAL_PRICE"].ToString() != "")
            {
                purchasedetailModel.TOTAL_PRICE = drPURCHASEDETAIL["TOTAL_PRICE"].TryParseToDouble();
            }
            if (drPURCHASEDETAIL["SELLER_ID"].ToString() != "")
            {
                purchasedetailModel.SELLER_ID = drPURCHASEDETAIL["SELLER_ID"].TryParseToInt();
            }
            if (drPURCHASEDETAIL["PURCHASEDETAIL_STATE"].ToString() != "")
            {
                // The state is read as a short; DeletePURCHASEDETAIL sets it to 0.
                purchasedetailModel.PURCHASEDETAIL_STATE = drPURCHASEDETAIL["PURCHASEDETAIL_STATE"].TryParseToShort();
            }
            if (drPURCHASEDETAIL["LAST_COUNT"].ToString() != "")
            {
                purchasedetailModel.LAST_COUNT = drPURCHASEDETAIL["LAST_COUNT"].TryParseToDouble();
            }
            if (drPURCHASEDETAIL["SUPPLIER_ID"].ToString() != "")
            {
                purchasedetailModel.SUPPLIER_ID = drPURCHASEDETAIL["SUPPLIER_ID"].TryParseToInt();
            }
            purchasedetailModel.SUPPLIER_NAME = drPURCHASEDETAIL["SUPPLIER_NAME"].ToString();
            if (drPURCHASEDETAIL["WAREHOUSE_ID"].ToString() != "")
            {
                purchasedetailModel.WAREHOUSE_ID = drPURCHASEDETAIL["WAREHOUSE_ID"].TryParseToInt();
            }
            purchasedetailModel.WAREHOUSE_NAME = drPURCHASEDETAIL["WAREHOUSE_NAME"].ToString();
            purchasedetailModel.PURCHASEDETAIL_DESC = drPURCHASEDETAIL["PURCHASEDETAIL_DESC"].ToString();
        }
        #endregion

        #region 获取PURCHASEDETAIL详细信息
        /// <summary>
        /// 获取PURCHASEDETAIL详细信息
        /// </summary>
        /// <param name="transaction">操作事务</param>
        /// <param name="PURCHASEDETAILId">PURCHASEDETAIL_ID</param>
        /// <returns>PURCHASEDETAILModel对象</returns>
        public static PURCHASEDETAILModel GetPURCHASEDETAILDetail(Transaction transaction, int PURCHASEDETAILId)
        {
            // If no row matches, an empty model comes back rather than null, and its
            // PURCHASEDETAIL_ID stays unset.
            PURCHASEDETAILModel purchasedetailModel = new PURCHASEDETAILModel();
            // The id is an int, so the clause holds only digits.
            string whereSQL = "WHERE PURCHASEDETAIL_ID = " + PURCHASEDETAILId;
            DataTable dt = new SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_PURCHASEDETAIL " + whereSQL, null, 0, 0);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], purchasedetailModel);
            }
            return purchasedetailModel;
        }
        #endregion

        #region 同步[T_PURCHASEDETAIL]表
        /// <summary>
        /// 同步[T_PURCHASEDETAIL]表
        /// </summary>
        /// <param name="transaction">操作事务</param>
        /// <param name="purchasedetailModel">PURCHASEDETAILModel对象</param>
        public static bool SynchroPURCHASEDETAIL(Transaction transaction, PURCHASEDETAILModel purchasedetailModel)
        {
            // flagResult is never changed, so any path that reaches the end returns true.
            bool flagResult = true;
            string sql;

            // unField names model properties left out of the generated SQL, and customField stays
            // empty here.
            List<string> unField = new List<string>();
            Dictionary<string, string> customField = new Dictionary<string, string>();
            string tableName = "SELLER_STORAGE.T_PURCHASEDETAIL";
            string idName = "PURCHASEDETAIL_ID";
            string seqName = "SEQ_PURCHASEDETAIL";
            // IMAGE_PATH is filled from the image lookup in the list query, so it is excluded from
            // the insert and update statements.
            unField.Add("IMAGE_PATH");
            // A null id means insert. A non-null id means update, but only if that row already
            // exists.
            if (purchasedetailModel.PURCHASEDETAIL_ID != null)
            {
                string whereSQL = " WHERE PURCHASEDETAIL_ID = " + purchasedetailModel.PURCHASEDETAIL_ID;
                DataTable dt = new SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_PURCHASEDETAIL" + whereSQL, null, 0, 0);
                //更新数据
                if (dt.Rows.Count > 0)
                {
                    // Mode 1 together with the WHERE clause asks OperationDataHelper for an update
                    // of the row that was just found.
                    sql = OperationDataHelper<PURCHASEDETAILModel>.GetTableExcuteSQL(purchasedetailModel, 1, tableName, idName, seqName, customField, unField, whereSQL);
                }
                else
                {
                    // A caller-supplied id with no matching row returns false without writing
                    // anything; the method never inserts under a chosen id.
                    return false;
                }
            }
            else
            {
                //插入序列
                DataTable dtSeqID = new SELLERPROINST(transaction).ExecuteDataTable("SELECT " + seqName + ".NEXTVAL FROM DUAL", null, 0, 0);
                // The next sequence value is written back onto the model before the INSERT is
                // built. The caller therefore sees the new id on the object it passed in.
                purchasedetailModel.PURCHASEDETAIL_ID = dtSeqID.Rows[0][0].TryParseToInt();
                //插入数据
                sql = OperationDataHelper<PURCHASEDETAILModel>.GetTableExcuteSQL(purchasedetailModel, 0, tableName, idName, seqName, customField, unField, "");
            }
            // The affected-row count is not checked; success is reported whenever no exception is
            // thrown.
            new SELLERPROINST(transaction).ExecuteNonQuery(sql, null);
            return flagResult;
        }
        #endregion

        #region  删除PURCHASEDETAIL
        /// <summary>
        /// 删除PURCHASEDETAIL
        /// </summary>
        /// <param name="transaction">操作事务</param>
        /// <param name="PURCHASEDETAILId">PURCHASEDETAILId对象</param>
        public static bool DeletePURCHASEDETAIL(Transaction transaction, int? PURCHASEDETAILId)
        {
            // Stays false for a null id or when the update touches no row.
            bool deleteFlag = false;
            if (PURCHASEDETAILId != null)
            {
                // The row is kept and only marked with state 0.
                string sql = "UPDATE SELLER_STORAGE.T_PURCHASEDETAIL SET PURCHASEDETAIL_STATE = 0 WHERE PURCHASEDETAIL_ID = " + PURCHASEDETAILId;
                // Reports success only when at least one row was changed, so an unknown id returns
                // false.
                if (new SELLERPROINST(transaction).ExecuteNonQuery(sql, null) > 0)
                {
                    deleteFlag = true;
                }
            }
            return deleteFlag;
        }
        #endregion
    }
}
