/*
 * Reads, maps, writes and soft-deletes rows of MOBILESERVICE_PLATFORM.T_SALEDETAIL, running every
 * statement through APPMANAGE on the transaction the caller passes in. The list query narrows rows
 * in SQL with a WHERE clause built from the search parameters. It then does keyword filtering,
 * sorting and paging in memory on the returned DataTable, and maps each remaining row to a
 * SALEDETAILModel through BindDataRowToModel, the same mapper the single-record lookup uses.
 * Saving inserts when the model has no SALEDETAIL_ID, taking a fresh id from SEQ_SALEDETAIL first,
 * and otherwise updates, but only if that row already exists. Deleting sets SALEDETAIL_STATE to 0
 * instead of removing the row.
 */
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.Coop.Merchant.Model;
using HZQR.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;


using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Holds no fields; all its methods are static and work only through the transaction argument,
    /// so several calls can share one transaction.
    /// </summary>
    public class SALEDETAILHelper
    {
        #region 获取SALEDETAIL列表
        public static List<SALEDETAILModel> GetSALEDETAILList(SuperMap.RealEstate.ServiceModel.Transaction transaction, SearchModel<SALEDETAILModel> searchModel)
        {
            // Passes a throwaway counter to the paging overload, so the unpaged total row count is
            // discarded.
            int numAll = 0;
            return GetSALEDETAILList(transaction, ref numAll, searchModel);
        }
        public static List<SALEDETAILModel> GetSALEDETAILList(SuperMap.RealEstate.ServiceModel.Transaction transaction, ref int TotalCount, SearchModel<SALEDETAILModel> searchModel)
        {
            List<SALEDETAILModel> lstSALEDETAIL = new List<SALEDETAILModel>();
            string strWhereSql = "";
            string strSearchSql = "";

            // With no SearchParameter no WHERE clause is added, and the whole table is loaded
            // before the in-memory filtering below.
            if (searchModel.SearchParameter != null)
            {
                strWhereSql = OperationDataHelper<SALEDETAILModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                // The generated condition can be empty, and the WHERE keyword is added only when
                // there is a condition to follow it.
                if (strWhereSql != "")
                {
                    strWhereSql = " WHERE " + strWhereSql;
                }
            }

            DataTable dtSALEDETAIL = new SuperMap.RealEstate.MobileServicePlatform.Business.APPMANAGE(transaction).ExecuteDataTable("SELECT * FROM MOBILESERVICE_PLATFORM.T_SALEDETAIL" + strWhereSql);

            // Key is a comma-separated list of column names and Value is the text to look for. For
            // example, Key "COMMODITY_NAME, SUPPLIER_NAME" with Value "tea" gives the filter
            // "[COMMODITY_NAME] like '%tea%' or [SUPPLIER_NAME] like '%tea%'". Single quotes in
            // Value are doubled so the text stays one string literal in the filter expression.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] strKeyWords = searchModel.keyWord.Key.Split(',');
                string strKeyValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                foreach (string strKeyWord in strKeyWords)
                {
                    string strColumnName = strKeyWord.Trim();
                    // Blank entries and names that are not columns of the loaded table are skipped
                    // silently. If no names are left, no filter is applied at all.
                    if (strColumnName == "" || !dtSALEDETAIL.Columns.Contains(strColumnName))
                    {
                        continue;
                    }
                    // Columns.Contains ignores case, so the table's own spelling of the name is
                    // read back here. Backslash and closing bracket are then escaped so the name
                    // stays inside its square brackets in the RowFilter expression.
                    strColumnName = dtSALEDETAIL.Columns[strColumnName].ColumnName;
                    strSearchSql += (strSearchSql == "" ? "" : " or ") + "[" + strColumnName.Replace("\\", "\\\\").Replace("]", "\\]") + "] like '%" + strKeyValue + "%'";
                }
            }

            if (strSearchSql != "")
            {
                dtSALEDETAIL.DefaultView.RowFilter = strSearchSql;
            }

            // The sort string goes on the same view as the filter, so ToTable copies out only the
            // matching rows, already in sorted order.
            dtSALEDETAIL.DefaultView.Sort = searchModel.SortStr;

            dtSALEDETAIL = dtSALEDETAIL.DefaultView.ToTable();

            // The total is counted after keyword filtering but before paging, so callers can work
            // out the page count from it.
            TotalCount = dtSALEDETAIL.Rows.Count;
            dtSALEDETAIL = CommonHelper.GetDataTableWithPageSize(dtSALEDETAIL, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow drSALEDETAIL in dtSALEDETAIL.Rows)
            {
                SALEDETAILModel saledetailModel = new SALEDETAILModel();

                BindDataRowToModel(drSALEDETAIL, saledetailModel);
                lstSALEDETAIL.Add(saledetailModel);
            }

            return lstSALEDETAIL;
        }
        #endregion

        #region 将datarow绑定到SALEDETAILModel对象上
        /// <summary>
        /// Fills the model from one row. Each named column must exist in the row, otherwise the
        /// DataRow indexer throws. A DBNull value turns into an empty string through ToString, so
        /// numeric properties are set only when the text is not empty, and a null field leaves the
        /// property at its current value. Text that is present but cannot be parsed becomes 0
        /// through the TryParse fallback.
        /// </summary>
        public static void BindDataRowToModel(DataRow drSALEDETAIL, SALEDETAILModel saledetailModel)
        {
            if (drSALEDETAIL["SALEDETAIL_ID"].ToString() != "")
            {
                saledetailModel.SALEDETAIL_ID = TypeParseExtenions.TryParseToInt(drSALEDETAIL["SALEDETAIL_ID"], 0);
            }
            if (drSALEDETAIL["SALEBILL_ID"].ToString() != "")
            {
                saledetailModel.SALEBILL_ID = TypeParseExtenions.TryParseToInt(drSALEDETAIL["SALEBILL_ID"], 0);
            }
            if (drSALEDETAIL["SALEBILL_CHILD_ID"].ToString() != "")
            {
                saledetailModel.SALEBILL_CHILD_ID = TypeParseExtenions.TryParseToInt(drSALEDETAIL["SALEBILL_CHILD_ID"], 0);
            }
            if (drSALEDETAIL["PROVINCE_CODE"].ToString() != "")
            {
                saledetailModel.PROVINCE_CODE = TypeParseExtenions.TryParseToInt(drSALEDETAIL["PROVINCE_CODE"], 0);
            }
            if (drSALEDETAIL["COUPON_ID"].ToString() != "")
            {
                saledetailModel.COUPON_ID = TypeParseExtenions.TryParseToInt(drSALEDETAIL["COUPON_ID"], 0);
            }
            if (drSALEDETAIL["COUPON_SEND_ID"].ToString() != "")
            {
                saledetailModel.COUPON_SEND_ID = TypeParseExtenions.TryParseToInt(drSALEDETAIL["COUPON_SEND_ID"], 0);
            }
            if (drSALEDETAIL["SUPPLIER_ID"].ToString() != "")
            {
                saledetailModel.SUPPLIER_ID = TypeParseExtenions.TryParseToInt(drSALEDETAIL["SUPPLIER_ID"], 0);
            }
            // Text columns are copied without a check, so a null field becomes an empty string
            // rather than null.
            saledetailModel.SUPPLIER_NAME = drSALEDETAIL["SUPPLIER_NAME"].ToString();
            if (drSALEDETAIL["COMMODITY_ID"].ToString() != "")
            {
                saledetailModel.COMMODITY_ID = TypeParseExtenions.TryParseToInt(drSALEDETAIL["COMMODITY_ID"], 0);
            }
            saledetailModel.COMMODITY_CODE = drSALEDETAIL["COMMODITY_CODE"].ToString();
            saledetailModel.COMMODITY_NAME = drSALEDETAIL["COMMODITY_NAME"].ToString();
            saledetailModel.COMMODITY_BARCODE = drSALEDETAIL["COMMODITY_BARCODE"].ToString();
            saledetailModel.COMMODITY_UNIT = drSALEDETAIL["COMMODITY_UNIT"].ToString();
            saledetailModel.COMMODITY_RULE = drSALEDETAIL["COMMODITY_RULE"].ToString();
            if (drSALEDETAIL["ORDER_COUNT"].ToString() != "")
            {
                saledetailModel.ORDER_COUNT = TypeParseExtenions.TryParseToDouble(drSALEDETAIL["ORDER_COUNT"], 0d);
            }
            if (drSALEDETAIL["AVERAGE_PRICE"].ToString() != "")
            {
                saledetailModel.AVERAGE_PRICE = TypeParseExtenions.TryParseToDouble(drSALEDETAIL["AVERAGE_PRICE"], 0d);
            }
            if (drSALEDETAIL["AVERAGE_COST"].ToString() != "")
            {
                saledetailModel.AVERAGE_COST = TypeParseExtenions.TryParseToDouble(drSALEDETAIL["AVERAGE_COST"], 0d);
            }
            if (drSALEDETAIL["COST_AMOUNT"].ToString() != "")
            {
                saledetailModel.COST_AMOUNT = TypeParseExtenions.TryParseToDouble(drSALEDETAIL["COST_AMOUNT"], 0d);
            }
            if (drSALEDETAIL["DISCOUNT_AMOUNT"].ToString() != "")
            {
                saledetailModel.DISCOUNT_AMOUNT = TypeParseExtenions.TryParseToDouble(drSALEDETAIL["DISCOUNT_AMOUNT"], 0d);
            }
            if (drSALEDETAIL["ORDER_AMOUNT"].ToString() != "")
            {
                saledetailModel.ORDER_AMOUNT = TypeParseExtenions.TryParseToDouble(drSALEDETAIL["ORDER_AMOUNT"], 0d);
            }
            if (drSALEDETAIL["MERCHANTS_ID"].ToString() != "")
            {
                saledetailModel.MERCHANTS_ID = TypeParseExtenions.TryParseToInt(drSALEDETAIL["MERCHANTS_ID"], 0);
            }
            saledetailModel.MERCHANTS_NAME = drSALEDETAIL["MERCHANTS_NAME"].ToString();
            if (drSALEDETAIL["SALEDETAIL_STATE"].ToString() != "")
            {
                // Parsed as a short; the value 0 is the state that DeleteSALEDETAIL writes.
                saledetailModel.SALEDETAIL_STATE = TypeParseExtenions.TryParseToShort(drSALEDETAIL["SALEDETAIL_STATE"], (short)0);
            }
            saledetailModel.SALEDETAIL_DESC = drSALEDETAIL["SALEDETAIL_DESC"].ToString();
            if (drSALEDETAIL["COMMENT_STATE"].ToString() != "")
            {
                saledetailModel.COMMENT_STATE = TypeParseExtenions.TryParseToInt(drSALEDETAIL["COMMENT_STATE"], 0);
            }
            if (drSALEDETAIL["CONSUME_POINT"].ToString() != "")
            {
                saledetailModel.CONSUME_POINT = TypeParseExtenions.TryParseToDouble(drSALEDETAIL["CONSUME_POINT"], 0d);
            }
            saledetailModel.VIDEOCARD_CDK = drSALEDETAIL["VIDEOCARD_CDK"].ToString();
            if (drSALEDETAIL["RECOMMEND_ID"].ToString() != "")
            {
                saledetailModel.RECOMMEND_ID = TypeParseExtenions.TryParseToInt(drSALEDETAIL["RECOMMEND_ID"], 0);
            }
            saledetailModel.RECOMMEND_NAME = drSALEDETAIL["RECOMMEND_NAME"].ToString();
        }
        #endregion

        #region 根据SALEDETAILId获取详情
        /// <summary>
        /// Always returns a model. When no row has this id, the model comes back with its
        /// properties at their defaults.
        /// </summary>
        public static SALEDETAILModel GetSALEDETAILDetail(SuperMap.RealEstate.ServiceModel.Transaction transaction, int SALEDETAILId)
        {
            SALEDETAILModel saledetailModel = new SALEDETAILModel();
            string strWhereSql = "WHERE SALEDETAIL_ID = " + SALEDETAILId;
            DataTable dtSALEDETAIL = new SuperMap.RealEstate.MobileServicePlatform.Business.APPMANAGE(transaction).ExecuteDataTable("SELECT * FROM MOBILESERVICE_PLATFORM.T_SALEDETAIL " + strWhereSql);
            if (dtSALEDETAIL.Rows.Count > 0)
            {
                BindDataRowToModel(dtSALEDETAIL.Rows[0], saledetailModel);
            }
            return saledetailModel;
        }

        #endregion

        #region 同步SALEDETAIL刷新数据
        /// <summary>
        /// Writes the model to the table. It returns false only when an update targets an id that
        /// no row has; otherwise it returns true after the statement runs, and any failure from the
        /// database surfaces as an exception.
        /// </summary>
        public static bool SynchroSALEDETAIL(SuperMap.RealEstate.ServiceModel.Transaction transaction, SALEDETAILModel saledetailModel)
        {
            bool bFlag = true;

            string strSQL;
            List<string> lstAllColumn = new List<string>();
            Dictionary<string, string> lstConditionColumns = new Dictionary<string, string>();

            string strTableName = "MOBILESERVICE_PLATFORM.T_SALEDETAIL";
            string strKeyColumn = "SALEDETAIL_ID";
            string strSequence = "SEQ_SALEDETAIL";
            // A null id selects the insert path. The id is taken from the sequence before the SQL
            // is generated, so the generated statement can carry it, and the caller's model ends
            // up holding the new id.
            if (saledetailModel.SALEDETAIL_ID == null)
            {
                DataTable dtMaxId = new SuperMap.RealEstate.MobileServicePlatform.Business.APPMANAGE(transaction).ExecuteDataTable("SELECT " + strSequence + ".NEXTVAL FROM DUAL");
                // If the sequence value cannot be parsed as an int, the id falls back to 0.
                saledetailModel.SALEDETAIL_ID = TypeParseExtenions.TryParseToInt(dtMaxId.Rows[0][0], 0);
               // The flag passed here is 0, and the existing-row path below passes 1 and also the
               // WHERE clause.
               strSQL = OperationDataHelper<SALEDETAILModel>.GetTableExcuteSQL(saledetailModel, 0, strTableName, strKeyColumn, strSequence, lstConditionColumns, lstAllColumn);
            }
            else
            {
                string strWhere = " WHERE SALEDETAIL_ID = " + saledetailModel.SALEDETAIL_ID;

                DataTable dtSALEDETAIL = new SuperMap.RealEstate.MobileServicePlatform.Business.APPMANAGE(transaction).ExecuteDataTable("SELECT * FROM MOBILESERVICE_PLATFORM.T_SALEDETAIL" + strWhere);
                // The row is checked first, so an id that matches nothing returns false with no
                // write, and no row is inserted under an id the caller chose.
                if (dtSALEDETAIL.Rows.Count > 0)
                {
                    strSQL = OperationDataHelper<SALEDETAILModel>.GetTableExcuteSQL(saledetailModel, 1, strTableName, strKeyColumn, strSequence, lstConditionColumns, lstAllColumn, strWhere);
                }
                else
                {
                    return false;
                }
            }          

            new SuperMap.RealEstate.MobileServicePlatform.Business.APPMANAGE(transaction).ExecuteNonQuery(strSQL);

            return bFlag;
        }
        #endregion

        #region 根据SALEDETAILId删除指定数据
        /// <summary>
        /// Soft delete: a null id returns false with no query. Otherwise it returns true when the
        /// UPDATE affects at least one row. The WHERE clause matches on id alone, so a row that is
        /// already in state 0 still counts and returns true.
        /// </summary>
        public static bool DeleteSALEDETAIL(SuperMap.RealEstate.ServiceModel.Transaction transaction, int? SALEDETAILId)
        {
            bool bFlag = false;
            if (SALEDETAILId != null)
            {
                string strWhereSql = "UPDATE MOBILESERVICE_PLATFORM.T_SALEDETAIL SET SALEDETAIL_STATE = 0 WHERE SALEDETAIL_ID = " + SALEDETAILId;
                if (new SuperMap.RealEstate.MobileServicePlatform.Business.APPMANAGE(transaction).ExecuteNonQuery(strWhereSql) > 0)
                {
                    bFlag = true;
                }
            }
            return bFlag;
        }
        #endregion
    }
}
