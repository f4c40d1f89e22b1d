/*
 * Generates TypeScript source text for a front end from interface metadata held in DataTables.
 * GetDataModel writes `export type` declarations through the two BuildDataModel overloads: the
 * table-level one picks top-level rows (INTERFACEMODEL_PID = -1) and gathers each one's child
 * rows, and the row-level one turns those child rows into typed fields. GetService writes import
 * lines and then hands each interface table to the row-level GetService, which emits one async
 * request function per interface row, chosen by name prefix and response format. Every method
 * appends to a single StringBuilder that the public entry point creates and returns, so the output
 * order follows the call order.
 */
using HZQR.Common;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using System.Collections.Generic;
using System.Text;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class WebPageCodeHelper
    {
        /// <summary>
        /// Output order is: the input-parameter type, then the parameter sub-types, then the host
        /// table's types, then the related table's types. When dtInterfaceParams has rows,
        /// dtParamsModel must not be null, because its Rows are read without a check.
        /// </summary>
        public static StringBuilder GetDataModel(System.Data.DataTable dtInterfaceParams, System.Data.DataTable dtParamsModel, string ParamsModelName, System.Data.DataTable HostTable, System.Data.DataTable RelateTable = null)
        {
            StringBuilder DataModel = new StringBuilder();

            #region 构建接口入参的数据对象
            if (dtInterfaceParams != null && dtInterfaceParams.Rows.Count > 0)
            {
                string ModelNameComment = "接口入参对象";
                // 先转换为数据模型格式
                System.Data.DataTable dataTable2 = dtInterfaceParams.Copy();
                // The conversion runs on the copy, so the caller's dtInterfaceParams is not
                // changed by it. The converted rows become the fields of one type named
                // ParamsModelName, and object or array fields look up their type name in
                // dtParamsModel.
                INTERFACE.ChangeInterfaceParamsToModel(dataTable2);
                // 构建数据对象
                BuildDataModel(DataModel, ModelNameComment, ParamsModelName, dataTable2, dtParamsModel);

                // 通过构建入参列表，查找编辑模型字段 ，构建编辑字段对象
                if (dtParamsModel.Rows.Count > 0)
                {
                    // Passing null as the lookup table means object and array fields in these
                    // types are written as any and any[].
                    BuildDataModel(DataModel, dtParamsModel, null);
                }
            }

            // 构建表数据对象 构建过滤后对象
            BuildDataModel(DataModel, HostTable, HostTable);

            #region 构建关联子表数据对象
            // The host table, and the related table when it has rows, are passed as their own
            // lookup table. A field's lookup therefore finds the row with that field's own ID, so
            // an array field named Items is written as Items[].
            if (RelateTable != null && RelateTable.Rows.Count > 0)
            {
                BuildDataModel(DataModel, RelateTable, RelateTable);
            }

            #endregion
            #endregion

            return DataModel;
        }

        /// <summary>
        /// Builds one type per top-level row (PID -1, in ID order), with that row's name and
        /// comment, and uses its direct children as the fields. Deeper rows are not turned into
        /// types here.
        /// </summary>
        public static void BuildDataModel(StringBuilder _DataModel, System.Data.DataTable dtInterfaceModel, System.Data.DataTable dtDataModel = null)
        {
            // DataTable.Select reads the table's rows and ignores DefaultView, so changing
            // RowFilter inside the loop does not change which parents are visited.
            foreach (System.Data.DataRow drModel in dtInterfaceModel.Select("INTERFACEMODEL_PID = -1", "INTERFACEMODEL_ID"))
            {
                // 提取业务对象
                dtInterfaceModel.DefaultView.RowFilter = "INTERFACEMODEL_PID = " + drModel["INTERFACEMODEL_ID"]?.ToString();
                dtInterfaceModel.DefaultView.Sort = "INTERFACEMODEL_ID";
                // ToTable takes a snapshot of the filtered, sorted child rows. For a parent with
                // ID 5, the filter is "INTERFACEMODEL_PID = 5". The filter and sort stay set on
                // dtInterfaceModel's DefaultView after the method returns.
                System.Data.DataTable tblModel = dtInterfaceModel.DefaultView.ToTable();
                // 构建数据对象
                BuildDataModel(_DataModel, drModel["INTERFACEMODEL_COMMENT"].ToString(),
                    drModel["INTERFACEMODEL_NAME"].ToString(), tblModel, dtDataModel);
            }
        }

        /// <summary>
        /// Writes a comment line, then "export type Name = {", one line per row, and "};". The row
        /// order of dtInterfaceModel is kept.
        /// </summary>
        public static void BuildDataModel(StringBuilder _DataModel, string ModelNameComment, string ModelName, System.Data.DataTable dtInterfaceModel, System.Data.DataTable dtDataModel = null)
        {
            _DataModel.AppendLine("// " + ModelNameComment);
            _DataModel.AppendLine("export type " + ModelName + " = {");

            foreach (System.Data.DataRow drModel in dtInterfaceModel.Rows)
            {
                // Rows named index are left out of the type entirely.
                if (drModel["INTERFACEMODEL_NAME"].ToString() == "index") continue;

                string valueType = "string";
                // The format code selects the TypeScript type. The number and object/array formats
                // are mapped explicitly, and the string format and any unlisted code become
                // string.
                switch (drModel["INTERFACEMODEL_FORMAT"].TryParseToInt(0))
                {
                    case (int)INTERFACEMODEL.INTERFACEMODEL_FORMATEnum.数字:
                        valueType = "number";
                        break;
                    case (int)INTERFACEMODEL.INTERFACEMODEL_FORMATEnum.对象:
                        valueType = "any";
                        if (dtDataModel != null && dtDataModel.Rows.Count > 0)
                        {
                            // When dtDataModel has a row with the same INTERFACEMODEL_ID, that
                            // row's name replaces any. Otherwise the field stays any (or any[] for
                            // arrays).
                            if (dtDataModel.Select("INTERFACEMODEL_ID = " + drModel["INTERFACEMODEL_ID"]?.ToString()).Length > 0)
                            {
                                valueType = dtDataModel.Select("INTERFACEMODEL_ID = " + drModel["INTERFACEMODEL_ID"]?.ToString())[0]["INTERFACEMODEL_NAME"].ToString();
                            }
                        }
                        break;
                    case (int)INTERFACEMODEL.INTERFACEMODEL_FORMATEnum.数组:
                        valueType = "any[]";
                        if (dtDataModel != null && dtDataModel.Rows.Count > 0)
                        {
                            if (dtDataModel.Select("INTERFACEMODEL_ID = " + drModel["INTERFACEMODEL_ID"]?.ToString()).Length > 0)
                            {
                                // The array case adds [] to the looked-up name, so a match named
                                // Order gives Order[].
                                valueType = dtDataModel.Select("INTERFACEMODEL_ID = " + drModel["INTERFACEMODEL_ID"]?.ToString())[0]["INTERFACEMODEL_NAME"].ToString() + "[]";
                            }
                        }
                        break;
                    case (int)INTERFACEMODEL.INTERFACEMODEL_FORMATEnum.字符:
                    default:
                        valueType = "string";
                        break;
                }
                // A field is required when INTERFACEMODEL_REQUIRED is "1" or when the raw format
                // text is "0". Otherwise it is written as optional with "?:".
                if (drModel["INTERFACEMODEL_REQUIRED"].ToString() == "1" || drModel["INTERFACEMODEL_FORMAT"].ToString() == "0")
                {
                    // Example: a row named Id with the number format, required, and comment 主键
                    // produces one indent level followed by "Id: number; // 主键".
                    _DataModel.AppendLine(CommonHelper.GetTabChar(1) + drModel["INTERFACEMODEL_NAME"].ToString() + ": " + valueType + "; // " + drModel["INTERFACEMODEL_COMMENT"].ToString());
                }
                else
                {
                    _DataModel.AppendLine(CommonHelper.GetTabChar(1) + drModel["INTERFACEMODEL_NAME"].ToString() + "?: " + valueType + "; // " + drModel["INTERFACEMODEL_COMMENT"].ToString());
                }
            }
            _DataModel.AppendLine("};");
        }

        /// <summary>
        /// Produces a whole service file. The import lines come first, then functions for the main
        /// table, then the related table, then each chart interface.
        /// </summary>
        public static StringBuilder GetService(SuperMap.RealEstate.ServiceModel.Transaction transaction, System.Data.DataTable ServiceTable,
            System.Data.DataTable ParamsTable = null, string ServiceParamsName = "", string ServiceClassName = "", string ServiceModelName = "",
            System.Data.DataTable ServiceRelateTable = null, string RelateClassName = "", string RelateModelName = "",
            List<string> ChartInterfaceIds = null)
        {
            StringBuilder _Service = new StringBuilder();
            // These two imports are always written, whether or not the generated functions use
            // tableList or wrapTreeNode.
            _Service.AppendLine("import { tableList, wrapTreeNode } from '@/utils/format';");
            _Service.AppendLine("import request from '@/utils/request';");
            if (!string.IsNullOrWhiteSpace(ServiceParamsName))
            {
                // Each type name that is not blank is imported from './data'. A blank name adds no
                // import.
                _Service.AppendLine("import type { " + ServiceParamsName + " } from './data'; // 引用入参数据对象");
            }
            if (!string.IsNullOrWhiteSpace(ServiceModelName))
            {
                _Service.AppendLine("import type { " + ServiceModelName + " } from './data'; // 引用标准接口数据对象");
            }
            if (!string.IsNullOrWhiteSpace(RelateModelName))
            {
                _Service.AppendLine("import type { " + RelateModelName + " } from './data'; // 引用关联表接口数据对象");
            }

            // The main table gets no ParamsTable, so its detail function always takes the default
            // single id parameter.
            GetService(_Service, ServiceTable, null, ServiceParamsName, ServiceClassName, ServiceModelName);

            #region 关联表处理
            if (ServiceRelateTable != null && ServiceRelateTable.Rows.Count > 0)
            {
                // Related-table functions are generated with IsRelate set, so list and detail
                // become getSubList and getSubDetail. With an empty ServiceParamsName, generic
                // functions take params typed any.
                GetService(_Service, ServiceRelateTable, ParamsTable, "", RelateClassName, RelateModelName, true);
            }
            #endregion

            #region 处理图表接口
            if (ChartInterfaceIds != null)
            {
                foreach (string id in ChartInterfaceIds)
                {
                    long interfaceId;
                    // Ids that do not parse as a long are skipped, so only a numeric value is
                    // placed into the WHERE text.
                    if (!long.TryParse(id, out interfaceId)) continue;
                    INTERFACE business = new INTERFACE(transaction);
                    System.Data.DataTable dtable = business.FillDataTable("WHERE INTERFACE_ID = " + interfaceId);
                    // Chart interfaces use every default. Their functions have no parameter table,
                    // no class name and no model name, so generic functions take params typed any.
                    GetService(_Service, dtable);
                }
            }
            #endregion

            return _Service;
        }

        /// <summary>
        /// Emits one exported async function per row of ServiceTable. Which template is used
        /// depends on the INTERFACE_NAME prefix (list, detail, sync-save, delete), and on
        /// RESPONSE_FORMAT for all other rows.
        /// </summary>
        public static void GetService(StringBuilder _Service, System.Data.DataTable ServiceTable,
            System.Data.DataTable ParamsTable = null, string ServiceParamsName = "", string ServiceClassName = "", string ServiceModelName = "",
            bool IsRelate = false)
        {
            foreach (System.Data.DataRow drInterface in ServiceTable.Rows)
            {
                // Only the verb code "2" gives POST; any other value, including an empty one,
                // gives GET.
                string method = drInterface["INTERFACE_ACCEPTVERBS"].ToString() == "2" ? "POST" : "GET";
                // The route needs at least two slashes, or index 2 throws. For "/Module/GetTree"
                // the parts are "", "Module" and "GetTree", and GetTree becomes the generic
                // function's name.
                string InterfaceRoute = drInterface["INTERFACE_ROUTE"].ToString().Split('/')[2];

                _Service.AppendLine("// " + drInterface["INTERFACE_NAME"]?.ToString());
                //【列表接口】
                if (drInterface["INTERFACE_NAME"].ToString().StartsWith("获取列表【"))
                {
                    _Service.AppendLine("export async function get" + (IsRelate ? "Sub" : "") + "List(params?: any) {");
                    // The generated search spreads params and sets PageIndex from
                    // params.searchParameter.current. When no params are given, an empty object is
                    // sent.
                    _Service.AppendLine(CommonHelper.GetTabChar(1) + "const search = params ? { ...params, SortStr: params?.SortStr, keyWord: params?.keyWord, PageIndex: params?.searchParameter.current } : {};");
                    _Service.AppendLine(CommonHelper.GetTabChar(1) + "const data = await request(`" + drInterface["INTERFACE_ROUTE"]?.ToString() + "`, {");
                    _Service.AppendLine(CommonHelper.GetTabChar(2) + "method: 'POST',");
                    _Service.AppendLine(CommonHelper.GetTabChar(2) + "data: search,");
                    _Service.AppendLine(CommonHelper.GetTabChar(1) + "});");
                    _Service.AppendLine("");
                    // When Result_Code is not 100, the generated function returns an empty first
                    // page of size 10 with success false, instead of calling tableList.
                    _Service.AppendLine(CommonHelper.GetTabChar(1) + "if (data.Result_Code !== 100) {");
                    _Service.AppendLine(CommonHelper.GetTabChar(2) + "return {");
                    _Service.AppendLine(CommonHelper.GetTabChar(3) + "data: [],");
                    _Service.AppendLine(CommonHelper.GetTabChar(3) + "current: 1,");
                    _Service.AppendLine(CommonHelper.GetTabChar(3) + "pageSize: 10,");
                    _Service.AppendLine(CommonHelper.GetTabChar(3) + "total: 0,");
                    _Service.AppendLine(CommonHelper.GetTabChar(3) + "success: false");
                    _Service.AppendLine(CommonHelper.GetTabChar(2) + "}");
                    _Service.AppendLine(CommonHelper.GetTabChar(1) + "}");
                    _Service.AppendLine("");
                    _Service.AppendLine(CommonHelper.GetTabChar(1) + "return tableList(data.Result_Data);");
                }
                //【明细接口】
                else if (drInterface["INTERFACE_NAME"].ToString().StartsWith("获取明细【"))
                {
                    // By default there is one id parameter built from the lower-cased class name.
                    // Class User gives "userId: number" and the query "userId=${userId}".
                    string Para = ServiceClassName.ToLower() + "Id: number";
                    string Para1 = ServiceClassName.ToLower() + "Id=${" + ServiceClassName.ToLower() + "Id}";

                    if (ParamsTable != null && ParamsTable.Rows.Count > 0)
                    {
                        Para = "";
                        Para1 = "";
                        // When a parameter table is present, only its rows whose INTERFACE_ID
                        // matches this interface become parameters. If no rows match, Para stays
                        // empty, the function takes no arguments and the URL ends with "?".
                        foreach (System.Data.DataRow drParams in ParamsTable.Select("INTERFACE_ID = " + drInterface["INTERFACE_ID"]?.ToString()))
                        {
                            string valueType = "string";
                            switch (drParams["INTERFACEPARAMS_FORMAT"].TryParseToInt(0))
                            {
                                case (int)INTERFACEPARAMS.INTERFACEPARAMS_FORMATEnum.数字:
                                    valueType = "number";
                                    break;
                                case (int)INTERFACEPARAMS.INTERFACEPARAMS_FORMATEnum.布尔:
                                    valueType = "boolean";
                                    break;
                                case (int)INTERFACEPARAMS.INTERFACEPARAMS_FORMATEnum.对象:
                                    valueType = "any";
                                    break;
                                case (int)INTERFACEPARAMS.INTERFACEPARAMS_FORMATEnum.数组:
                                    valueType = "any[]";
                                    break;
                                case (int)INTERFACEPARAMS.INTERFACEPARAMS_FORMATEnum.字符:
                                default:
                                    valueType = "string";
                                    break;
                            }
                            // Example: Id (number, required) and Type (string, not required) give
                            // "Id: number, Type?: string" and the query "Id=${Id}&Type=${Type}".
                            Para += (Para == "" ? "" : ", ") + drParams["INTERFACEPARAMS_NAME"]?.ToString() + (drParams["INTERFACEPARAMS_REQUIRED"].ToString() == "1" ? "" : "?") + ": " + valueType;
                            Para1 += (Para1 == "" ? "" : "&") + drParams["INTERFACEPARAMS_NAME"]?.ToString() + "=${" + drParams["INTERFACEPARAMS_NAME"]?.ToString() + "}";
                        }
                    }

                    _Service.AppendLine("export async function get" + (IsRelate ? "Sub" : "") + "Detail(" + Para + ") {");
                    _Service.AppendLine(CommonHelper.GetTabChar(1) + "const data = await request(`" + drInterface["INTERFACE_ROUTE"]?.ToString() + "?" + Para1 + "`, {");
                    _Service.AppendLine(CommonHelper.GetTabChar(2) + "method: 'GET',");
                    _Service.AppendLine(CommonHelper.GetTabChar(1) + "});");
                    _Service.AppendLine("");
                    _Service.AppendLine(CommonHelper.GetTabChar(1) + "if (data.Result_Code !== 100) {");
                    // When the call fails, the generated detail function returns the Result_Desc
                    // text instead of data.
                    _Service.AppendLine(CommonHelper.GetTabChar(2) + "return data.Result_Desc");
                    _Service.AppendLine(CommonHelper.GetTabChar(1) + "}");
                    _Service.AppendLine("");
                    _Service.AppendLine(CommonHelper.GetTabChar(1) + "return data.Result_Data;");
                }
                //【保存接口】
                else if (drInterface["INTERFACE_NAME"].ToString().StartsWith("同步数据【"))
                {
                    // The save function is named update plus the lower-cased class name, takes one
                    // argument typed with ServiceModelName and posts it as form data.
                    _Service.AppendLine("export async function update" + ServiceClassName.ToLower() + "(" + ServiceClassName.ToLower() + ": " + ServiceModelName + ") {");
                    _Service.AppendLine(CommonHelper.GetTabChar(1) + "return request(`" + drInterface["INTERFACE_ROUTE"]?.ToString() + "`, {");
                    _Service.AppendLine(CommonHelper.GetTabChar(2) + "method: 'POST',");
                    _Service.AppendLine(CommonHelper.GetTabChar(2) + "data: " + ServiceClassName.ToLower() + ",");
                    _Service.AppendLine(CommonHelper.GetTabChar(2) + "requestType: 'form',");
                    _Service.AppendLine(CommonHelper.GetTabChar(1) + "});");
                }
                //【删除接口】
                else if (drInterface["INTERFACE_NAME"].ToString().StartsWith("删除数据【"))
                {
                    // The delete function posts the id in the query string as form data and
                    // returns the raw request promise.
                    _Service.AppendLine("export async function del" + ServiceClassName.ToLower() + "(" + ServiceClassName.ToLower() + "id: number) {");
                    _Service.AppendLine(CommonHelper.GetTabChar(1) + "return request(`" + drInterface["INTERFACE_ROUTE"]?.ToString() + "?" + ServiceClassName.ToLower() + "id=${" + ServiceClassName.ToLower() + "id}`, {");
                    _Service.AppendLine(CommonHelper.GetTabChar(2) + "method: 'POST',");
                    _Service.AppendLine(CommonHelper.GetTabChar(2) + "requestType: 'form',");
                    _Service.AppendLine(CommonHelper.GetTabChar(1) + "});");
                }
                else
                {
                    // The generic function is named from the route's third segment, and its params
                    // are typed with ServiceParamsName, or any when that is blank.
                    _Service.AppendLine("export async function " + InterfaceRoute + "(params?: " + (!string.IsNullOrWhiteSpace(ServiceParamsName) ? ServiceParamsName : "any") + ") {");

                    _Service.AppendLine(CommonHelper.GetTabChar(1) + "const data = await request('" + drInterface["INTERFACE_ROUTE"]?.ToString() + "', {");
                    _Service.AppendLine(CommonHelper.GetTabChar(2) + "method: '" + method + "',");
                    _Service.AppendLine(CommonHelper.GetTabChar(2) + "params,");
                    _Service.AppendLine(CommonHelper.GetTabChar(1) + "});");
                    _Service.AppendLine("");

                    // The text after the first request depends on RESPONSE_FORMAT. It may return
                    // raw data, unwrap Result_Data, page the result through tableList, or build a
                    // tree through wrapTreeNode.
                    switch (drInterface["RESPONSE_FORMAT"].TryParseToInt(0))
                    {
                        case (int)INTERFACE.RESPONSE_FORMATEnum.原始接口:
                            _Service.AppendLine(CommonHelper.GetTabChar(1) + "return await request(`" + drInterface["INTERFACE_ROUTE"]?.ToString() + "`, {");
                            // This branch sends GET only for the verb code "1". The first request
                            // used "2" for POST, so a code other than "1" or "2" gives a GET
                            // followed by a POST.
                            if (drInterface["INTERFACE_ACCEPTVERBS"].ToString() == "1")
                            {
                                _Service.AppendLine(CommonHelper.GetTabChar(2) + "method: 'GET',");
                                _Service.AppendLine(CommonHelper.GetTabChar(2) + "params");
                            }
                            else
                            {
                                _Service.AppendLine(CommonHelper.GetTabChar(2) + "method: 'POST',");
                                // The data value written here is the text of ServiceModelName
                                // itself.
                                _Service.AppendLine(CommonHelper.GetTabChar(2) + "data: " + ServiceModelName + ",");
                                _Service.AppendLine(CommonHelper.GetTabChar(2) + "requestType: 'form',");
                            }
                            _Service.AppendLine(CommonHelper.GetTabChar(1) + "});");
                            break;
                        case (int)INTERFACE.RESPONSE_FORMATEnum.对象:
                        case (int)INTERFACE.RESPONSE_FORMATEnum.字符串:
                            _Service.AppendLine(CommonHelper.GetTabChar(1) + "if (data.Result_Code !== 100) {");
                            _Service.AppendLine(CommonHelper.GetTabChar(2) + "return data.Result_Desc");
                            _Service.AppendLine(CommonHelper.GetTabChar(1) + "}");
                            _Service.AppendLine("");
                            _Service.AppendLine(CommonHelper.GetTabChar(1) + "return data.Result_Data;");
                            break;
                        case (int)INTERFACE.RESPONSE_FORMATEnum.列表:
                            _Service.AppendLine(CommonHelper.GetTabChar(1) + "if (data.Result_Code !== 100) {");
                            _Service.AppendLine(CommonHelper.GetTabChar(2) + "return {");
                            _Service.AppendLine(CommonHelper.GetTabChar(3) + "data: [],");
                            _Service.AppendLine(CommonHelper.GetTabChar(3) + "current: 1,");
                            _Service.AppendLine(CommonHelper.GetTabChar(3) + "pageSize: 10,");
                            _Service.AppendLine(CommonHelper.GetTabChar(3) + "total: 0,");
                            _Service.AppendLine(CommonHelper.GetTabChar(3) + "success: false");
                            _Service.AppendLine(CommonHelper.GetTabChar(2) + "}");
                            _Service.AppendLine(CommonHelper.GetTabChar(1) + "}");
                            _Service.AppendLine("");
                            _Service.AppendLine(CommonHelper.GetTabChar(1) + "return tableList(data.Result_Data);");
                            break;
                        case (int)INTERFACE.RESPONSE_FORMATEnum.树形列表:
                            _Service.AppendLine(CommonHelper.GetTabChar(1) + "if (data.Result_Code !== 100) {");
                            _Service.AppendLine(CommonHelper.GetTabChar(2) + "return []");
                            _Service.AppendLine(CommonHelper.GetTabChar(1) + "}");
                            _Service.AppendLine("");
                            // The tree case reads Result_Data.List, passes it to wrapTreeNode and
                            // returns a copy of the result in a new array.
                            _Service.AppendLine(CommonHelper.GetTabChar(1) + "const treeTable = await wrapTreeNode(data.Result_Data.List);");
                            _Service.AppendLine(CommonHelper.GetTabChar(1) + "return [...treeTable];");
                            break;
                        // An unlisted response format adds nothing after the first request, so the
                        // generated function returns undefined.
                        default:
                            break;
                    }

                }

                // Every branch leaves its function open, and this single line closes it for each
                // row.
                _Service.AppendLine("}");
            }
        }
    }
}
