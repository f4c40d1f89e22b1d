namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 推送模型
    /// </summary>
    public class WeChatPushModel
    {
        /// <summary>
        /// 内容模型
        /// </summary>
        private PushContent _PushContentObject;

        /// <summary>
        /// 推送业务类型(1：巡查任务 2：领用签收 3：预警消息 4：任务激励 5：驳回激励)
        /// </summary>
        private int _BusinessType;

        /// <summary>
        /// 推送业务ID
        /// </summary>
        private int _BusinessID;

        /// <summary>
        /// 参数模型
        /// </summary>
        private PushParameter _PushParameterObject;

        /// <summary>
        /// 推送模块
        /// </summary>
        private string _PushModule;

        /// <summary>
        /// 接收的会员手机号
        /// </summary>
        private string _PushPhoneNum;
        /// <summary>
        /// 跳转地址
        /// </summary>
        private string _JumpUrl;
        /// <summary>
        /// 小程序AppID
        /// </summary>
        private string _AppletAppId;


        /// <summary>
        /// 内容模型
        /// </summary>
        public PushContent PushContentObject
        {
            // Null until assigned; no default content object is created.
            get { return _PushContentObject; }
            set { _PushContentObject = value; }
        }

        /// <summary>
        /// 推送业务类型(1：巡查任务 2：领用签收 3：预警消息 4：任务激励 5：驳回激励)
        /// </summary>
        public int BusinessType
        {
            // The default 0 is none of the listed codes 1 to 5, so a push built without setting it
            // has no listed type.
            get { return _BusinessType; }
            set { _BusinessType = value; }
        }

        /// <summary>
        /// 推送业务ID
        /// </summary>
        public int BusinessID
        {
            get { return _BusinessID; }
            set { _BusinessID = value; }
        }

        /// <summary>
        /// 参数模型
        /// </summary>
        public PushParameter PushParameterObject
        {
            // Null until assigned, like the content object.
            get { return _PushParameterObject; }
            set { _PushParameterObject = value; }
        }

        /// <summary>
        /// 推送模块
        /// </summary>
        public string PushModule
        {
            get { return _PushModule; }
            set { _PushModule = value; }
        }

        /// <summary>
        /// 接收的会员手机号
        /// </summary>
        public string PushPhoneNum
        {
            // The recipient is identified by phone number alone; no member id is carried.
            get { return _PushPhoneNum; }
            set { _PushPhoneNum = value; }
        }
        /// <summary>
        /// 消息跳转地址
        /// </summary>
        public string JumpUrl
        {
            get { return _JumpUrl; }
            set { _JumpUrl = value; }
        }

        /// <summary>
        /// 小程序AppID（一般推送只用微信公众号一个AppID即可）
        /// </summary>
        public string AppletAppId
        {
            get { return _AppletAppId; }
            set { _AppletAppId = value; }
        }

        /// <summary>
        /// 是否推送微服务
        /// </summary>
        private bool _PushAppletApp = true;
        /// <summary>
        /// 是否推送微服务
        /// </summary>
        public bool PushAppletApp
        {
            // Defaults to true, so the applet push stays on unless it is set to false.
            get { return _PushAppletApp; }
            set { _PushAppletApp = value; }
        }

    }
    /// <summary>
    /// 推送内容模型
    /// </summary>
    public class PushContent
    {
        /// <summary>
        /// 推送标题
        /// </summary>
        private string _TitleContent;

        /// <summary>
        /// 推送的内容1
        /// </summary>
        private string _FisrtContent;

        /// <summary>
        /// 推送内容2
        /// </summary>
        private string _SecondContent;

        /// <summary>
        /// 推送的内容3
        /// </summary>
        private string _ThirdContent;

        /// <summary>
        /// 推送的内容4
        /// </summary>
        private string _FourthContent;

        /// <summary>
        /// 推送内容5
        /// </summary>
        private string _FifthContent;

        /// <summary>
        /// 推送内容完结语
        /// </summary>
        private string _LastContent;

        /// <summary>
        /// 推送方式 1：单独发 2：合并发（取首条内容带上总数量）
        /// </summary>
        private int _PushLineLength = 2;

        /// <summary>
        /// 推送标题
        /// </summary>
        public string TitleContent
        {
            // Content slots that are never set stay null, and the getters return them as null.
            get { return _TitleContent; }
            set { _TitleContent = value; }
        }

        /// <summary>
        /// 推送的内容1
        /// </summary>
        public string FisrtContent
        {
            get { return _FisrtContent; }
            set { _FisrtContent = value; }
        }

        /// <summary>
        /// 推送内容2
        /// </summary>
        public string SecondContent
        {
            get { return _SecondContent; }
            set { _SecondContent = value; }
        }

        /// <summary>
        /// 推送的内容3
        /// </summary>
        public string ThirdContent
        {
            get { return _ThirdContent; }
            set { _ThirdContent = value; }
        }

        /// <summary>
        /// 推送的内容4
        /// </summary>
        public string FourthContent
        {
            get { return _FourthContent; }
            set { _FourthContent = value; }
        }

        /// <summary>
        /// 推送内容5
        /// </summary>
        public string FifthContent
        {
            get { return _FifthContent; }
            set { _FifthContent = value; }
        }

        /// <summary>
        /// 推送内容完结语
        /// </summary>
        public string LastContent
        {
            get { return _LastContent; }
            set { _LastContent = value; }
        }

        /// <summary>
        /// 推送方式 1：单独发 2：合并发（取首条内容带上总数量）
        /// </summary>
        public int PushLineLength
        {
            // Holds a send-mode code, not a length. The default 2 means merged sending, so set 1
            // explicitly to get one push per item.
            get { return _PushLineLength; }
            set { _PushLineLength = value; }
        }

    }

    /// <summary>
    /// 推送参数模型
    /// </summary>
    public class PushParameter
    {
        /// <summary>
        /// 用户权限类型：1序列号上级 2服务区负责人 3服务区经理 4服务区员工
        /// </summary>
        private int _GroupType;
        /// <summary>
        /// 省份代码
        /// </summary>
        private int _ProvinceCode;
        /// <summary>
        /// 服务区集合
        /// </summary>
        private string _ServerpartIds;
        /// <summary>
        /// 统计时间
        /// </summary>
        private string _StatisticsDate;

        /// <summary>
        /// 用户权限类型：1序列号上级 2服务区负责人 3服务区经理 4服务区员工
        /// </summary>
        public int GroupType
        {
            // The default 0 is none of the listed codes 1 to 4.
            get { return _GroupType; }
            set { _GroupType = value; }
        }

        /// <summary>
        /// 省份代码(全量查询不用传该字段)
        /// </summary>
        public int ProvinceCode
        {
            // As a non-nullable int, an omitted province reads as 0 and cannot be told apart from
            // an explicit 0.
            get { return _ProvinceCode; }
            set { _ProvinceCode = value; }
        }

        /// <summary>
        /// 服务区集合
        /// </summary>
        public string ServerpartIds
        {
            // All rest stops travel in one string, and this class does not fix its separator.
            get { return _ServerpartIds; }
            set { _ServerpartIds = value; }
        }

        /// <summary>
        /// 统计时间
        /// </summary>
        public string StatisticsDate
        {
            // Kept as text; any date parsing and its format are left to the reader.
            get { return _StatisticsDate; }
            set { _StatisticsDate = value; }
        }

    }
}
