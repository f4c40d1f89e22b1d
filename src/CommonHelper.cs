using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace AlsaRen.Common
{
    public static partial class CommonHelper
    {
        /// <summary>The rows of page pageIndex (1-based, pageSize rows a page) in the order of the table's DefaultView; every row when either is unset or below 1.</summary>
        public static DataTable GetDataTableWithPageSize(this DataTable dt, int? pageSize, int? pageIndex)
        {
            if (dt == null) return null;
            DataTable ordered = dt.DefaultView.ToTable();
            if (pageSize == null || pageIndex == null || pageSize < 1 || pageIndex < 1) return ordered;
            DataTable page = ordered.Clone();
            foreach (DataRow row in ordered.Rows.Cast<DataRow>().Skip((pageIndex.Value - 1) * pageSize.Value).Take(pageSize.Value))
                page.ImportRow(row);
            return page;
        }

        /// <summary>The query cut to its rows startNum+1 to endNum (Oracle ROWNUM); the query as it is when either bound is unset.</summary>
        public static string GetPageSql(string sql, int? startNum, int? endNum)
        {
            if (startNum == null || endNum == null) return sql;
            return "SELECT * FROM (SELECT PAGE_T.*, ROWNUM AS PAGE_ROWNUM FROM (" + sql + ") PAGE_T WHERE ROWNUM <= " + endNum.Value
                + ") WHERE PAGE_ROWNUM > " + startNum.Value;
        }

        /// <summary>The column's value of each row in row order (DBNull as ""); with distinctColumn, of the first row of each of its values.</summary>
        public static List<string> JoinListFromDataTable(this DataTable dt, string columnName, string distinctColumn = "")
        {
            if (dt == null || !dt.Columns.Contains(columnName)) return new List<string>();
            IEnumerable<DataRow> rows = dt.Rows.Cast<DataRow>();
            if (!string.IsNullOrEmpty(distinctColumn) && dt.Columns.Contains(distinctColumn)) rows = rows.GroupBy(r => r[distinctColumn]).Select(g => g.First());
            return rows.Select(r => r[columnName] is DBNull ? "" : Convert.ToString(r[columnName], CultureInfo.InvariantCulture)).ToList();
        }

        /// <summary>The column's non-empty values in row order, each within quote, joined with separator.</summary>
        public static string JoinStrFromDataTable(this DataTable dt, string columnName, string separator = ",", string quote = "")
        {
            if (dt == null || !dt.Columns.Contains(columnName)) return "";
            return string.Join(separator, dt.Rows.Cast<DataRow>().Where(r => !(r[columnName] is DBNull) && r[columnName].ToString().Trim() != "")
                .Select(r => quote + Convert.ToString(r[columnName], CultureInfo.InvariantCulture) + quote));
        }

        /// <summary>The value as a number for SQL text, or NULL when it is empty or no number.</summary>
        public static string GetNumberIntoOra(object value)
        {
            decimal number;
            if (value == null || value is DBNull) return "NULL";
            if (value is IConvertible && !(value is string) && !(value is DateTime) && !(value is bool))
                return Convert.ToDecimal(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            return decimal.TryParse(value.ToString().Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out number)
                ? number.ToString(CultureInfo.InvariantCulture) : "NULL";
        }

        /// <summary>count tab characters, the indent of the generated code.</summary>
        public static string GetTabChar(int count)
        {
            return new string('\t', Math.Max(count, 0));
        }

        /// <summary>Posts the text (UTF-8) with the content type to the address and gives the answer's text; a timeout above 0 is in milliseconds.</summary>
        public static string HttpUrlPost(string data, string url, string contentType, int timeout = 0)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = string.IsNullOrEmpty(contentType) ? "application/x-www-form-urlencoded" : contentType;
            if (timeout > 0) request.Timeout = timeout;
            byte[] body = Encoding.UTF8.GetBytes(data ?? "");
            request.ContentLength = body.Length;
            using (Stream stream = request.GetRequestStream())
                stream.Write(body, 0, body.Length);
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return reader.ReadToEnd();
        }

        /// <summary>Asks the socket service to send the command to the tills of the shops (the maker's helper does it).</summary>
        public static string PostCommandToSocketService(string shopCodes, string command, string operateTime)
        {
            return HZQR.Common.Common.CommonHelper.PostCommandToSocketService(shopCodes, command, operateTime);
        }
    }
}
