/*
 * Extends NOTICEINFOModel with extra string properties that hold search values: type and ID
 * strings, start, end and issued date bounds, app identifiers, and membership types and IDs. Each
 * property is marked [DataMember] and is a plain get/set over its own private field. There is no
 * validation, parsing or cross-field check, so an instance only carries values between the code
 * that fills it and the code that reads it.
 */
using System.Runtime.Serialization;//序列化命名空间

namespace AlsaRen.Common.Model
{
	/// <summary>
	/// NOTICEINFOSearchModel:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public class NOTICEINFOSearchModel:NOTICEINFOModel
	{
        #region Model
        /// <summary>
        /// All these fields start null and stay null until set. None is derived from another
        /// property, so setting one never changes another.
        /// </summary>
        private string _NOTICEINFO_TYPES;
        private string _SERVERPART_IDS;
        private string _SERVERPARTSHOP_IDS;
        /// <summary>
        /// Each date bound is kept as raw text and nothing here parses it into a DateTime. An
        /// unparseable string is accepted and can only fail where it is later read.
        /// </summary>
        private string _START_DATE_Start;
        private string _START_DATE_End;
        private string _END_DATE_Start;
        private string _END_DATE_End;
        private string _ISSUED_DATE_Start;
        private string _ISSUED_DATE_End;
        private string _APPGUID;
        private string _WECHATAPP_APPID;
        private string _MEMBERSHIP_TYPES;
        private string _MEMBERSHIP_IDS;

        [DataMember]
        public string NOTICEINFO_TYPES
        {
            // The guard uses string value equality. When the incoming value equals the stored one,
            // the write is skipped, which gives the same result as writing, so each setter acts as
            // a plain assignment.
            set { if (_NOTICEINFO_TYPES != value) { _NOTICEINFO_TYPES = value; } }
            get { return _NOTICEINFO_TYPES; }
        }
        [DataMember]
        public string SERVERPART_IDS
        {
            set { if (_SERVERPART_IDS != value) { _SERVERPART_IDS = value; } }
            get { return _SERVERPART_IDS; }
        }
        [DataMember]
        public string SERVERPARTSHOP_IDS
        {
            set { if (_SERVERPARTSHOP_IDS != value) { _SERVERPARTSHOP_IDS = value; } }
            get { return _SERVERPARTSHOP_IDS; }
        }
        [DataMember]
        public string START_DATE_Start
        {
            set { if (_START_DATE_Start != value) { _START_DATE_Start = value; } }
            get { return _START_DATE_Start; }
        }
        [DataMember]
        public string START_DATE_End
        {
            set { if (_START_DATE_End != value) { _START_DATE_End = value; } }
            get { return _START_DATE_End; }
        }
        [DataMember]
        public string END_DATE_Start
        {
            set { if (_END_DATE_Start != value) { _END_DATE_Start = value; } }
            get { return _END_DATE_Start; }
        }
        [DataMember]
        public string END_DATE_End
        {
            set { if (_END_DATE_End != value) { _END_DATE_End = value; } }
            get { return _END_DATE_End; }
        }
        [DataMember]
        public string ISSUED_DATE_Start
        {
            set { if (_ISSUED_DATE_Start != value) { _ISSUED_DATE_Start = value; } }
            get { return _ISSUED_DATE_Start; }
        }
        [DataMember]
        public string ISSUED_DATE_End
        {
            set { if (_ISSUED_DATE_End != value) { _ISSUED_DATE_End = value; } }
            get { return _ISSUED_DATE_End; }
        }
        /// <summary>
        /// 唯一标识App的GUID
        /// </summary>
        [DataMember]
        public string APPGUID
        {
            set { if (_APPGUID != value) { _APPGUID = value; } }
            get { return _APPGUID; }
        }
        /// <summary>
        /// 微信公众服务平台AppID
        /// </summary>
        [DataMember]
        public string WECHATAPP_APPID
        {
            set { if (_WECHATAPP_APPID != value) { _WECHATAPP_APPID = value; } }
            get { return _WECHATAPP_APPID; }
        }
        /// <summary>
        /// 1会员 2商家
        /// </summary>
        [DataMember]
        public string MEMBERSHIP_TYPES
        {
            // Stored as text, so the codes in the summary arrive as strings such as "1" or "2",
            // and nothing here rejects other text or a list of codes.
            set { if (_MEMBERSHIP_TYPES != value) { _MEMBERSHIP_TYPES = value; } }
            get { return _MEMBERSHIP_TYPES; }
        }
        [DataMember]
        public string MEMBERSHIP_IDS
        {
            set { if (_MEMBERSHIP_IDS != value) { _MEMBERSHIP_IDS = value; } }
            get { return _MEMBERSHIP_IDS; }
        }
        #endregion Model
	}
}
