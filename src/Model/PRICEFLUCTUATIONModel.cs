/*
 * Carries one price-fluctuation record, plus extra filter values, as a data contract. Every public
 * property is a [DataMember] over a private field, so DataContractSerializer reads and writes the
 * properties while the unattributed fields themselves are not serialized. Besides column values,
 * it holds paired _Start/_End strings for range bounds and *_IDS strings for comma-separated ID
 * lists. No member validates, parses or derives anything: each getter returns its field, and each
 * setter stores the incoming value only when it differs from the current one. Several names and
 * types match RAWMATERIALBASEModel, but only plain values are held, never a reference to such an
 * object.
 */
namespace AlsaRen.Common.Model
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.Serialization;
	using System.Security.Permissions;
	
	
	/// <summary>
	/// PRICEFLUCTUATION数据实体类
	/// </summary>
	[DataContract()]
	public class PRICEFLUCTUATIONModel
	{
		#region Model
		/// <summary>
		/// The default of every Nullable field in this class is null, not 0, so a new instance
		/// reads as having no ID until one is assigned.
		/// </summary>
		private Nullable<int> _PRICEFLUCTUATION_ID;
		/// <summary>
		/// PRICEFLUCTUATION_ID   PRICEFLUCTUATION列
		/// </summary>
		[DataMember()]
		public Nullable<int> PRICEFLUCTUATION_ID
		{
			get
			{
				return this._PRICEFLUCTUATION_ID;
			}
			set
			{
				// Lifted != on Nullable<int>: null vs null counts as equal, so nothing is written;
				// 5 vs null or 5 vs 7 counts as different, so the new value is stored. In every
				// case the field ends up equal to value after the setter runs.
				if ((this._PRICEFLUCTUATION_ID != value))
				{
					this._PRICEFLUCTUATION_ID = value;
				}
			}
		}
		/// <summary>
		/// Kept as text rather than DateTime, so any string is stored verbatim with no format
		/// check, and comparing or parsing dates is left to whatever code reads it.
		/// </summary>
		private string _FLUCTUATION_STARTDATE;
		/// <summary>
		/// FLUCTUATION_STARTDATE   PRICEFLUCTUATION列
		/// </summary>
		[DataMember()]
		public string FLUCTUATION_STARTDATE
		{
			get
			{
				return this._FLUCTUATION_STARTDATE;
			}
			set
			{
				// String != compares contents ordinally and case-sensitively, so "a" vs "A" counts
				// as different, and null vs the empty string also counts as different.
				if ((this._FLUCTUATION_STARTDATE != value))
				{
					this._FLUCTUATION_STARTDATE = value;
				}
			}
		}
	
		/// <summary>
		/// FLUCTUATION_STARTDATE_Start范围查询的字段，根据范围查询的start值
		/// </summary>
		[DataMember()]
		public string FLUCTUATION_STARTDATE_Start
		{
			// This is a filter bound, not a column value. Nothing ties it to FLUCTUATION_STARTDATE
			// or to the _End bound, so a Start later than End is stored as given.
			get
			{
				return this._FLUCTUATION_STARTDATE_Start;
			}
			set
			{
				if ((this._FLUCTUATION_STARTDATE_Start != value))
				{
					this._FLUCTUATION_STARTDATE_Start = value;
				}
			}
		}
		/// <summary>
		/// The backing field is declared after its property, which C# allows. With no Order set on
		/// any DataMember, DataContractSerializer writes members alphabetically, so moving
		/// declarations changes neither compilation nor wire layout.
		/// </summary>
		private string _FLUCTUATION_STARTDATE_Start;
		/// <summary>
		/// FLUCTUATION_STARTDATE_End范围查询的字段，根据范围查询的End值
		/// </summary>
		[DataMember()]
		public string FLUCTUATION_STARTDATE_End
		{
			get
			{
				return this._FLUCTUATION_STARTDATE_End;
			}
			set
			{
				if ((this._FLUCTUATION_STARTDATE_End != value))
				{
					this._FLUCTUATION_STARTDATE_End = value;
				}
			}
		}
		private string _FLUCTUATION_STARTDATE_End;
		private string _FLUCTUATION_ENDDATE;
		/// <summary>
		/// FLUCTUATION_ENDDATE   PRICEFLUCTUATION列
		/// </summary>
		[DataMember()]
		public string FLUCTUATION_ENDDATE
		{
			get
			{
				return this._FLUCTUATION_ENDDATE;
			}
			set
			{
				if ((this._FLUCTUATION_ENDDATE != value))
				{
					this._FLUCTUATION_ENDDATE = value;
				}
			}
		}
	
		/// <summary>
		/// FLUCTUATION_ENDDATE_Start范围查询的字段，根据范围查询的start值
		/// </summary>
		[DataMember()]
		public string FLUCTUATION_ENDDATE_Start
		{
			get
			{
				return this._FLUCTUATION_ENDDATE_Start;
			}
			set
			{
				if ((this._FLUCTUATION_ENDDATE_Start != value))
				{
					this._FLUCTUATION_ENDDATE_Start = value;
				}
			}
		}
		private string _FLUCTUATION_ENDDATE_Start;
		/// <summary>
		/// FLUCTUATION_ENDDATE_End范围查询的字段，根据范围查询的End值
		/// </summary>
		[DataMember()]
		public string FLUCTUATION_ENDDATE_End
		{
			get
			{
				return this._FLUCTUATION_ENDDATE_End;
			}
			set
			{
				if ((this._FLUCTUATION_ENDDATE_End != value))
				{
					this._FLUCTUATION_ENDDATE_End = value;
				}
			}
		}
		private string _FLUCTUATION_ENDDATE_End;
		/// <summary>
		/// The single ID and RAWMATERIAL_IDS are independent: setting one never updates the other,
		/// so a caller may fill both, and they can disagree.
		/// </summary>
		private Nullable<int> _RAWMATERIAL_ID;
		/// <summary>
		/// RAWMATERIAL_ID   PRICEFLUCTUATION列
		/// </summary>
		[DataMember()]
		public Nullable<int> RAWMATERIAL_ID
		{
			get
			{
				return this._RAWMATERIAL_ID;
			}
			set
			{
				if ((this._RAWMATERIAL_ID != value))
				{
					this._RAWMATERIAL_ID = value;
				}
			}
		}
		/// <summary>
		/// Held as one raw string; this class neither splits it nor checks that each entry is a
		/// number, so "3,5,x" is stored as-is.
		/// </summary>
		private string _RAWMATERIAL_IDS;
		/// <summary>
		/// RAWMATERIAL_IDS   ，分割
		/// </summary>
		[DataMember()]
		public string RAWMATERIAL_IDS
		{
			get
			{
				return this._RAWMATERIAL_IDS;
			}
			set
			{
				if ((this._RAWMATERIAL_IDS != value))
				{
					this._RAWMATERIAL_IDS = value;
				}
			}
		}
		private string _RAWMATERIAL_NAME;
		/// <summary>
		/// RAWMATERIAL_NAME   PRICEFLUCTUATION列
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
		private string _RAWMATERIAL_BARCODE;
		/// <summary>
		/// RAWMATERIAL_BARCODE   PRICEFLUCTUATION列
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
		/// <summary>
		/// Prices are binary floating point, so a value such as 0.1 is not stored exactly and sums
		/// built from these can drift in the last digits. NaN != NaN is true, so assigning NaN
		/// always writes.
		/// </summary>
		private Nullable<double> _RAWMATERIAL_PURCHASEPRICE;
		/// <summary>
		/// RAWMATERIAL_PURCHASEPRICE   PRICEFLUCTUATION列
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
		/// Stored independently of RAWMATERIAL_PURCHASEPRICE and TOTAL_TAXPRICE; no product or
		/// total is computed from it here.
		/// </summary>
		private Nullable<double> _DUTY_PARAGRAPH;
		/// <summary>
		/// DUTY_PARAGRAPH   PRICEFLUCTUATION列
		/// </summary>
		[DataMember()]
		public Nullable<double> DUTY_PARAGRAPH
		{
			get
			{
				return this._DUTY_PARAGRAPH;
			}
			set
			{
				if ((this._DUTY_PARAGRAPH != value))
				{
					this._DUTY_PARAGRAPH = value;
				}
			}
		}
		private Nullable<int> _RAWMATERIAL_TYPEID;
		/// <summary>
		/// RAWMATERIAL_TYPEID   PRICEFLUCTUATION列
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
		/// <summary>
		/// STAFF_ID and STAFF_NAME are set separately, and neither is looked up from the other, so
		/// they can disagree if only one is updated.
		/// </summary>
		private Nullable<int> _STAFF_ID;
		/// <summary>
		/// STAFF_ID   HW_PHYSICACCOUNT列
		/// </summary>
		[DataMember()]
		public Nullable<int> STAFF_ID
		{
			get
			{
				return this._STAFF_ID;
			}
			set
			{
				if ((this._STAFF_ID != value))
				{
					this._STAFF_ID = value;
				}
			}
		}
		private string _STAFF_NAME;
		/// <summary>
		/// STAFF_NAME   STAFF列
		/// </summary>
		[DataMember()]
		public string STAFF_NAME
		{
			get
			{
				return this._STAFF_NAME;
			}
			set
			{
				if ((this._STAFF_NAME != value))
				{
					this._STAFF_NAME = value;
				}
			}
		}
		/// <summary>
		/// Unlike the string date members above, this is a Nullable&lt;long&gt; holding a number
		/// rather than text, and it has no _Start/_End pair.
		/// </summary>
		private Nullable<long> _OPERATE_DATE;
		/// <summary>
		/// OPERATE_DATE   PRICEFLUCTUATION列
		/// </summary>
		[DataMember()]
		public Nullable<long> OPERATE_DATE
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
		private Nullable<int> _SENDRECPROINST_ID;
		/// <summary>
		/// SENDRECPROINST_ID   PRICEFLUCTUATION列
		/// </summary>
		[DataMember()]
		public Nullable<int> SENDRECPROINST_ID
		{
			get
			{
				return this._SENDRECPROINST_ID;
			}
			set
			{
				if ((this._SENDRECPROINST_ID != value))
				{
					this._SENDRECPROINST_ID = value;
				}
			}
		}
		/// <summary>
		/// This follows the same comma-separated convention as RAWMATERIAL_IDS and is held
		/// unparsed, independent of SENDRECPROINST_ID.
		/// </summary>
		private string _SENDRECPROINST_IDS;
		/// <summary>
		/// SENDRECPROINST_IDS   ，分割
		/// </summary>
		[DataMember()]
		public string SENDRECPROINST_IDS
		{
			get
			{
				return this._SENDRECPROINST_IDS;
			}
			set
			{
				if ((this._SENDRECPROINST_IDS != value))
				{
					this._SENDRECPROINST_IDS = value;
				}
			}
		}
		private string _SENDRECPROINST_CODE;
		/// <summary>
		/// SENDRECPROINST_CODE   PRICEFLUCTUATION列
		/// </summary>
		[DataMember()]
		public string SENDRECPROINST_CODE
		{
			get
			{
				return this._SENDRECPROINST_CODE;
			}
			set
			{
				if ((this._SENDRECPROINST_CODE != value))
				{
					this._SENDRECPROINST_CODE = value;
				}
			}
		}
		private Nullable<int> _SERVERPART_ID;
		/// <summary>
		/// SERVERPART_ID   PRICEFLUCTUATION列
		/// </summary>
		[DataMember()]
		public Nullable<int> SERVERPART_ID
		{
			get
			{
				return this._SERVERPART_ID;
			}
			set
			{
				if ((this._SERVERPART_ID != value))
				{
					this._SERVERPART_ID = value;
				}
			}
		}
		/// <summary>
		/// This is a raw comma-separated string; SERVERPART_ID is not derived from it or checked
		/// against it.
		/// </summary>
		private string _SERVERPART_IDS;
		/// <summary>
		/// SERVERPART_IDS   ，分割
		/// </summary>
		[DataMember()]
		public string SERVERPART_IDS
		{
			get
			{
				return this._SERVERPART_IDS;
			}
			set
			{
				if ((this._SERVERPART_IDS != value))
				{
					this._SERVERPART_IDS = value;
				}
			}
		}
		private string _SERVERPART_NAME;
		/// <summary>
		/// SERVERPART_NAME   PRICEFLUCTUATION列
		/// </summary>
		[DataMember()]
		public string SERVERPART_NAME
		{
			get
			{
				return this._SERVERPART_NAME;
			}
			set
			{
				if ((this._SERVERPART_NAME != value))
				{
					this._SERVERPART_NAME = value;
				}
			}
		}
		private Nullable<int> _SUPPLIER_ID;
		/// <summary>
		/// SUPPLIER_ID   PRICEFLUCTUATION列
		/// </summary>
		[DataMember()]
		public Nullable<int> SUPPLIER_ID
		{
			get
			{
				return this._SUPPLIER_ID;
			}
			set
			{
				if ((this._SUPPLIER_ID != value))
				{
					this._SUPPLIER_ID = value;
				}
			}
		}
		/// <summary>
		/// This is stored unsplit and unvalidated, and it is separate from the single SUPPLIER_ID.
		/// </summary>
		private string _SUPPLIER_IDS;
		/// <summary>
		/// SUPPLIER_IDS   ，分割
		/// </summary>
		[DataMember()]
		public string SUPPLIER_IDS
		{
			get
			{
				return this._SUPPLIER_IDS;
			}
			set
			{
				if ((this._SUPPLIER_IDS != value))
				{
					this._SUPPLIER_IDS = value;
				}
			}
		}
		private string _SUPPLIER_NAME;
		/// <summary>
		/// SUPPLIER_NAME   PRICEFLUCTUATION列
		/// </summary>
		[DataMember()]
		public string SUPPLIER_NAME
		{
			get
			{
				return this._SUPPLIER_NAME;
			}
			set
			{
				if ((this._SUPPLIER_NAME != value))
				{
					this._SUPPLIER_NAME = value;
				}
			}
		}
		/// <summary>
		/// Nullable&lt;short&gt; only holds -32768..32767, so an int value needs an explicit cast,
		/// which wraps in an unchecked context or throws in a checked one when out of range.
		/// </summary>
		private Nullable<short> _OPERATE_UNIT;
		/// <summary>
		/// OPERATE_UNIT   PRICEFLUCTUATION列
		/// </summary>
		[DataMember()]
		public Nullable<short> OPERATE_UNIT
		{
			get
			{
				return this._OPERATE_UNIT;
			}
			set
			{
				if ((this._OPERATE_UNIT != value))
				{
					this._OPERATE_UNIT = value;
				}
			}
		}
		/// <summary>
		/// OPERATE_COUNT and TOTAL_COUNT are independent doubles; this class does not keep
		/// TOTAL_COUNT as a running sum of OPERATE_COUNT.
		/// </summary>
		private Nullable<double> _OPERATE_COUNT;
		/// <summary>
		/// OPERATE_COUNT   PRICEFLUCTUATION列
		/// </summary>
		[DataMember()]
		public Nullable<double> OPERATE_COUNT
		{
			get
			{
				return this._OPERATE_COUNT;
			}
			set
			{
				if ((this._OPERATE_COUNT != value))
				{
					this._OPERATE_COUNT = value;
				}
			}
		}
		private Nullable<double> _TOTAL_COUNT;
		/// <summary>
		/// TOTAL_COUNT   PRICEFLUCTUATION列
		/// </summary>
		[DataMember()]
		public Nullable<double> TOTAL_COUNT
		{
			get
			{
				return this._TOTAL_COUNT;
			}
			set
			{
				if ((this._TOTAL_COUNT != value))
				{
					this._TOTAL_COUNT = value;
				}
			}
		}
		/// <summary>
		/// Stored only as assigned: with OPERATE_COUNT 2 and RAWMATERIAL_PURCHASEPRICE 3.5,
		/// TOTAL_TAXPRICE stays null until a caller sets it.
		/// </summary>
		private Nullable<double> _TOTAL_TAXPRICE;
		/// <summary>
		/// TOTAL_TAXPRICE   PRICEFLUCTUATION列
		/// </summary>
		[DataMember()]
		public Nullable<double> TOTAL_TAXPRICE
		{
			get
			{
				return this._TOTAL_TAXPRICE;
			}
			set
			{
				if ((this._TOTAL_TAXPRICE != value))
				{
					this._TOTAL_TAXPRICE = value;
				}
			}
		}
		/// <summary>
		/// It has the same name and type as RAWMATERIALBASEModel.RAWMATERIALBASE_ID, but only the
		/// integer is held here, so nothing keeps the two in step.
		/// </summary>
		private Nullable<int> _RAWMATERIALBASE_ID;
		/// <summary>
		/// RAWMATERIALBASE_ID   PRICEFLUCTUATION列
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
				if ((this._RAWMATERIALBASE_ID != value))
				{
					this._RAWMATERIALBASE_ID = value;
				}
			}
		}
		/// <summary>
		/// This comma-separated list is kept apart from RAWMATERIALBASE_ID and is never split by
		/// this class.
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
		/// <summary>
		/// Nothing in this class copies this value from or to
		/// RAWMATERIALBASEModel.RAWMATERIAL_DESC; each model holds its own string.
		/// </summary>
		private string _RAWMATERIAL_DESC;
		/// <summary>
		/// RAWMATERIAL_DESC   PRICEFLUCTUATION列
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
		#endregion Model

	}
}
