/*
 * Carries one payment confirmation record between layers as a flat set of nullable fields: IDs
 * with their display names, a month value, type codes, three double? amounts, several dates kept
 * as strings, attachment text, staff data, a short? validity flag and two descriptions. Each
 * property wraps a private backing field, and the [DataMember] attributes on the properties make a
 * DataContractSerializer go through the getters and setters. The class computes nothing. It does
 * not check that names match their IDs, that the amounts agree with each other, or that the date
 * strings parse. Callers must fill in and read every field with consistent values themselves,
 * because no constructor or method sets any defaults.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// No constructor is declared, so the implicit parameterless one leaves every field null.
    /// Members without [DataMember] would not be serialized.
    /// </summary>
    [DataContract()]
    public class PAYMENTCONFIRMModel
    {
        private int? _PAYMENTCONFIRM_ID;
        [DataMember()]
        public int? PAYMENTCONFIRM_ID
        {
            set
            {
                // String and nullable comparisons here decide only whether to assign, and no
                // notification or side effect follows. For strings, != compares content ordinally
                // and case-sensitively, so "abc" replacing "ABC" is written, while an equal copy
                // is skipped with no visible effect.
                if (this._PAYMENTCONFIRM_ID != value)
                {
                    this._PAYMENTCONFIRM_ID = value;
                }
            }
            get { return this._PAYMENTCONFIRM_ID; }
        }
        private int? _REGISTERCOMPACT_ID;
        [DataMember()]
        public int? REGISTERCOMPACT_ID
        {
            set
            {
                if (this._REGISTERCOMPACT_ID != value)
                {
                    this._REGISTERCOMPACT_ID = value;
                }
            }
            get { return this._REGISTERCOMPACT_ID; }
        }
        private string _SERVERPART_NAME;
        [DataMember()]
        public string SERVERPART_NAME
        {
            set
            {
                if (this._SERVERPART_NAME != value)
                {
                    this._SERVERPART_NAME = value;
                }
            }
            get { return this._SERVERPART_NAME; }
        }
        private int? _BUSINESSPROJECT_ID;
        [DataMember()]
        public int? BUSINESSPROJECT_ID
        {
            set
            {
                if (this._BUSINESSPROJECT_ID != value)
                {
                    this._BUSINESSPROJECT_ID = value;
                }
            }
            get { return this._BUSINESSPROJECT_ID; }
        }
        private string _BUSINESSPROJECT_NAME;
        [DataMember()]
        public string BUSINESSPROJECT_NAME
        {
            set
            {
                if (this._BUSINESSPROJECT_NAME != value)
                {
                    this._BUSINESSPROJECT_NAME = value;
                }
            }
            get { return this._BUSINESSPROJECT_NAME; }
        }
        private int? _MERCHANTS_ID;
        [DataMember()]
        public int? MERCHANTS_ID
        {
            set
            {
                if (this._MERCHANTS_ID != value)
                {
                    this._MERCHANTS_ID = value;
                }
            }
            get { return this._MERCHANTS_ID; }
        }
        private string _MERCHANTS_NAME;
        [DataMember()]
        public string MERCHANTS_NAME
        {
            set
            {
                if (this._MERCHANTS_NAME != value)
                {
                    this._MERCHANTS_NAME = value;
                }
            }
            get { return this._MERCHANTS_NAME; }
        }
        /// <summary>
        /// A plain int? with no range check. Zero, negative or out-of-range values are stored as
        /// given, and any meaning of the number is left to callers.
        /// </summary>
        private int? _MANAGEMONTH;
        [DataMember()]
        public int? MANAGEMONTH
        {
            set
            {
                if (this._MANAGEMONTH != value)
                {
                    this._MANAGEMONTH = value;
                }
            }
            get { return this._MANAGEMONTH; }
        }
        private int? _BUSINESS_TYPE;
        [DataMember()]
        public int? BUSINESS_TYPE
        {
            set
            {
                if (this._BUSINESS_TYPE != value)
                {
                    this._BUSINESS_TYPE = value;
                }
            }
            get { return this._BUSINESS_TYPE; }
        }
        /// <summary>
        /// ACCOUNT_TYPE is free text, while BUSINESS_TYPE above is an int?. Code that compares the
        /// two kinds of type must keep that difference in mind.
        /// </summary>
        private string _ACCOUNT_TYPE;
        [DataMember()]
        public string ACCOUNT_TYPE
        {
            set
            {
                if (this._ACCOUNT_TYPE != value)
                {
                    this._ACCOUNT_TYPE = value;
                }
            }
            get { return this._ACCOUNT_TYPE; }
        }
        private string _ACCOUNT_NAME;
        [DataMember()]
        public string ACCOUNT_NAME
        {
            set
            {
                if (this._ACCOUNT_NAME != value)
                {
                    this._ACCOUNT_NAME = value;
                }
            }
            get { return this._ACCOUNT_NAME; }
        }
        /// <summary>
        /// Amounts are binary double values, so sums such as 0.1 + 0.2 give 0.30000000000000004
        /// rather than exactly 0.3. Code that compares amounts for equality should allow for
        /// rounding.
        /// </summary>
        private double? _ACCOUNT_AMOUNT;
        [DataMember()]
        public double? ACCOUNT_AMOUNT
        {
            set
            {
                if (this._ACCOUNT_AMOUNT != value)
                {
                    this._ACCOUNT_AMOUNT = value;
                }
            }
            get { return this._ACCOUNT_AMOUNT; }
        }
        /// <summary>
        /// Dates in this class are strings, and the setter compares text, not time. So "2020-1-5"
        /// and "2020-01-05" count as different values, and no format is enforced.
        /// </summary>
        private string _ACCOUNT_DATE;
        [DataMember()]
        public string ACCOUNT_DATE
        {
            set
            {
                if (this._ACCOUNT_DATE != value)
                {
                    this._ACCOUNT_DATE = value;
                }
            }
            get { return this._ACCOUNT_DATE; }
        }
        /// <summary>
        /// Nothing here ties ACTUAL_PAYMENT to ACCOUNT_AMOUNT. A payment above, below or equal to
        /// the account amount is stored unchanged.
        /// </summary>
        private double? _ACTUAL_PAYMENT;
        [DataMember()]
        public double? ACTUAL_PAYMENT
        {
            set
            {
                if (this._ACTUAL_PAYMENT != value)
                {
                    this._ACTUAL_PAYMENT = value;
                }
            }
            get { return this._ACTUAL_PAYMENT; }
        }
        private string _PAYMENTDATE;
        [DataMember()]
        public string PAYMENTDATE
        {
            set
            {
                if (this._PAYMENTDATE != value)
                {
                    this._PAYMENTDATE = value;
                }
            }
            get { return this._PAYMENTDATE; }
        }
        /// <summary>
        /// CURRENTBALANCE is a stored value, not one derived from the amounts above. Changing
        /// ACTUAL_PAYMENT leaves it as it was until a caller sets it too.
        /// </summary>
        private double? _CURRENTBALANCE;
        [DataMember()]
        public double? CURRENTBALANCE
        {
            set
            {
                if (this._CURRENTBALANCE != value)
                {
                    this._CURRENTBALANCE = value;
                }
            }
            get { return this._CURRENTBALANCE; }
        }
        private string _PAYMENT_ACCOUNTINFO;
        [DataMember()]
        public string PAYMENT_ACCOUNTINFO
        {
            set
            {
                if (this._PAYMENT_ACCOUNTINFO != value)
                {
                    this._PAYMENT_ACCOUNTINFO = value;
                }
            }
            get { return this._PAYMENT_ACCOUNTINFO; }
        }
        /// <summary>
        /// All attachment data fits in one string. Any splitting into separate files or parsing is
        /// up to callers.
        /// </summary>
        private string _ATTACHMENT_FILES;
        [DataMember()]
        public string ATTACHMENT_FILES
        {
            set
            {
                if (this._ATTACHMENT_FILES != value)
                {
                    this._ATTACHMENT_FILES = value;
                }
            }
            get { return this._ATTACHMENT_FILES; }
        }
        /// <summary>
        /// STAFF_ID and STAFF_NAME are set independently, so a name can stay attached to an old ID
        /// unless both are assigned together.
        /// </summary>
        private int? _STAFF_ID;
        [DataMember()]
        public int? STAFF_ID
        {
            set
            {
                if (this._STAFF_ID != value)
                {
                    this._STAFF_ID = value;
                }
            }
            get { return this._STAFF_ID; }
        }
        private string _STAFF_NAME;
        [DataMember()]
        public string STAFF_NAME
        {
            set
            {
                if (this._STAFF_NAME != value)
                {
                    this._STAFF_NAME = value;
                }
            }
            get { return this._STAFF_NAME; }
        }
        /// <summary>
        /// Like the other date fields, CONFIRMDATE is an unparsed string that may be null, empty or
        /// in any format.
        /// </summary>
        private string _CONFIRMDATE;
        [DataMember()]
        public string CONFIRMDATE
        {
            set
            {
                if (this._CONFIRMDATE != value)
                {
                    this._CONFIRMDATE = value;
                }
            }
            get { return this._CONFIRMDATE; }
        }
        /// <summary>
        /// A short? flag with no allowed values defined here. Null, 0, 1 or any other short is
        /// accepted and kept.
        /// </summary>
        private short? _PAYMENTCONFIRM_VALID;
        [DataMember()]
        public short? PAYMENTCONFIRM_VALID
        {
            set
            {
                if (this._PAYMENTCONFIRM_VALID != value)
                {
                    this._PAYMENTCONFIRM_VALID = value;
                }
            }
            get { return this._PAYMENTCONFIRM_VALID; }
        }
        private string _PAYMENTCONFIRM_DESC;
        [DataMember()]
        public string PAYMENTCONFIRM_DESC
        {
            set
            {
                if (this._PAYMENTCONFIRM_DESC != value)
                {
                    this._PAYMENTCONFIRM_DESC = value;
                }
            }
            get { return this._PAYMENTCONFIRM_DESC; }
        }
        private string _REMARKS_DESC;
        [DataMember()]
        public string REMARKS_DESC
        {
            set
            {
                if (this._REMARKS_DESC != value)
                {
                    this._REMARKS_DESC = value;
                }
            }
            get { return this._REMARKS_DESC; }
        }
        /// <summary>
        /// Shares its int? type with PAYMENTCONFIRM_ID, but no link or check between the two exists
        /// in this class, so either can be null or hold any value.
        /// </summary>
        private int? _PAYMENTCONFIRM_PID;
        [DataMember()]
        public int? PAYMENTCONFIRM_PID
        {
            set
            {
                if (this._PAYMENTCONFIRM_PID != value)
                {
                    this._PAYMENTCONFIRM_PID = value;
                }
            }
            get { return this._PAYMENTCONFIRM_PID; }
        }
    }
}
