/*
 * Represents a purchase header as a data contract: each value is kept in a private nullable field
 * and exposed through a DataMember property, so serialization reads and writes the properties and
 * never the fields. Besides single values it carries paired string members, such as PURCHASE_IDS
 * beside PURCHASE_ID and _Start and _End strings beside PURCHASE_DATE and PROINST_ENDDATE. The
 * class stores these side by side and never relates one to another. Setters write only when the
 * value changes and run no other code, and getters return the field unchanged.
 */
using System;
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// As in the purchase detail model, members carry no explicit Name or Order, so wire names
    /// equal property names and the serializer emits them alphabetically; PURCHASE_ID and
    /// PURCHASE_IDS are distinct members and both travel.
    /// </summary>
    [DataContract()]
    public class PURCHASEModel
    {
        /// <summary>
        /// All fields start as null; a payload missing a member leaves that property null, since
        /// nothing here supplies a default.
        /// </summary>
        private int? _PURCHASE_ID;
        private string _PURCHASE_IDS;
        private string _PURCHASE_CODE;
        private string _PURCHASE_PERSON;
        private string _PURCHASE_PERSONTEL;
        /// <summary>
        /// Dates other than PROINST_ENDDATE are kept as strings, so this class neither parses them
        /// nor checks their format; an empty string, for example, is stored as is, and any parsing
        /// is left to whoever reads them.
        /// </summary>
        private string _PURCHASE_DATE;
        private string _PURCHASE_DATE_Start;
        private string _PURCHASE_DATE_End;
        private double? _PURCHASE_AMOUNT;
        /// <summary>
        /// PURCHASE_TYPE is a short? while PURCHASE_STATE is an int?, so a type value above 32767
        /// cannot be held even though the state field could hold the same number.
        /// </summary>
        private short? _PURCHASE_TYPE;
        private string _PURCHASE_TYPES;
        private int? _DELIVER_TYPE;
        private int? _PURCHASE_STATE;
        private string _PURCHASE_STATES;
        /// <summary>
        /// PROINST_ENDDATE is the only DateTime? member, while its _Start and _End companions below
        /// are strings; the class does not convert between them.
        /// </summary>
        private DateTime? _PROINST_ENDDATE;
        private string _PROINST_ENDDATE_Start;
        private string _PROINST_ENDDATE_End;
        private string _PASSPORT_GUID;
        private int? _SUPPLIER_ID;
        private string _SUPPLIER_NAME;
        private int? _SELLER_ID;
        private string _PURCHASE_DESC;
        private int? _WAREHOUSE_ID;
        private string _WAREHOUSE_NAME;
        private int? _STAFF_ID;
        private string _OPERATE_DATE;
        private string _DELIVERY_ADDRESS;
        [DataMember()]
        public int? PURCHASE_ID
        {
            // Lifted comparison: setting null when the field is null skips the write, and setting
            // 12 over null stores 12.
            set
            {
                if (_PURCHASE_ID != value)
                {
                    _PURCHASE_ID = value;
                }
            }
            get { return _PURCHASE_ID; }
        }
        [DataMember()]
        public string PURCHASE_IDS
        {
            set
            {
                if (_PURCHASE_IDS != value)
                {
                    _PURCHASE_IDS = value;
                }
            }
            get { return _PURCHASE_IDS; }
        }
        [DataMember()]
        public string PURCHASE_CODE
        {
            // String != compares content, so assigning an equal code such as a second "P001" keeps
            // the stored instance, while switching between null and the empty string does write.
            set
            {
                if (_PURCHASE_CODE != value)
                {
                    _PURCHASE_CODE = value;
                }
            }
            get { return _PURCHASE_CODE; }
        }
        [DataMember()]
        public string PURCHASE_PERSON
        {
            set
            {
                if (_PURCHASE_PERSON != value)
                {
                    _PURCHASE_PERSON = value;
                }
            }
            get { return _PURCHASE_PERSON; }
        }
        [DataMember()]
        public string PURCHASE_PERSONTEL
        {
            set
            {
                if (_PURCHASE_PERSONTEL != value)
                {
                    _PURCHASE_PERSONTEL = value;
                }
            }
            get { return _PURCHASE_PERSONTEL; }
        }
        [DataMember()]
        public string PURCHASE_DATE
        {
            set
            {
                if (_PURCHASE_DATE != value)
                {
                    _PURCHASE_DATE = value;
                }
            }
            get { return _PURCHASE_DATE; }
        }
        [DataMember()]
        public string PURCHASE_DATE_Start
        {
            set
            {
                if (_PURCHASE_DATE_Start != value)
                {
                    _PURCHASE_DATE_Start = value;
                }
            }
            get { return _PURCHASE_DATE_Start; }
        }
        [DataMember()]
        public string PURCHASE_DATE_End
        {
            set
            {
                if (_PURCHASE_DATE_End != value)
                {
                    _PURCHASE_DATE_End = value;
                }
            }
            get { return _PURCHASE_DATE_End; }
        }
        [DataMember()]
        public double? PURCHASE_AMOUNT
        {
            // PURCHASE_AMOUNT is a double?, so it holds fractions only approximately and is not
            // summed from any detail lines here; setting -0.0 over 0.0 is treated as no change.
            set
            {
                if (_PURCHASE_AMOUNT != value)
                {
                    _PURCHASE_AMOUNT = value;
                }
            }
            get { return _PURCHASE_AMOUNT; }
        }
        [DataMember()]
        public short? PURCHASE_TYPE
        {
            set
            {
                if (_PURCHASE_TYPE != value)
                {
                    _PURCHASE_TYPE = value;
                }
            }
            get { return _PURCHASE_TYPE; }
        }
        [DataMember()]
        public string PURCHASE_TYPES
        {
            set
            {
                if (_PURCHASE_TYPES != value)
                {
                    _PURCHASE_TYPES = value;
                }
            }
            get { return _PURCHASE_TYPES; }
        }
        [DataMember()]
        public int? DELIVER_TYPE
        {
            set
            {
                if (_DELIVER_TYPE != value)
                {
                    _DELIVER_TYPE = value;
                }
            }
            get { return _DELIVER_TYPE; }
        }
        [DataMember()]
        public int? PURCHASE_STATE
        {
            set
            {
                if (_PURCHASE_STATE != value)
                {
                    _PURCHASE_STATE = value;
                }
            }
            get { return _PURCHASE_STATE; }
        }
        [DataMember()]
        public string PURCHASE_STATES
        {
            set
            {
                if (_PURCHASE_STATES != value)
                {
                    _PURCHASE_STATES = value;
                }
            }
            get { return _PURCHASE_STATES; }
        }
        [DataMember()]
        public DateTime?
 PROINST_ENDDATE
        {
            // DateTime equality compares ticks only and ignores Kind, so setting a UTC value with
            // the same ticks as a stored local value is skipped, and the getter still returns the
            // local one.
            set
            {
                if (_PROINST_ENDDATE != value)
                {
                    _PROINST_ENDDATE = value;
                }
            }
            get { return _PROINST_ENDDATE; }
        }
        [DataMember()]
        public string PROINST_ENDDATE_Start
        {
            set
            {
                if (_PROINST_ENDDATE_Start != value)
                {
                    _PROINST_ENDDATE_Start = value;
                }
            }
            get { return _PROINST_ENDDATE_Start; }
        }
        [DataMember()]
        public string PROINST_ENDDATE_End
        {
            set
            {
                if (_PROINST_ENDDATE_End != value)
                {
                    _PROINST_ENDDATE_End = value;
                }
            }
            get { return _PROINST_ENDDATE_End; }
        }
        /// <summary>
        /// Held as a string rather than a Guid, so its format is not checked when it is set or
        /// deserialized.
        /// </summary>
        [DataMember()]
        public string PASSPORT_GUID
        {
            set
            {
                if (_PASSPORT_GUID != value)
                {
                    _PASSPORT_GUID = value;
                }
            }
            get { return _PASSPORT_GUID; }
        }
        [DataMember()]
        public int? SUPPLIER_ID
        {
            set
            {
                if (_SUPPLIER_ID != value)
                {
                    _SUPPLIER_ID = value;
                }
            }
            get { return _SUPPLIER_ID; }
        }
        [DataMember()]
        public string SUPPLIER_NAME
        {
            set
            {
                if (_SUPPLIER_NAME != value)
                {
                    _SUPPLIER_NAME = value;
                }
            }
            get { return _SUPPLIER_NAME; }
        }
        [DataMember()]
        public int? SELLER_ID
        {
            set
            {
                if (_SELLER_ID != value)
                {
                    _SELLER_ID = value;
                }
            }
            get { return _SELLER_ID; }
        }
        [DataMember()]
        public string PURCHASE_DESC
        {
            set
            {
                if (_PURCHASE_DESC != value)
                {
                    _PURCHASE_DESC = value;
                }
            }
            get { return _PURCHASE_DESC; }
        }
        [DataMember()]
        public int? WAREHOUSE_ID
        {
            set
            {
                if (_WAREHOUSE_ID != value)
                {
                    _WAREHOUSE_ID = value;
                }
            }
            get { return _WAREHOUSE_ID; }
        }
        [DataMember()]
        public string WAREHOUSE_NAME
        {
            set
            {
                if (_WAREHOUSE_NAME != value)
                {
                    _WAREHOUSE_NAME = value;
                }
            }
            get { return _WAREHOUSE_NAME; }
        }
        [DataMember()]
        public int? STAFF_ID
        {
            set
            {
                if (_STAFF_ID != value)
                {
                    _STAFF_ID = value;
                }
            }
            get { return _STAFF_ID; }
        }
        /// <summary>
        /// Stored as a string, unlike PROINST_ENDDATE, so two values for the same moment written in
        /// different formats count as different and the second write happens.
        /// </summary>
        [DataMember()]
        public string OPERATE_DATE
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
        /// <summary>
        /// This member follows the same guarded pattern, and like every string member here it
        /// accepts null, empty or any length without checks.
        /// </summary>
        [DataMember()]
        public string DELIVERY_ADDRESS
        {
            set
            {
                if (_DELIVERY_ADDRESS != value)
                {
                    _DELIVERY_ADDRESS = value;
                }
            }
            get { return _DELIVERY_ADDRESS; }
        }
    }
}
