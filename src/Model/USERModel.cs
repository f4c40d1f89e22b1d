/*
 * Carries one user account's data across a DataContract serialization boundary, mostly as nullable
 * values where null means "not supplied" rather than zero. Every property marked DataMember is
 * opt-in for the serializer. Unmarked members, including the private backing fields, stay out of
 * the payload. None of the properties has logic beyond storing its value, so related values such
 * as single and plural IDs, flags and expiry, or the server-part lists are never derived from one
 * another and must be set together by callers. USERTYPE_ID ties a user to USERTYPEModel, whose
 * UserList can hold instances of this class.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// With no Name or Namespace given, the contract name is the class name and its namespace comes
    /// from the CLR namespace. Member names are the property names, ordered alphabetically.
    /// Renaming the class, its namespace or any DataMember property therefore changes the wire
    /// format seen by existing clients.
    /// </summary>
    [DataContract()]
    public class USERModel
    {
        /// <summary>
        /// Nullable so that a missing value in the payload or query stays null instead of
        /// collapsing to 0, which keeps "not set" distinct from a real ID.
        /// </summary>
        private int? _USER_ID;
        /// <summary>
        /// 用户编号
        /// <summary>
        [DataMember()]
        public int? USER_ID
        {
            get { return _USER_ID; }
            // The guard uses lifted nullable inequality, so null over null and 5 over 5 skip the
            // write, while null over 5 or 5 over null assign. Since nothing else happens in the
            // setter, the result always equals a plain assignment.
            set { if (this._USER_ID != value) { this._USER_ID = value; } }
        }
        /// <summary>
        /// 用户编号结集
        /// <summary>
        [DataMember()]
        public String USER_IDS { get; set; }
        /// <summary>
        /// Stored independently of USER_ID: nothing here computes or checks one from the other, so
        /// a caller that changes USER_ID must also refresh this value itself.
        /// </summary>
        private string _USER_ID_Encrypted;
        /// <summary>
        /// 用户编号-加密
        /// <summary>
        [DataMember()]
        public string USER_ID_Encrypted
        {
            get { return _USER_ID_Encrypted; }
            // For strings, != compares content, not reference. Assigning new string('a', 1) when
            // the field already holds "a" leaves the original instance in place.
            set { if (this._USER_ID_Encrypted != value) { this._USER_ID_Encrypted = value; } }
        }
        /// <summary>
        /// Matches USERTYPEModel.USERTYPE_ID. UserTypeIds below is a separate free-form string that
        /// this class never parses or keeps in step with this single value.
        /// </summary>
        private int? _USERTYPE_ID;
        /// <summary>
        /// 用户类型ID
        /// <summary>
        [DataMember()]
        public int? USERTYPE_ID
        {
            get { return _USERTYPE_ID; }
            set { if (this._USERTYPE_ID != value) { this._USERTYPE_ID = value; } }
        }
        /// <summary>
        /// 多个用户类型
        /// <summary>
        [DataMember()]
        public String UserTypeIds { get; set; }

        private string _USER_NAME;
        /// <summary>
        /// 用户名称
        /// <summary>
        [DataMember()]
        public string USER_NAME
        {
            get { return _USER_NAME; }
            set { if (this._USER_NAME != value) { this._USER_NAME = value; } }
        }
        private string _USER_PASSPORT;
        /// <summary>
        /// 用户登录帐号
        /// <summary>
        [DataMember()]
        public string USER_PASSPORT
        {
            get { return _USER_PASSPORT; }
            set { if (this._USER_PASSPORT != value) { this._USER_PASSPORT = value; } }
        }
        /// <summary>
        /// A DataMember like the rest, so it is written into every serialized copy of this object
        /// exactly as assigned. No hashing or masking happens in this class.
        /// </summary>
        private string _USER_PASSWORD;
        /// <summary>
        /// 用户登录密码
        /// <summary>
        [DataMember()]
        public string USER_PASSWORD
        {
            get { return _USER_PASSWORD; }
            set { if (this._USER_PASSWORD != value) { this._USER_PASSWORD = value; } }
        }
        private int? _USER_TIMEOUT;
        /// <summary>
        /// 会话有效时效
        /// <summary>
        [DataMember()]
        public int? USER_TIMEOUT
        {
            get { return _USER_TIMEOUT; }
            set { if (this._USER_TIMEOUT != value) { this._USER_TIMEOUT = value; } }
        }
        private int? _USER_INDEX;
        /// <summary>
        /// 序号
        /// <summary>
        [DataMember()]
        public int? USER_INDEX
        {
            get { return _USER_INDEX; }
            set { if (this._USER_INDEX != value) { this._USER_INDEX = value; } }
        }

        /// <summary>
        /// Kept separate from USER_EXPIRY, and the class enforces no rule between them. An object
        /// can hold both a permanent flag and an expiry date, and readers must decide which one
        /// wins.
        /// </summary>
        private int? _USER_INDEFINIT;
        /// <summary>
        /// 永久有效
        /// <summary>
        [DataMember()]
        public int? USER_INDEFINIT
        {
            get { return _USER_INDEFINIT; }
            set { if (this._USER_INDEFINIT != value) { this._USER_INDEFINIT = value; } }
        }
        private DateTime? _USER_EXPIRY;
        /// <summary>
        /// 失效时间
        /// <summary>
        [DataMember()]
        public DateTime? USER_EXPIRY
        {
            get { return _USER_EXPIRY; }
            // DateTime equality compares only ticks, not Kind. Assigning a UTC value with the same
            // ticks as the stored local value is treated as equal and skipped, so the old Kind
            // remains.
            set { if (this._USER_EXPIRY != value) { this._USER_EXPIRY = value; } }
        }
        private string _USER_CITYAUTHORITY;
        /// <summary>
        /// 允许操作城市列表
        /// <summary>
        [DataMember()]
        public string USER_CITYAUTHORITY
        {
            get { return _USER_CITYAUTHORITY; }
            set { if (this._USER_CITYAUTHORITY != value) { this._USER_CITYAUTHORITY = value; } }
        }
        private short? _USER_REPEATLOGON;
        /// <summary>
        /// 允许重复登录
        /// <summary>
        [DataMember()]
        public short? USER_REPEATLOGON
        {
            get { return _USER_REPEATLOGON; }
            // A short? flag like USER_PATTERN, SUPER_ADMIN and USER_STATUS. Null means unset, and
            // no range is enforced, so any short value is accepted.
            set { if (this._USER_REPEATLOGON != value) { this._USER_REPEATLOGON = value; } }
        }
        private string _USER_MOBILEPHONE;
        /// <summary>
        /// 用户手机号
        /// <summary>
        [DataMember()]
        public string USER_MOBILEPHONE
        {
            get { return _USER_MOBILEPHONE; }
            set { if (this._USER_MOBILEPHONE != value) { this._USER_MOBILEPHONE = value; } }
        }
        private int? _USER_PROVINCE;
        /// <summary>
        /// 用户的省份权限
        /// <summary>
        [DataMember()]
        public int? USER_PROVINCE
        {
            get { return _USER_PROVINCE; }
            set { if (this._USER_PROVINCE != value) { this._USER_PROVINCE = value; } }
        }
        private string _PROVINCE_UNIT;
        /// <summary>
        /// 查询对应的省份单位
        /// <summary>
        [DataMember()]
        public string PROVINCE_UNIT
        {
            get { return _PROVINCE_UNIT; }
            set { if (this._PROVINCE_UNIT != value) { this._PROVINCE_UNIT = value; } }
        }
        /// <summary>
        /// Independent of BUSINESSMAN_IDS and BUSINESSMAN_NAME. Setting one does not update the
        /// others, and no format is imposed on the plural string.
        /// </summary>
        private int? _BUSINESSMAN_ID;
        /// <summary>
        /// 业务商编号  关联业务商  默认使用  否则 会有其他条件 为 0
        /// <summary>
        [DataMember()]
        public int? BUSINESSMAN_ID
        {
            get { return _BUSINESSMAN_ID; }
            set { if (this._BUSINESSMAN_ID != value) { this._BUSINESSMAN_ID = value; } }
        }
        private string _BUSINESSMAN_IDS;
        /// <summary>
        /// 用户关联的业务商编号
        /// <summary>
        [DataMember()]
        public string BUSINESSMAN_IDS
        {
            get { return _BUSINESSMAN_IDS; }
            set { if (this._BUSINESSMAN_IDS != value) { this._BUSINESSMAN_IDS = value; } }
        }
        private string _BUSINESSMAN_NAME;
        /// <summary>
        /// 用户关联的业务商名称
        /// <summary>
        [DataMember()]
        public string BUSINESSMAN_NAME
        {
            get { return _BUSINESSMAN_NAME; }
            set { if (this._BUSINESSMAN_NAME != value) { this._BUSINESSMAN_NAME = value; } }
        }
        private short? _USER_PATTERN;
        /// <summary>
        /// 用户区分(0 普通用户 ，1业务商，2 运维商 如果这样统一 情况下  多业务商 在此如果设定)
        /// <summary>
        [DataMember()]
        public short? USER_PATTERN
        {
            get { return _USER_PATTERN; }
            // Shares its value scheme with USERTYPEModel.USERTYPE_PATTERN, but nothing here copies
            // or validates the type's value onto the user.
            set { if (this._USER_PATTERN != value) { this._USER_PATTERN = value; } }
        }

        private short? _SUPER_ADMIN;
        /// <summary>
        /// 系统级用户
        /// <summary>
        [DataMember()]
        public short? SUPER_ADMIN
        {
            get { return _SUPER_ADMIN; }
            set { if (this._SUPER_ADMIN != value) { this._SUPER_ADMIN = value; } }
        }

        private short? _USER_STATUS;
        /// <summary>
        /// 用户状态
        /// <summary>
        [DataMember()]
        public short? USER_STATUS
        {
            get { return _USER_STATUS; }
            set { if (this._USER_STATUS != value) { this._USER_STATUS = value; } }
        }
        private int? _STAFF_ID;
        /// <summary>
        /// 对应工作人员
        /// <summary>
        [DataMember()]
        public int? STAFF_ID
        {
            get { return _STAFF_ID; }
            set { if (this._STAFF_ID != value) { this._STAFF_ID = value; } }
        }

        private string _STAFF_NAME;
        /// <summary>
        /// 对应工作人员
        /// <summary>
        [DataMember()]
        public string STAFF_NAME
        {
            get { return _STAFF_NAME; }
            set { if (this._STAFF_NAME != value) { this._STAFF_NAME = value; } }
        }
        private DateTime? _OPERATE_DATE;
        /// <summary>
        /// 生成时间
        /// <summary>
        [DataMember()]
        public DateTime? OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set { if (this._OPERATE_DATE != value) { this._OPERATE_DATE = value; } }
        }
        private string _USER_DESC;
        /// <summary>
        /// 备注
        /// <summary>
        [DataMember()]
        public string USER_DESC
        {
            get { return _USER_DESC; }
            set { if (this._USER_DESC != value) { this._USER_DESC = value; } }
        }
        private string _USER_HEADIMGURL;
        /// <summary>
        /// 用户头像
        /// <summary>
        [DataMember()]
        public string USER_HEADIMGURL
        {
            get { return _USER_HEADIMGURL; }
            set { if (this._USER_HEADIMGURL != value) { this._USER_HEADIMGURL = value; } }
        }

        private string _IDENTITY_CODE;
        /// <summary>
        /// 身份证号码
        /// <summary>
        [DataMember()]
        public string IDENTITY_CODE
        {
            get { return _IDENTITY_CODE; }
            set { if (this._IDENTITY_CODE != value) { this._IDENTITY_CODE = value; } }
        }

        /// <summary>
        /// This and the two arrays below are auto-properties without initializers, so they are null
        /// until assigned, including after deserialization when the payload omits them. Callers
        /// must null-check before iterating.
        /// </summary>
        [DataMember()]
        public String ServerpartIds { get; set; }
        [DataMember()]
        public String[] ServerpartList { get; set; }
        /// <summary>
        /// Unlike the nullable fields above, the Boolean members that follow deserialize to false
        /// when absent, so a missing permission cannot be told apart from a denied one.
        /// </summary>
        [DataMember()]
        public Int32[] ServerpartShopList { get; set; }

        /// <summary>
        /// 业务商名称列表
        /// </summary>
        [DataMember()]
        public List<String> ShopNameList { get; set; }

        /// <summary>
        /// 是否有分析的权限
        /// </summary>
        [DataMember()]
        public Boolean AnalysisPermission { get; set; }

        /// <summary>
        /// 是否有推送权限
        /// </summary>
        [DataMember()]
        public Boolean PushPermission { get; set; }

        /// <summary>
        /// 推送权限
        /// <summary>
        [DataMember()]
        public List<CommonTypeModel> PushList { get; set; }

        /// <summary>
        /// 版本系统角色
        /// </summary>
        [DataMember()]
        public Int32[] SystemRoleList { get; set; }

        /// <summary>
        /// 角色ids
        /// </summary>
        [DataMember()]
        public String SYSTEMROLE_IDS { get; set; }
    }
}
