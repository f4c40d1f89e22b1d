// Stand-in for the maker's helper library GARNETO.Common (no registry serves it). It offers the same
// helpers as HZQR.Common under another name (the files import one or the other, never both), so
// each type here is the HZQR.Common stand-in's, or hands on to it.
using System;
using System.Collections.Generic;
using H = HZQR.Common;

namespace GARNETO.Common
{
    public class TypeParseExtenions : H.TypeParseExtenions { }

    public static class ParseExtensions
    {
        public static int TryParseToInt(this object obj, int defaultValue = 0) { return H.TypeParseExtenions.TryParseToInt(obj, defaultValue); }
        public static short TryParseToShort(this object obj, short defaultValue = 0) { return H.TypeParseExtenions.TryParseToShort(obj, defaultValue); }
        public static long TryParseToLong(this object obj, long defaultValue = 0) { return H.TypeParseExtenions.TryParseToLong(obj, defaultValue); }
        public static decimal TryParseToDecimal(this object obj, decimal defaultValue = 0) { return H.TypeParseExtenions.TryParseToDecimal(obj, defaultValue); }
        public static double TryParseToDouble(this object obj, double defaultValue = 0) { return H.TypeParseExtenions.TryParseToDouble(obj, defaultValue); }
        public static DateTime? TryParseToDateTime(this object obj) { return H.TypeParseExtenions.TryParseToDateTime(obj); }
        public static string TryParseToString(this object obj, string defaultValue = "") { return H.TypeParseExtenions.TryParseToString(obj, defaultValue); }
        public static int ToInt32(this Enum value) { return H.TypeParseExtenions.ToInt32(value); }
        public static double Round(this double value, int decimals) { return H.TypeParseExtenions.Round(value, decimals); }
        public static decimal Round(this decimal value, int decimals) { return H.TypeParseExtenions.Round(value, decimals); }
        public static string TranslateDateTime(this object obj) { return H.TypeParseExtenions.TranslateDateTime(obj); }
        public static string ToEncrypt(this object value) { return H.EncryptExtensions.ToEncrypt(value); }
        public static string ToDecrypt(this string token) { return H.EncryptExtensions.ToDecrypt(token); }
        public static string JoinAsString<T>(this IEnumerable<T> items, string separator) { return H.ParseExtensions.JoinAsString(items, separator); }
    }

    public class OperationDataHelper<T> : H.OperationDataHelper<T> { }

    public class LogUtil : H.LogUtil { }

    public class Pub : H.Pub { }
}

namespace GARNETO.Common.Common
{
    public class Common : H.Common.Common { }

    public static class CommonExtensions
    {
        public static string TranslateDateTime(this string dateText) { return H.Common.Common.TranslateDateTime(dateText); }
        public static string GetInString(this string fieldName, IEnumerable<string> values) { return H.Common.Common.GetInString(fieldName, values); }
    }
}
