// Stand-in for the maker's helper library HZQR.Common (no registry serves it): SQL text built from a
// model's set properties (WHERE clauses, INSERT and UPDATE statements), and batch inserts of models.
// Values go into the text as Oracle literals, quotes doubled, since the callers run the text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using AlsaRen.Common;

namespace HZQR.Common
{
    public class OperationDataHelper
    {
        /// <summary>What GetTableExcuteSQL builds: an INSERT (0) or an UPDATE (1).</summary>
        public enum OperationType
        {
            Insert = 0,
            Update = 1
        }

        /// <summary>A value as an Oracle literal; null for values that are no column value (lists, objects).</summary>
        internal static string SqlLiteral(object value)
        {
            if (value == null || value is DBNull) return "NULL";
            if (value is string || value is char || value is Guid) return "'" + value.ToString().Replace("'", "''") + "'";
            if (value is DateTime) return "TO_DATE('" + ((DateTime)value).ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture) + "','YYYY/MM/DD HH24:MI:SS')";
            if (value is bool) return (bool)value ? "1" : "0";
            if (value is Enum) return Convert.ToInt64(value).ToString(CultureInfo.InvariantCulture);
            if (value is IFormattable && value.GetType().IsPrimitive || value is decimal) return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
            return null;
        }

        internal static IEnumerable<PropertyInfo> Properties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0);
        }
    }

    public class OperationDataHelper<T> : OperationDataHelper
    {
        /// <summary>
        /// The conditions of the model's set properties, joined with AND, without the WHERE keyword
        /// ("" when none is set). A text value is matched with LIKE '%value%', or exactly when
        /// QueryType is 1; numbers, dates and flags exactly; a list or array value gives an IN list.
        /// Null and blank values, values that are no column value, and the names in ExtFilter are
        /// left out. TablePrefix (e.g. "A.") goes before each column name.
        /// </summary>
        public static string GetWhereSQL(object t_model, int? QueryType = 0, string TablePrefix = "", params string[] ExtFilter)
        {
            if (t_model == null) return "";
            var skip = new HashSet<string>((ExtFilter ?? new string[0]).Where(s => s != null).Select(s => s.Trim()), StringComparer.OrdinalIgnoreCase);
            var conditions = new List<string>();
            // The columns are T's: a derived search model's own range/list fields are no columns.
            foreach (PropertyInfo property in Properties(typeof(T).IsInstanceOfType(t_model) ? typeof(T) : t_model.GetType()))
            {
                if (skip.Contains(property.Name)) continue;
                object value = property.GetValue(t_model, null);
                if (value == null || value is DBNull) continue;
                string column = (TablePrefix ?? "") + property.Name;
                if (value is string)
                {
                    string text = (string)value;
                    if (text.Trim().Length == 0) continue;
                    conditions.Add(QueryType == 1 ? column + " = " + SqlLiteral(text)
                        : column + " LIKE '%" + text.Replace("'", "''") + "%'");
                    continue;
                }
                if (value is IEnumerable)
                {
                    var items = ((IEnumerable)value).Cast<object>().Where(o => o != null && !(o is string && ((string)o).Trim().Length == 0))
                        .Select(SqlLiteral).Where(s => s != null).Distinct().ToList();
                    if (items.Count > 0) conditions.Add(column + " IN (" + string.Join(",", items) + ")");
                    continue;
                }
                string literal = SqlLiteral(value);
                if (literal != null) conditions.Add(column + " = " + literal);
            }
            return string.Join(" AND ", conditions);
        }

        /// <summary>
        /// The INSERT (Mode 0) or UPDATE (1) statement that writes the model to TableName. Each set
        /// property of a column value is a column, but for the names in schemaVerify; the entries of
        /// extFields give columns whose value is SQL text as it is (a TO_DATE(...), NULL, a number)
        /// and take the place of a property of the same name. An INSERT whose key property is unset
        /// takes the key from TableSequence (of the table's schema unless it names one). An UPDATE
        /// leaves the key out of its SET and runs on whereSQL, else on the key.
        /// </summary>
        public static string GetTableExcuteSQL(T t_model, int Mode, string TableName, string TablePrimaryKey, string TableSequence,
            Dictionary<string, string> extFields = null, List<string> schemaVerify = null, string whereSQL = "")
        {
            var skip = new HashSet<string>((schemaVerify ?? new List<string>()).Where(s => s != null).Select(s => s.Trim()), StringComparer.OrdinalIgnoreCase);
            var special = extFields ?? new Dictionary<string, string>();
            var columns = new List<KeyValuePair<string, string>>();
            object keyValue = null;
            foreach (PropertyInfo property in Properties(t_model.GetType()))
            {
                bool isKey = string.Equals(property.Name, TablePrimaryKey, StringComparison.OrdinalIgnoreCase);
                object value = property.GetValue(t_model, null);
                if (isKey) keyValue = value;
                if (skip.Contains(property.Name) || special.Keys.Any(k => string.Equals(k, property.Name, StringComparison.OrdinalIgnoreCase))) continue;
                if (value == null || value is DBNull) continue;
                string literal = SqlLiteral(value);
                if (literal != null) columns.Add(new KeyValuePair<string, string>(property.Name, literal));
            }
            foreach (var pair in special)
                if (!skip.Contains(pair.Key)) columns.Add(new KeyValuePair<string, string>(pair.Key, pair.Value));

            if (Mode == (int)OperationType.Insert)
            {
                if (!string.IsNullOrEmpty(TablePrimaryKey) && !columns.Any(c => string.Equals(c.Key, TablePrimaryKey, StringComparison.OrdinalIgnoreCase)))
                    columns.Insert(0, new KeyValuePair<string, string>(TablePrimaryKey, SequenceOf(TableName, TableSequence) + ".NEXTVAL"));
                return "INSERT INTO " + TableName + " (" + string.Join(",", columns.Select(c => c.Key)) + ") VALUES ("
                    + string.Join(",", columns.Select(c => c.Value)) + ")";
            }
            var set = columns.Where(c => !string.Equals(c.Key, TablePrimaryKey, StringComparison.OrdinalIgnoreCase)).ToList();
            string where = (whereSQL ?? "").Trim();
            if (where.Length == 0)
            {
                if (keyValue == null) throw new ArgumentException("An UPDATE of " + TableName + " needs a condition or the key " + TablePrimaryKey + ".");
                where = "WHERE " + TablePrimaryKey + " = " + SqlLiteral(keyValue);
            }
            else if (!where.StartsWith("WHERE ", StringComparison.OrdinalIgnoreCase))
                where = "WHERE " + where;
            return "UPDATE " + TableName + " SET " + string.Join(",", set.Select(c => c.Key + " = " + c.Value)) + " " + where;
        }

        public static string GetTableExcuteSQL(T t_model, Enum Mode, string TableName, string TablePrimaryKey, string TableSequence,
            Dictionary<string, string> extFields = null, List<string> schemaVerify = null, string whereSQL = "")
        {
            return GetTableExcuteSQL(t_model, Convert.ToInt32(Mode), TableName, TablePrimaryKey, TableSequence, extFields, schemaVerify, whereSQL);
        }

        /// <summary>Inserts the models into tableName in one database transaction; with createKey set, keyName takes seqName's next value.</summary>
        public static bool InsertTableData(OracleHelper oracleHelper, List<T> dataList, string tableName, bool createKey, string keyName, string seqName)
        {
            if (dataList == null || dataList.Count == 0) return true;
            var specials = createKey && !string.IsNullOrEmpty(keyName)
                ? new Dictionary<string, string> { { keyName, SequenceOf(tableName, seqName) + ".NEXTVAL" } } : null;
            var sqlList = dataList.Select(m => GetTableExcuteSQL(m, (int)OperationType.Insert, tableName, createKey ? keyName : null, seqName, specials)).ToList();
            oracleHelper.ExecuteSqlTran(sqlList);
            return true;
        }

        /// <summary>Inserts each group of models into its own table tableName_KEY (KEY the dictionary key, e.g. a service area code).</summary>
        public static bool InsertSubTableData(OracleHelper oracleHelper, Dictionary<string, List<T>> dataList, string tableName, bool createKey, string keyName, string seqName)
        {
            if (dataList == null) return true;
            foreach (var group in dataList)
                InsertTableData(oracleHelper, group.Value, tableName + "_" + group.Key.Trim(), createKey, keyName, seqName);
            return true;
        }

        private static string SequenceOf(string tableName, string seqName)
        {
            int dot = (tableName ?? "").IndexOf('.');
            return seqName.Contains(".") || dot < 0 ? seqName : tableName.Substring(0, dot + 1) + seqName;
        }
    }

    public static class OperationDataExtensions
    {
        /// <summary>The model's conditions, as OperationDataHelper&lt;T&gt;.GetWhereSQL gives them.</summary>
        public static string GetWhereSQL<T>(this T t_model, int? QueryType = 0, string TablePrefix = "", params string[] ExtFilter) where T : class
        {
            return OperationDataHelper<T>.GetWhereSQL(t_model, QueryType, TablePrefix, ExtFilter);
        }
    }
}
