/*
 * Holds one expense entry plus several flag values in a DataContract-serializable property bag of
 * thirty nullable or string members, each backed by a private field and exposed through a
 * DataMember property with the same compare-then-assign setter. Several values come in single and
 * plural form, such as SERVERPART_ID beside SERVERPART_IDS and SERVERPARTSHOP_ID beside
 * SERVERPARTSHOP_IDS, and STATISTICS_MONTH sits beside STATISTICS_MONTH_Start and
 * STATISTICS_MONTH_End. Each is stored on its own, so setting one never fills or clears its
 * partner. No member validates, parses or derives anything, so any mix of nulls round-trips
 * unchanged.
 */
using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// SHOPEXPENSEModel
    /// </summary>
	[System.Runtime.Serialization.DataContractAttribute] 
	public partial class SHOPEXPENSEModel 
	{
		#region Model  
		
		/// <summary>
		/// Serialization goes through the properties, not these fields, and with no Order given,
		/// DataContractSerializer writes the members in alphabetical order of their names rather
		/// than in this declaration order.
		/// </summary>
		private int? _SHOPEXPENSE_ID; 		
		private int? _SHOPEXPENSE_TYPE; 		
		/// <summary>
		/// The month values are plain strings with no format check, so any ordering done on them is
		/// string ordering unless a caller parses them first.
		/// </summary>
		private string _STATISTICS_MONTH; 		
		private string _STATISTICS_MONTH_Start; 		
		private string _STATISTICS_MONTH_End; 		
		private int? _PROVINCE_CODE; 		
		private int? _SERVERPART_ID; 		
		/// <summary>
		/// The plural-named members are single strings; nothing here splits them into IDs or checks
		/// them against the matching singular ID.
		/// </summary>
		private string _SERVERPART_IDS; 		
		private string _SPREGIONTYPE_IDS; 		
		private string _SERVERPART_NAME; 		
		private int? _SERVERPARTSHOP_ID; 		
		private string _SERVERPARTSHOP_IDS; 		
		private string _SERVERPARTSHOP_NAME; 		
		/// <summary>
		/// Money values are double? except RevenueAmount, which is decimal?. C# has no implicit
		/// conversion between double and decimal, so arithmetic mixing them needs an explicit cast.
		/// </summary>
		private double? _SHOPEXPENSE_AMOUNT; 		
		private double? _PREPAID_AMOUNT; 		
		private double? _PREPAIDLAST_AMOUNT; 		
		/// <summary>
		/// PAY_STATUS and SHOPEXPENSE_STATE are separate short? values; neither is limited to a set
		/// of codes and neither updates the other.
		/// </summary>
		private short? _PAY_STATUS; 		
		private int? _MERCHANTS_ID; 		
		private string _BUSINESS_UNIT; 		
		private short? _SHOPEXPENSE_STATE; 		
		private int? _STAFF_ID; 		
		private string _STAFF_NAME; 		
		/// <summary>
		/// OPERATE_DATE is DateTime? here, while RTPAYMENTRECORDModel keeps a string of the same
		/// name. The setter does not adjust Kind, so the value keeps the local, UTC or unspecified
		/// Kind it was given.
		/// </summary>
		private DateTime? _OPERATE_DATE; 		
		private string _SHOPEXPENSE_DESC; 		
		private string _notExist; 		
		/// <summary>
		/// The bool? members have three states, so a reader must decide what null means; a plain if
		/// needs == true, .Value or GetValueOrDefault().
		/// </summary>
		private bool? _ShowRevenue; 		
		private decimal? _RevenueAmount; 		
		private bool? _ApprovalProcess; 		
		private bool? _ChangeFlag; 		
		private bool? _ImageFlag; 
		[System.Runtime.Serialization.DataMemberAttribute] 
		public int? SHOPEXPENSE_ID
		{
			get{ return _SHOPEXPENSE_ID; }
			set{ 
                // Because of lifted !=, null over null is skipped, while null over 5 or 5 over
                // null is written; the stored result is the same as a plain assignment.
                if(_SHOPEXPENSE_ID != value)
				{
                	_SHOPEXPENSE_ID = value;
				}
			}
		}
		/// <summary>
		///  类型 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public int? SHOPEXPENSE_TYPE
		{
			get{ return _SHOPEXPENSE_TYPE; }
			set{ 
                if(_SHOPEXPENSE_TYPE != value)
				{
                	_SHOPEXPENSE_TYPE = value;
				}
			}
		}
		/// <summary>
		///  统计月份 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public string STATISTICS_MONTH
		{
			get{ return _STATISTICS_MONTH; }
			set{ 
                if(_STATISTICS_MONTH != value)
				{
                	_STATISTICS_MONTH = value;
				}
			}
		}
		/// <summary>
		///  统计月份 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public string STATISTICS_MONTH_Start
		{
			get{ return _STATISTICS_MONTH_Start; }
			set{ 
                if(_STATISTICS_MONTH_Start != value)
				{
                	_STATISTICS_MONTH_Start = value;
				}
			}
		}
		/// <summary>
		///  统计月份 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public string STATISTICS_MONTH_End
		{
			get{ return _STATISTICS_MONTH_End; }
			set{ 
                if(_STATISTICS_MONTH_End != value)
				{
                	_STATISTICS_MONTH_End = value;
				}
			}
		}
		/// <summary>
		///  省份 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public int? PROVINCE_CODE
		{
			get{ return _PROVINCE_CODE; }
			set{ 
                if(_PROVINCE_CODE != value)
				{
                	_PROVINCE_CODE = value;
				}
			}
		}
		/// <summary>
		///  服务区 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public int? SERVERPART_ID
		{
			get{ return _SERVERPART_ID; }
			set{ 
                if(_SERVERPART_ID != value)
				{
                	_SERVERPART_ID = value;
				}
			}
		}
		/// <summary>
		///  服务区 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public string SERVERPART_IDS
		{
			get{ return _SERVERPART_IDS; }
			set{ 
                if(_SERVERPART_IDS != value)
				{
                	_SERVERPART_IDS = value;
				}
			}
		}
		/// <summary>
		///  服务区业态 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public string SPREGIONTYPE_IDS
		{
			get{ return _SPREGIONTYPE_IDS; }
			set{ 
                if(_SPREGIONTYPE_IDS != value)
				{
                	_SPREGIONTYPE_IDS = value;
				}
			}
		}
		/// <summary>
		///  服务区 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public string SERVERPART_NAME
		{
			get{ return _SERVERPART_NAME; }
			set{ 
                if(_SERVERPART_NAME != value)
				{
                	_SERVERPART_NAME = value;
				}
			}
		}
		/// <summary>
		///  档口摊位 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public int? SERVERPARTSHOP_ID
		{
			get{ return _SERVERPARTSHOP_ID; }
			set{ 
                if(_SERVERPARTSHOP_ID != value)
				{
                	_SERVERPARTSHOP_ID = value;
				}
			}
		}
		/// <summary>
		///  档口摊位 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public string SERVERPARTSHOP_IDS
		{
			get{ return _SERVERPARTSHOP_IDS; }
			set{ 
                if(_SERVERPARTSHOP_IDS != value)
				{
                	_SERVERPARTSHOP_IDS = value;
				}
			}
		}
		/// <summary>
		///  档口摊位 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public string SERVERPARTSHOP_NAME
		{
			get{ return _SERVERPARTSHOP_NAME; }
			set{ 
                if(_SERVERPARTSHOP_NAME != value)
				{
                	_SERVERPARTSHOP_NAME = value;
				}
			}
		}
		/// <summary>
		///  三个月金额 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public double? SHOPEXPENSE_AMOUNT
		{
			get{ return _SHOPEXPENSE_AMOUNT; }
			set{ 
                if(_SHOPEXPENSE_AMOUNT != value)
				{
                	_SHOPEXPENSE_AMOUNT = value;
				}
			}
		}
		/// <summary>
		///  预缴金额 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public double? PREPAID_AMOUNT
		{
			get{ return _PREPAID_AMOUNT; }
			set{ 
                if(_PREPAID_AMOUNT != value)
				{
                	_PREPAID_AMOUNT = value;
				}
			}
		}
		/// <summary>
		///  预缴金额 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public double? PREPAIDLAST_AMOUNT
		{
			get{ return _PREPAIDLAST_AMOUNT; }
			set{ 
                if(_PREPAIDLAST_AMOUNT != value)
				{
                	_PREPAIDLAST_AMOUNT = value;
				}
			}
		}
		/// <summary>
		///  状态 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public short? PAY_STATUS
		{
			get{ return _PAY_STATUS; }
			set{ 
                if(_PAY_STATUS != value)
				{
                	_PAY_STATUS = value;
				}
			}
		}
		/// <summary>
		///  商户ID 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public int? MERCHANTS_ID
		{
			get{ return _MERCHANTS_ID; }
			set{ 
                if(_MERCHANTS_ID != value)
				{
                	_MERCHANTS_ID = value;
				}
			}
		}
		/// <summary>
		///  业态 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public string BUSINESS_UNIT
		{
			get{ return _BUSINESS_UNIT; }
			set{ 
                if(_BUSINESS_UNIT != value)
				{
                	_BUSINESS_UNIT = value;
				}
			}
		}
		/// <summary>
		///  状态 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public short? SHOPEXPENSE_STATE
		{
			get{ return _SHOPEXPENSE_STATE; }
			set{ 
                if(_SHOPEXPENSE_STATE != value)
				{
                	_SHOPEXPENSE_STATE = value;
				}
			}
		}
		/// <summary>
		///  操作人 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public int? STAFF_ID
		{
			get{ return _STAFF_ID; }
			set{ 
                if(_STAFF_ID != value)
				{
                	_STAFF_ID = value;
				}
			}
		}
		/// <summary>
		///  操作人 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public string STAFF_NAME
		{
			get{ return _STAFF_NAME; }
			set{ 
                if(_STAFF_NAME != value)
				{
                	_STAFF_NAME = value;
				}
			}
		}
		/// <summary>
		///  操作时间 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public DateTime? OPERATE_DATE
		{
			get{ return _OPERATE_DATE; }
			set{ 
                // DateTime equality compares ticks and ignores Kind, so a value with the same
                // ticks but a different Kind is treated as equal and the old value, with its old
                // Kind, is kept.
                if(_OPERATE_DATE != value)
				{
                	_OPERATE_DATE = value;
				}
			}
		}
		/// <summary>
		///  说明 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public string SHOPEXPENSE_DESC
		{
			get{ return _SHOPEXPENSE_DESC; }
			set{ 
                if(_SHOPEXPENSE_DESC != value)
				{
                	_SHOPEXPENSE_DESC = value;
				}
			}
		}
		/// <summary>
		///  查询条件用 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public string notExist
		{
			get{ return _notExist; }
			set{ 
                if(_notExist != value)
				{
                	_notExist = value;
				}
			}
		}
		/// <summary>
		///  查询条件用 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public bool? ShowRevenue
		{
			get{ return _ShowRevenue; }
			set{ 
                if(_ShowRevenue != value)
				{
                	_ShowRevenue = value;
				}
			}
		}
		/// <summary>
		///  查询条件用 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public decimal? RevenueAmount
		{
			get{ return _RevenueAmount; }
			set{ 
                // Decimal equality ignores trailing zeros, so setting 1.50m over a stored 1.5m is
                // skipped and the stored value keeps its one-digit scale.
                if(_RevenueAmount != value)
				{
                	_RevenueAmount = value;
				}
			}
		}
		/// <summary>
		///  是否来自审批 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public bool? ApprovalProcess
		{
			get{ return _ApprovalProcess; }
			set{ 
                if(_ApprovalProcess != value)
				{
                	_ApprovalProcess = value;
				}
			}
		}
		/// <summary>
		///  变更标识 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public bool? ChangeFlag
		{
			get{ return _ChangeFlag; }
			set{ 
                // Null to false counts as a change and is written, while false over false is
                // skipped.
                if(_ChangeFlag != value)
				{
                	_ChangeFlag = value;
				}
			}
		}
		/// <summary>
		/// Like ChangeFlag, a bool? that no other member of this class reads or sets.
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public bool? ImageFlag
		{
			get{ return _ImageFlag; }
			set{ 
                if(_ImageFlag != value)
				{
                	_ImageFlag = value;
				}
			}
		}
		#endregion
	}
}
