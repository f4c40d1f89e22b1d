/*
 * Reads, maps and writes rows of CONTRACT_STORAGE.T_CONTRACT_SYN and of its copy in
 * CONTRACT_HISTORY through a data-access object opened on the caller's transaction. Both list
 * methods follow one path: they build an optional SQL WHERE from the search parameters and load
 * every matching row. They then filter by keyword, sort and count in memory, cut out one page, and
 * map each row through BindDataRowToModel. The detail lookup fetches one row by id with the same
 * mapper. The sync method first copies an existing row into the history table, then writes the
 * model back as an update or, if no row exists, an insert.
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
    /// 商城签约管理合同签约表操作帮助
    /// </summary>
    public class ContractSynHelper
    {
        /// <summary>
        /// 获取商城签约管理合同签约表列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<ContractSynModel> GetContractSynList(Transaction transaction, ref int TotalCount, SearchModel<ContractSynModel> searchModel)
        {
            // Both query pieces start empty, so no WHERE clause and no row filter are applied when
            // the search model supplies none.
            List<ContractSynModel> dtoList = new List<ContractSynModel>();
            string condition = "";
            string keyWord = "";

            if (searchModel.SearchParameter != null)
            {
                // The WHERE body comes from the search parameter and query type, and the keyword
                // WHERE is only prefixed when that text is non-empty, so an empty result leaves a
                // plain SELECT of the whole table.
                condition = OperationDataHelper<ContractSynModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (condition != "")
                {
                    condition = " WHERE " + condition;
                }
            }

            SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT dalContractSyn = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction);
            // Rows come back unpaged; the keyword filter, sort and paging below all work on this
            // in-memory DataTable, so their cost grows with every row the WHERE lets through.
            DataTable dt = dalContractSyn.ExecuteDataTable("SELECT * FROM CONTRACT_STORAGE.T_CONTRACT_SYN" + condition, null);

            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key is a comma-separated list of column names and Value the text sought; each
                // column gets its own LIKE term and the terms are joined with OR. For example, Key
                // "COMPACT_NAME,COMPACT_CODE" with Value "A'B" gives "COMPACT_NAME like '%A''B%'
                // or COMPACT_CODE like '%A''B%'", with the quote doubled for the expression
                // syntax.
                foreach (var w in searchModel.keyWord.Key.Split(','))
                {
                    keyWord += (keyWord == "" ? "" : " or ") + w + " like '%" + searchModel.keyWord.Value?.Replace("'", "''") + "%'";
                }
            }

            if (keyWord != "")
            {
                // This is a DataView RowFilter expression evaluated in memory, not SQL, so each
                // name in Key must match a column of the loaded DataTable.
                dt.DefaultView.RowFilter = keyWord;
            }

            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable materialises the filtered, sorted view, so the count and the paging below
            // see only matching rows, in sort order.
            dt = dt.DefaultView.ToTable();
            // TotalCount is taken before paging, so callers get the number of all matching rows
            // rather than the size of the returned page.
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex); //分页
            foreach (DataRow dr in dt.Rows)
            {
                // Each row gets a fresh model, so the returned list keeps the order of the sorted
                // page.
                ContractSynModel model = new ContractSynModel();
                BindDataRowToModel(dr, model);
                dtoList.Add(model);
            }
            return dtoList;
        }
        
        
        /// <summary>
        /// 绑定数据行到DTO对象
        /// </summary>
        /// <param name="drContractSyn"></param>
        /// <param name="contract_synModel"></param>
        public static void BindDataRowToModel(DataRow drContractSyn, ContractSynModel contract_synModel)
        {
            // Text columns are copied with ToString, so a database NULL (DBNull) becomes an empty
            // string; the date columns of this table are kept as strings as well, not parsed.
            contract_synModel.COMPACT_TYPE = drContractSyn["COMPACT_TYPE"].ToString();
            contract_synModel.COMPACT_NAME = drContractSyn["COMPACT_NAME"].ToString();
            contract_synModel.COMPACT_CODE = drContractSyn["COMPACT_CODE"].ToString();
            contract_synModel.ORGANIZER_TEL = drContractSyn["ORGANIZER_TEL"].ToString();
            contract_synModel.FIRSTPART_NAME = drContractSyn["FIRSTPART_NAME"].ToString();
            contract_synModel.FIRSTPART_MOBILE = drContractSyn["FIRSTPART_MOBILE"].ToString();
            contract_synModel.FIRSTPART_LINKMAN = drContractSyn["FIRSTPART_LINKMAN"].ToString();
            contract_synModel.SECONDPART_NAME = drContractSyn["SECONDPART_NAME"].ToString();
            contract_synModel.SECONDPART_MOBILE = drContractSyn["SECONDPART_MOBILE"].ToString();
            contract_synModel.SECONDPART_LINKMAN = drContractSyn["SECONDPART_LINKMAN"].ToString();
            contract_synModel.THREEPART_NAME = drContractSyn["THREEPART_NAME"].ToString();
            contract_synModel.THREEPART_MOBILE = drContractSyn["THREEPART_MOBILE"].ToString();
            contract_synModel.THREEPART_LINKMAN = drContractSyn["THREEPART_LINKMAN"].ToString();
            contract_synModel.COMPACT_STARTDATE = drContractSyn["COMPACT_STARTDATE"].ToString();
            contract_synModel.COMPACT_ENDDATE = drContractSyn["COMPACT_ENDDATE"].ToString();

            // Numeric columns are parsed only when their text is non-empty, so a NULL leaves the
            // property at whatever value the model already held.
            if (drContractSyn["COMPACT_AMOUNT"].ToString() != "")
            {
                contract_synModel.COMPACT_AMOUNT = drContractSyn["COMPACT_AMOUNT"].TryParseToDouble();
            }

            if (drContractSyn["DURATION"].ToString() != "")
            {
                contract_synModel.DURATION = drContractSyn["DURATION"].TryParseToDouble();
            }

            if (drContractSyn["SECURITYDEPOSIT"].ToString() != "")
            {
                contract_synModel.SECURITYDEPOSIT = drContractSyn["SECURITYDEPOSIT"].TryParseToDouble();
            }

            contract_synModel.ATTACHMENT_URL = drContractSyn["ATTACHMENT_URL"].ToString();
            contract_synModel.BUSINESS_TRADE = drContractSyn["BUSINESS_TRADE"].ToString();
            contract_synModel.BUSINESS_BRAND = drContractSyn["BUSINESS_BRAND"].ToString();
            contract_synModel.BUSINESS_TYPE = drContractSyn["BUSINESS_TYPE"].ToString();

            // Same empty-text check as the amount, duration and deposit columns above.
            if (drContractSyn["OPERATING_AREA"].ToString() != "")
            {
                contract_synModel.OPERATING_AREA = drContractSyn["OPERATING_AREA"].TryParseToDouble();
            }

            contract_synModel.OPERATING_SITE = drContractSyn["OPERATING_SITE"].ToString();
            contract_synModel.OPERATING_SCOPE = drContractSyn["OPERATING_SCOPE"].ToString();
            contract_synModel.RENTFREE_STARTDATE = drContractSyn["RENTFREE_STARTDATE"].ToString();
            contract_synModel.RENTFREE_ENDDATE = drContractSyn["RENTFREE_ENDDATE"].ToString();
            contract_synModel.DECORATE_STARTDATE = drContractSyn["DECORATE_STARTDATE"].ToString();
            contract_synModel.DECORATE_ENDDATE = drContractSyn["DECORATE_ENDDATE"].ToString();
            contract_synModel.COMPACT_BASIS = drContractSyn["COMPACT_BASIS"].ToString();
            contract_synModel.COMPACT_DPDESC = drContractSyn["COMPACT_DPDESC"].ToString();
            contract_synModel.ERVERPART_NAMES = drContractSyn["ERVERPART_NAMES"].ToString();
            contract_synModel.APPROVE_STATE = drContractSyn["APPROVE_STATE"].ToString();
            contract_synModel.COMPACT_STATE = drContractSyn["COMPACT_STATE"].ToString();
            contract_synModel.COMPACT_DESC = drContractSyn["COMPACT_DESC"].ToString();
            // The id is read as a string, matching SynchroContractSyn, which quotes it as text in
            // its WHERE clause.
            contract_synModel.CONTRACT_SYN_ID = drContractSyn["CONTRACT_SYN_ID"].ToString();
        }
        
        /// <summary>
        /// 获取商城签约管理合同签约表信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ContractSynId"></param>
        /// <returns></returns>
        public static ContractSynModel GetContractSynDetail(Transaction transaction, int ContractSynId)
        {
            // A new model is returned even when no row matches, so an unknown id gives an unfilled
            // object rather than null.
            ContractSynModel contract_synModel = new ContractSynModel();
            // The int id is placed in the SQL as a bare number.
            string condition = "WHERE CONTRACT_SYN_ID = " + ContractSynId.ToString();
            SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT dalContractSyn = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction);
            DataTable dt = dalContractSyn.ExecuteDataTable("SELECT * FROM CONTRACT_STORAGE.T_CONTRACT_SYN " + condition, null);
            // Only the first row is bound if more than one row carries the id.
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], contract_synModel);
            }
            return contract_synModel;
        }

        /// <summary>
        /// 同步商城签约管理合同签约表信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="contract_synModel"></param>
        /// <returns></returns>
        public static bool SynchroContractSyn(Transaction transaction, ContractSynModel contract_synModel)
        {
            // The empty remove list and key dictionary go to the SQL builder unchanged; tableName,
            // priKey and seqName name the target table, its key column and its sequence.
            List<string> removeFieldList = new List<string>();
            Dictionary<string, string> dicPrimaryKeys = new Dictionary<string, string>();
            string tableName = "CONTRACT_STORAGE.T_CONTRACT_SYN";
            string priKey = "CONTRACT_SYN_ID";
            string seqName = "SEQ_CONTRACT_SYN";
            SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT dalContractSyn = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction);

            string sql;
            // Single quotes in the id are doubled before it is placed between quotes in both WHERE
            // clauses; a null id yields "CONTRACT_SYN_ID = ''".
            string synId = contract_synModel.CONTRACT_SYN_ID?.Replace("'", "''");
            string strWhere = " WHERE CONTRACT_SYN_ID = '" + synId + "'";
            // Whether a row with this id already exists decides between the update branch and the
            // insert branch.
            if (dalContractSyn.ExecuteDataTable("SELECT * FROM CONTRACT_STORAGE.T_CONTRACT_SYN" + strWhere, null).Rows.Count > 0)
            {
                // The current row is copied into the history table inside the same transaction
                // before it is overwritten, so each sync of an existing row appends its prior
                // state; SELECT * into the table relies on both tables having the same columns in
                // the same order.
                sql = @"INSERT INTO CONTRACT_HISTORY.T_CONTRACT_SYN SELECT * FROM CONTRACT_STORAGE.T_CONTRACT_SYN 
                     WHERE CONTRACT_SYN_ID = '" + synId + @"' ";
                dalContractSyn.ExecuteNonQuery(sql, null);
                // The update is built with mode 1 and the same WHERE clause used for the existence
                // check, so it targets exactly the row just copied.
                sql = OperationDataHelper<ContractSynModel>.GetTableExcuteSQL(contract_synModel, 1, tableName, priKey, seqName, dicPrimaryKeys, removeFieldList, strWhere);
            }
            else
            {
                // The insert is built with mode 0 and no key column name, passing only the
                // sequence name.
                sql = OperationDataHelper<ContractSynModel>.GetTableExcuteSQL(contract_synModel, 0, tableName, null, seqName, dicPrimaryKeys, removeFieldList);
            }
            // True when the final update or insert affected at least one row; the row count of the
            // history copy does not enter the result.
            return dalContractSyn.ExecuteNonQuery(sql, null) > 0;
        }

        /// <summary>
        /// 删除商城签约管理合同签约表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ContractSynId"></param>
        /// <returns></returns>
        public static bool DeleteContractSyn(Transaction transaction, int? ContractSynId)
        {
            bool deleteSign = false;
            return deleteSign;
        }

        /// <summary>
        /// 获取商城签约管理合同签约表列表(历史)
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<ContractSynModel> GetContractSyn_HIS_List(Transaction transaction, ref int TotalCount, SearchModel<ContractSynModel> searchModel)
        {
            // Same path as GetContractSynList but reading CONTRACT_HISTORY.T_CONTRACT_SYN, where
            // one CONTRACT_SYN_ID can appear once per earlier saved version.
            List<ContractSynModel> dtoList = new List<ContractSynModel>();
            string condition = "";
            string keyWord = "";

            if (searchModel.SearchParameter != null)
            {
                condition = OperationDataHelper<ContractSynModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (condition != "")
                {
                    condition = " WHERE " + condition;
                }
            }

            SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT dalContractSyn = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction);
            // The search WHERE clause is applied to the history table, whose column names match
            // the live table.
            DataTable dt = dalContractSyn.ExecuteDataTable("SELECT * FROM CONTRACT_HISTORY.T_CONTRACT_SYN" + condition, null);

            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (var w in searchModel.keyWord.Key.Split(','))
                {
                    // Same comma-split, OR-joined LIKE filter as the live list, with quotes in the
                    // search text doubled.
                    keyWord += (keyWord == "" ? "" : " or ") + w + " like '%" + searchModel.keyWord.Value?.Replace("'", "''") + "%'";
                }
            }

            if (keyWord != "")
            {
                dt.DefaultView.RowFilter = keyWord;
            }

            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();
            // Counts every matching history row before the page is cut.
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex); //分页
            foreach (DataRow dr in dt.Rows)
            {
                ContractSynModel model = new ContractSynModel();
                // History rows have the live table's columns, so the same mapper reads them.
                BindDataRowToModel(dr, model);
                dtoList.Add(model);
            }
            return dtoList;
        }
    }
}
