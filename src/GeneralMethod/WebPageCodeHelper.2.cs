/*
 * Builds the full TypeScript/React source of a list page as text, appending every line to one
 * StringBuilder in the order the generated module needs. The output runs from imports, through
 * module-level delete/save and attachment helpers, to the component with its state hooks and
 * column arrays. It then writes the JSX for the table, detail drawer, edit modal and category
 * modal, and ends with the connect export. Column and editor settings arrive as JSON strings on
 * WebPageCodeModel and become DataTables once at the start; they are then passed to the partial
 * class's Build* helpers, which write into the same builder. Flags on the model decide which
 * blocks appear, and blocks written far apart must agree, because generated code calls names an
 * earlier block declared.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Text;
using System.Data;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 生成网页代码的方法
    /// </summary>
    public partial class WebPageCodeHelper
    {

        /// <summary>
        /// 构建Index网页的逻辑
        /// </summary>
        /// <param name="webPageCodeModel">生成页面代码的对象</param>
        /// <returns></returns>
        public static StringBuilder GetIndex(WebPageCodeModel webPageCodeModel, System.Data.DataTable dtInterfaceParams)
        {
            // Single accumulator for the whole generated module. Every helper called below appends
            // to it, and it is returned at the end, so the order of calls is the order of lines in
            // the output.
            StringBuilder t_tp_dashboard = new StringBuilder();
            // treeViewModel and tableLayoutModel are read directly later (TreeViewWidth,
            // SummaryTitle), so the method expects both to be set; webChartModel is tested for
            // null before use.
            TreeViewModel treeViewModel = webPageCodeModel.treeViewModel;
            TableLayoutModel tableLayoutModel = webPageCodeModel.tableLayoutModel;
            WebChartModel webChartModel = webPageCodeModel.webChartModel;
            // Each settings table stays null when its JSON string is null, empty or whitespace.
            // Later blocks test for null or row count before reading these tables, and helpers
            // receive the null as it is.
            DataTable dtListColumnModel = null; // ListView的设置
            if (!string.IsNullOrWhiteSpace(webPageCodeModel.dtGVEModel))
            {
                // Newtonsoft turns a JSON array of row objects into a DataTable whose columns come
                // from the property names. The column names used in the filters below (ShowColumn,
                // FieldExplainField, INTERFACEMODEL_COMMENT) must therefore exist in this JSON.
                dtListColumnModel = JsonConvert.DeserializeObject<System.Data.DataTable>(webPageCodeModel.dtGVEModel);
            }
            // Second list configuration, passed only to BuildProTable alongside the main list
            // settings.
            DataTable dtOtherListColumnModel = null; // ListView的设置
            if (!string.IsNullOrWhiteSpace(webPageCodeModel.dtGVEOtherModel))
            {
                dtOtherListColumnModel = JsonConvert.DeserializeObject<System.Data.DataTable>(webPageCodeModel.dtGVEOtherModel);
            }
            // Editor settings drive both the enum declarations inside the component and the fields
            // written into the edit modal.
            DataTable dtEditColumnModel = null;// Editor的设置
            if (!string.IsNullOrWhiteSpace(webPageCodeModel.dtEditor))
            {
                dtEditColumnModel = JsonConvert.DeserializeObject<System.Data.DataTable>(webPageCodeModel.dtEditor);
            }
            // Both related-table settings stay null when relateInterfaceModel is null or its JSON
            // is blank. The editor table is only read behind a null test or the related-interface
            // check, while BuildProTable receives the sub-table list settings even when they are
            // null.
            DataTable dtViewEditColumnModel = null; // 查看详情的设置
            DataTable dtSubTablelListColumns = null; // 子表界面的ListVIew

            if (webPageCodeModel.relateInterfaceModel != null)
            {
                if (!string.IsNullOrWhiteSpace(webPageCodeModel.relateInterfaceModel.dtGridViewExRelate))
                {
                    dtSubTablelListColumns = JsonConvert.DeserializeObject<System.Data.DataTable>(webPageCodeModel.relateInterfaceModel.dtGridViewExRelate);
                }
                if (!string.IsNullOrWhiteSpace(webPageCodeModel.relateInterfaceModel.dtRelateEditorTable))
                {
                    dtViewEditColumnModel = JsonConvert.DeserializeObject<System.Data.DataTable>(webPageCodeModel.relateInterfaceModel.dtRelateEditorTable);
                }
            }
            // IndexPageImport writes the base imports first. The chart imports that follow must
            // come before the blank separator line so the import block stays contiguous.
            IndexPageImport(t_tp_dashboard, webPageCodeModel);
            // One import per non-blank chart value. For example, only FChartValue and TChartValue
            // set gives two import lines and no SChart import.
            if (webChartModel != null)
            {
                if (!string.IsNullOrWhiteSpace(webChartModel.FChartValue))
                {
                    t_tp_dashboard.AppendLine("import FChart from './components/FChart';");
                }
                if (!string.IsNullOrWhiteSpace(webChartModel.SChartValue))
                {
                    t_tp_dashboard.AppendLine("import SChart from './components/SChart';");
                }
                if (!string.IsNullOrWhiteSpace(webChartModel.TChartValue))
                {
                    t_tp_dashboard.AppendLine("import TChart from './components/TChart';");
                }
            }
            t_tp_dashboard.AppendLine("");
            // The Text alias exists in the generated module only when SummaryTitle is non-blank,
            // so any generated code using Text has to be gated on the same value.
            if (!string.IsNullOrWhiteSpace(tableLayoutModel.SummaryTitle))
            {
                t_tp_dashboard.AppendLine("const { Text } = Typography;");
                t_tp_dashboard.AppendLine("");
            }

            // 如果是唯一键，默认有删除
            if (webPageCodeModel.InterfaceType == 0)
            {
                // The delete handler's parameter and service call derive from the lower-cased host
                // class. With HostClassName "User" this writes "const handelDelete = async
                // (userid: number) => {" and calls "deluser(userid)", so the imported service must
                // expose a function with exactly that lower-cased name.
                t_tp_dashboard.AppendLine("const handelDelete = async (" + webPageCodeModel.HostClassName.ToLower() + "id: number) => {");
                // The loading message is closed on both the normal path and the catch path, so a
                // thrown request does not leave the spinner showing.
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "const hide = message.loading('正在删除...');");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "try {");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(2) + "const result = await del" + webPageCodeModel.HostClassName.ToLower() + "(" + webPageCodeModel.HostClassName.ToLower() + "id);");
                t_tp_dashboard.AppendLine("");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(2) + "hide();");
                // Only Result_Code 100 counts as success in the generated calls; every other code
                // makes the function return false to its caller.
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(2) + "if (result.Result_Code !== 100) {");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(3) + "message.error(`${result.Result_Code !== 100}:删除失败`);");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(3) + "return false;");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(2) + "}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(2) + "message.success('删除成功！');");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(2) + "return true;");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "} catch (error) {");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(2) + "hide();");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(2) + "message.error('删除失败');");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(2) + "return false;");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "}");
                t_tp_dashboard.AppendLine("};");
                t_tp_dashboard.AppendLine("");

                // 如果有子表，需要构造一个方法
                if (webPageCodeModel.relateInterfaceModel != null)
                {
                    // With a related table, saving is two calls in sequence: the host record
                    // first, then the related record carrying the host key taken from the first
                    // response.
                    t_tp_dashboard.AppendLine("const handleAddUpdate = async (fields: " + webPageCodeModel.HostModelName + " & " + webPageCodeModel.relateInterfaceModel.RelateModelName + " & any) => {");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "const hide = message.loading('正在提交...');");
                    t_tp_dashboard.AppendLine("");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "const result = await update" + webPageCodeModel.HostClassName.ToLower() + "(fields);");
                    t_tp_dashboard.AppendLine("");
                    // If the host save fails, the function returns false before the related save
                    // is attempted, so no child row is written without its host.
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "if (result.Result_Code !== 100) {");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(2) + "message.error(`${result.Result_Desc}` || `${result.Result_Code}:提交失败`);");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(2) + "return false;");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "}");
                    t_tp_dashboard.AppendLine("");
                    // The related save spreads all form fields and overwrites the link field with
                    // the key the first call returned. With RelateField "MAIN_ID" and HostField
                    // "ID" this writes "{ ...fields, MAIN_ID: result.Result_Data.ID }", so a new
                    // host record's key reaches the child row.
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "const subResult = await update" + webPageCodeModel.relateInterfaceModel.RelateClassName.ToLower() + "({ ...fields, " + webPageCodeModel.relateInterfaceModel.RelateField + ": result.Result_Data." + webPageCodeModel.relateInterfaceModel.HostField + " })");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "hide();");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "if (subResult.Result_Code !== 100) {");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(2) + "message.error(`${subResult.Result_Desc}` || `${subResult.Result_Code}:提交失败`);");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(2) + "return false;");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "}");
                    t_tp_dashboard.AppendLine("");
                    // The message depends on whether the submitted fields already carry the host
                    // key: present means an existing record was edited, absent means a new one was
                    // created.
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "message.success(fields." + webPageCodeModel.relateInterfaceModel.HostField + " ? '更新成功！' : '新建成功！');");
                    // Returning true when Result_Data is empty keeps the caller's "if (success)"
                    // branch truthy for every successful save.
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "return result.Result_Data ? result.Result_Data : true;");
                    t_tp_dashboard.AppendLine("};");
                }
                else
                {
                    // Without a related table the save is a single update call on the host
                    // service, typed as the host model only.
                    t_tp_dashboard.AppendLine("const handleAddUpdate = async (fields: " + webPageCodeModel.HostModelName + ") => {");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "const hide = message.loading('正在提交...');");
                    t_tp_dashboard.AppendLine("");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "const result = await update" + webPageCodeModel.HostClassName.ToLower() + "(fields);");
                    // Here hide runs right after the single call, before the result check.
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "hide();");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "if (result.Result_Code !== 100) {");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(2) + "message.error(`${result.Result_Desc}` || `${result.Result_Code}:提交失败`);");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(2) + "return false;");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "}");
                    // When a stored attachment is shown, the function returns Result_Data directly
                    // and picks its message from the "<HostClassName>_ID" field; with
                    // HostClassName "User" the check reads "fields.User_ID".
                    if (webPageCodeModel.attachmentLayoutModel != null
                        && !string.IsNullOrWhiteSpace(webPageCodeModel.attachmentLayoutModel.ShowAttachmentValue))
                    {
                        t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "message.success(fields." + webPageCodeModel.HostClassName + "_ID ? '更新成功！' : '新建成功！');");
                        t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "return result.Result_Data;");
                    }
                    else
                    {
                        // Otherwise it returns Result_Data or true, matching the related-table
                        // branch.
                        t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "return result.Result_Data ? result.Result_Data : true;");
                    }
                    t_tp_dashboard.AppendLine("};");
                }
                // Everything in this block sits at module scope, outside the component, so these
                // helpers have no access to component state.
                t_tp_dashboard.AppendLine("");
            }

            // Attachment_Type is compared as a string. "1" can lead to the upload check helper and
            // "2" to the upload helper; any other value writes neither.
            if (webPageCodeModel.attachmentLayoutModel != null)
            {
                if (webPageCodeModel.attachmentLayoutModel.Attachment_Type == "1")
                {
                    // 构造限制上传文件的方法  因为如果要显示图片只能是图片
                    if (webPageCodeModel.attachmentLayoutModel.UploadAttachment
                        || webPageCodeModel.attachmentLayoutModel.SearchAttachment
                        || !string.IsNullOrWhiteSpace(webPageCodeModel.attachmentLayoutModel.ShowAttachmentValue))
                    {
                        // Any one of the three flags is enough; with all three off, no check
                        // helper is written even for type "1".
                        SetUploadCheckFunc(t_tp_dashboard);
                    }
                }
                if (webPageCodeModel.attachmentLayoutModel.Attachment_Type == "2")
                {
                    if (webPageCodeModel.attachmentLayoutModel.UploadAttachment)
                    {
                        // For type "2" only upload, not search or display, triggers this helper.
                        // The save callback in the modal calls customUploadRequest under exactly
                        // this condition, so the two checks have to change together.
                        BuildUploadFunc(t_tp_dashboard, webPageCodeModel.attachmentLayoutModel);
                    }
                }
            }

            // The component name is the host model name with every "Model" substring removed, plus
            // "Table". "UserModel" becomes "UserTable", and the export at the end uses the same
            // expression so both names match.
            t_tp_dashboard.AppendLine("const " + webPageCodeModel.HostModelName.Replace("Model", "") + "Table: React.FC<{ currentUser: CurrentUser | undefined }> = (props) => {");
            // currentUser comes through props from the connect wrapper at the end of the module;
            // the related-table form loader reads its Name and ID.
            t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "const { currentUser } = props");
            t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "const actionRef = useRef<ActionType>();");
            t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "const formRef = useRef<FormInstance>();");
            // currentRow is the single selection shared by the drawer, the edit modal title, its
            // initial values and the save callback. Closing the drawer or the modal resets it to
            // undefined.
            t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "const [currentRow, setCurrentRow] = useState<" + webPageCodeModel.HostModelName + ">();");
            // fields is declared under the same pair of conditions that later emit the modal's
            // request loader, which sets it, and the onFinish merge, which reads it. Both sit
            // inside the toolbar-button modal and its related-table branch.
            if (webPageCodeModel.relateInterfaceModel != null && !string.IsNullOrWhiteSpace(webPageCodeModel.tableLayoutModel.BtnNameToolBar))
            {
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "const [fields, setFields] = useState<" + webPageCodeModel.HostModelName + " & " + webPageCodeModel.relateInterfaceModel.RelateModelName + ">(); // 当前组件显示的主表和子表数据");
            }
            // showDetail drives the drawer, modalVisible the edit modal, and confirmLoading the OK
            // button spinner between submit and the end of onFinish.
            t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "const [showDetail, setShowDetail] = useState<boolean>();");
            t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "const [modalVisible, handleModalVisible] = useState<boolean>();");
            t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "const [confirmLoading, handleConfirmLoading] = useState<boolean>(false) // 弹出框的内容表单是否在提交");
            t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "const [searchParams, setSearchParams] = useState<any>();");
            // ListType 2 adds tree-data state named after the host class, e.g. "UserTree" and
            // "setUserTree".
            if (webPageCodeModel.ListType == 2)
            {
                // 树形
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "const [" + webPageCodeModel.HostClassName + "Tree, set" + webPageCodeModel.HostClassName + "Tree] = useState<any[]>(); // 树结构数据菜单 用于弹出编辑时选择上级角色");
            }

            // These two states are declared only when export or print is enabled, so any code that
            // fills them has to be gated on the same flags.
            if (tableLayoutModel.ShowExportExcel)
            {
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "const [reqDetailList, setReqDetailList] = useState<" + webPageCodeModel.HostModelName + "[]>(); // 定义导出excel的数据内容");
            }
            if (webPageCodeModel.tableLayoutModel.ShowPrint)
            {
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "const [printOut, setPrintOut] = useState<any>(); // 定义打印的数据内容");
            }
            t_tp_dashboard.AppendLine("");

            // The drag state and onDraggaleStart declared here are what the edit Modal's title
            // mouse handlers and its modalRender bind to.
            if (webPageCodeModel.InterfaceType == 0)
            {
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "// 弹出框拖动效果");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "const [bounds, setBounds] = useState<{ left: number, right: number, top: number, bottom: number }>() // 移动的位置");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "const [disabled, setDraggleDisabled] = useState<boolean>() // 是否拖动");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "const draggleRef = React.createRef<any>()");
                t_tp_dashboard.AppendLine("");
                // Bounds are offsets from the modal's current position to the viewport edges. For
                // example, rect left 300, right 900, uiData.x 0 and clientWidth 1200 give left
                // -300 and right 1200 - (900 - 0) = 300, so the modal can move 300 pixels either
                // way without leaving the window.
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "const onDraggaleStart = (event, uiData) => {");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(2) + "const { clientWidth, clientHeight } = window.document.documentElement;");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(2) + "const targetRect = draggleRef.current?.getBoundingClientRect();");
                // Returning before setBounds leaves the previous bounds in place when the ref is
                // not yet attached.
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(2) + "if (!targetRect) {");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(3) + "return;");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(2) + "}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(2) + "setBounds({");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(3) + "left: -targetRect.left + uiData.x,");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(3) + "right: clientWidth - (targetRect.right - uiData.x),");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(3) + "top: -targetRect.top + uiData.y,");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(3) + "bottom: clientHeight - (targetRect.bottom - uiData.y),");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(2) + "});");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "};");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "// 拖动结束");
                t_tp_dashboard.AppendLine("");
            }

            // A non-blank TreeViewWidth is the switch for tree mode. It adds the tree loading code
            // here and the tree wrapper around the table, and together with UsedDefinedModeValue
            // it adds the category modal.
            if (!string.IsNullOrWhiteSpace(treeViewModel.TreeViewWidth))
            {
                BuildTreeLoading(t_tp_dashboard, treeViewModel); // 将数据先处理好，放进去
            }

            if (webPageCodeModel.attachmentLayoutModel != null)
            {
                if (webPageCodeModel.attachmentLayoutModel.UploadAttachment
                    || webPageCodeModel.attachmentLayoutModel.SearchAttachment
                    || !string.IsNullOrWhiteSpace(webPageCodeModel.attachmentLayoutModel.ShowAttachmentValue))
                {
                    // Preview code is written for any attachment type once any of the three flags
                    // is set, passing the host model name and the unique key field name.
                    SetPreviewFunc(t_tp_dashboard, webPageCodeModel.attachmentLayoutModel, webPageCodeModel.HostModelName, webPageCodeModel.interfaceNameSpaceModel.DDLUniqueName);
                }
            }

            // 处理枚举的情况
            if (dtEditColumnModel != null && dtEditColumnModel.Rows.Count > 0)
            {
                // 这里有null的情况，在调用时要引发注意
                dtEditColumnModel.DefaultView.RowFilter = "ShowColumn = 1 and (FieldExplainField is not null and FieldExplainField <> '')";
                // The RowFilter keeps rows with ShowColumn 1 and a non-empty FieldExplainField. It
                // stays set on dtEditColumnModel.DefaultView after this block, so anything reading
                // that view later sees only the filtered rows.
                DataTable dtEnum = dtEditColumnModel.DefaultView.ToTable();
                // Related editor rows that pass the same filter are merged in. The Length check
                // matters because CopyToDataTable throws on an empty row set.
                if (dtViewEditColumnModel != null && dtViewEditColumnModel.Select("ShowColumn = 1 and (FieldExplainField is not null and FieldExplainField <> '')").Length > 0)
                {
                    dtEnum.Merge(dtViewEditColumnModel.Select("ShowColumn = 1 and (FieldExplainField is not null and FieldExplainField <> '')").CopyToDataTable());
                }
                // 定义枚举变量
                foreach (DataRow dataRow in dtEnum.DefaultView.ToTable(true, "INTERFACEMODEL_COMMENT", "FieldExplainField").Rows)
                {
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "// " + dataRow["INTERFACEMODEL_COMMENT"]?.ToString() + "枚举解析");
                    // Each distinct pair gets its own loading block from BuildEnumLoading, written
                    // inside the component body after the state hooks.
                    BuildEnumLoading(t_tp_dashboard, dataRow["FieldExplainField"].ToString());
                }
            }
            // 在此要构造数据的固定值，全局和局部是subColumns 不冲突
            t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "// 定义列表字段内容");
            // BuildListModel writes the entries between this opening bracket and the closing one
            // below, using the interface parameters and the list settings, which may be null.
            t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "const columns: ProColumns<" + webPageCodeModel.HostModelName + ">[] = [");
            BuildListModel(t_tp_dashboard, webPageCodeModel,dtInterfaceParams, dtListColumnModel);
            t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "];");
            if (webPageCodeModel.relateInterfaceModel != null)
            {
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "// 定义附表字段内容");
                // subColumns is a separate array typed to the related model; the drawer's second
                // description block uses it, while columns stays with the host.
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "const subColumns: ProColumns<" + webPageCodeModel.relateInterfaceModel.RelateModelName + ">[] = [");
                BuildDrawerSubModel(t_tp_dashboard, dtSubTablelListColumns);
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "];");
            }
            t_tp_dashboard.AppendLine("");

            // The returned JSX opens a PageContainer with an empty title and breadcrumb; every
            // later block up to the category modal sits inside it.
            t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "return (");
            t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(2) + "<PageContainer header={{");
            t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(3) + "title: '',");
            t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(3) + "breadcrumb: { }");
            t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(2) + "}}>");
            if (!string.IsNullOrWhiteSpace(treeViewModel.TreeViewWidth)) // 放左侧树
            {
                // In tree mode the table is rendered into its own builder with 2 as the final
                // argument instead of 0, and BuildTreeAndProTable receives that text to place
                // beside the tree.
                StringBuilder builder_protable = new StringBuilder();
                BuildProTable(builder_protable, webPageCodeModel, dtListColumnModel, dtOtherListColumnModel, dtSubTablelListColumns, 2);
                BuildTreeAndProTable(t_tp_dashboard, webPageCodeModel, builder_protable.ToString());
            }
            else
            {
                // Without a tree, the table is written straight into the main builder.
                BuildProTable(t_tp_dashboard, webPageCodeModel, dtListColumnModel, dtOtherListColumnModel, dtSubTablelListColumns, 0);
            }

            // DrawerWidth is inserted as a raw expression, so "600" gives "width={600}"; a blank
            // value writes no drawer at all.
            if (!string.IsNullOrWhiteSpace(tableLayoutModel.DrawerWidth))
            {
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(3) + "<Drawer");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "width={" + tableLayoutModel.DrawerWidth + "}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "visible={showDetail}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "onClose={() => {");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "setCurrentRow(undefined);");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "setShowDetail(false);");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "}}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "closable={false}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(3) + ">");
                // The description block renders only when every unique key part is truthy.
                // DDLUniqueName "A_ID,B_ID" becomes "{currentRow?.A_ID && currentRow?.B_ID && (".
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "{currentRow?." + webPageCodeModel.interfaceNameSpaceModel.DDLUniqueName.Replace(",", " && currentRow?.") + " && (");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "<ProDescriptions<" + webPageCodeModel.HostModelName + ">");
                // EveryLineCount is also inserted raw and sets how many items share a row, here
                // and in the edit form helpers.
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "column={" + tableLayoutModel.EveryLineCount + "}");
                if (!string.IsNullOrWhiteSpace(tableLayoutModel.DrawerTitle))
                {
                    // DrawerTitle names a field of the row, not literal text; "NAME" shows the
                    // selected row's NAME value as the title.
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "title={currentRow?." + tableLayoutModel.DrawerTitle + "}");
                }
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "request={async () => ({");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "data: currentRow || {},");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "})}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "params={{");
                // params.id joins the key parts with "+", so "A_ID,B_ID" yields "id:
                // currentRow?.A_ID + currentRow?.B_ID,". Because the value changes with the
                // selected row, the descriptions request runs again for each new selection.
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "id: currentRow?." + webPageCodeModel.interfaceNameSpaceModel.DDLUniqueName.Replace(",", " + currentRow?.") + ",");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "}}");
                // The list columns are reused as description items, so list column settings also
                // shape the drawer.
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "columns={columns as ProDescriptionsItemProps<" + webPageCodeModel.HostModelName + ">[]}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "/>");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + ")}");
                if (webPageCodeModel.relateInterfaceModel != null)
                {
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "{<ProDescriptions");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "column={" + tableLayoutModel.EveryLineCount + "}");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "request={async () => ({");
                    // Related detail is fetched through getSubDetail using the host key field of
                    // the selected row.
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "data: await getSubDetail(currentRow?." + webPageCodeModel.relateInterfaceModel.HostField + "),");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "})}");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "columns={subColumns as ProDescriptionsItemProps<" + webPageCodeModel.relateInterfaceModel.RelateModelName + ">[]}");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "/>}");
                }
                if (webPageCodeModel.attachmentLayoutModel != null && !string.IsNullOrWhiteSpace(webPageCodeModel.attachmentLayoutModel.ShowAttachmentValue))
                {
                    // 这个地方是ProDescription.item的形式
                    if (webPageCodeModel.attachmentLayoutModel.Attachment_Type == "1")
                    {
                        // Type "1" shows one image from Attachment_Field at 100 by 100. Any other
                        // type lists files read-only, with download and remove icons hidden, or
                        // shows "-" when there is no fileList.
                        t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "{/* 标题名称可以按需修改 */}");
                        t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "{currentRow?." + webPageCodeModel.attachmentLayoutModel.Attachment_Field + " && <ProDescriptions.Item label=\"图片信息\" span={2}>");
                        t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "<Image width={100} height={100} src={currentRow?." + webPageCodeModel.attachmentLayoutModel.Attachment_Field + "} style={{ objectFit: \"contain\", border: '1px solid #eee' }} />");
                        t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "</ProDescriptions.Item>}");
                    }
                    else
                    {
                        t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "{/* 标题名称可以按需修改 */}");
                        t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "<div>附件信息</div>");
                        t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "{");
                        t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "fileList ?");
                        t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "<Upload");
                        t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "defaultFileList={fileList || []}");
                        t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "showUploadList={{");
                        t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(8) + "showDownloadIcon: false,");
                        t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(8) + "showRemoveIcon: false,");
                        t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "}}");
                        t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "/> : '-'");
                        t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "}");
                    }

                }
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(3) + "</Drawer>");
            }

            // The edit modal exists only when a toolbar button name is configured. Its OK button
            // sets confirmLoading and submits the form, and onFinish clears loading before
            // checking success, so both outcomes release the button.
            if (webPageCodeModel.tableLayoutModel != null & !string.IsNullOrWhiteSpace(webPageCodeModel.tableLayoutModel.BtnNameToolBar))
            {
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(3) + "<Modal");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "title={");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "<div");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "style={{");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "width: '100%',");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "cursor: 'move',");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "}}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "onMouseOver={() => {");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "if (disabled) {");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(8) + "setDraggleDisabled(false)");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "}}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "onMouseOut={() => {");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "setDraggleDisabled(true)");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "}}");
                t_tp_dashboard.AppendLine("");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "onFocus={() => { }}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "onBlur={() => { }}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + ">");
                // The title switches on currentRow: with EditorTitle "Staff" it shows "更新Staff"
                // for an existing row and "新建Staff" otherwise.
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "{currentRow ? '更新" + tableLayoutModel.EditorTitle + "' : '新建" + tableLayoutModel.EditorTitle + "'}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "</div>");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "}");
                // destroyOnClose, together with preserve false and an afterClose that resets the
                // fields and currentRow, makes each opening start from fresh initial values.
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "destroyOnClose={true}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "width={" + tableLayoutModel.EditorWidth + "}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "visible={modalVisible}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "confirmLoading={confirmLoading}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "afterClose={() => {");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "formRef.current?.resetFields();");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "setCurrentRow(undefined);");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "}}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "onCancel={() => {");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "handleModalVisible(false)");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "}}");
                t_tp_dashboard.AppendLine("");
                // onOk does not close the modal itself; only the success branches of onFinish call
                // handleModalVisible(false).
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "onOk={async () => { // 提交框内的数据");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "handleConfirmLoading(true)");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "formRef?.current?.submit();");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "}}");
                // modalRender wraps the modal in Draggable and attaches draggleRef to the wrapper
                // div, which is the element onDraggaleStart measures.
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "modalRender={(modal) => {");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "return <Draggable");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "disabled={disabled}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "bounds={bounds}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "onStart={(event, uiData) => onDraggaleStart(event, uiData)}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + ">");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "<div ref={draggleRef}>{modal}</div>");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "</Draggable>");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "}}");

                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(3) + ">");

                // submitter is off, so submission runs through the modal's OK button calling
                // formRef.current.submit.
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "<ProForm<" + webPageCodeModel.HostModelName + ">");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "layout={'horizontal'}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "wrapperCol={{ span: 16 }} // 表单项 填写部分所占的栅格数");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "labelCol={{ span: 6 }} // 表单项 标题所占的栅格数");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "formRef={formRef}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "autoFocusFirstInput");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "submitter={false}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "preserve={false}");
                // initialValues is the selected row; the related-table branch adds a request
                // loader as well.
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "initialValues={currentRow}");

                if (webPageCodeModel.relateInterfaceModel != null)
                {
                    // For a new record the loader returns defaults: operator name, user id and
                    // current time. For an existing record it returns the row merged with its
                    // related detail, where related values win on shared keys, and keeps that
                    // merge in fields for onFinish.
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "request={async () => {");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "// 初始化数据 ");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "const data: any = {");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "STAFF_NAME: currentUser ? currentUser.Name : '',");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "USER_ID: currentUser ? currentUser.ID : '',");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "OPERATE_DATE: moment().format('YYYY-MM-DD hh:mm:ss'),");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "};");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "// 如果是编辑数据 则需要请求原数据");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "if (currentRow?." + webPageCodeModel.relateInterfaceModel.HostField + ") {");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "const subData: any = await getSubDetail(currentRow?." + webPageCodeModel.relateInterfaceModel.HostField + "); // 附表详情");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "const newData = {");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(8) + "...currentRow,");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(8) + "...subData,");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "}");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "setFields(newData);");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "return newData;");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "}");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "return { ...data };");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "}}");
                }

                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "onFinish={async (values) => {");

                if (webPageCodeModel.relateInterfaceModel != null)
                {
                    // Edits start from fields and let form values override them, so columns not
                    // shown in the form still reach handleAddUpdate; a new record sends only the
                    // form values.
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "let newValue: any = { ...values };");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "if (fields && fields." + webPageCodeModel.relateInterfaceModel.HostField + ") {");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "// 编辑数据");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "newValue = { ...fields, ...values };");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "}");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "// 如果有开关，要把开关的代码写进去");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "const success = await handleAddUpdate({ ...newValue });");
                }
                else
                {
                    // Without a related table, edits copy the unique key from the selected row
                    // onto the form values. DDLUniqueName "USER_ID" gives "newValue = { ...values,
                    // USER_ID: currentRow.USER_ID };".
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "let newValue: " + webPageCodeModel.HostModelName + " = { ...values };");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "if (currentRow) {");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "// 编辑数据");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "newValue = { ...values, " + webPageCodeModel.interfaceNameSpaceModel.DDLUniqueName + ": currentRow." + webPageCodeModel.interfaceNameSpaceModel.DDLUniqueName + " };");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "}");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "// 如果有开关，要把开关的代码写进去");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "const success = await handleAddUpdate(newValue as " + webPageCodeModel.HostModelName + ");");
                }
                t_tp_dashboard.AppendLine("");
                // Loading is cleared before the success test, so a failed save re-enables the OK
                // button while the modal stays open.
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "handleConfirmLoading(false)");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "if (success) {");
                // 如果涉及附件上传，由于是新建数据时上传，所以目前设置有附件的此处不做刷新处理，等待附件上传结束后刷新
                if (webPageCodeModel.attachmentLayoutModel != null && webPageCodeModel.attachmentLayoutModel.UploadAttachment && webPageCodeModel.attachmentLayoutModel.Attachment_Type == "2")
                {
                    // Files whose status is not 'done' are uploaded after the save, against the
                    // key read from the returned record. The list reloads and the modal closes
                    // only if that upload reports success; with nothing pending, it reloads and
                    // closes at once.
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "const waitUpload = fileList.filter(n => n.status !== 'done')");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "if (waitUpload.length > 0) {");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(8) + "setCurrentRow(success)"); // 先把返回值设置了，防止上传中途报错，而无法成功赋值返回值
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(8) + "const uploadSuccess = await customUploadRequest(waitUpload, success?." + webPageCodeModel.interfaceNameSpaceModel.DDLUniqueName + ")");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(8) + "if (uploadSuccess) {");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(9) + "if (actionRef.current) {");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(10) + "actionRef.current.reload();");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(9) + "}");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(9) + "handleModalVisible(false);");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(8) + "}");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "}");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "else {"); // 没有上传文件,直接刷新列表
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(8) + "if (actionRef.current) {");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(9) + "actionRef.current.reload();");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(8) + "}");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(8) + "handleModalVisible(false);");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "}");
                }
                else
                {
                    // Without deferred uploads, a successful save reloads the table through
                    // actionRef and closes the modal.
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "if (actionRef.current) {");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(8) + "actionRef.current.reload();");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "}");
                    t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(7) + "handleModalVisible(false);");
                }


                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(6) + "}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "}}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + ">");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "<Row>");
                // 构造弹出框里面的内容，要区分子表和主表的类型，需要强制类型转换类型
                BuildEditModel(t_tp_dashboard, dtEditColumnModel, tableLayoutModel.EveryLineCount, webPageCodeModel.HostClassName, true, webPageCodeModel.ListType.TryParseToInt(0));
                DataTable dt_total;
                if (webPageCodeModel.relateInterfaceModel != null)
                {
                    BuildEditModel(t_tp_dashboard, dtViewEditColumnModel, tableLayoutModel.EveryLineCount, "", true);
                    // dt_total comes from CombineHideColumns over both editor tables, or over the
                    // host editor alone. It is rendered only when it has rows.
                    dt_total = CombineHideColumns(dtEditColumnModel, dtViewEditColumnModel);
                }
                else
                {
                    dt_total = CombineHideColumns(dtEditColumnModel, null);
                }
                if (dt_total.Rows.Count > 0)
                {
                    BuildEditModel(t_tp_dashboard, dt_total, webPageCodeModel.tableLayoutModel.EveryLineCount, "", false, 0);
                }
                // 在此处添加附件信息
                if (webPageCodeModel.attachmentLayoutModel != null)
                {
                    // Upload or search alone adds the file field to the form; a display-only
                    // setting does not.
                    if (webPageCodeModel.attachmentLayoutModel.UploadAttachment || webPageCodeModel.attachmentLayoutModel.SearchAttachment)
                    {
                        BuildEditFileUpload(t_tp_dashboard, webPageCodeModel.attachmentLayoutModel);
                    }
                }
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "</Row>");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "</ProForm>");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(3) + "</Modal>");
            }

            // 下面在内部设置一个弹出框，用于加载定义分类数据
            if (!string.IsNullOrWhiteSpace(treeViewModel.TreeViewWidth) && !string.IsNullOrWhiteSpace(treeViewModel.UsedDefinedModeValue))
            {
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(3) + "{/* " + treeViewModel.UsedDefinedModeText + " */}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(3) + "<Modal");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "title=\"" + treeViewModel.UsedDefinedModeText + "设置\"");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "bodyStyle={{ padding: 0, minHeight: 600 }}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "visible={categoryVisible}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "width={1024}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "destroyOnClose={true}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "onOk={()=>{");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "handleCategoryVisible(false)");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(5) + "loadType()");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "}}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "onCancel={() => handleCategoryVisible(false)}");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(3) + ">");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(4) + "<CategoryTable typeName='" + treeViewModel.UsedDefinedModeText + "' categoryType={" + treeViewModel.UsedDefinedModeValue + "} />");
                t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(3) + "</Modal>");
            }

            // These closing tags match, in reverse order, the PageContainer, the return
            // parenthesis and the component body opened earlier.
            t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(2) + "</PageContainer>");
            t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + ");");
            t_tp_dashboard.AppendLine("};");
            // connect maps user.currentUser from the store into the component's props, which is
            // where the currentUser read at the top of the component comes from.
            t_tp_dashboard.AppendLine("export default connect(({ user }: ConnectState) => ({");
            t_tp_dashboard.AppendLine(CommonHelper.GetTabChar(1) + "currentUser: user.currentUser");
            t_tp_dashboard.AppendLine("}))(" + webPageCodeModel.HostModelName.Replace("Model", "") + "Table);");
            return t_tp_dashboard;
        }
    }
}
