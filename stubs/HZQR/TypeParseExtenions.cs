// Stand-in for the maker's helper library HZQR.Common (no registry serves it): the lenient
// conversions that the files call on DataRow cells, model properties and text. A value that
// can't be read as the type gives the default (0 unless the caller names another). The files call
// them both as static methods (TypeParseExtenions.X(v), or X(v) under "using static") and as
// extension methods (v.X()), which ParseExtensions offers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace HZQR.Common
{
    public class TypeParseExtenions
    {
        protected TypeParseExtenions() { }

        private static readonly string[] DigitDateFormats = { "yyyyMMddHHmmss", "yyyyMMddHHmm", "yyyyMMdd", "yyyyMM" };

        private static string Text(object obj)
        {
            if (obj == null || obj is DBNull) return null;
            string s = obj is DateTime ? ((DateTime)obj).ToString("yyyy/MM/dd HH:mm:ss") : obj.ToString().Trim();
            return s.Length == 0 ? null : s;
        }

        private static bool TryNumber(object obj, out decimal value)
        {
            value = 0;
            if (obj == null || obj is DBNull) return false;
            if (obj is Enum || obj is bool)
            {
                value = Convert.ToDecimal(obj is Enum ? Convert.ToInt64(obj) : ((bool)obj ? 1 : 0));
                return true;
            }
            if (obj is double || obj is float)
            {
                double d = Convert.ToDouble(obj);
                if (double.IsNaN(d) || double.IsInfinity(d) || Math.Abs(d) > 7.9e28) return false;
                value = (decimal)d;
                return true;
            }
            if (obj is IConvertible && !(obj is string) && !(obj is DateTime) && !(obj is char))
            {
                value = Convert.ToDecimal(obj, CultureInfo.InvariantCulture);
                return true;
            }
            string s = Text(obj);
            return s != null && (decimal.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value)
                || decimal.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out value));
        }

        public static int TryParseToInt(object obj, int defaultValue = 0)
        {
            decimal d;
            return TryNumber(obj, out d) && d >= int.MinValue && d <= int.MaxValue ? (int)decimal.Truncate(d) : defaultValue;
        }

        public static short TryParseToShort(object obj, short defaultValue = 0)
        {
            decimal d;
            return TryNumber(obj, out d) && d >= short.MinValue && d <= short.MaxValue ? (short)decimal.Truncate(d) : defaultValue;
        }

        public static short? TryParseToShortOrNull(object obj)
        {
            decimal d;
            return TryNumber(obj, out d) && d >= short.MinValue && d <= short.MaxValue ? (short)decimal.Truncate(d) : (short?)null;
        }

        public static long TryParseToLong(object obj, long defaultValue = 0)
        {
            decimal d;
            return TryNumber(obj, out d) && d >= long.MinValue && d <= long.MaxValue ? (long)decimal.Truncate(d) : defaultValue;
        }

        public static decimal TryParseToDecimal(object obj, decimal defaultValue = 0)
        {
            decimal d;
            return TryNumber(obj, out d) ? d : defaultValue;
        }

        public static double TryParseToDouble(object obj, double defaultValue = 0)
        {
            if (obj is double) return (double)obj;
            if (obj is float) return (float)obj;
            decimal d;
            if (TryNumber(obj, out d)) return (double)d;
            double value;
            string s = Text(obj);
            return s != null && double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static bool TryParseToBool(object obj, bool defaultValue = false)
        {
            if (obj is bool) return (bool)obj;
            string s = Text(obj);
            if (s == null) return defaultValue;
            bool value;
            if (bool.TryParse(s, out value)) return value;
            decimal d;
            return TryNumber(s, out d) ? d != 0 : defaultValue;
        }

        /// <summary>A date, from a DateTime, date text, or the digit forms yyyyMMdd[HHmm[ss]] and yyyyMM; null otherwise.</summary>
        public static DateTime? TryParseToDateTime(object obj)
        {
            if (obj is DateTime) return (DateTime)obj;
            string s = Text(obj);
            if (s == null) return null;
            DateTime value;
            if (s.Length >= 6 && s.Length <= 14 && long.TryParse(s, out _)
                && DateTime.TryParseExact(s, DigitDateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
                return value;
            if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out value)
                || DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out value))
                return value;
            return null;
        }

        /// <summary>The value as text; a DateTime as yyyy/MM/dd HH:mm:ss; null and DBNull give the default.</summary>
        public static string TryParseToString(object obj, string defaultValue = "")
        {
            if (obj == null || obj is DBNull) return defaultValue;
            return obj is DateTime ? ((DateTime)obj).ToString("yyyy/MM/dd HH:mm:ss") : obj.ToString();
        }

        /// <summary>The value's date as yyyy/MM/dd, or the default when it is no date.</summary>
        public static string TryParseToDateString(object obj, string defaultValue = "")
        {
            DateTime? value = TryParseToDateTime(obj);
            return value.HasValue ? value.Value.ToString("yyyy/MM/dd") : defaultValue;
        }

        public static int ToInt32(Enum value)
        {
            return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        public static double Round(double value, int decimals)
        {
            return Math.Round(value, decimals, MidpointRounding.AwayFromZero);
        }

        public static decimal Round(decimal value, int decimals)
        {
            return Math.Round(value, decimals, MidpointRounding.AwayFromZero);
        }

        /// <summary>Digit dates (yyyyMMddHHmmss, yyyyMMddHHmm, yyyyMMdd, yyyyMM) as date text; other text as it is.</summary>
        public static string TranslateDateTime(object obj)
        {
            return HZQR.Common.Common.Common.TranslateDateTime(obj == null || obj is DBNull ? "" : obj.ToString());
        }
    }

    public static class ParseExtensions
    {
        public static int TryParseToInt(this object obj, int defaultValue = 0) { return TypeParseExtenions.TryParseToInt(obj, defaultValue); }
        public static short TryParseToShort(this object obj, short defaultValue = 0) { return TypeParseExtenions.TryParseToShort(obj, defaultValue); }
        public static short? TryParseToShortOrNull(this object obj) { return TypeParseExtenions.TryParseToShortOrNull(obj); }
        public static long TryParseToLong(this object obj, long defaultValue = 0) { return TypeParseExtenions.TryParseToLong(obj, defaultValue); }
        public static decimal TryParseToDecimal(this object obj, decimal defaultValue = 0) { return TypeParseExtenions.TryParseToDecimal(obj, defaultValue); }
        public static double TryParseToDouble(this object obj, double defaultValue = 0) { return TypeParseExtenions.TryParseToDouble(obj, defaultValue); }
        public static bool TryParseToBool(this object obj, bool defaultValue = false) { return TypeParseExtenions.TryParseToBool(obj, defaultValue); }
        public static DateTime? TryParseToDateTime(this object obj) { return TypeParseExtenions.TryParseToDateTime(obj); }
        public static string TryParseToString(this object obj, string defaultValue = "") { return TypeParseExtenions.TryParseToString(obj, defaultValue); }
        public static string TryParseToDateString(this object obj, string defaultValue = "") { return TypeParseExtenions.TryParseToDateString(obj, defaultValue); }
        public static int ToInt32(this Enum value) { return TypeParseExtenions.ToInt32(value); }
        public static double Round(this double value, int decimals) { return TypeParseExtenions.Round(value, decimals); }
        public static decimal Round(this decimal value, int decimals) { return TypeParseExtenions.Round(value, decimals); }
        public static string TranslateDateTime(this object obj) { return TypeParseExtenions.TranslateDateTime(obj); }

        /// <summary>The items' texts joined with the separator.</summary>
        public static string JoinAsString<T>(this IEnumerable<T> items, string separator)
        {
            return string.Join(separator, items ?? Enumerable.Empty<T>());
        }
    }
}
