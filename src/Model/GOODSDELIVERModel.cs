/*
 * Holds one goods-delivery record as a flat data contract whose values are exchanged through
 * DataContractSerializer. Each property pairs a private nullable or string backing field with a
 * getter that returns the field as is. Its setter stores a new value only when it differs from the
 * current one. Nothing is validated, derived or shared between members, and no setter reads
 * another field, so properties can be set in any order. Every field starts out null, and no
 * constructor fills in defaults.
 */
using System;

using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
	/// <summary>
	/// GOODSDELIVER:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[DataContract]
	public class GOODSDELIVERModel
	{
		#region Model

		/// <summary>
		/// Every property has [DataMember] with no Name or Order. The property name is therefore
		/// the wire name, and DataContractSerializer writes members in alphabetical order. Renaming
		/// a property or the AlsaRen.Common.Model namespace changes the contract for existing
		/// clients. A member missing from incoming data stays null, because IsRequired defaults to
		/// false.
		/// </summary>
		private int? _GOODSDELIVER_ID;
		/// <summary>
		/// String fields keep whatever text they are given, including empty strings. The setter's
		/// != is an ordinal value comparison, so "abc" set over "ABC" is stored, but an equal
		/// string in a different instance leaves the old instance in place.
		/// </summary>
		private string _GOODSDELIVER_CODE;
		private string _PURCHASE_ID;
		private string _GOODSDELIVER_STAFF;
		private string _GOODSDELIVER_STAFFTEL;
		private int? _PRICE_TYPE;
		/// <summary>
		/// DISPLAY_TAXFEE through ACTUAL_AMOUNT are double?, so amounts carry binary floating-point
		/// rounding. For example, 0.1 and 0.2 read back from two of them sum to
		/// 0.30000000000000004, not 0.3.
		/// </summary>
		private double? _DISPLAY_TAXFEE;
		private double? _DISPLAY_FEE;
		private double? _ACTUAL_TAXAMOUNT;
		private double? _ACTUAL_AMOUNT;
		private int? _SUPPLIER_ID;
		private string _SUPPLIER_NAME;
		private int? _SERVERPARTSHOP_ID;
		/// <summary>
		/// DELIVER_DATE and its _Start and _End companions are plain strings. No parsing, ordering
		/// or format check happens here, and a Start later than End is kept as given.
		/// </summary>
		private string _DELIVER_DATE;
		private string _DELIVER_DATE_Start;
		private string _DELIVER_DATE_End;
		private int? _DELIVER_TYPE;
		/// <summary>
		/// DELIVER_STATE, DELIVER_VALID and BILL_TYPE are short?, unlike the int? state fields
		/// beside them. Incoming data outside -32768..32767 for these members fails to deserialize
		/// instead of wrapping around.
		/// </summary>
		private short? _DELIVER_STATE;
		private string _DELIVER_STATES;
		private short? _DELIVER_VALID;
		/// <summary>
		/// PROINST_ENDDATE and OPERATE_DATE are the only DateTime? members, so they travel as
		/// xs:dateTime. The other date-like members are strings.
		/// </summary>
		private DateTime? _PROINST_ENDDATE;
		private short? _BILL_TYPE;
		private int? _BILL_STATE;
		private int? _BILLSITE_STATE;
		private int? _STAFF_ID;
		private int? _SELLER_ID;
		private string _GOODSDELIVER_DESC;
		private int? _WAREHOUSE_ID;
		private string _WAREHOUSE_NAME;
		/// <summary>
		/// PRINT_COUNT is stored as given; nothing in this class increments it or rejects a
		/// negative value.
		/// </summary>
		private int? _PRINT_COUNT;
		private string _STAFF_NAME;
		private DateTime? _OPERATE_DATE;
		/// <summary>
		/// The plural _IDS members are strings held next to singular int? IDs such as
		/// SERVERPARTSHOP_ID. This class keeps the two independent and never splits one into the
		/// other or keeps them in step.
		/// </summary>
		private string _SERVERPART_IDS;
		private string _SERVERPART_NAME;
		private string _SERVERPARTSHOP_IDS;
		private string _SHOPNAME;
		private int? _SALESTOREPROINST_ID;
		private string _DELIVERY_ADDRESS;

		[DataMember]
		public int? GOODSDELIVER_ID
		{
			set
			{
				// The lifted != treats two nulls as equal and treats null and any number as
				// different. So setting 5 over null stores 5, and setting null over 5 clears the
				// field back to null.
				if (this._GOODSDELIVER_ID != value)
				{
					this._GOODSDELIVER_ID = value;
					
				}
			}
			// Getters return the backing field directly, so a read after deserialization shows
			// exactly what the incoming data carried, null included.
			get { return _GOODSDELIVER_ID; }
		} 

		[DataMember]
		public string GOODSDELIVER_CODE
		{
			set
			{
				if (this._GOODSDELIVER_CODE != value)
				{
					this._GOODSDELIVER_CODE = value;
				}
			}
			get { return _GOODSDELIVER_CODE; }
		} 

		[DataMember]
		public string PURCHASE_ID
		{
			set
			{
				if (this._PURCHASE_ID != value)
				{
					this._PURCHASE_ID = value;
				}
			}
			get { return _PURCHASE_ID; }
		} 

		[DataMember]
		public string GOODSDELIVER_STAFF
		{
			set
			{
				if (this._GOODSDELIVER_STAFF != value)
				{
					this._GOODSDELIVER_STAFF = value;
				}
			}
			get { return _GOODSDELIVER_STAFF; }
		} 

		[DataMember]
		public string GOODSDELIVER_STAFFTEL
		{
			set
			{
				if (this._GOODSDELIVER_STAFFTEL != value)
				{
					this._GOODSDELIVER_STAFFTEL = value;
				}
			}
			get { return _GOODSDELIVER_STAFFTEL; }
		} 

		[DataMember]
		public int? PRICE_TYPE
		{
			set
			{
				if (this._PRICE_TYPE != value)
				{
					this._PRICE_TYPE = value;
				}
			}
			get { return _PRICE_TYPE; }
		} 

		[DataMember]
		public double? DISPLAY_TAXFEE
		{
			set
			{
				// For NaN the != test is always true, so NaN set over NaN is reassigned. 0.0 and
				// -0.0 compare equal, so setting -0.0 over 0.0 skips the assignment and keeps 0.0.
				if (this._DISPLAY_TAXFEE != value)
				{
					this._DISPLAY_TAXFEE = value;
				}
			}
			get { return _DISPLAY_TAXFEE; }
		} 

		[DataMember]
		public double? DISPLAY_FEE
		{
			set
			{
				if (this._DISPLAY_FEE != value)
				{
					this._DISPLAY_FEE = value;
				}
			}
			get { return _DISPLAY_FEE; }
		} 

		[DataMember]
		public double? ACTUAL_TAXAMOUNT
		{
			set
			{
				if (this._ACTUAL_TAXAMOUNT != value)
				{
					this._ACTUAL_TAXAMOUNT = value;
				}
			}
			get { return _ACTUAL_TAXAMOUNT; }
		} 

		[DataMember]
		public double? ACTUAL_AMOUNT
		{
			set
			{
				if (this._ACTUAL_AMOUNT != value)
				{
					this._ACTUAL_AMOUNT = value;
				}
			}
			get { return _ACTUAL_AMOUNT; }
		} 

		[DataMember]
		public int? SUPPLIER_ID
		{
			set
			{
				if (this._SUPPLIER_ID != value)
				{
					this._SUPPLIER_ID = value;
				}
			}
			get { return _SUPPLIER_ID; }
		} 

		[DataMember]
		public string SUPPLIER_NAME
		{
			set
			{
				if (this._SUPPLIER_NAME != value)
				{
					this._SUPPLIER_NAME = value;
				}
			}
			get { return _SUPPLIER_NAME; }
		} 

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

		[DataMember]
		public string DELIVER_DATE
		{
			set
			{
				if (this._DELIVER_DATE != value)
				{
					this._DELIVER_DATE = value;
				}
			}
			get { return _DELIVER_DATE; }
		} 

		[DataMember]
		public string DELIVER_DATE_Start
		{
			set
			{
				if (this._DELIVER_DATE_Start != value)
				{
					this._DELIVER_DATE_Start = value;
				}
			}
			get { return _DELIVER_DATE_Start; }
		} 

		[DataMember]
		public string DELIVER_DATE_End
		{
			set
			{
				if (this._DELIVER_DATE_End != value)
				{
					this._DELIVER_DATE_End = value;
				}
			}
			get { return _DELIVER_DATE_End; }
		} 

		[DataMember]
		public int? DELIVER_TYPE
		{
			set
			{
				if (this._DELIVER_TYPE != value)
				{
					this._DELIVER_TYPE = value;
				}
			}
			get { return _DELIVER_TYPE; }
		} 

		[DataMember]
		public short? DELIVER_STATE
		{
			set
			{
				if (this._DELIVER_STATE != value)
				{
					this._DELIVER_STATE = value;
				}
			}
			get { return _DELIVER_STATE; }
		} 

		[DataMember]
		public string DELIVER_STATES
		{
			set
			{
				if (this._DELIVER_STATES != value)
				{
					this._DELIVER_STATES = value;
				}
			}
			get { return _DELIVER_STATES; }
		} 

		[DataMember]
		public short? DELIVER_VALID
		{
			set
			{
				if (this._DELIVER_VALID != value)
				{
					this._DELIVER_VALID = value;
				}
			}
			get { return _DELIVER_VALID; }
		} 

		[DataMember]
		public DateTime? PROINST_ENDDATE
		{
			set
			{
				// DateTime equality compares ticks only. A value with the same ticks but another
				// Kind, such as a Utc value set over a Local one, is therefore skipped, and the
				// stored Kind is kept.
				if (this._PROINST_ENDDATE != value)
				{
					this._PROINST_ENDDATE = value;
				}
			}
			get { return _PROINST_ENDDATE; }
		} 

		[DataMember]
		public short? BILL_TYPE
		{
			set
			{
				if (this._BILL_TYPE != value)
				{
					this._BILL_TYPE = value;
				}
			}
			get { return _BILL_TYPE; }
		} 

		[DataMember]
		public int? BILL_STATE
		{
			set
			{
				if (this._BILL_STATE != value)
				{
					this._BILL_STATE = value;
				}
			}
			get { return _BILL_STATE; }
		} 

		[DataMember]
		public int? BILLSITE_STATE
		{
			set
			{
				if (this._BILLSITE_STATE != value)
				{
					this._BILLSITE_STATE = value;
				}
			}
			get { return _BILLSITE_STATE; }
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

		[DataMember]
		public int? SELLER_ID
		{
			set
			{
				if (this._SELLER_ID != value)
				{
					this._SELLER_ID = value;
				}
			}
			get { return _SELLER_ID; }
		} 

		[DataMember]
		public string GOODSDELIVER_DESC
		{
			set
			{
				if (this._GOODSDELIVER_DESC != value)
				{
					this._GOODSDELIVER_DESC = value;
				}
			}
			get { return _GOODSDELIVER_DESC; }
		} 

		[DataMember]
		public int? WAREHOUSE_ID
		{
			set
			{
				if (this._WAREHOUSE_ID != value)
				{
					this._WAREHOUSE_ID = value;
				}
			}
			get { return _WAREHOUSE_ID; }
		} 

		[DataMember]
		public string WAREHOUSE_NAME
		{
			set
			{
				if (this._WAREHOUSE_NAME != value)
				{
					this._WAREHOUSE_NAME = value;
				}
			}
			get { return _WAREHOUSE_NAME; }
		} 

		[DataMember]
		public int? PRINT_COUNT
		{
			set
			{
				if (this._PRINT_COUNT != value)
				{
					this._PRINT_COUNT = value;
				}
			}
			get { return _PRINT_COUNT; }
		} 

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

		[DataMember]
		public DateTime? OPERATE_DATE
		{
			set
			{
				if (this._OPERATE_DATE != value)
				{
					this._OPERATE_DATE = value;
				}
			}
			get { return _OPERATE_DATE; }
		} 

		[DataMember]
		public string SERVERPART_IDS
		{
			set
			{
				if (this._SERVERPART_IDS != value)
				{
					this._SERVERPART_IDS = value;
				}
			}
			get { return _SERVERPART_IDS; }
		} 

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

		[DataMember]
		public string SERVERPARTSHOP_IDS
		{
			set
			{
				if (this._SERVERPARTSHOP_IDS != value)
				{
					this._SERVERPARTSHOP_IDS = value;
				}
			}
			get { return _SERVERPARTSHOP_IDS; }
		} 

		[DataMember]
		public string SHOPNAME
		{
			set
			{
				if (this._SHOPNAME != value)
				{
					this._SHOPNAME = value;
				}
			}
			get { return _SHOPNAME; }
		} 

		[DataMember]
		public int? SALESTOREPROINST_ID
		{
			set
			{
				if (this._SALESTOREPROINST_ID != value)
				{
					this._SALESTOREPROINST_ID = value;
				}
			}
			get { return _SALESTOREPROINST_ID; }
		} 

		[DataMember]
		public string DELIVERY_ADDRESS
		{
			set
			{
				if (this._DELIVERY_ADDRESS != value)
				{
					this._DELIVERY_ADDRESS = value;
				}
			}
			get { return _DELIVERY_ADDRESS; }
		} 

		#endregion Model
	}
}
