/*
 * Reads and writes rows of HIGHWAY_STORAGE.T_SPSTATICTYPE through a HIGHWAYPROINST object built on
 * the caller's transaction. The list query turns the search model into a WHERE clause, loads all
 * matching rows, then applies the keyword filter, sort and paging in memory, mapping each row with
 * BindDataRowToModel. The sync method updates an existing row by ID or draws a new ID from a
 * sequence and inserts. Deletion goes through the SPSTATICTYPE business object, which must find
 * the row before deleting it.
 */
using System.Data;
using System.Collections.Generic;
using SuperMap.RealEstate.ServiceModel;
using HZQR.Common;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Model;
using HZQR.Common.Common;
using System.Data.OracleClient;
using System;
using System.Text;
using AlsaRen.Common.Model;


namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// t_SPSTATICTYPE 表操作 <br />
    /// </summary>
    public class SPSTATICTYPEHelper
    { 
	    
	    #region List<SPSTATICTYPEModel>对象

        #region getSPSTATICTYPEList 获取SPSTATICTYPE列表

        /// <summary>
        /// 获取SPSTATICTYPE列表
        /// </summary> 
        /// <param name="transaction">事务</param>
        /// <param name="searchModel">搜索条件实体</param>
        /// <returns>List<SPSTATICTYPEModel>对象集合</returns> 
        public static List<SPSTATICTYPEModel> GetSPSTATICTYPEList(Transaction transaction, SearchModel<SPSTATICTYPEModel> searchModel)
        { 
			// The overload without a count passes a local counter and discards the total.
			int TotalCount = 0; 
		    return GetSPSTATICTYPEList(transaction,ref TotalCount, searchModel);
        }

        #endregion
        
        #region getSPSTATICTYPEList 获取SPSTATICTYPE列表

        /// <summary>
        /// 获取SPSTATICTYPE列表
        /// </summary> 
        /// <param name="transaction">事务</param>
        /// <param name="searchModel">搜索条件实体</param>
        /// <returns>List<SPSTATICTYPEModel>对象集合</returns> 
        public static List<SPSTATICTYPEModel> GetSPSTATICTYPEList(Transaction transaction,ref int TotalCount, SearchModel<SPSTATICTYPEModel> searchModel)
        { 
	        List<SPSTATICTYPEModel> SPSTATICTYPEList = new List<SPSTATICTYPEModel>();
            string strWhereSQL = "";
            string strLikeSQL = "";
	        if(searchModel.SearchParameter != null)
	        { 
               // Every search property is handled by GetWhereSQL here, with no ignore list and no
               // extra conditions.
               strWhereSQL = OperationDataHelper<SPSTATICTYPEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
               if (strWhereSQL != "") 
               {
                    strWhereSQL = " WHERE " + strWhereSQL;
               }
	        }
            
            //判断构建sql语句
            DataTable dt = new SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_SPSTATICTYPE" + strWhereSQL, null);

            #region 模糊查询

            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] keys = searchModel.keyWord.Key.Split(',');

                foreach (var key in keys)
                {
                    // One LIKE clause per comma-separated column, joined with or, all matching the
                    // same value; columns and value are escaped by the helpers below for RowFilter
                    // syntax.
                    strLikeSQL = strLikeSQL + (strLikeSQL == "" ? "" : " or ") + QuoteFilterColumn(key) + " like '%" + EscapeFilterLikeValue(searchModel.keyWord.Value) + "%'";
                }
            }

            if (strLikeSQL != "")
            {
                dt.DefaultView.RowFilter = strLikeSQL;
            }
             
            #endregion
             
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies only the filtered rows in sorted order, so TotalCount counts all
            // matches before the page is cut.
            dt = dt.DefaultView.ToTable();
            TotalCount = dt.Rows.Count;

            // The page is cut after TotalCount is set, so the caller sees the full match count.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow dr in dt.Rows)
            {
                SPSTATICTYPEModel curSPSTATICTYPEModel = new SPSTATICTYPEModel();
                BindDataRowToModel(dr, curSPSTATICTYPEModel); 
                SPSTATICTYPEList.Add(curSPSTATICTYPEModel); 
            } 
            return SPSTATICTYPEList; 
        }

        private static string QuoteFilterColumn(string columnName)
        {
            // Brackets the trimmed column name for RowFilter, escaping backslash and closing
            // bracket: " a]b " becomes [a\]b].
            return "[" + columnName.Trim().Replace("\\", "\\\\").Replace("]", "\\]") + "]";
        }

        private static string EscapeFilterLikeValue(string value)
        {
            StringBuilder sb = new StringBuilder();
            // A null value is treated as empty, giving the pattern '%%'.
            foreach (char c in value ?? "")
            {
                // The RowFilter wildcards * and % and the brackets are wrapped in brackets to
                // match literally, so 50% becomes 50[%]; a quote is doubled to stay inside the
                // literal.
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
        /// <param name="drSPSTATICTYPE"></param>
        /// <param name="curSPSTATICTYPEModel"></param>
        public static void BindDataRowToModel(DataRow drSPSTATICTYPE, SPSTATICTYPEModel curSPSTATICTYPEModel)
        {
            // The row must contain all three columns, or the indexer throws; a DBNull value gives
            // "" and leaves that property unchanged.
            if (drSPSTATICTYPE["SPSTATICTYPE_ID"].ToString() != "")
            {
                 curSPSTATICTYPEModel.SPSTATICTYPE_ID = drSPSTATICTYPE["SPSTATICTYPE_ID"].TryParseToInt();
            }
            if (drSPSTATICTYPE["SERVERPART_ID"].ToString() != "")
            {
                 curSPSTATICTYPEModel.SERVERPART_ID = drSPSTATICTYPE["SERVERPART_ID"].TryParseToInt();
            }
            if (drSPSTATICTYPE["SERVERPARTTYPE_ID"].ToString() != "")
            {
                 curSPSTATICTYPEModel.SERVERPARTTYPE_ID = drSPSTATICTYPE["SERVERPARTTYPE_ID"].TryParseToInt();
            }
         
	     }

	    #endregion
    	
	    #endregion
    	
	    #region 单个SPSTATICTYPE对象

        #region getSPSTATICTYPEDetail 获取SPSTATICTYPE单个实例对象

        /// <summary>
        /// 获取SPSTATICTYPE单个实例对象
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="SPSTATICTYPEId">对象ID</param>
        /// <returns>单个SPSTATICTYPEModel对象</returns> 
        public static SPSTATICTYPEModel GetSPSTATICTYPEDetail(Transaction transaction, int SPSTATICTYPEId)
        {
            // When no row has this ID, the model is returned with no properties set.
            SPSTATICTYPEModel curSPSTATICTYPEModel = new SPSTATICTYPEModel();

            string strWhereSQL = "WHERE SPSTATICTYPE_ID = " + SPSTATICTYPEId.ToString();

            DataTable dt = new SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_SPSTATICTYPE " + strWhereSQL, null);

            if (dt.Rows.Count > 0)
            { 
                BindDataRowToModel(dt.Rows[0], curSPSTATICTYPEModel);  
            }

            return curSPSTATICTYPEModel;
        }

        #endregion

        #region synchroSPSTATICTYPE 同步修改信息（有新增数据，无则修改数据）

        /// <summary>
        /// 同步修改信息（有新增数据，无则修改数据）
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="curSPSTATICTYPEModel">更改对象</param>
        public static bool SynchroSPSTATICTYPE(Transaction transaction, SPSTATICTYPEModel curSPSTATICTYPEModel)
        {
            bool isSynchro = true;
            string inserOrUpdateSQL = "";

            // Both collections stay empty, so every model property goes to GetTableExcuteSQL with
            // no custom values or exclusions.
            List<string> noColumns = new List<string>(); Dictionary<string, string> customColumns = new Dictionary<string, string>();
            string tableName = "HIGHWAY_STORAGE.T_SPSTATICTYPE";
            string keyName = "SPSTATICTYPE_ID";
            string seqName = "SEQ_SPSTATICTYPE";

            SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST hIGHWAYPROINST = new SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction);

            // A set ID means update, but only if a row with that ID exists; otherwise false is
            // returned and nothing is written.
            if (curSPSTATICTYPEModel.SPSTATICTYPE_ID != null)
            {
                string strWhereSQL = " WHERE SPSTATICTYPE_ID = " + curSPSTATICTYPEModel.SPSTATICTYPE_ID.ToString();
                if (hIGHWAYPROINST.ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_SPSTATICTYPE" + strWhereSQL, null).Rows.Count > 0)
                {
                    // Mode 1 with the WHERE clause builds an update of the existing row.
                    inserOrUpdateSQL = OperationDataHelper<SPSTATICTYPEModel>.GetTableExcuteSQL(curSPSTATICTYPEModel, 1, tableName, keyName, seqName, customColumns, noColumns, strWhereSQL);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // A new key is taken from SEQ_SPSTATICTYPE and stored on the model before the
                // insert is built, so the caller can read it afterwards.
                DataTable dataTable = hIGHWAYPROINST.ExecuteDataTable("SELECT " + seqName + ".NEXTVAL FROM DUAL", null);
                curSPSTATICTYPEModel.SPSTATICTYPE_ID = dataTable.Rows[0][0].TryParseToInt();
                // Mode 0 builds an insert that includes the key just assigned.
                inserOrUpdateSQL = OperationDataHelper<SPSTATICTYPEModel>.GetTableExcuteSQL(curSPSTATICTYPEModel, 0, tableName, keyName, seqName, customColumns, noColumns);
            }

            // Runs on the caller's transaction; nothing is caught, so a failed statement leaves
            // the method instead of returning false.
            hIGHWAYPROINST.ExecuteNonQuery(inserOrUpdateSQL, null);

            return isSynchro;
        }

        #endregion

        #region 删除SPSTATICTYPE

        /// <summary>
        /// 删除SPSTATICTYPE
        /// </summary> 
        /// <param name="transaction">事务</param>
        /// <param name="SPSTATICTYPEId">对象ID</param>
        /// <returns>bool</returns> 
        public static bool DeleteSPSTATICTYPE(Transaction transaction, int? SPSTATICTYPEId)
        {
            bool isDelete = false;
            // A null ID returns false without touching the database.
            if (SPSTATICTYPEId.HasValue) {
                SuperMap.RealEstate.HighWay.Storage.Business.SPSTATICTYPE detailBll = new global::SuperMap.RealEstate.HighWay.Storage.Business.SPSTATICTYPE(transaction);
                detailBll.SPSTATICTYPE_ID = SPSTATICTYPEId;
                // Select looks the row up by the ID set on the line above; true is returned only
                // when it reports a row and Delete has been called.
                if (detailBll.Select()) { detailBll.Delete(); isDelete = true; }
            }
            return isDelete;
        }

        #endregion
	    
	    #endregion
    }
}
