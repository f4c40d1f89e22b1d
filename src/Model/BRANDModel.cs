/*
 * Holds one brand record as a serializable data object: private backing fields, each exposed
 * through a [DataMember] property whose getter returns the field and whose setter writes it only
 * when the new value differs. It also has four auto-properties for merchant data and a list of
 * related records. No member reads or combines the values, so there is no call order and no shared
 * state beyond each instance's own fields. Under the class's [DataContract], only members marked
 * [DataMember] are serialized; the backing fields themselves are not.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// No Name or Namespace is given, so the contract name comes from the class name and the
    /// contract namespace from the CLR namespace. Renaming or moving the class changes what the
    /// serializer reads and writes. DataContractSerializer writes members that have no Order value
    /// in alphabetical order, not declaration order.
    /// </summary>
    [DataContract]
    public class BRANDModel
    {
        /// <summary>
        /// Every numeric, short and date value is nullable, so a new instance holds null in all of
        /// them rather than zero, and "absent" stays distinct from 0.
        /// </summary>
        private Nullable<int> _BRAND_ID;
        private Nullable<int> _BRAND_PID;
        private Nullable<int> _BRAND_INDEX;
        private string _BRAND_NAME;
        private Nullable<int> _BRAND_CATEGORY;
        private Nullable<int> _BRAND_INDUSTRY;
        private string _BUSINESSTRADE_NAME;
        private Nullable<int> _BRAND_TYPE;
        private string _BRAND_INTRO;
        /// <summary>
        /// short is narrower than the int fields around it: only -32768 to 32767 fit, and an int
        /// value must be explicitly cast to be assigned. The same holds for MANAGE_TYPE below.
        /// </summary>
        private Nullable<short> _BRAND_STATE;
        private Nullable<int> _WECHATAPPSIGN_ID;
        private string _WECHATAPPSIGN_NAME;
        private string _WECHATAPP_APPID;
        private Nullable<int> _OWNERUNIT_ID;
        private string _OWNERUNIT_NAME;
        private Nullable<int> _PROVINCE_CODE;
        private Nullable<int> _STAFF_ID;
        private string _STAFF_NAME;
        private Nullable<DateTime> _OPERATE_DATE;
        private string _BRAND_DESC;
        private Nullable<short> _MANAGE_TYPE;
        /// <summary>
        /// The commission ratio is kept as text; nothing in this class parses, validates or
        /// range-checks it.
        /// </summary>
        private string _COMMISSION_RATIO;        
        /// <summary>
        /// Each identifier set is held as a single string. The class never splits or checks it, so
        /// any separator format belongs to the code that builds or reads it.
        /// </summary>
        private string _SPREGIONTYPE_IDS;
        private string _SERVERPART_IDS;             

        /// <summary>
        /// No Name is set on DataMember, so the wire name is the property name itself; renaming
        /// BRAND_ID changes the serialized element name.
        /// </summary>
        [DataMember]
        public Nullable<int> BRAND_ID
        {
            get
            {
                return this._BRAND_ID;
            }
            // The guard uses lifted Nullable comparison: null != null is false and 5 != 5 is
            // false, so assigning the current value, including null, skips the write. The setter
            // has no other side effect, so the outcome equals a plain assignment. Every guarded
            // setter below follows this pattern.
            set
            {
                if ((this._BRAND_ID != value))
                {
                    this._BRAND_ID = value;
                }
            }
        }
        [DataMember]
        public Nullable<int> BRAND_PID
        {
            get
            {
                return this._BRAND_PID;
            }
            set
            {
                if ((this._BRAND_PID != value))
                {
                    this._BRAND_PID = value;
                }
            }
        }
        [DataMember]
        public Nullable<int> BRAND_INDEX
        {
            get
            {
                return this._BRAND_INDEX;
            }
            set
            {
                if ((this._BRAND_INDEX != value))
                {
                    this._BRAND_INDEX = value;
                }
            }
        }
        [DataMember]
        public string BRAND_NAME
        {
            get
            {
                return this._BRAND_NAME;
            }
            // For strings, != compares content, not reference. If BRAND_NAME holds "A" and a
            // different string instance with the text "A" is assigned, the existing instance is
            // kept. Only different text, or null against non-null, replaces it.
            set
            {
                if ((this._BRAND_NAME != value))
                {
                    this._BRAND_NAME = value;
                }
            }
        }
        [DataMember]
        public Nullable<int> BRAND_CATEGORY
        {
            get
            {
                return this._BRAND_CATEGORY;
            }
            set
            {
                if ((this._BRAND_CATEGORY != value))
                {
                    this._BRAND_CATEGORY = value;
                }
            }
        }
        [DataMember]
        public Nullable<int> BRAND_INDUSTRY
        {
            get
            {
                return this._BRAND_INDUSTRY;
            }
            set
            {
                if ((this._BRAND_INDUSTRY != value))
                {
                    this._BRAND_INDUSTRY = value;
                }
            }
        }
        [DataMember]
        public string BUSINESSTRADE_NAME
        {
            get
            {
                return this._BUSINESSTRADE_NAME;
            }
            set
            {
                if ((this._BUSINESSTRADE_NAME != value))
                {
                    this._BUSINESSTRADE_NAME = value;
                }
            }
        }
        [DataMember]
        public Nullable<int> BRAND_TYPE
        {
            get
            {
                return this._BRAND_TYPE;
            }
            set
            {
                if ((this._BRAND_TYPE != value))
                {
                    this._BRAND_TYPE = value;
                }
            }
        }
        [DataMember]
        public string BRAND_INTRO
        {
            get
            {
                return this._BRAND_INTRO;
            }
            set
            {
                if ((this._BRAND_INTRO != value))
                {
                    this._BRAND_INTRO = value;
                }
            }
        }
        [DataMember]
        public Nullable<short> BRAND_STATE
        {
            get
            {
                return this._BRAND_STATE;
            }
            set
            {
                if ((this._BRAND_STATE != value))
                {
                    this._BRAND_STATE = value;
                }
            }
        }
        [DataMember]
        public Nullable<int> WECHATAPPSIGN_ID
        {
            get
            {
                return this._WECHATAPPSIGN_ID;
            }
            set
            {
                if ((this._WECHATAPPSIGN_ID != value))
                {
                    this._WECHATAPPSIGN_ID = value;
                }
            }
        }
        [DataMember]
        public string WECHATAPPSIGN_NAME
        {
            get
            {
                return this._WECHATAPPSIGN_NAME;
            }
            set
            {
                if ((this._WECHATAPPSIGN_NAME != value))
                {
                    this._WECHATAPPSIGN_NAME = value;
                }
            }
        }
        [DataMember]
        public string WECHATAPP_APPID
        {
            get
            {
                return this._WECHATAPP_APPID;
            }
            set
            {
                if ((this._WECHATAPP_APPID != value))
                {
                    this._WECHATAPP_APPID = value;
                }
            }
        }
        /// <summary>
        /// The owner unit id and name are stored independently; setting OWNERUNIT_ID never updates
        /// OWNERUNIT_NAME, and the same holds for STAFF_ID and STAFF_NAME.
        /// </summary>
        [DataMember]
        public Nullable<int> OWNERUNIT_ID
        {
            get
            {
                return this._OWNERUNIT_ID;
            }
            set
            {
                if ((this._OWNERUNIT_ID != value))
                {
                    this._OWNERUNIT_ID = value;
                }
            }
        }
        [DataMember]
        public string OWNERUNIT_NAME
        {
            get
            {
                return this._OWNERUNIT_NAME;
            }
            set
            {
                if ((this._OWNERUNIT_NAME != value))
                {
                    this._OWNERUNIT_NAME = value;
                }
            }
        }
        [DataMember]
        public Nullable<int> PROVINCE_CODE
        {
            get
            {
                return this._PROVINCE_CODE;
            }
            set
            {
                if ((this._PROVINCE_CODE != value))
                {
                    this._PROVINCE_CODE = value;
                }
            }
        }
        [DataMember]
        public Nullable<int> STAFF_ID
        {
            get
            {
                return this._STAFF_ID;
            }
            set
            {
                if ((this._STAFF_ID != value))
                {
                    this._STAFF_ID = value;
                }
            }
        }
        [DataMember]
        public string STAFF_NAME
        {
            get
            {
                return this._STAFF_NAME;
            }
            set
            {
                if ((this._STAFF_NAME != value))
                {
                    this._STAFF_NAME = value;
                }
            }
        }
        [DataMember]
        public Nullable<DateTime> OPERATE_DATE
        {
            get
            {
                return this._OPERATE_DATE;
            }
            // DateTime equality compares ticks and ignores Kind. A value with the same ticks but a
            // different Kind, such as Utc against Local, counts as equal, so the stored value and
            // its Kind are kept.
            set
            {
                if ((this._OPERATE_DATE != value))
                {
                    this._OPERATE_DATE = value;
                }
            }
        }
        [DataMember]
        public string BRAND_DESC
        {
            get
            {
                return this._BRAND_DESC;
            }
            set
            {
                if ((this._BRAND_DESC != value))
                {
                    this._BRAND_DESC = value;
                }
            }
        }
        [DataMember]
        public Nullable<short> MANAGE_TYPE
        {
            get
            {
                return this._MANAGE_TYPE;
            }
            set
            {
                if ((this._MANAGE_TYPE != value))
                {
                    this._MANAGE_TYPE = value;
                }
            }
        }
        [DataMember]
        public string COMMISSION_RATIO
        {
            get
            {
                return this._COMMISSION_RATIO;
            }
            set
            {
                if ((this._COMMISSION_RATIO != value))
                {
                    this._COMMISSION_RATIO = value;
                }
            }
        }
        [DataMember]
        public string SPREGIONTYPE_IDS
        {
            get
            {
                return this._SPREGIONTYPE_IDS;
            }
            set
            {
                if ((this._SPREGIONTYPE_IDS != value))
                {
                    this._SPREGIONTYPE_IDS = value;
                }
            }
        }

        [DataMember]
        public string SERVERPART_IDS
        {
            get
            {
                return this._SERVERPART_IDS;
            }
            set
            {
                if ((this._SERVERPART_IDS != value))
                {
                    this._SERVERPART_IDS = value;
                }
            }
        }        

       /// <summary>
       /// From here on the properties are auto-properties with no change guard; they behave like
       /// the guarded ones because those guards have no side effect. MerchantID and
       /// MerchantID_Encrypt are separate strings, and nothing in this class derives one from the
       /// other.
       /// </summary>
       [DataMember]
        public string MerchantID { set; get; }

        [DataMember]
        public string MerchantID_Encrypt { get; set; }

        [DataMember]
        public string MerchantName { set; get; }


        /// <summary>
        /// The list is null until assigned. DataContractSerializer writes null as a nil element and
        /// an empty list as an empty element, so readers must test for null before iterating.
        /// </summary>
        [DataMember]
        public List<CommonModel> ServerpartList { get; set; }

    }
}
