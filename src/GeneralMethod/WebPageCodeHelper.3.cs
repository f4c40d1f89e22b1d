/*
 * Generates the source text of a React index page built on umi, antd and the ant-design pro
 * components by appending lines to a caller-owned StringBuilder. IndexPageImport writes the import
 * block, and the other methods emit helper snippets: upload validation, upload request, attachment
 * preview state, enum loading and tree or menu loading. GetTreeInterfaceName is shared by
 * IndexPageImport and BuildTreeLoading, so the tree service function that is imported is the same
 * one that is called. The snippets rely on names such as message, currentUser, actionRef,
 * uploadPicture and getPictureList being in scope in the generated page. IndexPageImport provides
 * the imported ones under the same model flags that select the snippets.
 */
#region

using System.Text;
using AlsaRen.Common.Model;

#endregion

namespace AlsaRen.Common.GeneralMethod;

public partial class WebPageCodeHelper
{
    /// <summary>
    ///     获取对应的树接口名称
    /// </summary>
    /// <param name="treeViewModel"></param>
    public static string GetTreeInterfaceName(TreeViewModel treeViewModel)
    {
        // The empty default is returned when DataMode matches no case, e.g. a DataMode of "1500"
        // with no user-defined value yields "".
        string interfaceName = "";
        // A non-blank user-defined mode takes precedence over DataMode: a value of "5" returns
        // getCustomTypeTree whatever DataMode holds.
        if (!string.IsNullOrWhiteSpace(treeViewModel.UsedDefinedModeValue))
        {
            return "getCustomTypeTree";
        }

        switch (treeViewModel.DataMode)
        {
            // Modes 1000 and 1100 call the same service; BuildTreeLoading gives them different
            // argument lists.
            case "1000":
            case "1100":
                interfaceName = "getServerpartTree";
                break;
            case "1200":
                interfaceName = "getServerpartShopTree";
                break;
            case "1300":
                interfaceName = "getOwnerUnitTree";
                break;
            case "1400":
                interfaceName = "getUserShopTree";
                break;
            case "2000":
                interfaceName = "getBusinessTradeTree";
                break;
            case "3000":
                interfaceName = "getCommodityTypeTree";
                break;
            case "3100":
                interfaceName = "getUserDefinedTypeTree";
                break;
        }
        return interfaceName;
    }

    /// <summary>
    ///     构建需要引用的组件
    /// </summary>
    /// <param name="stringBuilder"></param>
    /// <param name="webPageCodeModel"></param>
    public static void IndexPageImport(StringBuilder stringBuilder, WebPageCodeModel webPageCodeModel)
    {
        #region 树取值根据

        // An empty trimmed width means the page has no tree panel, and every tree-related import
        // below is gated on it; a null width would throw here.
        var TreeViewWidth = webPageCodeModel.treeViewModel.TreeViewWidth.Trim();
        var TreeViewType = webPageCodeModel.treeViewModel.TreeViewType;
        // Later checks compare this value with "" directly, while the tree branch uses
        // IsNullOrWhiteSpace.
        var UsedDefinedModeValue = webPageCodeModel.treeViewModel.UsedDefinedModeValue;
        #endregion

        #region 界面条件参数

        var TableToolBar = webPageCodeModel.tableLayoutModel.TableToolBar.Trim();

        #endregion
        // Without a namespace model the params type name falls back to "", so the './data' import
        // then lists only the host model.
        var txtParamsName = webPageCodeModel.interfaceNameSpaceModel == null ? "" : webPageCodeModel.interfaceNameSpaceModel.txtParamsName;
        var HostModelName = webPageCodeModel.HostModelName;
        // This is the starting list of './service' functions; the interface-type checks further
        // down append to it.
        var interfaceName = webPageCodeModel.interfaceNameSpaceModel.txtInterfaceName;
        bool ShowExportExcel = webPageCodeModel.tableLayoutModel.ShowExportExcel;
        stringBuilder.AppendLine("import React, { useRef, useState, Suspense } from 'react';");
        stringBuilder.AppendLine("import moment from 'moment'; // 时间相关引用，没有使用可以删除");
        stringBuilder.AppendLine("import numeral from \"numeral\"; // 数字相关引用，没有使用可以删除");
        stringBuilder.AppendLine("import { connect } from 'umi';");
        stringBuilder.AppendLine("");
        stringBuilder.AppendLine("import useRequest from '@ahooksjs/use-request'; // 请求数据的引用");
        stringBuilder.AppendLine("import Draggable from 'react-draggable';");
        stringBuilder.AppendLine("import SubMenu from \"antd/lib/menu/SubMenu\";");
        // The card component is only needed to lay out the tree beside the table.
        if (TreeViewWidth != "")
        {
            stringBuilder.AppendLine("import ProCard from '@ant-design/pro-card'; // 卡片组件");
        }
        stringBuilder.AppendLine("import ProTable from '@ant-design/pro-table';");
        stringBuilder.AppendLine("import ProDescriptions from '@ant-design/pro-descriptions';");
        stringBuilder.AppendLine(
            "import ProForm, { ProFormDatePicker, ProFormDigit, ProFormSelect, ProFormText, ProFormTextArea, ProFormUploadButton } from '@ant-design/pro-form';");
        // The DiffTwoTone icon is imported only when a tree is shown and it is a user-defined
        // category tree.
        stringBuilder.AppendLine("import { " + (TreeViewWidth != "" && UsedDefinedModeValue != "" ? "DiffTwoTone, " : "") + "MenuFoldOutlined, PlusOutlined, ExclamationCircleOutlined } from '@ant-design/icons';");
        stringBuilder.AppendLine("import { PageContainer } from '@ant-design/pro-layout';");
        // Example: width "200", TreeViewType "2", no user-defined mode and an empty toolbar
        // produce "import { Button, Col, Drawer, message, Row, Popconfirm, Space, Image, Menu,
        // Avatar, Modal, Form, ...". Any other tree type would add ", Tree" instead of ", Menu,
        // Avatar".
        stringBuilder.AppendLine("import { Button, Col, Drawer, message, Row, Popconfirm, Space, Image" + (TreeViewWidth != "" ? (TreeViewType == "2" ? ", Menu, Avatar" : ", Tree") + (UsedDefinedModeValue != "" ? ", Alert" : "") : "") + (TableToolBar != "" ? ", Typography" : "") +
                                  ", Modal, Form, Switch, Upload, Tooltip, Descriptions, TreeSelect } from 'antd';");
        stringBuilder.AppendLine("");
        stringBuilder.AppendLine("import type { CurrentUser } from \"umi\";");
        stringBuilder.AppendLine("import type { ConnectState } from '@/models/connect';");
        stringBuilder.AppendLine("import type { ActionType, ProColumns } from '@ant-design/pro-table';");
        stringBuilder.AppendLine("import type { ProDescriptionsItemProps } from '@ant-design/pro-descriptions';");
        stringBuilder.AppendLine("import type { FormInstance } from 'antd';");
       
        // Example: params "QueryParams", host "ShopModel" and no related model give "import type {
        // QueryParams,ShopModel } from './data';". A related model appends ", " plus its model
        // name.
        stringBuilder.AppendLine("import type { " + (!string.IsNullOrWhiteSpace(txtParamsName) ? txtParamsName + "," : "")  + HostModelName + (webPageCodeModel.relateInterfaceModel == null ? "" : ", " + webPageCodeModel.relateInterfaceModel.RelateModelName) + " } from './data';");
       
        stringBuilder.AppendLine("");
        // The tree service import must match the function that BuildTreeLoading calls.
        if (TreeViewWidth != "")//构建树引用相关的东西
        {
            // This uses the same mapping as BuildTreeLoading, so the imported identifier and the
            // called identifier cannot diverge.
            var interfaceNameTemp = GetTreeInterfaceName(webPageCodeModel.treeViewModel);
            // A user-defined category tree takes its service, page and params type from the
            // category Base module instead of the shared options service.
            if (!string.IsNullOrWhiteSpace(UsedDefinedModeValue))
            {
                stringBuilder.AppendLine("import CategoryTable from '@/pages/merchantManagement/category/Base'; // 用户自定义树相关的页面");
                stringBuilder.AppendLine("import type { ParamsModel } from '@/pages/merchantManagement/category/Base/data'; // 用户自定义树相关的数据对象");
                stringBuilder.AppendLine("import { getFieldEnumTree } from \"@/services/options\"; // 枚举的引用，没有使用可以删除");
                stringBuilder.AppendLine("import { " + interfaceNameTemp + " } from '@/pages/merchantManagement/category/Base/service'; // 用户自定义树相关的服务");
            }
            else
            {
                // For the other tree modes, the tree function is imported from the options service
                // alongside getFieldEnumTree.
                stringBuilder.AppendLine("import { getFieldEnumTree, " + interfaceNameTemp + " } from \"@/services/options\"; // 枚举和树相关的引用，没有使用可以删除");
            }
        }
        else//构建枚举的引用
        {
            // Without a tree only the enum helper is needed. getFieldEnumTree is therefore
            // imported in all three branches, which BuildEnumLoading depends on.
            stringBuilder.AppendLine("import { getFieldEnumTree } from \"@/services/options\"; // 枚举的引用，没有使用可以删除");
        }
        //获取界面类型
        if (webPageCodeModel.InterfaceType == 0)
        {
            // Interface type 0 adds delete and update functions named after the lowercased class.
            // Example: "getShopList" with class "Shop" becomes "getShopList, delshop, updateshop".
            interfaceName = interfaceName + ", del" + webPageCodeModel.HostClassName.ToLower() + ", update" + webPageCodeModel.HostClassName.ToLower();
            if (webPageCodeModel.relateInterfaceModel != null)
            {
                // A related sub-table in type 0 also adds its detail fetch and its own lowercased
                // del/update pair.
                interfaceName = interfaceName + ", getSubDetail, del" + webPageCodeModel.relateInterfaceModel.RelateClassName.ToLower() + ", update" + webPageCodeModel.relateInterfaceModel.RelateClassName.ToLower();
            }
        }
        else if (webPageCodeModel.relateInterfaceModel != null && !string.IsNullOrWhiteSpace(webPageCodeModel.relateInterfaceModel.RelateClassName))
        {
            // For other interface types, a related class only adds the sub-detail fetch, with no
            // edit functions.
            interfaceName = interfaceName + ", getSubDetail";
        }
        stringBuilder.AppendLine("import { " + interfaceName + " } from './service'; // 接口相关对象的引用");
        // The export helper is imported only when the table shows an export button.
        if (ShowExportExcel)
        {
            stringBuilder.AppendLine("import { exportExcel } from '@/utils/utils'; // 导出excel的引用");
        }
         if (webPageCodeModel.attachmentLayoutModel != null)//构建附件需要引用的组件
        {

            // Uploading takes priority; the read-only branch below is considered only when
            // uploading is off.
            if (webPageCodeModel.attachmentLayoutModel.UploadAttachment)//上传附件的情况
            {
                // Attachment type "1" goes through uploadFile and transferImg. Every other type
                // uses the picture services and UploadFile types that BuildUploadFunc and
                // SetPreviewFunc emit code against.
                if (webPageCodeModel.attachmentLayoutModel.Attachment_Type == "1")
                {
                    stringBuilder.AppendLine("import { transferImg } from \"@/utils/format\";");
                    stringBuilder.AppendLine("import { uploadFile } from \"@/services/picture\";");
                }
                else
                {
                    stringBuilder.AppendLine("import { getBase64 } from '@/utils/utils';");
                    stringBuilder.AppendLine("import { deletePicture, uploadPicture, getPictureList } from '@/services/picture';");
                    stringBuilder.AppendLine("import type { UploadFile } from 'antd/es/upload/interface';");
                    stringBuilder.AppendLine("import type { PictureModel } from '@/services/options/typings';");
                }
                stringBuilder.AppendLine("");
                // The confirm shortcut is emitted only in the upload branch.
                stringBuilder.AppendLine("const { confirm } = Modal;");
            }
            else if (webPageCodeModel.attachmentLayoutModel.SearchAttachment || !string.IsNullOrWhiteSpace(webPageCodeModel.attachmentLayoutModel.ShowAttachmentValue))
            {
                if (webPageCodeModel.attachmentLayoutModel.Attachment_Type == "1")
                {
                    stringBuilder.AppendLine("import { transferImg } from \"@/utils/format\";");
                }
                else
                {
                    stringBuilder.AppendLine("import { getPictureList } from '@/services/picture';");
                    stringBuilder.AppendLine("import type { UploadFile } from 'antd/es/upload/interface';");
                    stringBuilder.AppendLine("import type { PictureModel } from '@/services/options/typings';");
                }
            }
        }
    }
    /// <summary>
    /// 校验上传图片的格式和大小
    /// </summary>
    /// <param name="_Index"></param>
    public static void SetUploadCheckFunc(StringBuilder _Index)
    {
        // The emitted beforeUpload accepts only image/jpeg or image/png under 2 MB. Example: a
        // 3145728-byte PNG gives 3 MB, which is not below 2, so an error shows and false is
        // returned. A large non-image triggers both messages.
        _Index.AppendLine("// 校验图片大小");
        _Index.AppendLine("const beforeUpload = (file: any) => {");
        _Index.AppendLine(CommonHelper.GetTabChar(1) + "const isJpgOrPng = file.type === 'image/jpeg' || file.type === 'image/png';");
        _Index.AppendLine(CommonHelper.GetTabChar(1) + "if (!isJpgOrPng) {");
        _Index.AppendLine(CommonHelper.GetTabChar(2) + "message.error('请上传JPEG、jpg、png格式的图片文件!');");
        _Index.AppendLine(CommonHelper.GetTabChar(1) + "}");
        _Index.AppendLine(CommonHelper.GetTabChar(1) + "const isLt2M = file.size / 1024 / 1024 < 2;");
        _Index.AppendLine(CommonHelper.GetTabChar(1) + "if (!isLt2M) {");
        _Index.AppendLine(CommonHelper.GetTabChar(2) + "message.error('图片大小不超过 2MB!');");
        _Index.AppendLine(CommonHelper.GetTabChar(1) + "}");
        _Index.AppendLine(CommonHelper.GetTabChar(1) + "return isJpgOrPng && isLt2M;");
        _Index.AppendLine("}");
        _Index.AppendLine("");
    }
    /// <summary>
    /// 构建上传附件的方法
    /// </summary>
    /// <param name="_Index"></param>
    /// <param name="attachmentLayoutModel"></param>
    public static void BuildUploadFunc(StringBuilder _Index, AttachmentLayoutModel attachmentLayoutModel)
    {
        _Index.AppendLine("// 上传附件");
        // The generated function returns false with a message for an empty list. Otherwise it
        // posts every file, the table type and the row id in one FormData.
        _Index.AppendLine("const customUploadRequest = async (fileList: UploadFile[], tableId: string) => {");
        _Index.AppendLine(CommonHelper.GetTabChar(1) + "if (!fileList.length) {");
        _Index.AppendLine(CommonHelper.GetTabChar(2) + "message.error(\"您上传的附件不存在.\")");
        _Index.AppendLine(CommonHelper.GetTabChar(2) + "return false");
        _Index.AppendLine(CommonHelper.GetTabChar(1) + "}");
        _Index.AppendLine(CommonHelper.GetTabChar(1) + "const formData = new FormData();");
        _Index.AppendLine(CommonHelper.GetTabChar(1) + "fileList.forEach(file => {");
        // All files are appended under the same 'files[]' key, so the server receives them as one
        // array field.
        _Index.AppendLine(CommonHelper.GetTabChar(2) + "formData.append('files[]', file);");
        _Index.AppendLine(CommonHelper.GetTabChar(1) + "});");
        _Index.AppendLine("");
        // The table type is fixed at generation time from ShowAttachmentValue and embedded in
        // single quotes.
        _Index.AppendLine(CommonHelper.GetTabChar(1) + "formData.append('TableType', '" + attachmentLayoutModel.ShowAttachmentValue + "');");
        _Index.AppendLine(CommonHelper.GetTabChar(1) + "formData.append('TableId', tableId);");
        // The result is reduced to true or false, so callers only learn success, not the response.
        _Index.AppendLine(CommonHelper.GetTabChar(1) + "const success = await uploadPicture(formData)");
        _Index.AppendLine(CommonHelper.GetTabChar(1) + "if (success) {");
        _Index.AppendLine(CommonHelper.GetTabChar(2) + "return true");
        _Index.AppendLine(CommonHelper.GetTabChar(1) + "}");
        _Index.AppendLine(CommonHelper.GetTabChar(1) + "return false");
        _Index.AppendLine("}");
        _Index.AppendLine("");
    }
    /// <summary>
    ///  预览方法设置
    /// </summary>
    /// <param name="_Index"></param>
    /// <param name="attachmentLayoutModel"></param>
    /// <param name="ModelName"></param>
    /// <param name="UniqueId"></param>
    public static void SetPreviewFunc(StringBuilder _Index, AttachmentLayoutModel attachmentLayoutModel, string ModelName, string UniqueId)
    {
        // The statements are indented one tab because they belong inside the component body. Type
        // "1" keeps a plain list with a preview toggle, and other types keep an UploadFile list
        // filled from the picture service.
        if (attachmentLayoutModel.Attachment_Type == "1")
        {
            _Index.AppendLine(CommonHelper.GetTabChar(1) + "const [fileList, setFileList] = useState<any[]>([]) // 需要上传的附件图片列表");
            _Index.AppendLine(CommonHelper.GetTabChar(1) + "const [imagePreviewVisible, setImagePreviewVisible] = useState<boolean>(false) // 预览图片");
            _Index.AppendLine("");
            _Index.AppendLine(CommonHelper.GetTabChar(1) + "// 预览上传后的图片");
            _Index.AppendLine(CommonHelper.GetTabChar(1) + "const handlePreview = async () => {");
            _Index.AppendLine(CommonHelper.GetTabChar(2) + "setFileList(fileList)");
            _Index.AppendLine(CommonHelper.GetTabChar(2) + "setImagePreviewVisible(true)");
            _Index.AppendLine(CommonHelper.GetTabChar(1) + "};");
        }
        else
        {
            // This list name matches the one used by the type "1" branch, so later generated code
            // can refer to fileList whichever branch ran.
            _Index.AppendLine(CommonHelper.GetTabChar(1) + "const [fileList, setFileList] = useState<UploadFile[]>([]) // 需要上传的附件图片列表");
            _Index.AppendLine(CommonHelper.GetTabChar(1) + "const [priviewImage, setPriviewImage] = useState<string>(); // 预览的文件地址");
            _Index.AppendLine(CommonHelper.GetTabChar(1) + "// 获取附件图片信息");
            // ModelName types the record parameter, so the generated function accepts a row of the
            // host table.
            _Index.AppendLine(CommonHelper.GetTabChar(1) + "const getFileDetail = async (record: " + ModelName + ") => {");
            // UniqueId is written as a property name on the record, and ShowAttachmentValue as the
            // table type string. Example: "SHOP_ID" gives getPictureList(record?.SHOP_ID, '...').
            _Index.AppendLine(CommonHelper.GetTabChar(2) + "const data = await getPictureList(record?." + UniqueId + ", '" + attachmentLayoutModel.ShowAttachmentValue +"')");
            // Each PictureModel is mapped to an UploadFile-like object marked 'done', with its
            // path kept for deletion. Missing data or a total of 0 yields an empty list.
            _Index.AppendLine(CommonHelper.GetTabChar(2) + "const files = data && data?.total > 0 ? data?.data.map((n: PictureModel) => {");
            _Index.AppendLine(CommonHelper.GetTabChar(3) + "return {");
            _Index.AppendLine(CommonHelper.GetTabChar(4) + "uid: n.ImageId,");
            _Index.AppendLine(CommonHelper.GetTabChar(4) + "name: n.ImageName,");
            _Index.AppendLine(CommonHelper.GetTabChar(4) + "status: 'done',");
            _Index.AppendLine(CommonHelper.GetTabChar(4) + "url: n.ImageUrl,");
            _Index.AppendLine(CommonHelper.GetTabChar(4) + "deletepath: n.ImagePath");
            _Index.AppendLine(CommonHelper.GetTabChar(3) + "}");
            _Index.AppendLine(CommonHelper.GetTabChar(2) + "}) : []");
            _Index.AppendLine(CommonHelper.GetTabChar(2) + "setFileList(files)");
            // The raw response is returned as well as stored, so callers can still read totals or
            // other fields.
            _Index.AppendLine(CommonHelper.GetTabChar(2) + "return data");
            _Index.AppendLine(CommonHelper.GetTabChar(1) + "}");
        }
        _Index.AppendLine("");
    }
    /// <summary>
    ///   构建枚举加载
    /// </summary>
    /// <param name="_Index"></param>
    /// <param name="FieldExplainField"></param>
    public static void BuildEnumLoading(StringBuilder _Index, string FieldExplainField)
    {
        // The state name is the lowercased field plus "Tree". Example: "SHOP_STATE" gives
        // shop_stateTree, which defaults to [] until the request resolves.
        _Index.AppendLine(CommonHelper.GetTabChar(1) + "const { data: " + FieldExplainField.ToLower() + "Tree = [] } = useRequest(async () => {");
        // The field name doubles as the session name, so each field's enum tree is requested and
        // keyed separately.
        _Index.AppendLine(CommonHelper.GetTabChar(2) + "return await getFieldEnumTree({ FieldExplainField: '" + FieldExplainField + "', sessionName: '" + FieldExplainField + "' })");
        _Index.AppendLine(CommonHelper.GetTabChar(1) + "})");
    }
    /// <summary>
    /// 构建树的逻辑
    /// </summary>
    /// <param name="_Index"></param>
    /// <param name="treeViewModel"></param>
    public static void BuildTreeLoading(StringBuilder _Index, TreeViewModel treeViewModel)
    {
        _Index.AppendLine(CommonHelper.GetTabChar(1) + "// 树相关的属性和方法");
        // Only the menu-style tree (type "2") tracks the currently selected parent menu.
        if (treeViewModel.TreeViewType == "2")
        {
            _Index.AppendLine(CommonHelper.GetTabChar(1) + "const [currenMenu, setCurrenMenu] = useState<any>(); // 当前选中的左侧菜单");
        }
        // Custom category trees and menus hold an array of selected keys, and other trees hold a
        // single string id.
        _Index.AppendLine(CommonHelper.GetTabChar(1) + "const [selectedId, setSelectedId] = useState<" + (!string.IsNullOrWhiteSpace(treeViewModel.UsedDefinedModeValue) || treeViewModel.TreeViewType == "2" ? "string[]>([])" : "string>()"));
        _Index.AppendLine(CommonHelper.GetTabChar(1) + "const [collapsible, setCollapsible] = useState<boolean>(false)");
        if (!string.IsNullOrWhiteSpace(treeViewModel.UsedDefinedModeValue))
        {
            _Index.AppendLine(CommonHelper.GetTabChar(1) + "const [categoryVisible, handleCategoryVisible] = useState<boolean>(false); // 定义用户自定义类别显示隐藏属性");
            _Index.AppendLine(CommonHelper.GetTabChar(1) + "// 加载用户自定义类别");
            _Index.AppendLine(CommonHelper.GetTabChar(1) + "const { run: loadType, loading: treeLoading, data: treeView = [] } = useRequest(() => {");
            // The user-defined value is written unquoted into the call, and the user's business id
            // comes from currentUser at runtime. The run handle loadType lets the page reload
            // categories after editing.
            _Index.AppendLine(CommonHelper.GetTabChar(2) + "return getCustomTypeTree({ CustomType: " + treeViewModel.UsedDefinedModeValue + ", BusinessManId: currentUser?.BusinessManID } as ParamsModel)");
            _Index.AppendLine(CommonHelper.GetTabChar(1) + "})");
        }
        else
        {
            // This resolves to the same name imported by IndexPageImport for this DataMode.
            var interfaceNameTemp = GetTreeInterfaceName(treeViewModel);
            string ProvinceCode = "";
            // With DataAuthority "2" the province code is fixed at generation time and followed by
            // extra flags. Example: mode "1100" with province "340000" emits
            // getServerpartTree(340000, null, true, false). Mode "1300" has no case here, so its
            // call gets no arguments.
            if (treeViewModel.DataAuthority == "2")
            {
                switch (treeViewModel.DataMode)
                {
                    case "1000":
                        ProvinceCode = treeViewModel.Province_Code + ", null, true";
                        break;
                    case "1100":
                        ProvinceCode = treeViewModel.Province_Code + ", null, true, false";
                        break;
                    case "1200":
                        ProvinceCode = treeViewModel.Province_Code + ", null, true";
                        break;
                    case "1400":
                        ProvinceCode = treeViewModel.Province_Code + ", null, true, false";
                        break;
                    case "2000":
                        ProvinceCode = treeViewModel.Province_Code + ", null, true";
                        break;
                    case "3000":
                        ProvinceCode = treeViewModel.Province_Code + ", null, true";
                        break;
                    case "3100":
                        ProvinceCode = treeViewModel.Province_Code + ", null, true, false";
                        break;
                }
            }
            else
            {
                // For any other authority, owner units are loaded with a literal 1, and every
                // other mode uses the logged-in user's province code.
                if (treeViewModel.DataMode == "1300")
                {
                    ProvinceCode = "1";
                }
                else
                {
                    ProvinceCode = "currentUser?.ProvinceCode";
                }
            }
            _Index.AppendLine(CommonHelper.GetTabChar(1) + "// 加载服务区树");
            // The default of [] lets the menu or tree render before the request resolves, and
            // treeLoading drives its loading state.
            _Index.AppendLine(CommonHelper.GetTabChar(1) + "const { loading: treeLoading, data: treeView = [] } = useRequest(() => { return " + interfaceNameTemp + "(" + ProvinceCode + ") })");
        }
        _Index.AppendLine("");
        // Menu mode needs its own selection handler and a recursive menu builder; other tree types
        // emit nothing further here.
        if (treeViewModel.TreeViewType == "2")
        {
            _Index.AppendLine(CommonHelper.GetTabChar(1) + "// 根据左侧选中的菜单加载右侧数据");
            _Index.AppendLine(CommonHelper.GetTabChar(1) + "const loadSelectedId = (item?: any) => {");
            _Index.AppendLine(CommonHelper.GetTabChar(2) + "setSelectedId(item.selectedKeys || []) // 选中的子菜单key");
            // Menu keys are "type-value" strings. Type '1' is a leaf item, whose parent is read
            // from keyPath. Example: key "1-25" with keyPath ["1-25","0-3"] sets the current menu
            // to "3".
            _Index.AppendLine(CommonHelper.GetTabChar(2) + "const [type, value] = item.key.split('-')");
            _Index.AppendLine(CommonHelper.GetTabChar(2) + "if (type === '1' && item.keyPath) {");
            // When keyPath has one entry, the item's own value is used, which covers leaves at the
            // top level.
            _Index.AppendLine(CommonHelper.GetTabChar(3) + "const newCurrentMenu = item.keyPath.length > 1 ? item.keyPath[1].split('-')[1] : item.keyPath[0].split('-')[1]");
            _Index.AppendLine(CommonHelper.GetTabChar(3) + "setCurrenMenu(newCurrentMenu)");
            _Index.AppendLine(CommonHelper.GetTabChar(2) + "}");
            _Index.AppendLine(CommonHelper.GetTabChar(2) + "else {");
            _Index.AppendLine(CommonHelper.GetTabChar(3) + "const newCurrentMenu = value");
            _Index.AppendLine(CommonHelper.GetTabChar(3) + "// 父级菜单新老相等 并且触发点击为 点击父级菜单");
            // Clicking the already-selected parent title again returns early, skipping the table
            // reload.
            _Index.AppendLine(CommonHelper.GetTabChar(3) + "if (newCurrentMenu === currenMenu && type === '0') {");
            _Index.AppendLine(CommonHelper.GetTabChar(4) + "return");
            _Index.AppendLine(CommonHelper.GetTabChar(3) + "}");
            _Index.AppendLine(CommonHelper.GetTabChar(3) + "setCurrenMenu(newCurrentMenu)");
            _Index.AppendLine(CommonHelper.GetTabChar(2) + "}");
            // Every other selection change reloads the table so it refetches with the new
            // selection.
            _Index.AppendLine(CommonHelper.GetTabChar(2) + "actionRef?.current?.reload()");
            _Index.AppendLine(CommonHelper.GetTabChar(1) + "}");
            _Index.AppendLine(CommonHelper.GetTabChar(1) + "// 生成左侧菜单");
            // The builder recurses: elements with children become SubMenu nodes and the rest
            // become Menu.Item. Both use key or value as the React key, and an icon is drawn only
            // when ico is set.
            _Index.AppendLine(CommonHelper.GetTabChar(1) + "const getMenuDom = (data: any[], callback: (item: any) => void) => {");
            _Index.AppendLine(CommonHelper.GetTabChar(2) + "return (data.map((element: any) => {");
            _Index.AppendLine(CommonHelper.GetTabChar(3) + "if (element.children && element.children.length > 0) {");
            _Index.AppendLine(CommonHelper.GetTabChar(4) + "return (");
            _Index.AppendLine(CommonHelper.GetTabChar(5) + "<SubMenu title={element.label}");
            _Index.AppendLine(CommonHelper.GetTabChar(6) + "icon={element.ico ? <Avatar src={element.ico} size={16} style={{ marginRight: 4 }} shape=\"square\" /> : null}");
            _Index.AppendLine(CommonHelper.GetTabChar(6) + "key={`${element.key || element.value}`}");
            // A parent title click goes to the same callback as a leaf selection, so
            // loadSelectedId handles both.
            _Index.AppendLine(CommonHelper.GetTabChar(6) + "onTitleClick={(item) => {");
            _Index.AppendLine(CommonHelper.GetTabChar(7) + "// 选中一级菜单");
            _Index.AppendLine(CommonHelper.GetTabChar(7) + "if (!currenMenu || item.key !== `${currenMenu?.key}`) {");
            _Index.AppendLine(CommonHelper.GetTabChar(8) + "callback.call(callback, item)");
            _Index.AppendLine(CommonHelper.GetTabChar(7) + "}");
            // Stopping propagation keeps the title click from also reaching enclosing elements.
            _Index.AppendLine(CommonHelper.GetTabChar(7) + "item.domEvent.stopPropagation();");
            _Index.AppendLine(CommonHelper.GetTabChar(6) + "}}");
            _Index.AppendLine(CommonHelper.GetTabChar(5) + ">");
            _Index.AppendLine(CommonHelper.GetTabChar(6) + "{element.children && element.children.length > 0 && getMenuDom(element.children, callback)}");
            _Index.AppendLine(CommonHelper.GetTabChar(5) + "</SubMenu>");
            _Index.AppendLine(CommonHelper.GetTabChar(4) + ")");
            _Index.AppendLine(CommonHelper.GetTabChar(3) + "}");
            _Index.AppendLine(CommonHelper.GetTabChar(3) + "return (<Menu.Item icon={element.ico ? <Avatar src={element.ico} size={16} shape=\"square\" /> : null}");
            _Index.AppendLine(CommonHelper.GetTabChar(4) + "key={`${element.key || element.value}`}>{element.label}</Menu.Item>)");
            _Index.AppendLine(CommonHelper.GetTabChar(2) + "}))");
            _Index.AppendLine(CommonHelper.GetTabChar(1) + "}");
        }
    }
}
