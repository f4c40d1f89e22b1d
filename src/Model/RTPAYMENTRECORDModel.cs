/*
 * Carries one record's values across a DataContract serialization boundary as a plain property bag
 * of sixteen nullable or string members, each held in a private field and exposed through a
 * DataMember property. No member reads another, so values can be set in any order and any of them
 * may stay null. Nothing is computed, validated or converted here. Date-like values such as
 * OPERATE_DATE, RECORD_DATE and ACCOUNT_DATE travel as raw strings, so their format is whatever
 * the producer wrote.
 */
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// RTPAYMENTRECORDModel
    /// </summary>
	[System.Runtime.Serialization.DataContractAttribute] 
	public class RTPAYMENTRECORDModel 
	{
		#region Model  
		
		/// <summary>
		/// The backing fields carry no DataMember mark, so DataContractSerializer reads and writes
		/// values only through the public properties below, under the property names; renaming a
		/// property changes the serialized element name.
		/// </summary>
		private int? _RTPAYMENTRECORD_ID; 		
		private int? _PAYMENTCONFIRM_ID; 		
		private int? _SEPARATE_ID; 		
		/// <summary>
		/// Amounts in this class are double?, so a value such as 0.1 is stored as a binary
		/// approximation, and totals built from these fields can differ in the last digits from
		/// decimal arithmetic.
		/// </summary>
		private double? _SEPARATE_AMOUNT; 		
		private string _STAFF_NAME; 		
		private string _OPERATE_DATE; 		
		private string _RECORD_DATE; 		
		private short? _RTPAYMENTRECORD_VALID; 		
		private string _RTPAYMENTRECORD_DESC; 		
		/// <summary>
		/// MERCHANTS_ID is a string here but an int? in SHOPEXPENSEModel, so copying it between the
		/// two models needs an explicit conversion.
		/// </summary>
		private string _MERCHANTS_ID; 		
		private string _SERVERPART_NAME; 		
		private string _BUSINESSPROJECT_ID; 		
		private string _BUSINESSPROJECT_NAME; 		
		private double? _ACCOUNT_AMOUNT; 		
		private string _ACCOUNT_DATE; 		
		private double? _ACTUAL_PAYMENT; 
		[System.Runtime.Serialization.DataMemberAttribute] 
		public int? RTPAYMENTRECORD_ID
		{
			get{ return _RTPAYMENTRECORD_ID; }
			set{ 
                // The lifted != treats two nulls as equal and a null against a value as unequal,
                // so null over null skips the write; the guard raises nothing and touches no other
                // member, so the end state always matches a plain assignment.
                if(_RTPAYMENTRECORD_ID != value)
				{
                	_RTPAYMENTRECORD_ID = value;
				}
			}
		}
		/// <summary>
		///  付款确认记录ID 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public int? PAYMENTCONFIRM_ID
		{
			get{ return _PAYMENTCONFIRM_ID; }
			set{ 
                if(_PAYMENTCONFIRM_ID != value)
				{
                	_PAYMENTCONFIRM_ID = value;
				}
			}
		}
		/// <summary>
		///  分账ID 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public int? SEPARATE_ID
		{
			get{ return _SEPARATE_ID; }
			set{ 
                if(_SEPARATE_ID != value)
				{
                	_SEPARATE_ID = value;
				}
			}
		}
		/// <summary>
		///  分账金额 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public double? SEPARATE_AMOUNT
		{
			get{ return _SEPARATE_AMOUNT; }
			set{ 
                if(_SEPARATE_AMOUNT != value)
				{
                	_SEPARATE_AMOUNT = value;
				}
			}
		}
		/// <summary>
		///  分账人 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public string STAFF_NAME
		{
			get{ return _STAFF_NAME; }
			set{ 
                // Strings compare by content through string's != operator, so assigning an equal
                // but distinct string instance keeps the old reference.
                if(_STAFF_NAME != value)
				{
                	_STAFF_NAME = value;
				}
			}
		}
		/// <summary>
		///  分账时间 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public string OPERATE_DATE
		{
			get{ return _OPERATE_DATE; }
			set{ 
                if(_OPERATE_DATE != value)
				{
                	_OPERATE_DATE = value;
				}
			}
		}
		/// <summary>
		///  付款确认日期 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public string RECORD_DATE
		{
			get{ return _RECORD_DATE; }
			set{ 
                if(_RECORD_DATE != value)
				{
                	_RECORD_DATE = value;
				}
			}
		}
		/// <summary>
		///  是否有效 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public short? RTPAYMENTRECORD_VALID
		{
			// The flag accepts any short or null; nothing here limits it to particular codes.
			get{ return _RTPAYMENTRECORD_VALID; }
			set{ 
                if(_RTPAYMENTRECORD_VALID != value)
				{
                	_RTPAYMENTRECORD_VALID = value;
				}
			}
		}
		/// <summary>
		///  说明 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public string RTPAYMENTRECORD_DESC
		{
			get{ return _RTPAYMENTRECORD_DESC; }
			set{ 
                if(_RTPAYMENTRECORD_DESC != value)
				{
                	_RTPAYMENTRECORD_DESC = value;
				}
			}
		}
		/// <summary>
		///  商户 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public string MERCHANTS_ID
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
		///  商业项目ID 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public string BUSINESSPROJECT_ID
		{
			get{ return _BUSINESSPROJECT_ID; }
			set{ 
                if(_BUSINESSPROJECT_ID != value)
				{
                	_BUSINESSPROJECT_ID = value;
				}
			}
		}
		/// <summary>
		///  商业项目 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public string BUSINESSPROJECT_NAME
		{
			get{ return _BUSINESSPROJECT_NAME; }
			set{ 
                if(_BUSINESSPROJECT_NAME != value)
				{
                	_BUSINESSPROJECT_NAME = value;
				}
			}
		}
		/// <summary>
		///  入账金额 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public double? ACCOUNT_AMOUNT
		{
			get{ return _ACCOUNT_AMOUNT; }
			set{ 
                if(_ACCOUNT_AMOUNT != value)
				{
                	_ACCOUNT_AMOUNT = value;
				}
			}
		}
		/// <summary>
		///  入账日期 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public string ACCOUNT_DATE
		{
			get{ return _ACCOUNT_DATE; }
			set{ 
                if(_ACCOUNT_DATE != value)
				{
                	_ACCOUNT_DATE = value;
				}
			}
		}
		/// <summary>
		///  实收金额 
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] 
		public double? ACTUAL_PAYMENT
		{
			get{ return _ACTUAL_PAYMENT; }
			set{ 
                // For double?, NaN != NaN is true, so assigning NaN over NaN still writes, with
                // the same resulting value.
                if(_ACTUAL_PAYMENT != value)
				{
                	_ACTUAL_PAYMENT = value;
				}
			}
		}
		#endregion
	}
}
