/*
 * Carries one raw-material base record as a data contract. Every public property is a [DataMember]
 * over a private field, with a getter that returns the field and a setter that stores the value
 * only when it differs. Beside the column values, it adds filter-only members: an
 * OPERATE_DATE_Start/_End pair of strings and comma-separated *_IDS strings. The price bounds and
 * ratios are plain nullable doubles that the class never computes from one another, and no member
 * validates or parses input. OPERATE_DATE here is a string, whereas PRICEFLUCTUATIONModel holds a
 * long under the same name.
 */
namespace AlsaRen.Common.Model
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.Serialization;
	using System.Security.Permissions;
	
	
	/// <summary>
	/// RAWMATERIALBASE数据实体类
	/// </summary>
	[DataContract()]
	public class RAWMATERIALBASEModel
	{
		#region Model
		/// <summary>
		/// Every Nullable field starts as null, so a freshly built instance has no ID, and each
		/// numeric member reads null rather than 0.
		/// </summary>
		private Nullable<int> _RAWMATERIALBASE_ID;
		/// <summary>
		/// RAWMATERIALBASE_ID   RAWMATERIALBASE列
		/// </summary>
		[DataMember()]
		public Nullable<int> RAWMATERIALBASE_ID
		{
			get
			{
				return this._RAWMATERIALBASE_ID;
			}
			set
			{
				// Lifted comparison: assigning null over null writes nothing, while 3 over null or
				// 3 over 4 stores the new value.
				if ((this._RAWMATERIALBASE_ID != value))
				{
					this._RAWMATERIALBASE_ID = value;
				}
			}
		}
		/// <summary>
		/// This raw comma-separated string is not split or checked here and is independent of
		/// RAWMATERIALBASE_ID.
		/// </summary>
		private string _RAWMATERIALBASE_IDS;
		/// <summary>
		/// RAWMATERIALBASE_IDS   ，分割
		/// </summary>
		[DataMember()]
		public string RAWMATERIALBASE_IDS
		{
			get
			{
				return this._RAWMATERIALBASE_IDS;
			}
			set
			{
				if ((this._RAWMATERIALBASE_IDS != value))
				{
					this._RAWMATERIALBASE_IDS = value;
				}
			}
		}
		private Nullable<int> _RAWMATERIAL_TYPEID;
		/// <summary>
		/// RAWMATERIAL_TYPEID   RAWMATERIALBASE列
		/// </summary>
		[DataMember()]
		public Nullable<int> RAWMATERIAL_TYPEID
		{
			get
			{
				return this._RAWMATERIAL_TYPEID;
			}
			set
			{
				if ((this._RAWMATERIAL_TYPEID != value))
				{
					this._RAWMATERIAL_TYPEID = value;
				}
			}
		}
		private string _RAWMATERIAL_TYPEIDS;
		/// <summary>
		/// RAWMATERIAL_TYPEIDS   ，分割
		/// </summary>
		[DataMember()]
		public string RAWMATERIAL_TYPEIDS
		{
			get
			{
				return this._RAWMATERIAL_TYPEIDS;
			}
			set
			{
				if ((this._RAWMATERIAL_TYPEIDS != value))
				{
					this._RAWMATERIAL_TYPEIDS = value;
				}
			}
		}
		private string _RAWMATERIAL_NAME;
		/// <summary>
		/// RAWMATERIAL_NAME   RAWMATERIALBASE列
		/// </summary>
		[DataMember()]
		public string RAWMATERIAL_NAME
		{
			get
			{
				return this._RAWMATERIAL_NAME;
			}
			set
			{
				if ((this._RAWMATERIAL_NAME != value))
				{
					this._RAWMATERIAL_NAME = value;
				}
			}
		}
		/// <summary>
		/// RAWMATERIAL_CODE and RAWMATERIAL_BARCODE are separate strings, with no uniqueness or
		/// format check applied by this class.
		/// </summary>
		private string _RAWMATERIAL_CODE;
		/// <summary>
		/// RAWMATERIAL_CODE   RAWMATERIALBASE列
		/// </summary>
		[DataMember()]
		public string RAWMATERIAL_CODE
		{
			get
			{
				return this._RAWMATERIAL_CODE;
			}
			set
			{
				if ((this._RAWMATERIAL_CODE != value))
				{
					this._RAWMATERIAL_CODE = value;
				}
			}
		}
		private string _RAWMATERIAL_BARCODE;
		/// <summary>
		/// RAWMATERIAL_BARCODE   RAWMATERIALBASE列
		/// </summary>
		[DataMember()]
		public string RAWMATERIAL_BARCODE
		{
			get
			{
				return this._RAWMATERIAL_BARCODE;
			}
			set
			{
				if ((this._RAWMATERIAL_BARCODE != value))
				{
					this._RAWMATERIAL_BARCODE = value;
				}
			}
		}
		private string _RAWMATERIAL_RULE;
		/// <summary>
		/// RAWMATERIAL_RULE   RAWMATERIALBASE列
		/// </summary>
		[DataMember()]
		public string RAWMATERIAL_RULE
		{
			get
			{
				return this._RAWMATERIAL_RULE;
			}
			set
			{
				if ((this._RAWMATERIAL_RULE != value))
				{
					this._RAWMATERIAL_RULE = value;
				}
			}
		}
		private string _RAWMATERIAL_UNIT;
		/// <summary>
		/// RAWMATERIAL_UNIT   RAWMATERIALBASE列
		/// </summary>
		[DataMember()]
		public string RAWMATERIAL_UNIT
		{
			get
			{
				return this._RAWMATERIAL_UNIT;
			}
			set
			{
				if ((this._RAWMATERIAL_UNIT != value))
				{
					this._RAWMATERIAL_UNIT = value;
				}
			}
		}
		private Nullable<double> _RAWMATERIAL_PURCHASEPRICE;
		/// <summary>
		/// RAWMATERIAL_PURCHASEPRICE   RAWMATERIALBASE列
		/// </summary>
		[DataMember()]
		public Nullable<double> RAWMATERIAL_PURCHASEPRICE
		{
			get
			{
				return this._RAWMATERIAL_PURCHASEPRICE;
			}
			set
			{
				if ((this._RAWMATERIAL_PURCHASEPRICE != value))
				{
					this._RAWMATERIAL_PURCHASEPRICE = value;
				}
			}
		}
		/// <summary>
		/// Nothing here derives RAWMATERIAL_MAXPRICE from RAWMATERIAL_PURCHASEPRICE and this ratio.
		/// Setting FLOATING_RATIO to 0.1 leaves the max price as it was, which is null by default.
		/// </summary>
		private Nullable<double> _FLOATING_RATIO;
		/// <summary>
		/// FLOATING_RATIO   RAWMATERIALBASE列
		/// </summary>
		[DataMember()]
		public Nullable<double> FLOATING_RATIO
		{
			get
			{
				return this._FLOATING_RATIO;
			}
			set
			{
				if ((this._FLOATING_RATIO != value))
				{
					this._FLOATING_RATIO = value;
				}
			}
		}
		private Nullable<double> _RAWMATERIAL_MAXPRICE;
		/// <summary>
		/// RAWMATERIAL_MAXPRICE   RAWMATERIALBASE列
		/// </summary>
		[DataMember()]
		public Nullable<double> RAWMATERIAL_MAXPRICE
		{
			get
			{
				return this._RAWMATERIAL_MAXPRICE;
			}
			set
			{
				if ((this._RAWMATERIAL_MAXPRICE != value))
				{
					this._RAWMATERIAL_MAXPRICE = value;
				}
			}
		}
		/// <summary>
		/// This ratio and RAWMATERIAL_MINPRICE are stored independently; changing one leaves the
		/// other untouched.
		/// </summary>
		private Nullable<double> _DOWNWARDFLOATING_RATIO;
		/// <summary>
		/// DOWNWARDFLOATING_RATIO   RAWMATERIALBASE列
		/// </summary>
		[DataMember()]
		public Nullable<double> DOWNWARDFLOATING_RATIO
		{
			get
			{
				return this._DOWNWARDFLOATING_RATIO;
			}
			set
			{
				if ((this._DOWNWARDFLOATING_RATIO != value))
				{
					this._DOWNWARDFLOATING_RATIO = value;
				}
			}
		}
		/// <summary>
		/// No check keeps this at or below RAWMATERIAL_MAXPRICE, so a minimum of 9 with a maximum
		/// of 5 is accepted.
		/// </summary>
		private Nullable<double> _RAWMATERIAL_MINPRICE;
		/// <summary>
		/// RAWMATERIAL_MINPRICE   RAWMATERIALBASE列
		/// </summary>
		[DataMember()]
		public Nullable<double> RAWMATERIAL_MINPRICE
		{
			get
			{
				return this._RAWMATERIAL_MINPRICE;
			}
			set
			{
				if ((this._RAWMATERIAL_MINPRICE != value))
				{
					this._RAWMATERIAL_MINPRICE = value;
				}
			}
		}
		private Nullable<int> _PROVINCE_ID;
		/// <summary>
		/// PROVINCE_ID   RAWMATERIALBASE列
		/// </summary>
		[DataMember()]
		public Nullable<int> PROVINCE_ID
		{
			get
			{
				return this._PROVINCE_ID;
			}
			set
			{
				if ((this._PROVINCE_ID != value))
				{
					this._PROVINCE_ID = value;
				}
			}
		}
		/// <summary>
		/// Held as Nullable&lt;int&gt;, unlike the string RAWMATERIAL_CODE, so leading zeros in any
		/// code text are lost once it is converted into this field.
		/// </summary>
		private Nullable<int> _PROVINCE_CODE;
		/// <summary>
		/// PROVINCE_CODE   RAWMATERIALBASE列
		/// </summary>
		[DataMember()]
		public Nullable<int> PROVINCE_CODE
		{
			get
			{
				return this._PROVINCE_CODE;
			}
			set
			{
				if ((this._PROVINCE_CODE != value))
				{
					this._PROVINCE_CODE = value;
				}
			}
		}
		/// <summary>
		/// Nullable&lt;short&gt; limits values to -32768..32767, and this class checks no narrower
		/// set of states.
		/// </summary>
		private Nullable<short> _RAWMATERIAL_STATE;
		/// <summary>
		/// RAWMATERIAL_STATE   RAWMATERIALBASE列
		/// </summary>
		[DataMember()]
		public Nullable<short> RAWMATERIAL_STATE
		{
			get
			{
				return this._RAWMATERIAL_STATE;
			}
			set
			{
				if ((this._RAWMATERIAL_STATE != value))
				{
					this._RAWMATERIAL_STATE = value;
				}
			}
		}
		/// <summary>
		/// Kept as verbatim text, with no parsing; the _Start/_End strings below are separate
		/// filter bounds that this value is never compared against.
		/// </summary>
		private string _OPERATE_DATE;
		/// <summary>
		/// OPERATE_DATE   RAWMATERIALBASE列
		/// </summary>
		[DataMember()]
		public string OPERATE_DATE
		{
			get
			{
				return this._OPERATE_DATE;
			}
			set
			{
				if ((this._OPERATE_DATE != value))
				{
					this._OPERATE_DATE = value;
				}
			}
		}
	
		/// <summary>
		/// OPERATE_DATE_Start范围查询的字段，根据范围查询的start值
		/// </summary>
		[DataMember()]
		public string OPERATE_DATE_Start
		{
			get
			{
				return this._OPERATE_DATE_Start;
			}
			set
			{
				if ((this._OPERATE_DATE_Start != value))
				{
					this._OPERATE_DATE_Start = value;
				}
			}
		}
		/// <summary>
		/// Declared after its property, which C# allows. With no DataMember Order set,
		/// serialization order is alphabetical, so declaration order has no effect on the wire
		/// format.
		/// </summary>
		private string _OPERATE_DATE_Start;
		/// <summary>
		/// OPERATE_DATE_End范围查询的字段，根据范围查询的End值
		/// </summary>
		[DataMember()]
		public string OPERATE_DATE_End
		{
			get
			{
				return this._OPERATE_DATE_End;
			}
			set
			{
				if ((this._OPERATE_DATE_End != value))
				{
					this._OPERATE_DATE_End = value;
				}
			}
		}
		private string _OPERATE_DATE_End;
		private string _RAWMATERIAL_DESC;
		/// <summary>
		/// RAWMATERIAL_DESC   RAWMATERIALBASE列
		/// </summary>
		[DataMember()]
		public string RAWMATERIAL_DESC
		{
			get
			{
				return this._RAWMATERIAL_DESC;
			}
			set
			{
				if ((this._RAWMATERIAL_DESC != value))
				{
					this._RAWMATERIAL_DESC = value;
				}
			}
		}
		/// <summary>
		/// An integer count: a fractional quantity must be rounded or truncated by the caller,
		/// because C# has no implicit double-to-int conversion.
		/// </summary>
		private Nullable<int> _UNIT_COUNT;
		/// <summary>
		/// UNIT_COUNT   RAWMATERIALBASE列
		/// </summary>
		[DataMember()]
		public Nullable<int> UNIT_COUNT
		{
			get
			{
				return this._UNIT_COUNT;
			}
			set
			{
				if ((this._UNIT_COUNT != value))
				{
					this._UNIT_COUNT = value;
				}
			}
		}
		/// <summary>
		/// Any short is accepted, including values outside those listed in the summary, so callers
		/// must check the range themselves.
		/// </summary>
		private Nullable<short> _DELIVER_TYPE;
		/// <summary>
		/// DELIVER_TYPE   提送货类型（1：提货、2：送货）
		/// </summary>
		[DataMember()]
		public Nullable<short> DELIVER_TYPE
		{
			get
			{
				return this._DELIVER_TYPE;
			}
			set
			{
				if ((this._DELIVER_TYPE != value))
				{
					this._DELIVER_TYPE = value;
				}
			}
		}
		#endregion Model

	}
}
