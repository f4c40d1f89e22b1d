/*
 * Reads and writes rows of HIGHWAY_SELLDATA.T_CUSTOMERGROUP_AMOUNT through a SELLDATA object built
 * on the caller's transaction. The list query builds a WHERE clause from the generic search
 * properties plus hand-built month-range and service-area conditions, loads all matching rows,
 * then filters by keyword, sorts and pages them in memory. Each result row is mapped to a model by
 * BindDataRowToModel, which the detail query also uses. The sync method updates a row whose ID
 * exists, or draws a new ID from a sequence and inserts, writing STATISTICS_MONTH as a yyyyMM
 * number.
 */
using System.Data;
using System.Collections.Generic;
using SuperMap.RealEstate.ServiceModel;
using HZQR.Common;
using SuperMap.RealEstate.ExchangeData.Business;
using HZQR.Common.Common;
using System.Data.OracleClient;
using System;
using System.Text;
using AlsaRen.Common.Model;


namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// t_CUSTOMERGROUP_AMOUNT 表操作 <br />
    /// </summary>
    public class CUSTOMERGROUP_AMOUNTHelper
    { 
	    
	    #region List<CUSTOMERGROUP_AMOUNTModel>对象

        #region getCUSTOMERGROUP_AMOUNTList 获取CUSTOMERGROUP_AMOUNT列表

        /// <summary>
        /// 获取CUSTOMERGROUP_AMOUNT列表
        /// </summary> 
        /// <param name="transaction">事务</param>
        /// <param name="searchModel">搜索条件实体</param>
        /// <returns>List<CUSTOMERGROUP_AMOUNTModel>对象集合</returns> 
        public static List<CUSTOMERGROUP_AMOUNTModel> GetCUSTOMERGROUP_AMOUNTList(Transaction transaction,ref int TotalCount, SearchModel<CUSTOMERGROUP_AMOUNTModel> searchModel)
        { 
	        List<CUSTOMERGROUP_AMOUNTModel> CUSTOMERGROUP_AMOUNTList = new List<CUSTOMERGROUP_AMOUNTModel>();
            string strWhereSQL = "";
            string strLikeSQL = "";
	        // These four search properties get hand-built conditions below, so they go into the
	        // ignore list of GetWhereSQL.
	        string[] ignoreColumns = { "STATISTICS_MONTH_Start","STATISTICS_MONTH_End","SERVERPART_IDS","SERVERPART_CODES" };
	        if (searchModel.SearchParameter != null)
	        {
	            strWhereSQL = OperationDataHelper<CUSTOMERGROUP_AMOUNTModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", ignoreColumns);
                // WHERE is added only when the generic conditions are not empty; each later clause
                // checks whether strWhereSQL is still empty to choose between WHERE and AND.
                if (strWhereSQL != "") { strWhereSQL = " WHERE " + strWhereSQL; }

	            if (searchModel.SearchParameter.STATISTICS_MONTH_Start.TryParseToString() != "")
	            {
	                // The start text is parsed as a date and cut to a yyyyMM number, so any day in
	                // March of year Y gives STATISTICS_MONTH >= Y03; DateTime.Parse throws if the
	                // text is not a date.
	                strWhereSQL += (strWhereSQL == "" ? " WHERE " : " AND ") + "STATISTICS_MONTH >= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_MONTH_Start).ToString("yyyyMM");
	            }
	            if (searchModel.SearchParameter.STATISTICS_MONTH_End.TryParseToString() != "")
	            {
	                // Same as the start bound, giving STATISTICS_MONTH <= yyyyMM, so the whole end
	                // month is included.
	                strWhereSQL += (strWhereSQL == "" ? " WHERE " : " AND ") + "STATISTICS_MONTH <= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_MONTH_End).ToString("yyyyMM");
	            }
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    // Each comma-separated ID is passed through TryParseToInt before it is written
                    // into the IN list, so "3,5" becomes SERVERPART_ID IN (3,5).
                    strWhereSQL += (strWhereSQL == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + string.Join(",", Array.ConvertAll(searchModel.SearchParameter.SERVERPART_IDS.Split(','), id => id.TryParseToInt().ToString())) + ")";
                }
                if (searchModel.SearchParameter.SERVERPART_CODES.TryParseToString() != "")
                {
                    // Quotes inside the codes are doubled and each comma becomes a closing and
                    // opening quote, so A1,B'2 becomes SERVERPART_CODE IN ('A1','B''2').
                    strWhereSQL += (strWhereSQL == "" ? " WHERE " : " AND ") + "SERVERPART_CODE IN ('" + searchModel.SearchParameter.SERVERPART_CODES.Replace("'", "''").Replace(",", "','") + "')";
                }
	        }
	        // The database query applies only strWhereSQL; the keyword filter, sort and paging
	        // below all work on this in-memory table.
	        DataTable dt = new SuperMap.RealEstate.ExchangeData.Business.SELLDATA(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.T_CUSTOMERGROUP_AMOUNT" + strWhereSQL, null);

            #region 模糊查询

            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] keys = searchModel.keyWord.Key.Split(',');

                foreach (var key in keys)
                {
                    // One LIKE clause per listed column, joined with or, all using the same value:
                    // keys NAME,CODE with value ab give [NAME] like '%ab%' or [CODE] like '%ab%'.
                    strLikeSQL = strLikeSQL + (strLikeSQL == "" ? "" : " or ") + QuoteFilterColumn(key) + " like '%" + EscapeFilterLikeValue(searchModel.keyWord.Value) + "%'";
                }
            }

            if (strLikeSQL != "")
            {
                // RowFilter uses DataColumn expression syntax, not Oracle SQL, which is why the
                // column and value are escaped by the two helpers below.
                dt.DefaultView.RowFilter = strLikeSQL;
            }
             
            #endregion
             
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies only the rows that pass the filter, in sorted order, so the count on
            // the next line is the number of matches before paging.
            dt = dt.DefaultView.ToTable();
            TotalCount = dt.Rows.Count;

            // Paging runs after TotalCount is set, so the caller gets the full match count while
            // the list holds only the requested page.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow dr in dt.Rows)
            {
                CUSTOMERGROUP_AMOUNTModel curCUSTOMERGROUP_AMOUNTModel = new CUSTOMERGROUP_AMOUNTModel();
                BindDataRowToModel(dr, curCUSTOMERGROUP_AMOUNTModel); 
                CUSTOMERGROUP_AMOUNTList.Add(curCUSTOMERGROUP_AMOUNTModel); 
            } 
            return CUSTOMERGROUP_AMOUNTList; 
        }

        private static string QuoteFilterColumn(string columnName)
        {
            // Wraps a keyword column name in brackets for RowFilter, trimming spaces and escaping
            // backslash and closing bracket with a backslash: " a]b " becomes [a\]b].
            return "[" + columnName.Trim().Replace("\\", "\\\\").Replace("]", "\\]") + "]";
        }

        private static string EscapeFilterLikeValue(string value)
        {
            StringBuilder sb = new StringBuilder();
            // A null value is treated as empty, which yields the pattern '%%'.
            foreach (char c in value ?? "")
            {
                // In RowFilter LIKE, * and % are wildcards, so they, like the brackets, are
                // wrapped in brackets to match literally: 50% becomes 50[%]; a quote is doubled to
                // stay inside the string literal.
                if (c == '*' || c == '%' || c == '[' || c == ']') { sb.Append('[').Append(c).Append(']'); }
                else if (c == '\'') { sb.Append("''"); }
                else { sb.Append(c); }
            }
            return sb.ToString();
        }

        #endregion
        
        
        #region bindDataRowToModel 向Model对象赋值

        /// <summary>
        /// 向Model对象赋值
        /// </summary>
        /// <param name="drCUSTOMERGROUP_AMOUNT"></param>
        /// <param name="curCUSTOMERGROUP_AMOUNTModel"></param>
        public static void BindDataRowToModel(DataRow drCUSTOMERGROUP_AMOUNT, CUSTOMERGROUP_AMOUNTModel curCUSTOMERGROUP_AMOUNTModel)
        {
            // The DataRow indexer throws if the row lacks any of these columns. A DBNull value
            // gives "" from ToString, so each guarded property keeps its current value when its
            // column is null.
            if (drCUSTOMERGROUP_AMOUNT["CUSTOMERGROUP_AMOUNT_ID"].ToString() != "")
            {
                 curCUSTOMERGROUP_AMOUNTModel.CUSTOMERGROUP_AMOUNT_ID = drCUSTOMERGROUP_AMOUNT["CUSTOMERGROUP_AMOUNT_ID"].TryParseToInt();
            }
            if (!string.IsNullOrWhiteSpace(drCUSTOMERGROUP_AMOUNT["STATISTICS_MONTH"].ToString()))
            {
                // This check uses IsNullOrWhiteSpace rather than an empty-string test, so blank
                // month text also leaves the property unset.
                curCUSTOMERGROUP_AMOUNTModel.STATISTICS_MONTH = drCUSTOMERGROUP_AMOUNT["STATISTICS_MONTH"].ToString().TranslateDateTime();
            }
            if (drCUSTOMERGROUP_AMOUNT["PROVINCE_ID"].ToString() != "")
            {
                 curCUSTOMERGROUP_AMOUNTModel.PROVINCE_ID = drCUSTOMERGROUP_AMOUNT["PROVINCE_ID"].TryParseToInt();
            }
            if (drCUSTOMERGROUP_AMOUNT["SERVERPART_ID"].ToString() != "")
            {
                 curCUSTOMERGROUP_AMOUNTModel.SERVERPART_ID = drCUSTOMERGROUP_AMOUNT["SERVERPART_ID"].TryParseToInt();
            }
            // The two text columns are copied without a guard, so a null value becomes "".
            curCUSTOMERGROUP_AMOUNTModel.SERVERPART_CODE = drCUSTOMERGROUP_AMOUNT["SERVERPART_CODE"].ToString();
	        curCUSTOMERGROUP_AMOUNTModel.SERVERPART_NAME = drCUSTOMERGROUP_AMOUNT["SERVERPART_NAME"].ToString();
            if (drCUSTOMERGROUP_AMOUNT["AMOUNT_00"].ToString() != "")
            {
                 curCUSTOMERGROUP_AMOUNTModel.AMOUNT_00 = drCUSTOMERGROUP_AMOUNT["AMOUNT_00"].TryParseToDouble();
            }
            if (drCUSTOMERGROUP_AMOUNT["AMOUNT_90"].ToString() != "")
            {
                 curCUSTOMERGROUP_AMOUNTModel.AMOUNT_90 = drCUSTOMERGROUP_AMOUNT["AMOUNT_90"].TryParseToDouble();
            }
            if (drCUSTOMERGROUP_AMOUNT["AMOUNT_80"].ToString() != "")
            {
                 curCUSTOMERGROUP_AMOUNTModel.AMOUNT_80 = drCUSTOMERGROUP_AMOUNT["AMOUNT_80"].TryParseToDouble();
            }
            if (drCUSTOMERGROUP_AMOUNT["AMOUNT_70"].ToString() != "")
            {
                 curCUSTOMERGROUP_AMOUNTModel.AMOUNT_70 = drCUSTOMERGROUP_AMOUNT["AMOUNT_70"].TryParseToDouble();
            }
            if (drCUSTOMERGROUP_AMOUNT["AMOUNT_MALE"].ToString() != "")
            {
                 curCUSTOMERGROUP_AMOUNTModel.AMOUNT_MALE = drCUSTOMERGROUP_AMOUNT["AMOUNT_MALE"].TryParseToDouble();
            }
            if (drCUSTOMERGROUP_AMOUNT["AMOUNT_FEMALE"].ToString() != "")
            {
                 curCUSTOMERGROUP_AMOUNTModel.AMOUNT_FEMALE = drCUSTOMERGROUP_AMOUNT["AMOUNT_FEMALE"].TryParseToDouble();
            }
            if (drCUSTOMERGROUP_AMOUNT["TOTAL_COUNT"].ToString() != "")
            {
                 curCUSTOMERGROUP_AMOUNTModel.TOTAL_COUNT = drCUSTOMERGROUP_AMOUNT["TOTAL_COUNT"].TryParseToInt();
            }
         
	     }

	    #endregion
    	
	    #endregion
    	
	    #region 单个CUSTOMERGROUP_AMOUNT对象

        #region getCUSTOMERGROUP_AMOUNTDetail 获取CUSTOMERGROUP_AMOUNT单个实例对象

        /// <summary>
        /// 获取CUSTOMERGROUP_AMOUNT单个实例对象
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="CUSTOMERGROUP_AMOUNTId">对象ID</param>
        /// <returns>单个CUSTOMERGROUP_AMOUNTModel对象</returns> 
        public static CUSTOMERGROUP_AMOUNTModel GetCUSTOMERGROUP_AMOUNTDetail(Transaction transaction, int CUSTOMERGROUP_AMOUNTId)
        {
            // When no row matches, this new model is returned with none of its properties set.
            CUSTOMERGROUP_AMOUNTModel curCUSTOMERGROUP_AMOUNTModel = new CUSTOMERGROUP_AMOUNTModel();

            string strWhereSQL = "WHERE CUSTOMERGROUP_AMOUNT_ID = " + CUSTOMERGROUP_AMOUNTId.ToString();

            DataTable dt = new SuperMap.RealEstate.ExchangeData.Business.SELLDATA(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.T_CUSTOMERGROUP_AMOUNT " + strWhereSQL, null);

            if (dt.Rows.Count > 0)
            { 
                BindDataRowToModel(dt.Rows[0], curCUSTOMERGROUP_AMOUNTModel);  
            }

            return curCUSTOMERGROUP_AMOUNTModel;
        }

        #endregion

        #region synchroCUSTOMERGROUP_AMOUNT 同步修改信息（有新增数据，无则修改数据）

        /// <summary>
        /// 同步修改信息（有新增数据，无则修改数据）
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="curCUSTOMERGROUP_AMOUNTModel">更改对象</param>
        public static bool SynchroCUSTOMERGROUP_AMOUNT(Transaction transaction, CUSTOMERGROUP_AMOUNTModel curCUSTOMERGROUP_AMOUNTModel)
        {
            // Stays true; false is returned only from the branch where the given ID has no row.
            bool isSynchro = true;
            string inserOrUpdateSQL = "";

            List<string> noColumns = new List<string>(); Dictionary<string, string> customColumns = new Dictionary<string, string>();
            string tableName = "HIGHWAY_SELLDATA.T_CUSTOMERGROUP_AMOUNT";
            string keyName = "CUSTOMERGROUP_AMOUNT_ID";
            string seqName = "SEQ_CUSTOMERGROUP_AMOUNT";

            noColumns.Add("STATISTICS_MONTH_Start");
            noColumns.Add("STATISTICS_MONTH_End");
            noColumns.Add("SERVERPART_IDS");
            noColumns.Add("SERVERPART_CODES");

            if (!string.IsNullOrWhiteSpace(curCUSTOMERGROUP_AMOUNTModel.STATISTICS_MONTH))
            {
                // STATISTICS_MONTH is stored as a yyyyMM number, as the list and the customer
                // reports read it. DateTime.Parse throws on text that is not a date.
                customColumns.Add("STATISTICS_MONTH", DateTime.Parse(curCUSTOMERGROUP_AMOUNTModel.STATISTICS_MONTH).ToString("yyyyMM"));
            }
            else
            {
                // With no month given, the column is written as SQL NULL.
                customColumns.Add("STATISTICS_MONTH", "NULL");
            }

            SuperMap.RealEstate.ExchangeData.Business.SELLDATA sELLDATA = new SuperMap.RealEstate.ExchangeData.Business.SELLDATA(transaction);

            // A set ID means update: the row is first checked to exist, and an ID with no row
            // returns false without writing anything.
            if (curCUSTOMERGROUP_AMOUNTModel.CUSTOMERGROUP_AMOUNT_ID != null)
            {
                string strWhereSQL = " WHERE CUSTOMERGROUP_AMOUNT_ID = " + curCUSTOMERGROUP_AMOUNTModel.CUSTOMERGROUP_AMOUNT_ID.ToString();
                if (sELLDATA.ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.T_CUSTOMERGROUP_AMOUNT" + strWhereSQL, null).Rows.Count > 0)
                {
                    // Mode 1 with the WHERE clause builds an update of the existing row.
                    inserOrUpdateSQL = OperationDataHelper<CUSTOMERGROUP_AMOUNTModel>.GetTableExcuteSQL(curCUSTOMERGROUP_AMOUNTModel, 1, tableName, keyName, seqName, customColumns, noColumns, strWhereSQL);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // A new key is taken from SEQ_CUSTOMERGROUP_AMOUNT and written back to the model
                // before the insert is built, so the caller can read the new ID afterwards.
                DataTable dataTable = sELLDATA.ExecuteDataTable("SELECT " + seqName + ".NEXTVAL FROM DUAL", null);
                curCUSTOMERGROUP_AMOUNTModel.CUSTOMERGROUP_AMOUNT_ID = dataTable.Rows[0][0].TryParseToInt();
                // Mode 0 builds an insert that includes the key just assigned.
                inserOrUpdateSQL = OperationDataHelper<CUSTOMERGROUP_AMOUNTModel>.GetTableExcuteSQL(curCUSTOMERGROUP_AMOUNTModel, 0, tableName, keyName, seqName, customColumns, noColumns);
            }

            // Runs on the caller's transaction; no exception is caught, so a failed statement
            // leaves the method instead of returning false.
            sELLDATA.ExecuteNonQuery(inserOrUpdateSQL, null);

            return isSynchro;
        }

        #endregion

        #region 删除CUSTOMERGROUP_AMOUNT

        /// <summary>
        /// 删除CUSTOMERGROUP_AMOUNT
        /// </summary> 
        /// <param name="transaction">事务</param>
        /// <param name="CUSTOMERGROUP_AMOUNTId">对象ID</param>
        /// <returns>bool</returns> 
        public static bool DeleteCUSTOMERGROUP_AMOUNT(Transaction transaction, int? CUSTOMERGROUP_AMOUNTId)
        {
            bool isDelete = false;
            if (CUSTOMERGROUP_AMOUNTId.HasValue) { }
            return isDelete;
        }

        #endregion
	    
	    #endregion
    }
}
