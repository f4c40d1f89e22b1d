/*
 * Holds one flat record of shop fields as nullable values that DataContractSerializer-based code
 * writes and reads through the public properties. Every property wraps a private backing field.
 * Its setter compares the incoming value with the stored one and assigns only when they differ,
 * and its getter returns the field unchanged. No property validates, converts or derives anything,
 * so nulls, empty strings and out-of-range numbers are kept exactly as given. No property reads
 * another or shares state with it, so callers and the serializer may set them in any order.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// SERVERPARTSHOP_LOG数据实体对象
    /// </summary>
    [DataContract]
    public class SERVERPARTSHOP_LOGModel
    {
        #region Model
        /// <summary>
        /// Every backing field is a nullable value type or a string, so each starts as null. A
        /// property never assigned reads back as null, never as 0, an empty string or
        /// DateTime.MinValue.
        /// </summary>
        private int? _SERVERPARTSHOP_ID;
        /// <summary>
        /// The singular key is a number while the plural form is free text. Nothing in the class
        /// parses the text or checks it against the number, so the two can disagree without error.
        /// </summary>
        private string _SERVERPARTSHOP_IDS;
        private string _SHOPTRADE;
        private string _SHOPTRADES;
        private string _SHOPNAME;
        private string _SHOPSHORTNAME;
        private int? _ISVALID;
        private int? _SERVERPARTSHOP_INDEX;
        private string _TOPPERSON;
        private string _TOPPERSON_MOBILE;
        private string _LINKMAN;
        private string _LINKMAN_MOBILE;
        private int? _SERVERPART_ID;
        private string _SERVERPART_IDS;
        private string _SERVERPART_NAME;
        private int? _SHOPREGION;
        private string _SHOPCODE;
        /// <summary>
        /// ROYALTYRATE and BUSINESSAREA are binary doubles, so a decimal fraction such as 0.1 is
        /// stored only approximately. No range is enforced, and negative values or NaN are
        /// accepted.
        /// </summary>
        private double? _ROYALTYRATE;
        private string _BUSINESS_UNIT;
        /// <summary>
        /// The same model mixes date representations: BUSINESS_DATE and BUSINESS_ENDDATE are
        /// DateTime? values, while BUS_STARTDATE and the OPERATE_DATE fields are plain strings that
        /// are never parsed or format-checked here.
        /// </summary>
        private DateTime? _BUSINESS_DATE;
        private string _BUS_STARTDATE;
        private double? _BUSINESSAREA;
        /// <summary>
        /// The short? fields hold -32768 to 32767. A caller holding an int must cast, and an
        /// unchecked cast of 40000 wraps to -25536 before it ever reaches the setter.
        /// </summary>
        private short? _SETTLINGACCOUNTS;
        private int? _SELLER_ID;
        private short? _BUSINESS_TYPE;
        private short? _BUSINESS_STATE;
        private short? _BUSINESS_REGION;
        private short? _BUSINESS_NATURE;
        private short? _STATISTIC_TYPE;
        private DateTime? _BUSINESS_ENDDATE;
        private int? _REGISTERCOMPACT_ID;
        private string _BUSINESS_TRADE;
        private short? _BUSINESS_BRAND;
        /// <summary>
        /// STATISTICS_TYPE is text rather than a number. Any code matching its codes compares
        /// strings, so "1" and " 1" are different values.
        /// </summary>
        private string _STATISTICS_TYPE;
        /// <summary>
        /// STAFF_ID is a double? here, and doubles hold integers exactly only up to 2^53. An id of
        /// 9007199254740993 would be stored as 9007199254740992.
        /// </summary>
        private double? _STAFF_ID;
        private string _STAFF_NAME;
        private string _OPERATE_DATE;
        /// <summary>
        /// The range ends are independent strings. The class never checks that the start precedes
        /// the end or that either is a valid date.
        /// </summary>
        private string _OPERATE_DATE_Start;
        private string _OPERATE_DATE_End;
        private string _SERVERPARTSHOP_DESC;

        /// <summary>
        /// SERVERPARTSHOP_ID
        /// </summary>
        [DataMember]
        public int? SERVERPARTSHOP_ID
        {
            // The lifted != on int? treats null as a distinct value. For null to 5, null != 5 is
            // true, so 5 is stored. For null to null, the comparison is false and the write is
            // skipped. Either way the field ends equal to value, so the guard changes no result.
            set
            {

                if (_SERVERPARTSHOP_ID != value)
                {
                    // Deserialization assigns members through these setters. Because no Name is
                    // given on the DataMember, the property name is the serialized element name,
                    // so renaming a property changes the contract for every peer.
                    _SERVERPARTSHOP_ID = value;
                }
            }
            // Returns the stored field directly, with no default substituted for null.
            get { return _SERVERPARTSHOP_ID; }
        }

        /// <summary>
        /// SERVERPARTSHOP_IDS
        /// </summary>
        [DataMember]
        public string SERVERPARTSHOP_IDS
        {
            // For strings, != compares contents, not references, so a second "A,B" instance equal
            // to the stored one skips the write. An empty string and null are different, so ""
            // replaces a stored null.
            set
            {

                if (_SERVERPARTSHOP_IDS != value)
                {
                    _SERVERPARTSHOP_IDS = value;
                }
            }
            get { return _SERVERPARTSHOP_IDS; }
        }

        /// <summary>
        /// SHOPTRADE
        /// </summary>
        [DataMember]
        public string SHOPTRADE
        {
            set
            {

                if (_SHOPTRADE != value)
                {
                    _SHOPTRADE = value;
                }
            }
            get { return _SHOPTRADE; }
        }

        /// <summary>
        /// SHOPTRADES
        /// </summary>
        [DataMember]
        public string SHOPTRADES
        {
            set
            {

                if (_SHOPTRADES != value)
                {
                    _SHOPTRADES = value;
                }
            }
            get { return _SHOPTRADES; }
        }

        /// <summary>
        /// SHOPNAME
        /// </summary>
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

        /// <summary>
        /// SHOPSHORTNAME
        /// </summary>
        [DataMember]
        public string SHOPSHORTNAME
        {
            set
            {

                if (_SHOPSHORTNAME != value)
                {
                    _SHOPSHORTNAME = value;
                }
            }
            get { return _SHOPSHORTNAME; }
        }

        /// <summary>
        /// ISVALID
        /// </summary>
        [DataMember]
        public int? ISVALID
        {
            // ISVALID accepts any int or null. Nothing maps it to a bool or limits it to
            // particular codes.
            set
            {

                if (_ISVALID != value)
                {
                    _ISVALID = value;
                }
            }
            get { return _ISVALID; }
        }

        /// <summary>
        /// SERVERPARTSHOP_INDEX
        /// </summary>
        [DataMember]
        public int? SERVERPARTSHOP_INDEX
        {
            set
            {

                if (_SERVERPARTSHOP_INDEX != value)
                {
                    _SERVERPARTSHOP_INDEX = value;
                }
            }
            get { return _SERVERPARTSHOP_INDEX; }
        }

        /// <summary>
        /// TOPPERSON
        /// </summary>
        [DataMember]
        public string TOPPERSON
        {
            set
            {

                if (_TOPPERSON != value)
                {
                    _TOPPERSON = value;
                }
            }
            get { return _TOPPERSON; }
        }

        /// <summary>
        /// TOPPERSON_MOBILE
        /// </summary>
        [DataMember]
        public string TOPPERSON_MOBILE
        {
            set
            {

                if (_TOPPERSON_MOBILE != value)
                {
                    _TOPPERSON_MOBILE = value;
                }
            }
            get { return _TOPPERSON_MOBILE; }
        }

        /// <summary>
        /// LINKMAN
        /// </summary>
        [DataMember]
        public string LINKMAN
        {
            set
            {

                if (_LINKMAN != value)
                {
                    _LINKMAN = value;
                }
            }
            get { return _LINKMAN; }
        }

        /// <summary>
        /// LINKMAN_MOBILE
        /// </summary>
        [DataMember]
        public string LINKMAN_MOBILE
        {
            set
            {

                if (_LINKMAN_MOBILE != value)
                {
                    _LINKMAN_MOBILE = value;
                }
            }
            get { return _LINKMAN_MOBILE; }
        }

        /// <summary>
        /// SERVERPART_ID
        /// </summary>
        [DataMember]
        public int? SERVERPART_ID
        {
            set
            {

                // When deserializing, the setter runs only for elements present in the payload. A
                // missing SERVERPART_ID leaves the field at its null default rather than clearing
                // a previously held value.
                if (_SERVERPART_ID != value)
                {
                    _SERVERPART_ID = value;
                }
            }
            get { return _SERVERPART_ID; }
        }

        /// <summary>
        /// SERVERPART_IDS
        /// </summary>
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

        /// <summary>
        /// SERVERPART_NAME
        /// </summary>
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

        /// <summary>
        /// SHOPREGION
        /// </summary>
        [DataMember]
        public int? SHOPREGION
        {
            set
            {

                if (_SHOPREGION != value)
                {
                    _SHOPREGION = value;
                }
            }
            get { return _SHOPREGION; }
        }

        /// <summary>
        /// SHOPCODE
        /// </summary>
        [DataMember]
        public string SHOPCODE
        {
            set
            {

                if (_SHOPCODE != value)
                {
                    _SHOPCODE = value;
                }
            }
            get { return _SHOPCODE; }
        }

        /// <summary>
        /// ROYALTYRATE
        /// </summary>
        [DataMember]
        public double? ROYALTYRATE
        {
            // For double?, NaN != NaN is true, so assigning NaN over a stored NaN still performs
            // the write. The stored result is the same either way.
            set
            {

                if (_ROYALTYRATE != value)
                {
                    _ROYALTYRATE = value;
                }
            }
            get { return _ROYALTYRATE; }
        }

        /// <summary>
        /// BUSINESS_UNIT
        /// </summary>
        [DataMember]
        public string BUSINESS_UNIT
        {
            set
            {

                if (_BUSINESS_UNIT != value)
                {
                    _BUSINESS_UNIT = value;
                }
            }
            get { return _BUSINESS_UNIT; }
        }

        /// <summary>
        /// BUSINESS_DATE
        /// </summary>
        [DataMember]
        public DateTime? BUSINESS_DATE
        {
            // DateTime equality compares only ticks and ignores Kind. Assigning a Utc value over a
            // Local one with identical ticks counts as equal, so the write is skipped and the
            // older Local Kind is kept.
            set
            {

                if (_BUSINESS_DATE != value)
                {
                    _BUSINESS_DATE = value;
                }
            }
            get { return _BUSINESS_DATE; }
        }

        /// <summary>
        /// BUS_STARTDATE
        /// </summary>
        [DataMember]
        public string BUS_STARTDATE
        {
            set
            {

                if (_BUS_STARTDATE != value)
                {
                    _BUS_STARTDATE = value;
                }
            }
            get { return _BUS_STARTDATE; }
        }

        /// <summary>
        /// BUSINESSAREA
        /// </summary>
        [DataMember]
        public double? BUSINESSAREA
        {
            set
            {

                if (_BUSINESSAREA != value)
                {
                    _BUSINESSAREA = value;
                }
            }
            get { return _BUSINESSAREA; }
        }

        /// <summary>
        /// SETTLINGACCOUNTS
        /// </summary>
        [DataMember]
        public short? SETTLINGACCOUNTS
        {
            // Null and zero are distinct here. A stored 0 is replaced by null because 0 != null is
            // true.
            set
            {

                if (_SETTLINGACCOUNTS != value)
                {
                    _SETTLINGACCOUNTS = value;
                }
            }
            get { return _SETTLINGACCOUNTS; }
        }

        /// <summary>
        /// SELLER_ID
        /// </summary>
        [DataMember]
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

        /// <summary>
        /// BUSINESS_TYPE
        /// </summary>
        [DataMember]
        public short? BUSINESS_TYPE
        {
            set
            {

                if (_BUSINESS_TYPE != value)
                {
                    _BUSINESS_TYPE = value;
                }
            }
            get { return _BUSINESS_TYPE; }
        }

        /// <summary>
        /// BUSINESS_STATE
        /// </summary>
        [DataMember]
        public short? BUSINESS_STATE
        {
            set
            {

                if (_BUSINESS_STATE != value)
                {
                    _BUSINESS_STATE = value;
                }
            }
            get { return _BUSINESS_STATE; }
        }

        /// <summary>
        /// BUSINESS_REGION
        /// </summary>
        [DataMember]
        public short? BUSINESS_REGION
        {
            set
            {

                if (_BUSINESS_REGION != value)
                {
                    _BUSINESS_REGION = value;
                }
            }
            get { return _BUSINESS_REGION; }
        }

        /// <summary>
        /// BUSINESS_NATURE
        /// </summary>
        [DataMember]
        public short? BUSINESS_NATURE
        {
            set
            {

                if (_BUSINESS_NATURE != value)
                {
                    _BUSINESS_NATURE = value;
                }
            }
            get { return _BUSINESS_NATURE; }
        }

        /// <summary>
        /// STATISTIC_TYPE
        /// </summary>
        [DataMember]
        public short? STATISTIC_TYPE
        {
            set
            {

                if (_STATISTIC_TYPE != value)
                {
                    _STATISTIC_TYPE = value;
                }
            }
            get { return _STATISTIC_TYPE; }
        }

        /// <summary>
        /// BUSINESS_ENDDATE
        /// </summary>
        [DataMember]
        public DateTime? BUSINESS_ENDDATE
        {
            // The Kind rule for DateTime also applies here. The class never checks that
            // BUSINESS_ENDDATE falls after BUSINESS_DATE.
            set
            {

                if (_BUSINESS_ENDDATE != value)
                {
                    _BUSINESS_ENDDATE = value;
                }
            }
            get { return _BUSINESS_ENDDATE; }
        }

        /// <summary>
        /// REGISTERCOMPACT_ID
        /// </summary>
        [DataMember]
        public int? REGISTERCOMPACT_ID
        {
            set
            {

                if (_REGISTERCOMPACT_ID != value)
                {
                    _REGISTERCOMPACT_ID = value;
                }
            }
            get { return _REGISTERCOMPACT_ID; }
        }

        /// <summary>
        /// BUSINESS_TRADE
        /// </summary>
        [DataMember]
        public string BUSINESS_TRADE
        {
            set
            {

                if (_BUSINESS_TRADE != value)
                {
                    _BUSINESS_TRADE = value;
                }
            }
            get { return _BUSINESS_TRADE; }
        }

        /// <summary>
        /// BUSINESS_BRAND
        /// </summary>
        [DataMember]
        public short? BUSINESS_BRAND
        {
            set
            {

                if (_BUSINESS_BRAND != value)
                {
                    _BUSINESS_BRAND = value;
                }
            }
            get { return _BUSINESS_BRAND; }
        }

        /// <summary>
        /// 变更字段 1新增 2修改
        /// </summary>
        [DataMember]
        public string STATISTICS_TYPE
        {
            // The string comparison is ordinal and case-sensitive. Any value, including codes
            // outside those in the summary, is stored unchanged.
            set
            {

                if (_STATISTICS_TYPE != value)
                {
                    _STATISTICS_TYPE = value;
                }
            }
            get { return _STATISTICS_TYPE; }
        }

        /// <summary>
        /// STAFF_ID
        /// </summary>
        [DataMember]
        public double? STAFF_ID
        {
            // Whole-number staff ids pass through a double, so code reading this property must
            // convert back to an integer type itself, and 12.9 would truncate to 12 under an
            // explicit int cast.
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
        /// STAFF_NAME
        /// </summary>
        [DataMember]
        public string STAFF_NAME
        {
            set
            {

                if (_STAFF_NAME != value)
                {
                    _STAFF_NAME = value;
                }
            }
            get { return _STAFF_NAME; }
        }

        /// <summary>
        /// OPERATE_DATE
        /// </summary>
        [DataMember]
        public string OPERATE_DATE
        {
            // Stored as text, so the value's format is whatever the caller supplies. No parsing or
            // time-zone handling happens in the class.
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
        /// OPERATE_DATE_Start
        /// </summary>
        [DataMember]
        public string OPERATE_DATE_Start
        {
            set
            {

                if (_OPERATE_DATE_Start != value)
                {
                    _OPERATE_DATE_Start = value;
                }
            }
            get { return _OPERATE_DATE_Start; }
        }

        /// <summary>
        /// OPERATE_DATE_End
        /// </summary>
        [DataMember]
        public string OPERATE_DATE_End
        {
            // A start without an end, or the reverse, is accepted. Each property is set and read
            // on its own.
            set
            {

                if (_OPERATE_DATE_End != value)
                {
                    _OPERATE_DATE_End = value;
                }
            }
            get { return _OPERATE_DATE_End; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string SERVERPARTSHOP_DESC
        {
            // Free text of any length. Null and the empty string stay distinguishable.
            set
            {

                if (_SERVERPARTSHOP_DESC != value)
                {
                    _SERVERPARTSHOP_DESC = value;
                }
            }
            // Returns the stored description, possibly null.
            get { return _SERVERPARTSHOP_DESC; }
        }
        #endregion Model
    }
}
