// Stand-in for the maker's helper library FENNOVEX.Common (no registry serves it): a DataTable as a
// page of JSON rows.
using System;
using System.Data;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace FENNOVEX.Common
{
    public static class JsonHelper
    {
        /// <summary>
        /// {"TotalCount": rows in the table, "PageIndex", "PageSize", "List": [the rows of page
        /// pageIndex (1-based), each an object of its columns]}, the rows first sorted by sortStr
        /// (a DataView sort, e.g. "NAME DESC") when one is given. Dates are "yyyy/MM/dd HH:mm:ss".
        /// </summary>
        public static JObject DataTableToJObject(DataTable table, int pageIndex, int pageSize, string sortStr)
        {
            var view = new DataView(table ?? new DataTable());
            if (!string.IsNullOrWhiteSpace(sortStr)) view.Sort = sortStr;
            var list = new JArray();
            int skip = Math.Max(pageIndex - 1, 0) * Math.Max(pageSize, 0);
            foreach (DataRowView row in view.Cast<DataRowView>().Skip(skip).Take(pageSize > 0 ? pageSize : int.MaxValue))
            {
                var item = new JObject();
                foreach (DataColumn column in view.Table.Columns)
                {
                    object value = row[column.ColumnName];
                    item[column.ColumnName] = value is DBNull ? JValue.CreateNull()
                        : value is DateTime ? new JValue(((DateTime)value).ToString("yyyy/MM/dd HH:mm:ss")) : JToken.FromObject(value);
                }
                list.Add(item);
            }
            return new JObject { ["TotalCount"] = view.Count, ["PageIndex"] = pageIndex, ["PageSize"] = pageSize, ["List"] = list };
        }
    }
}
