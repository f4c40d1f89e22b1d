/*
 * Holds one row of bank-account verification data for a service-area shop as a data contract. The
 * row carries ticket, received, royalty, fee and mobile-pay amounts, a project count, a warning
 * switch, a verification state, and who changed it and when. Every [DataMember] property wraps a
 * private nullable field and writes it only when the new value differs. Money members are
 * decimal?, so amounts keep exact base-ten values. No amount is computed or cross-checked here;
 * difference and total members are stored as supplied.
 */
using AlsaRen.Common;
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
	/// <summary>
	/// Without Order values on [DataMember], the DataContractSerializer emits members
	/// alphabetically rather than in declaration order and uses each property name as the element
	/// name.
	/// </summary>
	[DataContract]
	public class BANKACCOUNTVERIFYModel
	{
		/// <summary>
		/// The DataContractSerializer does not run constructors when deserializing, so setup added
		/// here would not reach objects read back from serialized data.
		/// </summary>
		public BANKACCOUNTVERIFYModel()
		{ }
		#region Model
		private int? _BANKACCOUNTVERIFY_ID;
		/// <summary>
		/// STATISTICS_DATE is a string, not a DateTime; no parsing or format check happens, so any
		/// comparison or sorting on it is textual.
		/// </summary>
		private string _STATISTICS_DATE;
		private int? _SPREGIONTYPE_ID;
		private string _SPREGIONTYPE_NAME;
		private int? _SERVERPART_ID;
		private string _SERVERPART_CODE;
		private string _SERVERPART_NAME;
		/// <summary>
		/// The shop ID is int? here, whereas BUSINESSWARNINGModel holds SERVERPARTSHOP_ID as a
		/// string, so values need converting to move between the two models.
		/// </summary>
		private int? _SERVERPARTSHOP_ID;
		private string _SERVERPARTSHOP_CODE;
		private string _SERVERPARTSHOP_NAME;
		private string _GENERALSHOP_NAME;
		private string _BUSINESS_UNIT;
		/// <summary>
		/// Money is decimal?, so a value such as 0.1 is stored exactly, and sums made from these
		/// members avoid binary rounding.
		/// </summary>
		private decimal? _TICKET_PRICE;
		private decimal? _ACCOUNT_PRICE;
		private decimal? _ROYALTY_PRICE;
		private decimal? _SUBROYALTY_PRICE;
		private decimal? _TICKET_FEE;
		private decimal? _ROYALTYPROJECT_PRICE;
		private decimal? _ROYALTY_DIFFPRICE;
		private int? _BUSINESSPROJECT_ID;
		private int? _PROJECT_COUNT;
		private short? _SHOW_WARNING;
		private decimal? _MOBILEPAY_PRICE;
		private short? _NODEDEPTH;
		private short? _BANKACCOUNTVERIFY_STATE;
		private int? _STAFF_ID;
		private string _STAFF_NAME;
		private DateTime? _OPRATE_DATE;
		private string _BANKACCOUNTVERIFY_INDEX;
		[DataMember]
		public int? BANKACCOUNTVERIFY_ID
		{
			set
			{
				// As in every property of this class, lifted != decides the write, so null over
				// null or 5 over 5 changes nothing. No notification is raised either way.
				if (this._BANKACCOUNTVERIFY_ID != value)
				{
					this._BANKACCOUNTVERIFY_ID = value;
				}
			}
			get { return _BANKACCOUNTVERIFY_ID; }
		}
		/// <summary>
		/// 日期
		/// </summary>
		[DataMember]
		public string STATISTICS_DATE
		{
			set
			{
				// String != compares contents ordinally, so an equal string from another instance
				// is not stored and the existing reference stays.
				if (this._STATISTICS_DATE != value)
				{
					this._STATISTICS_DATE = value;
				}
			}
			get { return _STATISTICS_DATE; }
		}
		/// <summary>
		/// 查询条件
		/// </summary>
		[DataMember]
		public int? SPREGIONTYPE_ID
		{
			set
			{
				if (this._SPREGIONTYPE_ID != value)
				{
					this._SPREGIONTYPE_ID = value;
				}
			}
			get { return _SPREGIONTYPE_ID; }
		}
		[DataMember]
		public string SPREGIONTYPE_NAME
		{
			set
			{
				if (this._SPREGIONTYPE_NAME != value)
				{
					this._SPREGIONTYPE_NAME = value;
				}
			}
			get { return _SPREGIONTYPE_NAME; }
		}
		/// <summary>
		/// 服务区ID
		/// </summary>
		[DataMember]
		public int? SERVERPART_ID
		{
			set
			{
				if (this._SERVERPART_ID != value)
				{
					this._SERVERPART_ID = value;
				}
			}
			get { return _SERVERPART_ID; }
		}
		/// <summary>
		/// 高速公司编号
		/// </summary>
		[DataMember]
		public string SERVERPART_CODE
		{
			set
			{
				if (this._SERVERPART_CODE != value)
				{
					this._SERVERPART_CODE = value;
				}
			}
			get { return _SERVERPART_CODE; }
		}
		/// <summary>
		/// 服务区
		/// </summary>
		[DataMember]
		public string SERVERPART_NAME
		{
			set
			{
				if (this._SERVERPART_NAME != value)
				{
					this._SERVERPART_NAME = value;
				}
			}
			get { return _SERVERPART_NAME; }
		}
		/// <summary>
		/// 店铺ID
		/// </summary>
		[DataMember]
		public int? SERVERPARTSHOP_ID
		{
			set
			{
				if (this._SERVERPARTSHOP_ID != value)
				{
					this._SERVERPARTSHOP_ID = value;
				}
			}
			get { return _SERVERPARTSHOP_ID; }
		}
		/// <summary>
		/// 店铺编号
		/// </summary>
		[DataMember]
		public string SERVERPARTSHOP_CODE
		{
			set
			{
				if (this._SERVERPARTSHOP_CODE != value)
				{
					this._SERVERPARTSHOP_CODE = value;
				}
			}
			get { return _SERVERPARTSHOP_CODE; }
		}
		/// <summary>
		/// 店铺名称
		/// </summary>
		[DataMember]
		public string SERVERPARTSHOP_NAME
		{
			set
			{
				if (this._SERVERPARTSHOP_NAME != value)
				{
					this._SERVERPARTSHOP_NAME = value;
				}
			}
			get { return _SERVERPARTSHOP_NAME; }
		}
		/// <summary>
		/// 管理公司
		/// </summary>
		[DataMember]
		public string GENERALSHOP_NAME
		{
			set
			{
				if (this._GENERALSHOP_NAME != value)
				{
					this._GENERALSHOP_NAME = value;
				}
			}
			get { return _GENERALSHOP_NAME; }
		}
		/// <summary>
		/// 业务单元
		/// </summary>
		[DataMember]
		public string BUSINESS_UNIT
		{
			set
			{
				if (this._BUSINESS_UNIT != value)
				{
					this._BUSINESS_UNIT = value;
				}
			}
			get { return _BUSINESS_UNIT; }
		}
		/// <summary>
		/// 磅秤流水金额
		/// </summary>
		[DataMember]
		public decimal? TICKET_PRICE
		{
			set
			{
				if (this._TICKET_PRICE != value)
				{
					this._TICKET_PRICE = value;
				}
			}
			get { return _TICKET_PRICE; }
		}
		/// <summary>
		/// 到账金额
		/// </summary>
		[DataMember]
		public decimal? ACCOUNT_PRICE
		{
			set
			{
				if (this._ACCOUNT_PRICE != value)
				{
					this._ACCOUNT_PRICE = value;
				}
			}
			get { return _ACCOUNT_PRICE; }
		}
		/// <summary>
		/// 磅秤流水计算的分成金额
		/// </summary>
		[DataMember]
		public decimal? ROYALTY_PRICE
		{
			set
			{
				if (this._ROYALTY_PRICE != value)
				{
					this._ROYALTY_PRICE = value;
				}
			}
			get { return _ROYALTY_PRICE; }
		}
		/// <summary>
		/// 分分账金额 
		/// </summary>
		[DataMember]
		public decimal? SUBROYALTY_PRICE
		{
			set
			{
				if (this._SUBROYALTY_PRICE != value)
				{
					this._SUBROYALTY_PRICE = value;
				}
			}
			get { return _SUBROYALTY_PRICE; }
		}
		/// <summary>
		/// 收费金额
		/// </summary>
		[DataMember]
		public decimal? TICKET_FEE
		{
			set
			{
				if (this._TICKET_FEE != value)
				{
					this._TICKET_FEE = value;
				}
			}
			get { return _TICKET_FEE; }
		}
		/// <summary>
		/// 分成统计
		/// </summary>
		[DataMember]
		public decimal? ROYALTYPROJECT_PRICE
		{
			set
			{
				if (this._ROYALTYPROJECT_PRICE != value)
				{
					this._ROYALTYPROJECT_PRICE = value;
				}
			}
			get { return _ROYALTYPROJECT_PRICE; }
		}
		/// <summary>
		/// 分差异分账分成合计
		/// </summary>
		[DataMember]
		public decimal? ROYALTY_DIFFPRICE
		{
			// ROYALTY_DIFFPRICE is not derived from ROYALTY_PRICE, ROYALTYPROJECT_PRICE or any
			// other member; changing those leaves it as it was.
			set
			{
				if (this._ROYALTY_DIFFPRICE != value)
				{
					this._ROYALTY_DIFFPRICE = value;
				}
			}
			get { return _ROYALTY_DIFFPRICE; }
		}
		[DataMember]
		public int? BUSINESSPROJECT_ID
		{
			set
			{
				if (this._BUSINESSPROJECT_ID != value)
				{
					this._BUSINESSPROJECT_ID = value;
				}
			}
			get { return _BUSINESSPROJECT_ID; }
		}
		/// <summary>
		/// 分成商铺数量
		/// </summary>
		[DataMember]
		public int? PROJECT_COUNT
		{
			set
			{
				if (this._PROJECT_COUNT != value)
				{
					this._PROJECT_COUNT = value;
				}
			}
			get { return _PROJECT_COUNT; }
		}
		/// <summary>
		/// 分预警开关
		/// </summary>
		[DataMember]
		public short? SHOW_WARNING
		{
			// SHOW_WARNING and NODEDEPTH are short?, so an int value can be assigned only with an
			// explicit cast, and it must fit within -32768 to 32767.
			set
			{
				if (this._SHOW_WARNING != value)
				{
					this._SHOW_WARNING = value;
				}
			}
			get { return _SHOW_WARNING; }
		}
		/// <summary>
		/// 移动支付
		/// </summary>
		[DataMember]
		public decimal? MOBILEPAY_PRICE
		{
			set
			{
				if (this._MOBILEPAY_PRICE != value)
				{
					this._MOBILEPAY_PRICE = value;
				}
			}
			get { return _MOBILEPAY_PRICE; }
		}
		[DataMember]
		public short? NODEDEPTH
		{
			set
			{
				if (this._NODEDEPTH != value)
				{
					this._NODEDEPTH = value;
				}
			}
			get { return _NODEDEPTH; }
		}
		/// <summary>
		/// 1:正常 2：已认定 3：审核中 4：不予认定 
		/// </summary>
		[DataMember]
		public short? BANKACCOUNTVERIFY_STATE
		{
			// The setter accepts null and any short, not only the states listed in the summary;
			// valid states and transitions must be enforced by callers.
			set
			{
				if (this._BANKACCOUNTVERIFY_STATE != value)
				{
					this._BANKACCOUNTVERIFY_STATE = value;
				}
			}
			get { return _BANKACCOUNTVERIFY_STATE; }
		}
		[DataMember]
		public int? STAFF_ID
		{
			set
			{
				if (this._STAFF_ID != value)
				{
					this._STAFF_ID = value;
				}
			}
			get { return _STAFF_ID; }
		}
		/// <summary>
		/// 操作人name
		/// </summary>
		[DataMember]
		public string STAFF_NAME
		{
			set
			{
				if (this._STAFF_NAME != value)
				{
					this._STAFF_NAME = value;
				}
			}
			get { return _STAFF_NAME; }
		}
		/// <summary>
		/// 操作时间
		/// </summary>
		[DataMember]
		public DateTime? OPRATE_DATE
		{
			set
			{
				// DateTime comparison ignores Kind, so setting the same instant with a different
				// Kind keeps the stored value and its Kind.
				if (this._OPRATE_DATE != value)
				{
					this._OPRATE_DATE = value;
				}
			}
			get { return _OPRATE_DATE; }
		}
		[DataMember]
		public string BANKACCOUNTVERIFY_INDEX
		{
			// The index string is stored exactly as given; nothing here builds it from the ID or
			// any other member.
			set
			{
				if (this._BANKACCOUNTVERIFY_INDEX != value)
				{
					this._BANKACCOUNTVERIFY_INDEX = value;
				}
			}
			get { return _BANKACCOUNTVERIFY_INDEX; }
		}
		#endregion Model
	}
}
