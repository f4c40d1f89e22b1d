// Stand-in for the maker's helper library HZQR.Common (no registry serves it): models to and from
// DataTables, the current web request's parameters, and property names from expressions.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Web;

namespace HZQR.Common
{
    /// <summary>A pair of texts; for TableToList a date column's stored format (Key) and the format to give (Value).</summary>
    public class KeyValueModel
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public static class DataTableHelper
    {
        /// <summary>
        /// One model a row: each settable property takes the column of its name (case aside), converted
        /// to its type; a column named in dateFormats is read as a date in the Key format and given as
        /// text in the Value format.
        /// </summary>
        public static List<T> TableToList<T>(this DataTable table, Dictionary<string, KeyValueModel> dateFormats = null) where T : new()
        {
            var list = new List<T>();
            if (table == null) return list;
            var properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanWrite && p.GetIndexParameters().Length == 0 && table.Columns.Contains(p.Name)).ToList();
            foreach (DataRow row in table.Rows)
            {
                var item = new T();
                foreach (var property in properties)
                {
                    object value = row[property.Name];
                    KeyValueModel format;
                    if (dateFormats != null && dateFormats.TryGetValue(property.Name, out format) && !(value is DBNull))
                    {
                        DateTime date;
                        string text = value is DateTime ? ((DateTime)value).ToString(format.Key, CultureInfo.InvariantCulture) : value.ToString().Trim();
                        if (DateTime.TryParseExact(text, format.Key, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                            value = date.ToString(format.Value, CultureInfo.InvariantCulture);
                    }
                    property.SetValue(item, ConvertTo(value, property.PropertyType), null);
                }
                list.Add(item);
            }
            return list;
        }

        /// <summary>A table with a column for each public property of T (its underlying type) and a row for each item.</summary>
        public static DataTable ListToDataTable<T>(IEnumerable<T> list)
        {
            var table = new DataTable(typeof(T).Name);
            var properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToList();
            foreach (var property in properties)
                table.Columns.Add(property.Name, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);
            foreach (T item in list ?? Enumerable.Empty<T>())
                table.Rows.Add(properties.Select(p => p.GetValue(item, null) ?? DBNull.Value).ToArray());
            return table;
        }

        private static object ConvertTo(object value, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value is DBNull) return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            if (target.IsInstanceOfType(value)) return value;
            if (target == typeof(string)) return value is DateTime ? ((DateTime)value).ToString("yyyy/MM/dd HH:mm:ss") : value.ToString();
            if (target == typeof(DateTime)) return value.TryParseToDateTime() ?? (object)null;
            if (target.IsEnum) return Enum.ToObject(target, value.TryParseToLong());
            if (value is string && ((string)value).Trim().Length == 0) return null;
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>The parameters of the web request being served.</summary>
    public class Pub
    {
        /// <summary>The request's parameter of that name (query string, form, cookies, server variables); "" outside a request or when absent.</summary>
        public static string Request(string name)
        {
            var context = HttpContext.Current;
            return context == null ? "" : context.Request[name] ?? "";
        }
    }

    /// <summary>The name of a property of T, from an expression such as p => p.NAME.</summary>
    public static class PropertyName<T>
    {
        public static string GetName(Expression<Func<T, object>> expression)
        {
            Expression body = expression.Body;
            if (body is UnaryExpression) body = ((UnaryExpression)body).Operand;
            var member = body as MemberExpression;
            if (member == null) throw new ArgumentException("The expression names no property: " + expression);
            return member.Member.Name;
        }
    }
}
