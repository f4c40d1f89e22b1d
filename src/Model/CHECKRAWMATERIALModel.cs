/*
 * Carries a flat set of nullable ids, codes, strings and dates so that they can be exchanged
 * through DataContractSerializer. The serializer reads and writes each public property marked
 * [DataMember], not the private backing fields behind them. Every property has the same shape: a
 * setter that stores the value only when it differs, and a getter that returns the field. There is
 * no validation, conversion or change notification, so callers may set properties in any order,
 * and any value, null included, is kept as given.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Only members carrying [DataMember] take part in serialization. With no Order given, the
    /// serializer writes members alphabetically, so renaming a property changes both its name on
    /// the wire and its position.
    /// </summary>
    [DataContract]
    public class CHECKRAWMATERIALModel
    {       
        #region Model
        /// <summary>
        /// Every field starts as null, so a freshly built instance serializes each member as null
        /// rather than as 0 or an empty string, because EmitDefaultValue defaults to true.
        /// </summary>
        private int? _CHECKRAWMATERIAL_ID;
        private int? _SERVERPART_ID;
        /// <summary>
        /// This string and the single SERVERPART_ID above are independent. Nothing here keeps them
        /// consistent, and the string is never split, parsed or checked.
        /// </summary>
        private string _SERVERPART_IDS;
        private string _SERVERPART_NAME;
        private int? _SERVERPARTSHOP_ID;
        private string _SERVERPARTSHOP_IDS;
        private string _SHOPNAME;
        private short? _CHECK_TYPE;
        private string _CHECK_TYPES;
        /// <summary>
        /// CHECKDATE and its _Start and _End companions are plain strings that are never parsed
        /// here, so their format is whatever the caller supplies, and nothing checks that Start
        /// comes before End. PRECHECKDATE and OPERATE_DATE, by contrast, are typed DateTime?.
        /// </summary>
        private string _CHECKDATE;
        private string _CHECKDATE_Start;
        private string _CHECKDATE_End;
        private DateTime? _PRECHECKDATE;
        private string _CHECKPERSON;
        private short? _CHECK_STATE;
        private string _CHECK_STATES;
        private int? _PASSPORT_ID;
        private string _CHECKRAWMATERIAL_DESC;
        private DateTime? _OPERATE_DATE;
        [DataMember]
        public int? CHECKRAWMATERIAL_ID
        {
            set
            {
                // The lifted != on int? treats null and null as equal, so setting null on a null
                // field skips the assignment. 5 and null differ, so 5 is stored. Either way the
                // result matches a plain assignment.
                if (_CHECKRAWMATERIAL_ID != value)
                {
                    _CHECKRAWMATERIAL_ID = value;
                }
            }
            get { return _CHECKRAWMATERIAL_ID; }
        }
        [DataMember]
        public int? SERVERPART_ID
        {
            set
            {
                if (_SERVERPART_ID != value)
                {
                    _SERVERPART_ID = value;
                }
            }
            get { return _SERVERPART_ID; }
        }
        [DataMember]
        public string SERVERPART_IDS
        {
            set
            {
                if (_SERVERPART_IDS != value)
                {
                    _SERVERPART_IDS = value;
                }
            }
            get { return _SERVERPART_IDS; }
        }
        [DataMember]
        public string SERVERPART_NAME
        {
            set
            {
                if (_SERVERPART_NAME != value)
                {
                    _SERVERPART_NAME = value;
                }
            }
            get { return _SERVERPART_NAME; }
        }
        [DataMember]
        public int? SERVERPARTSHOP_ID
        {
            set
            {
                if (_SERVERPARTSHOP_ID != value)
                {
                    _SERVERPARTSHOP_ID = value;
                }
            }
            get { return _SERVERPARTSHOP_ID; }
        }
        [DataMember]
        public string SERVERPARTSHOP_IDS
        {
            set
            {
                if (_SERVERPARTSHOP_IDS != value)
                {
                    _SERVERPARTSHOP_IDS = value;
                }
            }
            get { return _SERVERPARTSHOP_IDS; }
        }
        [DataMember]
        public string SHOPNAME
        {
            set
            {
                if (_SHOPNAME != value)
                {
                    _SHOPNAME = value;
                }
            }
            get { return _SHOPNAME; }
        }
        [DataMember]
        public short? CHECK_TYPE
        {
            set
            {
                if (_CHECK_TYPE != value)
                {
                    _CHECK_TYPE = value;
                }
            }
            get { return _CHECK_TYPE; }
        }
        [DataMember]
        public string CHECK_TYPES
        {
            set
            {
                if (_CHECK_TYPES != value)
                {
                    _CHECK_TYPES = value;
                }
            }
            get { return _CHECK_TYPES; }
        }
        [DataMember]
        public string CHECKDATE
        {
            set
            {
                // String != compares contents ordinally, so "A" and "a" count as different and the
                // new value is stored. Null and an empty string also differ.
                if (_CHECKDATE != value)
                {
                    _CHECKDATE = value;
                }
            }
            get { return _CHECKDATE; }
        }
        [DataMember]
        public string CHECKDATE_Start
        {
            set
            {
                if (_CHECKDATE_Start != value)
                {
                    _CHECKDATE_Start = value;
                }
            }
            get { return _CHECKDATE_Start; }
        }
        [DataMember]
        public string CHECKDATE_End
        {
            set
            {
                if (_CHECKDATE_End != value)
                {
                    _CHECKDATE_End = value;
                }
            }
            get { return _CHECKDATE_End; }
        }
        [DataMember]
        public DateTime? PRECHECKDATE
        {
            set
            {
                // DateTime equality compares ticks only and ignores Kind. Setting a Utc value over
                // a Local one with the same ticks therefore leaves the old value, including its
                // Local Kind, in place.
                if (_PRECHECKDATE != value)
                {
                    _PRECHECKDATE = value;
                }
            }
            get { return _PRECHECKDATE; }
        }
        [DataMember]
        public string CHECKPERSON
        {
            set
            {
                if (_CHECKPERSON != value)
                {
                    _CHECKPERSON = value;
                }
            }
            get { return _CHECKPERSON; }
        }
        [DataMember]
        public short? CHECK_STATE
        {
            set
            {
                if (_CHECK_STATE != value)
                {
                    _CHECK_STATE = value;
                }
            }
            get { return _CHECK_STATE; }
        }
        [DataMember]
        public string CHECK_STATES
        {
            set
            {
                if (_CHECK_STATES != value)
                {
                    _CHECK_STATES = value;
                }
            }
            get { return _CHECK_STATES; }
        }
        [DataMember]
        public int? PASSPORT_ID
        {
            set
            {
                if (_PASSPORT_ID != value)
                {
                    _PASSPORT_ID = value;
                }
            }
            get { return _PASSPORT_ID; }
        }
        [DataMember]
        public string CHECKRAWMATERIAL_DESC
        {
            set
            {
                if (_CHECKRAWMATERIAL_DESC != value)
                {
                    _CHECKRAWMATERIAL_DESC = value;
                }
            }
            get { return _CHECKRAWMATERIAL_DESC; }
        }
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            set
            {
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
            get { return _OPERATE_DATE; }
        }                   
        #endregion
    }
}
