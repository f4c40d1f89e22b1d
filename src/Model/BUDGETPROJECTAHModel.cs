/*
 * Carries one set of values as nullable fields for data contract serialization. Each property
 * guards its write with an equality check against its private backing field and does nothing more.
 * BUDGETPROJECT_ENDDATE is the only DateTime? value. OPERATE_DATE and its Start and End companions
 * are strings, so comparing those with the end date needs parsing by the caller. No member depends
 * on another, so properties can be set in any order.
 */
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 实体类。
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public class BUDGETPROJECTAHModel
	{
		#region Model
		/// <summary>
		/// Same name and type as the property in BUDGETDETAIL_AHModel. Matching values across the
		/// two classes is left to the caller.
		/// </summary>
		private int? _BUDGETPROJECT_AH_ID;
		/// <summary>
		/// 预算项目变更主键
		/// </summary>
		[global::System.Runtime.Serialization.DataMember]
		public int? BUDGETPROJECT_AH_ID
		{
			get{ return _BUDGETPROJECT_AH_ID; }
			set
			{
				if (_BUDGETPROJECT_AH_ID != value)
				{
					_BUDGETPROJECT_AH_ID = value;
				}
			}
		}


		/// <summary>
		/// Compared ordinally and case-sensitively in the setter, with no trimming. " X1" and "X1"
		/// are stored as different codes.
		/// </summary>
		private string _BUDGETPROJECT_CODE;
		/// <summary>
		/// 预算项目编码
		/// </summary>
		[global::System.Runtime.Serialization.DataMember]
		public string BUDGETPROJECT_CODE
		{
			get{ return _BUDGETPROJECT_CODE; }
			set
			{
				if (_BUDGETPROJECT_CODE != value)
				{
					_BUDGETPROJECT_CODE = value;
				}
			}
		}


		/// <summary>
		/// A short holds values up to 32767, enough for four-digit years. No range check rejects 0
		/// or negative values.
		/// </summary>
		private short? _BUDGETPROJECT_YEAR;
		/// <summary>
		/// 预算年度
		/// </summary>
		[global::System.Runtime.Serialization.DataMember]
		public short? BUDGETPROJECT_YEAR
		{
			get{ return _BUDGETPROJECT_YEAR; }
			set
			{
				if (_BUDGETPROJECT_YEAR != value)
				{
					_BUDGETPROJECT_YEAR = value;
				}
			}
		}


		private int? _BUDGETPROJECT_TYPE;
		/// <summary>
		/// 预算项目类型
		/// </summary>
		[global::System.Runtime.Serialization.DataMember]
		public int? BUDGETPROJECT_TYPE
		{
			get{ return _BUDGETPROJECT_TYPE; }
			set
			{
				if (_BUDGETPROJECT_TYPE != value)
				{
					_BUDGETPROJECT_TYPE = value;
				}
			}
		}

		private string _BUDGETPROJECT_UNIT;
		/// <summary>
		/// 经济事项
		/// </summary>
		[global::System.Runtime.Serialization.DataMember]
		public string BUDGETPROJECT_UNIT
		{
			get{ return _BUDGETPROJECT_UNIT; }
			set
			{
				if (_BUDGETPROJECT_UNIT != value)
				{
					_BUDGETPROJECT_UNIT = value;
				}
			}
		}


        /// <summary>
        /// Kept apart from SERVERPART_IDS: writing one leaves the other untouched. Nothing here
        /// checks that this ID appears in that string.
        /// </summary>
        private int? _SERVERPART_ID;
        /// <summary>
        /// 服务单元ID
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public int? SERVERPART_ID
        {
            get { return _SERVERPART_ID; }
            set
            {
                if (_SERVERPART_ID != value)
                {
                    _SERVERPART_ID = value;
                }
            }
        }
        /// <summary>
        /// Stored as one string and never split or parsed in this class, so the separator and
        /// element format are the caller's convention.
        /// </summary>
        private string _SERVERPART_IDS;

        /// <summary>
        /// 服务单元IDS
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public string SERVERPART_IDS
        {
            get { return _SERVERPART_IDS; }
            set
            {
                if (_SERVERPART_IDS != value)
                {
                    _SERVERPART_IDS = value;
                }
            }
        }

        /// <summary>
        /// Stored independently of SERVERPART_ID. Changing the ID does not refresh this name.
        /// </summary>
        private string _SERVERPART_NAME;

        /// <summary>
        /// 服务单元名称
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public string SERVERPART_NAME
        {
            get { return _SERVERPART_NAME; }
            set
            {
                if (_SERVERPART_NAME != value)
                {
                    _SERVERPART_NAME = value;
                }
            }
        }
        /// <summary>
        /// Like the server part pair, this ID and SPREGIONTYPE_NAME below are set separately and
        /// can disagree.
        /// </summary>
        private int? _SPREGIONTYPE_ID;

        /// <summary>
        /// 区域ID
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public int? SPREGIONTYPE_ID
        {
            get { return _SPREGIONTYPE_ID; }
            set
            {
                if (_SPREGIONTYPE_ID != value)
                {
                    _SPREGIONTYPE_ID = value;
                }
            }
        }
        private string _SPREGIONTYPE_NAME;

        /// <summary>
        /// 区域名称
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public string SPREGIONTYPE_NAME
        {
            get { return _SPREGIONTYPE_NAME; }
            set
            {
                if (_SPREGIONTYPE_NAME != value)
                {
                    _SPREGIONTYPE_NAME = value;
                }
            }
        }

        /// <summary>
        /// As a DateTime?, the serializer writes it in its own date format, unlike the string date
        /// fields whose text passes through as given. DateTime != compares ticks only, ignoring
        /// Kind. A Utc and a Local value with the same ticks therefore compare equal here, and the
        /// write is skipped, keeping the old Kind.
        /// </summary>
        private System.DateTime? _BUDGETPROJECT_ENDDATE;
		/// <summary>
		/// 截止日期
		/// </summary>
		[global::System.Runtime.Serialization.DataMember]
		public System.DateTime? BUDGETPROJECT_ENDDATE
		{
			get{ return _BUDGETPROJECT_ENDDATE; }
			set
			{
				if (_BUDGETPROJECT_ENDDATE != value)
				{
					_BUDGETPROJECT_ENDDATE = value;
				}
			}
		}
		/// <summary>
		/// Any short or null is accepted. No list of allowed state values is enforced.
		/// </summary>
		private short? _BUDGETPROJECT_STATE;
		/// <summary>
		/// 状态
		/// </summary>
		[global::System.Runtime.Serialization.DataMember]
		public short? BUDGETPROJECT_STATE
		{
			get{ return _BUDGETPROJECT_STATE; }
			set
			{
				if (_BUDGETPROJECT_STATE != value)
				{
					_BUDGETPROJECT_STATE = value;
				}
			}
		}
		/// <summary>
		/// Not linked to STAFF_NAME, so both must be set to describe the same person.
		/// </summary>
		private int? _STAFF_ID;
		/// <summary>
		/// 变更人
		/// </summary>
		[global::System.Runtime.Serialization.DataMember]
		public int? STAFF_ID
		{
			get{ return _STAFF_ID; }
			set
			{
				if (_STAFF_ID != value)
				{
					_STAFF_ID = value;
				}
			}
		}
		private string _STAFF_NAME;
		/// <summary>
		/// 变更人
		/// </summary>
		[global::System.Runtime.Serialization.DataMember]
		public string STAFF_NAME
		{
			get{ return _STAFF_NAME; }
			set
			{
				if (_STAFF_NAME != value)
				{
					_STAFF_NAME = value;
				}
			}
		}
		private string _OPERATE_DATE;
		/// <summary>
		/// 变更时间
		/// </summary>
		[global::System.Runtime.Serialization.DataMember]
		public string OPERATE_DATE
		{
			get{ return _OPERATE_DATE; }
			set
			{
				if (_OPERATE_DATE != value)
				{
					_OPERATE_DATE = value;
				}
			}
		}



        /// <summary>
        /// Start and End are separate strings with no ordering check. An End earlier than Start, or
        /// only one of the two set, is stored as is.
        /// </summary>
        private string _OPERATE_DATE_Start;
        /// <summary>
        /// 变更时间 开始
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public string OPERATE_DATE_Start
        {
            get { return _OPERATE_DATE_Start; }
            set
            {
                if (_OPERATE_DATE_Start != value)
                {
                    _OPERATE_DATE_Start = value;
                }
            }
        }

        private string _OPERATE_DATE_End;
        /// <summary>
        /// 变更时间截止
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public string OPERATE_DATE_End
        {
            get { return _OPERATE_DATE_End; }
            set
            {
                if (_OPERATE_DATE_End != value)
                {
                    _OPERATE_DATE_End = value;
                }
            }
        }

        /// <summary>
        /// No length limit or content check is applied. An empty string and null are stored as
        /// distinct values, because "" != null is true.
        /// </summary>
        private string _BUDGETPROJECT_AH_DESC;
		/// <summary>
		/// 变更事由
		/// </summary>
		[global::System.Runtime.Serialization.DataMember]
		public string BUDGETPROJECT_AH_DESC
		{
			get{ return _BUDGETPROJECT_AH_DESC; }
			set
			{
				if (_BUDGETPROJECT_AH_DESC != value)
				{
					_BUDGETPROJECT_AH_DESC = value;
				}
			}
		}





		#endregion Model

	}
}
