/*
 * Generates C# source text for paged GET query endpoints from interface metadata rows held in a
 * DataTable. GetController emits a controller whose actions call a generated helper class.
 * GetHelper emits that helper, which runs a SQL query, sorts and pages the rows and binds them to
 * models. GetDataModel emits the model classes both of them name. The three calls must get
 * matching route, model and subclass names, because each file writes those names out on its own. A
 * second comma-separated entry (in InterfaceName for the controller and models, in InterfaceRoute
 * for the helper) adds a second action, helper method or model set that groups sub-table rows
 * under master rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Business = SuperMap.RealEstate.FrameWork.Platform.Business;
using Newtonsoft.Json.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Stateless code generator: every method builds a new StringBuilder and returns it, so calls
    /// never share state and can run in any order.
    /// </summary>
    public class InterfaceCodeHelper
    {
        #region 获取Controller
        /// <summary>
        /// Builds the text of a whole controller source file. It has one paged GET action, plus a
        /// second one when InterfaceName holds two comma-separated names. InterfaceRoute must then
        /// also hold two comma-separated routes, each with at least two '/' characters, or the
        /// Split indexing below throws IndexOutOfRangeException.
        /// </summary>
        public static StringBuilder GetController(string InterfaceDomainname, string InterfaceController, string InterfaceRoute, string InterfaceName, string CombineModelField, string HeaderRequest, string ListModelField, DataTable _DataTable, string InterfaceDesc)
        {
            StringBuilder interfaceContent = new StringBuilder();
            // The ESCG and ESCM aliases point at the namespaces that GetHelper and GetDataModel
            // write into, so the generated calls ESCG.<name>Helper and ESCM.<model> resolve only
            // if those files are generated with the same names.
            interfaceContent.AppendLine("using System;");
            interfaceContent.AppendLine("using System.Collections.Generic;");
            interfaceContent.AppendLine("using System.Web.Http;");
            interfaceContent.AppendLine("using System.Web.Http.Description;");
            interfaceContent.AppendLine("using ESCG = AlsaRen.Common.GeneralMethod;");
            interfaceContent.AppendLine("using ESCM = AlsaRen.Common.Model;");
            interfaceContent.AppendLine("using Newtonsoft.Json;");
            interfaceContent.AppendLine("using GARNETO.Common;");
            interfaceContent.AppendLine("/**/");
            interfaceContent.AppendLine("namespace " + InterfaceDomainname + ".Controllers");
            interfaceContent.AppendLine("{");

            // The integer argument is the nesting level, the same one passed to GetTabChar, so the
            // summary lines up with the class declared at level 1.
            CommonHelper.BuildCodeSummary(interfaceContent, InterfaceController + InterfaceDesc, 1);

            // Worked example: for InterfaceRoute "/api/GetUserList,/api/GetUserDetail", Split('/')
            // gives ["", "api", "GetUserList,", "api", "GetUserDetail"], so index 2 is
            // "GetUserList," and the comma split leaves "GetUserList".
            string MethodName = InterfaceRoute.Split('/')[2].Split(',')[0];
            // The prefix check ignores case, because the name is upper-cased only for the test, so
            // "getUserList" and "GetUserList" both become "UserList". A route segment that is
            // exactly "Get" would leave an empty method name.
            if (MethodName.ToUpper().StartsWith("GET")) MethodName = MethodName.Substring(3, MethodName.Length - 3);
            // The helper class name comes only from the first route. Both generated actions
            // therefore call into the same helper class, which matches GetHelper putting both
            // methods into one class named after the first route.
            string HelperName = MethodName + "Helper";

            // These strings are passed by ref to BuildInterfaceParams below, and whatever they
            // hold afterwards is spliced straight into the generated signature, parameter echo and
            // helper call. They start empty, so if nothing is set they add nothing.
            string StrconArgumentList = "";
            //入参验证代码
            string ConArgumentList = "";
            string ConParamList = "";
            string SingleCondition = "";
            string sortStr = "";
            // The generated controller class is named after the stripped method name, e.g.
            // "UserListController" for the example route.
            interfaceContent.AppendLine(CommonHelper.GetTabChar(1) + "public class " + MethodName + "Controller : BaseController");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(1) + "{");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "#region " + InterfaceName.Split(',')[0]);

            // Maps parameter names to their descriptions for the generated XML summary. Keys go in
            // through Dictionary.Add, which throws on a duplicate key, so the names added after
            // BuildInterfaceParams must not already be in it.
            Dictionary<string, string> summary = new Dictionary<string, string>();

            // Rows flagged ShowParams = 1 become request parameters. They are sorted by
            // ColumnParamsIndex first so that the generated arguments keep a fixed order.
            DataRow[] dr = _DataTable.Select("ShowParams = 1",
                "ColumnParamsIndex,ModelDataType,INTERFACEMODEL_INDEX,INTERFACEMODEL_ID");
            // Rows flagged ShowResponse = 1 describe response columns and are sorted by
            // ColumnResponseIndex.
            DataRow[] drr = _DataTable.Select("ShowResponse = 1",
                "ColumnResponseIndex,ModelDataType,INTERFACEMODEL_INDEX,INTERFACEMODEL_ID");
            // Produces the request argument text shared by both generated actions. These ref
            // strings are set once here and reused unchanged for the second action.
            Business.INTERFACE.BuildInterfaceParams(dr, drr, HeaderRequest, summary, ref ConArgumentList, ref StrconArgumentList, ref ConParamList, ref SingleCondition, ref sortStr, true, 3);

            // The paging and sort parameters are always added last, matching their position at the
            // end of the generated method signature.
            summary.Add("PageIndex", "查询页码数");
            summary.Add("PageSize", "每页显示行数");
            summary.Add("SortStr", "排序内容");

            CommonHelper.BuildCodeSummary(interfaceContent, InterfaceName.Split(',')[0], 2, summary);

            interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "/// <returns></returns>");
            // Only the first route is used, and its leading slash is trimmed, so
            // "/api/GetUserList" becomes the attribute value "api/GetUserList".
            interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "[Route(\"" + InterfaceRoute.Split(',')[0].TrimStart('/') +
                                       "\")]");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "[AcceptVerbs(\"GET\")]");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(2) +
                                        "[ResponseType(typeof(Models.JsonMsg<Models.JsonList<ESCM." + CombineModelField + ">>))]");
            // StrconArgumentList is concatenated directly before "int? PageIndex", so when it is
            // not empty it has to end in a separator for the generated signature to compile.
            // sortStr becomes the default value of the SortStr argument.
            interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "public IHttpActionResult " + MethodName + "(" + StrconArgumentList + "int? PageIndex = null, int? PageSize = null, string SortStr = \"" + sortStr + "\")");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "{");
            // The extra argument handling code from BuildInterfaceParams is emitted only when
            // HeaderRequest has non-whitespace content. Otherwise the generated action goes
            // straight to building its parameter echo string.
            if (!string.IsNullOrWhiteSpace(HeaderRequest))
                interfaceContent.AppendLine(ConArgumentList);
            // The generated action keeps a string listing the incoming parameter values, built
            // from ConParamList, so the generated catch block can report them.
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "string Parameter = \"入参信息：" + ConParamList + "\";");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "try");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "{");
            // TotalCount is declared in the generated action and passed by ref to the helper,
            // which sets it to the row count before paging.
            interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + "int TotalCount = 0;");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + "//获取集合数据");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + "List<ESCM." + CombineModelField + "> " + MethodName + " = ESCG." + HelperName + "." + MethodName + "(");
            // SingleCondition is appended after "SortStr", so when it is not empty it must start
            // with a comma. It passes the request arguments on in the same order as the helper's
            // parameters.
            interfaceContent.AppendLine(CommonHelper.GetTabChar(5) + "transaction, ref TotalCount, PageIndex, PageSize, SortStr" + SingleCondition + ");");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + "/**/");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + "//转化json形式");
            // Wraps the list with the total and the paging values and returns it with status value
            // 100 and a success message.
            interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + "Models.JsonList<ESCM." + CombineModelField + "> jsonList = Models.JsonList<ESCM." + CombineModelField + ">.Success(");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(5) + MethodName + ", TotalCount, PageIndex, PageSize);");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + "return Ok(Models.JsonMsg<Models.JsonList<ESCM." + CombineModelField + ">>.Success(jsonList, 100, \"查询成功\"));");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "}");
            // Emits the generated catch block for the try opened above, at the same nesting level.
            CommonHelper.BuildCatchCode(interfaceContent, "查询", InterfaceName, 3);
            interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "}");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "#endregion");
            //为子接口增加controller
            if (InterfaceName.Split(',').Length > 1)
            {
                // The second action reuses summary, StrconArgumentList, ConParamList and
                // SingleCondition from the first one. Both actions therefore take exactly the same
                // request parameters.
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "/**/");
                // Takes the second comma-separated route and its third '/'-separated segment. For
                // "/api/GetUserDetail" that is "GetUserDetail", which becomes "UserDetail" after
                // the prefix check.
                MethodName = InterfaceRoute.Split(',')[1].Split('/')[2];
                if (MethodName.ToUpper().StartsWith("GET")) MethodName = MethodName.Substring(3, MethodName.Length - 3);
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "#region " + InterfaceName.Split(',')[1]);
                // Uses the second name from InterfaceName as the summary title but the same
                // parameter descriptions as the first action.
                CommonHelper.BuildCodeSummary(interfaceContent, InterfaceName.Split(',')[1], 2, summary);
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "/// <returns></returns>");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "[Route(\"" + InterfaceRoute.Split(',')[1].TrimStart('/') +
                                            "\")]");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "[AcceptVerbs(\"GET\")]");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) +
                                            "[ResponseType(typeof(Models.JsonMsg<Models.JsonList<ESCM." + ListModelField + ">>))]");
                // Unlike the first action, the SortStr default here is always the empty string and
                // not the sortStr value produced for the first action.
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "public IHttpActionResult " + MethodName + "(" + StrconArgumentList + "int? PageIndex = null, int? PageSize = null, string SortStr = \"\")");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "{");
                if (!string.IsNullOrWhiteSpace(HeaderRequest))
                    interfaceContent.AppendLine(ConArgumentList);
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "string Parameter = \"入参信息：" + ConParamList + "\";");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "try");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "{");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + "int TotalCount = 0;");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + "//获取集合数据");
                // The call still goes through HelperName from the first route, so the helper's
                // second method must have this action's method name and return a ListModelField
                // list.
                interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + "List<ESCM." + ListModelField + "> " + MethodName + " = ESCG." + HelperName + "." + MethodName + "(");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(5) + "transaction, ref TotalCount, PageIndex, PageSize, SortStr" + SingleCondition + ");");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + "/**/");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + "//转化json形式");

                interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + "Models.JsonList<ESCM." + ListModelField + "> jsonList = Models.JsonList<ESCM." + ListModelField + ">.Success(");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(5) + MethodName + ", TotalCount, PageIndex, PageSize);");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(4) +
                                            "return Ok(Models.JsonMsg<Models.JsonList<ESCM." + ListModelField + ">>.Success(jsonList, 100, \"查询成功\"));");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "}");
                CommonHelper.BuildCatchCode(interfaceContent, "查询", InterfaceName, 3);
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "}");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "#endregion");
            }
            // Closes the generated class and namespace. The returned builder holds the complete
            // file text.
            interfaceContent.AppendLine(CommonHelper.GetTabChar(1) + "}");
            interfaceContent.AppendLine("}");
            return interfaceContent;
        }
        #endregion

        #region 获取Helper
        /// <summary>
        /// Builds the text of the helper class the controller calls. Its first method runs the
        /// generated SQL, sorts, counts and pages the rows and binds each row to a
        /// CombineModelField model. The search parameter and SQL snippets for that method are also
        /// handed back through txtSearchParams and txtSQLString. A second method, built when
        /// InterfaceRoute has two routes, groups sub-table rows under distinct master rows.
        /// </summary>
        public static StringBuilder GetHelper(string HostClassName, string HostnameSpace, string HostWholetableName,
            string SubWholetableName, string Hostfield, string Subfield,
            string SubclassName, string InterfaceController, string InterfaceRoute, string CombineModelField, string ListModelField,
            string InterfaceName, ref string txtSearchParams, ref string txtSQLString, DataTable dtInterfaceModel, DataTable dtNewTable, JObject AdvancedConfig,string InterfaceDesc)
        {
            StringBuilder interfaceContent = new StringBuilder();
            interfaceContent.AppendLine("using System;");
            interfaceContent.AppendLine("using System.Collections.Generic;");
            interfaceContent.AppendLine("using System.Data;");
            //引入model
            interfaceContent.AppendLine("using SuperMap.RealEstate.ServiceModel;");
            // The host table's namespace always gets the alias Business. The generated "new
            // Business.<HostClassName>(transaction)" calls rely on it.
            interfaceContent.AppendLine("using Business = " + HostnameSpace + ";");
            // dtNewTable is optional. When it is null or empty, only the Business alias is
            // written.
            if (dtNewTable != null && dtNewTable.Rows.Count > 0)
            {
                // DefaultView.ToTable(true, ...) keeps one row per distinct OWNER_NAMESPACE, so
                // each namespace gets at most one using line.
                foreach (DataRow drNameSpace in dtNewTable.DefaultView.ToTable(true, new string[] { "OWNER_NAMESPACE" })
                    .Rows)
                {
                    string NameSpace = drNameSpace["OWNER_NAMESPACE"].ToString();
                    // Skips the host namespace because it is already aliased as Business. Writing
                    // it again under a second alias would add a redundant using.
                    if (NameSpace != HostnameSpace)
                        interfaceContent.AppendLine("using " + CommonHelper.GetNameSpaceShortName(NameSpace) + " = " +
                                                    NameSpace + ";");
                }
            }
            interfaceContent.AppendLine("using GARNETO.Common;");
            interfaceContent.AppendLine("/**/");
            // The generated helper lives in the namespace the controller aliases as ESCG. From
            // inside it, "Model." resolves to AlsaRen.Common.Model through normal lookup in the
            // enclosing namespaces.
            interfaceContent.AppendLine("namespace AlsaRen.Common.GeneralMethod");
            interfaceContent.AppendLine("{");

            CommonHelper.BuildCodeSummary(interfaceContent, InterfaceController + InterfaceDesc, 1);

            // Same method name derivation as in GetController, so the helper class and its first
            // method get the names the generated controller calls.
            string MethodName = InterfaceRoute.Split('/')[2].Split(',')[0];
            if (MethodName.ToUpper().StartsWith("GET")) MethodName = MethodName.Substring(3, MethodName.Length - 3);
            string SingleCondition = "";
            string SQLCondition = "";
            // Drops the last five characters of the model name, so "UserModel" gives "User", which
            // names the generated DataTable and row variables. A name shorter than five characters
            // makes Substring throw ArgumentOutOfRangeException.
            string tbTableName = CombineModelField.Substring(0, CombineModelField.Length - 5);

            interfaceContent.AppendLine(CommonHelper.GetTabChar(1) + "public class " + MethodName + "Helper");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(1) + "{");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "#region " + InterfaceName.Split(',')[0]);
            Dictionary<string, string> summary = new Dictionary<string, string>();
            // The helper's summary starts with transaction and TotalCount because the generated
            // signature lists them before the query parameters.
            summary.Add("transaction", "事务管理器");
            summary.Add("TotalCount", "查询结果总数");

            // Produces the parameter declaration text for the helper signature from the ShowParams
            // rows, in the same order the controller used to build its call arguments.
            Business.INTERFACE.BuildHelperParams(
                dtInterfaceModel.Select("ShowParams = 1",
                    "ColumnParamsIndex,ModelDataType,INTERFACEMODEL_INDEX,INTERFACEMODEL_ID"), summary, ref SingleCondition, 3);


            summary.Add("PageIndex", "查询页码数");
            summary.Add("PageSize", "每页显示行数");
            summary.Add("SortStr", "排序内容");



            CommonHelper.BuildCodeSummary(interfaceContent, InterfaceName.Split(',')[0], 2, summary);
            // The signature order (transaction, ref TotalCount, PageIndex, PageSize, SortStr, then
            // the query parameters) has to match the argument order emitted by GetController.
            interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "public static List<Model." + CombineModelField + "> " +
                                        MethodName + "(");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) +
                                        "Transaction transaction, ref int TotalCount, int? PageIndex, int? PageSize, string SortStr,");
            // Follows "string SortStr," on the line before, so it must be a parameter list without
            // a leading comma. If it is empty, the generated signature ends in a trailing comma.
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + SingleCondition + ")");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "{");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + $"List<Model.{CombineModelField}> {MethodName} = new List<Model.{CombineModelField}>();");
            // The separator lines put the search parameter code and the SQL code between markers
            // in the generated text, matching the two snippets returned through the ref
            // parameters.
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "/***************SQL语句代码分隔符***************/");

            //处理参数设置
            var SearchParams = new StringBuilder();
            // Only model data types 1 and 2 take part in the search parameter code, using the same
            // sort order as the signature.
            DataRow[] dr = dtInterfaceModel.Select("ShowParams = 1 and ModelDataType in (1,2)",
                "ColumnParamsIndex,ModelDataType,INTERFACEMODEL_INDEX,INTERFACEMODEL_ID");
            Business.INTERFACE.BuildSearchParams(SearchParams, dr, 3);
            // The snippet is kept for the caller and also appended, so the returned file and
            // txtSearchParams contain the same text.
            txtSearchParams = SearchParams.ToString();
            interfaceContent.Append(txtSearchParams);

            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "/***************SQL语句代码分隔符***************/");

            //处理SQL语句
            StringBuilder sqlbuilder = new StringBuilder();
            // True when any metadata row has DateFormat or DataSummary set to 1 or more. Computed
            // once here and reused for the second method.
            bool IsSummaryCode = (dtInterfaceModel.Select("DateFormat >= 1").Length +
                                  dtInterfaceModel.Select("DataSummary >= 1").Length) > 0;
            // With no Subfield, the join condition is the always-true "1 = 1". Otherwise it links
            // the tables, e.g. Hostfield "ID" and Subfield "USERID" give "A.ID = B.USERID".
            string JoinTermCodeSub = string.IsNullOrWhiteSpace(Subfield) ? "1 = 1" : "A." + Hostfield + " = B." + Subfield;
            dr = dtInterfaceModel.Select("ShowResponse = 1",
                "ColumnResponseIndex,ModelDataType,INTERFACEMODEL_ID");
            // SQLCondition is always the empty string here. AdvancedConfig is passed for the first
            // method only; the second method's call gets null.
            Business.INTERFACE.BuildSQLString(sqlbuilder, dr, IsSummaryCode,
                HostWholetableName, SubWholetableName, JoinTermCodeSub, SQLCondition, 3, AdvancedConfig);
            txtSQLString = sqlbuilder.ToString();
            interfaceContent.Append(txtSQLString);

            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "/***************SQL语句代码分隔符***************/");
            // The generated line reads a variable named SQLString, so the SQL section emitted by
            // BuildSQLString must declare a variable by that name.
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "DataTable dt" + tbTableName + " = new Business." + HostClassName + "(transaction).ExecuteDataTable(SQLString);");
            // The keyword filter block is emitted as comment lines, so it has no effect in the
            // generated helper.
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//增加组合查询条件");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) +
                                        "//if (!string.IsNullOrWhiteSpace(SearchKeyName))");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//{");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//" + CommonHelper.GetTabChar(1) +
                                        "foreach (string KeyName in SearchKeyName.Split(','))");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//" + CommonHelper.GetTabChar(1) + "{");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//" + CommonHelper.GetTabChar(2) +
                                        "RowFilterSQL += (RowFilterSQL == \"\" ? \"\" : \" or \") +");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//" + CommonHelper.GetTabChar(3) +
                                        "KeyName + \" like '%\" + SearchKeyValue + \"%'\";");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//" + CommonHelper.GetTabChar(1) + "}");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//}");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//if (RowFilterSQL != \"\")");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//{");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//" + CommonHelper.GetTabChar(1) + "dt" +
                                        tbTableName +
                                        ".DefaultView.RowFilter = RowFilterSQL;");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//}");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//排序内容：");
            // In the generated code, sorting happens before the count and the paging, so each page
            // is cut from the fully sorted rows.
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "dt" + tbTableName + ".DefaultView.Sort = SortStr;");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "dt" + tbTableName + " = dt" + tbTableName + ".DefaultView.ToTable();");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//获取查询结果总记录条数");
            // The total is taken after sorting but before paging, so it counts every matching row
            // and not just the current page.
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "TotalCount = dt" + tbTableName + ".Rows.Count;");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//根据传入的页码和每页显示条数返回结果");
            // Paging is applied only when both PageSize and PageIndex are supplied; otherwise
            // every sorted row is returned.
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "if (PageSize != null && PageIndex != null)");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "{");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + "dt" + tbTableName + " = CommonHelper.GetDataTableWithPageSize(dt" + tbTableName +
                                        ", PageSize.Value, PageIndex.Value);");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "}");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "/**/");
            // Each remaining row becomes one CombineModelField model, added to the result list in
            // sorted order.
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "foreach (DataRow dr" + tbTableName + " in dt" + tbTableName + ".Rows)");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "{");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + "Model." + CombineModelField + " " + tbTableName.ToLower() + "Model = new Model." +
                                        CombineModelField + "();");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + "//绑定用户表数据对象");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + "BindDataRowToModel(dr" + tbTableName + ", " + tbTableName.ToLower() +
                                        "Model);");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + "/**/");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + MethodName + ".Add(" + tbTableName.ToLower() + "Model);");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "}");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "/**/");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "return " + MethodName + ";");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "}");
            //绑定model
            interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "/**/");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "#region 绑定model");
            // The summary dictionary is reused: it is cleared and refilled with the binding
            // method's two parameter names.
            summary.Clear();
            summary.Add("dr" + tbTableName, "主表datarow数据源");
            summary.Add(tbTableName.ToLower() + "Model", "主表model对象");

            CommonHelper.BuildCodeSummary(interfaceContent, "绑定model", 2, summary);
            // The binder's parameter names come from tbTableName, e.g. "drUser" and "userModel",
            // matching the call emitted inside the loop above.
            interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "public static void BindDataRowToModel(DataRow dr" + tbTableName + ", Model." + CombineModelField +
                                        " " + tbTableName.ToLower() + "Model)");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "{");
            // The first method's binder maps both data types 1 and 2, because CombineModelField
            // holds every response column.
            dr = dtInterfaceModel.Select("ShowResponse = 1 and ModelDataType in (1,2)",
                "ColumnResponseIndex,ModelDataType,INTERFACEMODEL_ID");
            Business.INTERFACE.SetObjectToModel(interfaceContent, dr, tbTableName.ToLower() + "Model", "dr" + tbTableName, 3, AdvancedConfig);
            interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "}");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "#endregion");

            interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "/**/");

            // Closes the region opened with the first interface name.
            interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "#endregion");
            //增加接口辅助类
            if (InterfaceRoute.Split(',').Length > 1)
            {
                // Here the second route is split on ',' before '/', so "/api/GetUserDetail" yields
                // "GetUserDetail" directly.
                MethodName = InterfaceRoute.Split(',')[1].Split('/')[2];
                if (MethodName.ToUpper().StartsWith("GET")) MethodName = MethodName.Substring(3, MethodName.Length - 3);
                // The second method's variable names come from ListModelField with the same
                // five-character cut. Its tbTableName can differ from the first method's.
                tbTableName = ListModelField.Substring(0, ListModelField.Length - 5);
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "/**/");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "#region " + InterfaceName.Split(',')[1]);
                // SingleCondition and summary are reset so the second BuildHelperParams call
                // starts from empty state and does not repeat the first method's parameters.
                SingleCondition = "";
                summary.Clear();
                summary.Add("transaction", "事务管理器");
                summary.Add("TotalCount", "查询结果总数");
                Business.INTERFACE.BuildHelperParams(
                    dtInterfaceModel.Select("ShowParams = 1",
                        "ColumnParamsIndex,ModelDataType,INTERFACEMODEL_INDEX,INTERFACEMODEL_ID"), summary, ref SingleCondition, 3);
                summary.Add("PageIndex", "查询页码数");
                summary.Add("PageSize", "每页显示行数");
                summary.Add("SortStr", "排序内容");
                CommonHelper.BuildCodeSummary(interfaceContent, InterfaceName.Split(',')[1], 2, summary);
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "public static List<Model." + ListModelField +
                                            "> " + MethodName + "(");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) +
                                            "Transaction transaction, ref int TotalCount, int? PageIndex, int? PageSize, string SortStr,");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + SingleCondition + ")");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "{");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + $"List<Model.{ListModelField}> {MethodName} = new List<Model.{ListModelField}>();");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "/***************SQL语句代码分隔符***************/");

                //处理参数设置
                dr = dtInterfaceModel.Select("ShowParams = 1 and ModelDataType in (1,2)",
                    "ColumnParamsIndex,ModelDataType,INTERFACEMODEL_INDEX,INTERFACEMODEL_ID");
                // Unlike the first method, the search parameter and SQL snippets go straight into
                // the file and are not returned to the caller.
                Business.INTERFACE.BuildSearchParams(interfaceContent, dr, 3);
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "/***************SQL语句代码分隔符***************/");
                dr = dtInterfaceModel.Select("ShowResponse = 1",
                    "ColumnResponseIndex,ModelDataType,INTERFACEMODEL_ID");
                // Reuses IsSummaryCode and the join condition computed for the first method, but
                // passes null where the first call passed AdvancedConfig.
                Business.INTERFACE.BuildSQLString(interfaceContent, dr, IsSummaryCode,
         HostWholetableName, SubWholetableName, JoinTermCodeSub, SQLCondition, 3, null);
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "/***************SQL语句代码分隔符***************/");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "DataTable dt" + tbTableName + " = new Business." + HostClassName +
                                            "(transaction).ExecuteDataTable(SQLString);");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//获取查询结果总记录条数");
                // In this method the count and paging come before the sort, so SortStr orders rows
                // only within the page taken.
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "TotalCount = dt" + tbTableName + ".Rows.Count;");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//根据传入的页码和每页显示条数返回结果");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "if (PageSize != null && PageIndex != null)");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "{");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + "dt" + tbTableName + " = CommonHelper.GetDataTableWithPageSize(dt" + tbTableName + ", PageSize.Value, PageIndex.Value);");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "}");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//增加组合查询条件");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//if (!string.IsNullOrWhiteSpace(SearchKeyName))");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//{");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//" + CommonHelper.GetTabChar(1) +
                                            "foreach (string KeyName in SearchKeyName.Split(','))");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//" + CommonHelper.GetTabChar(1) + "{");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//" + CommonHelper.GetTabChar(2) +
                                            "RowFilterSQL += (RowFilterSQL == \"\" ? \"\" : \" or \") +");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//" + CommonHelper.GetTabChar(3) +
                                            "KeyName + \" like '%\" + SearchKeyValue + \"%'\";");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//" + CommonHelper.GetTabChar(1) + "}");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//}");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//if (RowFilterSQL != \"\")");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//{");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//" + CommonHelper.GetTabChar(1) + "dt" +
                                            tbTableName +
                                            ".DefaultView.RowFilter = RowFilterSQL;");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//}");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//排序：");
                // The keyword filter block above is again only comment lines, so the only change
                // to the rows here is the sort.
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "dt" + tbTableName + ".DefaultView.Sort = SortStr;");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "dt" + tbTableName + " = dt" + tbTableName + ".DefaultView.ToTable();");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "/**/");

                // ii counts the emitted column names so that the distinct column list can be
                // wrapped onto new lines.
                int ii = 0;
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "foreach (DataRow dr" + tbTableName + " in dt" + tbTableName + ".DefaultView.ToTable(true,");
                foreach (
                    DataRow drRenameMain in
                    dtInterfaceModel.Select("ShowResponse = 1 and ModelDataType = 1",
                        "ColumnResponseIndex,ModelDataType,INTERFACEMODEL_ID"))
                {
                    // The first name gets the indentation, every fifth after it starts a new line,
                    // and the rest are separated by ", ". With seven columns, names 1 to 5 go on
                    // the first line and 6 to 7 on the next.
                    if (ii == 0)
                        interfaceContent.Append(CommonHelper.GetTabChar(4));
                    else if (ii % 5 == 0)
                        interfaceContent.Append(",\r\n" + CommonHelper.GetTabChar(4));
                    else
                        interfaceContent.Append(", ");
                    // Uses ColumnResponseRename for each type 1 column. The generated
                    // ToTable(true, ...) then keeps one row per distinct combination of master
                    // columns.
                    interfaceContent.Append("\"" + drRenameMain["ColumnResponseRename"] + "\"");
                    ii++;
                }
                // Closes the ToTable call and the foreach header started above.
                interfaceContent.Append(").Rows)\r\n");

                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "{");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + "Model." + ListModelField + " " + tbTableName.ToLower() +
                                            "Model = new Model." + ListModelField + "();");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + "//绑定" + ListModelField);
                interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + "BindDataRowToModel(dr" + tbTableName + ", " +
                                            tbTableName.ToLower() + "Model);");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + "//初始化附表数据集合");
                // Each master model starts with an empty sub list, so a master with no matching
                // sub rows still returns an empty list and not null.
                interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + tbTableName.ToLower() + "Model." + SubclassName +
                                            "SubList = new List<Model." + SubclassName + "SubModel>();");
                // For each distinct master, the generated code selects from the same page table
                // the rows whose Subfield equals the master model's Hostfield value.
                interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + "foreach (DataRow dr" + SubclassName + " in dt" +
                                            tbTableName + ".Select(");
                // The value is wrapped in single quotes inside a DataTable filter expression, e.g.
                // "USERID = '" + userModel.ID + "'".
                interfaceContent.AppendLine(CommonHelper.GetTabChar(5) + "\"" + Subfield + " = '\" + " +
                                            tbTableName.ToLower() + "Model." + Hostfield + " + \"'\"))");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + "{");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(5) + "Model." + SubclassName + "SubModel " +
                                            SubclassName.ToLower() + "SubModel = new Model." + SubclassName +
                                            "SubModel();");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(5) + "//绑定附表数据对象");
                // This call and the master call above use two BindDataRowToModel overloads that
                // differ by model type, so the compiler picks the right one.
                interfaceContent.AppendLine(CommonHelper.GetTabChar(5) + "BindDataRowToModel(dr" + SubclassName + ", " +
                                            SubclassName.ToLower() + "SubModel);");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(5) + tbTableName.ToLower() + "Model." + SubclassName +
                                            "SubList.Add(" + SubclassName.ToLower() + "SubModel);");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + "}");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + "/**/");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(4) + MethodName + ".Add(" + tbTableName.ToLower() +
                                            "Model);");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "}");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "/**/");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "//获取查询结果总记录条数");
                // TotalCount is overwritten here with the number of grouped master models,
                // replacing the raw row count set before paging.
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "TotalCount = " + MethodName + ".Count;");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "/**/");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(3) + "return " + MethodName + ";");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "}");
                //绑定model
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "/**/");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "#region 绑定" + ListModelField);
                summary.Clear();
                summary.Add("dr" + tbTableName, "主表datarow数据源");
                summary.Add(tbTableName.ToLower() + "Model", "主表model对象");
                CommonHelper.BuildCodeSummary(interfaceContent, "绑定" + ListModelField, 2, summary);
                // Master binder for the second method. It maps only type 1 columns, the ones used
                // to group the rows.
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "public static void BindDataRowToModel(DataRow dr" +
                                            tbTableName + ", Model." + ListModelField + " " + tbTableName.ToLower() +
                                            "Model)");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "{");
                // Type 1 rows map the master columns onto the ListModelField model.
                dr = dtInterfaceModel.Select("ShowResponse = 1 and ModelDataType = 1",
                    "ColumnResponseIndex,ModelDataType,INTERFACEMODEL_ID");
                Business.INTERFACE.SetObjectToModel(interfaceContent, dr, tbTableName.ToLower() + "Model", "dr" + tbTableName, 3, AdvancedConfig);
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "}");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "/**/");
                summary.Clear();
                summary.Add("dr" + SubclassName + "Sub", "附表datarow数据源");
                summary.Add(SubclassName.ToLower() + "subModel", "附表model对象");
                CommonHelper.BuildCodeSummary(interfaceContent, "绑定附表数据对象", 2, summary);
                // Sub-row binder. Its parameter type is SubclassName + "SubModel", the class
                // GetDataModel emits for the sub table.
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "public static void BindDataRowToModel(DataRow dr" +
                                            SubclassName + "Sub, Model." + SubclassName + "SubModel " +
                                            SubclassName.ToLower() + "subModel)");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "{");
                // Only type 2 rows are mapped onto the sub model.
                dr = dtInterfaceModel.Select("ShowResponse = 1 and ModelDataType = 2",
                    "ColumnResponseIndex,ModelDataType,INTERFACEMODEL_ID");
                Business.INTERFACE.SetObjectToModel(interfaceContent, dr, SubclassName.ToLower() + "subModel", "dr" + SubclassName + "Sub", 3, AdvancedConfig);
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "}");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "#endregion");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "/**/");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "#endregion");
            }
            interfaceContent.AppendLine(CommonHelper.GetTabChar(1) + "}");
            interfaceContent.AppendLine("}");
            return interfaceContent;
        }
        #endregion

        #region 创建数据库实体

        /// <summary>
        /// Builds the model classes both generated files use, all in the namespace aliased as ESCM.
        /// CombineModelField always gets every ShowResponse column. With a second interface name it
        /// also emits ListModelField, holding the type 1 and 3 columns plus a sub list, and a
        /// SubModel class holding the type 2 columns. AdvancedConfig defaults to null.
        /// </summary>
        public static StringBuilder GetDataModel(string InterfaceName, string CombineModelField, string ListModelField, string SubtableName, string SubclassName,
            DataTable _DataTable, JObject AdvancedConfig = null)
        {
            StringBuilder interfaceContent = new StringBuilder();
            interfaceContent.AppendLine("using System;");
            interfaceContent.AppendLine("using System.Collections.Generic;");
            interfaceContent.AppendLine("using System.Runtime.Serialization;");
            interfaceContent.AppendLine("/**/");
            interfaceContent.AppendLine("namespace AlsaRen.Common.Model");
            interfaceContent.AppendLine("{");

            DataRow[] dr;

            // The class summary uses the first comma-separated interface name at nesting level 1.
            CommonHelper.BuildCodeSummary(interfaceContent, InterfaceName.Split(',')[0] + "相关类", 1);

            // Each generated class is marked [DataContract], so its members take part in
            // serialization only if the member code written by BuildModels carries the matching
            // attributes.
            interfaceContent.AppendLine(CommonHelper.GetTabChar(1) + "[DataContract]");
            interfaceContent.AppendLine(CommonHelper.GetTabChar(1) + "public class " + CombineModelField);
            interfaceContent.AppendLine(CommonHelper.GetTabChar(1) + "{");

            // One member is emitted per ShowResponse row, in ColumnResponseIndex order, with no
            // data type filter.
            dr = _DataTable.Select("ShowResponse = 1", "ColumnResponseIndex,ModelDataType,INTERFACEMODEL_ID");
            foreach (DataRow dr0 in dr)
            {
                Business.INTERFACE.BuildModels(interfaceContent, dr0, 2, AdvancedConfig);
            }

            interfaceContent.AppendLine(CommonHelper.GetTabChar(1) + "}");

            //为子接口增大辅助类
            if (InterfaceName.Split(',').Length > 1)
            {
                // Emitted only for a second interface name. The helper's second method depends on
                // the classes below.
                interfaceContent.AppendLine(CommonHelper.GetTabChar(1) + "/**/");
                CommonHelper.BuildCodeSummary(interfaceContent, InterfaceName.Split(',')[1] + "相关类", 1);
                interfaceContent.AppendLine(CommonHelper.GetTabChar(1) + "[DataContract]");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(1) + "public class " + ListModelField);
                interfaceContent.AppendLine(CommonHelper.GetTabChar(1) + "{");
                // The list model gets type 1 and 3 columns, while the sub model below gets type 2,
                // so the two classes hold disjoint data types.
                dr = _DataTable.Select("ShowResponse = 1 and ModelDataType in (1,3)",
                    "ColumnResponseIndex,ModelDataType,INTERFACEMODEL_ID");
                foreach (DataRow dr0 in dr)
                {
                    Business.INTERFACE.BuildModels(interfaceContent, dr0, 2, AdvancedConfig);
                    interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "/**/");
                }

                // SubtableName is used only for the summary text of the sub list property.
                CommonHelper.BuildCodeSummary(interfaceContent, SubtableName + "集合", 2);
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "[DataMember]");
                // The property name SubclassName + "SubList" must match the one GetHelper's second
                // method initialises and fills.
                interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "public List<" + SubclassName + "SubModel> " +
                                            SubclassName + "SubList { get; set; }");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(1) + "}");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(1) + "/**/");
                CommonHelper.BuildCodeSummary(interfaceContent, InterfaceName.Split(',')[1] + "附表相关类", 1);
                interfaceContent.AppendLine(CommonHelper.GetTabChar(1) + "[DataContract]");
                // The sub model class name SubclassName + "SubModel" is the type GetHelper's sub
                // binder takes and the list property above holds.
                interfaceContent.AppendLine(CommonHelper.GetTabChar(1) + "public class " + SubclassName + "SubModel");
                interfaceContent.AppendLine(CommonHelper.GetTabChar(1) + "{");
                // Only type 2 rows become members of the sub model, in ColumnResponseIndex order.
                dr = _DataTable.Select("ShowResponse = 1 and ModelDataType = 2",
                    "ColumnResponseIndex,ModelDataType,INTERFACEMODEL_ID");
                foreach (DataRow dr0 in dr)
                {
                    Business.INTERFACE.BuildModels(interfaceContent, dr0, 2, AdvancedConfig);
                    interfaceContent.AppendLine(CommonHelper.GetTabChar(2) + "/**/");
                }
                interfaceContent.AppendLine(CommonHelper.GetTabChar(1) + "}");
            }
            // Closes the model namespace. The returned builder holds the complete model file.
            interfaceContent.AppendLine("}");
            return interfaceContent;
        }
        #endregion
    }
}
