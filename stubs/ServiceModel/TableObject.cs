// Stand-in for the data-access framework's generated table classes (no registry serves them).
// One shared base maps a table class to its table by the convention of ../shared/GUIDE.md:
// class X in SuperMap.RealEstate.<Area>.Business is table <SCHEMA>.T_X with key X_ID and
// sequence <SCHEMA>.SEQ_X. <SCHEMA> comes from the namespace (SchemaOf), or from a [Table]
// attribute on the class where the SQL names the table elsewhere. The columns are the public
// properties that the table class declares; a null property is left out of Insert and Update.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;

namespace SuperMap.RealEstate.ServiceModel
{
    /// <summary>Names the table (SCHEMA.T_X), and optionally the key and sequence, of a table class.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class TableAttribute : Attribute
    {
        public TableAttribute(string tableName) { TableName = tableName; }
        public string TableName { get; }
        public string KeyName { get; set; }
        public string SequenceName { get; set; }
    }

    public abstract partial class TableObject : IDisposable
    {
        // Namespace prefix (after SuperMap.RealEstate.) to Oracle schema; the longest match wins.
        private static readonly Dictionary<string, string> Schemas = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "HighWay.Storage", "HIGHWAY_STORAGE" }, { "HighWay.SellData", "HIGHWAY_SELLDATA" },
            { "HighWay.Running", "HIGHWAY_RUNNING" }, { "HighWay.History", "HIGHWAY_HISTORY" },
            { "Contract.Storage", "CONTRACT_STORAGE" }, { "Contract.History", "CONTRACT_HISTORY" },
            { "Coop.Merchant", "COOP_MERCHANT" }, { "Finance.Storage", "FINANCE_STORAGE" },
            { "Finance.Running", "FINANCE_STORAGE" }, { "Seller.Storage", "SELLER_STORAGE" },
            { "Seller.History", "SELLER_HISTORY" }, { "MemberShip.Storage", "MEMBERSHIP_STORAGE" },
            { "FrameWork", "PLATFORM_FRAMEWORK" }, { "MobileServicePlatform", "MOBILESERVICE_PLATFORM" },
            { "PlatForm.Dashboard", "PLATFORM_DASHBOARD" }, { "ExchangeData", "HIGHWAY_EXCHANGE" },
            { "SendRec.Storage", "SENDREC_STORAGE" }, { "WorkFlow.Support", "WORKFLOW_SUPPORT" },
            { "WorkFlow.Instance", "WORKFLOW_INSTANCE" }, { "CoreFrameWork.Dictionary", "PLATFORM_DICTIONARY" },
            { "CoreFrameWork", "PLATFORM_MODULE" },
        };

        private readonly List<KeyValuePair<string, object>> _searchParameters = new List<KeyValuePair<string, object>>();

        protected TableObject() { }

        protected TableObject(Transaction transaction) { Transaction = transaction; }

        /// <summary>A table object made from another shares that object's transaction.</summary>
        protected TableObject(TableObject other) { Transaction = other == null ? null : other.Transaction; }

        public Transaction Transaction { get; set; }

        public virtual string TableName
        {
            get
            {
                var attribute = GetType().GetCustomAttribute<TableAttribute>();
                return attribute != null ? attribute.TableName : SchemaOf(GetType()) + ".T_" + GetType().Name;
            }
        }

        public virtual string KeyName
        {
            get
            {
                var attribute = GetType().GetCustomAttribute<TableAttribute>();
                return attribute != null && attribute.KeyName != null ? attribute.KeyName : GetType().Name + "_ID";
            }
        }

        public virtual string SequenceName
        {
            get
            {
                var attribute = GetType().GetCustomAttribute<TableAttribute>();
                if (attribute != null && attribute.SequenceName != null) return attribute.SequenceName;
                string table = TableName;
                int dot = table.IndexOf('.');
                string name = table.Substring(dot + 1);
                if (name.StartsWith("T_", StringComparison.OrdinalIgnoreCase)) name = name.Substring(2);
                return (dot > 0 ? table.Substring(0, dot + 1) : "") + "SEQ_" + name;
            }
        }

        public static string SchemaOf(Type type)
        {
            string ns = type.Namespace ?? "";
            const string root = "SuperMap.RealEstate.";
            if (ns.StartsWith(root)) ns = ns.Substring(root.Length);
            string best = null;
            foreach (var pair in Schemas)
                if ((ns == pair.Key || ns.StartsWith(pair.Key + ".", StringComparison.OrdinalIgnoreCase))
                    && (best == null || pair.Key.Length > best.Length))
                    best = pair.Key;
            if (best == null) throw new InvalidOperationException("No schema is known for " + type.FullName);
            return Schemas[best];
        }

        /// <summary>The column properties: the public read-write properties that the table class declares, less the encrypted forms of keys (X_Encrypt).</summary>
        protected IEnumerable<PropertyInfo> Columns
        {
            get
            {
                return GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0
                        && p.DeclaringType != typeof(TableObject) && !p.DeclaringType.IsGenericType
                        && !p.Name.EndsWith("_Encrypt", StringComparison.Ordinal));
            }
        }

        private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, HashSet<string>> TableColumns =
            new System.Collections.Concurrent.ConcurrentDictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The column properties that the table has: a table class may hold other properties (such as X_ID_Encrypt).</summary>
        protected IEnumerable<PropertyInfo> StoredColumns
        {
            get
            {
                HashSet<string> names;
                if (!TableColumns.TryGetValue(TableName, out names))
                {
                    int dot = TableName.IndexOf('.');
                    names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    foreach (DataRow row in RequireTransaction().ExecuteDataTable(
                        "SELECT COLUMN_NAME FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = @s AND TABLE_NAME = @t",
                        new Dictionary<string, object> { { "s", dot > 0 ? TableName.Substring(0, dot) : OracleSql.FunctionDatabase }, { "t", TableName.Substring(dot + 1) } }).Rows)
                        names.Add(row[0].ToString());
                    if (names.Count > 0) TableColumns[TableName] = names;
                }
                return names.Count == 0 ? Columns : Columns.Where(p => names.Contains(p.Name));
            }
        }

        protected PropertyInfo KeyProperty
        {
            get { return Columns.FirstOrDefault(p => string.Equals(p.Name, KeyName, StringComparison.OrdinalIgnoreCase)); }
        }

        protected Transaction RequireTransaction()
        {
            if (Transaction == null) throw new InvalidOperationException(GetType().Name + " has no transaction.");
            return Transaction;
        }

        /// <summary>The schema (the Oracle user) that owns this table; unqualified names in this object's SQL resolve there.</summary>
        public string Schema
        {
            get { int dot = TableName.IndexOf('.'); return dot > 0 ? TableName.Substring(0, dot) : null; }
        }

        /// <summary>The key's value as text ("" when it is not set).</summary>
        public string KeyID
        {
            get { var key = KeyProperty; object value = key == null ? null : key.GetValue(this); return value == null ? "" : value.ToString(); }
        }

        /// <summary>Runs a query; startRecord and maxRecords as in DbDataAdapter.Fill (0, 0: every row).</summary>
        public DataTable ExecuteDataTable(string sql, object parameters = null, int startRecord = 0, int maxRecords = 0)
        {
            return RequireTransaction().ExecuteDataTable(sql, parameters, startRecord, maxRecords, Schema);
        }

        public int ExecuteNonQuery(string sql, object parameters = null)
        {
            return RequireTransaction().ExecuteNonQuery(sql, parameters, Schema);
        }

        /// <summary>The rows of this table that the clause (WHERE ..., ORDER BY ..., or empty) picks.</summary>
        public DataTable FillDataTable(string whereClause, object parameters = null, int startRecord = 0, int maxRecords = 0)
        {
            return ExecuteDataTable("SELECT * FROM " + TableName + " " + (whereClause ?? ""), parameters, startRecord, maxRecords);
        }

        public int GetCount(string whereClause = "", object parameters = null)
        {
            object value = RequireTransaction().ExecuteScalar("SELECT COUNT(1) FROM " + TableName + " " + (whereClause ?? ""), parameters, Schema);
            return Convert.ToInt32(value);
        }

        public void AddSearchParameter(string columnName, object value)
        {
            _searchParameters.Add(new KeyValuePair<string, object>(columnName, value));
        }

        /// <summary>Loads the row with this object's key; without a key, the first row that its set properties and search parameters match.</summary>
        public bool Select()
        {
            var key = KeyProperty;
            object keyValue = key == null ? null : key.GetValue(this);
            var conditions = keyValue != null
                ? new List<KeyValuePair<string, object>> { new KeyValuePair<string, object>(key.Name, keyValue) }
                : StoredColumns.Select(p => new KeyValuePair<string, object>(p.Name, p.GetValue(this))).Where(c => c.Value != null).Concat(_searchParameters).ToList();
            _searchParameters.Clear();
            if (conditions.Count == 0) return false;
            return LoadFirst(conditions);
        }

        /// <summary>Loads the first row that the parameters given to AddSearchParameter match.</summary>
        public bool Search()
        {
            var conditions = _searchParameters.ToList();
            _searchParameters.Clear();
            return LoadFirst(conditions);
        }

        private bool LoadFirst(List<KeyValuePair<string, object>> conditions)
        {
            var where = new StringBuilder();
            var values = new Dictionary<string, object>();
            for (int i = 0; i < conditions.Count; i++)
            {
                where.Append(i == 0 ? " WHERE " : " AND ");
                if (conditions[i].Value == null) { where.Append(conditions[i].Key).Append(" IS NULL"); continue; }
                where.Append(conditions[i].Key).Append(" = @p").Append(i);
                values["p" + i] = conditions[i].Value;
            }
            DataTable table = ExecuteDataTable("SELECT * FROM " + TableName + where, values);
            if (table.Rows.Count == 0) { NotFoundKey = KeyID; return false; }
            Load(table.Rows[0]);
            return true;
        }

        /// <summary>Sets the column properties from a row of this table.</summary>
        public void Load(DataRow row)
        {
            NotFoundKey = null;
            foreach (var property in Columns)
                if (row.Table.Columns.Contains(property.Name))
                    property.SetValue(this, ConvertTo(row[property.Name], property.PropertyType));
        }

        public bool Insert()
        {
            NotFoundKey = null;
            var key = KeyProperty;
            if (key != null && key.GetValue(this) == null)
            {
                object next = RequireTransaction().ExecuteScalar("SELECT " + SequenceName + ".NEXTVAL FROM DUAL", null, Schema);
                key.SetValue(this, ConvertTo(next, key.PropertyType));
            }
            var set = StoredColumns.Select(p => new KeyValuePair<string, object>(p.Name, p.GetValue(this))).Where(c => c.Value != null).ToList();
            var values = new Dictionary<string, object>();
            for (int i = 0; i < set.Count; i++) values["p" + i] = set[i].Value;
            string sql = "INSERT INTO " + TableName + " (" + string.Join(",", set.Select(c => c.Key)) + ") VALUES ("
                + string.Join(",", set.Select((c, i) => "@p" + i)) + ")";
            return ExecuteNonQuery(sql, values) > 0;
        }

        /// <summary>Writes the set (non-null) properties to the row with this object's key.</summary>
        public bool Update()
        {
            var key = KeyProperty;
            object keyValue = key == null ? null : key.GetValue(this);
            if (keyValue == null) return false;
            var set = StoredColumns.Where(p => p != key).Select(p => new KeyValuePair<string, object>(p.Name, p.GetValue(this))).Where(c => c.Value != null).ToList();
            if (set.Count == 0) return true;
            var values = new Dictionary<string, object> { { "k", keyValue } };
            for (int i = 0; i < set.Count; i++) values["p" + i] = set[i].Value;
            string sql = "UPDATE " + TableName + " SET " + string.Join(",", set.Select((c, i) => c.Key + " = @p" + i))
                + " WHERE " + key.Name + " = @k";
            return ExecuteNonQuery(sql, values) > 0;
        }

        public bool Delete()
        {
            var key = KeyProperty;
            return Delete(key == null ? null : key.GetValue(this));
        }

        /// <summary>Deletes the row whose key has this value.</summary>
        public bool Delete(object keyValue)
        {
            var key = KeyProperty;
            if (key == null || keyValue == null) return false;
            return ExecuteNonQuery("DELETE FROM " + TableName + " WHERE " + key.Name + " = @k",
                new Dictionary<string, object> { { "k", keyValue } }) > 0;
        }

        /// <summary>Clears every column property and the search parameters.</summary>
        public void ResetProperty()
        {
            foreach (var property in Columns) property.SetValue(this, null);
            _searchParameters.Clear();
        }

        /// <summary>Copies the values of the same-named column properties of another table object; the key only when copyKey is set.</summary>
        public void CopyFrom(TableObject source, bool copyKey = false)
        {
            if (source == null) return;
            var sourceColumns = source.Columns.ToDictionary(p => p.Name, StringComparer.OrdinalIgnoreCase);
            foreach (var property in Columns)
            {
                if (!copyKey && string.Equals(property.Name, KeyName, StringComparison.OrdinalIgnoreCase)) continue;
                PropertyInfo from;
                if (sourceColumns.TryGetValue(property.Name, out from))
                    property.SetValue(this, ConvertTo(from.GetValue(source), property.PropertyType));
            }
        }

        public static object ConvertTo(object value, Type type)
        {
            if (value == null || value is DBNull) return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value)) return value;
            if (target == typeof(string)) return value is DateTime ? ((DateTime)value).ToString("yyyy/MM/dd HH:mm:ss") : value.ToString();
            if (target.IsEnum) return Enum.ToObject(target, Convert.ChangeType(value, Enum.GetUnderlyingType(target)));
            if (value is string && ((string)value).Length == 0) return null;
            return Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
        }

        public virtual void Dispose() { }
    }

    /// <summary>The typed base: T is the table class itself, so that FillCollection returns its own type.</summary>
    public abstract partial class TableObject<T> : TableObject where T : TableObject<T>
    {
        protected TableObject() { }
        protected TableObject(Transaction transaction) : base(transaction) { }
        protected TableObject(TableObject other) : base(other) { }

        public TableCollection<T> FillCollection(string whereClause, object parameters = null, int startRecord = 0, int maxRecords = 0)
        {
            var list = new TableCollection<T>();
            foreach (DataRow row in FillDataTable(whereClause, parameters, startRecord, maxRecords).Rows)
            {
                var item = (T)Activator.CreateInstance(typeof(T), true);
                item.Transaction = Transaction;
                item.Load(row);
                list.Add(item);
            }
            return list;
        }
    }

    /// <summary>The objects FillCollection returns: a list that callers also take as an array.</summary>
    public class TableCollection<T> : List<T>
    {
        public static implicit operator T[](TableCollection<T> collection)
        {
            return collection == null ? null : collection.ToArray();
        }
    }
}
