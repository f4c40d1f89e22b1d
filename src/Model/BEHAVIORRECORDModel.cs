/*
 * Holds one behavior record as a data-contract object: a flat set of nullable numeric and string
 * values, with no logic beyond storing them. Every public property is a DataMember, so
 * DataContractSerializer reads and writes exactly these properties by name, while the private
 * backing fields are not serialized themselves. Each setter compares the incoming value with the
 * stored one and assigns only when they differ, which gives the same result as a plain assignment
 * and raises no notification. No member derives, validates or links any value to another, so
 * callers fill and read all fields directly.
 */
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// With DataContractAttribute present, only members marked DataMember take part in
    /// serialization; a new property without that attribute is silently left out of the serialized
    /// data.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class BEHAVIORRECORDModel
    {
        /// <summary>
        /// The empty constructor leaves every field null; DataContractSerializer does not call
        /// constructors when it deserializes, so any default set here would not apply to received
        /// objects.
        /// </summary>
        public BEHAVIORRECORDModel() { }

        /// <summary>
        /// Every field is nullable or a reference type, so null means "not set"; numeric fields use
        /// int? and double? so that a missing value need not become 0.
        /// </summary>
        private int? _BEHAVIORRECORD_ID;
        private int? _USER_ID;
        private string _USER_NAME;
        /// <summary>
        /// USER_PASSPORT and USER_MOBILEPHONE are DataMembers like the others, so they are
        /// serialized along with the rest whenever the object is sent.
        /// </summary>
        private string _USER_PASSPORT;
        private string _USER_MOBILEPHONE;
        /// <summary>
        /// BEHAVIORRECORD_TYPE is a single int?, while BEHAVIORRECORD_TYPES below is a string; the
        /// class does not convert between them.
        /// </summary>
        private int? _BEHAVIORRECORD_TYPE;
        private string _BEHAVIORRECORD_EXPLAIN;
        /// <summary>
        /// Times here and in the start, end and leave fields are kept as plain strings; nothing in
        /// this class parses them, so any text, including an empty or unparseable one, is stored
        /// and sent unchanged.
        /// </summary>
        private string _BEHAVIORRECORD_TIME;
        private string _BEHAVIORRECORD_ROUT;
        private string _BEHAVIORRECORD_ROUTNAME;
        private string _BEHAVIORRECORD_PREROUT;
        private string _BEHAVIORRECORD_LEAVETIME;
        /// <summary>
        /// DURATION is stored independently; nothing here computes it from BEHAVIORRECORD_TIME and
        /// BEHAVIORRECORD_LEAVETIME, so setting one does not update the others.
        /// </summary>
        private double? _BEHAVIORRECORD_DURATION;
        private int? _OWNERUNIT_ID;
        private string _OWNERUNIT_NAME;
        private int? _BUSINESSMAN_ID;
        private string _BUSINESSMAN_NAME;
        private string _SOURCE_PLATFORM;
        private string _VISIT_CHANNELS;
        private string _BEHAVIORRECORD_DESC;

        /// <summary>
        /// These five strings are plain values like the rest; the class imposes no format or
        /// content on them, so any structure inside them is up to the code that fills and reads
        /// them.
        /// </summary>
        private string _USER_IDS;
        private string _BEHAVIORRECORD_TYPES;
        private string _BEHAVIORRECORD_TIME_Start;
        private string _BEHAVIORRECORD_TIME_End;
        private string _SOURCE_PLATFORMS;

        /// <summary>
        /// Login IP, place, browser and operating system values are stored as given, with no
        /// parsing or length check.
        /// </summary>
        private string _USER_LOGINIP;
        private string _USER_LOGINPLACE;
        private string _BROWSER_VERSION;
        private string _OPERATING_SYSTEM;

        /// <summary>
        /// DataMember without a Name uses the property name as the serialized member name, so
        /// renaming a property changes the contract and breaks peers that still use the old name.
        /// With the defaults IsRequired false and EmitDefaultValue true, a null here is still
        /// written out, and a missing member deserializes as null.
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public int? BEHAVIORRECORD_ID
        {
            get { return this._BEHAVIORRECORD_ID; }
            set
            {
                // For int? the lifted != treats two nulls as equal and a null versus any number as
                // different: stored null and incoming 5 assigns 5, stored 5 and incoming 5 skips
                // the write, stored 5 and incoming null assigns null.
                if ((this._BEHAVIORRECORD_ID != value))
                {
                    this._BEHAVIORRECORD_ID = value;
                }
            }
        }
        [System.Runtime.Serialization.DataMember()]
        public int? USER_ID
        {
            get { return this._USER_ID; }
            set
            {
                if ((this._USER_ID != value))
                {
                    this._USER_ID = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string USER_NAME
        {
            get { return this._USER_NAME; }
            set
            {
                // For strings, != compares contents ordinally rather than references, so an equal
                // "abc" replacing "abc" skips the write; null and "" count as different, so ""
                // replaces null.
                if ((this._USER_NAME != value))
                {
                    this._USER_NAME = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string USER_PASSPORT
        {
            get { return this._USER_PASSPORT; }
            set
            {
                if ((this._USER_PASSPORT != value))
                {
                    this._USER_PASSPORT = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string USER_MOBILEPHONE
        {
            get { return this._USER_MOBILEPHONE; }
            set
            {
                if ((this._USER_MOBILEPHONE != value))
                {
                    this._USER_MOBILEPHONE = value;
                }
            }
        }
        [System.Runtime.Serialization.DataMember()]
        public int? BEHAVIORRECORD_TYPE
        {
            get { return this._BEHAVIORRECORD_TYPE; }
            set
            {
                if ((this._BEHAVIORRECORD_TYPE != value))
                {
                    this._BEHAVIORRECORD_TYPE = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string BEHAVIORRECORD_EXPLAIN
        {
            get { return this._BEHAVIORRECORD_EXPLAIN; }
            set
            {
                if ((this._BEHAVIORRECORD_EXPLAIN != value))
                {
                    this._BEHAVIORRECORD_EXPLAIN = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string BEHAVIORRECORD_TIME
        {
            get { return this._BEHAVIORRECORD_TIME; }
            set
            {
                if ((this._BEHAVIORRECORD_TIME != value))
                {
                    this._BEHAVIORRECORD_TIME = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string BEHAVIORRECORD_ROUT
        {
            get { return this._BEHAVIORRECORD_ROUT; }
            set
            {
                if ((this._BEHAVIORRECORD_ROUT != value))
                {
                    this._BEHAVIORRECORD_ROUT = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string BEHAVIORRECORD_ROUTNAME
        {
            get { return this._BEHAVIORRECORD_ROUTNAME; }
            set
            {
                if ((this._BEHAVIORRECORD_ROUTNAME != value))
                {
                    this._BEHAVIORRECORD_ROUTNAME = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string BEHAVIORRECORD_PREROUT
        {
            get { return this._BEHAVIORRECORD_PREROUT; }
            set
            {
                if ((this._BEHAVIORRECORD_PREROUT != value))
                {
                    this._BEHAVIORRECORD_PREROUT = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string BEHAVIORRECORD_LEAVETIME
        {
            get { return this._BEHAVIORRECORD_LEAVETIME; }
            set
            {
                if ((this._BEHAVIORRECORD_LEAVETIME != value))
                {
                    this._BEHAVIORRECORD_LEAVETIME = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public double? BEHAVIORRECORD_DURATION
        {
            get { return this._BEHAVIORRECORD_DURATION; }
            set
            {
                // For double? the lifted != follows IEEE rules, so a stored NaN never equals an
                // incoming NaN and is reassigned each time; the stored result is the same either
                // way.
                if ((this._BEHAVIORRECORD_DURATION != value))
                {
                    this._BEHAVIORRECORD_DURATION = value;
                }
            }
        }
        [System.Runtime.Serialization.DataMember()]
        public int? OWNERUNIT_ID
        {
            get { return this._OWNERUNIT_ID; }
            set
            {
                if ((this._OWNERUNIT_ID != value))
                {
                    this._OWNERUNIT_ID = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string OWNERUNIT_NAME
        {
            get { return this._OWNERUNIT_NAME; }
            set
            {
                if ((this._OWNERUNIT_NAME != value))
                {
                    this._OWNERUNIT_NAME = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public int? BUSINESSMAN_ID
        {
            get { return this._BUSINESSMAN_ID; }
            set
            {
                if ((this._BUSINESSMAN_ID != value))
                {
                    this._BUSINESSMAN_ID = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string BUSINESSMAN_NAME
        {
            get { return this._BUSINESSMAN_NAME; }
            set
            {
                if ((this._BUSINESSMAN_NAME != value))
                {
                    this._BUSINESSMAN_NAME = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string SOURCE_PLATFORM
        {
            get { return this._SOURCE_PLATFORM; }
            set
            {
                if ((this._SOURCE_PLATFORM != value))
                {
                    this._SOURCE_PLATFORM = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string VISIT_CHANNELS
        {
            get { return this._VISIT_CHANNELS; }
            set
            {
                if ((this._VISIT_CHANNELS != value))
                {
                    this._VISIT_CHANNELS = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string BEHAVIORRECORD_DESC
        {
            get { return this._BEHAVIORRECORD_DESC; }
            set
            {
                if ((this._BEHAVIORRECORD_DESC != value))
                {
                    this._BEHAVIORRECORD_DESC = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string USER_IDS
        {
            get { return this._USER_IDS; }
            set
            {
                if ((this._USER_IDS != value))
                {
                    this._USER_IDS = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string BEHAVIORRECORD_TYPES
        {
            get { return this._BEHAVIORRECORD_TYPES; }
            set
            {
                if ((this._BEHAVIORRECORD_TYPES != value))
                {
                    this._BEHAVIORRECORD_TYPES = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string BEHAVIORRECORD_TIME_Start
        {
            get { return this._BEHAVIORRECORD_TIME_Start; }
            set
            {
                if ((this._BEHAVIORRECORD_TIME_Start != value))
                {
                    this._BEHAVIORRECORD_TIME_Start = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string BEHAVIORRECORD_TIME_End
        {
            get { return this._BEHAVIORRECORD_TIME_End; }
            set
            {
                if ((this._BEHAVIORRECORD_TIME_End != value))
                {
                    this._BEHAVIORRECORD_TIME_End = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string SOURCE_PLATFORMS
        {
            get { return this._SOURCE_PLATFORMS; }
            set
            {
                if ((this._SOURCE_PLATFORMS != value))
                {
                    this._SOURCE_PLATFORMS = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string USER_LOGINIP
        {
            get { return this._USER_LOGINIP; }
            set
            {
                if ((this._USER_LOGINIP != value))
                {
                    this._USER_LOGINIP = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string USER_LOGINPLACE
        {
            get { return this._USER_LOGINPLACE; }
            set
            {
                if ((this._USER_LOGINPLACE != value))
                {
                    this._USER_LOGINPLACE = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string BROWSER_VERSION
        {
            get { return this._BROWSER_VERSION; }
            set
            {
                if ((this._BROWSER_VERSION != value))
                {
                    this._BROWSER_VERSION = value;
                }
            }
        }

        /// <summary>
        /// This is the last data member; a new field needs both a private backing field and a
        /// DataMember property in the same pattern, or its value will not be serialized.
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public string OPERATING_SYSTEM
        {
            get { return this._OPERATING_SYSTEM; }
            set
            {
                if ((this._OPERATING_SYSTEM != value))
                {
                    this._OPERATING_SYSTEM = value;
                }
            }
        }
    }
}
