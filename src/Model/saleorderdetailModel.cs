/*
 * Data-contract record for one sale order line, holding commodity identity and description
 * strings, a count, prices and amounts as nullable doubles, and a supplier id. Each property wraps
 * a private field with the same compare-then-assign setter.
 */
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
    [DataContract]
	public class saleorderdetailModel
	{

		/// <summary>
		/// Fields start null, so a line built without values serializes nils for every member.
		/// </summary>
		private int? _COMMODITY_ID;
		/// <summary>
		/// ORDER_COUNT is a double, so fractional quantities such as 1.5 can be represented.
		/// </summary>
		private double? _ORDER_COUNT;
		private string _COMMODITY_NAME;
		private string _COMMODITY_CODE;
		private string _COMMODITY_BARCODE;
		private string _COMMODITY_UNIT;
		private string _COMMODITY_RULE;
		private double? _AVERAGE_PRICE;
		private double? _ORDER_AMOUNT;
		private double? _DISCOUNT_AMOUNT;
		private string _SALEDETAIL_DESC;
		private int? _SUPPLIER_ID;

		/// <summary>
		/// Member names serialize as written, upper case included, so renaming any property changes
		/// its element name.
		/// </summary>
		[DataMember]
		public int? COMMODITY_ID
		{
			get
			{
				return _COMMODITY_ID;
			}
			set
			{
				if (_COMMODITY_ID != value)
				{
					_COMMODITY_ID = value;
				}
			}
		}

		[DataMember]
		public double? ORDER_COUNT
		{
			get
			{
				return _ORDER_COUNT;
			}
			set
			{
				// For double? the comparison is value based: 2.0 replacing 2.0 skips the write,
				// while null replacing 2.0 writes.
				if (_ORDER_COUNT != value)
				{
					_ORDER_COUNT = value;
				}
			}
		}

		[DataMember]
		public string COMMODITY_NAME
		{
			get
			{
				return _COMMODITY_NAME;
			}
			set
			{
				if (_COMMODITY_NAME != value)
				{
					_COMMODITY_NAME = value;
				}
			}
		}

		[DataMember]
		public string COMMODITY_CODE
		{
			get
			{
				return _COMMODITY_CODE;
			}
			set
			{
				if (_COMMODITY_CODE != value)
				{
					_COMMODITY_CODE = value;
				}
			}
		}

		[DataMember]
		public string COMMODITY_BARCODE
		{
			get
			{
				return _COMMODITY_BARCODE;
			}
			set
			{
				if (_COMMODITY_BARCODE != value)
				{
					_COMMODITY_BARCODE = value;
				}
			}
		}
		[DataMember]
		public string COMMODITY_UNIT
		{
			get
			{
				return _COMMODITY_UNIT;
			}
			set
			{
				if (_COMMODITY_UNIT != value)
				{
					_COMMODITY_UNIT = value;
				}
			}
		}

		[DataMember]
		public string COMMODITY_RULE
		{
			get
			{
				return _COMMODITY_RULE;
			}
			set
			{
				if (_COMMODITY_RULE != value)
				{
					_COMMODITY_RULE = value;
				}
			}
		}

		[DataMember]
		public double? AVERAGE_PRICE
		{
			get
			{
				return _AVERAGE_PRICE;
			}
			set
			{
				if (_AVERAGE_PRICE != value)
				{
					_AVERAGE_PRICE = value;
				}
			}
		}

		/// <summary>
		/// AVERAGE_PRICE, ORDER_AMOUNT and DISCOUNT_AMOUNT are independent values; none is computed
		/// from another or from ORDER_COUNT, or checked against them.
		/// </summary>
		[DataMember]
		public double? ORDER_AMOUNT
		{
			get
			{
				return _ORDER_AMOUNT;
			}
			set
			{
				if (_ORDER_AMOUNT != value)
				{
					_ORDER_AMOUNT = value;
				}
			}
		}

		[DataMember]
		public double? DISCOUNT_AMOUNT
		{
			get
			{
				return _DISCOUNT_AMOUNT;
			}
			set
			{
				if (_DISCOUNT_AMOUNT != value)
				{
					_DISCOUNT_AMOUNT = value;
				}
			}
		}

		[DataMember]
		public string SALEDETAIL_DESC
		{
			get
			{
				return _SALEDETAIL_DESC;
			}
			set
			{
				if (_SALEDETAIL_DESC != value)
				{
					_SALEDETAIL_DESC = value;
				}
			}
		}

		/// <summary>
		/// SUPPLIER_ID is nullable and unchecked, so a line may carry no supplier.
		/// </summary>
		[DataMember]
		public int? SUPPLIER_ID
		{
			get
			{
				return _SUPPLIER_ID;
			}
			set
			{
				if (_SUPPLIER_ID != value)
				{
					_SUPPLIER_ID = value;
				}
			}
		}
	}
}
