/*
 * Holds one record's values for DataContractSerializer: thirteen nullable or string fields, each
 * exposed through a [DataMember] property so the serializer can read and write it. Each setter
 * stores the incoming value only when it differs from the current one under the type's !=
 * operator, and no event or other member reacts to the change. No member sets Order, so the
 * serializer writes them alphabetically by name rather than in declaration order, putting ADDTIME
 * ahead of APPMANAGE_ID.
 */
using System; 
using System.Runtime.Serialization; 
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// With no Name or Namespace given, the contract takes the class name and a namespace derived
    /// from the CLR namespace, so renaming either changes what serialized peers must match.
    /// </summary>
    [DataContract]
    public  class APPMANAGEModel
    {
		#region Model
		/// <summary>
		/// Every field starts as null, and since DataMember is on the properties with IsRequired
		/// left false, a payload that omits a member leaves its field null.
		/// </summary>
		private int? _APPMANAGE_ID;
		private string _APP_NAME;
		private string _APPGUID;
		private string _BUNDLE_ID;
		private string _BUNDLE_TESTID;
		private string _UNIVERSAL_LINK;
		private string _ANDROID_APPSIGN;
		private string _ANDROID_PACKAGENAME;
		private DateTime? _ADDTIME;
		private int? _STAFF_ID;
		private string _STAFF_NAME;
		private DateTime? _OPERATE_DATE;
		private string _APPMANAGE_DESC;
        /// <summary>
        /// The lifted != treats two nulls as equal and null against any number as different, so
        /// assigning null over 5 clears the field while null over null changes nothing.
        /// </summary>
        [DataMember]
        public int? APPMANAGE_ID
        {
            set {
                if (_APPMANAGE_ID != value)
                {
                    _APPMANAGE_ID = value;
                    
                }
            }
            get{return _APPMANAGE_ID;}
        }
        [DataMember]
        public string APP_NAME
        {
            set {
                if (_APP_NAME != value)
                {
                    _APP_NAME = value;
                    
                }
            }
            get{return _APP_NAME;}
        }
        /// <summary>
        /// String != compares contents ordinally and case-sensitively, so "abc" over "ABC" is
        /// stored, while an equal string held in another instance leaves the old instance in place.
        /// </summary>
        [DataMember]
        public string APPGUID
        {
            set {
                if (_APPGUID != value)
                {
                    _APPGUID = value;
                    
                }
            }
            get{return _APPGUID;}
        }
        [DataMember]
        public string BUNDLE_ID
        {
            set {
                if (_BUNDLE_ID != value)
                {
                    _BUNDLE_ID = value;
                    
                }
            }
            get{return _BUNDLE_ID;}
        }
        [DataMember]
        public string BUNDLE_TESTID
        {
            set {
                if (_BUNDLE_TESTID != value)
                {
                    _BUNDLE_TESTID = value;
                    
                }
            }
            get{return _BUNDLE_TESTID;}
        }
        [DataMember]
        public string UNIVERSAL_LINK
        {
            set {
                if (_UNIVERSAL_LINK != value)
                {
                    _UNIVERSAL_LINK = value;
                    
                }
            }
            get{return _UNIVERSAL_LINK;}
        }
        [DataMember]
        public string ANDROID_APPSIGN
        {
            set {
                if (_ANDROID_APPSIGN != value)
                {
                    _ANDROID_APPSIGN = value;
                    
                }
            }
            get{return _ANDROID_APPSIGN;}
        }
        [DataMember]
        public string ANDROID_PACKAGENAME
        {
            set {
                if (_ANDROID_PACKAGENAME != value)
                {
                    _ANDROID_PACKAGENAME = value;
                    
                }
            }
            get{return _ANDROID_PACKAGENAME;}
        }
        /// <summary>
        /// DateTime equality compares ticks and ignores Kind, so a UTC value with the same ticks as
        /// a stored local one is skipped and the stored Kind survives.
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
        /// <summary>
        /// No member fills OPERATE_DATE, STAFF_ID or STAFF_NAME when another one changes; callers
        /// set them explicitly.
        /// </summary>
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
        public string APPMANAGE_DESC
        {
            set {
                if (_APPMANAGE_DESC != value)
                {
                    _APPMANAGE_DESC = value;
                    
                }
            }
            get{return _APPMANAGE_DESC;}
        }
		#endregion Model
    }
}
