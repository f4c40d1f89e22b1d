/*
 * Carries one manager performance-examination record as a DataContract object. Each of its 27
 * private fields backs one public DataMember property, so DataContractSerializer round-trips every
 * value by property name. Besides the single keys EXAMINE_ID, SPREGIONTYPE_ID, SERVERPART_ID and
 * EXAMINE_TYPE, it has string companions with an IDS or TYPES suffix, and a date with _Start and
 * _End companions. The class stores each of these on its own and does not relate them to one
 * another. Dates and the year are kept as strings, so no format check happens here. Every setter
 * follows the same compare-then-assign pattern with no side effect, so properties can be set in
 * any order.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;



namespace AlsaRen.Common.Model
{
	#region Model
	/// <summary>
	/// 经理人业绩考核
	/// </summary>
    [DataContract]
	public class EXAMINEModel
	{
        /// <summary>
        /// The key shares its name and int? type with EXAMINEDETAILModel.EXAMINE_ID, the foreign
        /// key that detail lines carry.
        /// </summary>
        private int? _EXAMINE_ID;
        /// <summary>
        /// Collection-style values such as this one are single strings; the class imposes no
        /// separator or format on them.
        /// </summary>
        private string _EXAMINE_IDS;
        private int? _SPREGIONTYPE_ID;
        private string _SPREGIONTYPE_IDS;
        private string _EXAMINE_GUID;
        private string _SPREGIONTYPE_NAME;
        private int? _SERVERPART_ID;
        private string _SERVERPART_IDS;
        private string _SERVERPART_NAME;
        private string _SERVERPART_REGION;
        private string _EXAMINE_MYEAR;
        private int? _EXAMINE_MONTH;
        private int? _EXAMINE_COUNT;
        private string _EXAMINE_MQUARTER;
        private double? _EXAMINE_SCORE;
        private int? _EXAMINE_LINENUM;
        private string _EXAMINE_PERSON;
        private string _EXAMINE_DATE;
        private string _EXAMINE_DATE_Start;
        private string _EXAMINE_DATE_End;
        private int? _EXAMINE_TYPE;
        private string _EXAMINE_TYPES;
        private int? _EXAMINE_STATE;
        private int? _EXAMINE_STAFFID;
        private string _EXAMINE_STAFFNAME;
        private string _EXAMINE_OPERATEDATE;
        private string _EXAMINE_DESC;

		/// <summary>
		/// 主键
		/// </summary>
        [DataMember]
        public int? EXAMINE_ID
		{
			// No DataMember here sets an Order, so DataContractSerializer writes members sorted
			// alphabetically by name. EXAMINE_COUNT therefore comes before EXAMINE_DATE in the
			// XML, whatever the declaration order.
			get{ return _EXAMINE_ID; }
			set
			{	
				// With the lifted int? comparison, null != null is false and null != 5 is true, so
				// the guard skips only repeats of the same value, including repeated nulls.
				if(_EXAMINE_ID != value)
				{
					_EXAMINE_ID = value;
				}
			}
		}
		/// <summary>
		/// 集合
		/// </summary>
        [DataMember]
        public string EXAMINE_IDS
		{
			get{ return _EXAMINE_IDS; }
			set
			{	
				if(_EXAMINE_IDS != value)
				{
					_EXAMINE_IDS = value;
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
        /// EXAMINE_GUID has no summary but is serialized like the others; it is a plain string, so
        /// no Guid parsing or validation happens on set.
        /// </summary>
        [DataMember]
        public string EXAMINE_GUID
		{
			get{ return _EXAMINE_GUID; }
			set
			{	
				if(_EXAMINE_GUID != value)
				{
					_EXAMINE_GUID = value;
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
		/// 考核年份
		/// </summary>
        [DataMember]
        public string EXAMINE_MYEAR
		{
			get{ return _EXAMINE_MYEAR; }
			set
			{	
				// The year is a string while EXAMINE_MONTH is int?, so a year of "abc" is stored
				// as given; the setter does not parse it.
				if(_EXAMINE_MYEAR != value)
				{
					_EXAMINE_MYEAR = value;
				}
			}
		}
		/// <summary>
		/// 考核月份
		/// </summary>
        [DataMember]
        public int? EXAMINE_MONTH
		{
			get{ return _EXAMINE_MONTH; }
			set
			{	
				if(_EXAMINE_MONTH != value)
				{
					_EXAMINE_MONTH = value;
				}
			}
		}
        /// <summary>
        /// EXAMINE_COUNT has no summary; it is an int? that is serialized like the other counts and
        /// is null until set.
        /// </summary>
        [DataMember]
        public int? EXAMINE_COUNT
		{
			get{ return _EXAMINE_COUNT; }
			set
			{	
				if(_EXAMINE_COUNT != value)
				{
					_EXAMINE_COUNT = value;
				}
			}
		}
		/// <summary>
		/// 考核季度
		/// </summary>
        [DataMember]
        public string EXAMINE_MQUARTER
		{
			get{ return _EXAMINE_MQUARTER; }
			set
			{	
				if(_EXAMINE_MQUARTER != value)
				{
					_EXAMINE_MQUARTER = value;
				}
			}
		}
		/// <summary>
		/// 考核得分
		/// </summary>
        [DataMember]
        public double? EXAMINE_SCORE
		{
			get{ return _EXAMINE_SCORE; }
			set
			{	
				// The comparison for double? is lifted, so setting 85.5 over 85.5 is skipped,
				// while 85.5 over null is stored.
				if(_EXAMINE_SCORE != value)
				{
					_EXAMINE_SCORE = value;
				}
			}
		}
		/// <summary>
		/// 设定行数
		/// </summary>
        [DataMember]
        public int? EXAMINE_LINENUM
		{
			get{ return _EXAMINE_LINENUM; }
			set
			{	
				if(_EXAMINE_LINENUM != value)
				{
					_EXAMINE_LINENUM = value;
				}
			}
		}
		/// <summary>
		/// 考核人
		/// </summary>
        [DataMember]
        public string EXAMINE_PERSON
		{
			get{ return _EXAMINE_PERSON; }
			set
			{	
				if(_EXAMINE_PERSON != value)
				{
					_EXAMINE_PERSON = value;
				}
			}
		}
		/// <summary>
		/// 考核日期
		/// </summary>
        [DataMember]
        public string EXAMINE_DATE
		{
			get{ return _EXAMINE_DATE; }
			set
			{	
				if(_EXAMINE_DATE != value)
				{
					_EXAMINE_DATE = value;
				}
			}
		}
        /// <summary>
        /// EXAMINE_DATE_Start and EXAMINE_DATE_End are independent strings; nothing here checks
        /// that the start comes before the end or that either one parses as a date.
        /// </summary>
        [DataMember]
        public string EXAMINE_DATE_Start
        {
            get { return _EXAMINE_DATE_Start; }
            set
            {
                if (_EXAMINE_DATE_Start != value)
                {
                    _EXAMINE_DATE_Start = value;
                }
            }
        }
        [DataMember]
        public string EXAMINE_DATE_End
        {
            get { return _EXAMINE_DATE_End; }
            set
            {
                if (_EXAMINE_DATE_End != value)
                {
                    _EXAMINE_DATE_End = value;
                }
            }
        }
		/// <summary>
		/// 考核类型-是0系统。1-自己手动
		/// </summary>
        [DataMember]
        public int? EXAMINE_TYPE
		{
			// Any int is accepted, so a value other than the 0 and 1 described above is stored
			// unchanged.
			get{ return _EXAMINE_TYPE; }
			set
			{	
				if(_EXAMINE_TYPE != value)
				{
					_EXAMINE_TYPE = value;
				}
			}
		}
		/// <summary>
		/// 集合
		/// </summary>
        [DataMember]
        public string EXAMINE_TYPES
		{
			get{ return _EXAMINE_TYPES; }
			set
			{	
				if(_EXAMINE_TYPES != value)
				{
					_EXAMINE_TYPES = value;
				}
			}
		}
		/// <summary>
		/// 状态
		/// </summary>
        [DataMember]
        public int? EXAMINE_STATE
		{
			get{ return _EXAMINE_STATE; }
			set
			{	
				if(_EXAMINE_STATE != value)
				{
					_EXAMINE_STATE = value;
				}
			}
		}
		/// <summary>
		/// 操作人ID
		/// </summary>
        [DataMember]
        public int? EXAMINE_STAFFID
		{
			get{ return _EXAMINE_STAFFID; }
			set
			{	
				if(_EXAMINE_STAFFID != value)
				{
					_EXAMINE_STAFFID = value;
				}
			}
		}
		/// <summary>
		/// 操作人
		/// </summary>
        [DataMember]
        public string EXAMINE_STAFFNAME
		{
			get{ return _EXAMINE_STAFFNAME; }
			set
			{	
				if(_EXAMINE_STAFFNAME != value)
				{
					_EXAMINE_STAFFNAME = value;
				}
			}
		}
		/// <summary>
		/// 操作时间
		/// </summary>
        [DataMember]
        public string EXAMINE_OPERATEDATE
		{
			// The operate date is a string here, unlike the DateTime? used by EXAMINEDETAILModel,
			// so its text form is whatever the caller assigned.
			get{ return _EXAMINE_OPERATEDATE; }
			set
			{	
				if(_EXAMINE_OPERATEDATE != value)
				{
					_EXAMINE_OPERATEDATE = value;
				}
			}
		}
		/// <summary>
		/// 备注
		/// </summary>
        [DataMember]
        public string EXAMINE_DESC
		{
			get{ return _EXAMINE_DESC; }
			set
			{	
				if(_EXAMINE_DESC != value)
				{
					_EXAMINE_DESC = value;
				}
			}
		}
		#endregion Model

	}
}
