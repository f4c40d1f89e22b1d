/*
 * Holds one profit-contribution record as a data contract built from private nullable fields, each
 * exposed through a property marked [DataMember]. A DataContractSerializer therefore reads and
 * writes the properties, not the fields directly. Single IDs sit beside string collection fields
 * (the _IDS members), and the statistics date sits beside _Start and _End companions, so one
 * instance has room for a single value and for a multi-value or range form of the same item. No
 * property depends on another and no call order is needed. Each setter stores its value only when
 * it differs from the current one.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
	/// <summary>
	/// PROFITCONTRIBUTEModel
	/// </summary>
	[DataContract]
	public class PROFITCONTRIBUTEModel
	{
		#region Model
		/// <summary>
		/// Every field is nullable, either a reference type or Nullable&lt;T&gt;, so an unset value
		/// stays null and can be told apart from zero or an empty string.
		/// </summary>
		private int? _PROFITCONTRIBUTE_ID;
		private int? _PROFITCONTRIBUTE_PID;
		/// <summary>
		/// Dates here are strings, not DateTime; nothing in this class parses them or checks that
		/// _Start comes before _End.
		/// </summary>
		private string _STATISTICS_DATE;
		private string _STATISTICS_DATE_Start;
		private string _STATISTICS_DATE_End;
		private int? _SERVERPART_ID;
		private string _SERVERPART_IDS;
		private string _SERVERPART_NAME;
		private string _SERVERPARTSHOP_ID;
		private string _SERVERPARTSHOP_IDS;
		private string _SERVERPARTSHOP_NAME;
		private int? _BUSINESSPROJECT_ID;
		private string _BUSINESSPROJECT_IDS;
		private string _BUSINESSPROJECT_NAME;
		/// <summary>
		/// Coded values use short?, and any short is accepted, including values outside the codes
		/// named in the comments.
		/// </summary>
		private short? _BUSINESSTRADETYPE;
		private short? _EVALUATE_TYPE;
		private string _EVALUATE_TYPES;
		/// <summary>
		/// Scores are double?, so sums of them can show binary rounding, e.g. 0.1 + 0.2 gives
		/// 0.30000000000000004.
		/// </summary>
		private double? _EVALUATE_SCORE;
		private double? _SABFI_SCORE;
		private short? _SABFI_TYPE;
		private int? _STAFF_ID;
		private string _STAFF_NAME;
		/// <summary>
		/// RECORD_DATE is the only DateTime field, unlike the string STATISTICS_DATE fields.
		/// </summary>
		private DateTime? _RECORD_DATE;
		private short? _CALCULATE_SELFSHOP;
		private short? _PROFITCONTRIBUTE_STATE;
		private string _PROFITCONTRIBUTE_DESC;
		[DataMember]
		public int? PROFITCONTRIBUTE_ID
		{
			// The lifted != on int? treats null vs null as equal, so nothing is stored, and null
			// vs 5 as different, so 5 is stored; either way the property ends up holding value.
			set{ if(_PROFITCONTRIBUTE_ID != value){ _PROFITCONTRIBUTE_ID = value; }}
			get{return _PROFITCONTRIBUTE_ID;}
		}
     
		/// <summary>
		/// 上级
		/// </summary>
		[DataMember]
		public int? PROFITCONTRIBUTE_PID
		{
			set{ if(_PROFITCONTRIBUTE_PID != value){ _PROFITCONTRIBUTE_PID = value; }}
			get{return _PROFITCONTRIBUTE_PID;}
		}
     
		/// <summary>
		/// 统计日期
		/// </summary>
		[DataMember]
		public string STATISTICS_DATE
		{
			// String != compares characters, so assigning an equal string held in a different
			// object keeps the existing instance.
			set{ if(_STATISTICS_DATE != value){ _STATISTICS_DATE = value; }}
			get{return _STATISTICS_DATE;}
		}
		[DataMember]
		public string STATISTICS_DATE_Start
		{
			// Start and End are independent; setting one never touches the other or
			// STATISTICS_DATE.
			set{ if(_STATISTICS_DATE_Start != value){_STATISTICS_DATE_Start = value;}}
			get{return _STATISTICS_DATE_Start;}
		}
		[DataMember]
		public string STATISTICS_DATE_End
		{
			set{ if(_STATISTICS_DATE_End != value){_STATISTICS_DATE_End = value;}}
			get{return _STATISTICS_DATE_End;}
		}
		/// <summary>
		/// 所属门店
		/// </summary>
		[DataMember]
		public int? SERVERPART_ID
		{
			set{ if(_SERVERPART_ID != value){ _SERVERPART_ID = value; }}
			get{return _SERVERPART_ID;}
		}
     
		/// <summary>
		/// 所属门店集合
		/// </summary>
		[DataMember]
		public string SERVERPART_IDS
		{
			// The collection is held as one string that this class never splits or validates, so
			// its separator format is set by whoever fills it.
			set{ if(_SERVERPART_IDS != value){ _SERVERPART_IDS = value; }}
			get{return _SERVERPART_IDS;}
		}
     
		/// <summary>
		/// 门店名称
		/// </summary>
		[DataMember]
		public string SERVERPART_NAME
		{
			set{ if(_SERVERPART_NAME != value){ _SERVERPART_NAME = value; }}
			get{return _SERVERPART_NAME;}
		}
     
		/// <summary>
		/// 经纪人业务
		/// </summary>
		[DataMember]
		public string SERVERPARTSHOP_ID
		{
			// SERVERPARTSHOP_ID is a string while SERVERPART_ID and BUSINESSPROJECT_ID are int?,
			// so code copying values between them must convert.
			set{ if(_SERVERPARTSHOP_ID != value){ _SERVERPARTSHOP_ID = value; }}
			get{return _SERVERPARTSHOP_ID;}
		}
     
		/// <summary>
		/// 业务集合
		/// </summary>
		[DataMember]
		public string SERVERPARTSHOP_IDS
		{
			set{ if(_SERVERPARTSHOP_IDS != value){ _SERVERPARTSHOP_IDS = value; }}
			get{return _SERVERPARTSHOP_IDS;}
		}
     
		/// <summary>
		/// 业务名称
		/// </summary>
		[DataMember]
		public string SERVERPARTSHOP_NAME
		{
			set{ if(_SERVERPARTSHOP_NAME != value){ _SERVERPARTSHOP_NAME = value; }}
			get{return _SERVERPARTSHOP_NAME;}
		}

		/// <summary>
		/// 楼盘ID
		/// </summary>
		[DataMember]
		public int? BUSINESSPROJECT_ID
		{
			set{ if(_BUSINESSPROJECT_ID != value){ _BUSINESSPROJECT_ID = value; }}
			get{return _BUSINESSPROJECT_ID;}
		}
     
		/// <summary>
		/// 楼盘集合
		/// </summary>
		[DataMember]
		public string BUSINESSPROJECT_IDS
		{
			set{ if(_BUSINESSPROJECT_IDS != value){ _BUSINESSPROJECT_IDS = value; }}
			get{return _BUSINESSPROJECT_IDS;}
		}
     
		/// <summary>
		/// 楼盘名称
		/// </summary>
		[DataMember]
		public string BUSINESSPROJECT_NAME
		{
			set{ if(_BUSINESSPROJECT_NAME != value){ _BUSINESSPROJECT_NAME = value; }}
			get{return _BUSINESSPROJECT_NAME;}
		}
     
		/// <summary>
		/// 类型(0销售,1出租)
		/// </summary>
		[DataMember]
		public short? BUSINESSTRADETYPE
		{
			// Assigning 0 over null stores 0, because null != 0 is true, so 0 and unset stay
			// distinct.
			set{ if(_BUSINESSTRADETYPE != value){ _BUSINESSTRADETYPE = value; }}
			get{return _BUSINESSTRADETYPE;}
		}
     
		/// <summary>
		/// 评估类型
		/// </summary>
		[DataMember]
		public short? EVALUATE_TYPE
		{
			set{ if(_EVALUATE_TYPE != value){ _EVALUATE_TYPE = value; }}
			get{return _EVALUATE_TYPE;}
		}
     
		/// <summary>
		/// 评估类型集合
		/// </summary>
		[DataMember]
		public string EVALUATE_TYPES
		{
			set{ if(_EVALUATE_TYPES != value){ _EVALUATE_TYPES = value; }}
			get{return _EVALUATE_TYPES;}
		}
     
		/// <summary>
		/// 评估贡献
		/// </summary>
		[DataMember]
		public double? EVALUATE_SCORE
		{
			// For double?, NaN != NaN is true, so assigning NaN always passes the check and stores
			// it.
			set{ if(_EVALUATE_SCORE != value){ _EVALUATE_SCORE = value; }}
			get{return _EVALUATE_SCORE;}
		}
     
		/// <summary>
		/// 带看贡献
		/// </summary>
		[DataMember]
		public double? SABFI_SCORE
		{
			set{ if(_SABFI_SCORE != value){ _SABFI_SCORE = value; }}
			get{return _SABFI_SCORE;}
		}
     
		/// <summary>
		/// 带看类型
		/// </summary>
		[DataMember]
		public short? SABFI_TYPE
		{
			set{ if(_SABFI_TYPE != value){ _SABFI_TYPE = value; }}
			get{return _SABFI_TYPE;}
		}
     
		[DataMember]
		public int? STAFF_ID
		{
			set{ if(_STAFF_ID != value){ _STAFF_ID = value; }}
			get{return _STAFF_ID;}
		}
     
		[DataMember]
		public string STAFF_NAME
		{
			set{ if(_STAFF_NAME != value){ _STAFF_NAME = value; }}
			get{return _STAFF_NAME;}
		}
     
		/// <summary>
		/// 记录时间
		/// </summary>
		[DataMember]
		public DateTime? RECORD_DATE
		{
			// DateTime equality compares ticks only, so a value with the same ticks but a
			// different Kind counts as equal and is not stored.
			set{ if(_RECORD_DATE != value){ _RECORD_DATE = value; }}
			get{return _RECORD_DATE;}
		}

		/// <summary>
		/// 是否需要计算本店
		/// </summary>
		[DataMember]
		public short? CALCULATE_SELFSHOP
		{
			// This flag is a short?, and nothing here limits it to 0 or 1.
			set{ if(_CALCULATE_SELFSHOP != value){ _CALCULATE_SELFSHOP = value; }}
			get{return _CALCULATE_SELFSHOP;}
		}
     
		/// <summary>
		/// 利润贡献状态
		/// </summary>
		[DataMember]
		public short? PROFITCONTRIBUTE_STATE
		{
			set{ if(_PROFITCONTRIBUTE_STATE != value){ _PROFITCONTRIBUTE_STATE = value; }}
			get{return _PROFITCONTRIBUTE_STATE;}
		}
     
		/// <summary>
		/// 备注
		/// </summary>
		[DataMember]
		public string PROFITCONTRIBUTE_DESC
		{
			set{ if(_PROFITCONTRIBUTE_DESC != value){ _PROFITCONTRIBUTE_DESC = value; }}
			get{return _PROFITCONTRIBUTE_DESC;}
		}

		#endregion Model

	}
}
