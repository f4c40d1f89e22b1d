/*
 * Holds fourteen scalar values plus one nested object for DataContractSerializer. Each scalar sits
 * behind a [DataMember] property that writes its backing field only when the new value differs
 * under !=. The nested appletMenuModel is an auto-property with no such check, and serializing a
 * MODULEModel writes whatever object it references into the same payload. MODULETYPEModel in this
 * namespace holds instances wrapped in NestingModel inside its ModuleList, so this type is also
 * serialized as part of that larger tree.
 */
using System; 
using System.Runtime.Serialization; 
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// The contract name and namespace come from the class name and CLR namespace, so renaming them
    /// changes the serialized contract.
    /// </summary>
    [DataContract]
    public  class MODULEModel
    {
		#region Model
		private int? _MODULE_ID;
		private int? _MODULETYPE_ID;
		/// <summary>
		/// MODULE_PGUID and MODULE_GUID are plain strings, and nothing here checks their format or
		/// that they differ.
		/// </summary>
		private string _MODULE_PGUID;
		private string _MODULE_NAME;
		private string _MODULE_CODE;
		private int? _MODULE_INDEX;
		/// <summary>
		/// Int16? allows only -32768..32767, and an unchecked cast from int wraps, turning
		/// (short)40000 into -25536.
		/// </summary>
		private Int16? _MODULE_STATE;
		private string _MODULE_URL;
		private string _MODULE_GUID;
		private DateTime? _ADDTIME;
		private int? _STAFF_ID;
		private string _STAFF_NAME;
		private DateTime? _OPERATE_DATE;
		private string _MODULE_DESC;
        [DataMember]
        public int? MODULE_ID
        {
            set {
                // The lifted comparison skips null over null but stores null over any number, so
                // assigning null clears the ID.
                if (_MODULE_ID != value)
                {
                    _MODULE_ID = value;
                    
                }
            }
            get{return _MODULE_ID;}
        }
        [DataMember]
        public int? MODULETYPE_ID
        {
            set {
                if (_MODULETYPE_ID != value)
                {
                    _MODULETYPE_ID = value;
                    
                }
            }
            get{return _MODULETYPE_ID;}
        }
        [DataMember]
        public string MODULE_PGUID
        {
            set {
                if (_MODULE_PGUID != value)
                {
                    _MODULE_PGUID = value;
                    
                }
            }
            get{return _MODULE_PGUID;}
        }
        [DataMember]
        public string MODULE_NAME
        {
            set {
                if (_MODULE_NAME != value)
                {
                    _MODULE_NAME = value;
                    
                }
            }
            get{return _MODULE_NAME;}
        }
        [DataMember]
        public string MODULE_CODE
        {
            set {
                if (_MODULE_CODE != value)
                {
                    _MODULE_CODE = value;
                    
                }
            }
            get{return _MODULE_CODE;}
        }
        [DataMember]
        public int? MODULE_INDEX
        {
            set {
                if (_MODULE_INDEX != value)
                {
                    _MODULE_INDEX = value;
                    
                }
            }
            get{return _MODULE_INDEX;}
        }
        [DataMember]
        public Int16? MODULE_STATE
        {
            set {
                if (_MODULE_STATE != value)
                {
                    _MODULE_STATE = value;
                    
                }
            }
            get{return _MODULE_STATE;}
        }
        [DataMember]
        public string MODULE_URL
        {
            set {
                if (_MODULE_URL != value)
                {
                    _MODULE_URL = value;
                    
                }
            }
            get{return _MODULE_URL;}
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
                // DateTime equality ignores Kind, so a value equal in ticks but tagged with
                // another Kind is not stored.
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                    
                }
            }
            get{return _OPERATE_DATE;}
        }
        [DataMember]
        public string MODULE_DESC
        {
            set {
                if (_MODULE_DESC != value)
                {
                    _MODULE_DESC = value;
                    
                }
            }
            get{return _MODULE_DESC;}
        }

        /// <summary>
        /// Unlike the members above, this auto-property stores every assignment. It starts null and
        /// serializes as a nil element until set, and once set the referenced object is written out
        /// with this one.
        /// </summary>
        [DataMember]
        //所属小程序菜单
        public APPLETMENUModel appletMenuModel { get; set; }
        #endregion Model
    }
}
