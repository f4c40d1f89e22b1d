/*
 * Holds one revenue confirmation record as a data-contract object: each private nullable field is
 * exposed through a [DataMember] property whose getter returns the field and whose setter writes
 * it only when the new value differs. No property validates, converts or derives anything, and no
 * property reads another, so dates stay strings and amounts stay nullable doubles exactly as
 * assigned. Every field is either a string or a nullable value type, so null is the "unset" state
 * for all members.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
	/// <summary>
	/// 收益确认表
	///</summary>
	[DataContract]
	public partial class REVENUECONFIRMModel 
	{
		#region Model
		/// <summary>
		/// Backing fields default to null, so a newly created instance reports every member as
		/// unset until a value is assigned; each field is touched only by its matching property.
		/// </summary>
		private int? _REVENUECONFIRM_ID;
		private int? _BUSINESSPROJECT_ID;
		/// <summary>
		/// The plural-named string fields beside an int? id (here and for royalty, trade, brand and
		/// approval) are plain text; nothing here splits or parses them, or checks them against the
		/// singular field.
		/// </summary>
		private string _BUSINESSPROJECT_IDS;
		private string _BUSINESSPROJECT_NAME;
		private int? _SHOPROYALTY_ID;
		private string _SHOPROYALTY_IDS;
		/// <summary>
		/// Unlike the other id fields this one is a string, so its setter compares it as text and
		/// it serializes as text rather than as a number.
		/// </summary>
		private string _SERVERPARTSHOP_ID;
		private string _BUSINESS_TRADE;
		private string _BUSINESS_TRADES;
		private string _BUSINESS_BRAND;
		private string _BUSINESS_BRANDS;
		private string _BUSINESS_MONTH;
		/// <summary>
		/// Dates are kept as strings with no parsing, so any format is accepted; comparing two of
		/// them as strings goes character by character, so "9" sorts after "10" because '9' is
		/// greater than '1'.
		/// </summary>
		private string _BUSINESS_STARTDATE;
		/// <summary>
		/// The _Start and _End strings are separate values named after the date above; the class
		/// neither requires both nor checks that the start comes before the end.
		/// </summary>
		private string _BUSINESS_STARTDATE_Start;
		private string _BUSINESS_STARTDATE_End;
		private string _BUSINESS_ENDDATE;
		private string _BUSINESS_ENDDATE_Start;
		private string _BUSINESS_ENDDATE_End;
		private string _BUSINESS_PERIOD;
		/// <summary>
		/// short? limits the index to -32768 through 32767; converting a larger int needs an
		/// explicit cast, which wraps in an unchecked context, so (short)40000 gives -25536.
		/// </summary>
		private short? _PERIOD_INDEX;
		private long? _BUSINESS_DAYS;
		/// <summary>
		/// From here the amount and ratio fields are double?, so arithmetic on them keeps binary
		/// rounding (0.1 + 0.2 gives 0.30000000000000004), and a lifted + with a null operand
		/// returns null: null + 5 is null, not 5.
		/// </summary>
		private double? _GUARANTEE_AMOUNT;
		private double? _GUARANTEERATIO;
		private double? _ACTUAL_REVENUE;
		private double? _CORRECT_AMOUNT;
		private double? _PARTYA_SHAREPROFIT;
		private double? _PARTYB_SHAREPROFIT;
		private double? _PARTYC_SHAREPROFIT;
		private double? _LIQUIDATION_AMOUNT;
		private double? _ACTUAL_ACCOUNTS;
		private double? _ROYALTY_PRICE;
		private double? _SUBROYALTY_PRICE;
		private double? _MOBILEPAY_AMOUNT;
		private double? _CASHPAY_AMOUNT;
		private double? _OTHERPAY_AMOUNT;
		private double? _PROPERTYFEE;
		private double? _HOUSERENT;
		private double? _BREACHPENALTY;
		private double? _ELECTRICITYCHARGE;
		private double? _WATERCHARGE;
		private double? _OTHERFEE;
		private double? _PAID_AMOUNT;
		private short? _EARLY_SETTLEMENT;
		private short? _REVENUE_VALID;
		private string _REVENUECONFIRM_DESC;
		private int? _MERCHANTS_ID;
		private string _MERCHANTS_NAME;
		private int? _BUSINESSAPPROVAL_ID;
		private string _BUSINESSAPPROVAL_IDS;
		/// <summary>
		/// Because [DataMember] is on the properties and not on the fields, the data contract
		/// serializes each property under its own name and leaves the private fields out.
		/// </summary>
		[DataMember]
		public int? REVENUECONFIRM_ID
		{
			// The lifted != decides whether to write: null against 5 differs and is stored, null
			// against null does not differ and leaves the field as it is; nothing else happens
			// when the value changes.
			set
			{
				if (_REVENUECONFIRM_ID != value)
				{
					_REVENUECONFIRM_ID = value;
				}
			}
			// Returns the stored field as is, so null comes back for a member that was never set.
			get{return _REVENUECONFIRM_ID;}
		}
		[DataMember]
		public int? BUSINESSPROJECT_ID
		{
			set
			{
				if (_BUSINESSPROJECT_ID != value)
				{
					_BUSINESSPROJECT_ID = value;
				}
			}
			get{return _BUSINESSPROJECT_ID;}
		}
		[DataMember]
		public string BUSINESSPROJECT_IDS
		{
			// For string properties != compares contents ordinally, so a different string instance
			// with the same characters does not reassign the field, while null against any text
			// counts as a difference.
			set
			{
				if (_BUSINESSPROJECT_IDS != value)
				{
					_BUSINESSPROJECT_IDS = value;
				}
			}
			get{return _BUSINESSPROJECT_IDS;}
		}
		[DataMember]
		public string BUSINESSPROJECT_NAME
		{
			set
			{
				if (_BUSINESSPROJECT_NAME != value)
				{
					_BUSINESSPROJECT_NAME = value;
				}
			}
			get{return _BUSINESSPROJECT_NAME;}
		}
		[DataMember]
		public int? SHOPROYALTY_ID
		{
			set
			{
				if (_SHOPROYALTY_ID != value)
				{
					_SHOPROYALTY_ID = value;
				}
			}
			get{return _SHOPROYALTY_ID;}
		}
		[DataMember]
		public string SHOPROYALTY_IDS
		{
			set
			{
				if (_SHOPROYALTY_IDS != value)
				{
					_SHOPROYALTY_IDS = value;
				}
			}
			get{return _SHOPROYALTY_IDS;}
		}
		[DataMember]
		public string SERVERPARTSHOP_ID
		{
			set
			{
				if (_SERVERPARTSHOP_ID != value)
				{
					_SERVERPARTSHOP_ID = value;
				}
			}
			get{return _SERVERPARTSHOP_ID;}
		}
		[DataMember]
		public string BUSINESS_TRADE
		{
			set
			{
				if (_BUSINESS_TRADE != value)
				{
					_BUSINESS_TRADE = value;
				}
			}
			get{return _BUSINESS_TRADE;}
		}
		[DataMember]
		public string BUSINESS_TRADES
		{
			set
			{
				if (_BUSINESS_TRADES != value)
				{
					_BUSINESS_TRADES = value;
				}
			}
			get{return _BUSINESS_TRADES;}
		}
		[DataMember]
		public string BUSINESS_BRAND
		{
			set
			{
				if (_BUSINESS_BRAND != value)
				{
					_BUSINESS_BRAND = value;
				}
			}
			get{return _BUSINESS_BRAND;}
		}
		[DataMember]
		public string BUSINESS_BRANDS
		{
			set
			{
				if (_BUSINESS_BRANDS != value)
				{
					_BUSINESS_BRANDS = value;
				}
			}
			get{return _BUSINESS_BRANDS;}
		}
		[DataMember]
		public string BUSINESS_MONTH
		{
			set
			{
				if (_BUSINESS_MONTH != value)
				{
					_BUSINESS_MONTH = value;
				}
			}
			get{return _BUSINESS_MONTH;}
		}
		[DataMember]
		public string BUSINESS_STARTDATE
		{
			set
			{
				if (_BUSINESS_STARTDATE != value)
				{
					_BUSINESS_STARTDATE = value;
				}
			}
			get{return _BUSINESS_STARTDATE;}
		}
		/// <summary>
		/// Stored independently of BUSINESS_STARTDATE; setting this range bound neither changes nor
		/// reads the date itself.
		/// </summary>
		[DataMember]
		public string BUSINESS_STARTDATE_Start
		{
			set
			{
				if (_BUSINESS_STARTDATE_Start != value)
				{
					_BUSINESS_STARTDATE_Start = value;
				}
			}
			get{return _BUSINESS_STARTDATE_Start;}
		}
		[DataMember]
		public string BUSINESS_STARTDATE_End
		{
			set
			{
				if (_BUSINESS_STARTDATE_End != value)
				{
					_BUSINESS_STARTDATE_End = value;
				}
			}
			get{return _BUSINESS_STARTDATE_End;}
		}
		[DataMember]
		public string BUSINESS_ENDDATE
		{
			set
			{
				if (_BUSINESS_ENDDATE != value)
				{
					_BUSINESS_ENDDATE = value;
				}
			}
			get{return _BUSINESS_ENDDATE;}
		}
		[DataMember]
		public string BUSINESS_ENDDATE_Start
		{
			set
			{
				if (_BUSINESS_ENDDATE_Start != value)
				{
					_BUSINESS_ENDDATE_Start = value;
				}
			}
			get{return _BUSINESS_ENDDATE_Start;}
		}
		[DataMember]
		public string BUSINESS_ENDDATE_End
		{
			set
			{
				if (_BUSINESS_ENDDATE_End != value)
				{
					_BUSINESS_ENDDATE_End = value;
				}
			}
			get{return _BUSINESS_ENDDATE_End;}
		}
		[DataMember]
		public string BUSINESS_PERIOD
		{
			set
			{
				if (_BUSINESS_PERIOD != value)
				{
					_BUSINESS_PERIOD = value;
				}
			}
			get{return _BUSINESS_PERIOD;}
		}
		[DataMember]
		public short? PERIOD_INDEX
		{
			set
			{
				if (_PERIOD_INDEX != value)
				{
					_PERIOD_INDEX = value;
				}
			}
			get{return _PERIOD_INDEX;}
		}
		[DataMember]
		public long? BUSINESS_DAYS
		{
			set
			{
				if (_BUSINESS_DAYS != value)
				{
					_BUSINESS_DAYS = value;
				}
			}
			get{return _BUSINESS_DAYS;}
		}
		/// <summary>
		/// For double? properties NaN != NaN is true, so assigning NaN always passes the check and
		/// rewrites the field, which then holds NaN.
		/// </summary>
		[DataMember]
		public double? GUARANTEE_AMOUNT
		{
			set
			{
				if (_GUARANTEE_AMOUNT != value)
				{
					_GUARANTEE_AMOUNT = value;
				}
			}
			get{return _GUARANTEE_AMOUNT;}
		}
		/// <summary>
		/// Stored as given, with no range check; nothing here decides whether the ratio is a
		/// fraction or a percentage.
		/// </summary>
		[DataMember]
		public double? GUARANTEERATIO
		{
			set
			{
				if (_GUARANTEERATIO != value)
				{
					_GUARANTEERATIO = value;
				}
			}
			get{return _GUARANTEERATIO;}
		}
		/// <summary>
		/// The amount properties do not depend on one another; for example, changing a
		/// share-of-profit value does not update any total or other amount.
		/// </summary>
		[DataMember]
		public double? ACTUAL_REVENUE
		{
			set
			{
				if (_ACTUAL_REVENUE != value)
				{
					_ACTUAL_REVENUE = value;
				}
			}
			get{return _ACTUAL_REVENUE;}
		}
		[DataMember]
		public double? CORRECT_AMOUNT
		{
			set
			{
				if (_CORRECT_AMOUNT != value)
				{
					_CORRECT_AMOUNT = value;
				}
			}
			get{return _CORRECT_AMOUNT;}
		}
		[DataMember]
		public double? PARTYA_SHAREPROFIT
		{
			set
			{
				if (_PARTYA_SHAREPROFIT != value)
				{
					_PARTYA_SHAREPROFIT = value;
				}
			}
			get{return _PARTYA_SHAREPROFIT;}
		}
		[DataMember]
		public double? PARTYB_SHAREPROFIT
		{
			set
			{
				if (_PARTYB_SHAREPROFIT != value)
				{
					_PARTYB_SHAREPROFIT = value;
				}
			}
			get{return _PARTYB_SHAREPROFIT;}
		}
		[DataMember]
		public double? PARTYC_SHAREPROFIT
		{
			set
			{
				if (_PARTYC_SHAREPROFIT != value)
				{
					_PARTYC_SHAREPROFIT = value;
				}
			}
			get{return _PARTYC_SHAREPROFIT;}
		}
		[DataMember]
		public double? LIQUIDATION_AMOUNT
		{
			set
			{
				if (_LIQUIDATION_AMOUNT != value)
				{
					_LIQUIDATION_AMOUNT = value;
				}
			}
			get{return _LIQUIDATION_AMOUNT;}
		}
		[DataMember]
		public double? ACTUAL_ACCOUNTS
		{
			set
			{
				if (_ACTUAL_ACCOUNTS != value)
				{
					_ACTUAL_ACCOUNTS = value;
				}
			}
			get{return _ACTUAL_ACCOUNTS;}
		}
		[DataMember]
		public double? ROYALTY_PRICE
		{
			set
			{
				if (_ROYALTY_PRICE != value)
				{
					_ROYALTY_PRICE = value;
				}
			}
			get{return _ROYALTY_PRICE;}
		}
		[DataMember]
		public double? SUBROYALTY_PRICE
		{
			set
			{
				if (_SUBROYALTY_PRICE != value)
				{
					_SUBROYALTY_PRICE = value;
				}
			}
			get{return _SUBROYALTY_PRICE;}
		}
		[DataMember]
		public double? MOBILEPAY_AMOUNT
		{
			set
			{
				if (_MOBILEPAY_AMOUNT != value)
				{
					_MOBILEPAY_AMOUNT = value;
				}
			}
			get{return _MOBILEPAY_AMOUNT;}
		}
		[DataMember]
		public double? CASHPAY_AMOUNT
		{
			set
			{
				if (_CASHPAY_AMOUNT != value)
				{
					_CASHPAY_AMOUNT = value;
				}
			}
			get{return _CASHPAY_AMOUNT;}
		}
		[DataMember]
		public double? OTHERPAY_AMOUNT
		{
			set
			{
				if (_OTHERPAY_AMOUNT != value)
				{
					_OTHERPAY_AMOUNT = value;
				}
			}
			get{return _OTHERPAY_AMOUNT;}
		}
		[DataMember]
		public double? PROPERTYFEE
		{
			set
			{
				if (_PROPERTYFEE != value)
				{
					_PROPERTYFEE = value;
				}
			}
			get{return _PROPERTYFEE;}
		}
		[DataMember]
		public double? HOUSERENT
		{
			set
			{
				if (_HOUSERENT != value)
				{
					_HOUSERENT = value;
				}
			}
			get{return _HOUSERENT;}
		}
		[DataMember]
		public double? BREACHPENALTY
		{
			set
			{
				if (_BREACHPENALTY != value)
				{
					_BREACHPENALTY = value;
				}
			}
			get{return _BREACHPENALTY;}
		}
		[DataMember]
		public double? ELECTRICITYCHARGE
		{
			set
			{
				if (_ELECTRICITYCHARGE != value)
				{
					_ELECTRICITYCHARGE = value;
				}
			}
			get{return _ELECTRICITYCHARGE;}
		}
		[DataMember]
		public double? WATERCHARGE
		{
			set
			{
				if (_WATERCHARGE != value)
				{
					_WATERCHARGE = value;
				}
			}
			get{return _WATERCHARGE;}
		}
		[DataMember]
		public double? OTHERFEE
		{
			set
			{
				if (_OTHERFEE != value)
				{
					_OTHERFEE = value;
				}
			}
			get{return _OTHERFEE;}
		}
		/// <summary>
		/// Held separately from the fee and payment fields above; no property here totals them into
		/// this value.
		/// </summary>
		[DataMember]
		public double? PAID_AMOUNT
		{
			set
			{
				if (_PAID_AMOUNT != value)
				{
					_PAID_AMOUNT = value;
				}
			}
			get{return _PAID_AMOUNT;}
		}
		/// <summary>
		/// These short? fields accept any number in the short range with no restriction to
		/// particular codes, and null stays distinct from zero.
		/// </summary>
		[DataMember]
		public short? EARLY_SETTLEMENT
		{
			set
			{
				if (_EARLY_SETTLEMENT != value)
				{
					_EARLY_SETTLEMENT = value;
				}
			}
			get{return _EARLY_SETTLEMENT;}
		}
		[DataMember]
		public short? REVENUE_VALID
		{
			set
			{
				if (_REVENUE_VALID != value)
				{
					_REVENUE_VALID = value;
				}
			}
			get{return _REVENUE_VALID;}
		}
		/// <summary>
		/// Free text stored unchanged; no length limit is applied by this class.
		/// </summary>
		[DataMember]
		public string REVENUECONFIRM_DESC
		{
			set
			{
				if (_REVENUECONFIRM_DESC != value)
				{
					_REVENUECONFIRM_DESC = value;
				}
			}
			get{return _REVENUECONFIRM_DESC;}
		}
		/// <summary>
		/// MERCHANTS_ID and MERCHANTS_NAME are set independently; assigning one never fills in or
		/// clears the other.
		/// </summary>
		[DataMember]
		public int? MERCHANTS_ID
		{
			set
			{
				if (_MERCHANTS_ID != value)
				{
					_MERCHANTS_ID = value;
				}
			}
			get{return _MERCHANTS_ID;}
		}
		[DataMember]
		public string MERCHANTS_NAME
		{
			set
			{
				if (_MERCHANTS_NAME != value)
				{
					_MERCHANTS_NAME = value;
				}
			}
			get{return _MERCHANTS_NAME;}
		}
		[DataMember]
		public int? BUSINESSAPPROVAL_ID
		{
			set
			{
				if (_BUSINESSAPPROVAL_ID != value)
				{
					_BUSINESSAPPROVAL_ID = value;
				}
			}
			get{return _BUSINESSAPPROVAL_ID;}
		}
		/// <summary>
		/// As with the other plural-named strings, this value is not tied to BUSINESSAPPROVAL_ID;
		/// either may be set alone.
		/// </summary>
		[DataMember]
		public string BUSINESSAPPROVAL_IDS
		{
			set
			{
				if (_BUSINESSAPPROVAL_IDS != value)
				{
					_BUSINESSAPPROVAL_IDS = value;
				}
			}
			get{return _BUSINESSAPPROVAL_IDS;}
		}
		#endregion Model

	}
}
