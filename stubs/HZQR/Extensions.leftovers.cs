// Stand-in for the maker's helper library HZQR.Common (no registry serves it): the enum and
// sequence extensions that the files call (ToInt16, ToDescription, WhereIf, keyed Distinct and
// Except, GetPage, SafeSubstring, ToDecimal, Round to 2 places).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace HZQR.Common
{
    public static class EnumExtensions
    {
        public static short ToInt16(this Enum value) { return Convert.ToInt16(value); }

        /// <summary>The value's [Description], else its name.</summary>
        public static string ToDescription(this Enum value)
        {
            string name = Enum.GetName(value.GetType(), value);
            if (name == null) return value.ToString();
            var attribute = value.GetType().GetField(name).GetCustomAttribute<DescriptionAttribute>();
            return attribute != null ? attribute.Description : name;
        }
    }

    public static class SequenceExtensions
    {
        /// <summary>The items that match the predicate when the condition holds, else all items.</summary>
        public static IEnumerable<T> WhereIf<T>(this IEnumerable<T> source, bool condition, Func<T, bool> predicate)
        {
            return condition ? source.Where(predicate) : source;
        }

        /// <summary>The first item of each key, in order.</summary>
        public static IEnumerable<T> Distinct<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            var seen = new HashSet<TKey>();
            return source.Where(item => seen.Add(keySelector(item)));
        }

        /// <summary>The items whose key no item of the other sequence has.</summary>
        public static IEnumerable<T> Except<T, TKey>(this IEnumerable<T> source, IEnumerable<T> other, Func<T, TKey> keySelector)
        {
            var keys = new HashSet<TKey>(other.Select(keySelector));
            return source.Where(item => !keys.Contains(keySelector(item)));
        }

        /// <summary>Page pageIndex (from 1) of pageSize items; every item when either is below 1.</summary>
        public static IEnumerable<T> GetPage<T>(this IEnumerable<T> source, int pageSize, int pageIndex)
        {
            return pageSize < 1 || pageIndex < 1 ? source : source.Skip((pageIndex - 1) * pageSize).Take(pageSize);
        }

        /// <summary>Substring that keeps within the text: "" past its end, the rest when length runs over.</summary>
        public static string SafeSubstring(this string text, int startIndex, int length)
        {
            if (string.IsNullOrEmpty(text) || startIndex >= text.Length || length <= 0) return "";
            startIndex = Math.Max(startIndex, 0);
            return text.Substring(startIndex, Math.Min(length, text.Length - startIndex));
        }

        public static decimal ToDecimal(this object value) { return TypeParseExtenions.TryParseToDecimal(value); }

        /// <summary>The value rounded to 2 places, halves away from zero.</summary>
        public static double Round(this double value) { return TypeParseExtenions.Round(value, 2); }
    }
}

namespace GARNETO.Common
{
    public static class SequenceExtensions
    {
        public static IEnumerable<T> WhereIf<T>(this IEnumerable<T> source, bool condition, Func<T, bool> predicate)
        {
            return HZQR.Common.SequenceExtensions.WhereIf(source, condition, predicate);
        }
    }
}
