// Stand-in for the ADO.NET helper OracleHelper that the data-transfer jobs open on a connection
// string of their own. Oracle can't run here: it reaches the same stand-in as the transactions
// (MariaDB in Oracle mode through MySqlConnector), and its SQL passes the same command path.
using System;
using System.Collections.Generic;
using System.Data;
using MySqlConnector;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common
{
    public class OracleHelper
    {
        private readonly string _connectionString;

        /// <summary>A connection string for the stand-in; empty means the "AlsaRen" setting.</summary>
        public OracleHelper(string connString)
        {
            var builder = new MySqlConnectionStringBuilder(string.IsNullOrWhiteSpace(connString) ? Transaction.ConnectionString : connString);
            if (string.IsNullOrEmpty(builder.Database)) builder.Database = OracleSql.FunctionDatabase;
            builder.AllowUserVariables = true;
            _connectionString = builder.ConnectionString;
        }

        /// <summary>From the parts of an Oracle address: host[:port], service name (one server here), user and password.</summary>
        public OracleHelper(string dataSource, string serviceName, string userId, string password)
            : this(Build(dataSource, userId, password)) { }

        private static string Build(string dataSource, string userId, string password)
        {
            string[] host = (dataSource ?? "").Trim().Split(':');
            var builder = new MySqlConnectionStringBuilder { Server = host[0], UserID = userId, Password = password };
            if (host.Length > 1) builder.Port = uint.Parse(host[1]);
            return builder.ConnectionString;
        }

        private MySqlConnection Open()
        {
            var connection = new MySqlConnection(_connectionString);
            connection.Open();
            return connection;
        }

        /// <summary>Runs one statement; the count of rows it touched.</summary>
        public int ExcuteSql(string sql)
        {
            using (var connection = Open())
            using (var command = new MySqlCommand(OracleSql.Translate(sql), connection))
                return command.ExecuteNonQuery();
        }

        /// <summary>Runs a query into a DataSet whose one table has the given name.</summary>
        public DataSet ExcuteSqlGetDataSet(string sql, string tableName)
        {
            using (var connection = Open())
            using (var command = new MySqlCommand(OracleSql.Translate(sql), connection))
            using (var reader = command.ExecuteReader())
            {
                DataTable table = Transaction.Read(reader);
                table.TableName = string.IsNullOrEmpty(tableName) ? "Table" : tableName;
                var set = new DataSet();
                set.Tables.Add(table);
                return set;
            }
        }

        /// <summary>Runs the statements in one transaction: all of them, or none when one fails.</summary>
        public int ExecuteSqlTran(List<string> sqlList)
        {
            using (var connection = Open())
            using (var transaction = connection.BeginTransaction())
            {
                int count = 0;
                try
                {
                    foreach (string sql in sqlList)
                    {
                        if (string.IsNullOrWhiteSpace(sql)) continue;
                        using (var command = new MySqlCommand(OracleSql.Translate(sql), connection, transaction))
                            count += command.ExecuteNonQuery();
                    }
                    transaction.Commit();
                    return count;
                }
                catch
                {
                    transaction.Rollback();
                    throw;
                }
            }
        }
    }
}
