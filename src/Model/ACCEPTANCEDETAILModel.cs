/*
 * Holds one record of many nullable values as a plain data contract for a DataContractSerializer
 * channel to write and read. Each private field backs one public property marked [DataMember], so
 * serialization goes through the property accessors rather than the fields. Every setter compares
 * the incoming value with the stored one and assigns only when they differ, and every getter
 * returns the field unchanged. No accessor validates, converts or raises a notification, so
 * properties can be set in any order and none depends on another.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
	/// <summary>
	/// [DataContract] makes serialization opt-in: only members carrying [DataMember] are written,
	/// so the private fields below, which have no attribute, never appear in the serialized form.
	/// </summary>
	[DataContract]
	public class ACCEPTANCEDETAILModel
	{

		#region Model
		/// <summary>
		/// Every value-type field is nullable, so a new instance starts with all of them null. Null
		/// is the only way the model records that a value was never supplied; the string fields
		/// also start null.
		/// </summary>
		private int? _ACCEPTANCEDETAIL_ID;
		private int? _ACCEPTANCE_ID;
		private int? _SELLERCOMMODITY_ID;
		private string _COMMODITY_CODE;
		private string _COMMODITY_BARCODE;
		private string _COMMODITY_BOXCODE;
		private string _COMMODITY_NAME;
		private string _COMMODITY_RULE;
		private string _COMMODITY_WEIGHT;
		private string _STORAGE_UNIT;
		/// <summary>
		/// The count, price and amount fields are double?, so sums of them can carry binary
		/// rounding error. For example, 0.1 + 0.2 gives 0.30000000000000004, so comparing totals
		/// with == can fail where decimal would not.
		/// </summary>
		private double? _UNIT_COUNT;
		private double? _STORAGE_COUNT;
		private double? _TOTAL_COUNT;
		private double? _PURCHASE_BOXPRICE;
		private double? _AVERAGE_PRICE;
		private double? _AVERAGE_PURCHASEPRICE;
		private double? _STORAGE_PRICE;
		private double? _STORAGE_PURCHASEPRICE;
		private double? _DUTY_PARAGRAPH;
		private double? _SELLDUTY_PARAGRAPH;
		private double? _BILL_COUNT;
		private double? _BILL_AVERAGETAXPRICE;
		private double? _BILL_AVERAGEPRICE;
		private double? _INVOICE_TAXAMOUNT;
		private double? _INVOICE_AMOUNT;
		private double? _TAXTAIL_DIFFERENCE;
		private double? _TAIL_DIFFERENCE;
		private double? _ACCOUNT_TAXPRICE;
		private double? _ACCOUNT_PRICE;
		private double? _ACCOUNT_TAXAMOUNT;
		private double? _ACCOUNT_AMOUNT;
		/// <summary>
		/// The four date fields are stored as int? rather than DateTime?, so any encoding the
		/// callers use is opaque to this class, and no range or calendar check is made here.
		/// </summary>
		private int? _STORAGE_DATE;
		private int? _PRODUCTION_DATE;
		private int? _GUARANTEE_DATE;
		private int? _REMINDER_DATE;
		/// <summary>
		/// GUARANTEE_MONTHS and BILL_STATE are short?, so only -32768 to 32767 fits. A caller
		/// casting a larger int in an unchecked context would wrap it before the setter sees it.
		/// </summary>
		private short? _GUARANTEE_MONTHS;
		private short? _BILL_STATE;
		/// <summary>
		/// The ID fields are plain int? values; nothing in this class links them to other objects
		/// or checks that they are positive.
		/// </summary>
		private int? _SELLER_ID;
		private int? _SUPPLIER_ID;
		private string _SUPPLIER_NAME;
		private int? _WAREHOUSE_ID;
		private string _WAREHOUSE_NAME;
		private int? _GOODSDELIVER_ID;
		private int? _GOODSDELIVERDETAIL_ID;
		private string _ACCEPTANCEDETAIL_DESC;
		/// <summary>
		/// A DataMember without a Name uses the property name as the serialized element name, so
		/// renaming this property changes the wire format for any peer that reads it.
		/// </summary>
		[DataMember]
		public int? ACCEPTANCEDETAIL_ID
		{
			// The setter uses lifted comparison on int?: null != 5 is true and assigns, 5 != 5 is
			// false and skips, and null != null is false, so setting null twice leaves the field
			// null either way.
			set
			{
				// Skipping the assignment on equal values leaves the same stored result as a plain
				// assignment, because nothing else runs in this branch; the check only changes
				// behaviour if code is placed inside it.
				if (this._ACCEPTANCEDETAIL_ID != value)
				{
					this._ACCEPTANCEDETAIL_ID = value;
				}

			}
			// The getter returns the field as stored, with no default substituted for null, so
			// callers must test HasValue or use a fallback before doing arithmetic.
			get { return this._ACCEPTANCEDETAIL_ID; }
		}
		[DataMember]
		public int? ACCEPTANCE_ID
		{
			set
			{
				if (this._ACCEPTANCE_ID != value)
				{
					this._ACCEPTANCE_ID = value;
				}

			}
			get { return this._ACCEPTANCE_ID; }
		}
		[DataMember]
		public int? SELLERCOMMODITY_ID
		{
			set
			{
				if (this._SELLERCOMMODITY_ID != value)
				{
					this._SELLERCOMMODITY_ID = value;
				}

			}
			get { return this._SELLERCOMMODITY_ID; }
		}
		[DataMember]
		public string COMMODITY_CODE
		{
			set
			{
				// For strings, != compares contents ordinally and case-sensitively. "ab" replacing
				// "AB" counts as a change and is assigned, while an equal string in a different
				// instance is skipped and the existing reference is kept.
				if (this._COMMODITY_CODE != value)
				{
					this._COMMODITY_CODE = value;
				}

			}
			get { return this._COMMODITY_CODE; }
		}
		[DataMember]
		public string COMMODITY_BARCODE
		{
			set
			{
				if (this._COMMODITY_BARCODE != value)
				{
					this._COMMODITY_BARCODE = value;
				}

			}
			get { return this._COMMODITY_BARCODE; }
		}
		[DataMember]
		public string COMMODITY_BOXCODE
		{
			set
			{
				if (this._COMMODITY_BOXCODE != value)
				{
					this._COMMODITY_BOXCODE = value;
				}

			}
			get { return this._COMMODITY_BOXCODE; }
		}
		[DataMember]
		public string COMMODITY_NAME
		{
			set
			{
				if (this._COMMODITY_NAME != value)
				{
					this._COMMODITY_NAME = value;
				}

			}
			get { return this._COMMODITY_NAME; }
		}
		[DataMember]
		public string COMMODITY_RULE
		{
			set
			{
				if (this._COMMODITY_RULE != value)
				{
					this._COMMODITY_RULE = value;
				}

			}
			get { return this._COMMODITY_RULE; }
		}
		[DataMember]
		public string COMMODITY_WEIGHT
		{
			set
			{
				if (this._COMMODITY_WEIGHT != value)
				{
					this._COMMODITY_WEIGHT = value;
				}

			}
			get { return this._COMMODITY_WEIGHT; }
		}
		[DataMember]
		public string STORAGE_UNIT
		{
			set
			{
				if (this._STORAGE_UNIT != value)
				{
					this._STORAGE_UNIT = value;
				}

			}
			get { return this._STORAGE_UNIT; }
		}
		[DataMember]
		public double? UNIT_COUNT
		{
			set
			{
				// For double?, NaN != NaN is true, so assigning NaN over a stored NaN still runs
				// the assignment; null compared with NaN is also unequal and assigns.
				if (this._UNIT_COUNT != value)
				{
					this._UNIT_COUNT = value;
				}

			}
			get { return this._UNIT_COUNT; }
		}
		[DataMember]
		public double? STORAGE_COUNT
		{
			set
			{
				if (this._STORAGE_COUNT != value)
				{
					this._STORAGE_COUNT = value;
				}

			}
			get { return this._STORAGE_COUNT; }
		}
		[DataMember]
		public double? TOTAL_COUNT
		{
			set
			{
				// The setters do not check values against each other. If this total is stored
				// alongside its parts, keeping them consistent is left to whoever fills the model.
				if (this._TOTAL_COUNT != value)
				{
					this._TOTAL_COUNT = value;
				}

			}
			get { return this._TOTAL_COUNT; }
		}
		[DataMember]
		public double? PURCHASE_BOXPRICE
		{
			set
			{
				if (this._PURCHASE_BOXPRICE != value)
				{
					this._PURCHASE_BOXPRICE = value;
				}

			}
			get { return this._PURCHASE_BOXPRICE; }
		}
		[DataMember]
		public double? AVERAGE_PRICE
		{
			set
			{
				if (this._AVERAGE_PRICE != value)
				{
					this._AVERAGE_PRICE = value;
				}

			}
			get { return this._AVERAGE_PRICE; }
		}
		[DataMember]
		public double? AVERAGE_PURCHASEPRICE
		{
			set
			{
				if (this._AVERAGE_PURCHASEPRICE != value)
				{
					this._AVERAGE_PURCHASEPRICE = value;
				}

			}
			get { return this._AVERAGE_PURCHASEPRICE; }
		}
		[DataMember]
		public double? STORAGE_PRICE
		{
			set
			{
				if (this._STORAGE_PRICE != value)
				{
					this._STORAGE_PRICE = value;
				}

			}
			get { return this._STORAGE_PRICE; }
		}
		[DataMember]
		public double? STORAGE_PURCHASEPRICE
		{
			set
			{
				if (this._STORAGE_PURCHASEPRICE != value)
				{
					this._STORAGE_PURCHASEPRICE = value;
				}

			}
			get { return this._STORAGE_PURCHASEPRICE; }
		}
		[DataMember]
		public double? DUTY_PARAGRAPH
		{
			set
			{
				if (this._DUTY_PARAGRAPH != value)
				{
					this._DUTY_PARAGRAPH = value;
				}

			}
			get { return this._DUTY_PARAGRAPH; }
		}
		[DataMember]
		public double? SELLDUTY_PARAGRAPH
		{
			set
			{
				if (this._SELLDUTY_PARAGRAPH != value)
				{
					this._SELLDUTY_PARAGRAPH = value;
				}

			}
			get { return this._SELLDUTY_PARAGRAPH; }
		}
		[DataMember]
		public double? BILL_COUNT
		{
			set
			{
				if (this._BILL_COUNT != value)
				{
					this._BILL_COUNT = value;
				}

			}
			get { return this._BILL_COUNT; }
		}
		[DataMember]
		public double? BILL_AVERAGETAXPRICE
		{
			set
			{
				if (this._BILL_AVERAGETAXPRICE != value)
				{
					this._BILL_AVERAGETAXPRICE = value;
				}

			}
			get { return this._BILL_AVERAGETAXPRICE; }
		}
		[DataMember]
		public double? BILL_AVERAGEPRICE
		{
			set
			{
				if (this._BILL_AVERAGEPRICE != value)
				{
					this._BILL_AVERAGEPRICE = value;
				}

			}
			get { return this._BILL_AVERAGEPRICE; }
		}
		[DataMember]
		public double? INVOICE_TAXAMOUNT
		{
			set
			{
				if (this._INVOICE_TAXAMOUNT != value)
				{
					this._INVOICE_TAXAMOUNT = value;
				}

			}
			get { return this._INVOICE_TAXAMOUNT; }
		}
		[DataMember]
		public double? INVOICE_AMOUNT
		{
			set
			{
				if (this._INVOICE_AMOUNT != value)
				{
					this._INVOICE_AMOUNT = value;
				}

			}
			get { return this._INVOICE_AMOUNT; }
		}
		[DataMember]
		public double? TAXTAIL_DIFFERENCE
		{
			set
			{
				if (this._TAXTAIL_DIFFERENCE != value)
				{
					this._TAXTAIL_DIFFERENCE = value;
				}

			}
			get { return this._TAXTAIL_DIFFERENCE; }
		}
		[DataMember]
		public double? TAIL_DIFFERENCE
		{
			set
			{
				if (this._TAIL_DIFFERENCE != value)
				{
					this._TAIL_DIFFERENCE = value;
				}

			}
			get { return this._TAIL_DIFFERENCE; }
		}
		[DataMember]
		public double? ACCOUNT_TAXPRICE
		{
			set
			{
				if (this._ACCOUNT_TAXPRICE != value)
				{
					this._ACCOUNT_TAXPRICE = value;
				}

			}
			get { return this._ACCOUNT_TAXPRICE; }
		}
		[DataMember]
		public double? ACCOUNT_PRICE
		{
			set
			{
				if (this._ACCOUNT_PRICE != value)
				{
					this._ACCOUNT_PRICE = value;
				}

			}
			get { return this._ACCOUNT_PRICE; }
		}
		[DataMember]
		public double? ACCOUNT_TAXAMOUNT
		{
			set
			{
				if (this._ACCOUNT_TAXAMOUNT != value)
				{
					this._ACCOUNT_TAXAMOUNT = value;
				}

			}
			get { return this._ACCOUNT_TAXAMOUNT; }
		}
		[DataMember]
		public double? ACCOUNT_AMOUNT
		{
			set
			{
				if (this._ACCOUNT_AMOUNT != value)
				{
					this._ACCOUNT_AMOUNT = value;
				}

			}
			get { return this._ACCOUNT_AMOUNT; }
		}
		[DataMember]
		public int? STORAGE_DATE
		{
			set
			{
				if (this._STORAGE_DATE != value)
				{
					// An int? date of 0 is a real value distinct from null; 0 != null is true, so
					// assigning 0 to an unset field stores 0 rather than leaving it empty.
					this._STORAGE_DATE = value;
				}

			}
			get { return this._STORAGE_DATE; }
		}
		[DataMember]
		public int? PRODUCTION_DATE
		{
			set
			{
				if (this._PRODUCTION_DATE != value)
				{
					this._PRODUCTION_DATE = value;
				}

			}
			get { return this._PRODUCTION_DATE; }
		}
		[DataMember]
		public int? GUARANTEE_DATE
		{
			set
			{
				if (this._GUARANTEE_DATE != value)
				{
					this._GUARANTEE_DATE = value;
				}

			}
			get { return this._GUARANTEE_DATE; }
		}
		[DataMember]
		public int? REMINDER_DATE
		{
			set
			{
				if (this._REMINDER_DATE != value)
				{
					this._REMINDER_DATE = value;
				}

			}
			get { return this._REMINDER_DATE; }
		}
		[DataMember]
		public short? GUARANTEE_MONTHS
		{
			set
			{
				if (this._GUARANTEE_MONTHS != value)
				{
					this._GUARANTEE_MONTHS = value;
				}

			}
			get { return this._GUARANTEE_MONTHS; }
		}
		[DataMember]
		public short? BILL_STATE
		{
			set
			{
				// short? compares by numeric value, so assigning (short)0 over a null field counts
				// as a change, and 0 is stored rather than treated as empty.
				if (this._BILL_STATE != value)
				{
					this._BILL_STATE = value;
				}

			}
			get { return this._BILL_STATE; }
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
			get { return this._SELLER_ID; }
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
			get { return this._SUPPLIER_ID; }
		}
		[DataMember]
		public string SUPPLIER_NAME
		{
			set
			{
				// Assigning an empty string over null is a change, because "" != null is true.
				// Both values are then kept apart by the field and by serialization.
				if (this._SUPPLIER_NAME != value)
				{
					this._SUPPLIER_NAME = value;
				}

			}
			get { return this._SUPPLIER_NAME; }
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
			get { return this._WAREHOUSE_ID; }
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
			get { return this._WAREHOUSE_NAME; }
		}
		[DataMember]
		public int? GOODSDELIVER_ID
		{
			set
			{
				if (this._GOODSDELIVER_ID != value)
				{
					// Like every other setter here, this one runs no code beyond the comparison
					// and assignment, so the model can be filled in any order without intermediate
					// states being rejected.
					this._GOODSDELIVER_ID = value;
				}

			}
			get { return this._GOODSDELIVER_ID; }
		}
		[DataMember]
		public int? GOODSDELIVERDETAIL_ID
		{
			set
			{
				if (this._GOODSDELIVERDETAIL_ID != value)
				{
					this._GOODSDELIVERDETAIL_ID = value;
				}

			}
			get { return this._GOODSDELIVERDETAIL_ID; }
		}
		[DataMember]
		public string ACCEPTANCEDETAIL_DESC
		{
			set
			{
				if (this._ACCEPTANCEDETAIL_DESC != value)
				{
					this._ACCEPTANCEDETAIL_DESC = value;
				}

			}
			// The description is returned as-is, so an empty string and null stay distinct; the
			// serializer writes null as a nil element and "" as an empty one, so both round-trip.
			get { return this._ACCEPTANCEDETAIL_DESC; }
		}
		#endregion

	}
}
