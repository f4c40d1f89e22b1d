/*
 * Holds one RTNOTICEINFO record for DataContract serialization: its own ID, a NOTICEINFO ID, app
 * GUID and WeChat AppID values, membership type and ID, and staff and operate-date details. Most
 * values come in pairs of a singular property and a plural string property, such as NOTICEINFO_ID
 * with NOTICEINFO_IDS. The class never links a pair, so setting one leaves its partner untouched.
 * Each property reads and writes only its own private field.
 */
using System;
using System.Runtime.Serialization;//序列化命名空间

namespace AlsaRen.Common.Model
{
	/// <summary>
	/// RTNOTICEINFOModel:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[DataContract]
	public class RTNOTICEINFOModel
	{
		#region Model
		/// <summary>
		/// Nullable numeric and date fields default to null, so a serialized instance can tell an
		/// unset value apart from 0 or DateTime.MinValue.
		/// </summary>
		private int? _RTNOTICEINFO_ID;
		private int? _NOTICEINFO_ID;
		private string _NOTICEINFO_IDS;
		private string _APPGUID;
		private string _APPGUIDS;
		private string _WECHATAPP_APPID;
		private string _WECHATAPP_APPIDS;
		/// <summary>
		/// MEMBERSHIP_TYPE is a string even though its summary lists numeric codes, while
		/// MEMBERSHIP_ID is an int?, so type codes travel as text.
		/// </summary>
		private string _MEMBERSHIP_TYPE;
		private string _MEMBERSHIP_TYPES;
		private int? _MEMBERSHIP_ID;
		private string _MEMBERSHIP_IDS;
		private int? _STAFF_ID;
		private string _STAFF_NAME;
		private DateTime? _OPERATE_DATE;
		[DataMember]
		public int? RTNOTICEINFO_ID
		{
			// For int? the != operator is lifted. Null versus 5 counts as different and is
			// written, while null versus null counts as equal and is skipped; either way the end
			// state matches an unconditional write.
			set{ if(_RTNOTICEINFO_ID != value){ _RTNOTICEINFO_ID = value;}}
			get{return _RTNOTICEINFO_ID;}
		}
		[DataMember]
		public int? NOTICEINFO_ID
		{
			set{ if(_NOTICEINFO_ID != value){ _NOTICEINFO_ID = value;}}
			get{return _NOTICEINFO_ID;}
		}
		[DataMember]
		public string NOTICEINFO_IDS
		{
			set{ if(_NOTICEINFO_IDS != value){ _NOTICEINFO_IDS = value;}}
			get{return _NOTICEINFO_IDS;}
		}
		/// <summary>
		/// 唯一标识App的GUID
		/// </summary>
		[DataMember]
		public string APPGUID
		{
			set{ if(_APPGUID != value){ _APPGUID = value;}}
			get{return _APPGUID;}
		}
		/// <summary>
		/// 唯一标识App的GUID
		/// </summary>
		[DataMember]
		public string APPGUIDS
		{
			set{ if(_APPGUIDS != value){ _APPGUIDS = value;}}
			get{return _APPGUIDS;}
		}
		/// <summary>
		/// 微信公众服务平台AppID
		/// </summary>
		[DataMember]
		public string WECHATAPP_APPID
		{
			set{ if(_WECHATAPP_APPID != value){ _WECHATAPP_APPID = value;}}
			get{return _WECHATAPP_APPID;}
		}
		/// <summary>
		/// 微信公众服务平台AppID
		/// </summary>
		[DataMember]
		public string WECHATAPP_APPIDS
		{
			set{ if(_WECHATAPP_APPIDS != value){ _WECHATAPP_APPIDS = value;}}
			get{return _WECHATAPP_APPIDS;}
		}
		/// <summary>
		/// 1会员 2商家
		/// </summary>
		[DataMember]
		public string MEMBERSHIP_TYPE
		{
			set{ if(_MEMBERSHIP_TYPE != value){ _MEMBERSHIP_TYPE = value;}}
			get{return _MEMBERSHIP_TYPE;}
		}
		/// <summary>
		/// 1会员 2商家
		/// </summary>
		[DataMember]
		public string MEMBERSHIP_TYPES
		{
			set{ if(_MEMBERSHIP_TYPES != value){ _MEMBERSHIP_TYPES = value;}}
			get{return _MEMBERSHIP_TYPES;}
		}
		[DataMember]
		public int? MEMBERSHIP_ID
		{
			set{ if(_MEMBERSHIP_ID != value){ _MEMBERSHIP_ID = value;}}
			get{return _MEMBERSHIP_ID;}
		}
		[DataMember]
		public string MEMBERSHIP_IDS
		{
			set{ if(_MEMBERSHIP_IDS != value){ _MEMBERSHIP_IDS = value;}}
			get{return _MEMBERSHIP_IDS;}
		}
		/// <summary>
		/// 员工ID
		/// </summary>
		[DataMember]
		public int? STAFF_ID
		{
			set{ if(_STAFF_ID != value){ _STAFF_ID = value;}}
			get{return _STAFF_ID;}
		}
		/// <summary>
		/// 员工姓名
		/// </summary>
		[DataMember]
		public string STAFF_NAME
		{
			set{ if(_STAFF_NAME != value){ _STAFF_NAME = value;}}
			get{return _STAFF_NAME;}
		}
		[DataMember]
		public DateTime? OPERATE_DATE
		{
			// DateTime? equality compares ticks and ignores Kind. A local and a UTC value with the
			// same ticks therefore count as equal, and the earlier value, with its Kind, is kept.
			set{ if(_OPERATE_DATE != value){ _OPERATE_DATE = value;}}
			get{return _OPERATE_DATE;}
		}
		#endregion Model

	}
}
