/*
 * Holds one record as a set of nullable values for data contract serialization. Each public
 * property is marked [DataMember] and reads or writes its own private backing field, and all of
 * those fields are declared at the end of the class. No property reads or changes another, so
 * related members such as SERVERPART_ID and SERVERPART_IDS, or CHECK_STARTDATE and
 * CHECK_STARTDATE_SEARCH, are not kept in step here. Every setter assigns only when the new value
 * compares unequal under the type's own equality, which for the decimal? and DateTime? members can
 * keep an old value that differs only in scale or Kind. A new instance has every property null.
 */
namespace AlsaRen.Common.Model
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// With [DataContract], serialization is opt-in: only members marked [DataMember] are written
    /// and read. The backing fields are therefore not serialized directly, and a property added
    /// without the attribute would be left out. No Name is given, so each member appears under its
    /// property name, and renaming a property changes the serialized name.
    /// </summary>
    [DataContract]
    public class ABNORMALAUDITModel
    {
        #region 模型
        /// <summary>
        /// When a serialized record lacks this member it stays null after deserialization, as does
        /// any other member here, since none sets IsRequired.
        /// </summary>
        [DataMember]
        public int? ABNORMALAUDIT_ID
        {
            get
            {
                return this._ABNORMALAUDIT_ID;
            }
            set
            {
                // The lifted != is true when exactly one side is null or both hold different
                // numbers, so going from null to 5 assigns and from null to null does not.
                // Skipping an equal int gives the same stored result as assigning it, and nothing
                // is raised either way.
                if (this._ABNORMALAUDIT_ID != value)
                {
                    this._ABNORMALAUDIT_ID = value;
                }
            }
        }
        [DataMember]
        public int? ENDACCOUNT_ID
        {
            get
            {
                return this._ENDACCOUNT_ID;
            }
            set
            {
                if (this._ENDACCOUNT_ID != value)
                {
                    this._ENDACCOUNT_ID = value;
                }
            }
        }
        /// <summary>
        /// An integer, so a code written with leading zeros, like 0123, is held as 123.
        /// </summary>
        [DataMember]
        public int? PROVINCE_CODE
        {
            get
            {
                return this._PROVINCE_CODE;
            }
            set
            {
                if (this._PROVINCE_CODE != value)
                {
                    this._PROVINCE_CODE = value;
                }
            }
        }
        /// <summary>
        /// Kept as a single string rather than a list; nothing in this class splits or checks its
        /// contents.
        /// </summary>
        [DataMember]
        public string SPREGIONTYPE_IDS
        {
            get
            {
                return this._SPREGIONTYPE_IDS;
            }
            set
            {
                // String != compares characters ordinally, so "a" and "A" differ and both get
                // stored. An empty string also counts as different from null and replaces it.
                if (this._SPREGIONTYPE_IDS != value)
                {
                    this._SPREGIONTYPE_IDS = value;
                }
            }
        }
        [DataMember]
        public int? SERVERPART_ID
        {
            get
            {
                return this._SERVERPART_ID;
            }
            set
            {
                if (this._SERVERPART_ID != value)
                {
                    this._SERVERPART_ID = value;
                }
            }
        }
        /// <summary>
        /// String companion of SERVERPART_ID; setting either one leaves the other unchanged.
        /// </summary>
        [DataMember]
        public string SERVERPART_IDS
        {
            get
            {
                return this._SERVERPART_IDS;
            }
            set
            {
                if (this._SERVERPART_IDS != value)
                {
                    this._SERVERPART_IDS = value;
                }
            }
        }
        /// <summary>
        /// Held as text beside the numeric SERVERPART_ID, so leading zeros are kept; the class
        /// keeps no mapping between the two.
        /// </summary>
        [DataMember]
        public string SERVERPARTCODE
        {
            get
            {
                return this._SERVERPARTCODE;
            }
            set
            {
                if (this._SERVERPARTCODE != value)
                {
                    this._SERVERPARTCODE = value;
                }
            }
        }
        [DataMember]
        public string SERVERPART_NAME
        {
            get
            {
                return this._SERVERPART_NAME;
            }
            set
            {
                if (this._SERVERPART_NAME != value)
                {
                    this._SERVERPART_NAME = value;
                }
            }
        }
        [DataMember]
        public int? SERVERPARTSHOP_ID
        {
            get
            {
                return this._SERVERPARTSHOP_ID;
            }
            set
            {
                if (this._SERVERPARTSHOP_ID != value)
                {
                    this._SERVERPARTSHOP_ID = value;
                }
            }
        }
        /// <summary>
        /// Same pairing as SERVERPART_IDS, here with SERVERPARTSHOP_ID, and likewise unlinked.
        /// </summary>
        [DataMember]
        public string SERVERPARTSHOP_IDS
        {
            get
            {
                return this._SERVERPARTSHOP_IDS;
            }
            set
            {
                if (this._SERVERPARTSHOP_IDS != value)
                {
                    this._SERVERPARTSHOP_IDS = value;
                }
            }
        }
        [DataMember]
        public string SHOPCODE
        {
            get
            {
                return this._SHOPCODE;
            }
            set
            {
                if (this._SHOPCODE != value)
                {
                    this._SHOPCODE = value;
                }
            }
        }
        [DataMember]
        public string SHOPNAME
        {
            get
            {
                return this._SHOPNAME;
            }
            set
            {
                if (this._SHOPNAME != value)
                {
                    this._SHOPNAME = value;
                }
            }
        }
        /// <summary>
        /// Text like SHOPCODE and SERVERPARTCODE, so it is compared and stored character for
        /// character.
        /// </summary>
        [DataMember]
        public string MACHINECODE
        {
            get
            {
                return this._MACHINECODE;
            }
            set
            {
                if (this._MACHINECODE != value)
                {
                    this._MACHINECODE = value;
                }
            }
        }
        /// <summary>
        /// Dates in this class other than DOWNLOAD_DATE are 64-bit integers. No conversion to or
        /// from DateTime happens here, so what the number means is fixed by the code that fills it.
        /// </summary>
        [DataMember]
        public long? ENDACCOUNT_DATE
        {
            get
            {
                return this._ENDACCOUNT_DATE;
            }
            set
            {
                if (this._ENDACCOUNT_DATE != value)
                {
                    this._ENDACCOUNT_DATE = value;
                }
            }
        }
        [DataMember]
        public long? CHECK_ENDDATE
        {
            get
            {
                return this._CHECK_ENDDATE;
            }
            set
            {
                if (this._CHECK_ENDDATE != value)
                {
                    this._CHECK_ENDDATE = value;
                }
            }
        }
        /// <summary>
        /// Nothing checks that CHECK_STARTDATE is at or before CHECK_ENDDATE, and neither value is
        /// tied to its _SEARCH string.
        /// </summary>
        [DataMember]
        public long? CHECK_STARTDATE
        {
            get
            {
                return this._CHECK_STARTDATE;
            }
            set
            {
                if (this._CHECK_STARTDATE != value)
                {
                    this._CHECK_STARTDATE = value;
                }
            }
        }
        /// <summary>
        /// A double, so fractions are kept; it is stored as given and is not computed from
        /// CHECK_STARTDATE and CHECK_ENDDATE.
        /// </summary>
        [DataMember]
        public double? TIME_INTERVAL
        {
            get
            {
                return this._TIME_INTERVAL;
            }
            set
            {
                if (this._TIME_INTERVAL != value)
                {
                    this._TIME_INTERVAL = value;
                }
            }
        }
        [DataMember]
        public decimal? ABNORMALAUDIT_TYPE
        {
            get
            {
                return this._ABNORMALAUDIT_TYPE;
            }
            set
            {
                // Decimal equality ignores scale. With 1m stored, setting 1.0m compares equal, so
                // the field keeps 1m and its original scale. The same applies to ERASE_TYPE,
                // PRINTBILL_STATE and PUSH_STATE.
                if (this._ABNORMALAUDIT_TYPE != value)
                {
                    this._ABNORMALAUDIT_TYPE = value;
                }
            }
        }
        [DataMember]
        public decimal? ERASE_TYPE
        {
            get
            {
                return this._ERASE_TYPE;
            }
            set
            {
                if (this._ERASE_TYPE != value)
                {
                    this._ERASE_TYPE = value;
                }
            }
        }
        /// <summary>
        /// Amounts are double?, so a value such as 0.1 is held as a binary approximation, and sums
        /// of several may miss the exact cent figure. The setters compare them exactly, with no
        /// tolerance.
        /// </summary>
        [DataMember]
        public double? TOTALSELLAMOUNT
        {
            get
            {
                return this._TOTALSELLAMOUNT;
            }
            set
            {
                // For double, 0.0 and -0.0 compare equal, so -0.0 does not replace a stored 0.0.
                // NaN is unequal even to itself, so setting NaN assigns every time.
                if (this._TOTALSELLAMOUNT != value)
                {
                    this._TOTALSELLAMOUNT = value;
                }
            }
        }
        [DataMember]
        public double? CASH_PAYMENT
        {
            get
            {
                return this._CASH_PAYMENT;
            }
            set
            {
                if (this._CASH_PAYMENT != value)
                {
                    this._CASH_PAYMENT = value;
                }
            }
        }
        /// <summary>
        /// Stored apart from CASH_PAYMENT, and DIFFERENT_PRICE is not computed from the two. With
        /// CASH_PAYMENT 100 and CHECK_CASHPAY 90, DIFFERENT_PRICE stays whatever was last set, not
        /// 10 or -10.
        /// </summary>
        [DataMember]
        public double? CHECK_CASHPAY
        {
            get
            {
                return this._CHECK_CASHPAY;
            }
            set
            {
                if (this._CHECK_CASHPAY != value)
                {
                    this._CHECK_CASHPAY = value;
                }
            }
        }
        [DataMember]
        public double? DIFFERENT_PRICE
        {
            get
            {
                return this._DIFFERENT_PRICE;
            }
            set
            {
                if (this._DIFFERENT_PRICE != value)
                {
                    this._DIFFERENT_PRICE = value;
                }
            }
        }
        [DataMember]
        public double? REPLENISH_AMOUNT
        {
            get
            {
                return this._REPLENISH_AMOUNT;
            }
            set
            {
                if (this._REPLENISH_AMOUNT != value)
                {
                    this._REPLENISH_AMOUNT = value;
                }
            }
        }
        /// <summary>
        /// Stored as given; not derived from TOTALSELLAMOUNT, REPLENISH_AMOUNT or any other amount
        /// here.
        /// </summary>
        [DataMember]
        public double? ENDACCOUNT_REVENUE
        {
            get
            {
                return this._ENDACCOUNT_REVENUE;
            }
            set
            {
                if (this._ENDACCOUNT_REVENUE != value)
                {
                    this._ENDACCOUNT_REVENUE = value;
                }
            }
        }
        /// <summary>
        /// Unlike the decimal? type codes, this one is text, so values compare by characters and
        /// "1" and "1.0" differ.
        /// </summary>
        [DataMember]
        public string CHECK_TYPE
        {
            get
            {
                return this._CHECK_TYPE;
            }
            set
            {
                if (this._CHECK_TYPE != value)
                {
                    this._CHECK_TYPE = value;
                }
            }
        }
        /// <summary>
        /// A decimal? state value, so the scale rule described for ABNORMALAUDIT_TYPE applies here
        /// too.
        /// </summary>
        [DataMember]
        public decimal? PRINTBILL_STATE
        {
            get
            {
                return this._PRINTBILL_STATE;
            }
            set
            {
                if (this._PRINTBILL_STATE != value)
                {
                    this._PRINTBILL_STATE = value;
                }
            }
        }
        [DataMember]
        public decimal? PUSH_STATE
        {
            get
            {
                return this._PUSH_STATE;
            }
            set
            {
                if (this._PUSH_STATE != value)
                {
                    this._PUSH_STATE = value;
                }
            }
        }
        [DataMember]
        public string WORKER_NAME
        {
            get
            {
                return this._WORKER_NAME;
            }
            set
            {
                if (this._WORKER_NAME != value)
                {
                    this._WORKER_NAME = value;
                }
            }
        }
        [DataMember]
        public string CASHIER_NAME
        {
            get
            {
                return this._CASHIER_NAME;
            }
            set
            {
                if (this._CASHIER_NAME != value)
                {
                    this._CASHIER_NAME = value;
                }
            }
        }
        /// <summary>
        /// The only DateTime? member. DateTime equality compares ticks and ignores Kind, so a value
        /// equal in ticks but different in Kind (Utc versus Local) is not stored, and the old Kind
        /// remains.
        /// </summary>
        [DataMember]
        public DateTime? DOWNLOAD_DATE
        {
            get
            {
                return this._DOWNLOAD_DATE;
            }
            set
            {
                if (this._DOWNLOAD_DATE != value)
                {
                    this._DOWNLOAD_DATE = value;
                }
            }
        }
        /// <summary>
        /// 16-bit, so it holds -32768 to 32767, and assigning an int needs an explicit cast.
        /// </summary>
        [DataMember]
        public short? ABNORMALAUDIT_VALID
        {
            get
            {
                return this._ABNORMALAUDIT_VALID;
            }
            set
            {
                if (this._ABNORMALAUDIT_VALID != value)
                {
                    this._ABNORMALAUDIT_VALID = value;
                }
            }
        }
        [DataMember]
        public string ABNORMALAUDIT_DESC
        {
            get
            {
                return this._ABNORMALAUDIT_DESC;
            }
            set
            {
                if (this._ABNORMALAUDIT_DESC != value)
                {
                    this._ABNORMALAUDIT_DESC = value;
                }
            }
        }
        /// <summary>
        /// CHECK_STARTDATE的查询用字符串
        /// </summary>
        [DataMember]
        public string CHECK_STARTDATE_SEARCH
        {
            get { return _CHECK_STARTDATE_SEARCH; }
            // Set independently of CHECK_STARTDATE; the long value is neither parsed from nor
            // written into this text.
            set
            {
                if (this._CHECK_STARTDATE_SEARCH != value)
                {
                    this._CHECK_STARTDATE_SEARCH = value;
                }
            }
        }
        /// <summary>
        /// CHECK_ENDDATE的查询用字符串
        /// </summary>
        [DataMember]
        public string CHECK_ENDDATE_SEARCH
        {
            get { return _CHECK_ENDDATE_SEARCH; }
            // Same rule for CHECK_ENDDATE: the text and the long are separate and can disagree.
            set
            {
                if (this._CHECK_ENDDATE_SEARCH != value)
                {
                    this._CHECK_ENDDATE_SEARCH = value;
                }
            }
        }
        #endregion
        /// <summary>
        /// These fields are the only state. Each is read and written by its own property alone and
        /// starts null, so a fresh instance reports null everywhere.
        /// </summary>
        private int? _ABNORMALAUDIT_ID;
        private int? _ENDACCOUNT_ID;
        private int? _PROVINCE_CODE;
        private string _SPREGIONTYPE_IDS;
        private int? _SERVERPART_ID;
        private string _SERVERPART_IDS;
        private string _SERVERPARTCODE;
        private string _SERVERPART_NAME;
        private int? _SERVERPARTSHOP_ID;
        private string _SERVERPARTSHOP_IDS;
        private string _SHOPCODE;
        private string _SHOPNAME;
        private string _MACHINECODE;
        private long? _ENDACCOUNT_DATE;
        private long? _CHECK_ENDDATE;
        private long? _CHECK_STARTDATE;
        private double? _TIME_INTERVAL;
        private decimal? _ABNORMALAUDIT_TYPE;
        private decimal? _ERASE_TYPE;
        private double? _TOTALSELLAMOUNT;
        private double? _CASH_PAYMENT;
        private double? _CHECK_CASHPAY;
        private double? _DIFFERENT_PRICE;
        private double? _REPLENISH_AMOUNT;
        private double? _ENDACCOUNT_REVENUE;
        private string _CHECK_TYPE;
        private decimal? _PRINTBILL_STATE;
        private decimal? _PUSH_STATE;
        private string _WORKER_NAME;
        private string _CASHIER_NAME;
        private System.DateTime? _DOWNLOAD_DATE;
        private short? _ABNORMALAUDIT_VALID;
        private string _ABNORMALAUDIT_DESC;
        private string _CHECK_STARTDATE_SEARCH;
        private string _CHECK_ENDDATE_SEARCH;
    }
}
