/*
 * Serializes one record of sixteen values through [DataMember] properties, each setter assigning
 * its backing field only when the incoming value differs under !=. Several members come in pairs
 * of an int beside a string (Operation_Type with OPERATION_TYPE_TEXT, PROVINCE_CODE with
 * PROVINCE_NAME, WECHATAPPSIGN_ID with WECHATAPP_APPID). The class keeps no link within a pair, so
 * each member must be set on its own. No member sets Order, so members are written alphabetically
 * by name.
 */
using System; 
using System.Runtime.Serialization; 
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// The contract name and namespace default to the class name and CLR namespace, so renaming
    /// either changes the serialized contract.
    /// </summary>
    [DataContract]
    public  class MODULECONFIGModel
    {
		#region Model
		/// <summary>
		/// Every field starts null, and a payload that omits a member leaves it null because
		/// IsRequired is left false.
		/// </summary>
		private int? _MODULECONFIG_ID;
		private int? _MODULE_ID;
		private string _MODULE_GUID;
		/// <summary>
		/// Data member names are case-sensitive, so Operation_Type and OPERATION_TYPE_TEXT are
		/// separate members, and a payload that spells it OPERATION_TYPE leaves this field null.
		/// </summary>
		private int? _Operation_Type;
		private string _OPERATION_TYPE_TEXT;
		private int? _PROVINCE_CODE;
		private string _PROVINCE_NAME;
		private int? _WECHATAPPSIGN_ID;
		private string _WECHATAPP_APPID;
		/// <summary>
		/// DOMAIN and PAGEPATH are stored exactly as given, with no trimming or joining, so any
		/// caller that combines them chooses the separator.
		/// </summary>
		private string _DOMAIN;
		private string _PAGEPATH;
		private DateTime? _ADDTIME;
		private int? _STAFF_ID;
		private string _STAFF_NAME;
		private DateTime? _OPERATE_DATE;
		private string _MODULECONFIG_DESC;
        [DataMember]
        public int? MODULECONFIG_ID
        {
            set {
                // For int?, null against null counts as equal and is skipped, while null against 7
                // differs and is stored, so assigning null clears the field.
                if (_MODULECONFIG_ID != value)
                {
                    _MODULECONFIG_ID = value;
                    
                }
            }
            get{return _MODULECONFIG_ID;}
        }
        [DataMember]
        public int? MODULE_ID
        {
            set {
                if (_MODULE_ID != value)
                {
                    _MODULE_ID = value;
                    
                }
            }
            get{return _MODULE_ID;}
        }
        [DataMember]
        public string MODULE_GUID
        {
            set {
                if (_MODULE_GUID != value)
                {
                    _MODULE_GUID = value;
                    
                }
            }
            get{return _MODULE_GUID;}
        }
        [DataMember]
        public int? Operation_Type
        {
            set {
                if (_Operation_Type != value)
                {
                    _Operation_Type = value;
                    
                }
            }
            get{return _Operation_Type;}
        }
        [DataMember]
        public string OPERATION_TYPE_TEXT
        {
            set {
                if (_OPERATION_TYPE_TEXT != value)
                {
                    _OPERATION_TYPE_TEXT = value;
                    
                }
            }
            get{return _OPERATION_TYPE_TEXT;}
        }
        [DataMember]
        public int? PROVINCE_CODE
        {
            set {
                if (_PROVINCE_CODE != value)
                {
                    _PROVINCE_CODE = value;
                    
                }
            }
            get{return _PROVINCE_CODE;}
        }
        [DataMember]
        public string PROVINCE_NAME
        {
            set {
                if (_PROVINCE_NAME != value)
                {
                    _PROVINCE_NAME = value;
                    
                }
            }
            get{return _PROVINCE_NAME;}
        }
        [DataMember]
        public int? WECHATAPPSIGN_ID
        {
            set {
                if (_WECHATAPPSIGN_ID != value)
                {
                    _WECHATAPPSIGN_ID = value;
                    
                }
            }
            get{return _WECHATAPPSIGN_ID;}
        }
        /// <summary>
        /// String != is an ordinal, case-sensitive content comparison, so a value differing only in
        /// letter case replaces the stored one.
        /// </summary>
        [DataMember]
        public string WECHATAPP_APPID
        {
            set {
                if (_WECHATAPP_APPID != value)
                {
                    _WECHATAPP_APPID = value;
                    
                }
            }
            get{return _WECHATAPP_APPID;}
        }
        [DataMember]
        public string DOMAIN
        {
            set {
                if (_DOMAIN != value)
                {
                    _DOMAIN = value;
                    
                }
            }
            get{return _DOMAIN;}
        }
        [DataMember]
        public string PAGEPATH
        {
            set {
                if (_PAGEPATH != value)
                {
                    _PAGEPATH = value;
                    
                }
            }
            get{return _PAGEPATH;}
        }
        /// <summary>
        /// DateTime equality ignores Kind, so assigning a value with the same ticks but another
        /// Kind is skipped and the stored Kind is kept.
        /// </summary>
        [DataMember]
        public DateTime? ADDTIME
        {
            set {
                if (_ADDTIME != value)
                {
                    _ADDTIME = value;
                    
                }
            }
            get{return _ADDTIME;}
        }
        [DataMember]
        public int? STAFF_ID
        {
            set {
                if (_STAFF_ID != value)
                {
                    _STAFF_ID = value;
                    
                }
            }
            get{return _STAFF_ID;}
        }
        [DataMember]
        public string STAFF_NAME
        {
            set {
                if (_STAFF_NAME != value)
                {
                    _STAFF_NAME = value;
                    
                }
            }
            get{return _STAFF_NAME;}
        }
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            set {
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                    
                }
            }
            get{return _OPERATE_DATE;}
        }
        [DataMember]
        public string MODULECONFIG_DESC
        {
            set {
                if (_MODULECONFIG_DESC != value)
                {
                    _MODULECONFIG_DESC = value;
                    
                }
            }
            get{return _MODULECONFIG_DESC;}
        }
		#endregion Model
    }
}
