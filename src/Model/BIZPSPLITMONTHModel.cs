/*
 * Holds one BIZPSPLITMONTH record as a plain WCF data contract with no logic beyond storing
 * values. Each private field backs one public property marked [DataMember]; the fields themselves
 * carry no DataMember, so the properties are what DataContractSerializer reads and writes, and on
 * deserialization it fills the object through the setters. Because IsRequired is left at its
 * default of false, any member missing from incoming data stays null. No constructor or defaults
 * exist, so a fresh instance has every value null. The wire name of each member is the property
 * name exactly as spelled, so renaming a property changes the serialized contract.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 实体类BIZPSPLITMONTHModel
    /// </summary>
    [DataContract]
    public class BIZPSPLITMONTHModel
    {
        /// <summary>
        /// Every value type here is nullable (int?, double?, short?, DateTime?), so null can mean
        /// "not supplied", distinct from zero, and callers must handle HasValue before doing
        /// arithmetic.
        /// </summary>
        private int? _BIZPSPLITMONTH_ID;
        /// <summary>
        /// Kept as a string beside the int? BIZPSPLITMONTH_ID; the class does no parsing or
        /// validation, so whatever text is assigned is stored and serialized unchanged.
        /// </summary>
        private string _BIZPSPLITMONTH_IDS;
        /// <summary>
        /// STATISTICS_MONTH and its _Start/_End companions are strings, not dates, so no format is
        /// checked or enforced anywhere in this class.
        /// </summary>
        private string _STATISTICS_MONTH;
        private string _STATISTICS_MONTH_Start;
        private string _STATISTICS_MONTH_End;
        /// <summary>
        /// SHOPROYALTY_ID is int? while SHOPROYALTY_IDS is a string; the two are independent and
        /// setting one never updates the other.
        /// </summary>
        private int? _SHOPROYALTY_ID;
        private string _SHOPROYALTY_IDS;
        private int? _REGISTERCOMPACT_ID;
        private int? _BUSINESSPROJECT_ID;
        private int? _MERCHANTS_ID;
        /// <summary>
        /// SERVERPART_ID and SERVERPARTSHOP_ID are strings, unlike the other *_ID members which are
        /// int?, so code moving values between them must convert explicitly.
        /// </summary>
        private string _SERVERPART_ID;
        private string _SERVERPART_NAME;
        private string _SERVERPARTSHOP_ID;
        private string _SERVERPARTSHOP_NAME;
        /// <summary>
        /// Stored as a raw int?; no enum or range check exists here, so any integer, including
        /// negatives, is accepted.
        /// </summary>
        private int? _BUSINESS_TYPE;
        /// <summary>
        /// STARTDATE and ENDDATE are strings while RECORD_DATE is DateTime?, so ordering or
        /// comparing them here would be textual, not chronological.
        /// </summary>
        private string _STARTDATE;
        private string _ENDDATE;
        /// <summary>
        /// The monetary and ratio members are double?, so arithmetic on them carries binary
        /// floating-point rounding (for example 0.1 + 0.2 gives 0.30000000000000004), and any
        /// lifted operation with a null operand yields null.
        /// </summary>
        private double? _REVENUE_AMOUNT;
        private double? _REVENUEDAILY_AMOUNT;
        private double? _DIFDAILY_REVENUE;
        private double? _ROYALTY_PRICE;
        private double? _SUBROYALTY_PRICE;
        private double? _TICKET_FEE;
        private double? _ROYALTY_THEORY;
        private double? _SUBROYALTY_THEORY;
        private double? _MINTURNOVER;
        private double? _GUARANTEERATIO;
        private double? _SMOKERATIO;
        /// <summary>
        /// NATUREDAY and BUSINESSDAYS are separate int? values; nothing here derives one from the
        /// other or from the date strings.
        /// </summary>
        private int? _NATUREDAY;
        private int? _BUSINESSDAYS;
        private double? _MOBILEPAY_AMOUNT;
        private double? _CASHPAY_AMOUNT;
        private double? _OTHERPAY_AMOUNT;
        private double? _CIGARETTE_AMOUNT;
        private double? _DIFFERENT_AMOUNT;
        private double? _CORRECT_AMOUNT;
        /// <summary>
        /// The ACC-prefixed members are separate stored values; this class never sums or updates
        /// them from their unprefixed counterparts.
        /// </summary>
        private double? _ACCREVENUE_AMOUNT;
        private double? _ACCCIGARETTE_AMOUNT;
        private double? _ACCROYALTY_PRICE;
        private double? _ACCSUBROYALTY_PRICE;
        private double? _ACCTICKET_FEE;
        private double? _ACCROYALTY_THEORY;
        private double? _ACCSUBROYALTY_THEORY;
        private double? _MOBILEPAY_CORRECT;
        private double? _CASHPAY_CORRECT;
        private int? _ACCOUNT_TYPE;
        /// <summary>
        /// Declared as short? unlike the other int? codes, so assigning an int requires an explicit
        /// cast, and serialized values outside the short range cannot be held.
        /// </summary>
        private short? _BIZPSPLITMONTH_STATE;
        /// <summary>
        /// The only member typed as a date; its setter compares with DateTime equality, covered at
        /// the setter below.
        /// </summary>
        private DateTime? _RECORD_DATE;
        private string _BIZPSPLITMONTH_DESC;
        private double? _ACCMOBILEPAY_CORRECT;
        private double? _ACCCASHPAY_CORRECT;
        /// <summary>
        /// Backs BUSINESSAPPROVAL_ID, whose setter differs in form from the others but stores the
        /// same way.
        /// </summary>
        private int? _BUSINESSAPPROVAL_ID;

        /// <summary>
        /// BIZPSPLITMONTH_ID
        /// </summary>
        [DataMember]
        public int? BIZPSPLITMONTH_ID
        {
            // Every getter simply returns its backing field; none computes, defaults or converts a
            // value.
            get { return _BIZPSPLITMONTH_ID; }
            // The setter compares before assigning, using lifted nullable equality: null vs null
            // is equal so nothing is written, null vs 5 differs so 5 is stored. Either way the
            // field ends up equal to the value for ints, and no event or flag is raised, so
            // callers cannot observe changes through this class.
            set { if (_BIZPSPLITMONTH_ID != value) { _BIZPSPLITMONTH_ID = value; } }
        }

        /// <summary>
        /// BIZPSPLITMONTH_IDS
        /// </summary>
        [DataMember]
        public string BIZPSPLITMONTH_IDS
        {
            get { return _BIZPSPLITMONTH_IDS; }
            // For strings, != compares text ordinally, so assigning an equal string held in a
            // different instance keeps the old reference; a null-to-empty change ("" vs null) is
            // treated as different and is stored.
            set { if (_BIZPSPLITMONTH_IDS != value) { _BIZPSPLITMONTH_IDS = value; } }
        }

        /// <summary>
        /// STATISTICS_MONTH
        /// </summary>
        [DataMember]
        public string STATISTICS_MONTH
        {
            get { return _STATISTICS_MONTH; }
            set { if (_STATISTICS_MONTH != value) { _STATISTICS_MONTH = value; } }
        }

        /// <summary>
        /// STATISTICS_MONTH_Start
        /// </summary>
        [DataMember]
        public string STATISTICS_MONTH_Start
        {
            get { return _STATISTICS_MONTH_Start; }
            // STATISTICS_MONTH_Start and STATISTICS_MONTH_End are plain values with no check that
            // one precedes the other.
            set { if (_STATISTICS_MONTH_Start != value) { _STATISTICS_MONTH_Start = value; } }
        }

        /// <summary>
        /// STATISTICS_MONTH_End
        /// </summary>
        [DataMember]
        public string STATISTICS_MONTH_End
        {
            get { return _STATISTICS_MONTH_End; }
            set { if (_STATISTICS_MONTH_End != value) { _STATISTICS_MONTH_End = value; } }
        }


        /// <summary>
        /// SHOPROYALTY_ID
        /// </summary>
        [DataMember]
        public int? SHOPROYALTY_ID
        {
            get { return _SHOPROYALTY_ID; }
            set { if (_SHOPROYALTY_ID != value) { _SHOPROYALTY_ID = value; } }
        }

        /// <summary>
        /// SHOPROYALTY_IDS
        /// </summary>
        [DataMember]
        public string SHOPROYALTY_IDS
        {
            get { return _SHOPROYALTY_IDS; }
            set { if (_SHOPROYALTY_IDS != value) { _SHOPROYALTY_IDS = value; } }
        }

        /// <summary>
        /// REGISTERCOMPACT_ID
        /// </summary>
        [DataMember]
        public int? REGISTERCOMPACT_ID
        {
            get { return _REGISTERCOMPACT_ID; }
            set { if (_REGISTERCOMPACT_ID != value) { _REGISTERCOMPACT_ID = value; } }
        }

        /// <summary>
        /// BUSINESSPROJECT_ID
        /// </summary>
        [DataMember]
        public int? BUSINESSPROJECT_ID
        {
            get { return _BUSINESSPROJECT_ID; }
            set { if (_BUSINESSPROJECT_ID != value) { _BUSINESSPROJECT_ID = value; } }
        }

        /// <summary>
        /// MERCHANTS_ID
        /// </summary>
        [DataMember]
        public int? MERCHANTS_ID
        {
            get { return _MERCHANTS_ID; }
            set { if (_MERCHANTS_ID != value) { _MERCHANTS_ID = value; } }
        }

        /// <summary>
        /// SERVERPART_ID
        /// </summary>
        [DataMember]
        public string SERVERPART_ID
        {
            get { return _SERVERPART_ID; }
            // The same compare-then-assign pattern repeats for every member down to
            // ACCCASHPAY_CORRECT; changing it in one place does not change the others.
            set { if (_SERVERPART_ID != value) { _SERVERPART_ID = value; } }
        }

        /// <summary>
        /// SERVERPART_NAME
        /// </summary>
        [DataMember]
        public string SERVERPART_NAME
        {
            get { return _SERVERPART_NAME; }
            set { if (_SERVERPART_NAME != value) { _SERVERPART_NAME = value; } }
        }

        /// <summary>
        /// SERVERPARTSHOP_ID
        /// </summary>
        [DataMember]
        public string SERVERPARTSHOP_ID
        {
            get { return _SERVERPARTSHOP_ID; }
            set { if (_SERVERPARTSHOP_ID != value) { _SERVERPARTSHOP_ID = value; } }
        }

        /// <summary>
        /// SERVERPARTSHOP_NAME
        /// </summary>
        [DataMember]
        public string SERVERPARTSHOP_NAME
        {
            get { return _SERVERPARTSHOP_NAME; }
            set { if (_SERVERPARTSHOP_NAME != value) { _SERVERPARTSHOP_NAME = value; } }
        }

        /// <summary>
        /// BUSINESS_TYPE
        /// </summary>
        [DataMember]
        public int? BUSINESS_TYPE
        {
            get { return _BUSINESS_TYPE; }
            set { if (_BUSINESS_TYPE != value) { _BUSINESS_TYPE = value; } }
        }

        /// <summary>
        /// STARTDATE
        /// </summary>
        [DataMember]
        public string STARTDATE
        {
            get { return _STARTDATE; }
            set { if (_STARTDATE != value) { _STARTDATE = value; } }
        }

        /// <summary>
        /// ENDDATE
        /// </summary>
        [DataMember]
        public string ENDDATE
        {
            get { return _ENDDATE; }
            set { if (_ENDDATE != value) { _ENDDATE = value; } }
        }

        /// <summary>
        /// REVENUE_AMOUNT
        /// </summary>
        [DataMember]
        public double? REVENUE_AMOUNT
        {
            get { return _REVENUE_AMOUNT; }
            // For double? the comparison is IEEE equality: 0.0 and -0.0 compare equal, so
            // assigning -0.0 over 0.0 keeps +0.0, while NaN never equals itself, so assigning NaN
            // always overwrites.
            set { if (_REVENUE_AMOUNT != value) { _REVENUE_AMOUNT = value; } }
        }

        /// <summary>
        /// REVENUEDAILY_AMOUNT
        /// </summary>
        [DataMember]
        public double? REVENUEDAILY_AMOUNT
        {
            get { return _REVENUEDAILY_AMOUNT; }
            set { if (_REVENUEDAILY_AMOUNT != value) { _REVENUEDAILY_AMOUNT = value; } }
        }

        /// <summary>
        /// DIFDAILY_REVENUE
        /// </summary>
        [DataMember]
        public double? DIFDAILY_REVENUE
        {
            get { return _DIFDAILY_REVENUE; }
            set { if (_DIFDAILY_REVENUE != value) { _DIFDAILY_REVENUE = value; } }
        }

        /// <summary>
        /// ROYALTY_PRICE
        /// </summary>
        [DataMember]
        public double? ROYALTY_PRICE
        {
            get { return _ROYALTY_PRICE; }
            set { if (_ROYALTY_PRICE != value) { _ROYALTY_PRICE = value; } }
        }

        /// <summary>
        /// SUBROYALTY_PRICE
        /// </summary>
        [DataMember]
        public double? SUBROYALTY_PRICE
        {
            get { return _SUBROYALTY_PRICE; }
            set { if (_SUBROYALTY_PRICE != value) { _SUBROYALTY_PRICE = value; } }
        }

        /// <summary>
        /// TICKET_FEE
        /// </summary>
        [DataMember]
        public double? TICKET_FEE
        {
            get { return _TICKET_FEE; }
            set { if (_TICKET_FEE != value) { _TICKET_FEE = value; } }
        }

        /// <summary>
        /// ROYALTY_THEORY
        /// </summary>
        [DataMember]
        public double? ROYALTY_THEORY
        {
            get { return _ROYALTY_THEORY; }
            set { if (_ROYALTY_THEORY != value) { _ROYALTY_THEORY = value; } }
        }

        /// <summary>
        /// SUBROYALTY_THEORY
        /// </summary>
        [DataMember]
        public double? SUBROYALTY_THEORY
        {
            get { return _SUBROYALTY_THEORY; }
            set { if (_SUBROYALTY_THEORY != value) { _SUBROYALTY_THEORY = value; } }
        }

        /// <summary>
        /// MINTURNOVER
        /// </summary>
        [DataMember]
        public double? MINTURNOVER
        {
            get { return _MINTURNOVER; }
            set { if (_MINTURNOVER != value) { _MINTURNOVER = value; } }
        }

        /// <summary>
        /// GUARANTEERATIO
        /// </summary>
        [DataMember]
        public double? GUARANTEERATIO
        {
            get { return _GUARANTEERATIO; }
            // GUARANTEERATIO and SMOKERATIO are stored as given; no range such as 0 to 1 or 0 to
            // 100 is enforced here.
            set { if (_GUARANTEERATIO != value) { _GUARANTEERATIO = value; } }
        }

        /// <summary>
        /// SMOKERATIO
        /// </summary>
        [DataMember]
        public double? SMOKERATIO
        {
            get { return _SMOKERATIO; }
            set { if (_SMOKERATIO != value) { _SMOKERATIO = value; } }
        }

        /// <summary>
        /// NATUREDAY
        /// </summary>
        [DataMember]
        public int? NATUREDAY
        {
            get { return _NATUREDAY; }
            set { if (_NATUREDAY != value) { _NATUREDAY = value; } }
        }

        /// <summary>
        /// BUSINESSDAYS
        /// </summary>
        [DataMember]
        public int? BUSINESSDAYS
        {
            get { return _BUSINESSDAYS; }
            set { if (_BUSINESSDAYS != value) { _BUSINESSDAYS = value; } }
        }

        /// <summary>
        /// MOBILEPAY_AMOUNT
        /// </summary>
        [DataMember]
        public double? MOBILEPAY_AMOUNT
        {
            get { return _MOBILEPAY_AMOUNT; }
            set { if (_MOBILEPAY_AMOUNT != value) { _MOBILEPAY_AMOUNT = value; } }
        }

        /// <summary>
        /// CASHPAY_AMOUNT
        /// </summary>
        [DataMember]
        public double? CASHPAY_AMOUNT
        {
            get { return _CASHPAY_AMOUNT; }
            set { if (_CASHPAY_AMOUNT != value) { _CASHPAY_AMOUNT = value; } }
        }

        /// <summary>
        /// OTHERPAY_AMOUNT
        /// </summary>
        [DataMember]
        public double? OTHERPAY_AMOUNT
        {
            get { return _OTHERPAY_AMOUNT; }
            set { if (_OTHERPAY_AMOUNT != value) { _OTHERPAY_AMOUNT = value; } }
        }

        /// <summary>
        /// CIGARETTE_AMOUNT
        /// </summary>
        [DataMember]
        public double? CIGARETTE_AMOUNT
        {
            get { return _CIGARETTE_AMOUNT; }
            set { if (_CIGARETTE_AMOUNT != value) { _CIGARETTE_AMOUNT = value; } }
        }

        /// <summary>
        /// DIFFERENT_AMOUNT
        /// </summary>
        [DataMember]
        public double? DIFFERENT_AMOUNT
        {
            get { return _DIFFERENT_AMOUNT; }
            // DIFFERENT_AMOUNT and CORRECT_AMOUNT are stored independently; nothing here computes
            // either from REVENUE_AMOUNT or the pay amounts.
            set { if (_DIFFERENT_AMOUNT != value) { _DIFFERENT_AMOUNT = value; } }
        }

        /// <summary>
        /// CORRECT_AMOUNT
        /// </summary>
        [DataMember]
        public double? CORRECT_AMOUNT
        {
            get { return _CORRECT_AMOUNT; }
            set { if (_CORRECT_AMOUNT != value) { _CORRECT_AMOUNT = value; } }
        }

        /// <summary>
        /// ACCREVENUE_AMOUNT
        /// </summary>
        [DataMember]
        public double? ACCREVENUE_AMOUNT
        {
            get { return _ACCREVENUE_AMOUNT; }
            // Accumulated values are overwritten, not added to, when set; any accumulation must
            // happen before assignment.
            set { if (_ACCREVENUE_AMOUNT != value) { _ACCREVENUE_AMOUNT = value; } }
        }

        /// <summary>
        /// ACCCIGARETTE_AMOUNT
        /// </summary>
        [DataMember]
        public double? ACCCIGARETTE_AMOUNT
        {
            get { return _ACCCIGARETTE_AMOUNT; }
            set { if (_ACCCIGARETTE_AMOUNT != value) { _ACCCIGARETTE_AMOUNT = value; } }
        }

        /// <summary>
        /// ACCROYALTY_PRICE
        /// </summary>
        [DataMember]
        public double? ACCROYALTY_PRICE
        {
            get { return _ACCROYALTY_PRICE; }
            set { if (_ACCROYALTY_PRICE != value) { _ACCROYALTY_PRICE = value; } }
        }

        /// <summary>
        /// ACCSUBROYALTY_PRICE
        /// </summary>
        [DataMember]
        public double? ACCSUBROYALTY_PRICE
        {
            get { return _ACCSUBROYALTY_PRICE; }
            set { if (_ACCSUBROYALTY_PRICE != value) { _ACCSUBROYALTY_PRICE = value; } }
        }

        /// <summary>
        /// ACCTICKET_FEE
        /// </summary>
        [DataMember]
        public double? ACCTICKET_FEE
        {
            get { return _ACCTICKET_FEE; }
            set { if (_ACCTICKET_FEE != value) { _ACCTICKET_FEE = value; } }
        }

        /// <summary>
        /// ACCROYALTY_THEORY
        /// </summary>
        [DataMember]
        public double? ACCROYALTY_THEORY
        {
            get { return _ACCROYALTY_THEORY; }
            set { if (_ACCROYALTY_THEORY != value) { _ACCROYALTY_THEORY = value; } }
        }

        /// <summary>
        /// ACCSUBROYALTY_THEORY
        /// </summary>
        [DataMember]
        public double? ACCSUBROYALTY_THEORY
        {
            get { return _ACCSUBROYALTY_THEORY; }
            set { if (_ACCSUBROYALTY_THEORY != value) { _ACCSUBROYALTY_THEORY = value; } }
        }

        /// <summary>
        /// MOBILEPAY_CORRECT
        /// </summary>
        [DataMember]
        public double? MOBILEPAY_CORRECT
        {
            get { return _MOBILEPAY_CORRECT; }
            // MOBILEPAY_CORRECT and CASHPAY_CORRECT have ACCMOBILEPAY_CORRECT and
            // ACCCASHPAY_CORRECT counterparts declared near the end of the class; they are not
            // linked.
            set { if (_MOBILEPAY_CORRECT != value) { _MOBILEPAY_CORRECT = value; } }
        }

        /// <summary>
        /// CASHPAY_CORRECT
        /// </summary>
        [DataMember]
        public double? CASHPAY_CORRECT
        {
            get { return _CASHPAY_CORRECT; }
            set { if (_CASHPAY_CORRECT != value) { _CASHPAY_CORRECT = value; } }
        }

        /// <summary>
        /// ACCOUNT_TYPE
        /// </summary>
        [DataMember]
        public int? ACCOUNT_TYPE
        {
            get { return _ACCOUNT_TYPE; }
            set { if (_ACCOUNT_TYPE != value) { _ACCOUNT_TYPE = value; } }
        }

        /// <summary>
        /// BIZPSPLITMONTH_STATE
        /// </summary>
        [DataMember]
        public short? BIZPSPLITMONTH_STATE
        {
            get { return _BIZPSPLITMONTH_STATE; }
            // Comparing short? values uses lifted equality, so null and 0 differ and a change
            // between them is stored.
            set { if (_BIZPSPLITMONTH_STATE != value) { _BIZPSPLITMONTH_STATE = value; } }
        }

        /// <summary>
        /// RECORD_DATE
        /// </summary>
        [DataMember]
        public DateTime? RECORD_DATE
        {
            get { return _RECORD_DATE; }
            // DateTime equality compares ticks only and ignores Kind, so assigning a value with
            // the same ticks but a different Kind (say Utc over Local) fails the check and the old
            // Kind is kept.
            set { if (_RECORD_DATE != value) { _RECORD_DATE = value; } }
        }

        /// <summary>
        /// BIZPSPLITMONTH_DESC
        /// </summary>
        [DataMember]
        public string BIZPSPLITMONTH_DESC
        {
            get { return _BIZPSPLITMONTH_DESC; }
            set { if (_BIZPSPLITMONTH_DESC != value) { _BIZPSPLITMONTH_DESC = value; } }
        }

        /// <summary>
        /// ACCMOBILEPAY_CORRECT
        /// </summary>
        [DataMember]
        public double? ACCMOBILEPAY_CORRECT
        {
            get { return _ACCMOBILEPAY_CORRECT; }
            set { if (_ACCMOBILEPAY_CORRECT != value) { _ACCMOBILEPAY_CORRECT = value; } }
        }
        /// <summary>
        /// ACCCASHPAY_CORRECT
        /// </summary>
        [DataMember]
        public double? ACCCASHPAY_CORRECT
        {
            get { return _ACCCASHPAY_CORRECT; }
            // Last member using the guarded setter; the two members after it store without that
            // check.
            set { if (_ACCCASHPAY_CORRECT != value) { _ACCCASHPAY_CORRECT = value; } }
        }
        /// <summary>
        /// Unlike the members above, this one has no XML doc summary, but it is still a serialized
        /// data member.
        /// </summary>
        [DataMember]
        public int? BUSINESSAPPROVAL_ID
        {
            get
            {
                return _BUSINESSAPPROVAL_ID;
            }

            // Assigns unconditionally; for an int? this leaves the field in the same state the
            // compare-then-assign form would, since int equality has no special cases like NaN or
            // Kind.
            set
            {
                _BUSINESSAPPROVAL_ID = value;
            }
        }
        /// <summary>
        /// An auto-property with a compiler-generated backing field, so it has no entry among the
        /// private fields above. Its wire name is "Approvalstate" with this exact casing, which
        /// differs from the upper-case style of the other members; clients must match it as
        /// written.
        /// </summary>
        [DataMember]
        public int? Approvalstate { get; set; }

    }
}
