/*
 * Holds one record's values as nullable fields, each exposed through a property marked for
 * data-contract serialization, plus a list of log models. Every setter writes its backing field
 * only when the incoming value differs by the type's != operator, so a read returns the last value
 * that was actually stored. No member depends on another, so calls may come in any order, and the
 * class has no validation, defaults or computed values. Because the class carries [DataContract],
 * only the [DataMember] properties take part in serialization, and the private fields are reached
 * through them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System;
using AlsaRen.Common;
namespace AlsaRen.Common.Model
{
	/// <summary>
	/// 注册合同表(实体)
	/// </summary>
	[DataContract]
	public class REGISTERCOMPACTModel
	{
		#region Model
		/// <summary>
		/// Backing fields start as null, since each one is a nullable value type, a string or a
		/// list and none has an initializer; a property left unset stays null after construction,
		/// and after deserialization whose input leaves it out.
		/// </summary>
		private int? _REGISTERCOMPACT_ID;
		private int? _PROINSTCOMPACT_ID;
		private int? _REGISTERCOMPACT_HOSTID;
		private string _SERVERPART_IDS;
		private string _SERVERPART_NAME;
		private string _SERVERPARTSHOP_IDS;
		private string _SERVERPARTSHOP_NAME;
		private int? _COMPACT_TYPE;
		private int? _COMPACT_DETAILS;
		private string _COMPACT_NAME;
		private string _COMPACT_CODE;
		private int? _ORGANIZER_TEL;
		private string _FIRSTPART_NAME;
		private string _FIRSTPART_MOBILE;
		private string _FIRSTPART_LINKMAN;
		private string _SECONDPART_NAME;
		private string _SECONDPART_MOBILE;
		private string _SECONDPART_LINKMAN;
		private string _THREEPART_NAME;
		private string _THREEPART_MOBILE;
		private string _THREEPART_LINKMAN;
		/// <summary>
		/// Dates are held as DateTime?, so an absent date is null rather than DateTime.MinValue.
		/// </summary>
		private DateTime? _COMPACT_STARTDATE;
		private DateTime? _COMPACT_ENDDATE;
		/// <summary>
		/// COMPACT_AMOUNT, DURATION, RENEWAL_YEARS, SECURITYDEPOSIT and SAFETYRISKMORTGAGE use
		/// double?, so they hold binary floating-point values that allow fractions, while
		/// DURATIONDAY is a whole-number int?.
		/// </summary>
		private double? _COMPACT_AMOUNT;
		private DateTime? _COMPACT_ACCOUNTDATE;
		private double? _DURATION;
		private double? _RENEWAL_YEARS;
		private int? _DURATIONDAY;
		private double? _SECURITYDEPOSIT;
		private DateTime? _SECURITYDEPOSIT_STARTDATE;
		private DateTime? _SECURITYDEPOSIT_ENDDATE;
		private double? _SAFETYRISKMORTGAGE;
		private DateTime? _SAFETYRISKMORTGAGE_STARTDATE;
		private DateTime? _SAFETYRISKMORTGAGE_ENDDATE;
		/// <summary>
		/// ATTACHMENT_STATE, COMPACT_STATE and BUSINESS_TYPE are short?, so only values from -32768
		/// to 32767 fit in them.
		/// </summary>
		private short? _ATTACHMENT_STATE;
		private short? _COMPACT_STATE;
		private string _ORGANIZER_LINKMAN;
		private string _ORGANIZER;
		private int? _STAFF_ID;
		private string _STAFF_NAME;
		private DateTime? _OPERATE_DATE;
		private int? _FIRSTPART_ID;
		private int? _SECONDPART_ID;
		private int? _THREEPART_ID;
		private short? _BUSINESS_TYPE;
        private int? _SETTLEMENT_MODES;
        private int? _SETTLEMENT_CYCLE;
		private string _COMPACT_DESC;
		private int? _RELATE_COMPACT;
		#endregion
		#region Property
        /// <summary>
        /// No Name or Order is set on any DataMember, so each serialized element takes the
        /// property's own name and the serializer orders the members alphabetically; renaming a
        /// property changes the serialized form that the other side must match.
        /// </summary>
        [DataMember]
		public int? REGISTERCOMPACT_ID
		{
			// The setter compares before writing: for int? two nulls compare equal and null
			// differs from any number, so setting 5 over 5 or null over null skips the write,
			// while setting null over 5 stores null.
			set{
				if(_REGISTERCOMPACT_ID != value){
					_REGISTERCOMPACT_ID=value;
				}
			}
			get{
				return _REGISTERCOMPACT_ID;
			}
		}
		/// <summary>
		/// PROINSTCOMPACT_ID and REGISTERCOMPACT_HOSTID are plain values, and nothing here ties
		/// them to REGISTERCOMPACT_ID.
		/// </summary>
		[DataMember]
		public int? PROINSTCOMPACT_ID
		{
			set{
				if(_PROINSTCOMPACT_ID != value){
					_PROINSTCOMPACT_ID=value;
				}
			}
			get{
				return _PROINSTCOMPACT_ID;
			}
		}
		[DataMember]
		public int? REGISTERCOMPACT_HOSTID
		{
			set{
				if(_REGISTERCOMPACT_HOSTID != value){
					_REGISTERCOMPACT_HOSTID=value;
				}
			}
			get{
				return _REGISTERCOMPACT_HOSTID;
			}
		}
		[DataMember]
		public string SERVERPART_IDS
		{
			set{
				// String != compares contents ordinally, so assigning a different instance with
				// the same characters skips the write, while "A" over "a", or an empty string over
				// null, is stored.
				if(_SERVERPART_IDS != value){
					_SERVERPART_IDS=value;
				}
			}
			get{
				return _SERVERPART_IDS;
			}
		}
		[DataMember]
		public string SERVERPART_NAME
		{
			set{
				if(_SERVERPART_NAME != value){
					_SERVERPART_NAME=value;
				}
			}
			get{
				return _SERVERPART_NAME;
			}
		}
		[DataMember]
		public string SERVERPARTSHOP_IDS
		{
			set{
				if(_SERVERPARTSHOP_IDS != value){
					_SERVERPARTSHOP_IDS=value;
				}
			}
			get{
				return _SERVERPARTSHOP_IDS;
			}
		}
		[DataMember]
		public string SERVERPARTSHOP_NAME
		{
			set{
				if(_SERVERPARTSHOP_NAME != value){
					_SERVERPARTSHOP_NAME=value;
				}
			}
			get{
				return _SERVERPARTSHOP_NAME;
			}
		}
		[DataMember]
		public int? COMPACT_TYPE
		{
			set{
				if(_COMPACT_TYPE != value){
					_COMPACT_TYPE=value;
				}
			}
			get{
				return _COMPACT_TYPE;
			}
		}
		[DataMember]
		public int? COMPACT_DETAILS
		{
			set{
				if(_COMPACT_DETAILS != value){
					_COMPACT_DETAILS=value;
				}
			}
			get{
				return _COMPACT_DETAILS;
			}
		}
		[DataMember]
		public string COMPACT_NAME
		{
			set{
				if(_COMPACT_NAME != value){
					_COMPACT_NAME=value;
				}
			}
			get{
				return _COMPACT_NAME;
			}
		}
		[DataMember]
		public string COMPACT_CODE
		{
			set{
				if(_COMPACT_CODE != value){
					_COMPACT_CODE=value;
				}
			}
			get{
				return _COMPACT_CODE;
			}
		}
		[DataMember]
		public int? ORGANIZER_TEL
		{
			set{
				if(_ORGANIZER_TEL != value){
					_ORGANIZER_TEL=value;
				}
			}
			get{
				return _ORGANIZER_TEL;
			}
		}
		[DataMember]
		public string FIRSTPART_NAME
		{
			set{
				if(_FIRSTPART_NAME != value){
					_FIRSTPART_NAME=value;
				}
			}
			get{
				return _FIRSTPART_NAME;
			}
		}
		[DataMember]
		public string FIRSTPART_MOBILE
		{
			set{
				if(_FIRSTPART_MOBILE != value){
					_FIRSTPART_MOBILE=value;
				}
			}
			get{
				return _FIRSTPART_MOBILE;
			}
		}
		[DataMember]
		public string FIRSTPART_LINKMAN
		{
			set{
				if(_FIRSTPART_LINKMAN != value){
					_FIRSTPART_LINKMAN=value;
				}
			}
			get{
				return _FIRSTPART_LINKMAN;
			}
		}
		[DataMember]
		public string SECONDPART_NAME
		{
			set{
				if(_SECONDPART_NAME != value){
					_SECONDPART_NAME=value;
				}
			}
			get{
				return _SECONDPART_NAME;
			}
		}
		[DataMember]
		public string SECONDPART_MOBILE
		{
			set{
				if(_SECONDPART_MOBILE != value){
					_SECONDPART_MOBILE=value;
				}
			}
			get{
				return _SECONDPART_MOBILE;
			}
		}
		[DataMember]
		public string SECONDPART_LINKMAN
		{
			set{
				if(_SECONDPART_LINKMAN != value){
					_SECONDPART_LINKMAN=value;
				}
			}
			get{
				return _SECONDPART_LINKMAN;
			}
		}
		[DataMember]
		public string THREEPART_NAME
		{
			set{
				if(_THREEPART_NAME != value){
					_THREEPART_NAME=value;
				}
			}
			get{
				return _THREEPART_NAME;
			}
		}
		[DataMember]
		public string THREEPART_MOBILE
		{
			set{
				if(_THREEPART_MOBILE != value){
					_THREEPART_MOBILE=value;
				}
			}
			get{
				return _THREEPART_MOBILE;
			}
		}
		[DataMember]
		public string THREEPART_LINKMAN
		{
			set{
				if(_THREEPART_LINKMAN != value){
					_THREEPART_LINKMAN=value;
				}
			}
			get{
				return _THREEPART_LINKMAN;
			}
		}
		[DataMember]
		public DateTime? COMPACT_STARTDATE
		{
			set{
				// DateTime? equality compares only ticks and ignores Kind, so a value with the
				// same ticks but a different Kind counts as equal, and the stored value keeps its
				// original Kind.
				if(_COMPACT_STARTDATE != value){
					_COMPACT_STARTDATE=value;
				}
			}
			get{
				return _COMPACT_STARTDATE;
			}
		}
		[DataMember]
		public DateTime? COMPACT_ENDDATE
		{
			set{
				if(_COMPACT_ENDDATE != value){
					_COMPACT_ENDDATE=value;
				}
			}
			get{
				return _COMPACT_ENDDATE;
			}
		}
		[DataMember]
		public double? COMPACT_AMOUNT
		{
			set{
				if(_COMPACT_AMOUNT != value){
					_COMPACT_AMOUNT=value;
				}
			}
			get{
				return _COMPACT_AMOUNT;
			}
		}
		[DataMember]
		public DateTime? COMPACT_ACCOUNTDATE
		{
			set{
				if(_COMPACT_ACCOUNTDATE != value){
					_COMPACT_ACCOUNTDATE=value;
				}
			}
			get{
				return _COMPACT_ACCOUNTDATE;
			}
		}
		[DataMember]
		public double? DURATION
		{
			set{
				// For double?, NaN never equals itself, so assigning NaN always writes; 0.0 and
				// -0.0 compare equal, so writing one over the other leaves the first in place.
				if(_DURATION != value){
					_DURATION=value;
				}
			}
			get{
				return _DURATION;
			}
		}
		[DataMember]
		public double? RENEWAL_YEARS
		{
			set{
				if(_RENEWAL_YEARS != value){
					_RENEWAL_YEARS=value;
				}
			}
			get{
				return _RENEWAL_YEARS;
			}
		}
		[DataMember]
		public int? DURATIONDAY
		{
			set{
				// Being int?, it accepts a double only through an explicit cast, which truncates
				// toward zero, so 2.9 becomes 2.
				if(_DURATIONDAY != value){
					_DURATIONDAY=value;
				}
			}
			get{
				return _DURATIONDAY;
			}
		}
		[DataMember]
		public double? SECURITYDEPOSIT
		{
			set{
				if(_SECURITYDEPOSIT != value){
					_SECURITYDEPOSIT=value;
				}
			}
			get{
				return _SECURITYDEPOSIT;
			}
		}
		[DataMember]
		public DateTime? SECURITYDEPOSIT_STARTDATE
		{
			set{
				if(_SECURITYDEPOSIT_STARTDATE != value){
					_SECURITYDEPOSIT_STARTDATE=value;
				}
			}
			get{
				return _SECURITYDEPOSIT_STARTDATE;
			}
		}
		[DataMember]
		public DateTime? SECURITYDEPOSIT_ENDDATE
		{
			set{
				if(_SECURITYDEPOSIT_ENDDATE != value){
					_SECURITYDEPOSIT_ENDDATE=value;
				}
			}
			get{
				return _SECURITYDEPOSIT_ENDDATE;
			}
		}
		[DataMember]
		public double? SAFETYRISKMORTGAGE
		{
			set{
				if(_SAFETYRISKMORTGAGE != value){
					_SAFETYRISKMORTGAGE=value;
				}
			}
			get{
				return _SAFETYRISKMORTGAGE;
			}
		}
		[DataMember]
		public DateTime? SAFETYRISKMORTGAGE_STARTDATE
		{
			set{
				if(_SAFETYRISKMORTGAGE_STARTDATE != value){
					_SAFETYRISKMORTGAGE_STARTDATE=value;
				}
			}
			get{
				return _SAFETYRISKMORTGAGE_STARTDATE;
			}
		}
		[DataMember]
		public DateTime? SAFETYRISKMORTGAGE_ENDDATE
		{
			set{
				if(_SAFETYRISKMORTGAGE_ENDDATE != value){
					_SAFETYRISKMORTGAGE_ENDDATE=value;
				}
			}
			get{
				return _SAFETYRISKMORTGAGE_ENDDATE;
			}
		}
		[DataMember]
		public short? ATTACHMENT_STATE
		{
			set{
				// A comparison on short? widens both sides to int and keeps the same null rules as
				// the int? setters above.
				if(_ATTACHMENT_STATE != value){
					_ATTACHMENT_STATE=value;
				}
			}
			get{
				return _ATTACHMENT_STATE;
			}
		}
		[DataMember]
		public short? COMPACT_STATE
		{
			set{
				if(_COMPACT_STATE != value){
					_COMPACT_STATE=value;
				}
			}
			get{
				return _COMPACT_STATE;
			}
		}
		[DataMember]
		public string ORGANIZER_LINKMAN
		{
			set{
				if(_ORGANIZER_LINKMAN != value){
					_ORGANIZER_LINKMAN=value;
				}
			}
			get{
				return _ORGANIZER_LINKMAN;
			}
		}
		[DataMember]
		public string ORGANIZER
		{
			set{
				if(_ORGANIZER != value){
					_ORGANIZER=value;
				}
			}
			get{
				return _ORGANIZER;
			}
		}
		[DataMember]
		public int? STAFF_ID
		{
			set{
				if(_STAFF_ID != value){
					_STAFF_ID=value;
				}
			}
			get{
				return _STAFF_ID;
			}
		}
		[DataMember]
		public string STAFF_NAME
		{
			set{
				if(_STAFF_NAME != value){
					_STAFF_NAME=value;
				}
			}
			get{
				return _STAFF_NAME;
			}
		}
		[DataMember]
		public DateTime? OPERATE_DATE
		{
			set{
				if(_OPERATE_DATE != value){
					_OPERATE_DATE=value;
				}
			}
			get{
				return _OPERATE_DATE;
			}
		}
		/// <summary>
		/// The three *_ID properties are independent of the matching *_NAME, *_MOBILE and *_LINKMAN
		/// properties, so setting one updates none of the others.
		/// </summary>
		[DataMember]
		public int? FIRSTPART_ID
		{
			set{
				if(_FIRSTPART_ID != value){
					_FIRSTPART_ID=value;
				}
			}
			get{
				return _FIRSTPART_ID;
			}
		}
		[DataMember]
		public int? SECONDPART_ID
		{
			set{
				if(_SECONDPART_ID != value){
					_SECONDPART_ID=value;
				}
			}
			get{
				return _SECONDPART_ID;
			}
		}
		[DataMember]
		public int? THREEPART_ID
		{
			set{
				if(_THREEPART_ID != value){
					_THREEPART_ID=value;
				}
			}
			get{
				return _THREEPART_ID;
			}
		}
		[DataMember]
		public short? BUSINESS_TYPE
		{
			set{
				if(_BUSINESS_TYPE != value){
					_BUSINESS_TYPE=value;
				}
			}
			get{
				return _BUSINESS_TYPE;
			}
		}
        /// <summary>
        /// SETTLEMENT_MODES and SETTLEMENT_CYCLE put get before set, which does not change
        /// behavior; they keep the same compare-then-write rule.
        /// </summary>
        [DataMember]
        public int? SETTLEMENT_MODES
        {
            get { return _SETTLEMENT_MODES; }
            set
            {
                if (_SETTLEMENT_MODES != value)
                {
                    _SETTLEMENT_MODES = value;
                }
            }
        }
        [DataMember]
        public int? SETTLEMENT_CYCLE
        {
            get { return _SETTLEMENT_CYCLE; }
            set
            {
                if (_SETTLEMENT_CYCLE != value)
                {
                    _SETTLEMENT_CYCLE = value;
                }
            }
        }
		[DataMember]
		public string COMPACT_DESC
		{
			set{
				if(_COMPACT_DESC != value){
					_COMPACT_DESC=value;
				}
			}
			get{
				return _COMPACT_DESC;
			}
		}
		/// <summary>
		/// RELATE_COMPACT holds only an int?, and nothing here resolves it or checks it against
		/// REGISTERCOMPACT_ID or any other record.
		/// </summary>
		[DataMember]
		public int? RELATE_COMPACT
		{
			set{
				if(_RELATE_COMPACT != value){
					_RELATE_COMPACT=value;
				}
			}
			get{
				return _RELATE_COMPACT;
			}
		}
		/// <summary>
		/// This field is declared among the properties rather than in the Model region, but it
		/// behaves like the other backing fields and starts null, so LogList returns null until a
		/// list is assigned.
		/// </summary>
		private List<BUSINESSLOGModel> _LogList;
		/// <summary>
		/// For LogList to serialize, BUSINESSLOGModel must itself be serializable by the
		/// data-contract serializer; a null list is written as null and an empty one as an empty
		/// collection.
		/// </summary>
		[DataMember]
		public List<BUSINESSLOGModel> LogList
		{
			set{
				// List != compares references: the same instance skips the write, and any other
				// list, even one with equal items, replaces it; the list is stored rather than
				// copied, so later changes made through the caller's reference show up here.
				if(_LogList != value){
					_LogList=value;
				}
			}
			get{
				return _LogList;
			}
		}
		#endregion Property
	}
}
