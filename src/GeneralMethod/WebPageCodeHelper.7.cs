/*
 * Turns rows of a DataTable that describe interface model columns into JSX form-field markup,
 * appending one line at a time to a caller-supplied StringBuilder, and builds the table of hidden
 * columns such markup can use. BuildEditModel handles one of two cases. It either writes visible
 * fields for rows with ShowColumn = 1 or writes hidden text fields for rows with MULTI_SEARCH = 0.
 * For a visible row, the component is chosen from the name suffix, ControlType, FieldExplainField,
 * INTERFACEMODEL_FORMAT, ListType and Required. CombineHideColumns copies the host table's
 * non-visible rows and then adjusts that copy using a related table, returning a new table in the
 * host's schema. Each emitted line is indented through CommonHelper.GetTabChar at a fixed level
 * plus StartIndex, so StartIndex shifts the whole block.
 */
namespace AlsaRen.Common.GeneralMethod;
using System.Data;
using System.Text;

public partial class WebPageCodeHelper
{
    /// <summary>
    /// EveryLineCount sets each visible Col's width as 24 / EveryLineCount in integer division: 3
    /// gives span 8, while 5 gives 4 and leaves 4 columns of the 24 unused. A value of 0 throws
    /// DivideByZeroException on the first visible row whose name does not end in "desc". _ClassName
    /// and ListType are read only for ControlType "1" names ending in PID. The table must contain
    /// every column the chosen branch indexes, or DataTable.Select or the row indexer throws.
    /// </summary>
    public static void BuildEditModel(StringBuilder stringBuilder,
        DataTable _DataTable,
        int EveryLineCount,
        string _ClassName,
        bool ShowColumn = true,
        int ListType = 0,
        int StartIndex = 0)
    {
        // With ShowColumn false the visible filter is never applied, and only the hidden-field
        // branch below runs.
        if (ShowColumn)
        {
            // Rows are sorted by ColumnIndex and then INTERFACEMODEL_ID, which fixes the order of
            // fields in the generated form. Rows whose ShowColumn is null or any value other than
            // 1 are excluded.
            foreach (var dr in _DataTable.Select("ShowColumn = 1", "ColumnIndex,INTERFACEMODEL_ID"))
            {
                // The label keeps only the text before the first ASCII '(' or full-width '（'. For
                // example, "Status(0 off)" becomes "Status". Placeholders and rule messages below
                // use the full, unsplit comment.
                var _comment = dr["INTERFACEMODEL_COMMENT"].ToString().Split('(')[0].Split('（')[0];

                // A name ending in "desc" in any letter case becomes a full-width textarea,
                // whatever its ControlType. It spans all 24 columns rather than the EveryLineCount
                // share.
                if (dr["INTERFACEMODEL_NAME"].ToString().ToLower().EndsWith("desc"))
                {
                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}<Col span={{24}}>");
                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}<ProFormTextArea");
                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}name=\"{dr["INTERFACEMODEL_NAME"]}\"");
                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}label=\"{_comment}\"");
                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}labelCol={{ span: 3 }}");
                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}wrapperCol={{ span: 20 }}");
                    // Only the exact string "1" turns on the placeholder and required rule. Any
                    // other text, or DBNull, which becomes an empty string, leaves the field
                    // optional.
                    if (dr["Required"].ToString() == "1")
                    {
                        stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}placeholder=\"请输入{dr["INTERFACEMODEL_COMMENT"]}\"");
                        stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}rules={{[");
                        stringBuilder.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}{{");
                        stringBuilder.AppendLine($"{CommonHelper.GetTabChar(10 + StartIndex)}required: true,");
                        stringBuilder.AppendLine($"{CommonHelper.GetTabChar(10 + StartIndex)}message: '请输入{dr["INTERFACEMODEL_COMMENT"]}',");
                        stringBuilder.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}}},");
                        stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}]}}");
                    }

                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}/>");
                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}</Col>");
                    // This branch writes its own "/>" and "</Col>". Without the continue, the
                    // shared tail below would append a second pair of closers.
                    continue;
                }

                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}<Col span={{{24 / EveryLineCount}}}>");
                // ControlType is compared as a string. "0" picks date, tree, number or text. "1"
                // picks a select or tree. "2" is always a date picker. "3" is a switch. Anything
                // else, including an empty value, falls to a plain text field.
                switch (dr["ControlType"].ToString())
                {
                    case "0":
                        // Under ControlType "0" the "date" suffix check ignores case, so both
                        // "StartDate" and "startdate" get a date picker. Here the "请选择" wording
                        // replaces "请输入".
                        if (dr["INTERFACEMODEL_NAME"].ToString().ToLower().EndsWith("date"))
                        {
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}<ProFormDatePicker");
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}name=\"{dr["INTERFACEMODEL_NAME"]}\"");
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}label=\"{_comment}\"");
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}width=\"lg\"");
                            if (dr["Required"].ToString() == "1")
                            {
                                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}placeholder=\"请选择{dr["INTERFACEMODEL_COMMENT"]}\"");
                                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}rules={{[");
                                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}{{");
                                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(10 + StartIndex)}required: true,");
                                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(10 + StartIndex)}message: '请选择{dr["INTERFACEMODEL_COMMENT"]}',");
                                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}}},");
                                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}]}}");
                            }
                        }
                        else
                        {
                            // A non-empty FieldExplainField turns the field into a TreeSelect
                            // wrapped in Form.Item. Its treeData refers to a variable named from
                            // the lowercased value plus "Tree", so "Dept" yields deptTree.
                            if (dr["FieldExplainField"].ToString() != "")
                            {
                                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}<Form.Item");
                                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}name=\"{dr["INTERFACEMODEL_NAME"]}\"");
                                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}label=\"{_comment}\"");
                                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}>");
                                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}<TreeSelect");
                                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}placeholder=\"请选择{_comment}\"");
                                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}dropdownStyle={{{{ maxHeight: 300, overflow: 'auto' }}}}");
                                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}treeData={{{dr["FieldExplainField"].ToString().ToLower()}Tree}}");
                                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}allowClear");
                                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}/>");
                                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}</Form.Item>");
                            }
                            else
                            {
                                // INTERFACEMODEL_FORMAT "1" selects a numeric input with width lg.
                                // Every other value, including DBNull, gives a text input. Both
                                // are left open for the shared tail to close.
                                if (dr["INTERFACEMODEL_FORMAT"].ToString() == "1")
                                {
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}<ProFormDigit");
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}width=\"lg\"");
                                }
                                else
                                {
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}<ProFormText");
                                }
                                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}name=\"{dr["INTERFACEMODEL_NAME"]}\"");
                                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}label=\"{_comment}\"");
                                if (dr["Required"].ToString() == "1")
                                {
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}placeholder=\"请输入{dr["INTERFACEMODEL_COMMENT"]}\"");
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}rules={{[");
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}{{");
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(10 + StartIndex)}required: true,");
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(10 + StartIndex)}message: '请输入{dr["INTERFACEMODEL_COMMENT"]}',");
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}}},");
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}]}}");
                                }
                            }
                        }
                        break;
                    case "1":
                        // The ControlType "1" tree case writes the same Form.Item and TreeSelect
                        // block as the one above. It closes its own Form.Item, which is why the
                        // tail skips rows with a FieldExplainField.
                        if (dr["FieldExplainField"].ToString() != "")
                        {
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}<Form.Item");
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}name=\"{dr["INTERFACEMODEL_NAME"]}\"");
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}label=\"{_comment}\"");
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}>");
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}<TreeSelect");
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}placeholder=\"请选择{_comment}\"");
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}dropdownStyle={{{{ maxHeight: 300, overflow: 'auto' }}}}");
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}treeData={{{dr["FieldExplainField"].ToString().ToLower()}Tree}}");
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}allowClear");
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}/>");
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}</Form.Item>");
                        }
                        else
                        {
                            // Unlike the "desc" and "date" checks, this suffix test is
                            // case-sensitive. "ParentPID" matches, but "parentpid" falls through
                            // to the plain select.
                            if (dr["INTERFACEMODEL_NAME"].ToString().EndsWith("PID"))
                            {
                                // With ListType 2 the field picks a node from the class's own
                                // tree. For a _ClassName of "Menu", treeData is menuTree, with
                                // label 'Menu_NAME' and value 'Menu_ID' mapped through fieldNames.
                                if (ListType == 2)
                                {
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}<Form.Item");
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}name=\"{dr["INTERFACEMODEL_NAME"]}\"");
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}label=\"{_comment}\"");
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}>");
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}<TreeSelect");
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}placeholder=\"请选择{_comment}\"");
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}dropdownStyle={{{{ maxHeight: 300, overflow: 'auto' }}}}");
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}treeData={{{_ClassName.ToLower()}Tree}}");
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}fieldNames={{{{");
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(10 + StartIndex)}label: '{_ClassName}_NAME',");
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(10 + StartIndex)}value: '{_ClassName}_ID',");
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(10 + StartIndex)}children: 'children'");
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}}}}}");
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}allowClear");
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}/>");
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}</Form.Item>");
                                }
                                else
                                {
                                    // This select closes itself with "/>", because the tail never
                                    // closes rows whose name ends in PID.
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}<ProFormSelect");
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}name=\"{dr["INTERFACEMODEL_NAME"]}\"");
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}label=\"{_comment}\"");
                                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}/>");
                                }
                            }
                            else
                            {
                                // This select is left open and the tail closes it. No Required
                                // rule is emitted anywhere in ControlType "1".
                                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}<ProFormSelect");
                                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}name=\"{dr["INTERFACEMODEL_NAME"]}\"");
                                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}label=\"{_comment}\"");
                            }
                        }
                        break;
                    case "2":
                        // ControlType "2" always gives a date picker, whatever the name. Its
                        // Required handling matches the date branch of ControlType "0".
                        stringBuilder.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}<ProFormDatePicker");
                        stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}name=\"{dr["INTERFACEMODEL_NAME"]}\"");
                        stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}label=\"{_comment}\"");
                        stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}width=\"lg\"");
                        if (dr["Required"].ToString() == "1")
                        {
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}placeholder=\"请选择{dr["INTERFACEMODEL_COMMENT"]}\"");
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}rules={{[");
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}{{");
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(10 + StartIndex)}required: true,");
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(10 + StartIndex)}message: '请选择{dr["INTERFACEMODEL_COMMENT"]}',");
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}}},");
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}]}}");
                        }
                        break;
                    case "3":
                        // The first line writes a JSX comment into the generated output. The
                        // Switch is then wrapped in Form.Item, and that wrapper is closed here
                        // rather than by the tail.
                        stringBuilder.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}{{/* 当前依赖包动画过渡有问题 临时采用 Form.Item 方式进行Switch交互 */}}");
                        stringBuilder.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}<Form.Item");
                        stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}name=\"{dr["INTERFACEMODEL_NAME"]}\"");
                        stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}label=\"{_comment}\"");
                        stringBuilder.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}>");
                        stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}<Switch");
                        stringBuilder.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}checkedChildren=\"有\"");
                        stringBuilder.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}unCheckedChildren=\"无\"");
                        // The generated expression reads currentRow, so the page receiving this
                        // markup needs a currentRow in scope. With currentRow set, the field's
                        // value is coerced to a boolean. With no currentRow, the switch starts on.
                        stringBuilder.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}defaultChecked={{currentRow ? !!currentRow.{dr["INTERFACEMODEL_NAME"]} : true}}");
                        stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}/>");
                        stringBuilder.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}</Form.Item>");
                        break;
                    default:
                        // Unknown ControlType values produce an open text input, with the same
                        // Required handling as the ControlType "0" text case.
                        stringBuilder.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}<ProFormText");
                        stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}name=\"{dr["INTERFACEMODEL_NAME"]}\"");
                        stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}label=\"{_comment}\"");
                        if (dr["Required"].ToString() == "1")
                        {
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}placeholder=\"请输入{dr["INTERFACEMODEL_COMMENT"]}\"");
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}rules={{[");
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}{{");
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(10 + StartIndex)}required: true,");
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(10 + StartIndex)}message: '请输入{dr["INTERFACEMODEL_COMMENT"]}',");
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}}},");
                            stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}]}}");
                        }

                        break;
                }


                // The tail skips rows with ControlType "3", a non-empty FieldExplainField, or a
                // name ending in PID. Those are the cases where the ControlType "1" and "3"
                // branches write their own closing tag. Every other row gets "/>" here, and every
                // row gets "</Col>". Any branch change that alters which tags close themselves
                // must be matched in this condition.
                if (dr["ControlType"].ToString() != "3" && dr["FieldExplainField"].ToString() == "" &&
                    ! dr["INTERFACEMODEL_NAME"].ToString().EndsWith("PID"))
                    stringBuilder.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}/>");
                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}</Col>");
            }
        }
        else
        {
            // This branch does not look at ShowColumn. Every row with MULTI_SEARCH = 0 becomes a
            // text input inside a Col hidden with display none, so the field exists in the form
            // without being shown. Rows with a null MULTI_SEARCH do not match the filter.
            foreach (var dr in _DataTable.Select("MULTI_SEARCH = 0", "ColumnIndex,INTERFACEMODEL_ID"))
            {
                var _comment = dr["INTERFACEMODEL_COMMENT"].ToString().Split('(')[0].Split('（')[0];
                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}<Col style={{{{ display: 'none' }}}}>");
                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}<ProFormText");
                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}name=\"{dr["INTERFACEMODEL_NAME"]}\"");
                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}label=\"{_comment}\"");
                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}/>");
                stringBuilder.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}</Col>");
            }
        }
    }




    /// <summary>
    /// The method starts from the host rows that are not visible. For each related row marked
    /// visible, it removes the first hidden row with the same INTERFACEMODEL_NAME. For each related
    /// row not marked visible, it adds a reduced row, but only when the host has no row of that
    /// name at all. The result depends on the order of rows in dtRelateEdit.
    /// </summary>
    public static DataTable CombineHideColumns(DataTable dtHostEdit
        , DataTable dtRelateEdit)
    {
        // CopyToDataTable copies the selected rows into a new table with the host's schema, so
        // later removals and additions leave dtHostEdit unchanged. If the host has no non-visible
        // rows, CopyToDataTable throws InvalidOperationException.
        DataTable dtHideEdit = dtHostEdit.Select("ShowColumn is null or ShowColumn <> 1")
            .CopyToDataTable();

        // A null or empty related table returns just the host's non-visible rows.
        if (dtRelateEdit != null && dtRelateEdit.Rows.Count > 0)
            foreach (DataRow dr in dtRelateEdit.Rows)
            {
                if (dr["ShowColumn"].ToString() == "1")
                {
                    // Only the first matching row is removed. If the hidden table holds two rows
                    // named Code, a single visible related row named Code leaves one of them in
                    // place.
                    if (dtHideEdit
                        .Select($"INTERFACEMODEL_NAME = '{dr["INTERFACEMODEL_NAME"]}'")
                        .Length > 0)
                    {
                        var drRemove = dtHideEdit
                            .Select($"INTERFACEMODEL_NAME = '{dr["INTERFACEMODEL_NAME"]}'")[0];
                        dtHideEdit.Rows.Remove(drRemove);
                    }
                }
                else
                {
                    // The lookup is against dtHostEdit, not the hidden table. A host column that
                    // is visible is therefore never added back as hidden, and a column the host
                    // already hides is not duplicated. A related row added earlier can still be
                    // removed later by a visible related row with the same name.
                    if (dtHostEdit
                        .Select($"INTERFACEMODEL_NAME = '{dr["INTERFACEMODEL_NAME"]}'")
                        .Length == 0)
                    {
                        // Only five fields are copied and the rest stay DBNull. Because ShowColumn
                        // stays null on the added row, it still counts as hidden. Because
                        // MULTI_SEARCH is copied, the hidden-field filter in BuildEditModel
                        // applies to it as it does to host rows.
                        var newRow = dtHideEdit.NewRow();

                        newRow["INTERFACEMODEL_ID"] = dr["INTERFACEMODEL_ID"];
                        newRow["INTERFACEMODEL_NAME"] = dr["INTERFACEMODEL_NAME"];
                        newRow["INTERFACEMODEL_COMMENT"] = dr["INTERFACEMODEL_COMMENT"];
                        newRow["MULTI_SEARCH"] = dr["MULTI_SEARCH"];
                        newRow["ColumnIndex"] = dr["ColumnIndex"];

                        dtHideEdit.Rows.Add(newRow);
                    }
                }
            }

        // The returned table is new and owned by the caller, with host-derived rows first and any
        // added related rows after them.
        return dtHideEdit;
    }
}
