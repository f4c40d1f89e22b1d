/*
 * Reads, saves and soft-deletes prepaid-expense rows in CONTRACT_STORAGE.T_EXPENSESPREPAID. It
 * also totals, per prepaid row, the active separate amounts linked to it from T_EXPENSESSEPARATE.
 * The list query builds a SQL WHERE clause from the search parameters and loads every matching
 * row. Keyword filtering, sorting and paging then happen in memory on the DataTable. Rows become
 * models through BindDataRowToModel, which the detail query also uses. PREPAID_DATE is written in
 * yyyyMMdd form and filtered by its first eight characters, so the save path and the date filter
 * depend on the same format.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.Contract.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace AlsaRen.Common.GeneralMethod
{
    public class EXPENSESPREPAIDHelper
    {
        /// <summary>
        /// Returns one page of models and sets TotalCount to the number of rows left after SQL and
        /// keyword filtering but before paging, so callers can work out the page count. Every row
        /// matching the WHERE clause is read from the database before the in-memory steps run.
        /// </summary>
        public static List<EXPENSESPREPAIDModel> GetEXPENSESPREPAIDList(Transaction transaction, ref int TotalCount, SearchModel<EXPENSESPREPAIDModel> searchModel)
        {
            List<EXPENSESPREPAIDModel> expensesprepaidModelList = new List<EXPENSESPREPAIDModel>();

            string whereSql = "";
            string keyWordSql = "";
            if (searchModel.SearchParameter != null)
            {
                // The two date bounds are given to the generic builder in their own list and are
                // added below as explicit range conditions on PREPAID_DATE.
                whereSql = OperationDataHelper<EXPENSESPREPAIDModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "PREPAID_DATE_Start", "PREPAID_DATE_End" });
                if (whereSql != "")
                {
                    whereSql = " WHERE " + whereSql;
                }
                if (searchModel.SearchParameter.PREPAID_DATE_Start.TryParseToString() != "")
                {
                    // Both sides use yyyyMMdd order, so the comparison is by day and anything
                    // stored after the first eight characters is ignored. The bound is appended
                    // without quotes, and DateTime.Parse throws if the text is not a date.
                    whereSql += (whereSql == "" ? " WHERE " : " AND ") + "SUBSTR(PREPAID_DATE,1,8) >= " + DateTime.Parse(searchModel.SearchParameter.PREPAID_DATE_Start).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.PREPAID_DATE_End.TryParseToString() != "")
                {
                    // The end bound uses <=, so rows dated on the end day itself are included.
                    whereSql += (whereSql == "" ? " WHERE " : " AND ") + "SUBSTR(PREPAID_DATE,1,8) <= " + DateTime.Parse(searchModel.SearchParameter.PREPAID_DATE_End).ToString("yyyyMMdd");
                }
            }

            // The BUSINESSPROJECT instance only runs raw SQL on the passed transaction here; the
            // table read is T_EXPENSESPREPAID.
            DataTable dataTable = (new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction)).ExecuteDataTable("SELECT * FROM CONTRACT_STORAGE.T_EXPENSESPREPAID" + whereSql);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // keyWord.Key is a comma-separated list of column names, and each one gets the
                // same LIKE test joined with OR, so a row matches if any listed column contains
                // the value. For example, Key "MERCHANTS_NAME,STAFF_NAME" with Value "ab" gives
                // "[MERCHANTS_NAME] like '%ab%' or [STAFF_NAME] like '%ab%'".
                foreach (var key in searchModel.keyWord.Key.Split(','))
                {
                    keyWordSql += (keyWordSql == "" ? "" : " or ") + QuoteFilterColumn(key) + " like '%" + EscapeFilterLikeValue(searchModel.keyWord.Value) + "%'";
                }
            }
            if (keyWordSql != "")
            {
                // RowFilter takes DataColumn expression syntax, not SQL, which is why the column
                // name and the value go through the two helpers below.
                dataTable.DefaultView.RowFilter = keyWordSql;
            }
            dataTable.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies the filtered, sorted view into a new table, so the count and the
            // paging see only matching rows, in sort order.
            dataTable = dataTable.DefaultView.ToTable();


            TotalCount = dataTable.Rows.Count;
            // The page is cut from the full filtered table, after TotalCount has been taken.
            dataTable = CommonHelper.GetDataTableWithPageSize(dataTable, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drEXPENSESPREPAID in dataTable.Rows)
            {
                EXPENSESPREPAIDModel expensesprepaidModel = new EXPENSESPREPAIDModel();
                BindDataRowToModel(drEXPENSESPREPAID, expensesprepaidModel);
                expensesprepaidModelList.Add(expensesprepaidModel);
            }
            return expensesprepaidModelList;
        }
        /// <summary>
        /// Brackets a column name for a DataView expression. It trims the spaces left by the comma
        /// split and escapes backslash and closing bracket with a backslash, so the name cannot
        /// close the brackets early. For example, " STAFF_NAME " becomes "[STAFF_NAME]", and null
        /// becomes "[]".
        /// </summary>
        private static string QuoteFilterColumn(string columnName)
        {
            return "[" + (columnName ?? "").Trim().Replace("\\", "\\\\").Replace("]", "\\]") + "]";
        }
        /// <summary>
        /// Escapes a value for a LIKE pattern inside a single-quoted DataView expression. The
        /// wildcard characters * and % and the brackets are each wrapped in brackets so they match
        /// literally, and a single quote is doubled. For example, "50%'s" becomes "50[%]''s". Null
        /// gives an empty string, which leaves a pattern of only the two outer wildcards.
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
        /// Copies one row into the model column by column. Numeric and date fields are set only
        /// when the cell's text is non-empty, so a DBNull cell leaves the model's default in place.
        /// Text fields are copied directly, and a DBNull cell becomes an empty string. Every named
        /// column must exist in the row, or the indexer throws.
        /// </summary>
        public static void BindDataRowToModel(DataRow drEXPENSESPREPAID, EXPENSESPREPAIDModel expensesprepaidModel)
        {
            if (drEXPENSESPREPAID["EXPENSESPREPAID_ID"].ToString() != "")
            {
                expensesprepaidModel.EXPENSESPREPAID_ID = (int)drEXPENSESPREPAID["EXPENSESPREPAID_ID"].TryParseToInt();
            }
            if (drEXPENSESPREPAID["EXPENSES_TYPE"].ToString() != "")
            {
                expensesprepaidModel.EXPENSES_TYPE = (int)drEXPENSESPREPAID["EXPENSES_TYPE"].TryParseToInt();
            }
            if (drEXPENSESPREPAID["MERCHANTS_ID"].ToString() != "")
            {
                expensesprepaidModel.MERCHANTS_ID = (int)drEXPENSESPREPAID["MERCHANTS_ID"].TryParseToInt();
            }
            expensesprepaidModel.MERCHANTS_NAME = drEXPENSESPREPAID["MERCHANTS_NAME"].ToString();
            if (drEXPENSESPREPAID["SERVERPART_ID"].ToString() != "")
            {
                expensesprepaidModel.SERVERPART_ID = (int)drEXPENSESPREPAID["SERVERPART_ID"].TryParseToInt();
            }
            expensesprepaidModel.SERVERPART_NAME = drEXPENSESPREPAID["SERVERPART_NAME"].ToString();
            if (drEXPENSESPREPAID["SERVERPARTSHOP_ID"].ToString() != "")
            {
                expensesprepaidModel.SERVERPARTSHOP_ID = (int)drEXPENSESPREPAID["SERVERPARTSHOP_ID"].TryParseToInt();
            }
            expensesprepaidModel.SERVERPARTSHOP_NAME = drEXPENSESPREPAID["SERVERPARTSHOP_NAME"].ToString();
            // PREPAID_DATE is checked for whitespace rather than for an empty string and is
            // converted from its stored text with TranslateDateTime.
            if (!string.IsNullOrWhiteSpace(drEXPENSESPREPAID["PREPAID_DATE"].ToString()))
            {
                expensesprepaidModel.PREPAID_DATE = drEXPENSESPREPAID["PREPAID_DATE"].ToString().TranslateDateTime();
            }
            if (drEXPENSESPREPAID["PREPAID_AMOUNT"].ToString() != "")
            {
                expensesprepaidModel.PREPAID_AMOUNT = (double)drEXPENSESPREPAID["PREPAID_AMOUNT"].TryParseToDouble();
            }
            expensesprepaidModel.ATTACHMENT_FILES = drEXPENSESPREPAID["ATTACHMENT_FILES"].ToString();
            if (drEXPENSESPREPAID["STAFF_ID"].ToString() != "")
            {
                expensesprepaidModel.STAFF_ID = (int)drEXPENSESPREPAID["STAFF_ID"].TryParseToInt();
            }
            expensesprepaidModel.STAFF_NAME = drEXPENSESPREPAID["STAFF_NAME"].ToString();
            if (drEXPENSESPREPAID["OPERATE_DATE"].ToString() != "")
            {
                expensesprepaidModel.OPERATE_DATE = drEXPENSESPREPAID["OPERATE_DATE"].TryParseToDateTime();
            }
            if (drEXPENSESPREPAID["EXPENSESPREPAID_STATE"].ToString() != "")
            {
                expensesprepaidModel.EXPENSESPREPAID_STATE = (short)drEXPENSESPREPAID["EXPENSESPREPAID_STATE"].TryParseToShort();
            }
            expensesprepaidModel.EXPENSESPREPAID_DESC = drEXPENSESPREPAID["EXPENSESPREPAID_DESC"].ToString();
        }
        /// <summary>
        /// Returns the model for the given ID. When no row exists it returns a new model with
        /// default values rather than null, so callers must check the ID field to tell a missing
        /// record apart.
        /// </summary>
        public static EXPENSESPREPAIDModel GetEXPENSESPREPAIDDetail(Transaction transaction, int EXPENSESPREPAIDId)
        {
            EXPENSESPREPAIDModel expensesprepaidModel = new EXPENSESPREPAIDModel();
            string strWhere = "WHERE EXPENSESPREPAID_ID = " + EXPENSESPREPAIDId;
            DataTable dataTable = (new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction)).ExecuteDataTable("SELECT * FROM CONTRACT_STORAGE.T_EXPENSESPREPAID " + strWhere);
            if (dataTable.Rows.Count > 0)
            {
                BindDataRowToModel(dataTable.Rows[0], expensesprepaidModel);
            }
            return expensesprepaidModel;
        }
        /// <summary>
        /// Updates when the model carries an ID and inserts when it does not. It returns false
        /// without writing if the ID is set but no row has it; otherwise it returns true after
        /// running the statement. On insert, the key comes from SEQ_EXPENSESPREPAID and is written
        /// back into the model, so the caller can read the new ID.
        /// </summary>
        public static bool SynchroEXPENSESPREPAID(Transaction transaction, EXPENSESPREPAIDModel expensesprepaidModel)
        {
            bool returnbool = true;
            string strSQL;
            List<string> queryTypeList = new List<string>();
            Dictionary<string, string> otherFieldList = new Dictionary<string, string>();
            string TableName = "CONTRACT_STORAGE.T_EXPENSESPREPAID";
            string TableKeyName = "EXPENSESPREPAID_ID";
            string SequenceName = "SEQ_EXPENSESPREPAID";
            BUSINESSPROJECT BUSINESSPROJECT = new BUSINESSPROJECT(transaction);
            //AddQueryType需要转换存储的字段

            queryTypeList.Add("PREPAID_DATE_Start");
            queryTypeList.Add("PREPAID_DATE_End");

            //添加OtherField字段
            if (!string.IsNullOrWhiteSpace(expensesprepaidModel.PREPAID_DATE))
            {
                // PREPAID_DATE is passed as an extra field in yyyyMMdd form, the form the list
                // filter compares with SUBSTR, or as the literal NULL when empty. DateTime.Parse
                // throws on bad text before any SQL runs.
                otherFieldList.Add("PREPAID_DATE", DateTime.Parse(expensesprepaidModel.PREPAID_DATE).ToString("yyyyMMdd"));
            }
            else
            {
                otherFieldList.Add("PREPAID_DATE", "NULL");
            }
            if (expensesprepaidModel.EXPENSESPREPAID_ID != null)
            {
                string strWhere = " WHERE EXPENSESPREPAID_ID = " + expensesprepaidModel.EXPENSESPREPAID_ID;
                if (BUSINESSPROJECT.ExecuteDataTable("SELECT * FROM CONTRACT_STORAGE.T_EXPENSESPREPAID" + strWhere).Rows.Count > 0)
                {
                    // On this branch for an existing row, the builder gets flag 1 and the WHERE
                    // clause; the new-row branch below passes flag 0 and no WHERE clause.
                    strSQL = OperationDataHelper<EXPENSESPREPAIDModel>.GetTableExcuteSQL(expensesprepaidModel, 1, TableName, TableKeyName, SequenceName, otherFieldList, queryTypeList, strWhere);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // The next sequence value is read before the statement is built so the key can be
                // put into the model. An Oracle sequence value taken here is not handed out again,
                // even if the later statement fails.
                DataTable tSequenceDataTable = BUSINESSPROJECT.ExecuteDataTable("SELECT " + SequenceName + ".NEXTVAL FROM DUAL");
                expensesprepaidModel.EXPENSESPREPAID_ID = tSequenceDataTable.Rows[0][0].TryParseToInt();
                strSQL = OperationDataHelper<EXPENSESPREPAIDModel>.GetTableExcuteSQL(expensesprepaidModel, 0, TableName, TableKeyName, SequenceName, otherFieldList, queryTypeList);
            }
            // The affected-row count is not examined; the method reports true once this call
            // returns.
            BUSINESSPROJECT.ExecuteNonQuery(strSQL);
            return returnbool;
        }
        /// <summary>
        /// Soft delete: sets EXPENSESPREPAID_STATE to 0 and keeps the row, so the list query still
        /// returns it unless the search filters on state. Returns true only when at least one row
        /// was updated; a null or unknown ID gives false.
        /// </summary>
        public static bool DeleteEXPENSESPREPAID(Transaction transaction, int? EXPENSESPREPAIDId)
        {
            bool returnbool = false;
            if (EXPENSESPREPAIDId != null)
            {
                string strWhere = "UPDATE CONTRACT_STORAGE.T_EXPENSESPREPAID SET EXPENSESPREPAID_STATE = 0 WHERE EXPENSESPREPAID_ID = " + EXPENSESPREPAIDId;
                if ((new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction)).ExecuteNonQuery(strWhere) > 0)
                {
                    returnbool = true;
                }
            }
            return returnbool;
        }

        /// <summary>
        /// 查询已付款(优化)
        /// </summary>
        public static DataTable GetExpensesPaid(Transaction transaction, string ServerpartId, int? MerchantId, string MerchantName)
        {
            // Conditions start with " AND " because they follow the SERVERPART_ID test in the
            // statement. MerchantId wins over MerchantName when both are given, and the name has
            // its single quotes doubled inside the literal.
            string whereSql = "";
            if (MerchantId != null)
            {
                whereSql += " AND A.MERCHANTS_ID = " + MerchantId;
            }
            else if (!string.IsNullOrWhiteSpace(MerchantName))
            {
                whereSql += " AND A.MERCHANTS_NAME = '" + MerchantName.Replace("'", "''") + "'";
            }
            // Keeps only digits and commas from the ID list before it goes inside IN (...). For
            // example, "12, 34;x" becomes "12,34". A null or empty input leaves nothing between
            // the parentheses.
            string safeServerpartId = new string((ServerpartId ?? "").Where(c => char.IsDigit(c) || c == ',').ToArray());
            // The LEFT JOIN keeps prepaid rows that have no linked separate rows, and for them
            // SEPARATE_AMOUNT is NULL rather than 0. Only separate rows with state 1 are summed,
            // so rows soft-deleted to state 0 drop out. The GROUP BY repeats every selected A
            // column, which gives one row per prepaid record.
            string sql = string.Format(@"SELECT 
                    A.EXPENSESPREPAID_ID,A.EXPENSES_TYPE,A.MERCHANTS_ID,A.MERCHANTS_NAME,
                    A.SERVERPART_ID,A.SERVERPART_NAME,A.PREPAID_DATE,A.PREPAID_AMOUNT,
                    SUM(B.SEPARATE_AMOUNT) AS SEPARATE_AMOUNT 
                FROM 
                    CONTRACT_STORAGE.T_EXPENSESPREPAID A 
                LEFT JOIN 
                    CONTRACT_STORAGE.T_EXPENSESSEPARATE B 
                ON 
                    A.EXPENSESPREPAID_ID = B.EXPENSESPREPAID_ID AND B.EXPENSESSEPARATE_STATE = 1 
                WHERE 
                    A.SERVERPART_ID IN ({0}){1} 
                GROUP BY 
                    A.EXPENSESPREPAID_ID,A.EXPENSES_TYPE,A.MERCHANTS_ID,A.MERCHANTS_NAME,
                    A.SERVERPART_ID,A.SERVERPART_NAME,A.PREPAID_DATE,A.PREPAID_AMOUNT", safeServerpartId, whereSql);


            return (new SuperMap.RealEstate.Contract.Storage.Business.REGISTERCOMPACT(transaction)).ExecuteDataTable(sql);
        }
    }
}
