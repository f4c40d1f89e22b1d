/*
 * Holds one record of shop-related values as nullable fields behind get/set properties, with no
 * logic beyond storing what is assigned. The [DataContract] and [DataMember] attributes make each
 * public property part of the shape that DataContractSerializer reads and writes, so property
 * names double as element names in the payload. No member reads another and no call order matters.
 * Every value starts null until set, and a deserialized instance keeps null for any member missing
 * from the input.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Because the type opts in with [DataContract], only members marked [DataMember] are
    /// serialized. A new property added without the attribute is left out of the payload, and
    /// renaming a property changes its element name, so peers still using the old name stop
    /// exchanging that value.
    /// </summary>
    [DataContract]
    public class RTSERVERPARTSHOPModel
    {
        //基础信息
        private Nullable<int> _RTSERVERPARTSHOP_ID;
        /// <summary>
        /// The private backing fields carry no attribute and are not serialized themselves; the
        /// serializer goes through the public properties, so incoming data passes through each
        /// setter below.
        /// </summary>
        private Nullable<int> _SERVERPARTSHOP_ID;
        /// <summary>
        /// Kept as one string beside the single int SERVERPARTSHOP_ID; nothing here parses or
        /// splits it, so whatever format callers choose passes through unchanged and is never
        /// checked against SERVERPARTSHOP_ID.
        /// </summary>
        private string _SERVERPARTSHOP_IDS;
        private string _SHOPNAME;
        private Nullable<int> _SELLER_ID;
        private string _BUSINESS_UNIT;
        /// <summary>
        /// A double, so fractional rates are held in binary floating point and may not round-trip a
        /// decimal text exactly, unlike the decimal amounts in SERVERPARTCRTModel.
        /// </summary>
        private Nullable<double> _ROYALTYRATE;
        /// <summary>
        /// These date fields are plain strings, so no parsing or format check happens in this
        /// class, and any text round-trips unchanged, even text that is not a date. Comparing or
        /// sorting them elsewhere is textual unless the values are parsed first.
        /// </summary>
        private string _BUSINESS_DATE;
        private string _BUSINESS_ENDDATE;
        private string _BUS_STARTDATE;
        private Nullable<double> _BUSINESSAREA;
        /// <summary>
        /// short? limits stored codes to -32768..32767; a wider value needs an explicit cast by the
        /// caller, which can wrap it.
        /// </summary>
        private Nullable<short> _BUSINESS_TYPE;
        /// <summary>
        /// A string beside the single short BUSINESS_TYPE, with no parsing or consistency check
        /// between the two.
        /// </summary>
        private string _BUSINESS_TYPES;
        private Nullable<short> _BUSINESS_REGION;
        private Nullable<short> _BUSINESS_NATURE;
        private string _TOPPERSON;
        private string _TOPPERSON_MOBILE;
        private string _LINKMAN;
        private string _LINKMAN_MOBILE;
        private Nullable<int> _REGISTERCOMPACT_ID;
        private string _REGISTERCOMPACT_NAME;
        private Nullable<int> _STAFF_ID;
        private string _STAFF_NAME;
        /// <summary>
        /// A string here but a DateTime? in SERVERPARTCRTModel, so the two contracts carry it in
        /// different forms and code copying between them must convert it.
        /// </summary>
        private string _OPERATE_DATE;
        private string _RTSERVERPARTSHOP_DESC;

        /// <summary>
        /// With no Order set on any member, DataContractSerializer writes elements in alphabetical
        /// order of their names, not in source order. Each setter stores only when the new value
        /// differs, using the lifted != of Nullable&lt;T&gt;: null over null compares equal and
        /// skips the store, while 5 over null compares unequal and stores 5. Nothing else runs in
        /// the branch, so the end state equals a direct assignment, and a change hook added inside
        /// the if would fire only on real changes.
        /// </summary>
        [DataMember]
        public Nullable<int> RTSERVERPARTSHOP_ID
        {
            get { return _RTSERVERPARTSHOP_ID; }
            set
            {
                if (_RTSERVERPARTSHOP_ID != value)
                {
                    _RTSERVERPARTSHOP_ID = value;
                }
            }
        }

        [DataMember]
        public Nullable<int> SERVERPARTSHOP_ID
        {
            get { return _SERVERPARTSHOP_ID; }
            set
            {
                if (_SERVERPARTSHOP_ID != value)
                {
                    _SERVERPARTSHOP_ID = value;
                }
            }
        }

        /// <summary>
        /// String != compares content, not reference, so assigning a different string instance with
        /// the same characters skips the store and the earlier instance is kept.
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

         [DataMember]
        public string SHOPNAME
        {
            get { return _SHOPNAME; }
            set
            {
                if (_SHOPNAME != value)
                {
                    _SHOPNAME = value;
                }
            }
        }

        [DataMember]
        public Nullable<int> SELLER_ID
        {
            get { return _SELLER_ID; }
            set
            {
                if (_SELLER_ID != value)
                {
                    _SELLER_ID = value;
                }
            }
        }

         [DataMember]
        public string BUSINESS_UNIT
        {
            get { return _BUSINESS_UNIT; }
            set
            {
                if (_BUSINESS_UNIT != value)
                {
                    _BUSINESS_UNIT = value;
                }
            }
        }

        /// <summary>
        /// On double, NaN compares unequal to itself, so assigning NaN over a stored NaN still
        /// enters the branch; the stored value is the same either way.
        /// </summary>
        [DataMember]
        public Nullable<double> ROYALTYRATE
        {
            get { return _ROYALTYRATE; }
            set
            {
                if (_ROYALTYRATE != value)
                {
                    _ROYALTYRATE = value;
                }
            }
        }

         [DataMember]
        public string BUSINESS_DATE
        {
            get { return _BUSINESS_DATE; }
            set
            {
                if (_BUSINESS_DATE != value)
                {
                    _BUSINESS_DATE = value;
                }
            }
        }

         [DataMember]
        public string BUSINESS_ENDDATE
        {
            get { return _BUSINESS_ENDDATE; }
            set
            {
                if (_BUSINESS_ENDDATE != value)
                {
                    _BUSINESS_ENDDATE = value;
                }
            }
        }

         [DataMember]
        public string BUS_STARTDATE
        {
            get { return _BUS_STARTDATE; }
            set
            {
                if (_BUS_STARTDATE != value)
                {
                    _BUS_STARTDATE = value;
                }
            }
        }

         [DataMember]
        public Nullable<double> BUSINESSAREA
        {
            get { return _BUSINESSAREA; }
            set
            {
                if (_BUSINESSAREA != value)
                {
                    _BUSINESSAREA = value;
                }
            }
        }

         [DataMember]
        public Nullable<short> BUSINESS_TYPE
        {
            get { return _BUSINESS_TYPE; }
            set
            {
                if (_BUSINESS_TYPE != value)
                {
                    _BUSINESS_TYPE = value;
                }
            }
        }

         [DataMember]
        public string BUSINESS_TYPES
        {
            get { return _BUSINESS_TYPES; }
            set
            {
                if (_BUSINESS_TYPES != value)
                {
                    _BUSINESS_TYPES = value;
                }
            }
        }

         [DataMember]
        public Nullable<short> BUSINESS_REGION
        {
            get { return _BUSINESS_REGION; }
            set
            {
                if (_BUSINESS_REGION != value)
                {
                    _BUSINESS_REGION = value;
                }
            }
        }

         [DataMember]
        public Nullable<short> BUSINESS_NATURE
        {
            get { return _BUSINESS_NATURE; }
            set
            {
                if (_BUSINESS_NATURE != value)
                {
                    _BUSINESS_NATURE = value;
                }
            }
        }

         [DataMember]
        public string TOPPERSON
        {
            get { return _TOPPERSON; }
            set
            {
                if (_TOPPERSON != value)
                {
                    _TOPPERSON = value;
                }
            }
        }

         [DataMember]
        public string TOPPERSON_MOBILE
        {
            get { return _TOPPERSON_MOBILE; }
            set
            {
                if (_TOPPERSON_MOBILE != value)
                {
                    _TOPPERSON_MOBILE = value;
                }
            }
        }

         [DataMember]
        public string LINKMAN
        {
            get { return _LINKMAN; }
            set
            {
                if (_LINKMAN != value)
                {
                    _LINKMAN = value;
                }
            }
        }

         [DataMember]
        public string LINKMAN_MOBILE
        {
            get { return _LINKMAN_MOBILE; }
            set
            {
                if (_LINKMAN_MOBILE != value)
                {
                    _LINKMAN_MOBILE = value;
                }
            }
        }

        [DataMember]
        public Nullable<int> REGISTERCOMPACT_ID
        {
            get { return _REGISTERCOMPACT_ID; }
            set
            {
                if (_REGISTERCOMPACT_ID != value)
                {
                    _REGISTERCOMPACT_ID = value;
                }
            }
        }

         [DataMember]
        public string REGISTERCOMPACT_NAME
        {
            get { return _REGISTERCOMPACT_NAME; }
            set
            {
                if (_REGISTERCOMPACT_NAME != value)
                {
                    _REGISTERCOMPACT_NAME = value;
                }
            }
        }

        [DataMember]
        public Nullable<int> STAFF_ID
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

        [DataMember]
        public string OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set
            {
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
        }

         /// <summary>
         /// Data members default to IsRequired false, so payloads lacking this or any other member
         /// still deserialize and leave it null. A member added after this one behaves the same way
         /// for older senders.
         /// </summary>
         [DataMember]
        public string RTSERVERPARTSHOP_DESC
        {
            get { return _RTSERVERPARTSHOP_DESC; }
            set
            {
                if (_RTSERVERPARTSHOP_DESC != value)
                {
                    _RTSERVERPARTSHOP_DESC = value;
                }
            }
        }

    }
}
