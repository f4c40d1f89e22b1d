/*
 * Holds one supplier-to-raw-material record as a WCF data contract. Each public property carries
 * [DataMember] and wraps a private nullable or string field, so DataContractSerializer reads and
 * writes the properties and never the fields directly. Single keys such as RAWMATERIAL_ID sit
 * beside string counterparts such as RAWMATERIAL_IDS, and OPERATE_DATE sits beside _Start and _End
 * strings. The class stores these side by side without parsing, linking or validating them. Every
 * setter writes only when the new value differs, which ends in the same state as a plain
 * assignment.
 */
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
	/// <summary>
	/// RTSUPPLIERRAW
	/// </summary>
	[DataContract]
	public class RTSUPPLIERRAWModel
	{
		/// <summary>
		/// Every field starts null. DataContractSerializer does not run constructors when it
		/// deserializes, so setup placed here would be skipped for deserialized objects.
		/// </summary>
		public RTSUPPLIERRAWModel()
		{}
		#region Model
		/// <summary>
		/// The backing fields carry no [DataMember], so renaming a field leaves the serialized form
		/// unchanged, while renaming a public property changes it.
		/// </summary>
		private int? _RTSUPPLIERRAW_ID;
		private int? _SERVERPART_ID;
		private string _SERVERPART_IDS;
		private int? _RAWMATERIAL_ID;
		private string _RAWMATERIAL_IDS;
		private string _RAWMATERIAL_NAME;
		private string _RAWMATERIAL_BARCODE;
		private double? _RAWMATERIAL_PURCHASEPRICE;
		private int? _RAWMATERIAL_TYPEID;
		private double? _DUTY_PARAGRAPH;
		private int? _SUPPLIER_ID;
		private string _SUPPLIER_IDS;
		private string _SUPPLIER_NAME;
		/// <summary>
		/// The date values and their _Start and _End companions are plain strings, and nothing here
		/// parses them or checks that Start comes before End.
		/// </summary>
		private string _OPERATE_DATE;
		private string _OPERATE_DATE_Start;
		private string _OPERATE_DATE_End;
		private string _RECORD_DATE;
		/// <summary>
		/// 主键
		/// </summary>
		[DataMember]
		public int? RTSUPPLIERRAW_ID
		{
			set
			{
				// For int? the != test is lifted: null against 5 counts as different and assigns,
				// while null against null or 5 against 5 counts as equal and skips, so the field
				// equals value afterwards in every case.
				if (_RTSUPPLIERRAW_ID != value)
				{
					_RTSUPPLIERRAW_ID = value;

				}
			}
			get { return _RTSUPPLIERRAW_ID; }
		}
		/// <summary>
		/// 商家
		/// </summary>
		[DataMember]
		public int? SERVERPART_ID
		{
			set
			{
				if (_SERVERPART_ID != value)
				{
					_SERVERPART_ID = value;

				}
			}
			get { return _SERVERPART_ID; }
		}
		/// <summary>
		/// 商家IDS
		/// </summary>
		[DataMember]
		public string SERVERPART_IDS
		{
			set
			{
				if (_SERVERPART_IDS != value)
				{
					_SERVERPART_IDS = value;

				}
			}
			get { return _SERVERPART_IDS; }
		}
		/// <summary>
		/// 原料
		/// </summary>
		[DataMember]
		public int? RAWMATERIAL_ID
		{
			set
			{
				if (_RAWMATERIAL_ID != value)
				{
					_RAWMATERIAL_ID = value;

				}
			}
			get { return _RAWMATERIAL_ID; }
		}
		/// <summary>
		/// 原料IDS
		/// </summary>
		[DataMember]
		public string RAWMATERIAL_IDS
		{
			set
			{
				if (_RAWMATERIAL_IDS != value)
				{
					_RAWMATERIAL_IDS = value;

				}
			}
			get { return _RAWMATERIAL_IDS; }
		}
		/// <summary>
		/// 原料名称
		/// </summary>
		[DataMember]
		public string RAWMATERIAL_NAME
		{
			set
			{
				// The string != operator compares contents rather than references, so assigning an
				// equal string built elsewhere keeps the existing instance.
				if (_RAWMATERIAL_NAME != value)
				{
					_RAWMATERIAL_NAME = value;

				}
			}
			get { return _RAWMATERIAL_NAME; }
		}
		/// <summary>
		/// 原料条码
		/// </summary>
		[DataMember]
		public string RAWMATERIAL_BARCODE
		{
			set
			{
				if (_RAWMATERIAL_BARCODE != value)
				{
					_RAWMATERIAL_BARCODE = value;

				}
			}
			get { return _RAWMATERIAL_BARCODE; }
		}
		/// <summary>
		/// 采购价
		/// </summary>
		[DataMember]
		public double? RAWMATERIAL_PURCHASEPRICE
		{
			set
			{
				// For double? a stored NaN never compares equal to anything, so NaN is reassigned
				// on each set and the stored value is unchanged afterwards.
				if (_RAWMATERIAL_PURCHASEPRICE != value)
				{
					_RAWMATERIAL_PURCHASEPRICE = value;

				}
			}
			get { return _RAWMATERIAL_PURCHASEPRICE; }
		}
		/// <summary>
		/// 分类
		/// </summary>
		[DataMember]
		public int? RAWMATERIAL_TYPEID
		{
			set
			{
				if (_RAWMATERIAL_TYPEID != value)
				{
					_RAWMATERIAL_TYPEID = value;

				}
			}
			get { return _RAWMATERIAL_TYPEID; }
		}
		/// <summary>
		/// 税率
		/// </summary>
		[DataMember]
		public double? DUTY_PARAGRAPH
		{
			set
			{
				// No range check is made, so any double, including a negative one, is stored as
				// given.
				if (_DUTY_PARAGRAPH != value)
				{
					_DUTY_PARAGRAPH = value;

				}
			}
			get { return _DUTY_PARAGRAPH; }
		}
		/// <summary>
		/// 供应商
		/// </summary>
		[DataMember]
		public int? SUPPLIER_ID
		{
			set
			{
				if (_SUPPLIER_ID != value)
				{
					_SUPPLIER_ID = value;

				}
			}
			get { return _SUPPLIER_ID; }
		}
		/// <summary>
		/// 供应商IDS
		/// </summary>
		[DataMember]
		public string SUPPLIER_IDS
		{
			set
			{
				if (_SUPPLIER_IDS != value)
				{
					_SUPPLIER_IDS = value;

				}
			}
			get { return _SUPPLIER_IDS; }
		}
		/// <summary>
		/// 供应商
		/// </summary>
		[DataMember]
		public string SUPPLIER_NAME
		{
			set
			{
				if (_SUPPLIER_NAME != value)
				{
					_SUPPLIER_NAME = value;

				}
			}
			get { return _SUPPLIER_NAME; }
		}
		/// <summary>
		/// 操作日期
		/// </summary>
		[DataMember]
		public string OPERATE_DATE
		{
			set
			{
				if (_OPERATE_DATE != value)
				{
					_OPERATE_DATE = value;

				}
			}
			get { return _OPERATE_DATE; }
		}
		/// <summary>
		/// 操作日期
		/// </summary>
		[DataMember]
		public string OPERATE_DATE_Start
		{
			set
			{
				if (_OPERATE_DATE_Start != value)
				{
					_OPERATE_DATE_Start = value;

				}
			}
			get { return _OPERATE_DATE_Start; }
		}
		/// <summary>
		/// 操作日期
		/// </summary>
		[DataMember]
		public string OPERATE_DATE_End
		{
			set
			{
				if (_OPERATE_DATE_End != value)
				{
					_OPERATE_DATE_End = value;

				}
			}
			get { return _OPERATE_DATE_End; }
		}
		/// <summary>
		/// 录入日期
		/// </summary>
		[DataMember]
		public string RECORD_DATE
		{
			set
			{
				if (_RECORD_DATE != value)
				{
					_RECORD_DATE = value;

				}
			}
			get { return _RECORD_DATE; }
		}
		#endregion Model

	}
}
