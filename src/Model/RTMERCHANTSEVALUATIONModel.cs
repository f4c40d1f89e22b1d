/*
 * Holds one RTMERCHANTSEVALUATION record as nullable, data-contract-serialized properties, pairing
 * several numeric IDs with name strings. It does not inherit from the other models, so its
 * USER_ID, STAFF_ID and PROVINCE_CODE are its own fields. Each setter compares the incoming value
 * with the stored one and assigns only on difference, with no other effect. No method links one
 * member to another.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
        /// <summary>
    /// RTMERCHANTSEVALUATION数据实体对象
    /// </summary>
    [DataContract]
    public class RTMERCHANTSEVALUATIONModel
    {  
        /// <summary>
        /// A missing member in serialized input leaves this property null, since it is not marked
        /// IsRequired and no initialiser runs during deserialization.
        /// </summary>
        private Int32? _RTMERCHANTSEVALUATION_ID;
		[DataMember]
		public Int32? RTMERCHANTSEVALUATION_ID 
		{
			get{ return _RTMERCHANTSEVALUATION_ID; }
			set{ 
                if(_RTMERCHANTSEVALUATION_ID != value) { 
                    _RTMERCHANTSEVALUATION_ID = value; 
                } 
            }
		}
		
        /// <summary>
        /// Int32? lets a type of 0 be told apart from an unset type. Setting 0 on a new object
        /// compares null != 0 and stores it.
        /// </summary>
        private Int32? _RTMERCHANTSEVALUATION_TYPE;
		[DataMember]
		public Int32? RTMERCHANTSEVALUATION_TYPE 
		{
			get{ return _RTMERCHANTSEVALUATION_TYPE; }
			set{ 
                if(_RTMERCHANTSEVALUATION_TYPE != value) { 
                    _RTMERCHANTSEVALUATION_TYPE = value; 
                } 
            }
		}
		
        private Int32? _SERVERPART_ID;
		[DataMember]
		public Int32? SERVERPART_ID 
		{
			get{ return _SERVERPART_ID; }
			set{ 
                if(_SERVERPART_ID != value) { 
                    _SERVERPART_ID = value; 
                } 
            }
		}
		
        /// <summary>
        /// Kept apart from the numeric SERVERPART_ID. Either can be set without the other, and
        /// nothing here parses or checks this string.
        /// </summary>
        private String _SERVERPART_IDS;
		[DataMember]
		public String SERVERPART_IDS 
		{
			get{ return _SERVERPART_IDS; }
			set{ 
                if(_SERVERPART_IDS != value) { 
                    _SERVERPART_IDS = value; 
                } 
            }
		}
		
        private String _SERVERPART_NAME;
		[DataMember]
		public String SERVERPART_NAME 
		{
			get{ return _SERVERPART_NAME; }
			set{ 
                if(_SERVERPART_NAME != value) { 
                    _SERVERPART_NAME = value; 
                } 
            }
		}
		
        private Int32? _SERVERPARTSHOP_ID;
		[DataMember]
		public Int32? SERVERPARTSHOP_ID 
		{
			get{ return _SERVERPARTSHOP_ID; }
			set{ 
                if(_SERVERPARTSHOP_ID != value) { 
                    _SERVERPARTSHOP_ID = value; 
                } 
            }
		}
		
        private String _SHOPNAME;
		[DataMember]
		public String SHOPNAME 
		{
			get{ return _SHOPNAME; }
			set{ 
                if(_SHOPNAME != value) { 
                    _SHOPNAME = value; 
                } 
            }
		}
		
        /// <summary>
        /// USER_ID, USER_NAME and USER_PASSPORT are independent fields, so assigning an ID does not
        /// fill or clear the matching strings.
        /// </summary>
        private Int32? _USER_ID;
		[DataMember]
		public Int32? USER_ID 
		{
			get{ return _USER_ID; }
			set{ 
                if(_USER_ID != value) { 
                    _USER_ID = value; 
                } 
            }
		}
		
        private String _USER_NAME;
		[DataMember]
		public String USER_NAME 
		{
			get{ return _USER_NAME; }
			set{ 
                if(_USER_NAME != value) { 
                    _USER_NAME = value; 
                } 
            }
		}
		
        private String _USER_PASSPORT;
		[DataMember]
		public String USER_PASSPORT 
		{
			get{ return _USER_PASSPORT; }
			set{ 
                if(_USER_PASSPORT != value) { 
                    _USER_PASSPORT = value; 
                } 
            }
		}
		
        private Int32? _PROVINCE_CODE;
		[DataMember]
		public Int32? PROVINCE_CODE 
		{
			get{ return _PROVINCE_CODE; }
			set{ 
                if(_PROVINCE_CODE != value) { 
                    _PROVINCE_CODE = value; 
                } 
            }
		}
		
        /// <summary>
        /// COOPMERCHANTS_ID and COOPMERCHANTS_NAME follow the same pattern: each is set on its own,
        /// with no lookup or consistency check between them.
        /// </summary>
        private Int32? _COOPMERCHANTS_ID;
		[DataMember]
		public Int32? COOPMERCHANTS_ID 
		{
			get{ return _COOPMERCHANTS_ID; }
			set{ 
                if(_COOPMERCHANTS_ID != value) { 
                    _COOPMERCHANTS_ID = value; 
                } 
            }
		}
		
        private String _COOPMERCHANTS_NAME;
		[DataMember]
		public String COOPMERCHANTS_NAME 
		{
			get{ return _COOPMERCHANTS_NAME; }
			set{ 
                if(_COOPMERCHANTS_NAME != value) { 
                    _COOPMERCHANTS_NAME = value; 
                } 
            }
		}
		
        /// <summary>
        /// Any Int32 or null is stored. No range is enforced here, so negative and zero values pass
        /// unchanged.
        /// </summary>
        private Int32? _RTMERCHANTSEVALUATION_VALUE;
		[DataMember]
		public Int32? RTMERCHANTSEVALUATION_VALUE 
		{
			get{ return _RTMERCHANTSEVALUATION_VALUE; }
			set{ 
                if(_RTMERCHANTSEVALUATION_VALUE != value) { 
                    _RTMERCHANTSEVALUATION_VALUE = value; 
                } 
            }
		}
		
        private Int32? _STAFF_ID;
		[DataMember]
		public Int32? STAFF_ID 
		{
			get{ return _STAFF_ID; }
			set{ 
                if(_STAFF_ID != value) { 
                    _STAFF_ID = value; 
                } 
            }
		}
		
        private String _STAFF_NAME;
		[DataMember]
		public String STAFF_NAME 
		{
			get{ return _STAFF_NAME; }
			set{ 
                if(_STAFF_NAME != value) { 
                    _STAFF_NAME = value; 
                } 
            }
		}
		
        /// <summary>
        /// DateTime comparison looks only at ticks. An assignment with equal ticks but a different
        /// Kind is skipped, leaving the stored Kind as before.
        /// </summary>
        private DateTime? _OPERATE_DATE;
		[DataMember]
		public DateTime? OPERATE_DATE 
		{
			get{ return _OPERATE_DATE; }
			set{ 
                if(_OPERATE_DATE != value) { 
                    _OPERATE_DATE = value; 
                } 
            }
		}
		
        /// <summary>
        /// String inequality is by value, so an equal description from another instance is not
        /// stored; null and empty strings are stored like any other value.
        /// </summary>
        private String _RTMERCHANTSEVALUATION_DESC;
		[DataMember]
		public String RTMERCHANTSEVALUATION_DESC 
		{
			get{ return _RTMERCHANTSEVALUATION_DESC; }
			set{ 
                if(_RTMERCHANTSEVALUATION_DESC != value) { 
                    _RTMERCHANTSEVALUATION_DESC = value; 
                } 
            }
		}
		
    }
}
