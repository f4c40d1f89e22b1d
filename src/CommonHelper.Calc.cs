using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using AlsaRen.Common.Model;
using HZQR.Common;

namespace AlsaRen.Common
{
    // Month arithmetic on statistics months (yyyyMM, or any date text of the month), and small
    // calculations that the helpers share.
    public static partial class CommonHelper
    {
        private static DateTime FirstDayOf(string month)
        {
            DateTime? date = TypeParseExtenions.TryParseToDateTime(month);
            if (date == null) throw new FormatException("\"" + month + "\" is no month.");
            return new DateTime(date.Value.Year, date.Value.Month, 1);
        }

        /// <summary>The first day of the month as yyyy-MM-dd.</summary>
        public static string GetFirstDayOfMonth(string month)
        {
            return FirstDayOf(month).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>The last day of the month: yyyy-MM-dd when dateOnly, else yyyy-MM-dd 23:59:59 (the end of that day).</summary>
        public static string GetLastDayOfMonth(string month, bool dateOnly = false)
        {
            DateTime last = FirstDayOf(month).AddMonths(1).AddDays(-1);
            return last.ToString(dateOnly ? "yyyy-MM-dd" : "yyyy-MM-dd 23:59:59", CultureInfo.InvariantCulture);
        }

        /// <summary>The month monthCount months from the month (-1 the month before) as yyyyMM.</summary>
        public static string GetLastMonth(string month, int monthCount)
        {
            return FirstDayOf(month).AddMonths(monthCount).ToString("yyyyMM", CultureInfo.InvariantCulture);
        }

        /// <summary>The month after the month as yyyyMM.</summary>
        public static string GetNextMonth(string month)
        {
            return GetLastMonth(month, 1);
        }

        /// <summary>
        /// The months from startDate to endDate, both days counted: whole months, and the days
        /// left as a part of the month they fall in, rounded to 2 places (2023-01-01 to
        /// 2023-03-31 gives 3, 2023-01-01 to 2023-01-15 gives 0.48); 0 when endDate is earlier.
        /// </summary>
        public static decimal calcMonthCount(this DateTime startDate, DateTime endDate)
        {
            DateTime start = startDate.Date, end = endDate.Date.AddDays(1);
            if (end <= start) return 0;
            int months = 0;
            while (start.AddMonths(months + 1) <= end) months++;
            DateTime rest = start.AddMonths(months);
            decimal part = (decimal)(end - rest).TotalDays / (decimal)(rest.AddMonths(1) - rest).TotalDays;
            return Math.Round(months + part, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>The time as milliseconds since 1970-01-01 UTC.</summary>
        public static long ConvertDataTimeLong(DateTime time)
        {
            return (long)(time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
        }

        /// <summary>The median of the column over the table's rows, which the caller has sorted by it; "0" for no rows.</summary>
        public static string getMedian(DataTable dt, string columnName)
        {
            if (dt == null || dt.Rows.Count == 0) return "0";
            int count = dt.Rows.Count;
            decimal median = count % 2 == 1 ? dt.Rows[count / 2][columnName].TryParseToDecimal()
                : (dt.Rows[count / 2 - 1][columnName].TryParseToDecimal() + dt.Rows[count / 2][columnName].TryParseToDecimal()) / 2;
            return median.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>The mean and the (population) standard deviation of the values; both 0 for none.</summary>
        public static void CalcStandardDeviation(List<decimal> values, out double average, out double standardDeviation)
        {
            average = 0;
            standardDeviation = 0;
            if (values == null || values.Count == 0) return;
            double mean = values.Average(v => (double)v);
            average = mean;
            standardDeviation = Math.Sqrt(values.Average(v => ((double)v - mean) * ((double)v - mean)));
        }

        /// <summary>The text's UTF-8 bytes in Base64.</summary>
        public static string Base64Encode(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? ""));
        }

        /// <summary>Adds the node of each tree entry, then those of its children, to dataList (depth first).</summary>
        public static void GetNestingData<T>(List<NestingModel<T>> nestingList, List<T> dataList)
        {
            if (nestingList == null) return;
            foreach (NestingModel<T> item in nestingList)
            {
                dataList.Add(item.node);
                GetNestingData(item.children, dataList);
            }
        }
    }
}
