// Table/column mapping marks of the seller models: the table a model maps to, each property's column
// (key flag, caption, whether a null leaves the column unchanged on update, default, required) and the
// properties that map to no column.
using System;

namespace AlsaRen.Common.Model.Seller
{
    public enum NullForUpdate
    {
        ToUpdate = 0,
        NotToUpdate = 1
    }

    /// <summary>A model that maps to one table through DBTable and DBColumn.</summary>
    public interface IDataTableAdapter
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class DBTableAttribute : Attribute
    {
        public DBTableAttribute(string tableName) { TableName = tableName; }
        public string TableName { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class DBColumnAttribute : Attribute
    {
        public DBColumnAttribute(string columnName, bool isPrimaryKey, string caption,
            NullForUpdate nullForUpdate = NullForUpdate.ToUpdate, object defaultValue = null, bool required = false)
        {
            ColumnName = columnName;
            IsPrimaryKey = isPrimaryKey;
            Caption = caption;
            NullForUpdate = nullForUpdate;
            DefaultValue = defaultValue;
            Required = required;
        }
        public string ColumnName { get; }
        public bool IsPrimaryKey { get; }
        public string Caption { get; }
        public NullForUpdate NullForUpdate { get; }
        public object DefaultValue { get; }
        public bool Required { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class DBIgnoreAttribute : Attribute
    {
    }
}
