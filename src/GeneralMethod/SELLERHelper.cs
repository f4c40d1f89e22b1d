/*
 * Reads, pages, saves and soft-deletes rows of the SELLER_STORAGE.T_SELLER table, each method
 * passing the caller's Transaction to a new SELLERPROINST. Listing builds an SQL condition from
 * the search parameter and loads the matching rows. It then filters by keyword, sorts and pages in
 * memory, and maps each row through BindDataRowToModel, which the detail lookup also uses. Saving
 * either updates an existing row or takes a new ID from SEQ_SELLER and inserts. Deleting sets
 * SELLER_STATE to 0 instead of removing the row.
 */
using SuperMap.RealEstate.Seller.Storage.Business;
using SuperMap.RealEstate.Seller.Storage.Interface;
using SuperMap.RealEstate.Seller.Storage.Model;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using AlsaRen.Common.Model;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod
{
    public class SELLERHelper
    {

        #region 查询SELLER列表

        /// <summary>
        /// 查询SELLER列表
        /// </summary>
        public static List<SELLERModel> GetSELLERList(Transaction transaction, ref int TotalCount, SearchModel<SELLERModel> searchModel)
        {
            List<SELLERModel> lstSELLER = new List<SELLERModel>();
            string strWhere = "";
            string strKeyWhere = "";
            if (searchModel.SearchParameter != null)
            {
                // GetWhereSQL returns only the condition text, so WHERE is prefixed only when that
                // text is non-empty; with no condition every row of the table is loaded.
                strWhere = OperationDataHelper<SELLERModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (strWhere != "")
                {
                    strWhere = " WHERE " + strWhere;
                }
            }
            DataTable dtResult = new SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_SELLER" + strWhere);

            // Key is a comma-separated list of column names and Value is the text searched for in
            // each. Names missing from the loaded columns are skipped. For example, Key
            // "SELLER_NAME, FOO" with Value "ab" yields only "[SELLER_NAME] like '%ab%'".
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] keys = searchModel.keyWord.Key.Split(',');
                foreach (var key in keys)
                {
                    string column = key.Trim();
                    if (column == "" || !dtResult.Columns.Contains(column))
                    {
                        continue;
                    }
                    // Conditions are joined with or. Inside the brackets, backslash and ] are
                    // backslash-escaped, and single quotes in the value are doubled, as DataView
                    // RowFilter expression syntax requires.
                    strKeyWhere += (strKeyWhere == "" ? "" : " or ") + "[" + dtResult.Columns[column].ColumnName.Replace("\\", "\\\\").Replace("]", "\\]") + "]" +
                        " like '%" + (searchModel.keyWord.Value + "").Replace("'", "''") + "%'";
                }
            }

            if (strKeyWhere != "")
            {
                dtResult.DefaultView.RowFilter = strKeyWhere;
            }
            dtResult.DefaultView.Sort = searchModel.SortStr;
            // ToTable materializes the filtered, sorted view, so TotalCount counts every keyword
            // match before paging cuts the table down to one page.
            dtResult = dtResult.DefaultView.ToTable();
            TotalCount = dtResult.Rows.Count;
            dtResult = CommonHelper.GetDataTableWithPageSize(dtResult, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drSELLER in dtResult.Rows)
            {
                SELLERModel sellerModel = new SELLERModel();
                BindDataRowToModel(drSELLER, sellerModel);
                lstSELLER.Add(sellerModel);
            }
            return lstSELLER;
        }

        /// <summary>
        /// Every column read here must exist in the row, or the DataRow indexer throws. Numeric
        /// columns are parsed only when their text is non-empty, so a DBNull leaves the model's
        /// property at its initial value. Text columns are copied as strings, and DBNull becomes
        /// "".
        /// </summary>
        public static void BindDataRowToModel(DataRow drSELLER, SELLERModel sellerModel)
        {
            if (drSELLER["SELLER_ID"].ToString() != "")
            {
                sellerModel.SELLER_ID = TypeParseExtenions.TryParseToInt(drSELLER["SELLER_ID"], 0);
            }
            if (drSELLER["SELLERTYPE_ID"].ToString() != "")
            {
                sellerModel.SELLERTYPE_ID = TypeParseExtenions.TryParseToInt(drSELLER["SELLERTYPE_ID"], 0);
            }
            sellerModel.SELLER_NAME = drSELLER["SELLER_NAME"].ToString();
            sellerModel.SELLER_COMPANY = drSELLER["SELLER_COMPANY"].ToString();
            sellerModel.SELLER_PERSON = drSELLER["SELLER_PERSON"].ToString();
            if (drSELLER["PROVINCE"].ToString() != "")
            {
                sellerModel.PROVINCE = TypeParseExtenions.TryParseToInt(drSELLER["PROVINCE"], 0);
            }
            sellerModel.REGION = drSELLER["REGION"].ToString();
            if (drSELLER["SELLER_PID"].ToString() != "")
            {
                sellerModel.SELLER_PID = TypeParseExtenions.TryParseToInt(drSELLER["SELLER_PID"], 0);
            }
            sellerModel.PERSONTEL = drSELLER["PERSONTEL"].ToString();
            sellerModel.COMPANYADDRESS = drSELLER["COMPANYADDRESS"].ToString();
            if (drSELLER["SELLER_INDEX"].ToString() != "")
            {
                sellerModel.SELLER_INDEX = TypeParseExtenions.TryParseToInt(drSELLER["SELLER_INDEX"], 0);
            }
            if (drSELLER["SELLER_STATE"].ToString() != "")
            {
                // SELLER_STATE is the only column parsed as a short; it is also the column that
                // DeleteSELLER sets to 0.
                sellerModel.SELLER_STATE = TypeParseExtenions.TryParseToShort(drSELLER["SELLER_STATE"], 0);
            }
            if (drSELLER["OWNERUNIT_ID"].ToString() != "")
            {
                sellerModel.OWNERUNIT_ID = TypeParseExtenions.TryParseToInt(drSELLER["OWNERUNIT_ID"], 0);
            }
            sellerModel.OWNERUNIT_NAME = drSELLER["OWNERUNIT_NAME"].ToString();
        }
        #endregion

        #region 获取SELLER详情
        /// <summary>
        /// 根据SELLER ID或者省级行政区划代码获取SELLER详情
        /// </summary>
        /// <param name="SELLERId">SELLER ID</param>
        /// <param name="PROVINCE">省级行政区划代码</param>
        public static SELLERModel GetSELLERDetail(Transaction transaction, int? SELLERId, int? PROVINCE)
        {
            SELLERModel sellerModel = new SELLERModel();
            // SELLERId takes precedence over PROVINCE, and with neither the method returns null
            // without querying. When several rows share a PROVINCE, only the first returned row is
            // bound. When nothing matches, an empty model is returned rather than null.
            string strWhere = "WHERE ";
            if (SELLERId.HasValue)
            {
                strWhere += "SELLER_ID = " + SELLERId.ToString();
            }
            else if (PROVINCE.HasValue)
            {
                strWhere += "PROVINCE = " + PROVINCE.ToString();
            }
            else
                return null;
            DataTable dt = new SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_SELLER " + strWhere);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], sellerModel);
            }
            return sellerModel;
        }
        #endregion

        public static bool SynchroSELLER(Transaction transaction, SELLERModel sellerModel)
        {
            bool bReturn = true;

            #region 同步SELLER
            string sql;
            List<string> lstSQL = new List<string>();
            Dictionary<string, string> dicSQL = new Dictionary<string, string>();
            string table = "SELLER_STORAGE.T_SELLER";
            string IDColumn = "SELLER_ID";
            string SEQName = "SEQ_SELLER";
            SELLERPROINST sellerProcedure = new SELLERPROINST(transaction);
            // A set SELLER_ID means update: the row must already exist, otherwise false is
            // returned and nothing is written. Mode 1 with the WHERE clause builds the update
            // statement, and mode 0 builds the insert.
            if (sellerModel.SELLER_ID != null)  //如果SELLERId不为空
            {
                string strWhere = " WHERE SELLER_ID = " + sellerModel.SELLER_ID.ToString();
                if (sellerProcedure.ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_SELLER" + strWhere).Rows.Count > 0)  //如果数据存在
                {
                    sql = OperationDataHelper<SELLERModel>.GetTableExcuteSQL(sellerModel, 1, table, IDColumn, SEQName, dicSQL, lstSQL, strWhere);
                }
                else
                {
                    return false;
                }

            }
            else
            {
                // NEXTVAL from DUAL draws the next sequence value, which is stored on the model
                // before the insert is built, so the insert carries it and the caller's model
                // holds the new ID afterward.
                DataTable dtResult = sellerProcedure.ExecuteDataTable("SELECT " + SEQName + ".NEXTVAL FROM DUAL");
                sellerModel.SELLER_ID = TypeParseExtenions.TryParseToInt(dtResult.Rows[0][0], 0);
                sql = OperationDataHelper<SELLERModel>.GetTableExcuteSQL(sellerModel, 0, table, IDColumn, SEQName, dicSQL, lstSQL, "");
            }
            // True is returned whenever this runs without throwing, because the affected-row count
            // is not examined.
            sellerProcedure.ExecuteNonQuery(sql);
            #endregion

            return bReturn;
        }

        /// <summary>
        /// Returns true only when the update touches at least one row; a null ID or an ID with no
        /// matching row yields false.
        /// </summary>
        public static bool DeleteSELLER(Transaction transaction, int? SELLERId)
        {
            bool bReturn = false;
            if (SELLERId.HasValue)
            {
                string strSQL = "UPDATE SELLER_STORAGE.T_SELLER SET SELLER_STATE = 0 WHERE SELLER_ID = " + SELLERId.ToString();
                if (new SELLERPROINST(transaction).ExecuteNonQuery(strSQL) > 0)
                {
                    bReturn = true;
                }
            }
            return bReturn;
        }
    }
}
