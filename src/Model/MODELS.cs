/*
 * Two plain data holders that carry an address record and a sale bill record across a
 * DataContractSerializer boundary. Each private field backs exactly one public property, and each
 * property is marked DataMember, so the serializer reads and writes the properties while the
 * fields stay out of the contract. Neither class has constructors, methods or validation, and a
 * new instance starts with every member null because all fields are Nullable<T> or string.
 * SALEADDRESSModel carries a SALEBILL_ID of the same type as SALEBILLModel's key, but nothing here
 * links or checks the two. Callers may set and read properties in any order.
 */
namespace AlsaRen.Common.Model
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// DataContract makes serialization opt-in, so only members tagged DataMember take part. No
    /// Order is given, so DataContractSerializer writes members in alphabetical order of their
    /// names. ADDRESS therefore comes out first and SALEADDRESS_ID well after it, whatever the
    /// declaration order.
    /// </summary>
    [DataContract]
    public class SALEADDRESSModel
    {
        /// <summary>
        /// Backing store for SALEADDRESS_ID. Like every field in this class it defaults to null. It
        /// has no DataMember of its own, so it reaches the serialized form only through its
        /// property.
        /// </summary>
        private Nullable<int> _SALEADDRESS_ID;
        /// <summary>
        /// Same type and name as SALEBILLModel.SALEBILL_ID. No code here keeps the two values
        /// matched, so a mismatch or a null is accepted without complaint.
        /// </summary>
        private Nullable<int> _SALEBILL_ID;
        private string _USER_NAME;
        /// <summary>
        /// Declared as Nullable&lt;short&gt;, so only values in -32768..32767 or null can be
        /// stored. This class gives no meaning to the numeric codes.
        /// </summary>
        private Nullable<short> _USER_SEX;
        /// <summary>
        /// Phone, address and doorplate are stored as free text with no length or format check, and
        /// null is accepted.
        /// </summary>
        private string _MOBILEPHONE;
        private string _ADDRESS;
        private string _DOORPLATE;
        /// <summary>
        /// ISVALID is an int code rather than a bool, so any integer or null is accepted. This
        /// class gives no meaning to particular values.
        /// </summary>
        private Nullable<int> _ISVALID;
        /// <summary>
        /// The create and update stamps are plain settable members. Nothing here fills CREATE_DATE
        /// or UPDATE_DATE automatically, or keeps each staff id in step with its staff name.
        /// </summary>
        private Nullable<int> _CREATE_STAFF_ID;
        private string _CREATE_STAFF_NAME;
        private Nullable<DateTime> _CREATE_DATE;
        private Nullable<int> _UPDATE_STAFF_ID;
        private string _UPDATE_STAFF_NAME;
        private Nullable<DateTime> _UPDATE_DATE;

        /// <summary>
        /// DataMember without a Name uses the property name as the serialized member name. Renaming
        /// SALEADDRESS_ID therefore changes the contract, and payloads that use the old name no
        /// longer bind to it. On deserialization, an element absent from the input leaves the
        /// property null.
        /// </summary>
        [DataMember]
        public Nullable<int> SALEADDRESS_ID
        {
            get
            {
                // The getter hands back the field as is. Nullable<int> is a struct, so the caller
                // gets its own value, and changing it does not alter this object.
                return _SALEADDRESS_ID;
            }
            set
            {
                // Nullable<int> != is lifted: two nulls count as equal, null against any number
                // counts as different, and two numbers compare by value. Setting 5 over 5 skips
                // the store, and setting null over 5 stores null. Either way the field ends equal
                // to value, and no event or other effect follows.
                if ((_SALEADDRESS_ID != value))
                {
                    _SALEADDRESS_ID = value;
                }
            }
        }

        [DataMember]
        public Nullable<int> SALEBILL_ID
        {
            get
            {
                return _SALEBILL_ID;
            }
            set
            {
                if ((_SALEBILL_ID != value))
                {
                    _SALEBILL_ID = value;
                }
            }
        }

        [DataMember]
        public string USER_NAME
        {
            get
            {
                // For a string the getter returns the stored reference. Strings are immutable, so
                // callers cannot change this object's text through it.
                return _USER_NAME;
            }
            set
            {
                // String != compares the text ordinally and case-sensitively, not by reference.
                // Assigning a different instance that holds the same characters skips the store
                // and keeps the old instance. Changing only case, such as "ab" to "AB", counts as
                // different and is stored.
                if ((_USER_NAME != value))
                {
                    _USER_NAME = value;
                }
            }
        }

        [DataMember]
        public Nullable<short> USER_SEX
        {
            get
            {
                return _USER_SEX;
            }
            set
            {
                // Both sides are Nullable<short> and compare by numeric value after lifting, so
                // the same null and number rules as the int setters apply.
                if ((_USER_SEX != value))
                {
                    _USER_SEX = value;
                }
            }
        }

        [DataMember]
        public string MOBILEPHONE
        {
            get
            {
                return _MOBILEPHONE;
            }
            set
            {
                if ((_MOBILEPHONE != value))
                {
                    _MOBILEPHONE = value;
                }
            }
        }

        [DataMember]
        public string ADDRESS
        {
            get
            {
                return _ADDRESS;
            }
            set
            {
                if ((_ADDRESS != value))
                {
                    _ADDRESS = value;
                }
            }
        }

        [DataMember]
        public string DOORPLATE
        {
            get
            {
                return _DOORPLATE;
            }
            set
            {
                if ((_DOORPLATE != value))
                {
                    _DOORPLATE = value;
                }
            }
        }

        [DataMember]
        public Nullable<int> ISVALID
        {
            get
            {
                return _ISVALID;
            }
            set
            {
                if ((_ISVALID != value))
                {
                    _ISVALID = value;
                }
            }
        }

        [DataMember]
        public Nullable<int> CREATE_STAFF_ID
        {
            get
            {
                return _CREATE_STAFF_ID;
            }
            set
            {
                if ((_CREATE_STAFF_ID != value))
                {
                    _CREATE_STAFF_ID = value;
                }
            }
        }

        [DataMember]
        public string CREATE_STAFF_NAME
        {
            get
            {
                return _CREATE_STAFF_NAME;
            }
            set
            {
                if ((_CREATE_STAFF_NAME != value))
                {
                    _CREATE_STAFF_NAME = value;
                }
            }
        }

        [DataMember]
        public Nullable<DateTime> CREATE_DATE
        {
            get
            {
                return _CREATE_DATE;
            }
            set
            {
                // DateTime equality compares only ticks and ignores Kind. Setting a Utc value over
                // a Local value with the same ticks is treated as no change, so the field keeps
                // the earlier value and its Kind.
                if ((_CREATE_DATE != value))
                {
                    _CREATE_DATE = value;
                }
            }
        }

        [DataMember]
        public Nullable<int> UPDATE_STAFF_ID
        {
            get
            {
                return _UPDATE_STAFF_ID;
            }
            set
            {
                if ((_UPDATE_STAFF_ID != value))
                {
                    _UPDATE_STAFF_ID = value;
                }
            }
        }

        [DataMember]
        public string UPDATE_STAFF_NAME
        {
            get
            {
                return _UPDATE_STAFF_NAME;
            }
            set
            {
                if ((_UPDATE_STAFF_NAME != value))
                {
                    _UPDATE_STAFF_NAME = value;
                }
            }
        }

        [DataMember]
        public Nullable<DateTime> UPDATE_DATE
        {
            get
            {
                return _UPDATE_DATE;
            }
            set
            {
                // Same tick-only rule as CREATE_DATE, so a new value that differs only in Kind is
                // not stored.
                if ((_UPDATE_DATE != value))
                {
                    _UPDATE_DATE = value;
                }
            }
        }
    }

    /// <summary>
    /// Uses the same opt-in contract as SALEADDRESSModel, and all 45 properties take part. Without
    /// Order values the serializer writes members alphabetically, so COMMENT_STATE comes first and
    /// SALEBILL_ID falls among the names starting with S.
    /// </summary>
    [DataContract]
    public class SALEBILLModel
    {
        /// <summary>
        /// Key of the bill. It is nullable, and nothing in this class generates it, checks it or
        /// makes it unique.
        /// </summary>
        private Nullable<int> _SALEBILL_ID;
        private string _SALEBILL_CODE;
        /// <summary>
        /// SALEBILL_TYPE and the other int code fields below are stored without range checks. This
        /// class gives no meaning to their values.
        /// </summary>
        private Nullable<int> _SALEBILL_TYPE;
        private Nullable<int> _MEMBERSHIP_ID;
        /// <summary>
        /// PROVINCE_CODE is an int, so leading zeros cannot be kept in it. SERVERPART_CODE and
        /// SHOPCODE are strings and keep their text exactly as given.
        /// </summary>
        private Nullable<int> _PROVINCE_CODE;
        /// <summary>
        /// Each id and its matching code and name strings are independent members. Setting
        /// SERVERPART_ID does not update SERVERPART_CODE or SERVERPART_NAME, and the same holds for
        /// the shop members.
        /// </summary>
        private Nullable<int> _SERVERPART_ID;
        private string _SERVERPART_CODE;
        private string _SERVERPART_NAME;
        private Nullable<int> _SERVERPARTSHOP_ID;
        private string _SHOPCODE;
        private string _SHOPNAME;
        private string _MACHINECODE;
        private string _ORDER_PERSON;
        private string _ORDER_PERSONTEL;
        /// <summary>
        /// Three independent timestamps. Nothing here requires RESERVATION_ENDDATE to fall after
        /// RESERVATION_DATE, or ORDER_DATE to come before either.
        /// </summary>
        private Nullable<DateTime> _ORDER_DATE;
        private Nullable<DateTime> _RESERVATION_DATE;
        private Nullable<DateTime> _RESERVATION_ENDDATE;
        /// <summary>
        /// RECORD_COUNT is an int but TOTAL_COUNT is a double, so the total can hold fractional
        /// quantities such as 1.5. No code here relates one count to the other.
        /// </summary>
        private Nullable<int> _RECORD_COUNT;
        private Nullable<double> _TOTAL_COUNT;
        /// <summary>
        /// Money and score values are doubles, so sums built from them may carry binary rounding;
        /// for example, 0.1 + 0.2 yields 0.30000000000000004. Nothing here derives PAY_AMOUNT or
        /// COST_AMOUNT from ORDER_AMOUNT, COUPON_AMOUNT or PACK_AMOUNT, and each is stored as
        /// given.
        /// </summary>
        private Nullable<double> _ORDER_AMOUNT;
        private Nullable<double> _COUPON_AMOUNT;
        private Nullable<double> _PACK_AMOUNT;
        private Nullable<double> _CONSUME_SCORE;
        private Nullable<double> _PAY_AMOUNT;
        private Nullable<double> _COST_AMOUNT;
        /// <summary>
        /// The state, take, pack and pay method fields are int codes. Any integer or null is
        /// accepted, and the setters enforce no transitions between states.
        /// </summary>
        private Nullable<int> _SALEBILL_STATE;
        private Nullable<int> _COMMENT_STATE;
        private string _SALEBILL_DESC;
        private Nullable<int> _TAKE_TYPE;
        private Nullable<int> _PACK_TYPE;
        /// <summary>
        /// TAKE_NUMBER and TABLE_NUMBER are strings, so values keep leading zeros and letters
        /// exactly as supplied.
        /// </summary>
        private string _TAKE_NUMBER;
        private string _TABLE_NUMBER;
        private Nullable<int> _PAY_METHOD;
        /// <summary>
        /// The two WeChat identifiers and WECHATAPP_APPID are stored as given, with no format or
        /// length check.
        /// </summary>
        private string _WECHAT_OPENID;
        private string _WECHAT_UNIONID;
        /// <summary>
        /// COUPON_ID and COUPON_SEND_ID are separate nullable ints. Setting one does not set or
        /// clear the other, and neither changes COUPON_AMOUNT.
        /// </summary>
        private Nullable<int> _COUPON_ID;
        private Nullable<int> _COUPON_SEND_ID;
        private Nullable<int> _TRANSFER_STATE;
        private Nullable<int> _WECHATAPPSIGN_ID;
        private string _WECHATAPP_APPID;
        private string _WECHATAPPSIGN_NAME;
        /// <summary>
        /// The owner unit and recommend members each pair an id with a name, but as elsewhere
        /// nothing keeps each pair consistent.
        /// </summary>
        private Nullable<int> _OWNERUNIT_ID;
        private string _OWNERUNIT_NAME;
        private Nullable<int> _RECOMMEND_ID;
        private string _RECOMMEND_NAME;

        /// <summary>
        /// Serialized under the member name SALEBILL_ID, the same name SALEADDRESSModel uses for
        /// its own member of this type.
        /// </summary>
        [DataMember]
        public Nullable<int> SALEBILL_ID
        {
            get
            {
                return _SALEBILL_ID;
            }
            set
            {
                // Same lifted comparison as in SALEADDRESSModel. Null against a number is a
                // change, while two nulls or two equal numbers are not.
                if ((_SALEBILL_ID != value))
                {
                    _SALEBILL_ID = value;
                }
            }
        }

        [DataMember]
        public string SALEBILL_CODE
        {
            get
            {
                return _SALEBILL_CODE;
            }
            set
            {
                // The string comparison is ordinal, so codes that differ only in case, such as
                // "a01" and "A01", are distinct and the new one is stored.
                if ((_SALEBILL_CODE != value))
                {
                    _SALEBILL_CODE = value;
                }
            }
        }

        [DataMember]
        public Nullable<int> SALEBILL_TYPE
        {
            get
            {
                return _SALEBILL_TYPE;
            }
            set
            {
                if ((_SALEBILL_TYPE != value))
                {
                    _SALEBILL_TYPE = value;
                }
            }
        }

        [DataMember]
        public Nullable<int> MEMBERSHIP_ID
        {
            get
            {
                return _MEMBERSHIP_ID;
            }
            set
            {
                if ((_MEMBERSHIP_ID != value))
                {
                    _MEMBERSHIP_ID = value;
                }
            }
        }

        [DataMember]
        public Nullable<int> PROVINCE_CODE
        {
            get
            {
                return _PROVINCE_CODE;
            }
            set
            {
                if ((_PROVINCE_CODE != value))
                {
                    _PROVINCE_CODE = value;
                }
            }
        }

        [DataMember]
        public Nullable<int> SERVERPART_ID
        {
            get
            {
                return _SERVERPART_ID;
            }
            set
            {
                if ((_SERVERPART_ID != value))
                {
                    _SERVERPART_ID = value;
                }
            }
        }

        [DataMember]
        public string SERVERPART_CODE
        {
            get
            {
                return _SERVERPART_CODE;
            }
            set
            {
                if ((_SERVERPART_CODE != value))
                {
                    _SERVERPART_CODE = value;
                }
            }
        }

        [DataMember]
        public string SERVERPART_NAME
        {
            get
            {
                return _SERVERPART_NAME;
            }
            set
            {
                if ((_SERVERPART_NAME != value))
                {
                    _SERVERPART_NAME = value;
                }
            }
        }

        [DataMember]
        public Nullable<int> SERVERPARTSHOP_ID
        {
            get
            {
                return _SERVERPARTSHOP_ID;
            }
            set
            {
                if ((_SERVERPARTSHOP_ID != value))
                {
                    _SERVERPARTSHOP_ID = value;
                }
            }
        }

        [DataMember]
        public string SHOPCODE
        {
            get
            {
                return _SHOPCODE;
            }
            set
            {
                if ((_SHOPCODE != value))
                {
                    _SHOPCODE = value;
                }
            }
        }

        [DataMember]
        public string SHOPNAME
        {
            get
            {
                return _SHOPNAME;
            }
            set
            {
                if ((_SHOPNAME != value))
                {
                    _SHOPNAME = value;
                }
            }
        }

        [DataMember]
        public string MACHINECODE
        {
            get
            {
                return _MACHINECODE;
            }
            set
            {
                if ((_MACHINECODE != value))
                {
                    _MACHINECODE = value;
                }
            }
        }

        [DataMember]
        public string ORDER_PERSON
        {
            get
            {
                return _ORDER_PERSON;
            }
            set
            {
                if ((_ORDER_PERSON != value))
                {
                    _ORDER_PERSON = value;
                }
            }
        }

        [DataMember]
        public string ORDER_PERSONTEL
        {
            get
            {
                return _ORDER_PERSONTEL;
            }
            set
            {
                if ((_ORDER_PERSONTEL != value))
                {
                    _ORDER_PERSONTEL = value;
                }
            }
        }

        [DataMember]
        public Nullable<DateTime> ORDER_DATE
        {
            get
            {
                return _ORDER_DATE;
            }
            set
            {
                if ((_ORDER_DATE != value))
                {
                    _ORDER_DATE = value;
                }
            }
        }

        [DataMember]
        public Nullable<DateTime> RESERVATION_DATE
        {
            get
            {
                return _RESERVATION_DATE;
            }
            set
            {
                // Comparing ignores Kind, so re-setting the same instant marked with a different
                // Kind keeps the stored value.
                if ((_RESERVATION_DATE != value))
                {
                    _RESERVATION_DATE = value;
                }
            }
        }

        [DataMember]
        public Nullable<DateTime> RESERVATION_ENDDATE
        {
            get
            {
                return _RESERVATION_ENDDATE;
            }
            set
            {
                if ((_RESERVATION_ENDDATE != value))
                {
                    _RESERVATION_ENDDATE = value;
                }
            }
        }

        [DataMember]
        public Nullable<int> RECORD_COUNT
        {
            get
            {
                return _RECORD_COUNT;
            }
            set
            {
                if ((_RECORD_COUNT != value))
                {
                    _RECORD_COUNT = value;
                }
            }
        }

        [DataMember]
        public Nullable<double> TOTAL_COUNT
        {
            get
            {
                return _TOTAL_COUNT;
            }
            set
            {
                // The lifted double comparison treats NaN as different from every value, NaN
                // included, so setting NaN always stores it. 0.0 and -0.0 compare equal, so
                // setting -0.0 over 0.0 keeps 0.0.
                if ((_TOTAL_COUNT != value))
                {
                    _TOTAL_COUNT = value;
                }
            }
        }

        [DataMember]
        public Nullable<double> ORDER_AMOUNT
        {
            get
            {
                return _ORDER_AMOUNT;
            }
            set
            {
                // The amount setters follow the same double rules. A value that compares equal is
                // not stored, so the field keeps its earlier value, sign of zero included.
                if ((_ORDER_AMOUNT != value))
                {
                    _ORDER_AMOUNT = value;
                }
            }
        }

        [DataMember]
        public Nullable<double> COUPON_AMOUNT
        {
            get
            {
                return _COUPON_AMOUNT;
            }
            set
            {
                if ((_COUPON_AMOUNT != value))
                {
                    _COUPON_AMOUNT = value;
                }
            }
        }

        [DataMember]
        public Nullable<double> PACK_AMOUNT
        {
            get
            {
                return _PACK_AMOUNT;
            }
            set
            {
                if ((_PACK_AMOUNT != value))
                {
                    _PACK_AMOUNT = value;
                }
            }
        }

        [DataMember]
        public Nullable<double> CONSUME_SCORE
        {
            get
            {
                return _CONSUME_SCORE;
            }
            set
            {
                if ((_CONSUME_SCORE != value))
                {
                    _CONSUME_SCORE = value;
                }
            }
        }

        [DataMember]
        public Nullable<double> PAY_AMOUNT
        {
            get
            {
                return _PAY_AMOUNT;
            }
            set
            {
                if ((_PAY_AMOUNT != value))
                {
                    _PAY_AMOUNT = value;
                }
            }
        }

        [DataMember]
        public Nullable<double> COST_AMOUNT
        {
            get
            {
                return _COST_AMOUNT;
            }
            set
            {
                if ((_COST_AMOUNT != value))
                {
                    _COST_AMOUNT = value;
                }
            }
        }

        [DataMember]
        public Nullable<int> SALEBILL_STATE
        {
            get
            {
                return _SALEBILL_STATE;
            }
            set
            {
                // A code is stored only when it differs from the current one. Setting the same
                // code twice leaves the object unchanged, and the class keeps no record of earlier
                // states.
                if ((_SALEBILL_STATE != value))
                {
                    _SALEBILL_STATE = value;
                }
            }
        }

        [DataMember]
        public Nullable<int> COMMENT_STATE
        {
            get
            {
                return _COMMENT_STATE;
            }
            set
            {
                if ((_COMMENT_STATE != value))
                {
                    _COMMENT_STATE = value;
                }
            }
        }

        [DataMember]
        public string SALEBILL_DESC
        {
            get
            {
                return _SALEBILL_DESC;
            }
            set
            {
                if ((_SALEBILL_DESC != value))
                {
                    _SALEBILL_DESC = value;
                }
            }
        }

        [DataMember]
        public Nullable<int> TAKE_TYPE
        {
            get
            {
                return _TAKE_TYPE;
            }
            set
            {
                if ((_TAKE_TYPE != value))
                {
                    _TAKE_TYPE = value;
                }
            }
        }

        [DataMember]
        public Nullable<int> PACK_TYPE
        {
            get
            {
                return _PACK_TYPE;
            }
            set
            {
                if ((_PACK_TYPE != value))
                {
                    _PACK_TYPE = value;
                }
            }
        }

        [DataMember]
        public string TAKE_NUMBER
        {
            get
            {
                return _TAKE_NUMBER;
            }
            set
            {
                if ((_TAKE_NUMBER != value))
                {
                    _TAKE_NUMBER = value;
                }
            }
        }

        [DataMember]
        public string TABLE_NUMBER
        {
            get
            {
                return _TABLE_NUMBER;
            }
            set
            {
                if ((_TABLE_NUMBER != value))
                {
                    _TABLE_NUMBER = value;
                }
            }
        }

        [DataMember]
        public Nullable<int> PAY_METHOD
        {
            get
            {
                return _PAY_METHOD;
            }
            set
            {
                if ((_PAY_METHOD != value))
                {
                    _PAY_METHOD = value;
                }
            }
        }

        [DataMember]
        public string WECHAT_OPENID
        {
            get
            {
                return _WECHAT_OPENID;
            }
            set
            {
                if ((_WECHAT_OPENID != value))
                {
                    _WECHAT_OPENID = value;
                }
            }
        }

        [DataMember]
        public string WECHAT_UNIONID
        {
            get
            {
                return _WECHAT_UNIONID;
            }
            set
            {
                if ((_WECHAT_UNIONID != value))
                {
                    _WECHAT_UNIONID = value;
                }
            }
        }

        [DataMember]
        public Nullable<int> COUPON_ID
        {
            get
            {
                return _COUPON_ID;
            }
            set
            {
                if ((_COUPON_ID != value))
                {
                    _COUPON_ID = value;
                }
            }
        }

        [DataMember]
        public Nullable<int> COUPON_SEND_ID
        {
            get
            {
                return _COUPON_SEND_ID;
            }
            set
            {
                if ((_COUPON_SEND_ID != value))
                {
                    _COUPON_SEND_ID = value;
                }
            }
        }

        [DataMember]
        public Nullable<int> TRANSFER_STATE
        {
            get
            {
                return _TRANSFER_STATE;
            }
            set
            {
                if ((_TRANSFER_STATE != value))
                {
                    _TRANSFER_STATE = value;
                }
            }
        }

        [DataMember]
        public Nullable<int> WECHATAPPSIGN_ID
        {
            get
            {
                return _WECHATAPPSIGN_ID;
            }
            set
            {
                if ((_WECHATAPPSIGN_ID != value))
                {
                    _WECHATAPPSIGN_ID = value;
                }
            }
        }

        [DataMember]
        public string WECHATAPP_APPID
        {
            get
            {
                return _WECHATAPP_APPID;
            }
            set
            {
                if ((_WECHATAPP_APPID != value))
                {
                    _WECHATAPP_APPID = value;
                }
            }
        }

        [DataMember]
        public string WECHATAPPSIGN_NAME
        {
            get
            {
                return _WECHATAPPSIGN_NAME;
            }
            set
            {
                if ((_WECHATAPPSIGN_NAME != value))
                {
                    _WECHATAPPSIGN_NAME = value;
                }
            }
        }

        [DataMember]
        public Nullable<int> OWNERUNIT_ID
        {
            get
            {
                return _OWNERUNIT_ID;
            }
            set
            {
                if ((_OWNERUNIT_ID != value))
                {
                    _OWNERUNIT_ID = value;
                }
            }
        }

        [DataMember]
        public string OWNERUNIT_NAME
        {
            get
            {
                return _OWNERUNIT_NAME;
            }
            set
            {
                if ((_OWNERUNIT_NAME != value))
                {
                    _OWNERUNIT_NAME = value;
                }
            }
        }

        [DataMember]
        public Nullable<int> RECOMMEND_ID
        {
            get
            {
                return _RECOMMEND_ID;
            }
            set
            {
                if ((_RECOMMEND_ID != value))
                {
                    _RECOMMEND_ID = value;
                }
            }
        }

        /// <summary>
        /// Last member of the contract. Like the other name strings, it is not filled in from
        /// RECOMMEND_ID.
        /// </summary>
        [DataMember]
        public string RECOMMEND_NAME
        {
            get
            {
                return _RECOMMEND_NAME;
            }
            set
            {
                // Like every setter in these classes, this one only compares and assigns. It
                // raises no change notification and does no trimming or validation.
                if ((_RECOMMEND_NAME != value))
                {
                    _RECOMMEND_NAME = value;
                }
            }
        }
    }
}
