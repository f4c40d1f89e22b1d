#region << 文 件 说 明 >>
/*----------------------------------------------------------------
* 功能描述：WebPageCodeHelper
*----------------------------------------------------------------*/
#endregion

using AlsaRen.Common.Model;
using HZQR.Common;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class WebPageCodeHelper

    {

        /// <summary>
        /// Generates the JavaScript text of table column definitions for a generated list page,
        /// appending one "{ ... }," object per column to the shared StringBuilder. BuildListModel
        /// emits the columns in a fixed order: search-only columns built from the interface
        /// parameter rows (or a single keyword column when there are none), then columns from the
        /// model rows sorted by ColumnIndex and INTERFACEMODEL_ID, then an optional date-range
        /// control, and finally an optional operation column. BuildDrawerSubModel emits a smaller
        /// column list containing only the rows flagged for the drawer. Both read the same row
        /// columns, so callers must supply tables that carry every column these methods read.
        /// </summary>
        public static void BuildListModel(StringBuilder stringBuilder, WebPageCodeModel webPageCodeModel, DataTable dtInterfaceParams, DataTable dtGVEModel)
        {
            // Used without a null check further down (DrawerTitle, DetailField, BtnNameToolBar),
            // so the page model must carry a table layout whenever model rows or the option column
            // are emitted.
            TableLayoutModel tableLayoutModel = webPageCodeModel.tableLayoutModel;

            // May be null; it is only read after the null test in the edit-button branch.
            AttachmentLayoutModel attachmentLayoutModel = webPageCodeModel.attachmentLayoutModel;

            // When parameter rows exist, they become search-only columns and the model columns
            // below start out hidden from search.
            if (dtInterfaceParams != null && dtInterfaceParams.Rows.Count > 0)
            {

                #region 查询控件

                foreach (DataRow dr in dtInterfaceParams.Rows)
                {
                    // Keeps only the text before the first ASCII or full-width opening
                    // parenthesis, e.g. "Status(1=on)" or "状态（1启用）" becomes "Status" or "状态"; a
                    // comment with no parenthesis is kept whole.
                    var params_Comment = dr["INTERFACEPARAMS_COMMENT"].ToString().Split('(')[0].Split('（')[0];
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(2) + "{");
                    //字段名称 英文
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "dataIndex: '" + dr["INTERFACEPARAMS_NAME"]?.ToString() + "', ");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "title: '" + params_Comment + "',");

                    // The parameter named as the start date, when no end date is set, gets a
                    // single date control instead of a value type, and it skips the hide-in-search
                    // check below, so it always stays searchable.
                    if (webPageCodeModel.searchControlModel.DDLStartDate == dr["INTERFACEPARAMS_NAME"].ToString() && string.IsNullOrWhiteSpace(webPageCodeModel.searchControlModel.DDLEndDate))
                    {
                        BuildDateSearchControl(stringBuilder, webPageCodeModel.searchControlModel.DateFormat, webPageCodeModel.searchControlModel.DefaultDateValue);
                    }
                    else
                    {
                        // Format "1" can become a select and format "2" a date; any other format
                        // emits no valueType, leaving the client default.
                        switch (dr["INTERFACEPARAMS_FORMAT"].ToString())
                        {
                            case "1":
                                // Wrapping both sides in commas matches whole names only: with
                                // DDLselect "NAME,TYPE", "TYPE" matches ",NAME,TYPE," but "NAM"
                                // does not.
                                if (("," + webPageCodeModel.searchControlModel.DDLselect + ",").Contains("," + dr["INTERFACEPARAMS_NAME"]?.ToString() + ","))
                                {
                                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "valueType: 'select',");
                                }
                                break;

                            case "2":
                                // Only the exact name OPERATE_DATE, compared case-insensitively,
                                // gets the relative-time display; every other format-"2" parameter
                                // is a plain date.
                                if (dr["INTERFACEPARAMS_NAME"].ToString().ToUpper() == "OPERATE_DATE")
                                {
                                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "valueType: 'fromNow',");
                                }
                                else
                                {
                                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "valueType: 'date',");
                                }
                                break;

                            default:
                                break;
                        }

                        // A parameter stays searchable only if its name appears in the keyword
                        // list or the select list; every other parameter is hidden from the search
                        // form.
                        if (!((!string.IsNullOrWhiteSpace(webPageCodeModel.searchControlModel.DDLsearchKeyValue)
                            && ("," + webPageCodeModel.searchControlModel.DDLsearchKeyValue + ",").Contains("," + dr["INTERFACEPARAMS_NAME"]?.ToString() + ","))
                              || (!string.IsNullOrWhiteSpace(webPageCodeModel.searchControlModel.DDLselect)
                              && ("," + webPageCodeModel.searchControlModel.DDLselect + ",").Contains("," + dr["INTERFACEPARAMS_NAME"]?.ToString() + ","))))
                        {
                            stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "hideInSearch: true,");
                        }
                    }

                    // Parameter columns are always hidden from the table and the description view,
                    // so they exist purely as search inputs.
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "hideInTable: true,");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "hideInDescriptions: true,");

                    // ENUM_FIELD supplies the option source; the same value is passed as both the
                    // explain field and the session name of the generated request.
                    if (!string.IsNullOrWhiteSpace(dr["ENUM_FIELD"].ToString()))
                    {
                        stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "request: async () => {");
                        stringBuilder.AppendLine(CommonHelper.GetTabChar(4) + "return await getFieldEnumTree({ FieldExplainField: '" + dr["ENUM_FIELD"]?.ToString() + "', sessionName: '" + dr["ENUM_FIELD"]?.ToString() + "' });");
                        stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "},");
                    }

                    stringBuilder.AppendLine(CommonHelper.GetTabChar(2) + "},");

                }
                #endregion
            }
            else
            {
                // Without parameter rows, one combined keyword column named searchKey is emitted,
                // and only when keyword fields are configured.
                if (!string.IsNullOrWhiteSpace(webPageCodeModel.searchControlModel.DDLsearchKeyValue))
                {
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(2) + "{");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "title: '查询条件',");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "dataIndex: 'searchKey',");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "hideInTable: true,");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "hideInDescriptions: true,");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "fieldProps: {");
                    // The display names are joined with slashes in the placeholder, e.g. "名称,编码"
                    // gives "请输入名称/编码".
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(4) + "placeholder: \"请输入" + webPageCodeModel.searchControlModel.DDLsearchKeyText.Replace(",", "/") + "\"");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "}");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(2) + "},");
                }
            }

            // Tests the table held on the page model but iterates the dtGVEModel argument.
            if (webPageCodeModel.dtGVEModel != null)
            {
                // An empty filter returns every row; the sort string orders them by ColumnIndex,
                // then INTERFACEMODEL_ID, which fixes the generated column order.
                foreach (DataRow dr in dtGVEModel.Select("", "ColumnIndex,INTERFACEMODEL_ID"))
                {
                    string interfacemodel_name = dr["INTERFACEMODEL_NAME"].ToString();
                    // A row shown in neither the list nor the drawer is still emitted when it is
                    // named in the select list, so it can act as a search field.
                    if (dr["ShowList"].ToString() != "1" && dr["ShowDrawer"].ToString() != "1" && !("," + webPageCodeModel.searchControlModel.DDLselect + ",").Contains("," + interfacemodel_name + ","))
                    {
                        continue;
                    }

                    // The "index" row is a row-number column: it is emitted only when shown in the
                    // list, and the continue keeps it out of the general column handling.
                    if (interfacemodel_name == "index")
                    {
                        if (dr["ShowList"].ToString() == "1")
                        {
                            stringBuilder.AppendLine(CommonHelper.GetTabChar(2) + "{");
                            stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "title: '" + dr["INTERFACEMODEL_COMMENT"]?.ToString() + "',");
                            stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "dataIndex: '" + dr["INTERFACEMODEL_NAME"]?.ToString() + "',");
                            stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "key: '" + dr["INTERFACEMODEL_NAME"]?.ToString() + "',");
                            stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "valueType: 'index',");

                            if (!string.IsNullOrWhiteSpace(dr["ColumnWidth"].ToString()))
                            {
                                stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "width: " + dr["ColumnWidth"]?.ToString() + ",");
                            }

                            if (!string.IsNullOrWhiteSpace(dr["ContentAlign"].ToString()))
                            {
                                stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "align: '" + dr["ContentAlign"]?.ToString() + "',");
                            }
                            stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "render: (_, record) => {");
                            // A comma list of unique fields becomes a chained sum, e.g. "A,B"
                            // yields "record?.A + record?.B"; rows where that is falsy show an
                            // empty cell, others show the text plus one.
                            stringBuilder.AppendLine(CommonHelper.GetTabChar(4) + "return (!record?." + webPageCodeModel.interfaceNameSpaceModel.DDLUniqueName.Replace(",", " + record?.") + ") ? '' : _?.props.text + 1");
                            stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "},");
                            stringBuilder.AppendLine(CommonHelper.GetTabChar(2) + "},");
                        }
                        continue;
                    }

                    // Starts hidden from search when parameter rows already supply search inputs;
                    // the enum and plain branches below force it to true, so without parameters a
                    // model column is searchable only through a DateFormat or the select list.
                    var hideInSearch = dtInterfaceParams != null && dtInterfaceParams.Rows.Count > 0;
                    // Same parenthesis trimming as for parameter comments.
                    var modelExplain = dr["INTERFACEMODEL_COMMENT"].ToString().Split('(')[0].Split('（')[0];

                    stringBuilder.AppendLine(CommonHelper.GetTabChar(2) + "{");
                    //字段名称依旧后端保持一致
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "dataIndex: '" + interfacemodel_name + "', ");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "title: '" + modelExplain + "',");

                    // A positive DateFormat takes priority over every other value-type rule and
                    // builds a date control with no default value.
                    if (dr["DateFormat"].TryParseToInt() > 0)
                    {
                        BuildDateSearchControl(stringBuilder, dr["DateFormat"].ToString(), "");
                    }
                    else if (("," + webPageCodeModel.searchControlModel.DDLselect + ",").Contains("," + interfacemodel_name + ","))
                    {
                        stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "valueType: 'select',");
                    }
                    else if (dr["FieldExplainField"].ToString() != "")
                    {
                        stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "valueType: 'select',");
                        hideInSearch = true;
                    }
                    else
                    {
                        // Format "2" takes precedence over the DATE_FIELD flag; if neither applies
                        // no valueType is written.
                        if (dr["INTERFACEMODEL_FORMAT"].ToString() == "2")
                        {
                            // Besides OPERATE_DATE, any name ending in _OPERATEDATE, e.g.
                            // ORDER_OPERATEDATE, also shows as relative time.
                            if (interfacemodel_name.ToUpper() == "OPERATE_DATE" || interfacemodel_name.ToUpper().EndsWith("_OPERATEDATE"))
                            {
                                stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "valueType: 'fromNow',");
                            }
                            else
                            {
                                stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "valueType: 'date',");
                            }
                        }
                        else if (dr["DATE_FIELD"].ToString() == "1")
                        {
                            stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "valueType: 'date',");
                        }

                        hideInSearch = true;
                    }

                    if (!string.IsNullOrWhiteSpace(dr["ColumnWidth"].ToString()))
                    {
                        stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "width: " + dr["ColumnWidth"]?.ToString() + ",");
                    }

                    if (!string.IsNullOrWhiteSpace(dr["ContentAlign"].ToString()))
                    {
                        stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "align: '" + dr["ContentAlign"]?.ToString() + "',");
                    }

                    // The sort setting for the column is appended by the shared helper using the
                    // row's OrderByType.
                    CommonHelper.SetFieldSort(stringBuilder, dr["OrderByType"].ToString());

                    if (hideInSearch)
                    {
                        stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "hideInSearch: true,");
                    }

                    // Columns not flagged for the list remain in the definition but are hidden
                    // from the table.
                    if (dr["ShowList"].ToString() != "1")
                    {
                        stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "hideInTable: true,");
                    }

                    // The field used as the drawer title is always left out of the description
                    // list, even when ShowDrawer is "1".
                    if (dr["ShowDrawer"].ToString() != "1" || dr["INTERFACEMODEL_NAME"].ToString() == tableLayoutModel.DrawerTitle)
                    {
                        stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "hideInDescriptions: true,");
                    }

                    // Fields named in the comma list DetailField render as links that store the
                    // row and open the detail drawer; such fields never get the enum request, even
                    // if FieldExplainField is set.
                    if (("," + tableLayoutModel.DetailField + ",").Contains("," + dr["INTERFACEMODEL_NAME"].ToString() + ","))
                    {
                        stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "render: (_, record) => {");
                        stringBuilder.AppendLine(CommonHelper.GetTabChar(4) + "return <a onClick={() => { // 点击" + modelExplain + "时 打开抽屉 展示详情");
                        stringBuilder.AppendLine(CommonHelper.GetTabChar(5) + "setCurrentRow(record);");
                        stringBuilder.AppendLine(CommonHelper.GetTabChar(5) + "setShowDetail(true);");
                        stringBuilder.AppendLine(CommonHelper.GetTabChar(4) + "}}>{record." + dr["INTERFACEMODEL_NAME"]?.ToString() + "}</a> ");
                        stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "},");
                    }
                    else
                    {
                        if (!string.IsNullOrWhiteSpace(dr["FieldExplainField"].ToString()))
                        {
                            stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "request: async () => {");
                            stringBuilder.AppendLine(CommonHelper.GetTabChar(4) + "return await getFieldEnumTree({ FieldExplainField: '" + dr["FieldExplainField"]?.ToString() + "', sessionName: '" + dr["FieldExplainField"]?.ToString() + "' });");
                            stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "},");
                        }
                    }


                    stringBuilder.AppendLine(CommonHelper.GetTabChar(2) + "},");
                }

            }

            // Emitted after all model columns, independently of the single date control that a
            // matching start-date parameter may already have produced above; the trailing 0 is
            // passed through to the date builder.
            if (!string.IsNullOrWhiteSpace(webPageCodeModel.searchControlModel.DDLStartDate))
            {
                BuildDateSearchControl(stringBuilder, webPageCodeModel.searchControlModel.DateFormat, webPageCodeModel.searchControlModel.DDLStartDate,
                    webPageCodeModel.searchControlModel.DDLEndDate, webPageCodeModel.searchControlModel.DefaultDateValue, 0);
            }

            // The operation column is never searchable and is added last so it ends the column
            // list.
            if (webPageCodeModel.tableLayoutModel != null && webPageCodeModel.tableLayoutModel.ShowOption)
            {
                stringBuilder.AppendLine(CommonHelper.GetTabChar(2) + "{");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "dataIndex: 'option', ");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "title: '操作',");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "valueType: 'option',");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "hideInSearch: true,");

                stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "render: (_, record) => {");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(4) + "return (");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(5) + "<Space>");

                // A separate 查看 link is only needed when no detail field already opens the drawer,
                // and only when a drawer width is configured.
                if (string.IsNullOrWhiteSpace(webPageCodeModel.tableLayoutModel.DetailField) && !string.IsNullOrWhiteSpace(webPageCodeModel.tableLayoutModel.DrawerWidth))
                {
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(6) + "<a");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(7) + "onClick={() => {");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(8) + "setCurrentRow(record);");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(8) + "setShowDetail(true);");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(7) + "}}");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(6) + ">");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(7) + "查看");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(6) + "</a>");
                }

                // Edit and delete actions are both gated on BtnNameToolBar being filled; without
                // it the Space element is emitted empty or with only the view link.
                if (!string.IsNullOrWhiteSpace(tableLayoutModel.BtnNameToolBar))
                {
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(6) + "<a");
                    // Attachment loading is prepended to the edit handler only when some
                    // attachment option is enabled; otherwise the handler just stores the row and
                    // opens the modal.
                    if (attachmentLayoutModel != null && (attachmentLayoutModel.UploadAttachment || attachmentLayoutModel.SearchAttachment || !string.IsNullOrWhiteSpace(attachmentLayoutModel.ShowAttachmentValue)))
                    {
                        // Type "2" fetches files asynchronously through getFileDetail; any other
                        // type reads a comma list from the row's attachment field, so
                        // "a.jpg,b.jpg" becomes two entries, and an empty value gives an empty
                        // list.
                        if (attachmentLayoutModel.Attachment_Type == "2")
                        {
                            stringBuilder.AppendLine(CommonHelper.GetTabChar(7) + "onClick={async () => {");
                            stringBuilder.AppendLine(CommonHelper.GetTabChar(8) + "// 获取附件字段的值");
                            stringBuilder.AppendLine(CommonHelper.GetTabChar(8) + "await getFileDetail(record);");
                        }
                        else
                        {
                            stringBuilder.AppendLine(CommonHelper.GetTabChar(7) + "onClick={() => {");
                            stringBuilder.AppendLine(CommonHelper.GetTabChar(8) + "// 获取附件字段的值");
                            stringBuilder.AppendLine(CommonHelper.GetTabChar(8) + "const imagesPath = record." + attachmentLayoutModel.Attachment_Field);
                            stringBuilder.AppendLine(CommonHelper.GetTabChar(8) + "const images = transferImg(imagesPath ? imagesPath.split(',') : [])");
                            stringBuilder.AppendLine(CommonHelper.GetTabChar(8) + "setFileList(images)");
                        }
                    }
                    else
                    {

                        stringBuilder.AppendLine(CommonHelper.GetTabChar(7) + "onClick={() => {");
                    }
                    // The row is spread into a new object before it is stored, then the edit modal
                    // is opened; this tail is shared by all three handler openings above.
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(8) + "setCurrentRow({ ...record });");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(8) + "handleModalVisible(true);");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(7) + "}}");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(6) + ">");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(7) + "编辑");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(6) + "</a>");



                    // The confirm text embeds the table title; on success the list reloads only
                    // when the action reference is set.
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(6) + "<Popconfirm");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(7) + "title=\"确认删除该" + tableLayoutModel.TableTitle + "信息吗?\"");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(7) + "onConfirm={async () => {");
                    // The unique name is inserted unchanged after "record.", so a single field
                    // name is expected here.
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(8) + "const sucesse = await handelDelete(record." + webPageCodeModel.interfaceNameSpaceModel.DDLUniqueName + ");");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(8) + "if (sucesse && actionRef.current) {");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(9) + "actionRef.current.reload();");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(8) + "}");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(7) + "}}");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(6) + ">");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(7) + "<a>删除</a>");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(6) + "</Popconfirm>");
                }


                // Closes, in reverse order, the Space element, the returned expression, the render
                // function and the column object opened above.
                stringBuilder.AppendLine(CommonHelper.GetTabChar(5) + "</Space>");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(4) + ");");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "},");

                stringBuilder.AppendLine(CommonHelper.GetTabChar(2) + "},");
            }

        }

        /// <summary>
        /// Emits drawer columns only: rows without ShowDrawer "1" are skipped, and rows are ordered
        /// like the list columns, by ColumnIndex then INTERFACEMODEL_ID. Unlike BuildListModel
        /// there is no search handling, no index or detail-link case, and format "1" becomes a
        /// select only when FieldExplainField is set. Only the exact OPERATE_DATE name gets the
        /// relative-time display here.
        /// </summary>
        public static void BuildDrawerSubModel(StringBuilder stringBuilder, DataTable _DataTable)
        {
            foreach (DataRow dr in _DataTable.Select("", "ColumnIndex,INTERFACEMODEL_ID"))
            {
                if (dr["ShowDrawer"].ToString() != "1")
                {
                    continue;
                }

                // Trims the comment at the first ASCII or full-width parenthesis, as in the list
                // columns.
                var modelExplain = dr["INTERFACEMODEL_COMMENT"].ToString().Split('(')[0].Split('（')[0];
                stringBuilder.AppendLine(CommonHelper.GetTabChar(2) + "{");
                //字段名称依旧后端保持一致
                stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "dataIndex: '" + dr["INTERFACEMODEL_NAME"]?.ToString() + "', ");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "title: '" + modelExplain + "',");

                switch (dr["INTERFACEMODEL_FORMAT"].ToString())
                {
                    case "1":
                        if (dr["FieldExplainField"].ToString() != "")
                        {
                            stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "valueType: 'select',");
                        }
                        break;

                    case "2":
                        if (dr["INTERFACEMODEL_NAME"].ToString().ToUpper() == "OPERATE_DATE")
                        {
                            stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "valueType: 'fromNow',");
                        }
                        else
                        {
                            stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "valueType: 'date',");
                        }
                        break;
                    default:
                        break;
                }

                // Width and alignment are copied only when the row has a non-blank value, so blank
                // cells leave the client defaults.
                if (!string.IsNullOrWhiteSpace(dr["ColumnWidth"].ToString()))
                {
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "width: " + dr["ColumnWidth"]?.ToString() + ",");
                }

                if (!string.IsNullOrWhiteSpace(dr["ContentAlign"].ToString()))
                {
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "align: '" + dr["ContentAlign"]?.ToString() + "',");
                }

                CommonHelper.SetFieldSort(stringBuilder, dr["OrderByType"].ToString());

                // Any field with an explain field gets an option request, whatever its format,
                // using that value as both the explain field and the session name.
                if (dr["FieldExplainField"].ToString() != "")
                {

                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "request: async () => {");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(4) + "return await getFieldEnumTree({ FieldExplainField: '" + dr["FieldExplainField"]?.ToString() + "', sessionName: '" + dr["FieldExplainField"]?.ToString() + "' });");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(4) + "return options");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3) + "},");
                }

                stringBuilder.AppendLine(CommonHelper.GetTabChar(2) + "},");

            }

        }



    }

}
