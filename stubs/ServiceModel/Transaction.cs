// Stand-in for the data-access framework's transaction (SuperMap.RealEstate.ServiceModel.Transaction),
// which no registry serves. It holds one connection to MariaDB in Oracle mode (the stand-in for
// Oracle, see ../shared/GUIDE.md) through MySqlConnector; the connection string is the setting
// "AlsaRen" of the caller's App.config (connectionStrings), or the appSetting of that name.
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

        public Transaction() : this(false) { }

        public Transaction(bool autoCommit)
        {
            AutoCommit = autoCommit;
            LoggingInfo = new LoggingInfo();
        }

        /// <summary>Commits each statement on its own when set, instead of holding them to Commit.</summary>
        public bool AutoCommit { get; set; }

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

        /// <summary>The open connection, with a database transaction begun unless AutoCommit is set.</summary>
        public MySqlConnection Connection
        {
            get
            {
                if (_connection == null)
                {
                    _connection = new MySqlConnection(ConnectionString);
                    _connection.Open();
                }
                if (!AutoCommit && _dbTransaction == null)
                    _dbTransaction = _connection.BeginTransaction();
                return _connection;
            }
        }

        public MySqlCommand CreateCommand(string sql, object parameters = null)
        {
            var connection = Connection;
            var command = connection.CreateCommand();
            command.Transaction = _dbTransaction;
            command.CommandText = OracleSql.Translate(sql);
            DbParameters.Add(command, parameters);
            return command;
        }

        /// <summary>Runs a query; with pageSize above 0 only the rows of page pageIndex (1-based) are returned.</summary>
        public DataTable ExecuteDataTable(string sql, object parameters = null, int pageIndex = 0, int pageSize = 0)
        {
            using (var command = CreateCommand(sql, parameters))
            using (var reader = command.ExecuteReader())
            {
                var table = new DataTable();
                table.Load(reader);
                return Page(table, pageIndex, pageSize);
            }
        }

        public int ExecuteNonQuery(string sql, object parameters = null)
        {
            using (var command = CreateCommand(sql, parameters))
                return command.ExecuteNonQuery();
        }

        public object ExecuteScalar(string sql, object parameters = null)
        {
            using (var command = CreateCommand(sql, parameters))
                return command.ExecuteScalar();
        }

        internal static DataTable Page(DataTable table, int pageIndex, int pageSize)
        {
            if (pageSize <= 0 || pageIndex <= 0) return table;
            var page = table.Clone();
            for (int i = (pageIndex - 1) * pageSize; i < table.Rows.Count && i < pageIndex * pageSize; i++)
                page.ImportRow(table.Rows[i]);
            return page;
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

        public void Rollback()
        {
            if (_dbTransaction != null)
            {
                _dbTransaction.Rollback();
                _dbTransaction.Dispose();
                _dbTransaction = null;
            }
        }

        /// <summary>Gives the connection back; work not committed is rolled back.</summary>
        public void Release()
        {
            Rollback();
            if (_connection != null)
            {
                _connection.Dispose();
                _connection = null;
            }
        }

        public void Dispose()
        {
            Release();
        }
    }
}
