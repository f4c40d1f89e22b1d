// Stand-in for the data-access framework's transaction (SuperMap.RealEstate.ServiceModel.Transaction),
// which no registry serves. It holds one connection to MariaDB in Oracle mode (the stand-in for
// Oracle, see README.md) through MySqlConnector; the connection string is the setting "AlsaRen"
// of the caller's App.config (connectionStrings), or the appSetting of that name. Its work is
// held in one database transaction until Commit; Release (or Dispose) rolls back what is left.
using System;
using System.Configuration;
using System.Data;
using MySqlConnector;

namespace SuperMap.RealEstate.ServiceModel
{
    public class Transaction : IDisposable
    {
        private MySqlConnection _connection;
        private MySqlTransaction _dbTransaction;

        public Transaction()
        {
            LoggingInfo = new LoggingInfo();
        }

        public LoggingInfo LoggingInfo { get; set; }

        public static string ConnectionString
        {
            get
            {
                var setting = ConfigurationManager.ConnectionStrings["AlsaRen"];
                string value = setting != null ? setting.ConnectionString : ConfigurationManager.AppSettings["AlsaRen"];
                if (string.IsNullOrEmpty(value))
                    throw new ConfigurationErrorsException("The connection string 'AlsaRen' is not set.");
                return value;
            }
        }

        /// <summary>The open connection, with a database transaction begun.</summary>
        public MySqlConnection Connection
        {
            get
            {
                if (_connection == null)
                {
                    _connection = new MySqlConnection(ConnectionString);
                    _connection.Open();
                }
                if (_dbTransaction == null)
                    _dbTransaction = _connection.BeginTransaction(IsolationLevel.ReadCommitted); // Oracle's level: no gap locks
                return _connection;
            }
        }

        /// <summary>A command in this transaction; with schema set, unqualified names resolve in that schema
        /// (as for the Oracle user that owns a table class's table).</summary>
        public MySqlCommand CreateCommand(string sql, object parameters = null, string schema = null)
        {
            var connection = Connection;
            string database = string.IsNullOrEmpty(schema) ? OracleSql.FunctionDatabase : schema;
            if (!string.Equals(connection.Database, database, StringComparison.OrdinalIgnoreCase))
                connection.ChangeDatabase(database);
            var command = connection.CreateCommand();
            command.Transaction = _dbTransaction;
            command.CommandText = OracleSql.Translate(sql);
            DbParameters.Add(command, parameters);
            return command;
        }

        /// <summary>Runs a query. startRecord and maxRecords pick rows as DbDataAdapter.Fill does: from row
        /// startRecord (0-based), at most maxRecords of them, all when maxRecords is 0.</summary>
        public DataTable ExecuteDataTable(string sql, object parameters = null, int startRecord = 0, int maxRecords = 0)
        {
            return ExecuteDataTable(sql, parameters, startRecord, maxRecords, null);
        }

        public DataTable ExecuteDataTable(string sql, object parameters, int startRecord, int maxRecords, string schema)
        {
            try
            {
                using (var command = CreateCommand(sql, parameters, schema))
                using (var reader = command.ExecuteReader())
                    return Read(reader, startRecord, maxRecords);
            }
            catch (MySqlException e) when (e.Number == 4091)
            {
                // Oracle's client names a missing sequence by its code, which callers test for.
                throw new DataException("ORA-02289: sequence does not exist", e);
            }
        }

        public int ExecuteNonQuery(string sql, object parameters = null, string schema = null)
        {
            using (var command = CreateCommand(sql, parameters, schema))
                return command.ExecuteNonQuery();
        }

        public object ExecuteScalar(string sql, object parameters = null, string schema = null)
        {
            using (var command = CreateCommand(sql, parameters, schema))
                return OracleValue(command.ExecuteScalar());
        }

        /// <summary>Reads rows as Oracle's client gives them: every number a decimal without trailing zeros, names in capitals.</summary>
        internal static DataTable Read(IDataReader reader, int startRecord = 0, int maxRecords = 0)
        {
            var table = new DataTable();
            for (int i = 0; i < reader.FieldCount; i++)
            {
                string name = reader.GetName(i).ToUpperInvariant(), unique = name;
                for (int n = 1; table.Columns.Contains(unique); n++) unique = name + n;
                table.Columns.Add(unique, IsNumber(reader.GetFieldType(i)) ? typeof(decimal) : reader.GetFieldType(i));
            }
            var values = new object[reader.FieldCount];
            for (int row = 0; reader.Read(); row++)
            {
                if (row < startRecord) continue;
                if (maxRecords > 0 && row >= startRecord + maxRecords) break;
                reader.GetValues(values);
                for (int i = 0; i < values.Length; i++) values[i] = OracleValue(values[i]);
                table.Rows.Add(values);
            }
            return table;
        }

        private static bool IsNumber(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16: case TypeCode.Int32:
                case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64: case TypeCode.Single: case TypeCode.Double:
                case TypeCode.Decimal: return true;
                default: return false;
            }
        }

        internal static object OracleValue(object value)
        {
            if (value == null || value is DBNull || !IsNumber(value.GetType())) return value;
            decimal number = Convert.ToDecimal(value);
            return number / 1.000000000000000000000000000000000m;
        }

        public void Commit()
        {
            if (_dbTransaction != null)
            {
                _dbTransaction.Commit();
                _dbTransaction.Dispose();
                _dbTransaction = null;
            }
        }

        /// <summary>Commits the work done so far (the workflow calls it when told to commit by itself).</summary>
        public void AutoCommit()
        {
            Commit();
        }

        public void Rollback()
        {
            if (_dbTransaction != null)
            {
                _dbTransaction.Rollback();
                _dbTransaction.Dispose();
                _dbTransaction = null;
            }
        }

        /// <summary>Gives the connection back; work not committed is rolled back. Harmless when called again.</summary>
        public void Release()
        {
            if (_connection != null)
            {
                try { Rollback(); }
                finally
                {
                    _connection.Dispose();
                    _connection = null;
                    _dbTransaction = null;
                }
            }
        }

        public void Dispose()
        {
            Release();
        }
    }
}
