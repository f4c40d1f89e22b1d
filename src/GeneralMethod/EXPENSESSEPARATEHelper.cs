/*
 * Reads, saves and soft-deletes expense-separate rows in CONTRACT_STORAGE.T_EXPENSESSEPARATE, each
 * linked through EXPENSESPREPAID_ID to a prepaid row. The list query builds a SQL WHERE clause
 * from the search parameters and loads every matching row. It then filters by keyword, sorts and
 * pages in memory, and binds each row with BindDataRowToModel, which the detail query also uses.
 * Saving chooses insert or update by whether the model has an ID. Deleting only sets
 * EXPENSESSEPARATE_STATE to 0, which excludes the row from the prepaid helper's sum, since that
 * sum counts only state 1.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.Contract.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace AlsaRen.Common.GeneralMethod
{
    public class EXPENSESSEPARATEHelper
    {
        /// <summary>
        /// Returns one page of models and sets TotalCount to the count after SQL and keyword
        /// filtering but before paging. All rows matching the WHERE clause are read before the
        /// in-memory filter, sort and page.
        /// </summary>
        public static List<EXPENSESSEPARATEModel> GetEXPENSESSEPARATEList(Transaction transaction, ref int TotalCount, SearchModel<EXPENSESSEPARATEModel> searchModel)
        {
            List<EXPENSESSEPARATEModel> expensesseparateModelList = new List<EXPENSESSEPARATEModel>();

            string whereSql = "";
            string keyWordSql = "";
            if (searchModel.SearchParameter != null)
            {
                // No extra field names are passed here, so every condition comes from the generic
                // builder.
                whereSql = OperationDataHelper<EXPENSESSEPARATEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (whereSql != "")
                {
                    whereSql = " WHERE " + whereSql;
                }
            }

            DataTable dataTable = (new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction)).ExecuteDataTable("SELECT * FROM CONTRACT_STORAGE.T_EXPENSESSEPARATE" + whereSql);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Each comma-separated column name in keyWord.Key gets the same LIKE test, joined
                // with OR, so a match in any one column keeps the row.
                foreach (var key in searchModel.keyWord.Key.Split(','))
                {
                    keyWordSql += (keyWordSql == "" ? "" : " or ") + QuoteFilterColumn(key) + " like '%" + EscapeFilterLikeValue(searchModel.keyWord.Value) + "%'";
                }
            }
            if (keyWordSql != "")
            {
                dataTable.DefaultView.RowFilter = keyWordSql;
            }
            dataTable.DefaultView.Sort = searchModel.SortStr;
            // The filtered, sorted view is copied into a new table so the count and the paging see
            // only the matching rows.
            dataTable = dataTable.DefaultView.ToTable();


            TotalCount = dataTable.Rows.Count;
            dataTable = CommonHelper.GetDataTableWithPageSize(dataTable, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drEXPENSESSEPARATE in dataTable.Rows)
            {
                EXPENSESSEPARATEModel expensesseparateModel = new EXPENSESSEPARATEModel();
                BindDataRowToModel(drEXPENSESSEPARATE, expensesseparateModel);
                expensesseparateModelList.Add(expensesseparateModel);
            }
            return expensesseparateModelList;
        }
        /// <summary>
        /// Brackets a trimmed column name for a DataView expression and escapes backslash and ]
        /// with a backslash. For example, " SEPARATE_ID" becomes "[SEPARATE_ID]".
        /// </summary>
        private static string QuoteFilterColumn(string columnName)
        {
            return "[" + (columnName ?? "").Trim().Replace("\\", "\\\\").Replace("]", "\\]") + "]";
        }
        /// <summary>
        /// Makes the value literal inside a quoted LIKE pattern: *, %, [ and ] are wrapped in
        /// brackets and a single quote is doubled. For example, "a*b" becomes "a[*]b".
        /// </summary>
        private static string EscapeFilterLikeValue(string value)
        {
            StringBuilder builder = new StringBuilder();
            foreach (char c in value ?? "")
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    builder.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    builder.Append("''");
                }
                else
                {
                    builder.Append(c);
                }
            }
            return builder.ToString();
        }
        /// <summary>
        /// Numeric and date fields are set only for non-empty cells, so a DBNull cell keeps the
        /// model default, while text fields become empty strings. A missing column makes the
        /// indexer throw.
        /// </summary>
        public static void BindDataRowToModel(DataRow drEXPENSESSEPARATE, EXPENSESSEPARATEModel expensesseparateModel)
        {
            if (drEXPENSESSEPARATE["EXPENSESSEPARATE_ID"].ToString() != "")
            {
                expensesseparateModel.EXPENSESSEPARATE_ID = (int)drEXPENSESSEPARATE["EXPENSESSEPARATE_ID"].TryParseToInt();
            }
            if (drEXPENSESSEPARATE["EXPENSESPREPAID_ID"].ToString() != "")
            {
                expensesseparateModel.EXPENSESPREPAID_ID = (int)drEXPENSESSEPARATE["EXPENSESPREPAID_ID"].TryParseToInt();
            }
            if (drEXPENSESSEPARATE["SEPARATE_ID"].ToString() != "")
            {
                expensesseparateModel.SEPARATE_ID = (int)drEXPENSESSEPARATE["SEPARATE_ID"].TryParseToInt();
            }
            if (drEXPENSESSEPARATE["SEPARATE_AMOUNT"].ToString() != "")
            {
                expensesseparateModel.SEPARATE_AMOUNT = (double)drEXPENSESSEPARATE["SEPARATE_AMOUNT"].TryParseToDouble();
            }
            if (drEXPENSESSEPARATE["STAFF_ID"].ToString() != "")
            {
                expensesseparateModel.STAFF_ID = (int)drEXPENSESSEPARATE["STAFF_ID"].TryParseToInt();
            }
            expensesseparateModel.STAFF_NAME = drEXPENSESSEPARATE["STAFF_NAME"].ToString();
            if (drEXPENSESSEPARATE["OPERATE_DATE"].ToString() != "")
            {
                expensesseparateModel.OPERATE_DATE = drEXPENSESSEPARATE["OPERATE_DATE"].TryParseToDateTime();
            }
            if (drEXPENSESSEPARATE["EXPENSESSEPARATE_STATE"].ToString() != "")
            {
                expensesseparateModel.EXPENSESSEPARATE_STATE = (short)drEXPENSESSEPARATE["EXPENSESSEPARATE_STATE"].TryParseToShort();
            }
            expensesseparateModel.EXPENSESSEPARATE_DESC = drEXPENSESSEPARATE["EXPENSESSEPARATE_DESC"].ToString();
        }
        /// <summary>
        /// Returns a model with default values rather than null when the ID matches no row.
        /// </summary>
        public static EXPENSESSEPARATEModel GetEXPENSESSEPARATEDetail(Transaction transaction, int EXPENSESSEPARATEId)
        {
            EXPENSESSEPARATEModel expensesseparateModel = new EXPENSESSEPARATEModel();
            string strWhere = "WHERE EXPENSESSEPARATE_ID = " + EXPENSESSEPARATEId;
            DataTable dataTable = (new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction)).ExecuteDataTable("SELECT * FROM CONTRACT_STORAGE.T_EXPENSESSEPARATE " + strWhere);
            if (dataTable.Rows.Count > 0)
            {
                BindDataRowToModel(dataTable.Rows[0], expensesseparateModel);
            }
            return expensesseparateModel;
        }
        /// <summary>
        /// Returns false without writing when the model's ID matches no row. Otherwise it updates
        /// that row, or inserts with a key from SEQ_EXPENSESSEPARATE when the ID is null, and
        /// returns true. No extra fields or converted names are passed to the statement builder
        /// here.
        /// </summary>
        public static bool SynchroEXPENSESSEPARATE(Transaction transaction, EXPENSESSEPARATEModel expensesseparateModel)
        {
            bool returnbool = true;
            string strSQL;
            List<string> queryTypeList = new List<string>();
            Dictionary<string, string> otherFieldList = new Dictionary<string, string>();
            string TableName = "CONTRACT_STORAGE.T_EXPENSESSEPARATE";
            string TableKeyName = "EXPENSESSEPARATE_ID";
            string SequenceName = "SEQ_EXPENSESSEPARATE";
            BUSINESSPROJECT BUSINESSPROJECT = new BUSINESSPROJECT(transaction);

            if (expensesseparateModel.EXPENSESSEPARATE_ID != null)
            {
                string strWhere = " WHERE EXPENSESSEPARATE_ID = " + expensesseparateModel.EXPENSESSEPARATE_ID;
                if (BUSINESSPROJECT.ExecuteDataTable("SELECT * FROM CONTRACT_STORAGE.T_EXPENSESSEPARATE" + strWhere).Rows.Count > 0)
                {
                    strSQL = OperationDataHelper<EXPENSESSEPARATEModel>.GetTableExcuteSQL(expensesseparateModel, 1, TableName, TableKeyName, SequenceName, otherFieldList, queryTypeList, strWhere);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // The key is read from the sequence first and stored in the model, so the caller
                // sees the new ID after an insert.
                DataTable tSequenceDataTable = BUSINESSPROJECT.ExecuteDataTable("SELECT " + SequenceName + ".NEXTVAL FROM DUAL");
                expensesseparateModel.EXPENSESSEPARATE_ID = tSequenceDataTable.Rows[0][0].TryParseToInt();
                strSQL = OperationDataHelper<EXPENSESSEPARATEModel>.GetTableExcuteSQL(expensesseparateModel, 0, TableName, TableKeyName, SequenceName, otherFieldList, queryTypeList);
            }
            // The affected-row count is ignored, so true is returned once this call completes.
            BUSINESSPROJECT.ExecuteNonQuery(strSQL);

            return returnbool;
        }
        /// <summary>
        /// Returns true only when the state update touches at least one row; a null or unknown ID
        /// gives false. The row itself stays in the table.
        /// </summary>
        public static bool DeleteEXPENSESSEPARATE(Transaction transaction, int? EXPENSESSEPARATEId)
        {
            bool returnbool = false;
            if (EXPENSESSEPARATEId != null)
            {
                string strWhere = "UPDATE CONTRACT_STORAGE.T_EXPENSESSEPARATE SET EXPENSESSEPARATE_STATE = 0 WHERE EXPENSESSEPARATE_ID = " + EXPENSESSEPARATEId;
                if ((new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction)).ExecuteNonQuery(strWhere) > 0)
                {
                    returnbool = true;
                }
            }
            return returnbool;
        }
    }
}
