// Stand-in for the framework's data dictionary and module tables (SuperMap.RealEstate.CoreFrameWork.*; PLATFORM_DICTIONARY, PLATFORM_MODULE) and its dictionary lookups.
using System;
using System.Collections.Generic;
using System.Data;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.CoreFrameWork.Enums;
using System.Linq;
using SuperMap.RealEstate.CoreFrameWork.Dictionary.Business;

namespace SuperMap.RealEstate.CoreFrameWork.Dictionary.Business
{
    public class FieldEnum : TableObject<FieldEnum>
    {
        public FieldEnum() { }
        public FieldEnum(Transaction transaction) : base(transaction) { }
        public FieldEnum(TableObject other) : base(other) { }
        public string FieldEnum_Desc { get; set; }
        public int? FieldEnum_ID { get; set; }
        public int? FieldEnum_Index { get; set; }
        public string FieldEnum_Key { get; set; }
        public string FieldEnum_Name { get; set; }
        public int? FieldEnum_PID { get; set; }
        public SuperMap.RealEstate.CoreFrameWork.Enums.FieldEnumStatus? FieldEnum_Status { get; set; }
        public string FieldEnum_Value { get; set; }
        public int? FieldExplain_ID { get; set; }
    }

    public class FieldExplain : TableObject<FieldExplain>
    {
        public FieldExplain() { }
        public FieldExplain(Transaction transaction) : base(transaction) { }
        public FieldExplain(TableObject other) : base(other) { }
        public int? ExplainType_ID { get; set; }
        public string FieldExplain_Desc { get; set; }
        public string FieldExplain_Field { get; set; }
        public int? FieldExplain_ID { get; set; }
        public int? FieldExplain_Index { get; set; }
        public string FieldExplain_Name { get; set; }
        public string FieldExplain_Type { get; set; }
    }

    public class ExplainType : TableObject<ExplainType>
    {
        public ExplainType() { }
        public ExplainType(Transaction transaction) : base(transaction) { }
        public ExplainType(TableObject other) : base(other) { }
        public string ExplainType_Desc { get; set; }
        public int? ExplainType_ID { get; set; }
        public int? ExplainType_Index { get; set; }
        public string ExplainType_Name { get; set; }
        public int? ExplainType_PID { get; set; }
    }
}

namespace SuperMap.RealEstate.CoreFrameWork
{
    public static class DictionaryHelper
    {
        /// <summary>The explanation (dictionary field) named by its field code, or null.</summary>
        public static FieldExplain GetFieldExplain(string field, Transaction transaction)
        {
            var explain = new FieldExplain(transaction);
            explain.AddSearchParameter("FIELDEXPLAIN_FIELD", field);
            return explain.Search() ? explain : null;
        }

        /// <summary>The enum entry of a field with this value; an empty entry when there is none.</summary>
        public static FieldEnum GetFieldEnum(string field, string value, Transaction transaction)
        {
            var fieldEnum = new FieldEnum(transaction);
            DataRow row = Entries(field, transaction).Select().FirstOrDefault(r => r["FIELDENUM_VALUE"].ToString() == (value ?? ""));
            if (row != null) fieldEnum.Load(row);
            return fieldEnum;
        }

        /// <summary>The name of a value; with a separator, the names of the separated values, joined by it.</summary>
        public static string GetFieldEnumName(string field, string value, Transaction transaction, char separator = '\0')
        {
            if (string.IsNullOrEmpty(value)) return "";
            DataTable entries = Entries(field, transaction);
            string[] values = separator == '\0' ? new[] { value } : value.Split(separator);
            var names = values.Select(v => entries.Select().FirstOrDefault(r => r["FIELDENUM_VALUE"].ToString() == v.Trim()))
                .Where(r => r != null).Select(r => r["FIELDENUM_NAME"].ToString());
            return string.Join(separator == '\0' ? "" : separator.ToString(), names);
        }

        /// <summary>The value of the entry with this name ("" when there is none).</summary>
        public static string GetFieldEnumValue(string field, string name, Transaction transaction)
        {
            DataRow row = Entries(field, transaction).Select().FirstOrDefault(r => r["FIELDENUM_NAME"].ToString() == (name ?? ""));
            return row == null ? "" : row["FIELDENUM_VALUE"].ToString();
        }

        /// <summary>Value to name of every entry of a field.</summary>
        public static Dictionary<string, string> GetDictionaryKeyValue(Transaction transaction, string field)
        {
            var result = new Dictionary<string, string>();
            foreach (DataRow row in Entries(field, transaction).Rows)
            {
                string value = row["FIELDENUM_VALUE"].ToString();
                if (!result.ContainsKey(value)) result.Add(value, row["FIELDENUM_NAME"].ToString());
            }
            return result;
        }

        private static DataTable Entries(string field, Transaction transaction)
        {
            FieldExplain explain = GetFieldExplain(field, transaction);
            var fieldEnum = new FieldEnum(transaction);
            if (explain == null) return fieldEnum.FillDataTable("WHERE 1 = 0");
            return fieldEnum.FillDataTable("WHERE FIELDEXPLAIN_ID = @id ORDER BY FIELDENUM_INDEX, FIELDENUM_ID",
                new Dictionary<string, object> { { "id", explain.FieldExplain_ID } });
        }
    }
}

namespace SuperMap.RealEstate.CoreFrameWork.Modules.Business
{
    public class Module : TableObject<Module>
    {
        public Module() { }
        public Module(Transaction transaction) : base(transaction) { }
        public Module(TableObject other) : base(other) { }
        public string Module_Desc { get; set; }
        public string Module_Guid { get; set; }
        public string Module_Help { get; set; }
        public string Module_Icon { get; set; }
        public int? Module_ID { get; set; }
        public int? Module_Index { get; set; }
        public string Module_Name { get; set; }
        public int? Module_Status { get; set; }
        public SuperMap.RealEstate.CoreFrameWork.Enums.ModuleType? Module_Type { get; set; }
        public string Module_Url { get; set; }
        public int? ModuleType_ID { get; set; }
        public string Operation_Type { get; set; }
    }

    public class ModuleType : TableObject<ModuleType>
    {
        public ModuleType() { }
        public ModuleType(Transaction transaction) : base(transaction) { }
        public ModuleType(TableObject other) : base(other) { }
        public string ModuleType_Desc { get; set; }
        public int? ModuleType_ID { get; set; }
        public int? ModuleType_Index { get; set; }
        public string ModuleType_Name { get; set; }
        public int? ModuleType_PID { get; set; }
    }
}

namespace SuperMap.RealEstate.CoreFrameWork.Enums
{
    public enum FieldEnumStatus
    {
        有效 = 1,
    }

    public enum ModuleType
    {
    }
}
