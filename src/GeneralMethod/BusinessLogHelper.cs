/*
 * Writes and reads rows of the business log table. The three positional RecordBusinessLog
 * overloads build a column-to-value map through Row; the model overload builds that map directly.
 * All four hand the map to Insert, which stamps OPERATE_DATE when it is missing, drops null and
 * empty values and inserts the row with an id from the log sequence. GetBUSINESSLOGList turns a
 * search model into a WHERE clause, fetches every match, then sorts and pages in memory;
 * GetBusinessLogList is a fixed search through it. The two BindDataRowToModel overloads copy a
 * fetched row into either log model, both through Cell.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// The business log (PLATFORM_FRAMEWORK.T_BUSINESSLOG): change logs of records, checks of
    /// day-end data and warnings. OPERATE_DATE is stamped as a yyyyMMddHHmmss number,
    /// STATISTICS_DATE is the number the caller gives.
    /// </summary>
    public class BusinessLogHelper
    {
        /// <summary>
        /// Both the INSERT and the search SELECT are built on this one table name.
        /// </summary>
        private const string LogTable = "PLATFORM_FRAMEWORK.T_BUSINESSLOG";

        #region 记录日志
        /// <summary>Adds the log row of the model (its unset fields left empty).</summary>
        public static bool RecordBusinessLog(Transaction transaction, BusinessLogModel businessLog)
        {
            // Property values go in as they are: a null Operate_Date is stamped by Insert, and any
            // null or empty field is left out of the INSERT, so that column is left to the
            // database.
            return Insert(transaction, new Dictionary<string, object>
            {
                { "BUSINESSLOG_TYPE", businessLog.BusinessLog_Type }, { "BUSINESS_ID", businessLog.Business_ID },
                { "TABLE_NAME", businessLog.Table_Name }, { "OWNER_NAME", businessLog.Owner_Name },
                { "BUSINESSLOG_CONTENT", businessLog.BusinessLog_Content }, { "OPERATE_DATE", businessLog.Operate_Date },
                { "DATA_CONSISTENCY", businessLog.Data_Consistency }, { "CHECK_STATE", businessLog.Check_State },
                { "UNIQUECODE", businessLog.UniqueCode }, { "SERVERPARTCODE", businessLog.ServerpartCode },
                { "SHOPCODE", businessLog.ShopCode }, { "MACHINECODE", businessLog.MachineCode },
                { "BUSINESSTYPE", businessLog.BusinessType }, { "SALE_AMOUNT", businessLog.Sale_Amount },
                { "CASHPAY_AMOUNT", businessLog.Cashpay_Amount }, { "DAILY_AMOUNT", businessLog.Daily_Amount },
                { "CHANNEL_AMOUNT", businessLog.Channel_Amount }, { "ENDACCOUNT_ID", businessLog.Endaccount_ID },
                { "STATISTICS_DATE", businessLog.Statistics_Date }
            });
        }

        /// <summary>Adds a log row of the record; businessType and uniqueCode go to the columns of those names.</summary>
        public static bool RecordBusinessLog(Transaction transaction, int businessLogType, int businessId, string tableName, string ownerName,
            string content, int dataConsistency, int checkState, int? businessType, string uniqueCode = "")
        {
            // Passing null for businessType, or keeping the default empty uniqueCode, leaves that
            // column out of the row, because Insert drops both.
            return Insert(transaction, Row(businessLogType, businessId, tableName, ownerName, content, dataConsistency, checkState,
                new Dictionary<string, object> { { "BUSINESSTYPE", businessType }, { "UNIQUECODE", uniqueCode } }));
        }

        /// <summary>Adds a log row of the record for the statistics date (a yyyyMMdd[HHmmss] number).</summary>
        public static bool RecordBusinessLog(Transaction transaction, int businessLogType, int businessId, string tableName, string ownerName,
            string content, int dataConsistency, int checkState, long? statisticsDate)
        {
            // A null statisticsDate is dropped like any other null, so the column is not written.
            return Insert(transaction, Row(businessLogType, businessId, tableName, ownerName, content, dataConsistency, checkState,
                new Dictionary<string, object> { { "STATISTICS_DATE", statisticsDate } }));
        }

        /// <summary>Adds a log row of the record for a shop (and till) on the statistics date, with its two amounts (e.g. a state before and after).</summary>
        public static bool RecordBusinessLog(Transaction transaction, int businessLogType, int businessId, string tableName, string ownerName,
            string content, int dataConsistency, int checkState, string serverpartCode, string shopCode, string machineCode,
            long? statisticsDate, double? dailyAmount, double? channelAmount)
        {
            // Unlike the other positional overloads, this one records where the entry belongs
            // (service area, shop and till codes) and two amounts; an empty code or a null amount
            // is omitted by Insert.
            return Insert(transaction, Row(businessLogType, businessId, tableName, ownerName, content, dataConsistency, checkState,
                new Dictionary<string, object>
                {
                    { "SERVERPARTCODE", serverpartCode }, { "SHOPCODE", shopCode }, { "MACHINECODE", machineCode },
                    { "STATISTICS_DATE", statisticsDate }, { "DAILY_AMOUNT", dailyAmount }, { "CHANNEL_AMOUNT", channelAmount }
                }));
        }

        /// <summary>
        /// Builds the seven columns that every positional overload shares, then adds that
        /// overload's extra columns.
        /// </summary>
        private static Dictionary<string, object> Row(int businessLogType, int businessId, string tableName, string ownerName, string content,
            int dataConsistency, int checkState, Dictionary<string, object> more)
        {
            // The three ints are never null, so their columns are always written; text values such
            // as tableName are dropped by Insert when null or empty.
            var row = new Dictionary<string, object>
            {
                { "BUSINESSLOG_TYPE", businessLogType }, { "BUSINESS_ID", businessId }, { "TABLE_NAME", tableName },
                { "OWNER_NAME", ownerName }, { "BUSINESSLOG_CONTENT", content }, { "DATA_CONSISTENCY", dataConsistency },
                { "CHECK_STATE", checkState }
            };
            // Assigning by indexer lets an extra entry replace a base column with the same key
            // instead of throwing, as Add would; the overloads above pass only keys outside the
            // base seven.
            foreach (var pair in more) row[pair.Key] = pair.Value;
            return row;
        }

        private static bool Insert(Transaction transaction, Dictionary<string, object> row)
        {
            // Only a missing or null OPERATE_DATE is stamped, with the current local time as a
            // 14-digit yyyyMMddHHmmss number; a value from the model, even 0, is kept.
            if (!row.ContainsKey("OPERATE_DATE") || row["OPERATE_DATE"] == null)
                row["OPERATE_DATE"] = long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss"));
            // Null and empty-string values are removed before the SQL is built, so the column
            // list, the parameter names and the values stay the same length; zeros and whitespace
            // strings are kept.
            var values = row.Where(v => v.Value != null && !(v.Value is string && (string)v.Value == "")).ToList();
            // BUSINESSLOG_ID always comes from the sequence, and each parameter is named after its
            // column.
            string sql = "INSERT INTO " + LogTable + " (BUSINESSLOG_ID," + string.Join(",", values.Select(v => v.Key))
                + ") VALUES (PLATFORM_FRAMEWORK.SEQ_BUSINESSLOG.NEXTVAL," + string.Join(",", values.Select(v => "@" + v.Key)) + ")";
            // Returns true when the database reports at least one inserted row; an exception from
            // the statement is not caught here.
            return transaction.ExecuteNonQuery(sql, values.ToDictionary(v => v.Key, v => v.Value)) > 0;
        }
        #endregion

        #region 查询日志
        /// <summary>
        /// The log rows that match the set fields of the search model (BUSINESSLOG_TYPES,
        /// BUSINESS_IDS, TABLE_NAMES and ENDACCOUNT_IDS as comma-separated lists, the _Start and
        /// _End dates as yyyyMMdd bounds), in the order SortStr, the page PageIndex of PageSize rows.
        /// </summary>
        public static List<BUSINESSLOGModel> GetBUSINESSLOGList(Transaction transaction, SearchModel<BUSINESSLOGModel> searchModel)
        {
            List<BUSINESSLOGModel> resultList = new List<BUSINESSLOGModel>();
            string whereStr = "";
            var parameters = new Dictionary<string, object>();
            BUSINESSLOGModel search = searchModel.SearchParameter;
            if (search != null)
            {
                // The listed names are the search fields that this method handles itself below, so
                // they are kept out of the generic WHERE builder.
                whereStr = OperationDataHelper<BUSINESSLOGModel>.GetWhereSQL(search, searchModel.QueryType, "", new string[] { "BUSINESSLOG_TYPES",
                    "BUSINESS_IDS", "TABLE_NAMES", "ENDACCOUNT_IDS", "OPERATE_DATE_Start", "OPERATE_DATE_End", "STATISTICS_DATE_Start", "STATISTICS_DATE_End" });
                // Each list is comma-separated; the three id lists keep only entries that parse as
                // whole numbers, while TABLE_NAMES keeps any non-empty entry.
                AddInList(ref whereStr, "BUSINESSLOG_TYPE", search.BUSINESSLOG_TYPES, true);
                AddInList(ref whereStr, "BUSINESS_ID", search.BUSINESS_IDS, true);
                AddInList(ref whereStr, "TABLE_NAME", search.TABLE_NAMES, false);
                AddInList(ref whereStr, "ENDACCOUNT_ID", search.ENDACCOUNT_IDS, true);
                // Each bound is a day widened to a 14-digit number: the start bound gets 000000
                // and the end bound 235959 after the yyyyMMdd digits, so both boundary days count
                // whole.
                AddBound(ref whereStr, parameters, "OPERATE_DATE", ">=", search.OPERATE_DATE_Start, "000000");
                AddBound(ref whereStr, parameters, "OPERATE_DATE", "<=", search.OPERATE_DATE_End, "235959");
                AddBound(ref whereStr, parameters, "STATISTICS_DATE", ">=", search.STATISTICS_DATE_Start, "000000");
                AddBound(ref whereStr, parameters, "STATISTICS_DATE", "<=", search.STATISTICS_DATE_End, "235959");
            }
            // Every matching row is fetched; sorting and paging happen afterwards in memory.
            DataTable dt = transaction.ExecuteDataTable("SELECT * FROM " + LogTable + (whereStr == "" ? "" : " WHERE " + whereStr), parameters);
            // The view is sorted only when SortStr has text. ToTable copies the view, so without a
            // sort the rows keep the order the query returned.
            if (!string.IsNullOrWhiteSpace(searchModel.SortStr)) dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();
            // Paging runs after sorting, so a page is taken from the ordered rows.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                BUSINESSLOGModel businesslogModel = new BUSINESSLOGModel();
                BindDataRowToModel(dr, businesslogModel);
                resultList.Add(businesslogModel);
            }
            return resultList;
        }

        /// <summary>The log rows of the type and record; checkState, tableName, ownerName and uniqueCode narrow them when not empty.</summary>
        public static List<BUSINESSLOGModel> GetBusinessLogList(Transaction transaction, int businessLogType, int businessId, string checkState,
            string tableName, string ownerName, string uniqueCode)
        {
            // Page 1 of int.MaxValue rows returns every match, ordered by BUSINESSLOG_ID
            // ascending. A blank checkState becomes null, so the check state is not used to
            // filter.
            return GetBUSINESSLOGList(transaction, new SearchModel<BUSINESSLOGModel>
            {
                QueryType = 1,
                SearchParameter = new BUSINESSLOGModel
                {
                    BUSINESSLOG_TYPE = businessLogType,
                    BUSINESS_ID = businessId,
                    CHECK_STATE = string.IsNullOrWhiteSpace(checkState) ? (short?)null : checkState.TryParseToShort(),
                    TABLE_NAME = tableName,
                    OWNER_NAME = ownerName,
                    UNIQUECODE = uniqueCode
                },
                PageIndex = 1,
                PageSize = int.MaxValue,
                SortStr = "BUSINESSLOG_ID"
            });
        }

        private static void AddInList(ref string whereStr, string column, string list, bool numbers)
        {
            // A null or blank list adds no condition; otherwise the IN condition from GetInString
            // is joined to the clause with AND.
            if (string.IsNullOrWhiteSpace(list)) return;
            var items = list.Split(',').Select(s => s.Trim()).Where(s => s != "" && (!numbers || long.TryParse(s, out _))).ToList();
            whereStr += (whereStr == "" ? "" : " AND ") + HZQR.Common.Common.Common.GetInString(column, items);
        }

        private static void AddBound(ref string whereStr, Dictionary<string, object> parameters, string column, string comparison, string date, string timeOfDay)
        {
            DateTime? value = date.TryParseToDateTime();
            // A date that does not parse adds no condition for that side.
            if (value == null) return;
            // The parameter names differ by side (for example OPERATE_DATE_START and
            // OPERATE_DATE_END), so both bounds of one column can be used together.
            string name = column + (comparison == ">=" ? "_START" : "_END");
            parameters[name] = long.Parse(value.Value.ToString("yyyyMMdd") + timeOfDay);
            whereStr += (whereStr == "" ? "" : " AND ") + column + " " + comparison + " @" + name;
        }
        #endregion

        #region 绑定模型
        private static string Cell(DataRow dr, string column)
        {
            // A column that the row lacks reads as "", the same as a DBNull cell, whose ToString
            // is empty; the binders treat both as unset.
            return dr.Table.Columns.Contains(column) ? dr[column].ToString() : "";
        }

        /// <summary>The log row's columns into the model (columns that the row lacks or leaves empty stay unset).</summary>
        public static void BindDataRowToModel(DataRow dr, BUSINESSLOGModel model)
        {
            // Number fields are set only when the cell has text, while the text fields always
            // receive a string, "" when the column is missing or null.
            string value;
            if ((value = Cell(dr, "BUSINESSLOG_ID")) != "") model.BUSINESSLOG_ID = value.TryParseToInt();
            if ((value = Cell(dr, "BUSINESSLOG_TYPE")) != "") model.BUSINESSLOG_TYPE = value.TryParseToInt();
            if ((value = Cell(dr, "BUSINESS_ID")) != "") model.BUSINESS_ID = value.TryParseToInt();
            model.TABLE_NAME = Cell(dr, "TABLE_NAME");
            model.OWNER_NAME = Cell(dr, "OWNER_NAME");
            model.BUSINESSLOG_CONTENT = Cell(dr, "BUSINESSLOG_CONTENT");
            // The two date columns go through TranslateDateTime instead of a number parse.
            model.OPERATE_DATE = Cell(dr, "OPERATE_DATE").TranslateDateTime();
            if ((value = Cell(dr, "DATA_CONSISTENCY")) != "") model.DATA_CONSISTENCY = value.TryParseToShort();
            if ((value = Cell(dr, "CHECK_STATE")) != "") model.CHECK_STATE = value.TryParseToShort();
            model.UNIQUECODE = Cell(dr, "UNIQUECODE");
            // CHECK_COUNT is read only into this model; BusinessLogModel has no such field.
            if ((value = Cell(dr, "CHECK_COUNT")) != "") model.CHECK_COUNT = value.TryParseToShort();
            model.SERVERPARTCODE = Cell(dr, "SERVERPARTCODE");
            model.SHOPCODE = Cell(dr, "SHOPCODE");
            model.MACHINECODE = Cell(dr, "MACHINECODE");
            model.STATISTICS_DATE = Cell(dr, "STATISTICS_DATE").TranslateDateTime();
            if ((value = Cell(dr, "BUSINESSTYPE")) != "") model.BUSINESSTYPE = value.TryParseToInt();
            if ((value = Cell(dr, "SALE_AMOUNT")) != "") model.SALE_AMOUNT = value.TryParseToDouble();
            if ((value = Cell(dr, "CASHPAY_AMOUNT")) != "") model.CASHPAY_AMOUNT = value.TryParseToDouble();
            if ((value = Cell(dr, "DAILY_AMOUNT")) != "") model.DAILY_AMOUNT = value.TryParseToDouble();
            if ((value = Cell(dr, "CHANNEL_AMOUNT")) != "") model.CHANNEL_AMOUNT = value.TryParseToDouble();
            if ((value = Cell(dr, "ENDACCOUNT_ID")) != "") model.ENDACCOUNT_ID = value.TryParseToInt();
        }

        /// <summary>The log row's columns into the model (columns that the row lacks or leaves empty stay unset).</summary>
        public static void BindDataRowToModel(DataRow dr, BusinessLogModel model)
        {
            string value;
            if ((value = Cell(dr, "BUSINESSLOG_ID")) != "") model.BusinessLog_ID = value.TryParseToInt();
            if ((value = Cell(dr, "BUSINESSLOG_TYPE")) != "") model.BusinessLog_Type = value.TryParseToInt();
            if ((value = Cell(dr, "BUSINESS_ID")) != "") model.Business_ID = value.TryParseToInt();
            model.Table_Name = Cell(dr, "TABLE_NAME");
            model.Owner_Name = Cell(dr, "OWNER_NAME");
            model.BusinessLog_Content = Cell(dr, "BUSINESSLOG_CONTENT");
            // In this model OPERATE_DATE and STATISTICS_DATE stay numbers, parsed as long, in the
            // same form that RecordBusinessLog writes.
            if ((value = Cell(dr, "OPERATE_DATE")) != "") model.Operate_Date = value.TryParseToLong();
            if ((value = Cell(dr, "DATA_CONSISTENCY")) != "") model.Data_Consistency = value.TryParseToShort();
            if ((value = Cell(dr, "CHECK_STATE")) != "") model.Check_State = value.TryParseToShort();
            model.UniqueCode = Cell(dr, "UNIQUECODE");
            model.ServerpartCode = Cell(dr, "SERVERPARTCODE");
            model.ShopCode = Cell(dr, "SHOPCODE");
            model.MachineCode = Cell(dr, "MACHINECODE");
            if ((value = Cell(dr, "BUSINESSTYPE")) != "") model.BusinessType = value.TryParseToInt();
            if ((value = Cell(dr, "SALE_AMOUNT")) != "") model.Sale_Amount = value.TryParseToDouble();
            if ((value = Cell(dr, "CASHPAY_AMOUNT")) != "") model.Cashpay_Amount = value.TryParseToDouble();
            if ((value = Cell(dr, "DAILY_AMOUNT")) != "") model.Daily_Amount = value.TryParseToDouble();
            if ((value = Cell(dr, "CHANNEL_AMOUNT")) != "") model.Channel_Amount = value.TryParseToDouble();
            if ((value = Cell(dr, "ENDACCOUNT_ID")) != "") model.Endaccount_ID = value.TryParseToInt();
            // STATISTICS_DATE is left unset when the cell is empty, so a null date is never turned
            // into 0.
            if ((value = Cell(dr, "STATISTICS_DATE")) != "") model.Statistics_Date = value.TryParseToLong();
        }
        #endregion
    }
}
