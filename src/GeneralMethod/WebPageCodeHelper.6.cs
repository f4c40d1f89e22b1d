using AlsaRen.Common.Config;
using AlsaRen.Common.Model;
using System;
using System.Data;
using System.Linq;
using System.Text;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class WebPageCodeHelper
    {
        /// <summary>
        /// 生成table列表
        /// </summary>
        /// <param name="_Index"></param>
        /// <param name="webPageCodeModel"></param>
        /// <param name="dtGVEModel"></param>
        /// <param name="dtGVEOtherModel"></param>
        /// <param name="dtGridViewExRelate"></param>
        /// <param name="StartIndex"></param>
        public static void BuildProTable(StringBuilder _Index, WebPageCodeModel webPageCodeModel, DataTable dtGVEModel, DataTable dtGVEOtherModel, DataTable dtGridViewExRelate, int StartIndex = 0)
        {
            TreeViewModel treeViewModel = webPageCodeModel.treeViewModel;
            _Index.AppendLine($"{CommonHelper.GetTabChar(3 + StartIndex)}<ProTable<{webPageCodeModel.HostModelName}>");
            _Index.AppendLine($"{CommonHelper.GetTabChar(4 + StartIndex)}rowKey={{(record) => {{");
            _Index.AppendLine($"{CommonHelper.GetTabChar(5 + StartIndex)}return `${{record?.{webPageCodeModel.interfaceNameSpaceModel.DDLUniqueName.Replace(",", "}-${record?.")}}}`");
            _Index.AppendLine($"{CommonHelper.GetTabChar(4 + StartIndex)}}}}}");
            if (string.IsNullOrWhiteSpace(webPageCodeModel.CodeGuid))
                _Index.AppendLine($"{CommonHelper.GetTabChar(4 + StartIndex)}headerTitle=\"{webPageCodeModel.tableLayoutModel.TableTitle}\" // 列表表头");
            else
            {
                _Index.AppendLine($"{CommonHelper.GetTabChar(4 + StartIndex)}headerTitle={{");
                _Index.AppendLine($"{CommonHelper.GetTabChar(5 + StartIndex)}<Tooltip title=\"{webPageCodeModel.CodeGuid}\">{webPageCodeModel.tableLayoutModel.TableTitle}</Tooltip> // 列表表头");
                _Index.AppendLine($"{CommonHelper.GetTabChar(4 + StartIndex)}}}");
            }
            _Index.AppendLine($"{CommonHelper.GetTabChar(4 + StartIndex)}actionRef={{actionRef}}");
            _Index.AppendLine($"{CommonHelper.GetTabChar(4 + StartIndex)}search={{{{ span: 6, labelWidth: 'auto' }}}}");
            if (webPageCodeModel.treeViewModel.InitialSearch == "2")
            {
                _Index.AppendLine($"{CommonHelper.GetTabChar(4 + StartIndex)}manualRequest={{true}} // 是否需要手动触发首次请求, 配置为 true 时不可隐藏搜索表单");
            }
            _Index.AppendLine($"{CommonHelper.GetTabChar(4 + StartIndex)}// 请求数据");
            _Index.AppendLine($"{CommonHelper.GetTabChar(4 + StartIndex)}request={{async (params, sorter) => {{");
            _Index.AppendLine($"{CommonHelper.GetTabChar(5 + StartIndex)}// 排序字段");
            _Index.AppendLine($"{CommonHelper.GetTabChar(5 + StartIndex)}const sortstr = Object.keys(sorter).map(n => {{");
            _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}const value = sorter[n]");
            _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}return value ? `${{n}} ${{value.replace('end', '')}}` : ''");
            _Index.AppendLine($"{CommonHelper.GetTabChar(5 + StartIndex)}}})");
            if (webPageCodeModel.InterfaceType < 2)
            {
                _Index.AppendLine($"{CommonHelper.GetTabChar(5 + StartIndex)}const data = await {webPageCodeModel.interfaceNameSpaceModel.txtInterfaceName}({{");
                if (!string.IsNullOrWhiteSpace(treeViewModel.TreeViewWidth) && !string.IsNullOrWhiteSpace(treeViewModel.SearchParams)) //左侧有树
                {
                    #region //请求参数
                    string paramTab;
                    if (webPageCodeModel.ListType == 2)
                    {
                        paramTab = CommonHelper.GetTabChar(6 + StartIndex);
                        _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}...params,");
                    }
                    else
                    {
                        paramTab = CommonHelper.GetTabChar(7 + StartIndex);
                        _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}searchParameter: {{ ...params,");
                    }
                    if (!string.IsNullOrWhiteSpace(treeViewModel.Province_Code))
                    {
                        _Index.AppendLine($"{paramTab}PROVINCE_CODE: { treeViewModel.Province_Code}, ShowWholePower: true,");
                    }
                    if (treeViewModel.TreeViewType == "2")  //部门节点
                    {
                        //增加可以搜索树参数和父参数维度一致
                        if (string.IsNullOrWhiteSpace(treeViewModel.SearchParentParams) || treeViewModel.SearchParentParams == treeViewModel.SearchParams)
                        {
                            _Index.AppendLine($"{paramTab}{treeViewModel.SearchParams}: selectedId && selectedId.length > 0 ? selectedId[0].split('-')[1] : currenMenu,");
                        }
                        else //子父子多个
                        {
                            _Index.AppendLine($"{paramTab}{treeViewModel.SearchParams}: selectedId && selectedId.length > 0 ? selectedId[0].split('-')[1] : '',");
                            _Index.AppendLine($"{paramTab}{treeViewModel.SearchParentParams}: currenMenu");
                        }
                    }
                    else if (!string.IsNullOrWhiteSpace(treeViewModel.UsedDefinedModeValue))
                    {
                        _Index.AppendLine($"{paramTab}{treeViewModel.SearchParams}: selectedId && selectedId.length > 0 ? selectedId.toString() : null,");
                    }
                    else
                    {
                        _Index.AppendLine($"{paramTab}{treeViewModel.SearchParams}: selectedId || '0',");
                    }
                    #endregion

                    if (webPageCodeModel.ListType == 1)
                    {
                        _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}}},");
                    }
                }
                else
                {
                    if (webPageCodeModel.ListType == 2)
                    {
                        _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}...params,");
                    }
                    else
                    {
                        _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}searchParameter: {{ ...params }},");
                    }
                }

                _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}sortstr: sortstr.length ? sortstr.toString() : \"\",");
                if (!string.IsNullOrWhiteSpace(webPageCodeModel.searchControlModel.DDLsearchKeyValue))
                    _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}keyWord: params.searchKey ? {{ key: \"{webPageCodeModel.searchControlModel.DDLsearchKeyValue}\", value: params.searchKey }} : null, // 关键词查询");
                if (webPageCodeModel.tableLayoutModel.ShowPagination)
                    _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}pagesize: params.pageSize");
                else
                    _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}pagesize: 99999");
                _Index.AppendLine($"{CommonHelper.GetTabChar(5 + StartIndex)}}});");
            }
            else //高级查询版
            {
                _Index.AppendLine($"{CommonHelper.GetTabChar(5 + StartIndex)}const searchWholeParams = {{");
                _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}...params,");
                #region //带树则多加树参数
                if (!string.IsNullOrWhiteSpace(webPageCodeModel.treeViewModel.TreeViewWidth) && !string.IsNullOrWhiteSpace(webPageCodeModel.treeViewModel.SearchParams)) //带树则多加树参数
                {
                    if (!string.IsNullOrWhiteSpace(webPageCodeModel.treeViewModel.Province_Code))
                    {
                        _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}PROVINCE_CODE: { webPageCodeModel.treeViewModel.Province_Code}, ShowWholePower: true,");
                    }
                    if (webPageCodeModel.treeViewModel.TreeViewType == "2")  //部门节点
                    {
                        //增加可以搜索树参数和父参数维度一致
                        if (webPageCodeModel.treeViewModel.SearchParentParams == webPageCodeModel.treeViewModel.SearchParams)
                        {
                            _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}{webPageCodeModel.treeViewModel.SearchParams}: selectedId && selectedId.length > 0 ? selectedId[0].split('-')[1] : currenMenu,");
                        }
                        else //子父子多个
                        {
                            _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}{webPageCodeModel.treeViewModel.SearchParams}: selectedId && selectedId.length > 0 ? selectedId[0].split('-')[1] : '',");
                            _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}{webPageCodeModel.treeViewModel.SearchParentParams}: currenMenu");
                        }
                    }
                    else if (!string.IsNullOrWhiteSpace(webPageCodeModel.treeViewModel.UsedDefinedModeValue))
                    {
                        _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}{webPageCodeModel.treeViewModel.SearchParams}: selectedId && selectedId.length > 0 ? selectedId.toString() : null,");
                    }
                    else
                    {
                        _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}{webPageCodeModel.treeViewModel.SearchParams}: selectedId || '0',");
                    }
                }
                #endregion
                if (!string.IsNullOrWhiteSpace(webPageCodeModel.searchControlModel.DDLsearchKeyValue))
                    _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}keyWord: params.searchKey ? {{ key: \"{webPageCodeModel.searchControlModel.DDLsearchKeyValue}\", value: params.searchKey }} : null, // 关键词查询");
                if (webPageCodeModel.tableLayoutModel.ShowPagination)
                {
                    _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}PageIndex: params.current,");
                    _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}PageSize: params.pageSize,");
                }
                else
                    _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}PageSize: 99999,");
                string interfaceParams = webPageCodeModel.interfaceNameSpaceModel.txtParamsName;
                _Index.AppendLine($"{CommonHelper.GetTabChar(5+ StartIndex)}}}{(string.IsNullOrWhiteSpace(interfaceParams) ? "" : $" as {interfaceParams}")};");
                _Index.AppendLine($"{CommonHelper.GetTabChar(5 + StartIndex)}if (sortstr.length) {{");
                _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}searchWholeParams.SortStr = sortstr.toString()");
                _Index.AppendLine($"{CommonHelper.GetTabChar(5 + StartIndex)}}}");
                _Index.AppendLine($"{CommonHelper.GetTabChar(5 + StartIndex)}const data = await {webPageCodeModel.interfaceNameSpaceModel.txtInterfaceName}(searchWholeParams)");
                _Index.AppendLine($"{CommonHelper.GetTabChar(5 + StartIndex)}setSearchParams(searchWholeParams);");
            }
            if (webPageCodeModel.tableLayoutModel.ShowExportExcel)
                _Index.AppendLine($"{CommonHelper.GetTabChar(5 + StartIndex)}setReqDetailList(data.data);");

            if (webPageCodeModel.tableLayoutModel.ShowPrint)
                _Index.AppendLine($"{CommonHelper.GetTabChar(5 + StartIndex)}setPrintOut(undefined);");


            if (webPageCodeModel.ListType == 2)
            {
                _Index.AppendLine($"{CommonHelper.GetTabChar(5 + StartIndex)}set{webPageCodeModel.HostClassName}Tree(data);");
                _Index.AppendLine($"{CommonHelper.GetTabChar(5 + StartIndex)}return {{ data, success: true }};");
            }
            else
            {
                _Index.AppendLine($"{CommonHelper.GetTabChar(5 + StartIndex)}return data;");
            }
            _Index.AppendLine($"{CommonHelper.GetTabChar(4 + StartIndex)}}}}}");
            _Index.AppendLine($"{CommonHelper.GetTabChar(4 + StartIndex)}columns={{columns}}");
            _Index.AppendLine($"{CommonHelper.GetTabChar(4 + StartIndex)}toolbar={{{{");
            _Index.AppendLine($"{CommonHelper.GetTabChar(5 + StartIndex)}actions: [");
            if (!string.IsNullOrWhiteSpace(webPageCodeModel.tableLayoutModel.TableToolBar))
                _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}<Typography.Text type=\"secondary\">{webPageCodeModel.tableLayoutModel.TableToolBar}</Typography.Text>,");
            if (webPageCodeModel.tableLayoutModel.ShowPrint)
            {
                _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}// 打印按钮");
                _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}<ReactToPrint");
                _Index.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}trigger={{() => (");
                _Index.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}<Button key=\"printout\" type=\"default\">");
                _Index.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}打印");
                _Index.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}</Button>");
                _Index.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)})}}");
                _Index.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}content={{() => {{");
                _Index.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}if (printOut) {{");
                _Index.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}const content: HTMLElement | Node | undefined = printOut?.getElementsByClassName('ant-card-body')[0]");
                _Index.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}const extra: HTMLElement | Node | undefined = printOut?.getElementsByClassName('ant-pro-table-extra')[0]");
                _Index.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}const [start, end] = formRef.current?.getFieldValue('search_date');");
                _Index.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}const innerText = `统计时间：${{moment(start).format('YYYY/MM/DD')}}-${{moment(end).format('YYYY/MM/DD')}}`;");
                _Index.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}const ele = printOutBody([extra ? extra.cloneNode(true) : '', content ? content.cloneNode(true) : ''], innerText);");
                _Index.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}return ele");
                _Index.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}}}");
                _Index.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}return ''");
                _Index.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}}}}}");
                _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}/>,");
            }

            if (webPageCodeModel.tableLayoutModel.ShowExportExcel)
            {
                _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}// 导出Excel按钮");
                _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}<Button");
                _Index.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}key=\"new\"");
                _Index.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}type=\"primary\"");
                _Index.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}onClick={{async () => {{");
                _Index.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}const success = await exportExcel(");
                _Index.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}columns.filter(n => !n.hideInTable && n.dataIndex !== 'option'),");
                _Index.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}reqDetailList || [],");
                _Index.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}`{(string.IsNullOrWhiteSpace(webPageCodeModel.tableLayoutModel.ExcelTitle) ? webPageCodeModel.tableLayoutModel.TableTitle : webPageCodeModel.tableLayoutModel.ExcelTitle)}_${{moment().format('YYYY/MM/DD')}}`,");
                _Index.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)});");

                _Index.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}if (success.message !== 'ok') {{");
                _Index.AppendLine($"{CommonHelper.GetTabChar(9 + StartIndex)}message.info({{ content: success.message }});");
                _Index.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}}}");

                _Index.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}}}}}");
                _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}>");
                _Index.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}导出excel");
                _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}</Button>,");
            }

            if (!string.IsNullOrWhiteSpace(webPageCodeModel.tableLayoutModel.BtnNameToolBar))
            {
                _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}// 新增按钮");
                _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}<Button");
                _Index.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}key=\"new\"");
                _Index.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}icon={{<PlusOutlined />}}");
                _Index.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}type=\"primary\"");
                _Index.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}onClick={{() => {{");
                _Index.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}handleModalVisible(true);");
                _Index.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}}}}}");
                _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}>");
                _Index.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}{webPageCodeModel.tableLayoutModel.BtnNameToolBar}");
                _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}</Button>,");
            }

            _Index.AppendLine($"{CommonHelper.GetTabChar(5 + StartIndex)}],");
            _Index.AppendLine($"{CommonHelper.GetTabChar(4 + StartIndex)}}}}}");
            if (!webPageCodeModel.tableLayoutModel.ShowOptions)
                _Index.AppendLine($"{CommonHelper.GetTabChar(4 + StartIndex)}options={{false}} // 隐藏刷新组件");
            if (webPageCodeModel.webChartModel != null && (!string.IsNullOrWhiteSpace(webPageCodeModel.webChartModel.FChartValue) || !string.IsNullOrWhiteSpace(webPageCodeModel.webChartModel.SChartValue) || !string.IsNullOrWhiteSpace(webPageCodeModel.webChartModel.TChartValue)) || !string.IsNullOrWhiteSpace(webPageCodeModel.tableLayoutModel.SummaryTitle))
            {
                int ChartCount = 0;
                if (webPageCodeModel.webChartModel != null)
                {
                    if (!string.IsNullOrWhiteSpace(webPageCodeModel.webChartModel.FChartValue))
                        ChartCount = ChartCount + 1;
                    if (!string.IsNullOrWhiteSpace(webPageCodeModel.webChartModel.SChartValue))
                        ChartCount = ChartCount + 1;
                    if (!string.IsNullOrWhiteSpace(webPageCodeModel.webChartModel.TChartValue))
                        ChartCount = ChartCount + 1;
                }
                if (ChartCount > 0 && string.IsNullOrWhiteSpace(webPageCodeModel.tableLayoutModel.SummaryTitle))
                {
                    _Index.AppendLine($"{CommonHelper.GetTabChar(4 + StartIndex)}tableExtraRender={{() =>");
                    BuildIndexChart(_Index, webPageCodeModel, ChartCount, StartIndex);
                    _Index.AppendLine($"{CommonHelper.GetTabChar(4 + StartIndex)}}}");
                }
                else if (!string.IsNullOrWhiteSpace(webPageCodeModel.tableLayoutModel.SummaryTitle))
                {
                    string SummaryParamsStr = ""; string SummaryStr = ""; string TotalValueStr = "";
                    string DescriptionsStr = "";
                    if (dtGVEModel != null && dtGVEModel.Rows.Count > 0)
                    {
                        GetSummaryData(dtGVEModel, ref SummaryParamsStr, ref SummaryStr, ref TotalValueStr, ref DescriptionsStr, StartIndex);
                    }
                    if (dtGVEOtherModel != null && dtGVEOtherModel.Rows.Count > 0)
                    {
                        GetSummaryData(dtGVEOtherModel, ref SummaryParamsStr, ref SummaryStr, ref TotalValueStr, ref DescriptionsStr, StartIndex);
                    }
                    if (dtGridViewExRelate != null && dtGridViewExRelate.Rows.Count > 0)
                    {
                        GetSummaryData(dtGridViewExRelate, ref SummaryParamsStr, ref SummaryStr, ref TotalValueStr, ref DescriptionsStr, StartIndex);
                    }
                    _Index.AppendLine($"{CommonHelper.GetTabChar(4 + StartIndex)}tableExtraRender={{(_, data) => {{");
                    _Index.AppendLine($"{CommonHelper.GetTabChar(5 + StartIndex)}if (data && data.length > 0) {{");
                    _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}const reduceData = data.reduce((p: {{");
                    _Index.AppendLine($"{SummaryParamsStr}");
                    _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}}}, currentValue: {webPageCodeModel.HostModelName}) => {{");
                    _Index.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}const previousValue = {{ ...p }}");
                    _Index.AppendLine($"{SummaryStr}");
                    _Index.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}return previousValue");
                    _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}}}, {{");
                    _Index.AppendLine($"{TotalValueStr}");
                    _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}}});");
                    _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}return <div style={{{{ paddingLeft: 24 }}}}>");
                    if (ChartCount > 0)
                    {
                        _Index.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}<Descriptions column={{1}} className=\"commity-sale-description\"");
                        _Index.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}contentStyle={{{{ fontSize: 14, color: \"#00000073\" }}}} labelStyle={{{{ color: \"#00000073\" }}}}");
                        _Index.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}>");
                        BuildIndexChart(_Index, webPageCodeModel, ChartCount, 3 + StartIndex);
                        _Index.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}</Descriptions>");
                    }
                    _Index.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}<Descriptions");
                    _Index.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}title={{<Text type=\"success\" style={{{{ color: \"#1890ff\", fontSize: 14 }}}}>{webPageCodeModel.tableLayoutModel.SummaryTitle}</Text>}} size=\"small\"");
                    _Index.AppendLine($"{CommonHelper.GetTabChar(8 + StartIndex)}className=\"commity-sale-description\" column={{5}} contentStyle={{{{ fontWeight: \"bolder\" }}}} labelStyle={{{{ color: \"#00000073\" }}}}>");
                    _Index.AppendLine($"{DescriptionsStr}");
                    _Index.AppendLine($"{CommonHelper.GetTabChar(7 + StartIndex)}</Descriptions>");
                    _Index.AppendLine($"{CommonHelper.GetTabChar(6 + StartIndex)}</div>");
                    _Index.AppendLine($"{CommonHelper.GetTabChar(5 + StartIndex)}}}");
                    _Index.AppendLine($"{CommonHelper.GetTabChar(5 + StartIndex)}return <></>");
                    _Index.AppendLine($"{CommonHelper.GetTabChar(4 + StartIndex)}}}}}");
                }
            }
            if (webPageCodeModel.tableLayoutModel.ShowPagination)
                _Index.AppendLine($"{CommonHelper.GetTabChar(4 + StartIndex)}pagination={{{{ defaultPageSize: 10 }}}}");
            else
                _Index.AppendLine($"{CommonHelper.GetTabChar(4 + StartIndex)}pagination={{false}} // 隐藏分页组件");
            _Index.AppendLine($"{CommonHelper.GetTabChar(3 + StartIndex)}/>");
        }

        /// <summary>
        /// 设置统计属性json
        /// </summary>
        /// <param name="dtResponseModel"></param>
        /// <param name="SummaryParamsStr"></param>
        /// <param name="SummaryStr"></param>
        /// <param name="TotalValueStr"></param>
        /// <param name="DescriptionsStr"></param>
        /// <param name="StartIndex"></param>
        public static void GetSummaryData(DataTable dtResponseModel, ref string SummaryParamsStr, ref string SummaryStr, ref string TotalValueStr, ref string DescriptionsStr, int StartIndex = 0)
        {
            foreach (DataRow dr in dtResponseModel.Select("DataSummary > 0", "ColumnIndex"))
            {
                SummaryParamsStr += $"{(SummaryParamsStr == "" ? CommonHelper.GetTabChar(7 + StartIndex) : $" ,{(SummaryParamsStr.Split(',').Length % 4 == 0 ? ($"\r\n{CommonHelper.GetTabChar(7 + StartIndex)}") : "")}")}{dr["INTERFACEMODEL_NAME"]?.ToString()}_Total: number";

                TotalValueStr += $"{(TotalValueStr == "" ? CommonHelper.GetTabChar(7 + StartIndex) : $" ,{(TotalValueStr.Split(',').Length % 4 == 0 ? ($"\r\n{CommonHelper.GetTabChar(7 + StartIndex)}") : "")}")}{dr["INTERFACEMODEL_NAME"]?.ToString()}_Total: 0";

                SummaryStr += $"{(SummaryStr == "" ? "" : "\r\n")}{CommonHelper.GetTabChar(7 + StartIndex)}";

                if (dr["DataSummary"].ToString() == "1")//求和字段要相加
                {
                    SummaryStr += $"previousValue.{dr["INTERFACEMODEL_NAME"]?.ToString()}_Total = numeral(numeral(previousValue.{dr["INTERFACEMODEL_NAME"]?.ToString()}_Total +\r\n{CommonHelper.GetTabChar(8 + StartIndex)}(currentValue.{dr["INTERFACEMODEL_NAME"]?.ToString()} || 0)).format('0.00')).value() || 0";

                }
                else
                {
                    SummaryStr += $"previousValue.{dr["INTERFACEMODEL_NAME"]?.ToString()}_Total += 1";
                }

                DescriptionsStr += $"{(DescriptionsStr == "" ? "" : "\r\n")}{CommonHelper.GetTabChar(8 + StartIndex)}";
                if (dr["DataSummary"].ToString() == "1")//求和字段要相加
                {
                    DescriptionsStr += $"<Descriptions.Item label=\"{dr["INTERFACEMODEL_COMMENT"]?.ToString()}\">¥{{numeral(reduceData.{dr["INTERFACEMODEL_NAME"]?.ToString()}_Total).value()}}</Descriptions.Item>";

                }
                else
                {
                    DescriptionsStr += $"<Descriptions.Item label=\"数据总数\">{{numeral(reduceData.{dr["INTERFACEMODEL_NAME"]?.ToString()}_Total).value()}}</Descriptions.Item>";
                }
            }
        }
    }
}
