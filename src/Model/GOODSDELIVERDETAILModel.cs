/*
 * Holds one detail row of a goods delivery document as a plain data object that
 * DataContractSerializer can write and read; it performs no calculation and no validation on its
 * values. Each value lives in a private nullable field and is exposed through a [DataMember]
 * property. That property's setter stores the value only when it differs from the current one
 * under the type's != operator. Because every member is nullable, an element absent from a
 * serialized payload leaves null rather than zero, so callers must test for null before using any
 * count, price or date. Nothing in the class ties one field to another, so totals, costs and dates
 * are taken exactly as given.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
	/// <summary>
	/// 货运入库单(退单)详细表
	/// </summary>
	[DataContract]
	public class GOODSDELIVERDETAILModel
	{
		/// <summary>
		/// The constructor does nothing, and DataContractSerializer does not run constructors when
		/// it reads an object, so in both cases every field starts as null.
		/// </summary>
		public GOODSDELIVERDETAILModel()
		{}
		#region Model

		/// <summary>
		/// Backing fields are private and carry no [DataMember], so only the public properties
		/// below are serialized, and a field changes only through its property. Identifiers are
		/// int?, and codes such as REASON_TYPE or STORAGE_STATE are bare int? values with no enum
		/// or range check here, so any integer, zero and negatives included, is accepted.
		/// </summary>
		private int? _GOODSDELIVERDETAIL_ID;
		private int? _GOODSDELIVER_ID;
		private int? _GOODSSTOCK_ID;
		private int? _PURCHASE_ID;
		private string _PURCHASE_CODE;
		private int? _SERVERPART_ID;
		private int? _SERVERPARTSHOP_ID;
		private string _STATISTIC_UNIT;
		/// <summary>
		/// Counts and prices are double?, so a value such as 0.1 is stored as a binary
		/// approximation, and sums of these fields may differ in the last digits from decimal
		/// arithmetic.
		/// </summary>
		private double? _CONVERT_COUNT;
		private double? _WARNING_COUNT;
		private double? _TOTAL_COUNT;
		private int? _SELLERCOMMODITY_ID;
		private string _COMMODITY_CODE;
		private string _COMMODITY_BARCODE;
		private string _BOX_BARCODE;
		private string _COMMODITY_NAME;
		private string _COMMODITY_RULE;
		private string _COMMODITY_WEIGHT;
		private string _DELIVER_UNIT;
		private double? _UNIT_COUNT;
		private double? _DELIVER_COUNT;
		private double? _DELIVER_TOTALCOUNT;
		private double? _COMMODITY_BOXSELLPRICE;
		private double? _AVERAGE_PRICE;
		private double? _AVERAGE_SELLPRICE;
		private double? _DELIVER_PRICE;
		private double? _DELIVER_SELLPRICE;
		private double? _MOVING_AVERAGEPRICE;
		private double? _MOVING_PURCHASEPRICE;
		private double? _DELIVER_TAXCOST;
		private double? _DELIVER_COST;
		/// <summary>
		/// Dates keep the full DateTime, including time of day and Kind; nothing here trims them to
		/// a calendar date.
		/// </summary>
		private DateTime? _PRODUCTION_DATE;
		private DateTime? _GUARANTEE_DATE;
		private DateTime? _REMINDER_DATE;
		/// <summary>
		/// GUARANTEE_MONTHS is short?, so it holds -32768 to 32767. An int must be cast explicitly
		/// to assign it, and in an unchecked context an out-of-range value wraps, so 40000 becomes
		/// -25536.
		/// </summary>
		private short? _GUARANTEE_MONTHS;
		private int? _SUPPLIER_ID;
		private string _SUPPLIER_NAME;
		private string _GOODSDELIVERDETAIL_DESC;
		private int? _REASON_TYPE;
		private double? _LAST_COUNT;
		private int? _STORAGE_STATE;
		private int? _SELLERCOMMODITYTYPE_ID;
		private int? _PURCHASE_TYPE;
		private string _SERVERPART_NAME;
        private string _SERVERPARTSHOP_NAME;
        private string _COMMODITY_UNIT;
        private double? _DUTY_PARAGRAPH;
        private double? _SELLDUTY_PARAGRAPH;
		private int? _COMMODITY_STATE;
		private int? _GOODSDELIVER_TYPE;
		private string _GOODSTYPE_NAME;
		private int? _PURCHASE_PATTERN;
		private int? _BACKCOMMODITY_ID;
		private int? _SALESTOREPROINST_ID;
		/// <summary>
		/// Every property follows this setter pattern. The new value is compared with the stored
		/// one using the nullable type's lifted !=, which is true when exactly one side is null or
		/// both hold different values, and only then is it assigned. For int? skipping an equal
		/// value leaves the same state, so setting 5 over 5, or null over null, ends exactly as an
		/// assignment would. The getter returns the field as is, null included.
		/// </summary>
		[DataMember]
		public int? GOODSDELIVERDETAIL_ID
		{
			get{ return _GOODSDELIVERDETAIL_ID; }
			set
			{
                if (_GOODSDELIVERDETAIL_ID != value)
				{
					_GOODSDELIVERDETAIL_ID=value;
				}
			}
		}
		[DataMember]
		public int? GOODSDELIVER_ID
		{
			get{ return _GOODSDELIVER_ID; }
			set
			{
                if (_GOODSDELIVER_ID != value)
				{
					_GOODSDELIVER_ID=value;
				}
			}
		}
		[DataMember]
		public int? GOODSSTOCK_ID
		{
			get{ return _GOODSSTOCK_ID; }
			set
			{
                if (_GOODSSTOCK_ID != value)
				{
					_GOODSSTOCK_ID=value;
				}
			}
		}
		[DataMember]
		public int? PURCHASE_ID
		{
			get{ return _PURCHASE_ID; }
			set
			{
                if (_PURCHASE_ID != value)
				{
					_PURCHASE_ID=value;
				}
			}
		}
		/// <summary>
		/// For string properties != compares content, so assigning a different instance with the
		/// same characters is skipped and the earlier instance is kept. Null and the empty string
		/// are different values, so either one replaces the other.
		/// </summary>
		[DataMember]
		public string PURCHASE_CODE
		{
			get{ return _PURCHASE_CODE; }
			set
			{
                if (_PURCHASE_CODE != value)
				{
					_PURCHASE_CODE=value;
				}
			}
		}
		[DataMember]
		public int? SERVERPART_ID
		{
			get{ return _SERVERPART_ID; }
			set
			{
                if (_SERVERPART_ID != value)
				{
					_SERVERPART_ID=value;
				}
			}
		}
		[DataMember]
		public int? SERVERPARTSHOP_ID
		{
			get{ return _SERVERPARTSHOP_ID; }
			set
			{
                if (_SERVERPARTSHOP_ID != value)
				{
					_SERVERPARTSHOP_ID=value;
				}
			}
		}
		[DataMember]
		public string STATISTIC_UNIT
		{
			get{ return _STATISTIC_UNIT; }
			set
			{
                if (_STATISTIC_UNIT != value)
				{
					_STATISTIC_UNIT=value;
				}
			}
		}
		/// <summary>
		/// For double? NaN never equals itself, so assigning NaN over a stored NaN still passes the
		/// guard and is stored. Because 0.0 == -0.0, assigning -0.0 over a stored 0.0 is skipped
		/// and the positive zero stays.
		/// </summary>
		[DataMember]
		public double? CONVERT_COUNT
		{
			get{ return _CONVERT_COUNT; }
			set
			{
                if (_CONVERT_COUNT != value)
				{
					_CONVERT_COUNT=value;
				}
			}
		}
		[DataMember]
		public double? WARNING_COUNT
		{
			get{ return _WARNING_COUNT; }
			set
			{
                if (_WARNING_COUNT != value)
				{
					_WARNING_COUNT=value;
				}
			}
		}
		[DataMember]
		public double? TOTAL_COUNT
		{
			get{ return _TOTAL_COUNT; }
			set
			{
                if (_TOTAL_COUNT != value)
				{
					_TOTAL_COUNT=value;
				}
			}
		}
		[DataMember]
		public int? SELLERCOMMODITY_ID
		{
			get{ return _SELLERCOMMODITY_ID; }
			set
			{
                if (_SELLERCOMMODITY_ID != value)
				{
					_SELLERCOMMODITY_ID=value;
				}
			}
		}
		[DataMember]
		public string COMMODITY_CODE
		{
			get{ return _COMMODITY_CODE; }
			set
			{
                if (_COMMODITY_CODE != value)
				{
					_COMMODITY_CODE=value;
				}
			}
		}
		[DataMember]
		public string COMMODITY_BARCODE
		{
			get{ return _COMMODITY_BARCODE; }
			set
			{
                if (_COMMODITY_BARCODE != value)
				{
					_COMMODITY_BARCODE=value;
				}
			}
		}
		[DataMember]
		public string BOX_BARCODE
		{
			get{ return _BOX_BARCODE; }
			set
			{
                if (_BOX_BARCODE != value)
				{
					_BOX_BARCODE=value;
				}
			}
		}
		[DataMember]
		public string COMMODITY_NAME
		{
			get{ return _COMMODITY_NAME; }
			set
			{
                if (_COMMODITY_NAME != value)
				{
					_COMMODITY_NAME=value;
				}
			}
		}
		[DataMember]
		public string COMMODITY_RULE
		{
			get{ return _COMMODITY_RULE; }
			set
			{
                if (_COMMODITY_RULE != value)
				{
					_COMMODITY_RULE=value;
				}
			}
		}
		[DataMember]
		public string COMMODITY_WEIGHT
		{
			get{ return _COMMODITY_WEIGHT; }
			set
			{
                if (_COMMODITY_WEIGHT != value)
				{
					_COMMODITY_WEIGHT=value;
				}
			}
		}
		[DataMember]
		public string DELIVER_UNIT
		{
			get{ return _DELIVER_UNIT; }
			set
			{
                if (_DELIVER_UNIT != value)
				{
					_DELIVER_UNIT=value;
				}
			}
		}
		[DataMember]
		public double? UNIT_COUNT
		{
			get{ return _UNIT_COUNT; }
			set
			{
                if (_UNIT_COUNT != value)
				{
					_UNIT_COUNT=value;
				}
			}
		}
		[DataMember]
		public double? DELIVER_COUNT
		{
			get{ return _DELIVER_COUNT; }
			set
			{
                if (_DELIVER_COUNT != value)
				{
					_DELIVER_COUNT=value;
				}
			}
		}
		/// <summary>
		/// DELIVER_TOTALCOUNT is stored, not computed. Whatever relation it has to DELIVER_COUNT,
		/// UNIT_COUNT or CONVERT_COUNT must be kept by the code that fills the object, since the
		/// class never derives one from the others.
		/// </summary>
		[DataMember]
		public double? DELIVER_TOTALCOUNT
		{
			get{ return _DELIVER_TOTALCOUNT; }
			set
			{
                if (_DELIVER_TOTALCOUNT != value)
				{
					_DELIVER_TOTALCOUNT=value;
				}
			}
		}
		[DataMember]
		public double? COMMODITY_BOXSELLPRICE
		{
			get{ return _COMMODITY_BOXSELLPRICE; }
			set
			{
                if (_COMMODITY_BOXSELLPRICE != value)
				{
					_COMMODITY_BOXSELLPRICE=value;
				}
			}
		}
		[DataMember]
		public double? AVERAGE_PRICE
		{
			get{ return _AVERAGE_PRICE; }
			set
			{
                if (_AVERAGE_PRICE != value)
				{
					_AVERAGE_PRICE=value;
				}
			}
		}
		[DataMember]
		public double? AVERAGE_SELLPRICE
		{
			get{ return _AVERAGE_SELLPRICE; }
			set
			{
                if (_AVERAGE_SELLPRICE != value)
				{
					_AVERAGE_SELLPRICE=value;
				}
			}
		}
		[DataMember]
		public double? DELIVER_PRICE
		{
			get{ return _DELIVER_PRICE; }
			set
			{
                if (_DELIVER_PRICE != value)
				{
					_DELIVER_PRICE=value;
				}
			}
		}
		[DataMember]
		public double? DELIVER_SELLPRICE
		{
			get{ return _DELIVER_SELLPRICE; }
			set
			{
                if (_DELIVER_SELLPRICE != value)
				{
					_DELIVER_SELLPRICE=value;
				}
			}
		}
		[DataMember]
		public double? MOVING_AVERAGEPRICE
		{
			get{ return _MOVING_AVERAGEPRICE; }
			set
			{
                if (_MOVING_AVERAGEPRICE != value)
				{
					_MOVING_AVERAGEPRICE=value;
				}
			}
		}
		[DataMember]
		public double? MOVING_PURCHASEPRICE
		{
			get{ return _MOVING_PURCHASEPRICE; }
			set
			{
                if (_MOVING_PURCHASEPRICE != value)
				{
					_MOVING_PURCHASEPRICE=value;
				}
			}
		}
		[DataMember]
		public double? DELIVER_TAXCOST
		{
			get{ return _DELIVER_TAXCOST; }
			set
			{
                if (_DELIVER_TAXCOST != value)
				{
					_DELIVER_TAXCOST=value;
				}
			}
		}
		[DataMember]
		public double? DELIVER_COST
		{
			get{ return _DELIVER_COST; }
			set
			{
                if (_DELIVER_COST != value)
				{
					_DELIVER_COST=value;
				}
			}
		}
		/// <summary>
		/// DateTime equality compares only Ticks, so a value with the same ticks but a different
		/// Kind, such as Local over Utc, is skipped and the stored Kind stays. The same holds for
		/// GUARANTEE_DATE and REMINDER_DATE.
		/// </summary>
		[DataMember]
		public DateTime? PRODUCTION_DATE
		{
			get{ return _PRODUCTION_DATE; }
			set
			{
                if (_PRODUCTION_DATE != value)
				{
					_PRODUCTION_DATE=value;
				}
			}
		}
		[DataMember]
		public DateTime? GUARANTEE_DATE
		{
			get{ return _GUARANTEE_DATE; }
			set
			{
                if (_GUARANTEE_DATE != value)
				{
					_GUARANTEE_DATE=value;
				}
			}
		}
		[DataMember]
		public DateTime? REMINDER_DATE
		{
			get{ return _REMINDER_DATE; }
			set
			{
                if (_REMINDER_DATE != value)
				{
					_REMINDER_DATE=value;
				}
			}
		}
		[DataMember]
		public short? GUARANTEE_MONTHS
		{
			get{ return _GUARANTEE_MONTHS; }
			set
			{
                if (_GUARANTEE_MONTHS != value)
				{
					_GUARANTEE_MONTHS=value;
				}
			}
		}
		[DataMember]
		public int? SUPPLIER_ID
		{
			get{ return _SUPPLIER_ID; }
			set
			{
                if (_SUPPLIER_ID != value)
				{
					_SUPPLIER_ID=value;
				}
			}
		}
		[DataMember]
		public string SUPPLIER_NAME
		{
			get{ return _SUPPLIER_NAME; }
			set
			{
                if (_SUPPLIER_NAME != value)
				{
					_SUPPLIER_NAME=value;
				}
			}
		}
		[DataMember]
		public string GOODSDELIVERDETAIL_DESC
		{
			get{ return _GOODSDELIVERDETAIL_DESC; }
			set
			{
                if (_GOODSDELIVERDETAIL_DESC != value)
				{
					_GOODSDELIVERDETAIL_DESC=value;
				}
			}
		}
		[DataMember]
		public int? REASON_TYPE
		{
			get{ return _REASON_TYPE; }
			set
			{
                if (_REASON_TYPE != value)
				{
					_REASON_TYPE=value;
				}
			}
		}
		[DataMember]
		public double? LAST_COUNT
		{
			get{ return _LAST_COUNT; }
			set
			{
                if (_LAST_COUNT != value)
				{
					_LAST_COUNT=value;
				}
			}
		}
		[DataMember]
		public int? STORAGE_STATE
		{
			get{ return _STORAGE_STATE; }
			set
			{
                if (_STORAGE_STATE != value)
				{
					_STORAGE_STATE=value;
				}
			}
		}
		[DataMember]
		public int? SELLERCOMMODITYTYPE_ID
		{
			get{ return _SELLERCOMMODITYTYPE_ID; }
			set
			{
                if (_SELLERCOMMODITYTYPE_ID != value)
				{
					_SELLERCOMMODITYTYPE_ID=value;
				}
			}
		}
		[DataMember]
		public int? PURCHASE_TYPE
		{
			get{ return _PURCHASE_TYPE; }
			set
			{
                if (_PURCHASE_TYPE != value)
				{
					_PURCHASE_TYPE=value;
				}
			}
		}
		[DataMember]
		public string SERVERPART_NAME
		{
			get{ return _SERVERPART_NAME; }
			set
			{
                if (_SERVERPART_NAME != value)
				{
					_SERVERPART_NAME=value;
				}
			}
		}
		[DataMember]
		public string SERVERPARTSHOP_NAME
		{
			get{ return _SERVERPARTSHOP_NAME; }
			set
			{
                if (_SERVERPARTSHOP_NAME != value)
				{
					_SERVERPARTSHOP_NAME=value;
				}
			}
		}
		[DataMember]
		public string COMMODITY_UNIT
		{
			get{ return _COMMODITY_UNIT; }
			set
			{
                if (_COMMODITY_UNIT != value)
				{
					_COMMODITY_UNIT=value;
				}
			}
		}
        /// <summary>
        /// DUTY_PARAGRAPH and SELLDUTY_PARAGRAPH are plain double? values. Nothing in the class
        /// applies them to DELIVER_COST, DELIVER_TAXCOST or any price, so any relation between
        /// those figures is kept by the caller.
        /// </summary>
        [DataMember]
        public double? DUTY_PARAGRAPH
        {
            get { return _DUTY_PARAGRAPH; }
            set
            {
                if (_DUTY_PARAGRAPH != value)
                {
                    _DUTY_PARAGRAPH = value;
                }
            }
        }
        [DataMember]
        public double? SELLDUTY_PARAGRAPH
        {
            get { return _SELLDUTY_PARAGRAPH; }
            set
            {
                if (_SELLDUTY_PARAGRAPH != value)
                {
                    _SELLDUTY_PARAGRAPH = value;
                }
            }
        }
		[DataMember]
		public int? COMMODITY_STATE
		{
			get{ return _COMMODITY_STATE; }
			set
			{
                if (_COMMODITY_STATE != value)
				{
					_COMMODITY_STATE=value;
				}
			}
		}
		[DataMember]
		public int? GOODSDELIVER_TYPE
		{
			get{ return _GOODSDELIVER_TYPE; }
			set
			{
                if (_GOODSDELIVER_TYPE != value)
				{
					_GOODSDELIVER_TYPE=value;
				}
			}
		}
		[DataMember]
		public string GOODSTYPE_NAME
		{
			get{ return _GOODSTYPE_NAME; }
			set
			{
                if (_GOODSTYPE_NAME != value)
				{
					_GOODSTYPE_NAME=value;
				}
			}
		}
		[DataMember]
		public int? PURCHASE_PATTERN
		{
			get{ return _PURCHASE_PATTERN; }
			set
			{
                if (_PURCHASE_PATTERN != value)
				{
					_PURCHASE_PATTERN=value;
				}
			}
		}
        [DataMember]
        public int? BACKCOMMODITY_ID
        {
            get { return _BACKCOMMODITY_ID; }
            set
            {
                if (_BACKCOMMODITY_ID != value)
                {
                    _BACKCOMMODITY_ID = value;
                }
            }
        }
        /// <summary>
        /// No [DataMember] here sets Order or Name, so DataContractSerializer writes these members
        /// under their property names in alphabetical order, not in the declaration order seen
        /// here. Renaming a property therefore changes its serialized element name, and payloads
        /// that use the old name no longer fill it.
        /// </summary>
        [DataMember]
        public int? SALESTOREPROINST_ID
        {
            get { return _SALESTOREPROINST_ID; }
            set
            {
                if (_SALESTOREPROINST_ID != value)
                {
                    _SALESTOREPROINST_ID = value;
                }
            }
        }
		#endregion Model

	}
}
