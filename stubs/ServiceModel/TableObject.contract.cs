// Stand-in for a member of the data-access framework's table base that the tree tables (X_ID/X_PID) share:
// widening a list of ids with the ids of all their descendants (GetSubType of the table classes), and the
// daily serial codes of the bill tables.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SuperMap.RealEstate.ServiceModel
{
    public abstract partial class TableObject
    {
        /// <summary>The ids of the comma list, then the ids of all their descendants by X_PID, as a comma list.
        /// The rows come from source, else from this table with the clause (WHERE ...); validOnly keeps rows whose X_STATE is 1.</summary>
        protected string SubTypeIds(string ids, DataTable source, string whereClause = "", object parameters = null, bool validOnly = false)
        {
            string name = KeyName.EndsWith("_ID", StringComparison.OrdinalIgnoreCase) ? KeyName.Substring(0, KeyName.Length - 3) : KeyName;
            var result = (ids ?? "").Split(',').Select(id => id.Trim()).Where(id => id != "").Distinct().ToList();
            if (result.Count == 0) return "";
            DataTable rows = source ?? FillDataTable(whereClause, parameters);
            if (!rows.Columns.Contains(KeyName) || !rows.Columns.Contains(name + "_PID")) return string.Join(",", result);
            bool checkState = validOnly && rows.Columns.Contains(name + "_STATE");
            var children = new Dictionary<string, List<string>>();
            foreach (DataRow row in rows.Rows)
            {
                if (checkState && row[name + "_STATE"].ToString() != "1") continue;
                string parent = row[name + "_PID"].ToString();
                List<string> list;
                if (!children.TryGetValue(parent, out list)) children[parent] = list = new List<string>();
                list.Add(row[KeyName].ToString());
            }
            var seen = new HashSet<string>(result);
            for (int i = 0; i < result.Count; i++)
            {
                List<string> list;
                if (!children.TryGetValue(result[i], out list)) continue;
                foreach (string child in list)
                    if (seen.Add(child)) result.Add(child);
            }
            return string.Join(",", result);
        }

        /// <summary>Today's date (yyyyMMdd) and the serial after the largest code of the column that has that prefix (four digits).</summary>
        protected string NextDailyCode(string codeColumn)
        {
            string prefix = DateTime.Now.ToString("yyyyMMdd");
            DataTable last = ExecuteDataTable("SELECT MAX(" + codeColumn + ") FROM " + TableName + " WHERE " + codeColumn + " LIKE @p",
                new Dictionary<string, object> { { "p", prefix + "%" } });
            string code = last.Rows.Count == 0 ? "" : last.Rows[0][0].ToString();
            int serial;
            if (code.Length <= prefix.Length || !int.TryParse(code.Substring(prefix.Length), out serial)) serial = 0;
            return prefix + (serial + 1).ToString("0000");
        }
    }
}
