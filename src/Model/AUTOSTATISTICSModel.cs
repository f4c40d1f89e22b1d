/*
 * Holds one statistics definition as a WCF data contract. Each [DataMember] property wraps a
 * private nullable field, and DataContractSerializer reads and writes the properties by name, so
 * the private fields need no attribute of their own and renaming a property changes the serialized
 * form. Getters return the field as stored, and setters assign when the value differs and do
 * nothing more: there is no validation, defaulting or change notification. Every member therefore
 * starts null and stays null until it is set or deserialized, and instances share no state and
 * need no call order.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
	/// <summary>
	/// 数据统计表模型
	/// </summary>
	[DataContract]
	public class AUTOSTATISTICSModel
	{
	/// <summary>
	/// 数据统计表参数
	///</summary>
	[DataMember]
	public int? AUTOSTATISTICS_ID
	{
		get { return _AUTOSTATISTICS_ID; }
		set 
		{ 
			// Nullable comparison treats two nulls as equal and null against a number as
			// different, so assigning null over 5 clears the field while null over null skips the
			// assignment.
			if (_AUTOSTATISTICS_ID != value)
			{ 
				_AUTOSTATISTICS_ID = value;
			} 
		}
	}
	private int? _AUTOSTATISTICS_ID;
	/// <summary>
	///  父类的IDIP
	///</summary>
	[DataMember]
	public int? AUTOSTATISTICS_PID
	{
		get { return _AUTOSTATISTICS_PID; }
		set 
		{ 
			// Any int is stored, including one equal to AUTOSTATISTICS_ID, and nothing here checks
			// that the two refer to different rows.
			if (_AUTOSTATISTICS_PID != value)
			{ 
				_AUTOSTATISTICS_PID = value;
			} 
		}
	}
	private int? _AUTOSTATISTICS_PID;
	/// <summary>
	///  名称
	///</summary>
	[DataMember]
	public string AUTOSTATISTICS_NAME
	{
		get { return _AUTOSTATISTICS_NAME; }
		set 
		{ 
			if (_AUTOSTATISTICS_NAME != value)
			{ 
				_AUTOSTATISTICS_NAME = value;
			} 
		}
	}
	private string _AUTOSTATISTICS_NAME;
	/// <summary>
	///  查询语句
	///</summary>
	[DataMember]
	public string AUTOSTATISTICS_VALUE
	{
		get { return _AUTOSTATISTICS_VALUE; }
		set 
		{ 
			// The text is stored verbatim, and the model neither parses nor inspects it.
			if (_AUTOSTATISTICS_VALUE != value)
			{ 
				_AUTOSTATISTICS_VALUE = value;
			} 
		}
	}
	private string _AUTOSTATISTICS_VALUE;
	/// <summary>
	///  排序
	///</summary>
	[DataMember]
	public int? AUTOSTATISTICS_INDEX
	{
		get { return _AUTOSTATISTICS_INDEX; }
		set 
		{ 
			if (_AUTOSTATISTICS_INDEX != value)
			{ 
				_AUTOSTATISTICS_INDEX = value;
			} 
		}
	}
	private int? _AUTOSTATISTICS_INDEX;
	/// <summary>
	///  数据统计是否图表
	///</summary>
	[DataMember]
	public int? AUTOSTATISTICS_TYPE
	{
		get { return _AUTOSTATISTICS_TYPE; }
		set 
		{ 
			if (_AUTOSTATISTICS_TYPE != value)
			{ 
				_AUTOSTATISTICS_TYPE = value;
			} 
		}
	}
	private int? _AUTOSTATISTICS_TYPE;
	/// <summary>
	///  统计类型:1数据统计.2报表统计
	///</summary>
	[DataMember]
	public int? STATISTICS_TYPE
	{
		get { return _STATISTICS_TYPE; }
		set 
		{ 
			// Any int passes, so 3, 0 or null is kept unchanged, because the codes listed in the
			// summary are not enforced here.
			if (_STATISTICS_TYPE != value)
			{ 
				_STATISTICS_TYPE = value;
			} 
		}
	}
	private int? _STATISTICS_TYPE;
	/// <summary>
	///  刚性需求.1是.2否
	///</summary>
	[DataMember]
	public int? INELASTIC_DEMAND
	{
		get { return _INELASTIC_DEMAND; }
		set 
		{ 
			if (_INELASTIC_DEMAND != value)
			{ 
				_INELASTIC_DEMAND = value;
			} 
		}
	}
	private int? _INELASTIC_DEMAND;
	/// <summary>
	///  图表图标
	///</summary>
	[DataMember]
	public string AUTOSTATISTICS_ICO
	{
		get { return _AUTOSTATISTICS_ICO; }
		set 
		{ 
			if (_AUTOSTATISTICS_ICO != value)
			{ 
				_AUTOSTATISTICS_ICO = value;
			} 
		}
	}
	private string _AUTOSTATISTICS_ICO;
	/// <summary>
	///  归属单位ID
	///</summary>
	[DataMember]
	public int? OWNERUNIT_ID
	{
		get { return _OWNERUNIT_ID; }
		set 
		{ 
			if (_OWNERUNIT_ID != value)
			{ 
				_OWNERUNIT_ID = value;
			} 
		}
	}
	private int? _OWNERUNIT_ID;
	/// <summary>
	///  产权单位名称
	///</summary>
	[DataMember]
	public string OWNERUNIT_NAME
	{
		get { return _OWNERUNIT_NAME; }
		set 
		{ 
			if (_OWNERUNIT_NAME != value)
			{ 
				_OWNERUNIT_NAME = value;
			} 
		}
	}
	private string _OWNERUNIT_NAME;
	/// <summary>
	///  省级行政编码
	///</summary>
	[DataMember]
	public int? PROVINCE_CODE
	{
		get { return _PROVINCE_CODE; }
		set 
		{ 
			if (_PROVINCE_CODE != value)
			{ 
				_PROVINCE_CODE = value;
			} 
		}
	}
	private int? _PROVINCE_CODE;
	/// <summary>
	///  数据状态0删除未启用、1删除、2正常(默认正常)
	///</summary>
	[DataMember]
	public int? AUTOSTATISTICS_STATE
	{
		get { return _AUTOSTATISTICS_STATE; }
		set 
		{ 
			// The model applies no default: a new instance, or one deserialized without this
			// member, holds null, so a state of 2 has to be set by whoever fills the object.
			if (_AUTOSTATISTICS_STATE != value)
			{ 
				_AUTOSTATISTICS_STATE = value;
			} 
		}
	}
	private int? _AUTOSTATISTICS_STATE;
	/// <summary>
	///  操作人ID
	///</summary>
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
	/// <summary>
	///  操作人
	///</summary>
	[DataMember]
	public string STAF_NAME
	{
		get { return _STAF_NAME; }
		set 
		{ 
			if (_STAF_NAME != value)
			{ 
				_STAF_NAME = value;
			} 
		}
	}
	private string _STAF_NAME;
	/// <summary>
	///  操作日期
	///</summary>
	[DataMember]
	public DateTime? OPERATE_DATE
	{
		get { return _OPERATE_DATE; }
		set 
		{ 
			// DateTime equality compares ticks and ignores Kind, so a UTC value with the same
			// ticks as the stored local value counts as equal and is not assigned.
			if (_OPERATE_DATE != value)
			{ 
				_OPERATE_DATE = value;
			} 
		}
	}
	private DateTime? _OPERATE_DATE;
	/// <summary>
	///  备注
	///</summary>
	[DataMember]
	public string AUTOSTATISTICS_DESC
	{
		get { return _AUTOSTATISTICS_DESC; }
		set 
		{ 
			if (_AUTOSTATISTICS_DESC != value)
			{ 
				_AUTOSTATISTICS_DESC = value;
			} 
		}
	}
	private string _AUTOSTATISTICS_DESC;
}
}
