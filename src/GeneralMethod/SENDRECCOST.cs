/*
 * Two helper classes read and write rows of the SENDREC_STORAGE.T_SENDRECCOST and
 * SENDREC_STORAGE.T_STOCKLOG tables through a SENDRECPROINST built on the caller's Transaction.
 * The list methods build a SQL WHERE clause from the search parameters and load every matching
 * row. They then apply keyword filtering, sorting and the total count in memory on the DataTable's
 * DefaultView, cut out one page, and map each row with BindDataRowToModel. The detail methods
 * fetch one row by primary key. The Synchro methods update an existing row when the model carries
 * an id, or take a new id from a sequence and insert.
 */
namespace AlsaRen.Common.GeneralMethod {
    using AlsaRen.Common.Model;
    using HZQR.Common;
    using HZQR.Common.Common;
    using SuperMap.RealEstate.ServiceModel;
    using SuperMap.RealEstate.SendRec.Storage.Business;
    using SuperMap.RealEstate.SendRec.Storage.Interface;
    using SuperMap.RealEstate.SendRec.Storage.References;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web;

    /// <summary>
    /// Data access for T_SENDRECCOST rows and SENDRECCOSTModel; every method is static and shares
    /// no state, so each call builds its own SENDRECPROINST from the given Transaction.
    /// </summary>
    public class SENDRECCOSTHelper
    {
        /// <summary>
        /// Returns one page of matching rows and sets TotalCount to the number of matches before
        /// paging, so callers can compute the page count. Only the SearchParameter part of the
        /// search is done in SQL; keyword, sort and paging run on the fetched DataTable.
        /// </summary>
        public static List<SENDRECCOSTModel> GetSENDRECCOSTList(Transaction transaction, ref int TotalCount, SearchModel<SENDRECCOSTModel> searchModel)
        {
            List<SENDRECCOSTModel> list = new List<SENDRECCOSTModel>();
            string strWhere = "";
            string filter = "";
            if (searchModel.SearchParameter != null)
            {
                // When GetWhereSQL yields an empty string, no WHERE is added and the whole table
                // is selected.
                strWhere = OperationDataHelper<SENDRECCOSTModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "");
                if (strWhere != "")
                {
                    strWhere = " WHERE " + strWhere;
                }
            }
            DataTable source = new SENDRECPROINST(transaction).ExecuteDataTable("SELECT * FROM SENDREC_STORAGE.T_SENDRECCOST" + strWhere);
            if ((searchModel.keyWord != null) && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] strArray = searchModel.keyWord.Key.Split(new char[] { ',' });
                // Single quotes are doubled so the value stays inside the RowFilter string
                // literal, e.g. O'Neil becomes O''Neil; a null Value becomes an empty string,
                // giving like '%%'.
                string keyValue = (searchModel.keyWord.Value + "").Replace("'", "''");
                for (int i = 0; i < strArray.Length; i++)
                {
                    // Each comma-separated name in Key becomes one like test joined by or, e.g.
                    // Key "A,B" and Value "x" give "A like '%x%' or B like '%x%'".
                    filter = filter + ((filter == "") ? "" : " or ") + strArray[i] + " like '%" + keyValue + "%'";
                }
            }
            if (filter != "")
            {
                source.DefaultView.RowFilter = filter;
            }
            source.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies only the filtered, sorted rows, so the count and paging below see the
            // view rather than the raw query result.
            source = source.DefaultView.ToTable();
            // Counted before paging, so this is the total number of matches, not the size of the
            // returned page.
            TotalCount = source.Rows.Count;
            // Keeps only the rows of page PageIndex at PageSize rows per page; the order set by
            // SortStr decides which rows land on which page.
            source = AlsaRen.Common.CommonHelper.GetDataTableWithPageSize(source, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow row in source.Rows)
            {
                SENDRECCOSTModel item = new SENDRECCOSTModel();
                BindDataRowToModel(row, item);
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Copies one row into the model. Nullable numeric and date properties are set only when
        /// the column text is non-empty, so a DBNull (whose ToString is empty) leaves the property
        /// as it was. String properties are always assigned, so DBNull becomes "". Every column
        /// named here must exist in the row, or the DataRow indexer throws.
        /// </summary>
        public static void BindDataRowToModel(DataRow drSENDRECCOST, SENDRECCOSTModel sendreccostModel)
        {
            if (drSENDRECCOST["SENDRECCOST_ID"].ToString() != "")
            {
                sendreccostModel.SENDRECCOST_ID = new int?(drSENDRECCOST["SENDRECCOST_ID"].TryParseToInt(0));
            }
            if (drSENDRECCOST["SERVERPART_ID"].ToString() != "")
            {
                sendreccostModel.SERVERPART_ID = new int?(drSENDRECCOST["SERVERPART_ID"].TryParseToInt(0));
            }
            if (drSENDRECCOST["SERVERPARTSHOP_ID"].ToString() != "")
            {
                sendreccostModel.SERVERPARTSHOP_ID = new int?(drSENDRECCOST["SERVERPARTSHOP_ID"].TryParseToInt(0));
            }
            if (drSENDRECCOST["CHECKRAWMATERIAL_ID"].ToString() != "")
            {
                sendreccostModel.CHECKRAWMATERIAL_ID = new int?(drSENDRECCOST["CHECKRAWMATERIAL_ID"].TryParseToInt(0));
            }
            sendreccostModel.STATISTICS_MONTH = drSENDRECCOST["STATISTICS_MONTH"].ToString();
            if (drSENDRECCOST["TAX_DEDUCTION"].ToString() != "")
            {
                sendreccostModel.TAX_DEDUCTION = new double?(drSENDRECCOST["TAX_DEDUCTION"].TryParseToDouble(0.0));
            }
            if (drSENDRECCOST["STAFFMEAL_STANDARD"].ToString() != "")
            {
                sendreccostModel.STAFFMEAL_STANDARD = new double?(drSENDRECCOST["STAFFMEAL_STANDARD"].TryParseToDouble(0.0));
            }
            if (drSENDRECCOST["ATTENDANCE_NUM"].ToString() != "")
            {
                sendreccostModel.ATTENDANCE_NUM = new double?(drSENDRECCOST["ATTENDANCE_NUM"].TryParseToDouble(0.0));
            }
            if (drSENDRECCOST["STAFFMEAL_AMOUNT"].ToString() != "")
            {
                sendreccostModel.STAFFMEAL_AMOUNT = new double?(drSENDRECCOST["STAFFMEAL_AMOUNT"].TryParseToDouble(0.0));
            }
            if (drSENDRECCOST["RECEPTIONMEAL_STANDARD"].ToString() != "")
            {
                sendreccostModel.RECEPTIONMEAL_STANDARD = new double?(drSENDRECCOST["RECEPTIONMEAL_STANDARD"].TryParseToDouble(0.0));
            }
            if (drSENDRECCOST["RECEPTION_NUM"].ToString() != "")
            {
                sendreccostModel.RECEPTION_NUM = new double?(drSENDRECCOST["RECEPTION_NUM"].TryParseToDouble(0.0));
            }
            if (drSENDRECCOST["RECEPTIONMEAL_AMOUNT"].ToString() != "")
            {
                sendreccostModel.RECEPTIONMEAL_AMOUNT = new double?(drSENDRECCOST["RECEPTIONMEAL_AMOUNT"].TryParseToDouble(0.0));
            }
            if (drSENDRECCOST["STAFF_ID"].ToString() != "")
            {
                sendreccostModel.STAFF_ID = new int?(drSENDRECCOST["STAFF_ID"].TryParseToInt(0));
            }
            sendreccostModel.STAFF_NAME = drSENDRECCOST["STAFF_NAME"].ToString();
            if (drSENDRECCOST["OPERATE_DATE"].ToString() != "")
            {
                // Unlike the STOCKLOG date columns, this value goes through TryParseToDateTime
                // rather than TranslateDateTime.
                sendreccostModel.OPERATE_DATE = drSENDRECCOST["OPERATE_DATE"].TryParseToDateTime();
            }
            sendreccostModel.SENDRECCOST_DESC = drSENDRECCOST["SENDRECCOST_DESC"].ToString();
        }

        /// <summary>
        /// Returns a new model filled from the row with the given id. When no row matches, the
        /// model comes back with nothing set rather than null, so callers must check SENDRECCOST_ID
        /// to tell the cases apart.
        /// </summary>
        public static SENDRECCOSTModel GetSENDRECCOSTDetail(Transaction transaction, int SENDRECCOSTId)
        {
            SENDRECCOSTModel sendreccostModel = new SENDRECCOSTModel();
            // The id is an int, so the concatenated text is only digits and an optional minus
            // sign.
            string whereSql = "WHERE SENDRECCOST_ID = " + SENDRECCOSTId;
            DataTable table = new SENDRECPROINST(transaction).ExecuteDataTable("SELECT * FROM SENDREC_STORAGE.T_SENDRECCOST " + whereSql);
            if (table.Rows.Count > 0)
            {
                BindDataRowToModel(table.Rows[0], sendreccostModel);
            }
            return sendreccostModel;
        }

        /// <summary>
        /// Writes the model as an update or an insert and returns true after the statement runs. It
        /// returns false, without writing, when the model has an id that is not in the table. On
        /// insert, the new id is stored back into the model so the caller can read it.
        /// </summary>
        public static bool SynchroSENDRECCOST(Transaction transaction, SENDRECCOSTModel sendreccostModel)
        {
            bool flag = true;
            // Both collections stay empty here, so GetTableExcuteSQL receives no value overrides
            // and no extra column names for this table.
            List<string> equalsColumns = new List<string>();
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            string tableName = "SENDREC_STORAGE.T_SENDRECCOST";
            string primaryKeyColumn = "SENDRECCOST_ID";
            string primaryKeySqlSequence = "SEQ_SENDRECCOST";
            SENDRECPROINST sendrecproinst = new SENDRECPROINST(transaction);
            string tableExcuteSQL;
            if (sendreccostModel.SENDRECCOST_ID.HasValue)
            {
                string whereSql = " WHERE SENDRECCOST_ID = " + sendreccostModel.SENDRECCOST_ID;
                // The existence check keeps an update from silently touching zero rows; an unknown
                // id ends the call with false.
                if (sendrecproinst.ExecuteDataTable("SELECT * FROM SENDREC_STORAGE.T_SENDRECCOST" + whereSql).Rows.Count > 0)
                {
                    // Mode 1 together with the WHERE clause on the primary key asks
                    // GetTableExcuteSQL for the update statement.
                    tableExcuteSQL = OperationDataHelper<SENDRECCOSTModel>.GetTableExcuteSQL(sendreccostModel, 1, tableName, primaryKeyColumn, primaryKeySqlSequence, dictionary, equalsColumns, whereSql);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // The next sequence value is read first, so the id is known and put into the model
                // before the insert SQL is built from it.
                DataTable table = sendrecproinst.ExecuteDataTable("SELECT " + primaryKeySqlSequence + ".NEXTVAL FROM DUAL");
                sendreccostModel.SENDRECCOST_ID = new int?(table.Rows[0][0].TryParseToInt(0));
                // Mode 0 with an empty WHERE asks for the insert statement.
                tableExcuteSQL = OperationDataHelper<SENDRECCOSTModel>.GetTableExcuteSQL(sendreccostModel, 0, tableName, primaryKeyColumn, primaryKeySqlSequence, dictionary, equalsColumns, "");
            }
            // The lookup and this write go through the same SENDRECPROINST instance and so share
            // the caller's Transaction.
            sendrecproinst.ExecuteNonQuery(tableExcuteSQL);
            return flag;
        }

        /// <summary>
        /// Returns false for every id, including null, and runs no statement.
        /// </summary>
        public static bool DeleteSENDRECCOST(Transaction transaction, int? SENDRECCOSTId)
        {
            bool flag = false;
            return flag;
        }

    }

    /// <summary>
    /// Data access for T_STOCKLOG rows and STOCKLOGModel. It follows the same flow as
    /// SENDRECCOSTHelper but adds id-list and date-range filters and converts date text both ways.
    /// </summary>
    public class STOCKLOGHelper
    {
        /// <summary>
        /// Returns one page of stock log rows, with TotalCount set to the number of matches before
        /// paging.
        /// </summary>
        public static List<STOCKLOGModel> GetSTOCKLOGList(Transaction transaction, ref int TotalCount, SearchModel<STOCKLOGModel> searchModel)
        {
            List<STOCKLOGModel> list = new List<STOCKLOGModel>();
            string strWhere = "";
            string filter = "";
            if (searchModel.SearchParameter != null)
            {
                // The six names in the array are handled separately below instead of by the
                // generic WHERE builder.
                strWhere = OperationDataHelper<STOCKLOGModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "BUSINESS_IDS", "SERVERPARTSHOP_IDS", "RAWMATERIAL_IDS", "OPERATE_TYPES", "OPERATE_DATE_Start", "OPERATE_DATE_End" });
                if (strWhere != "")
                {
                    strWhere = " WHERE " + strWhere;
                }
                if (searchModel.SearchParameter.BUSINESS_IDS.TryParseToString() != "")
                {
                    // Each filter appends with WHERE when it is first, otherwise with AND. For
                    // example, BUSINESS_IDS "3, 7,x" adds "BUSINESS_ID IN (3,7)".
                    strWhere = strWhere + ((strWhere == "") ? " WHERE " : " AND ") + "BUSINESS_ID IN (" + GetSafeIdList(searchModel.SearchParameter.BUSINESS_IDS.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.SERVERPARTSHOP_IDS.TryParseToString() != "")
                {
                    strWhere = strWhere + ((strWhere == "") ? " WHERE " : " AND ") + "SERVERPARTSHOP_ID IN (" + GetSafeIdList(searchModel.SearchParameter.SERVERPARTSHOP_IDS.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.RAWMATERIAL_IDS.TryParseToString() != "")
                {
                    strWhere = strWhere + ((strWhere == "") ? " WHERE " : " AND ") + "RAWMATERIAL_ID IN (" + GetSafeIdList(searchModel.SearchParameter.RAWMATERIAL_IDS.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.OPERATE_TYPES.TryParseToString() != "")
                {
                    strWhere = strWhere + ((strWhere == "") ? " WHERE " : " AND ") + "OPERATE_TYPE IN (" + GetSafeIdList(searchModel.SearchParameter.OPERATE_TYPES.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.OPERATE_DATE_Start.TryParseToString() != "")
                {
                    // OPERATE_DATE is compared as yyyyMMddHHmmss text. The start date becomes
                    // yyyyMMdd plus 000000, the first second of that day. DateTime.Parse throws
                    // FormatException on text it cannot read, before any query runs.
                    strWhere = strWhere + ((strWhere == "") ? " WHERE " : " AND ") + "OPERATE_DATE >= " + DateTime.Parse(searchModel.SearchParameter.OPERATE_DATE_Start).ToString("yyyyMMdd") + "000000";
                }
                if (searchModel.SearchParameter.OPERATE_DATE_End.TryParseToString() != "")
                {
                    // Appending 240000 gives a value above any HHmmss of that day (the highest is
                    // 235959), so rows from the whole end day are included.
                    strWhere = strWhere + ((strWhere == "") ? " WHERE " : " AND ") + "OPERATE_DATE <= " + DateTime.Parse(searchModel.SearchParameter.OPERATE_DATE_End).ToString("yyyyMMdd") + "240000";
                }
            }
            DataTable source = new SENDRECPROINST(transaction).ExecuteDataTable("SELECT * FROM SENDREC_STORAGE.T_STOCKLOG" + strWhere);
            if ((searchModel.keyWord != null) && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] strArray = searchModel.keyWord.Key.Split(new char[] { ',' });
                string keyValue = (searchModel.keyWord.Value + "").Replace("'", "''");
                for (int i = 0; i < strArray.Length; i++)
                {
                    filter = filter + ((filter == "") ? "" : " or ") + strArray[i] + " like '%" + keyValue + "%'";
                }
            }
            if (filter != "")
            {
                source.DefaultView.RowFilter = filter;
            }
            source.DefaultView.Sort = searchModel.SortStr;
            source = source.DefaultView.ToTable();
            TotalCount = source.Rows.Count;
            source = AlsaRen.Common.CommonHelper.GetDataTableWithPageSize(source, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow row in source.Rows)
            {
                STOCKLOGModel item = new STOCKLOGModel();
                BindDataRowToModel(row, item);
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Splits on commas, trims each part and keeps only parts that parse as long, writing them
        /// back in canonical form. For example, "5, a ,12" gives "5,12". If nothing parses the
        /// result is NULL, and IN (NULL) matches no rows, so a filter of only bad ids returns an
        /// empty list.
        /// </summary>
        private static string GetSafeIdList(string ids)
        {
            List<string> idList = new List<string>();
            foreach (string id in ids.Split(new char[] { ',' }))
            {
                long value;
                if (long.TryParse(id.Trim(), out value))
                {
                    idList.Add(value.ToString());
                }
            }
            return idList.Count > 0 ? string.Join(",", idList) : "NULL";
        }

        /// <summary>
        /// Same mapping rules as SENDRECCOSTHelper.BindDataRowToModel: non-empty numeric columns
        /// are parsed, and string columns are always copied. The two date columns are turned into
        /// model text by TranslateDateTime.
        /// </summary>
        public static void BindDataRowToModel(DataRow drSTOCKLOG, STOCKLOGModel stocklogModel)
        {
            if (drSTOCKLOG["STOCKLOG_ID"].ToString() != "")
            {
                stocklogModel.STOCKLOG_ID = new int?(drSTOCKLOG["STOCKLOG_ID"].TryParseToInt(0));
            }
            if (drSTOCKLOG["BUSINESS_ID"].ToString() != "")
            {
                stocklogModel.BUSINESS_ID = new int?(drSTOCKLOG["BUSINESS_ID"].TryParseToInt(0));
            }
            if (drSTOCKLOG["SERVERPARTSHOP_ID"].ToString() != "")
            {
                stocklogModel.SERVERPARTSHOP_ID = new int?(drSTOCKLOG["SERVERPARTSHOP_ID"].TryParseToInt(0));
            }
            if (drSTOCKLOG["RAWMATERIAL_ID"].ToString() != "")
            {
                stocklogModel.RAWMATERIAL_ID = new int?(drSTOCKLOG["RAWMATERIAL_ID"].TryParseToInt(0));
            }
            stocklogModel.RAWMATERIAL_NAME = drSTOCKLOG["RAWMATERIAL_NAME"].ToString();
            stocklogModel.RAWMATERIAL_BARCODE = drSTOCKLOG["RAWMATERIAL_BARCODE"].ToString();
            if (drSTOCKLOG["COMMODITY_ID"].ToString() != "")
            {
                stocklogModel.COMMODITY_ID = new int?(drSTOCKLOG["COMMODITY_ID"].TryParseToInt(0));
            }
            stocklogModel.COMMODITY_BARCODE = drSTOCKLOG["COMMODITY_BARCODE"].ToString();
            if (drSTOCKLOG["OPERATE_TYPE"].ToString() != "")
            {
                stocklogModel.OPERATE_TYPE = new int?(drSTOCKLOG["OPERATE_TYPE"].TryParseToInt(0));
            }
            if (drSTOCKLOG["OPERATE_COUNT"].ToString() != "")
            {
                stocklogModel.OPERATE_COUNT = new double?(drSTOCKLOG["OPERATE_COUNT"].TryParseToDouble(0.0));
            }
            if (drSTOCKLOG["OPERATE_TAXAMOUNT"].ToString() != "")
            {
                stocklogModel.OPERATE_TAXAMOUNT = new double?(drSTOCKLOG["OPERATE_TAXAMOUNT"].TryParseToDouble(0.0));
            }
            if (drSTOCKLOG["OPERATE_AMOUNT"].ToString() != "")
            {
                stocklogModel.OPERATE_AMOUNT = new double?(drSTOCKLOG["OPERATE_AMOUNT"].TryParseToDouble(0.0));
            }
            if (drSTOCKLOG["PURCHASE_TAXPRICE"].ToString() != "")
            {
                stocklogModel.PURCHASE_TAXPRICE = new double?(drSTOCKLOG["PURCHASE_TAXPRICE"].TryParseToDouble(0.0));
            }
            if (drSTOCKLOG["PURCHASE_PRICE"].ToString() != "")
            {
                stocklogModel.PURCHASE_PRICE = new double?(drSTOCKLOG["PURCHASE_PRICE"].TryParseToDouble(0.0));
            }
            if (drSTOCKLOG["RAWMATERIAL_TYPEID"].ToString() != "")
            {
                stocklogModel.RAWMATERIAL_TYPEID = new int?(drSTOCKLOG["RAWMATERIAL_TYPEID"].TryParseToInt(0));
            }
            // Whitespace-only date text is treated as empty and leaves the property unset.
            if (!string.IsNullOrWhiteSpace(drSTOCKLOG["OPERATE_DATE"].ToString()))
            {
                stocklogModel.OPERATE_DATE = HZQR.Common.Common.Common.TranslateDateTime(drSTOCKLOG["OPERATE_DATE"].ToString());
            }
            if (!string.IsNullOrWhiteSpace(drSTOCKLOG["RECORD_DATE"].ToString()))
            {
                stocklogModel.RECORD_DATE = HZQR.Common.Common.Common.TranslateDateTime(drSTOCKLOG["RECORD_DATE"].ToString());
            }
        }

        /// <summary>
        /// Returns the row with the given id, or a model with nothing set when no row matches.
        /// </summary>
        public static STOCKLOGModel GetSTOCKLOGDetail(Transaction transaction, int STOCKLOGId)
        {
            STOCKLOGModel stocklogModel = new STOCKLOGModel();
            string whereSql = "WHERE STOCKLOG_ID = " + STOCKLOGId;
            DataTable table = new SENDRECPROINST(transaction).ExecuteDataTable("SELECT * FROM SENDREC_STORAGE.T_STOCKLOG " + whereSql);
            if (table.Rows.Count > 0)
            {
                BindDataRowToModel(table.Rows[0], stocklogModel);
            }
            return stocklogModel;
        }

        /// <summary>
        /// Update-or-insert with the same rules as SynchroSENDRECCOST. Here the two date properties
        /// are rewritten as yyyyMMddHHmmss values through the override dictionary before any SQL is
        /// built.
        /// </summary>
        public static bool SynchroSTOCKLOG(Transaction transaction, STOCKLOGModel stocklogModel)
        {
            bool flag = true;
            List<string> equalsColumns = new List<string>();
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            string tableName = "SENDREC_STORAGE.T_STOCKLOG";
            string primaryKeyColumn = "STOCKLOG_ID";
            string primaryKeySqlSequence = "SEQ_STOCKLOG";
            SENDRECPROINST sendrecproinst = new SENDRECPROINST(transaction);
            string tableExcuteSQL;
            // These are the same search-only names that GetSTOCKLOGList handles outside the
            // generic WHERE builder; they are passed to GetTableExcuteSQL as equalsColumns.
            equalsColumns.Add("BUSINESS_IDS");
            equalsColumns.Add("SERVERPARTSHOP_IDS");
            equalsColumns.Add("RAWMATERIAL_IDS");
            equalsColumns.Add("OPERATE_TYPES");
            equalsColumns.Add("OPERATE_DATE_Start");
            equalsColumns.Add("OPERATE_DATE_End");
            if (!string.IsNullOrWhiteSpace(stocklogModel.OPERATE_DATE))
            {
                // Stores the date in the same yyyyMMddHHmmss form the list filter compares
                // against. Text that DateTime.Parse cannot read throws here, before anything is
                // written.
                dictionary.Add("OPERATE_DATE", DateTime.Parse(stocklogModel.OPERATE_DATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                // An empty date is passed as the text NULL for this column.
                dictionary.Add("OPERATE_DATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(stocklogModel.RECORD_DATE))
            {
                dictionary.Add("RECORD_DATE", DateTime.Parse(stocklogModel.RECORD_DATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                dictionary.Add("RECORD_DATE", "NULL");
            }
            if (stocklogModel.STOCKLOG_ID.HasValue)
            {
                string whereSql = " WHERE STOCKLOG_ID = " + stocklogModel.STOCKLOG_ID;
                // An id that is not in the table returns false without writing, as in
                // SynchroSENDRECCOST.
                if (sendrecproinst.ExecuteDataTable("SELECT * FROM SENDREC_STORAGE.T_STOCKLOG" + whereSql).Rows.Count > 0)
                {
                    tableExcuteSQL = OperationDataHelper<STOCKLOGModel>.GetTableExcuteSQL(stocklogModel, 1, tableName, primaryKeyColumn, primaryKeySqlSequence, dictionary, equalsColumns, whereSql);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // The new id is drawn from SEQ_STOCKLOG and set on the model before the insert SQL
                // is built.
                DataTable table = sendrecproinst.ExecuteDataTable("SELECT " + primaryKeySqlSequence + ".NEXTVAL FROM DUAL");
                stocklogModel.STOCKLOG_ID = new int?(table.Rows[0][0].TryParseToInt(0));
                tableExcuteSQL = OperationDataHelper<STOCKLOGModel>.GetTableExcuteSQL(stocklogModel, 0, tableName, primaryKeyColumn, primaryKeySqlSequence, dictionary, equalsColumns, "");
            }
            // Runs the update or insert through the same SENDRECPROINST, and so on the caller's
            // Transaction.
            sendrecproinst.ExecuteNonQuery(tableExcuteSQL);
            return flag;
        }

        /// <summary>
        /// Returns false for every id, including null, and runs no statement.
        /// </summary>
        public static bool DeleteSTOCKLOG(Transaction transaction, int? STOCKLOGId)
        {
            bool flag = false;
            return flag;
        }
    }
}
