/*
 * Represents one manager meeting record as a DataContract object. Each of its 25 private fields
 * backs a public DataMember property that DataContractSerializer reads and writes by name. It
 * follows EXAMINEModel's layout: single keys with string IDS companions, region and service-area
 * names, a date with _Start and _End companions, type, state, operator and remarks. On top of that
 * it has meeting values such as days convened, exception count, deduction score, place, attendees
 * and content. All dates are strings, and each setter only stores the value, so callers may set
 * properties in any order.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;



namespace AlsaRen.Common.Model
{
	#region Model
	/// <summary>
	/// 经理人会议
	/// </summary>
    [DataContract]
	public class MEETINGModel
	{
        /// <summary>
        /// Value-type fields are int?, so an unset key, count or score is serialized as null rather
        /// than 0.
        /// </summary>
        private int? _MEETING_ID;
        private string _MEETING_IDS;
        private int? _SPREGIONTYPE_ID;
        private string _SPREGIONTYPE_IDS;
        private string _MEETING_GUID;
        private string _SPREGIONTYPE_NAME;
        private int? _SERVERPART_ID;
        private string _SERVERPART_IDS;
        private string _SERVERPART_NAME;
        private string _SERVERPART_REGION;
        private int? _CONVENE_DAY;
        private int? _EXCEPTION_COUNT;
        private int? _DEDUCTION_SCORE;
        private string _MEETING_DATE;
        private string _MEETING_DATE_Start;
        private string _MEETING_DATE_End;
        private string _MEETING_PLACE;
        private string _MEETING_PERSONS;
        private string _MEETING_CONTENT;
        private int? _MEETING_TYPE;
        private int? _MEETING_STATE;
        private int? _MEETING_STAFFID;
        private string _MEETING_STAFFNAME;
        private string _MEETING_OPERATEDATE;
        private string _MEETING_DESC;

		/// <summary>
		/// 主键
		/// </summary>
        [DataMember]
        public int? MEETING_ID
		{
			get{ return _MEETING_ID; }
			set
			{	
				// The lifted != comparison makes the guard skip repeats, including null over null.
				// It raises no notification, so the only effect is the stored key.
				if(_MEETING_ID != value)
				{
					_MEETING_ID = value;
				}
			}
		}
		/// <summary>
		/// 集合
		/// </summary>
        [DataMember]
        public string MEETING_IDS
		{
			get{ return _MEETING_IDS; }
			set
			{	
				if(_MEETING_IDS != value)
				{
					_MEETING_IDS = value;
				}
			}
		}
		/// <summary>
		/// 外键
		/// </summary>
        [DataMember]
        public int? SPREGIONTYPE_ID
		{
			get{ return _SPREGIONTYPE_ID; }
			set
			{	
				if(_SPREGIONTYPE_ID != value)
				{
					_SPREGIONTYPE_ID = value;
				}
			}
		}
		/// <summary>
		/// 集合
		/// </summary>
        [DataMember]
        public string SPREGIONTYPE_IDS
		{
			get{ return _SPREGIONTYPE_IDS; }
			set
			{	
				if(_SPREGIONTYPE_IDS != value)
				{
					_SPREGIONTYPE_IDS = value;
				}
			}
		}
        /// <summary>
        /// MEETING_GUID has no summary; as a plain string it is stored without any Guid format
        /// check.
        /// </summary>
        [DataMember]
        public string MEETING_GUID
		{
			get{ return _MEETING_GUID; }
			set
			{	
				if(_MEETING_GUID != value)
				{
					_MEETING_GUID = value;
				}
			}
		}
		/// <summary>
		/// 城市
		/// </summary>
        [DataMember]
        public string SPREGIONTYPE_NAME
		{
			get{ return _SPREGIONTYPE_NAME; }
			set
			{	
				if(_SPREGIONTYPE_NAME != value)
				{
					_SPREGIONTYPE_NAME = value;
				}
			}
		}
		/// <summary>
		/// 外键
		/// </summary>
        [DataMember]
        public int? SERVERPART_ID
		{
			get{ return _SERVERPART_ID; }
			set
			{	
				if(_SERVERPART_ID != value)
				{
					// SERVERPART_ID and SERVERPART_IDS are set separately; assigning one never
					// changes the other.
					_SERVERPART_ID = value;
				}
			}
		}
		/// <summary>
		/// 集合
		/// </summary>
        [DataMember]
        public string SERVERPART_IDS
		{
			get{ return _SERVERPART_IDS; }
			set
			{	
				if(_SERVERPART_IDS != value)
				{
					_SERVERPART_IDS = value;
				}
			}
		}
		/// <summary>
		/// 线路
		/// </summary>
        [DataMember]
        public string SERVERPART_NAME
		{
			get{ return _SERVERPART_NAME; }
			set
			{	
				if(_SERVERPART_NAME != value)
				{
					_SERVERPART_NAME = value;
				}
			}
		}
		/// <summary>
		/// 服务区
		/// </summary>
        [DataMember]
        public string SERVERPART_REGION
		{
			get{ return _SERVERPART_REGION; }
			set
			{	
				if(_SERVERPART_REGION != value)
				{
					_SERVERPART_REGION = value;
				}
			}
		}
		/// <summary>
		/// 召开天数
		/// </summary>
        [DataMember]
        public int? CONVENE_DAY
		{
			get{ return _CONVENE_DAY; }
			set
			{	
				// CONVENE_DAY accepts any int, negative values included, because the setter checks
				// only for a change.
				if(_CONVENE_DAY != value)
				{
					_CONVENE_DAY = value;
				}
			}
		}
		/// <summary>
		/// 异常次数
		/// </summary>
        [DataMember]
        public int? EXCEPTION_COUNT
		{
			get{ return _EXCEPTION_COUNT; }
			set
			{	
				if(_EXCEPTION_COUNT != value)
				{
					_EXCEPTION_COUNT = value;
				}
			}
		}
		/// <summary>
		/// 扣分
		/// </summary>
        [DataMember]
        public int? DEDUCTION_SCORE
		{
			get{ return _DEDUCTION_SCORE; }
			set
			{	
				// This deduction score is int?, whereas EXAMINEDETAILModel uses double?, so a
				// fractional deduction such as 0.5 cannot be held here.
				if(_DEDUCTION_SCORE != value)
				{
					_DEDUCTION_SCORE = value;
				}
			}
		}
		/// <summary>
		/// 召开日期
		/// </summary>
        [DataMember]
        public string MEETING_DATE
		{
			get{ return _MEETING_DATE; }
			set
			{	
				if(_MEETING_DATE != value)
				{
					_MEETING_DATE = value;
				}
			}
		}
        /// <summary>
        /// MEETING_DATE_Start and MEETING_DATE_End are stored apart from MEETING_DATE and from each
        /// other; no ordering or date parsing is enforced.
        /// </summary>
        [DataMember]
        public string MEETING_DATE_Start
        {
            get { return _MEETING_DATE_Start; }
            set
            {
                if (_MEETING_DATE_Start != value)
                {
                    _MEETING_DATE_Start = value;
                }
            }
        }
        [DataMember]
        public string MEETING_DATE_End
        {
            get { return _MEETING_DATE_End; }
            set
            {
                if (_MEETING_DATE_End != value)
                {
                    _MEETING_DATE_End = value;
                }
            }
        }
		/// <summary>
		/// 召开地点
		/// </summary>
        [DataMember]
        public string MEETING_PLACE
		{
			get{ return _MEETING_PLACE; }
			set
			{	
				if(_MEETING_PLACE != value)
				{
					_MEETING_PLACE = value;
				}
			}
		}
		/// <summary>
		/// 会议人员
		/// </summary>
        [DataMember]
        public string MEETING_PERSONS
		{
			get{ return _MEETING_PERSONS; }
			set
			{	
				// The attendee list is one string, and the class imposes no separator on it.
				if(_MEETING_PERSONS != value)
				{
					_MEETING_PERSONS = value;
				}
			}
		}
		/// <summary>
		/// 会议内容
		/// </summary>
        [DataMember]
        public string MEETING_CONTENT
		{
			get{ return _MEETING_CONTENT; }
			set
			{	
				if(_MEETING_CONTENT != value)
				{
					_MEETING_CONTENT = value;
				}
			}
		}
		/// <summary>
		/// 类型-是0系统。1-自己手动
		/// </summary>
        [DataMember]
        public int? MEETING_TYPE
		{
			// Any int is stored, so values beyond the 0 and 1 described above pass through
			// unchanged.
			get{ return _MEETING_TYPE; }
			set
			{	
				if(_MEETING_TYPE != value)
				{
					_MEETING_TYPE = value;
				}
			}
		}
		/// <summary>
		/// 状态
		/// </summary>
        [DataMember]
        public int? MEETING_STATE
		{
			get{ return _MEETING_STATE; }
			set
			{	
				if(_MEETING_STATE != value)
				{
					_MEETING_STATE = value;
				}
			}
		}
		/// <summary>
		/// 操作人ID
		/// </summary>
        [DataMember]
        public int? MEETING_STAFFID
		{
			get{ return _MEETING_STAFFID; }
			set
			{	
				if(_MEETING_STAFFID != value)
				{
					_MEETING_STAFFID = value;
				}
			}
		}
		/// <summary>
		/// 操作人
		/// </summary>
        [DataMember]
        public string MEETING_STAFFNAME
		{
			get{ return _MEETING_STAFFNAME; }
			set
			{	
				if(_MEETING_STAFFNAME != value)
				{
					_MEETING_STAFFNAME = value;
				}
			}
		}
		/// <summary>
		/// 操作时间
		/// </summary>
        [DataMember]
        public string MEETING_OPERATEDATE
		{
			get{ return _MEETING_OPERATEDATE; }
			set
			{	
				// The operate date is text, so its serialized form is exactly the string the
				// caller set.
				if(_MEETING_OPERATEDATE != value)
				{
					_MEETING_OPERATEDATE = value;
				}
			}
		}
		/// <summary>
		/// 备注
		/// </summary>
        [DataMember]
        public string MEETING_DESC
		{
			get{ return _MEETING_DESC; }
			set
			{	
				// Like every member, the remarks are null until set. DataContractSerializer then
				// emits them as a nil element, because EmitDefaultValue is left at its default of
				// true.
				if(_MEETING_DESC != value)
				{
					_MEETING_DESC = value;
				}
			}
		}
		#endregion Model

	}
}
