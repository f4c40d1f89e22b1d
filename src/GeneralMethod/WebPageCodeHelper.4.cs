using AlsaRen.Common.Model;
using System;
using System.Text;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class WebPageCodeHelper
    {

        public static void BuildTreeAndProTable(StringBuilder stringBuilder,WebPageCodeModel webPageCodeModel, string ProTableCode,int StartIndex = 0)
        {
            var TreeViewType = webPageCodeModel.treeViewModel.TreeViewType;
            var UsedDefinedModeValue = webPageCodeModel.treeViewModel.UsedDefinedModeValue;
            var DataMode = webPageCodeModel.treeViewModel.DataMode;
            var TreeViewWidth = webPageCodeModel.treeViewModel.TreeViewWidth.Trim();
            var SelectFresh = webPageCodeModel.treeViewModel.SelectFresh=="1"?true: false;
            stringBuilder.AppendLine(CommonHelper.GetTabChar(3 + StartIndex) + "<ProCard split=\"vertical\" style={{ backgroundColor: '#fff' }}>");
            stringBuilder.AppendLine(CommonHelper.GetTabChar(4 + StartIndex) + "<ProCard");
            stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + $"className=\"pageTable-leftnav\"");
            stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + $"bodyStyle={{{{ padding: 0, paddingTop: 20, paddingLeft: 20 }}}}");
            if (!string.IsNullOrWhiteSpace(UsedDefinedModeValue))
            {
                stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + $"headStyle={{{{ paddingRight: 10, paddingLeft: 20 }}}}");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + $"extra={{<>");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"{{!collapsible && <Tooltip title=\"更新类别\">");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + $"<Button type=\"text\" size='small'><DiffTwoTone style={{{{fontSize:16}}}} onClick={{() => {{ handleCategoryVisible(true) }}}} /></Button>");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"</Tooltip>}}");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"<Button type=\"text\" size='small'><MenuFoldOutlined onClick={{() => {{ setCollapsible(!collapsible) }}}} /></Button>");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + $"</>}}");
            }
            else
            {
                stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + $"extra={{<MenuFoldOutlined onClick={{() => {{ setCollapsible(!collapsible) }}}} />}}");
            }
            
            stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + $"colSpan={{!collapsible ? \"{TreeViewWidth}\" : \"60px\"}}");
            if (!string.IsNullOrWhiteSpace(UsedDefinedModeValue))
            {
                stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + $"title={{!collapsible ? \"可筛选类别\" : \"\"}}");
            }
            else
            {
                switch (DataMode)
                {
                    case "1000":
                    case "1100":
                        stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + $"title={{!collapsible ? \"请选择服务区\" : \"\"}}");
                        break;

                    case "1200":
                    case "1400":
                        stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + $"title={{!collapsible ? \"请选择门店\" : \"\"}}");
                        break;

                    case "2000":
                        stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + $"title={{!collapsible ? \"请选择经营业态\" : \"\"}}");
                        break;

                    case "1300":
                        stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + $"title={{!collapsible ? \"请选择业主单位\" : \"\"}}");
                        break;

                    case "3000":
                        stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + $"title={{!collapsible ? \"请选择商品类别\" : \"\"}}");
                        break;

                    case "3100":
                        stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + $"title={{!collapsible ? \"请选择商品自定义类别\" : \"\"}}");
                        break;

                    default:
                        break;
                }
            }
           
            stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + $"headerBordered");
            stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + $"collapsed={{collapsible}}");
            stringBuilder.AppendLine(CommonHelper.GetTabChar(4 + StartIndex) + $">");

            if (TreeViewType == "2")
            {
                stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + "{!treeLoading && <Menu");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"mode=\"inline\"");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"style={{{{ height: 610, overflowY: 'auto', overflowX: 'hidden' }}}}");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"selectedKeys={{selectedId}}");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"onSelect={{(item) => {{");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + $"loadSelectedId(item)");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"}}}}");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + $">");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"{{getMenuDom(treeView, loadSelectedId)}}");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + "</Menu>}");
            }
            else
            {
                stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + "{treeView && treeView.length > 0 ? <Tree");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"checkable");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"treeData={{!treeLoading ? [{{");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + $"label: '全部',");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + $"value: 0,");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + $"key: '0-0',");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + $"children: treeView");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"}}] : []}}");

                stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"fieldNames={{{{");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + $"title: \"label\",");
                if (!string.IsNullOrWhiteSpace(UsedDefinedModeValue))
                {
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + $"key: \"value\"");
                }
                else
                {
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + $"key: \"key\"");
                }
                stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"}}}}");
                stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"blockNode");
                if (!string.IsNullOrWhiteSpace(UsedDefinedModeValue))
                {
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"defaultExpandedKeys={{[0]}}");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"onCheck={{(checkedKeys: React.Key[] | any) => {{");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + $"setSelectedId(checkedKeys)");
                    if (SelectFresh)
                    {
                        stringBuilder.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + $"actionRef?.current?.reload()");
                    }
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + $"return checkedKeys");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"}}}}");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + $"/> :");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"(!treeLoading && <Alert message={{<>没有类别，马上去<a onClick={{() =>");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + $"handleCategoryVisible(true)");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"}}>设置</a></>}} banner />)}}");
                }
                else
                {
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"defaultExpandedKeys={{['0-0']}}");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"onCheck={{(checkedKeys: React.Key[] | any, info) => {{");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + $"const selectedIds = info.checkedNodes.filter(n => n?.type === 1)");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + $"setSelectedId(selectedIds.map(n => n?.value)?.toString() || '')");
                    if (SelectFresh)
                    {
                        stringBuilder.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + $"actionRef?.current?.reload()");
                    }
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"}}}}");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"// switcherIcon={{<PlusOutlined />}}");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + $"/> : ''}}");
                }
                
            }
            stringBuilder.AppendLine(CommonHelper.GetTabChar(4 + StartIndex) + $"</ProCard>");

            stringBuilder.AppendLine(CommonHelper.GetTabChar(4 + StartIndex) + $"<ProCard bodyStyle={{{{ paddingTop: 0, paddingBottom: 0, paddingRight: 0 }}}}>");
            stringBuilder.AppendLine(ProTableCode);
            stringBuilder.AppendLine(CommonHelper.GetTabChar(4 + StartIndex) + $"</ProCard>");
            stringBuilder.AppendLine(CommonHelper.GetTabChar(3 + StartIndex) + $"</ProCard>");
        }

        public static void BuildDateSearchControl(StringBuilder stringBuilder, string DateFormat, string DefaultDateValue="",int StartIndex=3)
        {
            switch (DateFormat)
            {
                case "0"://日期
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(0 + StartIndex) + $"valueType: 'dateTime',");
                    CommonHelper.SetDateInitialValue(stringBuilder, DefaultDateValue, "YYYY-MM-DD", false);

                    break;
                case "1":
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(0 + StartIndex) + $"valueType: 'date',");
                    CommonHelper.SetDateInitialValue(stringBuilder, DefaultDateValue, "YYYY-MM-DD", false);

                    break;
                case "2":
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(0 + StartIndex) + $"valueType: 'dateMonth',");
                    CommonHelper.SetDateInitialValue(stringBuilder, DefaultDateValue, "YYYY-MM", false);

                    break;
                case "3":
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(0 + StartIndex) + $"valueType: 'dateYear',");
                    CommonHelper.SetDateInitialValue(stringBuilder, DefaultDateValue, "YYYY", false);

                    break;
                default:
                    break;
            }
        }

        public static void BuildDateSearchControl(StringBuilder stringBuilder, string DateFormat, string StartDateValue, string EndDateValue, string DefaultDateValue, int StartIndex = 0)
        {
            stringBuilder.AppendLine(CommonHelper.GetTabChar(2 + StartIndex) + $"{{");

            switch (DateFormat)
            {
                case "0"://日期
                case "1"://日期
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3 + StartIndex) + $"title: '查询时间',");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3 + StartIndex) + $"dataIndex: 'search_date',");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3 + StartIndex) + $"valueType: '{(DateFormat == "3" ? "dateTime" : "date")}Range',");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3 + StartIndex) + $"hideInTable: true,");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3 + StartIndex) + $"hideInDescriptions: true,");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3 + StartIndex) + $"search: {{");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(4 + StartIndex) + $"transform: (value) => {{");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + $"return {{");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"{StartDateValue}: value[0],");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"{EndDateValue}: value[1],");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + $"}};");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(4 + StartIndex) + $"}},");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3 + StartIndex) + $"}},");
                    CommonHelper.SetDateInitialValue(stringBuilder, DefaultDateValue, "YYYY-MM-DD", true);

                    break;
                case "2":
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3 + StartIndex) + $"title: '查询月份',");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3 + StartIndex) + $"dataIndex: 'search_months',");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3 + StartIndex) + $"valueType: 'dateRange',");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3 + StartIndex) + $"hideInTable: true,");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3 + StartIndex) + $"hideInDescriptions: true,");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3 + StartIndex) + $"search: {{");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(4 + StartIndex) + $"transform: (value) => {{");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + $"return {{");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"// format中的格式决定入参内容");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"{StartDateValue}: moment(value[0]).startOf(\"month\").format('YYYY-MM-DD'),");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"{EndDateValue}: moment(value[1]).endOf(\"month\").format('YYYY-MM-DD'),");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + $"}};");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(4 + StartIndex) + $"}},");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3 + StartIndex) + $"}},");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3 + StartIndex) + $"fieldProps: {{");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(4 + StartIndex) + $"picker: \"month\",");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(4 + StartIndex) + $"format: 'YYYY-MM',");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(0 + StartIndex) + $"}},");
                    CommonHelper.SetDateInitialValue(stringBuilder, DefaultDateValue, "YYYY-MM", true);

                    break;
                case "3":
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3 + StartIndex) + $"title: '查询年份',");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3 + StartIndex) + $"dataIndex: 'search_years',");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3 + StartIndex) + $"valueType: 'dateRange',");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3 + StartIndex) + $"hideInTable: true,");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3 + StartIndex) + $"hideInDescriptions: true,");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3 + StartIndex) + $"search: {{");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(4 + StartIndex) + $"transform: (value) => {{");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + $"return {{");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"// format中的格式决定入参内容");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"{StartDateValue}: moment(value[0]).startOf(\"year\").format('YYYY-MM-DD'),");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + $"{EndDateValue}: moment(value[1]).endOf(\"year\").format('YYYY-MM-DD'),");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + $"}};");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(4 + StartIndex) + $"}},");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3 + StartIndex) + $"}},");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3 + StartIndex) + $"fieldProps: {{");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(4 + StartIndex) + $"picker: \"year\",");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(4 + StartIndex) + $"format: 'YYYY',");
                    stringBuilder.AppendLine(CommonHelper.GetTabChar(3 + StartIndex) + $"}},");
                    CommonHelper.SetDateInitialValue(stringBuilder, DefaultDateValue, "YYYY", true);

                    break;
                default:
                    break;
            }
            stringBuilder.AppendLine(CommonHelper.GetTabChar(2 + StartIndex) + $"}},");
        }
    }
}
