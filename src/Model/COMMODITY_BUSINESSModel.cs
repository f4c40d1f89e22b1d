/*
 * Describes one commodity as a WCF data contract. Each [DataMember] property wraps a same-named
 * private field with a leading underscore, and DataContractSerializer moves the properties by
 * name. Prices and duty figures are double?, states are short?, and dates and ID lists are plain
 * strings, so no parsing, range check or format check happens here. QUALIFICATIONList nests
 * QUALIFICATIONModel records, which are serialized as a collection inside each commodity. Setters
 * only assign, so every member starts null until it is set or deserialized.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
	/// <summary>
	///  模型
	/// </summary>
	[DataContract]
	public class COMMODITY_BUSINESSModel
	{
	/// <summary>
	///  canshu
	///</summary>
	[DataMember]
	public int? COMMODITY_BUSINESS_ID
	{
		get { return _COMMODITY_BUSINESS_ID; }
		set 
		{ 
			// Under int? comparison, setting 0 over null counts as a change and assigns, while an
			// unset ID and one cleared back to null look the same.
			if (_COMMODITY_BUSINESS_ID != value)
			{ 
				_COMMODITY_BUSINESS_ID = value;
			} 
		}
	}
	private int? _COMMODITY_BUSINESS_ID;
	/// <summary>
	/// No member sets Order, so DataContractSerializer writes the members in alphabetical order of
	/// property name rather than in declaration order.
	/// </summary>
	[DataMember]
	public string COMMODITY_TYPE
	{
		get { return _COMMODITY_TYPE; }
		set 
		{ 
			// String != compares contents ordinally, so an equal string from another source is not
			// reassigned, while "kg" and "KG" count as different.
			if (_COMMODITY_TYPE != value)
			{ 
				_COMMODITY_TYPE = value;
			} 
		}
	}
	private string _COMMODITY_TYPE;
	[DataMember]
	public string COMMODITY_TYPENAME
	{
		get { return _COMMODITY_TYPENAME; }
		set 
		{ 
			if (_COMMODITY_TYPENAME != value)
			{ 
				_COMMODITY_TYPENAME = value;
			} 
		}
	}
	private string _COMMODITY_TYPENAME;
	[DataMember]
	public string COMMODITY_NAME
	{
		get { return _COMMODITY_NAME; }
		set 
		{ 
			if (_COMMODITY_NAME != value)
			{ 
				_COMMODITY_NAME = value;
			} 
		}
	}
	private string _COMMODITY_NAME;
	[DataMember]
	public string COMMODITY_BARCODE
	{
		get { return _COMMODITY_BARCODE; }
		set 
		{ 
			if (_COMMODITY_BARCODE != value)
			{ 
				_COMMODITY_BARCODE = value;
			} 
		}
	}
	private string _COMMODITY_BARCODE;
	[DataMember]
	public string COMMODITY_UNIT
	{
		get { return _COMMODITY_UNIT; }
		set 
		{ 
			if (_COMMODITY_UNIT != value)
			{ 
				_COMMODITY_UNIT = value;
			} 
		}
	}
	private string _COMMODITY_UNIT;
	[DataMember]
	public string COMMODITY_RULE
	{
		get { return _COMMODITY_RULE; }
		set 
		{ 
			if (_COMMODITY_RULE != value)
			{ 
				_COMMODITY_RULE = value;
			} 
		}
	}
	private string _COMMODITY_RULE;
	[DataMember]
	public string COMMODITY_ORI
	{
		get { return _COMMODITY_ORI; }
		set 
		{ 
			if (_COMMODITY_ORI != value)
			{ 
				_COMMODITY_ORI = value;
			} 
		}
	}
	private string _COMMODITY_ORI;
	[DataMember]
	public string COMMODITY_GRADE
	{
		get { return _COMMODITY_GRADE; }
		set 
		{ 
			if (_COMMODITY_GRADE != value)
			{ 
				_COMMODITY_GRADE = value;
			} 
		}
	}
	private string _COMMODITY_GRADE;
	[DataMember]
	public double? COMMODITY_RETAILPRICE
	{
		get { return _COMMODITY_RETAILPRICE; }
		set 
		{ 
			// NaN never equals itself, so assigning NaN always takes the assignment branch, and
			// null and 0.0 remain distinct values.
			if (_COMMODITY_RETAILPRICE != value)
			{ 
				_COMMODITY_RETAILPRICE = value;
			} 
		}
	}
	private double? _COMMODITY_RETAILPRICE;
	[DataMember]
	public double? COMMODITY_MEMBERPRICE
	{
		get { return _COMMODITY_MEMBERPRICE; }
		set 
		{ 
			if (_COMMODITY_MEMBERPRICE != value)
			{ 
				_COMMODITY_MEMBERPRICE = value;
			} 
		}
	}
	private double? _COMMODITY_MEMBERPRICE;
	[DataMember]
	public double? COMMODITY_PURCHASEPRICE
	{
		get { return _COMMODITY_PURCHASEPRICE; }
		set 
		{ 
			if (_COMMODITY_PURCHASEPRICE != value)
			{ 
				_COMMODITY_PURCHASEPRICE = value;
			} 
		}
	}
	private double? _COMMODITY_PURCHASEPRICE;
	[DataMember]
	public short? METERINGMETHOD
	{
		get { return _METERINGMETHOD; }
		set 
		{ 
			// short? holds only -32768 to 32767, so a caller converting from int must cast, and a
			// larger value overflows or throws before it reaches this setter, depending on checked
			// context.
			if (_METERINGMETHOD != value)
			{ 
				_METERINGMETHOD = value;
			} 
		}
	}
	private short? _METERINGMETHOD;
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
	private double? _DUTY_PARAGRAPH;
	[DataMember]
	public double? RETAIL_DUTY
	{
		get { return _RETAIL_DUTY; }
		set 
		{ 
			if (_RETAIL_DUTY != value)
			{ 
				_RETAIL_DUTY = value;
			} 
		}
	}
	private double? _RETAIL_DUTY;
	[DataMember]
	public int? BUSINESSMAN_ID
	{
		get { return _BUSINESSMAN_ID; }
		set 
		{ 
			if (_BUSINESSMAN_ID != value)
			{ 
				_BUSINESSMAN_ID = value;
			} 
		}
	}
	private int? _BUSINESSMAN_ID;
	[DataMember]
	public int? STAFF_ID
	{
		get { return _STAFF_ID; }
		set 
		{ 
			if (_STAFF_ID != value)
			{ 
				_STAFF_ID = value;
			} 
		}
	}
	private int? _STAFF_ID;
	[DataMember]
	public string STAFF_NAME
	{
		get { return _STAFF_NAME; }
		set 
		{ 
			if (_STAFF_NAME != value)
			{ 
				_STAFF_NAME = value;
			} 
		}
	}
	private string _STAFF_NAME;
	[DataMember]
	public string OPERATE_DATE
	{
		// Held as text, unlike the DateTime? OPERATE_DATE in AUTOSTATISTICSModel, so no format is
		// imposed and two spellings of the same moment that differ only in padding count as
		// different.
		get { return _OPERATE_DATE; }
		set 
		{ 
			if (_OPERATE_DATE != value)
			{ 
				_OPERATE_DATE = value;
			} 
		}
	}
	private string _OPERATE_DATE;
	[DataMember]
	public short? COMMODITY_STATE
	{
		get { return _COMMODITY_STATE; }
		set 
		{ 
			if (_COMMODITY_STATE != value)
			{ 
				_COMMODITY_STATE = value;
			} 
		}
	}
	private short? _COMMODITY_STATE;
	[DataMember]
	public string COMMODITY_DESC
	{
		get { return _COMMODITY_DESC; }
		set 
		{ 
			if (_COMMODITY_DESC != value)
			{ 
				_COMMODITY_DESC = value;
			} 
		}
	}
	private string _COMMODITY_DESC;
	[DataMember]
	public short? UPPER_STATE
	{
		get { return _UPPER_STATE; }
		set 
		{ 
			if (_UPPER_STATE != value)
			{ 
				_UPPER_STATE = value;
			} 
		}
	}
	private short? _UPPER_STATE;
	[DataMember]
	public string SERVERPART_ID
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
	private string _SERVERPART_ID;
	[DataMember]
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
	private string _SERVERPART_NAME;
	/// <summary>
	/// Several shop IDs arrive as one string, and splitting and parsing them is left to the caller.
	/// </summary>
	[DataMember]
	public string SERVERPARTSHOP_IDS
	{
		get { return _SERVERPARTSHOP_IDS; }
		set 
		{ 
			if (_SERVERPARTSHOP_IDS != value)
			{ 
				_SERVERPARTSHOP_IDS = value;
			} 
		}
	}
	private string _SERVERPARTSHOP_IDS;
	[DataMember]
	public int? SUPPLIER_ID
	{
		get { return _SUPPLIER_ID; }
		set 
		{ 
			if (_SUPPLIER_ID != value)
			{ 
				_SUPPLIER_ID = value;
			} 
		}
	}
	private int? _SUPPLIER_ID;
	[DataMember]
	public string QUALIFICATION_ID
	{
		get { return _QUALIFICATION_ID; }
		set 
		{ 
			if (_QUALIFICATION_ID != value)
			{ 
				_QUALIFICATION_ID = value;
			} 
		}
	}
	private string _QUALIFICATION_ID;
	[DataMember]
	public string QUALIFICATION_ENDDATE
	{
		get { return _QUALIFICATION_ENDDATE; }
		set 
		{ 
			if (_QUALIFICATION_ENDDATE != value)
			{ 
				_QUALIFICATION_ENDDATE = value;
			} 
		}
	}
	private string _QUALIFICATION_ENDDATE;
	/// <summary>
	///  商品分类：食盐；食用植物、动物油制品（含食盐批发）；其他（含食盐批发）；农药；药品；其他
	///</summary>
	[DataMember]
	public string COMMODITY_QTYPE
	{
		get { return _COMMODITY_QTYPE; }
		set 
		{ 
			if (_COMMODITY_QTYPE != value)
			{ 
				_COMMODITY_QTYPE = value;
			} 
		}
	}
	private string _COMMODITY_QTYPE;
	/// <summary>
	///  查询条件qualification_enddate
	///</summary>
	[DataMember]
	public string QUALIFICATION_ENDDATE_Start
	{
		// Both bounds are free strings, and nothing checks that Start comes before End or that
		// either bound parses as a date.
		get { return _QUALIFICATION_ENDDATE_Start; }
		set 
		{ 
			if (_QUALIFICATION_ENDDATE_Start != value)
			{ 
				_QUALIFICATION_ENDDATE_Start = value;
			} 
		}
	}
	private string _QUALIFICATION_ENDDATE_Start;
	/// <summary>
	///  查询条件qualification_enddate
	///</summary>
	[DataMember]
	public string QUALIFICATION_ENDDATE_End
	{
		get { return _QUALIFICATION_ENDDATE_End; }
		set 
		{ 
			if (_QUALIFICATION_ENDDATE_End != value)
			{ 
				_QUALIFICATION_ENDDATE_End = value;
			} 
		}
	}
	private string _QUALIFICATION_ENDDATE_End;
	/// <summary>
	/// A null list is serialized as a nil element, while an empty list round-trips as empty, so the
	/// two stay distinguishable.
	/// </summary>
	[DataMember]
	public List<QUALIFICATIONModel> QUALIFICATIONList
	{
		get { return _QUALIFICATIONList; }
		set 
		{ 
			// For List<T>, != compares references, so a new list with the same items still
			// replaces the field, and adding or removing items on the current list never passes
			// through this setter.
			if (_QUALIFICATIONList != value)
			{ 
				_QUALIFICATIONList = value;
			} 
		}
	}
	private List<QUALIFICATIONModel> _QUALIFICATIONList;
}
}
