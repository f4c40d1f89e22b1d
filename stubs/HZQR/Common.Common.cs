// Stand-in for the maker's helper library HZQR.Common.Common (no registry serves it): date text
// from the digit dates that the tables store, and IN conditions over id lists. The files call them
// as static methods and as extension methods (CommonExtensions).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace HZQR.Common.Common
{
    public class Common
    {
        protected Common() { }

        // Oracle takes at most 1000 expressions in one IN list.
        private const int InListLimit = 1000;

        /// <summary>
        /// Digit dates as date text: yyyyMMddHHmmss and yyyyMMddHHmm give "yyyy/MM/dd HH:mm:ss",
        /// yyyyMMdd gives "yyyy/MM/dd", yyyyMM gives "yyyy/MM". Other text is returned as it is.
        /// </summary>
        public static string TranslateDateTime(string dateText)
        {
            if (string.IsNullOrWhiteSpace(dateText)) return "";
            string s = dateText.Trim();
            if (!Regex.IsMatch(s, "^[0-9]+$")) return dateText;
            DateTime value;
            switch (s.Length)
            {
                case 14:
                    if (DateTime.TryParseExact(s, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
                        return value.ToString("yyyy/MM/dd HH:mm:ss");
                    break;
                case 12:
                    if (DateTime.TryParseExact(s, "yyyyMMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
                        return value.ToString("yyyy/MM/dd HH:mm:ss");
                    break;
                case 8:
                    if (DateTime.TryParseExact(s, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
                        return value.ToString("yyyy/MM/dd");
                    break;
                case 6:
                    if (DateTime.TryParseExact(s, "yyyyMM", CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
                        return value.ToString("yyyy/MM");
                    break;
            }
            return dateText;
        }

        /// <summary>
        /// "FIELD IN (v1,v2,...)" over the non-blank values; numbers go as they are, other values as
        /// quoted text. Past 1000 values the lists are joined with OR in brackets; no values give "1 = 0".
        /// </summary>
        public static string GetInString(string fieldName, IEnumerable<string> values)
        {
            var items = (values ?? Enumerable.Empty<string>()).Where(v => !string.IsNullOrWhiteSpace(v))
                .Select(v => v.Trim()).Distinct().Select(SqlValue).ToList();
            if (items.Count == 0) return "1 = 0";
            var parts = new List<string>();
            for (int i = 0; i < items.Count; i += InListLimit)
                parts.Add(fieldName + " IN (" + string.Join(",", items.Skip(i).Take(InListLimit)) + ")");
            return parts.Count == 1 ? parts[0] : "(" + string.Join(" OR ", parts) + ")";
        }

        private static string SqlValue(string value)
        {
            return Regex.IsMatch(value, @"^-?[0-9]+(\.[0-9]+)?$") ? value : "'" + value.Replace("'", "''") + "'";
        }
    }

    public static class CommonExtensions
    {
        public static string TranslateDateTime(this string dateText) { return Common.TranslateDateTime(dateText); }
        public static string GetInString(this string fieldName, IEnumerable<string> values) { return Common.GetInString(fieldName, values); }
    }
}
