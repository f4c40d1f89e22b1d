/*
 * Holds one record as nullable values behind get/set properties, and marks them so the data
 * contract serializer reads and writes each public property by its name; nothing is computed or
 * validated inside the class.
 */
using System;

using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Under DataContract, only members that carry DataMember are serialized, so the private
    /// backing fields are never written directly and each value passes through its public property;
    /// a new property without its own DataMember attribute is left out of the payload without any
    /// error.
    /// </summary>
    [DataContract]
    public class BUSINESSPAYMENTModel
    {
        /// <summary>
        /// Leaves every property null, so a new instance reads as "no value" for each member rather
        /// than zero or an empty string.
        /// </summary>
        public BUSINESSPAYMENTModel() { }

        /// <summary>
        /// Declared Double? rather than an integer type, so this count accepts fractions as well as
        /// null, unlike TICKET_COUNT, which is int?.
        /// </summary>
        private Double? _TOTAL_COUNT;
        [DataMember]
        public Double? TOTAL_COUNT
        {
            get { return _TOTAL_COUNT; }
            set
            {
                // The comparison uses lifted nullable equality: null != 5 is true and stores 5,
                // while null != null is false and skips the store. Since the setter only stores,
                // the value read back afterwards always equals the value passed under ==.
                if (_TOTAL_COUNT != value)
                {
                    _TOTAL_COUNT = value;
                }
            }
        }
        /// <summary>
        /// The date members are plain int? rather than DateTime, so no calendar check happens here;
        /// any integer, including negative ones, is stored, and the encoding is left to whatever
        /// fills it.
        /// </summary>
        private int? _STARTDATE;
        [DataMember]
        public int? STARTDATE
        {
            get { return _STARTDATE; }
            set
            {
                if (_STARTDATE != value)
                {
                    _STARTDATE = value;
                }
            }
        }
        /// <summary>
        /// Nothing links ENDDATE to STARTDATE, so an end value smaller than the start is kept
        /// exactly as given.
        /// </summary>
        private int? _ENDDATE;
        [DataMember]
        public int? ENDDATE
        {
            get { return _ENDDATE; }
            set
            {
                if (_ENDDATE != value)
                {
                    _ENDDATE = value;
                }
            }
        }
        /// <summary>
        /// A second start and end pair, stored independently of STARTDATE and ENDDATE and with the
        /// same lack of any ordering check between its two values.
        /// </summary>
        private int? _ENDACCOUNT_STARTDATE;
        [DataMember]
        public int? ENDACCOUNT_STARTDATE
        {
            get { return _ENDACCOUNT_STARTDATE; }
            set
            {
                if (_ENDACCOUNT_STARTDATE != value)
                {
                    _ENDACCOUNT_STARTDATE = value;
                }
            }
        }
        private int? _ENDACCOUNT_ENDDATE;
        [DataMember]
        public int? ENDACCOUNT_ENDDATE
        {
            get { return _ENDACCOUNT_ENDDATE; }
            set
            {
                if (_ENDACCOUNT_ENDDATE != value)
                {
                    _ENDACCOUNT_ENDDATE = value;
                }
            }
        }
        private Double? _GUARANTEERATIO;
        [DataMember]
        public Double? GUARANTEERATIO
        {
            get { return _GUARANTEERATIO; }
            set
            {
                // For Double?, != follows IEEE rules. Setting -0.0 over a stored 0.0 compares
                // equal and keeps 0.0, so the sign of zero is not updated. Setting NaN over NaN
                // compares unequal and stores it again.
                if (_GUARANTEERATIO != value)
                {
                    _GUARANTEERATIO = value;
                }
            }
        }
        /// <summary>
        /// NATUREDAY and BUSINESSDAYS are independent int? values; the class does not enforce that
        /// one is at most the other.
        /// </summary>
        private int? _NATUREDAY;
        [DataMember]
        public int? NATUREDAY
        {
            get { return _NATUREDAY; }
            set
            {
                if (_NATUREDAY != value)
                {
                    _NATUREDAY = value;
                }
            }
        }
        private int? _BUSINESSDAYS;
        [DataMember]
        public int? BUSINESSDAYS
        {
            get { return _BUSINESSDAYS; }
            set
            {
                if (_BUSINESSDAYS != value)
                {
                    _BUSINESSDAYS = value;
                }
            }
        }
        /// <summary>
        /// Declared long?, so it holds values beyond int's limit of 2,147,483,647, such as
        /// 3,000,000,000, which the int? date members could not take.
        /// </summary>
        private long? _OPERATE_DATE;
        [DataMember]
        public long? OPERATE_DATE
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
        /// short? limits the value to -32,768..32,767. Assigning a larger int needs an explicit
        /// cast, and in an unchecked context the cast wraps, so (short)40000 is stored as -25536.
        /// </summary>
        private short? _BUSINESSPAYMENT_STATUS;
        [DataMember]
        public short? BUSINESSPAYMENT_STATUS
        {
            get { return _BUSINESSPAYMENT_STATUS; }
            set
            {
                if (_BUSINESSPAYMENT_STATUS != value)
                {
                    _BUSINESSPAYMENT_STATUS = value;
                }
            }
        }
        private String _BUSINESSPAYMENT_DESC;
        [DataMember]
        public String BUSINESSPAYMENT_DESC
        {
            get { return _BUSINESSPAYMENT_DESC; }
            set
            {
                // String != compares contents, not references, so an equal string from another
                // instance skips the store, while null and "" count as different values.
                if (_BUSINESSPAYMENT_DESC != value)
                {
                    _BUSINESSPAYMENT_DESC = value;
                }
            }
        }
        /// <summary>
        /// Identifiers are int? and start as null, so a reader can tell an id that was never set
        /// from one set to 0.
        /// </summary>
        private int? _BUSINESSPAYMENT_ID;
        [DataMember]
        public int? BUSINESSPAYMENT_ID
        {
            get { return _BUSINESSPAYMENT_ID; }
            set
            {
                if (_BUSINESSPAYMENT_ID != value)
                {
                    _BUSINESSPAYMENT_ID = value;
                }
            }
        }
        private int? _SHOPROYALTY_ID;
        [DataMember]
        public int? SHOPROYALTY_ID
        {
            get { return _SHOPROYALTY_ID; }
            set
            {
                if (_SHOPROYALTY_ID != value)
                {
                    _SHOPROYALTY_ID = value;
                }
            }
        }
        private int? _REGISTERCOMPACT_ID;
        [DataMember]
        public int? REGISTERCOMPACT_ID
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
        private String _REGISTERCOMPACT_NAME;
        [DataMember]
        public String REGISTERCOMPACT_NAME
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
        private int? _BUSINESSPROJECT_ID;
        [DataMember]
        public int? BUSINESSPROJECT_ID
        {
            get { return _BUSINESSPROJECT_ID; }
            set
            {
                if (_BUSINESSPROJECT_ID != value)
                {
                    _BUSINESSPROJECT_ID = value;
                }
            }
        }
        private String _BUSINESSPROJECT_NAME;
        [DataMember]
        public String BUSINESSPROJECT_NAME
        {
            get { return _BUSINESSPROJECT_NAME; }
            set
            {
                if (_BUSINESSPROJECT_NAME != value)
                {
                    _BUSINESSPROJECT_NAME = value;
                }
            }
        }
        private int? _MERCHANTS_ID;
        [DataMember]
        public int? MERCHANTS_ID
        {
            get { return _MERCHANTS_ID; }
            set
            {
                if (_MERCHANTS_ID != value)
                {
                    _MERCHANTS_ID = value;
                }
            }
        }
        private String _MERCHANTS_NAME;
        [DataMember]
        public String MERCHANTS_NAME
        {
            get { return _MERCHANTS_NAME; }
            set
            {
                if (_MERCHANTS_NAME != value)
                {
                    _MERCHANTS_NAME = value;
                }
            }
        }
        private int? _SERVERPART_ID;
        [DataMember]
        public int? SERVERPART_ID
        {
            get { return _SERVERPART_ID; }
            set
            {
                if (_SERVERPART_ID != value)
                {
                    _SERVERPART_ID = value;
                }
            }
        }
        private String _SERVERPART_NAME;
        [DataMember]
        public String SERVERPART_NAME
        {
            get { return _SERVERPART_NAME; }
            set
            {
                if (_SERVERPART_NAME != value)
                {
                    _SERVERPART_NAME = value;
                }
            }
        }
        /// <summary>
        /// Unlike the other _ID members, this one is a String, so it takes any text, is compared by
        /// content, and treats null and "" as distinct.
        /// </summary>
        private String _SERVERPARTSHOP_ID;
        [DataMember]
        public String SERVERPARTSHOP_ID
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
        private String _SERVERPARTSHOP_NAME;
        [DataMember]
        public String SERVERPARTSHOP_NAME
        {
            get { return _SERVERPARTSHOP_NAME; }
            set
            {
                if (_SERVERPARTSHOP_NAME != value)
                {
                    _SERVERPARTSHOP_NAME = value;
                }
            }
        }
        private int? _BUSINESS_TYPE;
        [DataMember]
        public int? BUSINESS_TYPE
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
        private int? _BUSINESS_BRAND;
        [DataMember]
        public int? BUSINESS_BRAND
        {
            get { return _BUSINESS_BRAND; }
            set
            {
                if (_BUSINESS_BRAND != value)
                {
                    _BUSINESS_BRAND = value;
                }
            }
        }
        private String _BUSINESS_BRANDNAME;
        [DataMember]
        public String BUSINESS_BRANDNAME
        {
            get { return _BUSINESS_BRANDNAME; }
            set
            {
                if (_BUSINESS_BRANDNAME != value)
                {
                    _BUSINESS_BRANDNAME = value;
                }
            }
        }
        /// <summary>
        /// These Double? amounts are binary floating point, so 0.1 + 0.2 arrives as
        /// 0.30000000000000004; totals built elsewhere may differ from exact decimals in the last
        /// digits, and the setter stores them unrounded.
        /// </summary>
        private Double? _REVENUE_ACCOUNT;
        [DataMember]
        public Double? REVENUE_ACCOUNT
        {
            get { return _REVENUE_ACCOUNT; }
            set
            {
                if (_REVENUE_ACCOUNT != value)
                {
                    _REVENUE_ACCOUNT = value;
                }
            }
        }
        /// <summary>
        /// Stored separately from REVENUE_ACCOUNT; the class does not derive either amount from the
        /// other or keep them consistent.
        /// </summary>
        private Double? _ACTUAL_REVENUE;
        [DataMember]
        public Double? ACTUAL_REVENUE
        {
            get { return _ACTUAL_REVENUE; }
            set
            {
                if (_ACTUAL_REVENUE != value)
                {
                    _ACTUAL_REVENUE = value;
                }
            }
        }
        /// <summary>
        /// int? here, so fractional counts cannot be assigned without a cast, which truncates
        /// toward zero: (int)2.9 stores 2.
        /// </summary>
        private int? _TICKET_COUNT;
        [DataMember]
        public int? TICKET_COUNT
        {
            get { return _TICKET_COUNT; }
            set
            {
                if (_TICKET_COUNT != value)
                {
                    _TICKET_COUNT = value;
                }
            }
        }

    }
}
