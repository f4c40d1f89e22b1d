using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;
using System.Web;
using System.Web.Configuration;

namespace AlsaRen.Common.Model
{
    #region 模版模型
    /// <summary>
    /// 生成网页代码的字段
    /// </summary>
    public class CodeColumnModel
    {
        /// <summary>
        /// 获取数据的域名
        /// </summary>
        public string InterfaceDomainName { get; set; }
        /// <summary>
        /// 获取数据的路由
        /// </summary>
        public string InterfaceRoute { get; set; }
        /// <summary>
        /// 获取数据的方式
        /// </summary>
        public short? InterfaceAcceptVerbs { get; set; }
        /// <summary>
        /// 请求参数类型
        /// </summary>
        public short? InterfaceParamsType { get; set; }
        /// <summary>
        /// 获取数据的控制器
        /// </summary>
        public string InterfaceController { get; set; }
        /// <summary>
        /// 详情路由
        /// </summary>
        public string InterfaceDetailRoute { get; set; }
        /// <summary>
        /// 详情接口
        /// </summary>
        public short? InterfaceDetailAcceptVerbs { get; set; }
        /// <summary>
        /// 详情数据类型
        /// </summary>
        public short? InterfaceDetailResponseType { get; set; }
     
        #region 卡片列表
        /// <summary>
        /// 生成卡片列表的字段
        /// </summary>
        public string CardEnumField { get; set; }
        /// <summary>
        /// 生成详情的字段
        /// </summary>
        public string DetailEnumField { get; set; }
        /// <summary>
        /// 卡片标题数量
        /// </summary>
        public int PageSize { get; set; } = 10;
        /// <summary>
        /// 卡片标题字体大小
        /// </summary>
        public int CardTitleFontSize { get; set; } = 36;
        /// <summary>
        /// 卡片标题字体颜色
        /// </summary>
        public string CardTitleFontColor { get; set; } = "#FFFFFF";
        /// <summary>
        /// 卡片边框颜色
        /// </summary>
        public string CardBorderColor { get; set; } = "#E2E2E2";
        /// <summary>
        /// 菜单选中时候的背景色
        /// </summary>
        public string MenuSelectColor { get; set; } = "#F0F7FE";
        /// <summary>
        /// 徽标颜色
        /// </summary>
        public string BadgeColor { get; set; } = "#FB8B56";
        #endregion
        #region 列表

        #region 菜单
        /// <summary>
        /// 菜单分页显示的
        /// </summary>
        public DataField MenuPage { get; set; }
        /// <summary>
        /// 菜单分页显示的菜单
        /// </summary>
        public List<DataField> MenuPageValue { get; set; }
        /// <summary>
        /// 分日期查询
        /// </summary>
        public List<DataField> MenuDate { get; set; }
        /// <summary>
        /// 菜单分类查询
        /// </summary>
        public List<DataField> MenuDateOptions { get; set; }
        /// <summary>
        /// 菜单的其他项
        /// </summary>
        public DataField MenuOtherField { get; set; }
        /// <summary>
        /// 菜单的其他项菜单
        /// </summary>
        public List<DataField> MenuOtherValue { get; set; }
        #endregion

        #region 列表设计
        /// <summary>
        /// 左上角字段
        /// </summary>
        public DataField FirstLeftFiled { get; set; }
        /// <summary>
        /// 右上角字段
        /// </summary>
        public DataField FirstRightField { get; set; }
        /// <summary>
        /// 左下角字段
        /// </summary>
        public DataField SecondLeftField { get; set; }
        /// <summary>
        /// 右下角字段
        /// </summary>
        public DataField SecondRightField { get; set; }
        /// <summary>
        /// 中间左侧字段
        /// </summary>
        public DataField MiddleField { get; set; }
        /// <summary>
        /// 中间右侧字段
        /// </summary>
        public string MiddleSubField { get; set; }
        /// <summary>
        /// 中间右侧字段
        /// </summary>
        public DataField MiddleRightField { get; set; }
        /// <summary>
        /// 第四行左上角文字
        /// </summary>
        public DataField ForthLeftTopField { get; set; }
        /// <summary>
        /// 第四行右上角字段
        /// </summary>
        public DataField ForthRightTopField { get; set; }
        /// <summary>
        /// 第四行左中间字段
        /// </summary>
        public DataField ForthLeftMiddleField { get; set; }
        /// <summary>
        /// 第四行右中间字段
        /// </summary>
        public DataField ForthRightMiddleField { get; set; }
        /// <summary>
        /// 第四行左下角字段
        /// </summary>
        public DataField ForthLeftBottomField { get; set; }
        /// <summary>
        /// 第四行右下角字段
        /// </summary>
        public DataField ForthRightBottomField { get; set; }
        #endregion

        #region 详情设计
        /// <summary>
        /// 详情左上角字段
        /// </summary>
        public DataField DetailTopLeftField { get; set; }
        /// <summary>
        /// 详情右上角字段
        /// </summary>
        public DataField DetailTopRightField { get; set; }
        /// <summary>
        /// 详情左下角字段
        /// </summary>
        public DataField DetailBottomLeftField { get; set; }
        /// <summary>
        /// 详情右下角字段
        /// </summary>
        public DataField DetailBottomRightField { get; set; }
        #endregion
        #endregion

        #region 操作
        /// <summary>
        /// 操作的标题
        /// </summary>
        public string EditorTitle { get; set; }
        #endregion

        #region 详情参数
        /// <summary>
        /// 每行数量
        /// </summary>
        public int EveryLineCount { get; set; }
        #endregion
        #region 详情参数
        /// <summary>
        /// 详情的参数
        /// </summary>
        public string DetailParams { get; set; }
        /// <summary>
        /// 详情页表结构
        /// </summary>
        public DataTable DetailPage { get; set; }
        /// <summary>
        /// 参数列表
        /// </summary>
        public List<DataField> DetailPageArgs { get; set; }
        #endregion

    }
    /// <summary>
    /// One column's settings for a generated page. Ints default to 0 and strings to null, so a
    /// DataField that was never filled in reads as index 0 with ColumnFormat 0.
    /// </summary>
    public class DataField
    {
        /// <summary>
        /// 字段名
        /// </summary>
        public string ColumnName { get; set; }
        /// <summary>
        /// 字段值
        /// </summary>
        public string ColumnValue { get; set; }
        /// <summary>
        /// 字段注释
        /// </summary>
        public string ColumnComment { get; set; }
        /// <summary>
        /// 是否需要转换格式
        /// </summary>
        public int ColumnFormat { get; set; }
        /// <summary>
        /// A value type, so an index that was never set reads as 0 and cannot be told apart from a
        /// real first position.
        /// </summary>
        public int ColumnIndex { get; set; }
        /// <summary>
        /// Null until assigned. Code that reads it must allow for null as well as an empty string.
        /// </summary>
        public string ParamsName { get; set; }
        public string EnumField { get; set; }
        /// <summary>
        /// 替换yyyy-MM-dd hh:mm:ss -> yyyy年MM月dd日 hh:mm
        /// </summary>
        public bool ChangeDateField { get; set; } = false;
    }
    /// <summary>
    /// 生成网页代码
    /// </summary>
    public class WebPageCodeModel
    {
        /// <summary>
        /// 生成码条码
        /// </summary>
        public string CodeGuid { get; set; }
        /// <summary>
        /// 宿主网页ID
        /// </summary>
        public int HostInterfaceId { get; set; }
        /// <summary>
        /// 当前生成的模版类型
        ///0 列表
        ///1 详情
        ///2 添加
        ///3 修改
        /// </summary>
        public int? InterfaceType { get; set; }
        /// <summary>
        /// 宿主类名
        /// </summary>
        public string HostClassName { get; set; }
        /// <summary>
        /// 宿主模型名
        /// </summary>
        public string HostModelName { get; set; }
        /// <summary>
        /// 列表模式
        /// 1：一般列表
        /// 2：二维统计列表
        /// 3：三维统计列表
        /// 4：树图产品档案
        /// </summary>
        public int? ListType { get; set; }
        /// <summary>
        /// 模版树
        /// </summary>
        public TreeViewModel treeViewModel { get; set; }
        /// <summary>
        /// 参数命余空间
        /// </summary>
        public InterfaceNameSpaceModel interfaceNameSpaceModel { get; set; }
        /// <summary>
        /// 查询设置
        /// </summary>
        public SearchControlModel searchControlModel { get; set; }
        /// <summary>
        /// 类别布局
        /// </summary>
        public TableLayoutModel tableLayoutModel { get; set; }
        /// <summary>
        /// 附件布局
        /// </summary>
        public AttachmentLayoutModel attachmentLayoutModel { get; set; }
        /// <summary>
        /// 关联表
        /// </summary>
        public RelateInterfaceModel relateInterfaceModel { get; set; }
        /// <summary>
        /// 图表布局
        /// </summary>
        public WebChartModel webChartModel { get; set; }
        /// <summary>
        /// 菜单数据
        /// </summary>
        public string dtGVEModel { get; set; }
        /// <summary>
        /// 菜单其他数据
        /// </summary>
        public string dtGVEOtherModel { get; set; }
        /// <summary>
        /// 编辑器数据
        /// </summary>
        public string dtEditor { get; set; }
    }
    /// <summary>
    /// 生成页面代码的模版
    /// </summary>
    public class TreeViewModel
    {
        /// <summary>
        /// 菜单台账宽度
        /// </summary>
        public string TreeViewWidth { get; set; }
        /// <summary>
        /// 数据权限
        /// </summary>
        public string DataAuthority { get; set; }
        /// <summary>
        /// 初次查询
        /// </summary>
        public string InitialSearch { get; set; }
        /// <summary>
        /// 选择刷新
        /// </summary>
        public string SelectFresh { get; set; }
        /// <summary>
        /// 省级编码
        /// </summary>
        public string Province_Code { get; set; }
        /// <summary>
        /// 台账类别
        /// </summary>
        public string TreeViewType { get; set; }
        /// <summary>
        /// 台账模式
        /// </summary>
        public string DataMode { get; set; }
        /// <summary>
        /// 自定义模式返回的条件值
        /// </summary>
        public string UsedDefinedModeValue { get; set; }
        /// <summary>
        /// 自定义模式返回的条件文本
        /// </summary>
        public string UsedDefinedModeText { get; set; }
        /// <summary>
        /// 父级参数
        /// </summary>
        public string SearchParentParams { get; set; }
        /// <summary>
        /// 树状图查询参数
        /// </summary>
        public string SearchParams { get; set; }
    }
    /// <summary>
    /// 界面命名空间的模版
    /// </summary>
    public class InterfaceNameSpaceModel
    {
        /// <summary>
        /// 列表接口
        /// </summary>
        public string txtInterfaceName { get; set; }
        /// <summary>
        /// 参数名
        /// </summary>
        public string txtParamsName { get; set; }
        /// <summary>
        /// 主键字段
        /// </summary>
        public string DDLUniqueName { get; set; }
    }
    /// <summary>
    /// 查询控制
    /// </summary>
    public class SearchControlModel
    {
        /// <summary>
        /// 查询关键字字段对应的值字段
        /// </summary>
        public string DDLsearchKeyValue { get; set; }
        /// <summary>
        /// 查询关键字字段对应的文本字段
        /// </summary>
        public string DDLsearchKeyText { get; set; }
        /// <summary>
        /// 查询关键字字段
        /// </summary>
        public string DDLselect { get; set; }
        /// <summary>
        /// 时间控件开始时间
        /// </summary>
        public string DDLStartDate { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public string DDLEndDate { get; set; }
        /// <summary>
        /// 日期格式
        /// </summary>
        public string DateFormat { get; set; }
        /// <summary>
        /// 默认日期值
        /// 0无
        /// 1月初至今
        /// 2月末至今
        /// 3季初至今
        /// 4季末至今
        /// 5年初至今
        /// 6年末至今
        /// </summary>
        public string DefaultDateValue { get; set; }
    }
    /// <summary>
    /// 类别布局
    /// </summary>
    public class TableLayoutModel
    {
        /// <summary>
        /// 类别标题
        /// </summary>
        public string TableTitle { get; set; }
        /// <summary>
        /// 表格工具栏
        /// </summary>
        public string TableToolBar { get; set; }
        /// <summary>
        /// 表格统计标题
        /// </summary>
        public string SummaryTitle { get; set; }
        /// <summary>
        /// 显示操作
        /// </summary>
        public bool ShowOption { get; set; }
        /// <summary>
        /// 显示右键操作
        /// </summary>
        public bool ShowOptions { get; set; }
        /// <summary>
        /// 显示分页
        /// </summary>
        public bool ShowPagination { get; set; }
        /// <summary>
        /// 显示导出excel
        /// </summary>
        public bool ShowExportExcel { get; set; }
        /// <summary>
        /// 工具栏按钮显示的名称
        /// </summary>
        public string BtnNameToolBar { get; set; }
        /// <summary>
        /// 编辑页标题
        /// </summary>
        public string EditorTitle { get; set; }
        /// <summary>
        /// 编辑器展示宽度
        /// </summary>
        public string EditorWidth { get; set; }
        /// <summary>
        /// 导出excel的名称
        /// </summary>
        public string ExcelTitle { get; set; }
        /// <summary>
        /// 显示打印
        /// </summary>
        public bool ShowPrint { get; set; }
        /// <summary>
        /// 明细标题
        /// </summary>
        public string DrawerTitle { get; set; }
        /// <summary>
        /// 明细宽度
        /// </summary>
        public string DrawerWidth { get; set; }
        /// <summary>
        /// 明细字段
        /// </summary>
        public string DetailField { get; set; }
        /// <summary>
        /// 每行显示数量
        /// </summary>
        public int EveryLineCount { get; set; }
    }
    /// <summary>
    /// 附件布局
    /// </summary>
    public class AttachmentLayoutModel
    {
        /// <summary>
        /// 显示附件
        /// </summary>
        public string ShowAttachmentValue { get; set; }
        /// <summary>
        /// 附件类型
        /// </summary>
        public string Attachment_Type { get; set; }
        /// <summary>
        /// 附件字段
        /// </summary>
        public string Attachment_Field { get; set; }
        /// <summary>
        /// 上传类型
        /// </summary>
        public string Accept_Type { get; set; }
        /// <summary>
        /// 查附件
        /// </summary>
        public bool SearchAttachment { get; set; }
        /// <summary>
        /// 传附件
        /// </summary>
        public bool UploadAttachment { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string AttachmentTitle { get; set; }
        /// <summary>
        /// 存储表
        /// </summary>
        public string Storage_TableName { get; set; }
    }
    /// <summary>
    /// 关联表
    /// </summary>
    public class RelateInterfaceModel
    {
        /// <summary>
        /// 接口ID
        /// </summary>
        public int? RelateInterfaceId { get; set; }
        /// <summary>
        /// 类名
        /// </summary>
        public string RelateClassName { get; set; }
        /// <summary>
        /// 模型名
        /// </summary>
        public string RelateModelName { get; set; }
        /// <summary>
        /// 宿主表字段
        /// </summary>
        public string HostField { get; set; }
        /// <summary>
        /// 关联表字段
        /// </summary>
        public string RelateField { get; set; }
        /// <summary>
        /// 菜单数据
        /// </summary>
        public string dtGridViewExRelate { get; set; }
        /// <summary>
        /// 编辑器数据
        /// </summary>
        public string dtRelateEditorTable { get; set; }
    }
    /// <summary>
    /// 图表模型
    /// </summary>
    public class WebChartModel
    {
        /// <summary>
        /// 第一个表的ID
        /// </summary>
        public string FChartSession { get; set; }
        /// <summary>
        /// 第一个饼状图的字段
        /// </summary>
        public string FChartValue { get; set; }
        /// <summary>
        /// 第一个饼状图的字段值
        /// </summary>
        public string FChartText { get; set; }
        /// <summary>
        /// 第一个饼状图的名称
        /// </summary>
        public string FChartTitle { get; set; }
        /// <summary>
        /// 请求公共参数1表
        /// </summary>
        public string FChartParams { get; set; }

        /// <summary>
        /// 第二个表的ID
        /// </summary>
        public string SChartSession { get; set; }
        /// <summary>
        /// 第二个饼状图的字段
        /// </summary>
        public string SChartValue { get; set; }
        /// <summary>
        /// 第二个饼状图的字段值
        /// </summary>
        public string SChartText { get; set; }
        /// <summary>
        /// 第二个饼状图的名称
        /// </summary>
        public string SChartTitle { get; set; }
        /// <summary>
        /// 请求公共参数2表
        /// </summary>
        public string SChartParams { get; set; }
        /// <summary>
        /// 第三个表的ID
        /// </summary>
        public string TChartSession { get; set; }
        /// <summary>
        /// 第三个饼状图的字段
        /// </summary>
        public string TChartValue { get; set; }
        /// <summary>
        /// 第三个饼状图的字段值
        /// </summary>
        public string TChartText { get; set; }
        /// <summary>
        /// 第三个饼状图的名称
        /// </summary>
        public string TChartTitle { get; set; }
        /// <summary>
        /// 请求公共参数3表
        /// </summary>
        public string TChartParams { get; set; }
    }
    #region 结果参数
    /// <summary>
    /// Carries no DataContract attribute, so DataContractSerializer serializes every public
    /// read/write property. Adding a public property here also adds it to the serialized output.
    /// </summary>
    public class WebPageCodeResModel
    {
        /// <summary>
        /// 前端代码
        /// </summary>
        public string txtIndex_tsx { get; set; }
        /// <summary>
        /// 接口服务
        /// </summary>
        public string txtservice_ts { get; set; }
        /// <summary>
        /// 类型
        /// </summary>
        public string txtdata_d_ts { get; set; }
        /// <summary>
        /// 菜单文件
        /// </summary>
        public string txtroutes_ts { get; set; }
    }
    #endregion

    #endregion
    #region 安得设计
    /// <summary>
    /// Only members marked [DataMember] are serialized; the private fields below are not. No Name
    /// or Order is given, so each element takes its property's name and members are written in
    /// alphabetical order. Renaming a property changes the serialized form, and readers expecting
    /// the old name get null.
    /// </summary>
    [DataContract]
    public class ANTDROUTEModel
    {
        #region Private Members
        /// <summary>
        /// Every value-type field is nullable, so an unset value stays null rather than becoming 0
        /// or DateTime.MinValue. EmitDefaultValue is left at true, so null members are still
        /// written, as nil elements.
        /// </summary>
        private int? _ANTDROUTE_ID;
        private int? _ANTDROUTE_PID;
        private string _ANTDROUTE_PATH;
        private string _ANTDROUTE_NAME;
        private string _ANTDROUTE_COMPONENT;
        private string _ANTDROUTE_AUTHORITY;
        private string _ANTDROUTE_ICON;
        private int? _ANTDROUTE_INDEX;
        private short? _ANTDROUTE_VISIBLE;
        private string _ANTDROUTE_REDIRECT;
        private short? _ANTDROUTE_STATE;
        private DateTime? _OPERATE_DATE;
        private string _ANTDROUTE_DESC;
        #endregion

        /// <summary>
        /// 主键ID
        /// </summary>
        [DataMember]
        public int? ANTDROUTE_ID
        {
            // Returns the field as stored, with no defaulting, so a null set earlier comes back as
            // null.
            get
            {
                return _ANTDROUTE_ID;
            }
            set
            {
                // The lifted != on int? treats two nulls as equal and treats null and any number
                // as unequal. The write is skipped only when the value is truly unchanged. Nothing
                // else runs in this branch, so the outcome matches a plain assignment. Any side
                // effect added inside it would run only on a real change.
                if (_ANTDROUTE_ID != value)
                {
                    _ANTDROUTE_ID = value;
                }
            }
        }

        /// <summary>
        /// 父级ID
        /// </summary>
        [DataMember]
        public int? ANTDROUTE_PID
        {
            get
            {
                return _ANTDROUTE_PID;
            }
            set
            {
                if (_ANTDROUTE_PID != value)
                {
                    _ANTDROUTE_PID = value;
                }
            }
        }
        /// <summary>
        /// 链接
        /// </summary>
        [DataMember]
        public String ANTDROUTE_PATH
        {
            get
            {
                return _ANTDROUTE_PATH;
            }
            set
            {
                // For strings, != compares contents, not references, so an equal string from
                // another source is not reassigned. Null and an empty string compare unequal, so
                // switching between them counts as a change.
                if (_ANTDROUTE_PATH != value)
                {
                    _ANTDROUTE_PATH = value;
                }
            }
        }

        /// <summary>
        /// 名称
        /// </summary>
        [DataMember]
        public String ANTDROUTE_NAME
        {
            get
            {
                return _ANTDROUTE_NAME;
            }
            set
            {
                if (_ANTDROUTE_NAME != value)
                {
                    _ANTDROUTE_NAME = value;
                }
            }
        }

        /// <summary>
        /// 组件
        /// </summary>
        [DataMember]
        public String ANTDROUTE_COMPONENT
        {
            get
            {
                return _ANTDROUTE_COMPONENT;
            }
            set
            {
                if (_ANTDROUTE_COMPONENT != value)
                {
                    _ANTDROUTE_COMPONENT = value;
                }
            }
        }

        /// <summary>
        /// 权限
        /// </summary>
        [DataMember]
        public String ANTDROUTE_AUTHORITY
        {
            get
            {
                return _ANTDROUTE_AUTHORITY;
            }
            set
            {
                if (_ANTDROUTE_AUTHORITY != value)
                {
                    _ANTDROUTE_AUTHORITY = value;
                }
            }
        }

        /// <summary>
        /// 图标
        /// </summary>
        [DataMember]
        public String ANTDROUTE_ICON
        {
            get
            {
                return _ANTDROUTE_ICON;
            }
            set
            {
                if (_ANTDROUTE_ICON != value)
                {
                    _ANTDROUTE_ICON = value;
                }
            }
        }

        /// <summary>
        /// 序号
        /// </summary>
        [DataMember]
        public int? ANTDROUTE_INDEX
        {
            get
            {
                return _ANTDROUTE_INDEX;
            }
            set
            {
                if (_ANTDROUTE_INDEX != value)
                {
                    _ANTDROUTE_INDEX = value;
                }
            }
        }

        /// <summary>
        /// 是否显示
        /// </summary>
        [DataMember]
        public short? ANTDROUTE_VISIBLE
        {
            get
            {
                return _ANTDROUTE_VISIBLE;
            }
            set
            {
                // short? rather than bool. Any short value, or null, can be stored, and this
                // setter applies no range check.
                if (_ANTDROUTE_VISIBLE != value)
                {
                    _ANTDROUTE_VISIBLE = value;
                }
            }
        }

        /// <summary>
        /// 重定向
        /// </summary>
        [DataMember]
        public String ANTDROUTE_REDIRECT
        {
            get
            {
                return _ANTDROUTE_REDIRECT;
            }
            set
            {
                if (_ANTDROUTE_REDIRECT != value)
                {
                    _ANTDROUTE_REDIRECT = value;
                }
            }
        }

        /// <summary>
        /// 状态
        /// </summary>
        [DataMember]
        public short? ANTDROUTE_STATE
        {
            get
            {
                return _ANTDROUTE_STATE;
            }
            set
            {
                if (_ANTDROUTE_STATE != value)
                {
                    _ANTDROUTE_STATE = value;
                }
            }
        }

        /// <summary>
        /// 操作时间
        /// </summary>
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            get
            {
                return _OPERATE_DATE;
            }
            set
            {
                // DateTime comparison looks only at ticks and ignores Kind. A new value with the
                // same ticks but a different Kind compares equal, so it is not stored, and the old
                // Kind is kept.
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
        }

        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public String ANTDROUTE_DESC
        {
            get
            {
                return _ANTDROUTE_DESC;
            }
            set
            {
                if (_ANTDROUTE_DESC != value)
                {
                    _ANTDROUTE_DESC = value;
                }
            }
        }

    }

    /// <summary>
    /// Serialized the same way as ANTDROUTEModel. Only the [DataMember] properties are written,
    /// under their own names and in alphabetical order, so renaming one changes the serialized
    /// form.
    /// </summary>
    [DataContract]
    public class AUDITTASKSDETILSModel
    {
        #region Private Members
        /// <summary>
        /// As above, value-type fields are nullable so that "not set" stays distinct from 0. Nulls
        /// are written as nil elements when serialized.
        /// </summary>
        private int? _AUDITTASKSDETILS_ID;
        private int? _AUDITTASKS_ID;
        private int? _STRATTIME;
        private int? _ENDTIME;
        private DateTime? _OPERATE_DATE;
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        private string _AUDITTASKS_DESC;
        private short? _ISVALID;
        private string _CHECKACCOUNT_CODE;
        #endregion

        /// <summary>
        /// 主键ID
        /// </summary>
        [DataMember]
        public int? AUDITTASKSDETILS_ID
        {
            get
            {
                return _AUDITTASKSDETILS_ID;
            }
            set
            {
                // Same guard as in ANTDROUTEModel. A null-to-null assignment is skipped, and any
                // other differing value is stored.
                if (_AUDITTASKSDETILS_ID != value)
                {
                    _AUDITTASKSDETILS_ID = value;
                }
            }
        }

        /// <summary>
        /// 表头ID
        /// </summary>
        [DataMember]
        public int? AUDITTASKS_ID
        {
            get
            {
                return _AUDITTASKS_ID;
            }
            set
            {
                if (_AUDITTASKS_ID != value)
                {
                    _AUDITTASKS_ID = value;
                }
            }
        }

        /// <summary>
        /// 稽核频率
        /// </summary>
        [DataMember]
        public int? STRATTIME
        {
            get
            {
                return _STRATTIME;
            }
            set
            {
                if (_STRATTIME != value)
                {
                    _STRATTIME = value;
                }
            }
        }

        /// <summary>
        /// 稽核周期
        /// </summary>
        [DataMember]
        public int? ENDTIME
        {
            get
            {
                return _ENDTIME;
            }
            set
            {
                if (_ENDTIME != value)
                {
                    _ENDTIME = value;
                }
            }
        }

        /// <summary>
        /// 操作时间
        /// </summary>
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            get
            {
                return _OPERATE_DATE;
            }
            set
            {
                // As in ANTDROUTEModel, the comparison ignores DateTime.Kind, so a same-ticks
                // value with a different Kind leaves the stored Kind in place.
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
        }

        /// <summary>
        /// 操作ID
        /// </summary>
        [DataMember]
        public int? STAFF_ID
        {
            get
            {
                return _STAFF_ID;
            }
            set
            {
                if (_STAFF_ID != value)
                {
                    _STAFF_ID = value;
                }
            }
        }

        /// <summary>
        /// 操作员
        /// </summary>
        [DataMember]
        public String STAFF_NAME
        {
            get
            {
                return _STAFF_NAME;
            }
            set
            {
                // Ordinal content comparison. A name differing only in letter case counts as a
                // change and is stored.
                if (_STAFF_NAME != value)
                {
                    _STAFF_NAME = value;
                }
            }
        }

        /// <summary>
        /// 稽核描述
        /// </summary>
        [DataMember]
        public String AUDITTASKS_DESC
        {
            get
            {
                return _AUDITTASKS_DESC;
            }
            set
            {
                if (_AUDITTASKS_DESC != value)
                {
                    _AUDITTASKS_DESC = value;
                }
            }
        }

        /// <summary>
        /// 是否有效
        /// </summary>
        [DataMember]
        public short? ISVALID
        {
            get
            {
                return _ISVALID;
            }
            set
            {
                // No check is made on the stored short; any value, including null, passes through
                // unchanged.
                if (_ISVALID != value)
                {
                    _ISVALID = value;
                }
            }
        }

        /// <summary>
        /// 稽核台账
        /// </summary>
        [DataMember]
        public String CHECKACCOUNT_CODE
        {
            get
            {
                return _CHECKACCOUNT_CODE;
            }
            set
            {
                if (_CHECKACCOUNT_CODE != value)
                {
                    _CHECKACCOUNT_CODE = value;
                }
            }
        }

    }
    #endregion
}
