// Part of the Oracle stand-in (see Transaction.cs): what MariaDB's Oracle mode lacks is mended
// in the command path, before a statement is sent. The given SQL itself stays as it is written.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SuperMap.RealEstate.ServiceModel
{
    public static class OracleSql
    {
        private static readonly Regex DbLink = new Regex(@"\b(T_\w+)@\w+\b", RegexOptions.IgnoreCase);
        private static readonly Regex WmConcat = new Regex(@"\bWM_CONCAT\s*\(", RegexOptions.IgnoreCase);

        public static string Translate(string sql)
        {
            if (string.IsNullOrEmpty(sql)) return sql;
            sql = DbLink.Replace(sql, "$1");
            sql = WmConcat.Replace(sql, "GROUP_CONCAT(");
            return sql;
        }
    }

    /// <summary>Binds the parameters that callers pass: a dictionary, DbParameters, or null.</summary>
    public static class DbParameters
    {
        public static void Add(MySqlCommand command, object parameters)
        {
            if (parameters == null) return;
            var dictionary = parameters as IDictionary;
            if (dictionary != null)
            {
                foreach (DictionaryEntry entry in dictionary)
                    command.Parameters.AddWithValue("@" + entry.Key.ToString().TrimStart('@', ':'), entry.Value ?? DBNull.Value);
                return;
            }
            var list = parameters as IEnumerable;
            if (list != null && !(parameters is string))
            {
                foreach (var item in list)
                {
                    var parameter = item as System.Data.IDataParameter;
                    if (parameter != null)
                        command.Parameters.AddWithValue("@" + parameter.ParameterName.TrimStart('@', ':'), parameter.Value ?? DBNull.Value);
                }
            }
        }
    }

    /// <summary>What a transaction records of the work it is used for (the workflow sets it).</summary>
    public class LoggingInfo
    {
        public short LogTransaction_Model { get; set; }
        public string LogTransaction_Name { get; set; }
        public string LogTransaction_KeyValue { get; set; }
        public int ProInst_ID { get; set; }
        public int ActInst_ID { get; set; }
        public string ActInst_Name { get; set; }
        public int Component_ID { get; set; }
        public string Component_Name { get; set; }
    }
}
