// Stand-in for the framework's generated table classes of PLATFORM_FRAMEWORK (SuperMap.RealEstate.FrameWork.Platform.Business).
using System;
using System.Collections.Generic;
using System.Data;
using SuperMap.RealEstate.ServiceModel;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace SuperMap.RealEstate.FrameWork.Platform.Business
{
    public class USER : TableObject<USER>
    {
        public USER() { }
        public USER(Transaction transaction) : base(transaction) { }
        public USER(TableObject other) : base(other) { }
        public string USER_DESC { get; set; }
        public DateTime? USER_EXPIRY { get; set; }
        public string USER_HEADIMGURL { get; set; }
        public int? USER_TIMEOUT { get; set; }
        public string USER_ID_Encrypt { get { return USER_ID == null ? "" : EncryptKey(USER_ID); } set { SetEncryptedKey(value); } }
        public int? BUSINESSMAN_ID { get; set; }
        public string BUSINESSMAN_NAME { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public string PROVINCE_UNIT { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public short? SUPER_ADMIN { get; set; }
        public string USER_CITYAUTHORITY { get; set; }
        public int? USER_ID { get; set; }
        public int? USER_INDEFINIT { get; set; }
        public int? USER_INDEX { get; set; }
        public string USER_MOBILEPHONE { get; set; }
        public string USER_NAME { get; set; }
        public string USER_PASSPORT { get; set; }
        public string USER_PASSWORD { get; set; }
        public short? USER_PATTERN { get; set; }
        public int? USER_PROVINCE { get; set; }
        public short? USER_REPEATLOGON { get; set; }
        public short? USER_STATUS { get; set; }
        public int? USERTYPE_ID { get; set; }
    }

    public class SYSTEMROLE : TableObject<SYSTEMROLE>
    {
        public SYSTEMROLE() { }
        public SYSTEMROLE(Transaction transaction) : base(transaction) { }
        public SYSTEMROLE(TableObject other) : base(other) { }
        public DateTime? OPERATE_DATE { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public int? SYSTEMROLE_BUSINESS { get; set; }
        public string SYSTEMROLE_DESC { get; set; }
        public string SYSTEMROLE_ICO { get; set; }
        public int? SYSTEMROLE_ID { get; set; }
        public int? SYSTEMROLE_INDEX { get; set; }
        public short? SYSTEMROLE_LEVEL { get; set; }
        public string SYSTEMROLE_NAME { get; set; }
        public short? SYSTEMROLE_PATTERN { get; set; }
        public int? SYSTEMROLE_PID { get; set; }
        public int? SYSTEMROLE_PROVINCE { get; set; }
        public short? SYSTEMROLE_STATUS { get; set; }
        public short? SYSTEMROLE_TYPE { get; set; }
    }

    public class SYSTEMMODULE : TableObject<SYSTEMMODULE>
    {
        public SYSTEMMODULE() { }
        public SYSTEMMODULE(Transaction transaction) : base(transaction) { }
        public SYSTEMMODULE(TableObject other) : base(other) { }
        public DateTime? OPERATE_DATE { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public int? SYSTEMMENU_ID { get; set; }
        public string SYSTEMMODULE_DESC { get; set; }
        public string SYSTEMMODULE_GUID { get; set; }
        public string SYSTEMMODULE_ICO { get; set; }
        public int? SYSTEMMODULE_ID { get; set; }
        public int? SYSTEMMODULE_INDEX { get; set; }
        public string SYSTEMMODULE_NAME { get; set; }
        public short? SYSTEMMODULE_STATUS { get; set; }
        public short? SYSTEMMODULE_TYPE { get; set; }
        public string SYSTEMMODULE_URL { get; set; }
    }

    public class SYSTEMMENU : TableObject<SYSTEMMENU>
    {
        public SYSTEMMENU() { }
        public SYSTEMMENU(Transaction transaction) : base(transaction) { }
        public SYSTEMMENU(TableObject other) : base(other) { }
        public DateTime? OPERATE_DATE { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public string SYSTEMMENU_DESC { get; set; }
        public string SYSTEMMENU_ICO { get; set; }
        public int? SYSTEMMENU_ID { get; set; }
        public int? SYSTEMMENU_INDEX { get; set; }
        public short? SYSTEMMENU_LEVEL { get; set; }
        public string SYSTEMMENU_NAME { get; set; }
        public int? SYSTEMMENU_PID { get; set; }
        public short? SYSTEMMENU_STATUS { get; set; }
    }

    public class SYSTEMROUTE : TableObject<SYSTEMROUTE>
    {
        public SYSTEMROUTE() { }
        public SYSTEMROUTE(Transaction transaction) : base(transaction) { }
        public SYSTEMROUTE(TableObject other) : base(other) { }
        public DateTime? OPERATE_DATE { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public int? SYSTEMMENU_ID { get; set; }
        public int? SYSTEMMODULE_ID { get; set; }
        public string SYSTEMROUTE_DESC { get; set; }
        public string SYSTEMROUTE_ICO { get; set; }
        public int? SYSTEMROUTE_ID { get; set; }
        public int? SYSTEMROUTE_INDEX { get; set; }
        public short? SYSTEMROUTE_LEVEL { get; set; }
        public string SYSTEMROUTE_NAME { get; set; }
        public short? SYSTEMROUTE_STATUS { get; set; }
        public string SYSTEMROUTE_URL { get; set; }
    }

    public class ANTDROUTE : TableObject<ANTDROUTE>
    {
        public ANTDROUTE() { }
        public ANTDROUTE(Transaction transaction) : base(transaction) { }
        public ANTDROUTE(TableObject other) : base(other) { }
        public string ANTDROUTE_AUTHORITY { get; set; }
        public string ANTDROUTE_COMPONENT { get; set; }
        public string ANTDROUTE_DESC { get; set; }
        public string ANTDROUTE_ICON { get; set; }
        public int? ANTDROUTE_ID { get; set; }
        public int? ANTDROUTE_INDEX { get; set; }
        public string ANTDROUTE_NAME { get; set; }
        public string ANTDROUTE_PATH { get; set; }
        public int? ANTDROUTE_PID { get; set; }
        public string ANTDROUTE_REDIRECT { get; set; }
        public short? ANTDROUTE_STATE { get; set; }
        public short? ANTDROUTE_VISIBLE { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
    }

    public class CATALOGUE : TableObject<CATALOGUE>
    {
        public CATALOGUE() { }
        public CATALOGUE(Transaction transaction) : base(transaction) { }
        public CATALOGUE(TableObject other) : base(other) { }
        public string CATALOGUE_DESC { get; set; }
        public int? CATALOGUE_ID { get; set; }
        public string CATALOGUE_NAME { get; set; }
        public string CATALOGUE_PATH { get; set; }
        public int? CATALOGUE_PID { get; set; }
        public int? CATALOGUE_TYPE { get; set; }
        public string CATALOGUE_URL { get; set; }
        public short? CONTAIN_TABLEID { get; set; }
        public string DATABASE_TABLENAME { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public string PARAMS_TABLENAME { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public string STORAGE_TABLENAME { get; set; }
    }

    public class INTERFACE : TableObject<INTERFACE>
    {
        public INTERFACE() { }
        public INTERFACE(Transaction transaction) : base(transaction) { }
        public INTERFACE(TableObject other) : base(other) { }
        public int? INTERFACE_PID { get; set; }
        public short? INTERFACE_ACCEPTVERBS { get; set; }
        public string INTERFACE_CONTROLLER { get; set; }
        public string INTERFACE_DESC { get; set; }
        public string INTERFACE_DOMAINNAME { get; set; }
        public int? INTERFACE_ID { get; set; }
        public string INTERFACE_NAME { get; set; }
        public string INTERFACE_ROUTE { get; set; }
        public int? INTERFACE_TYPE { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public enum RESPONSE_FORMATEnum { 对象 = 1, 字符串 = 2, 列表 = 3, 树形列表 = 4, 原始接口 = 9 }
        /// <summary>
        /// Data of an interface for the code builders: 2 its request parameters; 4 the data models
        /// that those parameters name; 5 the data models that its responses return. A data model is
        /// its row (INTERFACEMODEL_PID -1) and the rows under it.
        /// </summary>
        public static DataTable GetInterfaceDatas(Transaction transaction, int dataType, int? interfaceId)
        {
            var id = new Dictionary<string, object> { { "id", interfaceId } };
            DataTable roots;
            switch (dataType)
            {
                case 2:
                    return new INTERFACEPARAMS(transaction).FillDataTable("WHERE INTERFACE_ID = @id ORDER BY INTERFACEPARAMS_INDEX, INTERFACEPARAMS_ID", id);
                case 4:
                    roots = new INTERFACEPARAMS(transaction).FillDataTable("WHERE INTERFACE_ID = @id", id);
                    break;
                case 5:
                    roots = new INTERFACERESPONSE(transaction).FillDataTable("WHERE INTERFACE_ID = @id", id);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("dataType");
            }
            DataTable models = new INTERFACEMODEL(transaction).FillDataTable("WHERE 1 = 0");
            var parents = new Queue<object>(roots.Select().Where(r => r["INTERFACEMODEL_ID"] != DBNull.Value).Select(r => r["INTERFACEMODEL_ID"]));
            var imported = new HashSet<string>();
            while (parents.Count > 0)
            {
                object parent = parents.Dequeue();
                foreach (DataRow row in new INTERFACEMODEL(transaction).FillDataTable("WHERE INTERFACEMODEL_ID = @pid OR INTERFACEMODEL_PID = @pid ORDER BY INTERFACEMODEL_INDEX, INTERFACEMODEL_ID",
                    new Dictionary<string, object> { { "pid", parent } }).Rows)
                {
                    if (!imported.Add(row["INTERFACEMODEL_ID"].ToString())) continue;
                    models.ImportRow(row);
                    parents.Enqueue(row["INTERFACEMODEL_ID"]);
                }
            }
            return models;
        }

        /// <summary>The class an interface belongs to: the route of the parent interface (type 0) above it, else its controller.</summary>
        public static string GetInterfaceClassName(INTERFACE item)
        {
            for (INTERFACE current = item; current != null; )
            {
                if (current.INTERFACE_TYPE == 0) return current.INTERFACE_ROUTE;
                if (current.INTERFACE_PID == null) return current.INTERFACE_CONTROLLER;
                var parent = new INTERFACE(current);
                parent.INTERFACE_ID = current.INTERFACE_PID;
                current = parent.Select() ? parent : null;
            }
            return item.INTERFACE_CONTROLLER;
        }

        public static string GetInterfaceClassName(Transaction transaction, string interfaceId)
        {
            var item = new INTERFACE(transaction);
            item.INTERFACE_ID = int.Parse(interfaceId);
            return item.Select() ? GetInterfaceClassName(item) : "";
        }

        /// <summary>Renames a parameter table's INTERFACEPARAMS_ columns to the data-model (INTERFACEMODEL_) names, so that model builders read it.</summary>
        public static void ChangeInterfaceParamsToModel(DataTable table)
        {
            foreach (string suffix in new[] { "NAME", "COMMENT", "FORMAT", "REQUIRED", "DESC", "INDEX" })
                if (table.Columns.Contains("INTERFACEPARAMS_" + suffix) && !table.Columns.Contains("INTERFACEMODEL_" + suffix))
                    table.Columns["INTERFACEPARAMS_" + suffix].ColumnName = "INTERFACEMODEL_" + suffix;
        }

        // The code builders below write C# text from field rows (INTERFACEMODEL_NAME, INTERFACEMODEL_COMMENT,
        // INTERFACEMODEL_FORMAT, INTERFACEMODEL_REQUIRED, ModelDataType 1 main table / 2 sub table,
        // ColumnResponseRename, DataSummary, DateFormat, OrderByType).

        /// <summary>The arguments of a generated controller action, their checks, their logged text, the helper call's arguments and the default sort.</summary>
        public static void BuildInterfaceParams(DataRow[] paramRows, DataRow[] responseRows, string headerRequest, Dictionary<string, string> summary,
            ref string conArgumentList, ref string strconArgumentList, ref string conParamList, ref string singleCondition, ref string sortStr, bool isController, int tabCount)
        {
            var checks = new StringBuilder();
            foreach (DataRow row in paramRows)
            {
                string name = Field(row, "INTERFACEMODEL_NAME"), comment = Field(row, "INTERFACEMODEL_COMMENT");
                strconArgumentList += ParamType(row) + " " + name + " = null, ";
                if (!summary.ContainsKey(name)) summary.Add(name, comment);
                conParamList += name + "【\" + " + name + " + \"】";
                singleCondition += ", " + name;
                if (Field(row, "INTERFACEMODEL_REQUIRED") == "1")
                {
                    checks.AppendLine(Tab(tabCount) + "if (" + name + " == null)");
                    checks.AppendLine(Tab(tabCount + 1) + "return Ok(Models.JsonMsg<string>.Fail(\"" + (comment == "" ? name : comment) + "不能为空\", 200));");
                }
            }
            conArgumentList = checks.ToString().TrimEnd('\r', '\n');
            sortStr = "";
            foreach (DataRow row in responseRows)
            {
                string order = Field(row, "OrderByType").ToLower();
                if (order == "asc" || order == "desc") sortStr += (sortStr == "" ? "" : ",") + ColumnName(row) + " " + order;
            }
            if (sortStr == "" && responseRows.Length > 0) sortStr = ColumnName(responseRows[0]);
        }

        /// <summary>The condition parameters of a generated helper method ("type name" joined by commas).</summary>
        public static void BuildHelperParams(DataRow[] paramRows, Dictionary<string, string> summary, ref string singleCondition, int tabCount)
        {
            foreach (DataRow row in paramRows)
            {
                string name = Field(row, "INTERFACEMODEL_NAME");
                singleCondition += (singleCondition == "" ? "" : ", ") + ParamType(row) + " " + name;
                if (!summary.ContainsKey(name)) summary.Add(name, Field(row, "INTERFACEMODEL_COMMENT"));
            }
        }

        /// <summary>Code that builds WhereSQL from the condition parameters: A. columns of the main table, B. of the sub table.</summary>
        public static void BuildSearchParams(StringBuilder content, DataRow[] paramRows, int tabCount)
        {
            content.AppendLine(Tab(tabCount) + "string WhereSQL = \"\";");
            foreach (DataRow row in paramRows)
            {
                string name = Field(row, "INTERFACEMODEL_NAME"), alias = Field(row, "ModelDataType") == "2" ? "B." : "A.";
                if (ParamType(row) == "string")
                {
                    content.AppendLine(Tab(tabCount) + "if (!string.IsNullOrWhiteSpace(" + name + "))");
                    content.AppendLine(Tab(tabCount + 1) + "WhereSQL += \" AND " + alias + name + " IN ('\" + " + name + ".Replace(\"'\", \"''\").Replace(\",\", \"','\") + \"')\";");
                }
                else
                {
                    content.AppendLine(Tab(tabCount) + "if (" + name + " != null)");
                    content.AppendLine(Tab(tabCount + 1) + "WhereSQL += \" AND " + alias + name + " = \" + " + name + ";");
                }
            }
        }

        /// <summary>Code that declares SQLString: the response columns of the main table (A) joined to the sub table (B), summed and grouped when summary columns are set.</summary>
        public static void BuildSQLString(StringBuilder content, DataRow[] responseRows, bool isSummaryCode, string hostWholeTableName, string subWholeTableName,
            string joinTermCodeSub, string sqlCondition, int tabCount, JObject advancedConfig)
        {
            var columns = new List<string>();
            var groups = new List<string>();
            foreach (DataRow row in responseRows)
            {
                string column = (Field(row, "ModelDataType") == "2" ? "B." : "A.") + Field(row, "INTERFACEMODEL_NAME");
                int summary, dateFormat;
                int.TryParse(Field(row, "DataSummary"), out summary);
                int.TryParse(Field(row, "DateFormat"), out dateFormat);
                string expression = column;
                if (isSummaryCode && summary >= 1) expression = "SUM(" + column + ")";
                else
                {
                    if (dateFormat >= 1) expression = "TO_CHAR(" + column + ", '" + (dateFormat == 1 ? "YYYY-MM-DD" : "YYYY-MM") + "')";
                    if (isSummaryCode) groups.Add(expression);
                }
                columns.Add(expression + " AS " + ColumnName(row));
            }
            content.AppendLine(Tab(tabCount) + "string SQLString = @\"SELECT " + string.Join(", ", columns));
            content.AppendLine(Tab(tabCount + 1) + "FROM " + hostWholeTableName + " A" + (string.IsNullOrWhiteSpace(subWholeTableName) ? "" : ", " + subWholeTableName + " B"));
            content.AppendLine(Tab(tabCount + 1) + "WHERE " + (string.IsNullOrWhiteSpace(subWholeTableName) ? "1 = 1" : joinTermCodeSub) + (sqlCondition ?? "") + "\" + WhereSQL" +
                (groups.Count > 0 ? " + \" GROUP BY " + string.Join(", ", groups) + "\"" : "") + ";");
        }

        /// <summary>Code that copies a data row's columns onto a model's properties, parsing numbers.</summary>
        public static void SetObjectToModel(StringBuilder content, DataRow[] responseRows, string modelName, string rowName, int tabCount, JObject advancedConfig)
        {
            foreach (DataRow row in responseRows)
            {
                string column = ColumnName(row), type = ModelType(row);
                if (type == "string")
                {
                    content.AppendLine(Tab(tabCount) + modelName + "." + column + " = " + rowName + "[\"" + column + "\"].ToString();");
                    continue;
                }
                content.AppendLine(Tab(tabCount) + "if (" + rowName + "[\"" + column + "\"].ToString() != \"\")");
                content.AppendLine(Tab(tabCount + 1) + modelName + "." + column + " = " + (type == "bool?" ? rowName + "[\"" + column + "\"].ToString() == \"1\"" : "decimal.Parse(" + rowName + "[\"" + column + "\"].ToString())") + ";");
            }
        }

        /// <summary>The data-contract property of one field.</summary>
        public static void BuildModels(StringBuilder content, DataRow row, int tabCount, JObject advancedConfig)
        {
            content.AppendLine(Tab(tabCount) + "/// <summary>");
            content.AppendLine(Tab(tabCount) + "/// " + Field(row, "INTERFACEMODEL_COMMENT"));
            content.AppendLine(Tab(tabCount) + "/// </summary>");
            content.AppendLine(Tab(tabCount) + "[DataMember]");
            content.AppendLine(Tab(tabCount) + "public " + ModelType(row) + " " + ColumnName(row) + " { get; set; }");
        }

        private static string Tab(int count)
        {
            return new string(' ', 4 * count);
        }

        private static string Field(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) ? row[column].ToString() : "";
        }

        private static string ColumnName(DataRow row)
        {
            string rename = Field(row, "ColumnResponseRename");
            return rename != "" ? rename : Field(row, "INTERFACEMODEL_NAME");
        }

        private static string ModelType(DataRow row)
        {
            switch (Field(row, "INTERFACEMODEL_FORMAT"))
            {
                case "1": return "decimal?";
                case "3": return "bool?";
                default: return "string";
            }
        }

        private static string ParamType(DataRow row)
        {
            return ModelType(row) == "string" ? "string" : ModelType(row);
        }
    }

    public class INTERFACEMODEL : TableObject<INTERFACEMODEL>
    {
        public INTERFACEMODEL() { }
        public INTERFACEMODEL(Transaction transaction) : base(transaction) { }
        public INTERFACEMODEL(TableObject other) : base(other) { }
        public int? INTERFACEMODEL_INDEX { get; set; }
        public string INTERFACEMODEL_COMMENT { get; set; }
        public string INTERFACEMODEL_DESC { get; set; }
        public short? INTERFACEMODEL_FORMAT { get; set; }
        public int? INTERFACEMODEL_ID { get; set; }
        public string INTERFACEMODEL_NAME { get; set; }
        public int? INTERFACEMODEL_PID { get; set; }
        public short? INTERFACEMODEL_REQUIRED { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public enum INTERFACEMODEL_FORMATEnum { 字符 = 0, 数字 = 1, 对象 = 4, 数组 = 5 }
    }

    public class INTERFACEPARAMS : TableObject<INTERFACEPARAMS>
    {
        public INTERFACEPARAMS() { }
        public INTERFACEPARAMS(Transaction transaction) : base(transaction) { }
        public INTERFACEPARAMS(TableObject other) : base(other) { }
        public int? INTERFACEPARAMS_INDEX { get; set; }
        public int? INTERFACE_ID { get; set; }
        public int? INTERFACEMODEL_ID { get; set; }
        public string INTERFACEPARAMS_COMMENT { get; set; }
        public string INTERFACEPARAMS_DESC { get; set; }
        public short? INTERFACEPARAMS_FORMAT { get; set; }
        public int? INTERFACEPARAMS_ID { get; set; }
        public string INTERFACEPARAMS_NAME { get; set; }
        public short? INTERFACEPARAMS_REQUIRED { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public enum INTERFACEPARAMS_FORMATEnum { 字符 = 0, 数字 = 1, 布尔 = 3, 对象 = 4, 数组 = 5 }
    }

    public class INTERFACERESPONSE : TableObject<INTERFACERESPONSE>
    {
        public INTERFACERESPONSE() { }
        public INTERFACERESPONSE(Transaction transaction) : base(transaction) { }
        public INTERFACERESPONSE(TableObject other) : base(other) { }
        public int? INTERFACE_ID { get; set; }
        public int? INTERFACEMODEL_ID { get; set; }
        public string INTERFACERESPONSE_COMMENT { get; set; }
        public string INTERFACERESPONSE_DESC { get; set; }
        public short? INTERFACERESPONSE_FORMAT { get; set; }
        public int? INTERFACERESPONSE_ID { get; set; }
        public string INTERFACERESPONSE_NAME { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
    }

    public class PERMISSIONAPPLY : TableObject<PERMISSIONAPPLY>
    {
        public PERMISSIONAPPLY() { }
        public PERMISSIONAPPLY(Transaction transaction) : base(transaction) { }
        public PERMISSIONAPPLY(TableObject other) : base(other) { }
        public string APPLYSHOP_NAME { get; set; }
        public long? APPOVED_DATE { get; set; }
        public int? APPOVED_ID { get; set; }
        public string APPOVED_INFO { get; set; }
        public string APPOVED_NAME { get; set; }
        public string BANK_ACCOUNT { get; set; }
        public string BANK_NAME { get; set; }
        public int? BUSINESSMAN_ID { get; set; }
        public string BUSINESSMAN_NAME { get; set; }
        public string LEGAL_MOBILEPHONE { get; set; }
        public string LEGAL_PERSON { get; set; }
        public long? OPERATE_DATE { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_NAME { get; set; }
        public long? PERMISSIONAPPLY_DATE { get; set; }
        public string PERMISSIONAPPLY_DESC { get; set; }
        public int? PERMISSIONAPPLY_ID { get; set; }
        public string PERMISSIONAPPLY_REASON { get; set; }
        public short? PERMISSIONAPPLY_STATE { get; set; }
        public short? PERMISSIONAPPLY_TYPE { get; set; }
        public int? SERVERPART_ID { get; set; }
        public string SERVERPART_IDS { get; set; }
        public string SERVERPART_NAME { get; set; }
        public short? SOURCE_PLATFORM { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public string TAXPAYER_IDENTIFYCODE { get; set; }
        public double? TIME_EFFICIENCY { get; set; }
        public string USER_IDCARD { get; set; }
        public string USER_MOBILEPHONE { get; set; }
        public string USER_NAME { get; set; }
        public string USER_PASSWORD { get; set; }
    }

    public class PERMISSIONAPPLYDETAIL : TableObject<PERMISSIONAPPLYDETAIL>
    {
        public PERMISSIONAPPLYDETAIL() { }
        public PERMISSIONAPPLYDETAIL(Transaction transaction) : base(transaction) { }
        public PERMISSIONAPPLYDETAIL(TableObject other) : base(other) { }
        public DateTime? OPERATE_DATE { get; set; }
        public int? PERMISSIONAPPLY_ID { get; set; }
        public int? PERMISSIONAPPLYDETAIL_ID { get; set; }
        public short? PERMISSIONAPPLYDETAIL_TYPE { get; set; }
        public int? PRODEFROLE_ID { get; set; }
        public string PRODEFROLE_NAME { get; set; }
        public int? SERVERPART_ID { get; set; }
        public string SERVERPART_NAME { get; set; }
        public int? SERVERPARTSHOP_ID { get; set; }
        public string SERVERPARTSHOP_NAME { get; set; }
        public int? SYSTEMROLE_ID { get; set; }
        public string SYSTEMROLE_NAME { get; set; }
        public string USER_PASSPORT { get; set; }
    }

    public class BUSINESSAPPROVAL : TableObject<BUSINESSAPPROVAL>
    {
        public BUSINESSAPPROVAL() { }
        public BUSINESSAPPROVAL(Transaction transaction) : base(transaction) { }
        public BUSINESSAPPROVAL(TableObject other) : base(other) { }
        public string ACCEPT_CODE { get; set; }
        public string APPOVED_NAME { get; set; }
        public long? BUSINESS_ENDDATE { get; set; }
        public long? BUSINESS_STARTDATE { get; set; }
        public string BUSINESSAPPROVAL_DESC { get; set; }
        public int? BUSINESSAPPROVAL_ID { get; set; }
        public int? BUSINESSAPPROVAL_STATE { get; set; }
        public int? BUSINESSPROCESS_ID { get; set; }
        public string BUSINESSPROCESS_NAME { get; set; }
        public int? Operation_Type { get; set; }
        public int? PROINST_ID { get; set; }
        public string REJECT_INFO { get; set; }
        public string REJECTSTAFF_NAME { get; set; }
        public int? SERVERPART_ID { get; set; }
        public string SERVERPART_NAME { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
    }

    public class BEHAVIORRECORD : TableObject<BEHAVIORRECORD>
    {
        public BEHAVIORRECORD() { }
        public BEHAVIORRECORD(Transaction transaction) : base(transaction) { }
        public BEHAVIORRECORD(TableObject other) : base(other) { }
        public int? BEHAVIORRECORD_ID { get; set; }
    }

    public class USERTYPE : TableObject<USERTYPE>
    {
        public USERTYPE() { }
        public USERTYPE(Transaction transaction) : base(transaction) { }
        public USERTYPE(TableObject other) : base(other) { }
        public DateTime? OPERATE_DATE { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public string USERTYPE_DESC { get; set; }
        public string USERTYPE_GUID { get; set; }
        public string USERTYPE_ICO { get; set; }
        public int? USERTYPE_ID { get; set; }
        public int? USERTYPE_INDEX { get; set; }
        public short? USERTYPE_LEVEL { get; set; }
        public string USERTYPE_NAME { get; set; }
        public short? USERTYPE_PATTERN { get; set; }
        public int? USERTYPE_PID { get; set; }
        public int? USERTYPE_PROVINCE { get; set; }
        public short? USERTYPE_STATUS { get; set; }
        public string USERTYPE_ID_Encrypt { set { SetEncryptedKey(value); } }
    }

    public class USERAUTHORITY : TableObject<USERAUTHORITY>
    {
        public USERAUTHORITY() { }
        public USERAUTHORITY(Transaction transaction) : base(transaction) { }
        public USERAUTHORITY(TableObject other) : base(other) { }
        public DateTime? OPERATE_DATE { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public int? SERVERPARTSHOP_ID { get; set; }
        public int? USER_ID { get; set; }
        public int? USERAUTHORITY_ID { get; set; }
    }

    public class USERSYSTEMROLE : TableObject<USERSYSTEMROLE>
    {
        public USERSYSTEMROLE() { }
        public USERSYSTEMROLE(Transaction transaction) : base(transaction) { }
        public USERSYSTEMROLE(TableObject other) : base(other) { }
        public int? USERSYSTEMROLE_ID { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? SYSTEMROLE_ID { get; set; }
        public int? USER_ID { get; set; }
    }

    public class SYSTEMROLEMODULE : TableObject<SYSTEMROLEMODULE>
    {
        public SYSTEMROLEMODULE() { }
        public SYSTEMROLEMODULE(Transaction transaction) : base(transaction) { }
        public SYSTEMROLEMODULE(TableObject other) : base(other) { }
        public DateTime? OPERATE_DATE { get; set; }
        public int? SYSTEMMODULE_ID { get; set; }
        public int? SYSTEMROLE_ID { get; set; }
        public int? SYSTEMROLEMODULE_ID { get; set; }
    }

    public class MESSAGE : TableObject<MESSAGE>
    {
        public MESSAGE() { }
        public MESSAGE(Transaction transaction) : base(transaction) { }
        public MESSAGE(TableObject other) : base(other) { }
        public int? BUSINESSPROCESS_STATE { get; set; }
        public string MESSAGE_CONTENT { get; set; }
        public string MESSAGE_DESC { get; set; }
        public int? MESSAGE_ID { get; set; }
        public short? MESSAGE_STATE { get; set; }
        public string MESSAGE_TITLE { get; set; }
        public int? MESSAGE_TYPE { get; set; }
        public long? OPERATE_DATE { get; set; }
        public int? RECSTAFF_ID { get; set; }
        public string RECSTAFF_NAME { get; set; }
        public long? SEND_DATE { get; set; }
        public int? SENDSTAFF_ID { get; set; }
        public string SENDSTAFF_NAME { get; set; }
        public int? TABLE_ID { get; set; }
        public string TABLE_NAME { get; set; }
    }

    public class DATACHANGE : TableObject<DATACHANGE>
    {
        public DATACHANGE() { }
        public DATACHANGE(Transaction transaction) : base(transaction) { }
        public DATACHANGE(TableObject other) : base(other) { }
        public int? DATACHANGE_ID { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public string OPERATE_DESC { get; set; }
        public string OWNER_NAME { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public int? TABLE_ID { get; set; }
        public string TABLE_NAME { get; set; }
    }

    public class CODEBUILDER : TableObject<CODEBUILDER>
    {
        public CODEBUILDER() { }
        public CODEBUILDER(Transaction transaction) : base(transaction) { }
        public CODEBUILDER(TableObject other) : base(other) { }
        public string CODEBUILDER_DESC { get; set; }
        public short? CODEBUILDER_FORMAT { get; set; }
        public string CODEBUILDER_GUID { get; set; }
        public int? CODEBUILDER_ID { get; set; }
        public int? CODEBUILDER_PID { get; set; }
        public short? CODEBUILDER_STATE { get; set; }
        public string CONTROL_ID { get; set; }
        public int? CONTROL_INDEX { get; set; }
        public string CONTROL_VALUE { get; set; }
        public string FILE_NAME { get; set; }
        public string FILE_PATH { get; set; }
        public int? INTERFACE_ID { get; set; }
        public int? INTERFACE_SUBID { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public string CODEBUILDER_ID_Encrypt { set { SetEncryptedKey(value); } }
    }
}
