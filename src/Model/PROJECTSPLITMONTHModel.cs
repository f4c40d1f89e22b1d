/*
 * Holds one monthly record as a plain data-contract object: private backing fields, each exposed
 * through a public property marked for serialization, with no other logic. Callers fill it by
 * setting properties and read it back through the getters. The DataContractSerializer reads and
 * writes the same properties when the object is serialized. No state is shared between instances
 * and no call order is needed, because each property touches only its own field. Several
 * identifiers exist both as a nullable integer and as a separate string, and all date-like fields
 * except the record date are plain strings.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Opting in with DataContract means only members marked DataMember are serialized. The private
    /// fields below are never written directly, so a new property added without the attribute is
    /// left out of the contract. No Name or Namespace is given, so the contract name and namespace
    /// come from the class name and its CLR namespace, and renaming either changes what the other
    /// side of the wire sees.
    /// </summary>
    [DataContract]
    public  class PROJECTSPLITMONTHModel
    {
        #region Model
        /// <summary>
        /// Every backing field is nullable: value types are wrapped in Nullable, and the rest are
        /// strings. A new instance therefore starts with every field null, and a reader cannot tell
        /// a value that was never set from one explicitly set to null.
        /// </summary>
        private int? _PROJECTSPLITMONTH_ID;
        /// <summary>
        /// The statistics month and its _Start/_End companions are plain strings. Nothing here
        /// parses them or checks that the start comes before the end, so their format is whatever
        /// the caller supplies.
        /// </summary>
        private string _STATISTICS_MONTH;
        private string _STATISTICS_MONTH_Start;
        private string _STATISTICS_MONTH_End;
        /// <summary>
        /// Each single _ID field and its plural _IDS string are stored independently. Setting one
        /// never updates the other, and the same holds for every _ID/_IDS pair below, so a caller
        /// must fill whichever one its readers expect.
        /// </summary>
        private int? _SHOPROYALTY_ID;
        private string _SHOPROYALTY_IDS;
        private int? _REGISTERCOMPACT_ID;
        private string _REGISTERCOMPACT_IDS;
        private int? _BUSINESSPROJECT_ID;
        private string _BUSINESSPROJECT_IDS;
        private int? _MERCHANTS_ID;
        private string _MERCHANTS_IDS;
        private int? _SERVERPART_ID;
        private string _SERVERPART_IDS;
        private string _SERVERPART_NAME;
        /// <summary>
        /// _SERVERPARTSHOP_ID is a string, unlike the nullable integer identifiers around it. No
        /// parsing or numeric check happens here.
        /// </summary>
        private string _SERVERPARTSHOP_ID;
        private string _SERVERPARTSHOP_NAME;
        /// <summary>
        /// The contract, period and decorate dates are held as strings. No DateTime conversion or
        /// ordering check between a start and its end takes place in this class.
        /// </summary>
        private string _COMPACT_STARTDATE;
        private string _COMPACT_ENDDATE;
        /// <summary>
        /// _BUSINESS_TYPE and _SETTLEMENT_MODES are bare nullable integers. No range or set of
        /// allowed values is enforced, so any int, including a negative one, is accepted.
        /// </summary>
        private int? _BUSINESS_TYPE;
        private int? _SETTLEMENT_MODES;
        private string _SWITCH_DATE;
        /// <summary>
        /// _PERIOD_INDEX is a short?, so only values from -32768 to 32767 fit. A caller holding an
        /// int must narrow it explicitly before assigning.
        /// </summary>
        private short? _PERIOD_INDEX;
        /// <summary>
        /// Monetary and ratio values from here on are double?, so binary floating point applies:
        /// 0.1 + 0.2 yields 0.30000000000000004. Any rounding for display or comparison has to
        /// happen outside this class.
        /// </summary>
        private double? _SECURITYDEPOSIT;
        private string _STARTDATE;
        private string _ENDDATE;
        private string _DECORATE_STARTDATE;
        private string _DECORATE_ENDDATE;
        private double? _MINTURNOVER;
        private double? _GUARANTEERATIO;
        /// <summary>
        /// _NATUREDAY and _BUSINESSDAYS are stored independently, and no relation between the two
        /// counts is checked here.
        /// </summary>
        private int? _NATUREDAY;
        private int? _BUSINESSDAYS;
        private double? _REVENUE_AMOUNT;
        private double? _MOBILEPAY_AMOUNT;
        private double? _CASHPAY_AMOUNT;
        private double? _MOBILEPAY_CORRECT;
        private double? _CASHPAY_CORRECT;
        private double? _ROYALTY_PRICE;
        private double? _SUBROYALTY_PRICE;
        private double? _TICKET_FEE;
        private double? _REVENUE_TOTALAMOUNT;
        private double? _ROYALTY_TOTALAMOUNT;
        private double? _WATER_EXPENSE;
        private double? _ELECTRIC_EXPENSE;
        private double? _PROPERTY_FEE;
        private double? _HOUSE_RENT;
        private double? _BREACH_PENALTY;
        private double? _OTHER_EXPENSE;
        private double? _DUTY_PARAGRAPH;
        private double? _MONTHLY_TAXINCOME;
        private double? _MONTHLY_INCOME;
        /// <summary>
        /// _MONTHLY_COUNT is a double? like the amounts around it rather than an integer, so
        /// fractional values can be stored in it.
        /// </summary>
        private double? _MONTHLY_COUNT;
        private double? _MONTHLY_TOTALTAXINCOME;
        private double? _MONTHLY_TOTALINCOME;
        private double? _CONFIRM_TAXCOMINCOME;
        private double? _CONFIRM_COMINCOME;
        private double? _CONFIRM_TAXINCOME;
        private double? _CONFIRM_INCOME;
        private double? _LMONTH_TAXCOMINCOME;
        private double? _LMONTH_COMINCOME;
        private double? _CMONTH_TAXCOMINCOME;
        private double? _CMONTH_COMINCOME;
        private double? _REFUND_SUPPLEMENT;
        /// <summary>
        /// _SETTLEMENT_TYPE and _PROJECTSPLITMONTH_STATE are short?, and neither restricts which
        /// short values it accepts.
        /// </summary>
        private short? _SETTLEMENT_TYPE;
        private short? _PROJECTSPLITMONTH_STATE;
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        /// <summary>
        /// _RECORD_DATE is the only field typed as DateTime?. Unlike the string dates, it is
        /// written in the serializer's own date format rather than as caller-supplied text.
        /// </summary>
        private DateTime? _RECORD_DATE;
        private string _PROJECTSPLITMONTH_DESC;

        /// <summary>
        /// Every public property follows one pattern: the setter stores the incoming value only
        /// when it differs from the backing field, and the getter returns the field unchanged. No
        /// change notification or side effect is attached, so the guard only skips a redundant
        /// store. Assigning the same value twice leaves the object exactly as one assignment would.
        /// </summary>
        [DataMember]
        public int? PROJECTSPLITMONTH_ID
        {
            // For int? the lifted != treats null as different from any number but equal to null.
            // Setting 5 over null stores 5, while setting null over null does nothing.
            set { if (_PROJECTSPLITMONTH_ID != value) { _PROJECTSPLITMONTH_ID = value; } }
            get { return _PROJECTSPLITMONTH_ID; }
        }
        [DataMember]
        public string STATISTICS_MONTH
        {
            // String != compares contents ordinally, not references. Setting "x" over an equal
            // string built elsewhere skips the store, while "a" versus "A" counts as a change.
            set { if (_STATISTICS_MONTH != value) { _STATISTICS_MONTH = value; } }
            get { return _STATISTICS_MONTH; }
        }
        [DataMember]
        public string STATISTICS_MONTH_Start
        {
            set { if (_STATISTICS_MONTH_Start != value) { _STATISTICS_MONTH_Start = value; } }
            get { return _STATISTICS_MONTH_Start; }
        }
        [DataMember]
        public string STATISTICS_MONTH_End
        {
            // The end string is accepted even when it is empty or earlier than the start; no
            // cross-field validation runs in any setter.
            set { if (_STATISTICS_MONTH_End != value) { _STATISTICS_MONTH_End = value; } }
            get { return _STATISTICS_MONTH_End; }
        }
        [DataMember]
        public int? SHOPROYALTY_ID
        {
            set { if (_SHOPROYALTY_ID != value) { _SHOPROYALTY_ID = value; } }
            get { return _SHOPROYALTY_ID; }
        }
        [DataMember]
        public string SHOPROYALTY_IDS
        {
            // The plural string is stored verbatim. Nothing splits it, removes duplicates or
            // checks that it contains the value held in the single ID.
            set { if (_SHOPROYALTY_IDS != value) { _SHOPROYALTY_IDS = value; } }
            get { return _SHOPROYALTY_IDS; }
        }
        [DataMember]
        public int? REGISTERCOMPACT_ID
        {
            set { if (_REGISTERCOMPACT_ID != value) { _REGISTERCOMPACT_ID = value; } }
            get { return _REGISTERCOMPACT_ID; }
        }
        [DataMember]
        public string REGISTERCOMPACT_IDS
        {
            set { if (_REGISTERCOMPACT_IDS != value) { _REGISTERCOMPACT_IDS = value; } }
            get { return _REGISTERCOMPACT_IDS; }
        }
        [DataMember]
        public int? BUSINESSPROJECT_ID
        {
            set { if (_BUSINESSPROJECT_ID != value) { _BUSINESSPROJECT_ID = value; } }
            get { return _BUSINESSPROJECT_ID; }
        }
        [DataMember]
        public string BUSINESSPROJECT_IDS
        {
            set { if (_BUSINESSPROJECT_IDS != value) { _BUSINESSPROJECT_IDS = value; } }
            get { return _BUSINESSPROJECT_IDS; }
        }
        [DataMember]
        public int? MERCHANTS_ID
        {
            set { if (_MERCHANTS_ID != value) { _MERCHANTS_ID = value; } }
            get { return _MERCHANTS_ID; }
        }
        [DataMember]
        public string MERCHANTS_IDS
        {
            set { if (_MERCHANTS_IDS != value) { _MERCHANTS_IDS = value; } }
            get { return _MERCHANTS_IDS; }
        }
        [DataMember]
        public int? SERVERPART_ID
        {
            set { if (_SERVERPART_ID != value) { _SERVERPART_ID = value; } }
            get { return _SERVERPART_ID; }
        }
        [DataMember]
        public string SERVERPART_IDS
        {
            set { if (_SERVERPART_IDS != value) { _SERVERPART_IDS = value; } }
            get { return _SERVERPART_IDS; }
        }
        [DataMember]
        public string SERVERPART_NAME
        {
            // Names are kept alongside their IDs, but nothing here looks one up from the other.
            // They can disagree if only one is updated.
            set { if (_SERVERPART_NAME != value) { _SERVERPART_NAME = value; } }
            get { return _SERVERPART_NAME; }
        }
        [DataMember]
        public string SERVERPARTSHOP_ID
        {
            set { if (_SERVERPARTSHOP_ID != value) { _SERVERPARTSHOP_ID = value; } }
            get { return _SERVERPARTSHOP_ID; }
        }
        [DataMember]
        public string SERVERPARTSHOP_NAME
        {
            set { if (_SERVERPARTSHOP_NAME != value) { _SERVERPARTSHOP_NAME = value; } }
            get { return _SERVERPARTSHOP_NAME; }
        }
        [DataMember]
        public string COMPACT_STARTDATE
        {
            set { if (_COMPACT_STARTDATE != value) { _COMPACT_STARTDATE = value; } }
            get { return _COMPACT_STARTDATE; }
        }
        [DataMember]
        public string COMPACT_ENDDATE
        {
            set { if (_COMPACT_ENDDATE != value) { _COMPACT_ENDDATE = value; } }
            get { return _COMPACT_ENDDATE; }
        }
        [DataMember]
        public int? BUSINESS_TYPE
        {
            set { if (_BUSINESS_TYPE != value) { _BUSINESS_TYPE = value; } }
            get { return _BUSINESS_TYPE; }
        }
        [DataMember]
        public int? SETTLEMENT_MODES
        {
            set { if (_SETTLEMENT_MODES != value) { _SETTLEMENT_MODES = value; } }
            get { return _SETTLEMENT_MODES; }
        }
        [DataMember]
        public string SWITCH_DATE
        {
            set { if (_SWITCH_DATE != value) { _SWITCH_DATE = value; } }
            get { return _SWITCH_DATE; }
        }
        [DataMember]
        public short? PERIOD_INDEX
        {
            // A value arriving as an int must be cast to short before assignment. In the default
            // unchecked context, casting 40000 wraps it to -25536.
            set { if (_PERIOD_INDEX != value) { _PERIOD_INDEX = value; } }
            get { return _PERIOD_INDEX; }
        }
        [DataMember]
        public double? SECURITYDEPOSIT
        {
            // For double? the comparison follows IEEE rules, so NaN never equals itself. Assigning
            // NaN over NaN still performs the store, which leaves the field holding NaN either
            // way.
            set { if (_SECURITYDEPOSIT != value) { _SECURITYDEPOSIT = value; } }
            get { return _SECURITYDEPOSIT; }
        }
        [DataMember]
        public string STARTDATE
        {
            set { if (_STARTDATE != value) { _STARTDATE = value; } }
            get { return _STARTDATE; }
        }
        [DataMember]
        public string ENDDATE
        {
            set { if (_ENDDATE != value) { _ENDDATE = value; } }
            get { return _ENDDATE; }
        }
        [DataMember]
        public string DECORATE_STARTDATE
        {
            set { if (_DECORATE_STARTDATE != value) { _DECORATE_STARTDATE = value; } }
            get { return _DECORATE_STARTDATE; }
        }
        [DataMember]
        public string DECORATE_ENDDATE
        {
            set { if (_DECORATE_ENDDATE != value) { _DECORATE_ENDDATE = value; } }
            get { return _DECORATE_ENDDATE; }
        }
        [DataMember]
        public double? MINTURNOVER
        {
            set { if (_MINTURNOVER != value) { _MINTURNOVER = value; } }
            get { return _MINTURNOVER; }
        }
        [DataMember]
        public double? GUARANTEERATIO
        {
            set { if (_GUARANTEERATIO != value) { _GUARANTEERATIO = value; } }
            get { return _GUARANTEERATIO; }
        }
        [DataMember]
        public int? NATUREDAY
        {
            set { if (_NATUREDAY != value) { _NATUREDAY = value; } }
            get { return _NATUREDAY; }
        }
        [DataMember]
        public int? BUSINESSDAYS
        {
            set { if (_BUSINESSDAYS != value) { _BUSINESSDAYS = value; } }
            get { return _BUSINESSDAYS; }
        }
        [DataMember]
        public double? REVENUE_AMOUNT
        {
            // Revenue, payment and correction amounts are independent fields. No setter recomputes
            // a total when one of its parts changes.
            set { if (_REVENUE_AMOUNT != value) { _REVENUE_AMOUNT = value; } }
            get { return _REVENUE_AMOUNT; }
        }
        [DataMember]
        public double? MOBILEPAY_AMOUNT
        {
            set { if (_MOBILEPAY_AMOUNT != value) { _MOBILEPAY_AMOUNT = value; } }
            get { return _MOBILEPAY_AMOUNT; }
        }
        [DataMember]
        public double? CASHPAY_AMOUNT
        {
            set { if (_CASHPAY_AMOUNT != value) { _CASHPAY_AMOUNT = value; } }
            get { return _CASHPAY_AMOUNT; }
        }
        [DataMember]
        public double? MOBILEPAY_CORRECT
        {
            set { if (_MOBILEPAY_CORRECT != value) { _MOBILEPAY_CORRECT = value; } }
            get { return _MOBILEPAY_CORRECT; }
        }
        [DataMember]
        public double? CASHPAY_CORRECT
        {
            set { if (_CASHPAY_CORRECT != value) { _CASHPAY_CORRECT = value; } }
            get { return _CASHPAY_CORRECT; }
        }
        [DataMember]
        public double? ROYALTY_PRICE
        {
            set { if (_ROYALTY_PRICE != value) { _ROYALTY_PRICE = value; } }
            get { return _ROYALTY_PRICE; }
        }
        [DataMember]
        public double? SUBROYALTY_PRICE
        {
            set { if (_SUBROYALTY_PRICE != value) { _SUBROYALTY_PRICE = value; } }
            get { return _SUBROYALTY_PRICE; }
        }
        [DataMember]
        public double? TICKET_FEE
        {
            set { if (_TICKET_FEE != value) { _TICKET_FEE = value; } }
            get { return _TICKET_FEE; }
        }
        [DataMember]
        public double? REVENUE_TOTALAMOUNT
        {
            // The total amounts hold whatever the caller assigns. They are not derived from the
            // per-payment amounts, so keeping them consistent is the caller's job.
            set { if (_REVENUE_TOTALAMOUNT != value) { _REVENUE_TOTALAMOUNT = value; } }
            get { return _REVENUE_TOTALAMOUNT; }
        }
        [DataMember]
        public double? ROYALTY_TOTALAMOUNT
        {
            set { if (_ROYALTY_TOTALAMOUNT != value) { _ROYALTY_TOTALAMOUNT = value; } }
            get { return _ROYALTY_TOTALAMOUNT; }
        }
        [DataMember]
        public double? WATER_EXPENSE
        {
            set { if (_WATER_EXPENSE != value) { _WATER_EXPENSE = value; } }
            get { return _WATER_EXPENSE; }
        }
        [DataMember]
        public double? ELECTRIC_EXPENSE
        {
            set { if (_ELECTRIC_EXPENSE != value) { _ELECTRIC_EXPENSE = value; } }
            get { return _ELECTRIC_EXPENSE; }
        }
        [DataMember]
        public double? PROPERTY_FEE
        {
            set { if (_PROPERTY_FEE != value) { _PROPERTY_FEE = value; } }
            get { return _PROPERTY_FEE; }
        }
        [DataMember]
        public double? HOUSE_RENT
        {
            set { if (_HOUSE_RENT != value) { _HOUSE_RENT = value; } }
            get { return _HOUSE_RENT; }
        }
        [DataMember]
        public double? BREACH_PENALTY
        {
            set { if (_BREACH_PENALTY != value) { _BREACH_PENALTY = value; } }
            get { return _BREACH_PENALTY; }
        }
        [DataMember]
        public double? OTHER_EXPENSE
        {
            set { if (_OTHER_EXPENSE != value) { _OTHER_EXPENSE = value; } }
            get { return _OTHER_EXPENSE; }
        }
        [DataMember]
        public double? DUTY_PARAGRAPH
        {
            // Accepts any double, including negatives and zero, since no sign or range check
            // exists on any amount property.
            set { if (_DUTY_PARAGRAPH != value) { _DUTY_PARAGRAPH = value; } }
            get { return _DUTY_PARAGRAPH; }
        }
        [DataMember]
        public double? MONTHLY_TAXINCOME
        {
            set { if (_MONTHLY_TAXINCOME != value) { _MONTHLY_TAXINCOME = value; } }
            get { return _MONTHLY_TAXINCOME; }
        }
        [DataMember]
        public double? MONTHLY_INCOME
        {
            set { if (_MONTHLY_INCOME != value) { _MONTHLY_INCOME = value; } }
            get { return _MONTHLY_INCOME; }
        }
        [DataMember]
        public double? MONTHLY_COUNT
        {
            // Being double?, this count serializes like an amount, and an integral value such as 3
            // is stored as 3.0.
            set { if (_MONTHLY_COUNT != value) { _MONTHLY_COUNT = value; } }
            get { return _MONTHLY_COUNT; }
        }
        [DataMember]
        public double? MONTHLY_TOTALTAXINCOME
        {
            set { if (_MONTHLY_TOTALTAXINCOME != value) { _MONTHLY_TOTALTAXINCOME = value; } }
            get { return _MONTHLY_TOTALTAXINCOME; }
        }
        /// <summary>
        /// 总收入
        /// </summary>
        [DataMember]
        public double? MONTHLY_TOTALINCOME
        {
            // Nothing recomputes this from MONTHLY_INCOME or any other field, so it can disagree
            // with the monthly values it sits beside.
            set { if (_MONTHLY_TOTALINCOME != value) { _MONTHLY_TOTALINCOME = value; } }
            get { return _MONTHLY_TOTALINCOME; }
        }
        /// <summary>
        /// 总和税前总额
        /// </summary>
        [DataMember]
        public double? CONFIRM_TAXCOMINCOME
        {
            // Stored as assigned. No arithmetic links the confirmed figures to the monthly or
            // previous-month figures in this class.
            set { if (_CONFIRM_TAXCOMINCOME != value) { _CONFIRM_TAXCOMINCOME = value; } }
            get { return _CONFIRM_TAXCOMINCOME; }
        }
        [DataMember]
        public double? CONFIRM_COMINCOME
        {
            set { if (_CONFIRM_COMINCOME != value) { _CONFIRM_COMINCOME = value; } }
            get { return _CONFIRM_COMINCOME; }
        }
        /// <summary>
        /// 总和税额
        /// </summary>
        [DataMember]
        public double? CONFIRM_TAXINCOME
        {
            set { if (_CONFIRM_TAXINCOME != value) { _CONFIRM_TAXINCOME = value; } }
            get { return _CONFIRM_TAXINCOME; }
        }
        [DataMember]
        public double? CONFIRM_INCOME
        {
            set { if (_CONFIRM_INCOME != value) { _CONFIRM_INCOME = value; } }
            get { return _CONFIRM_INCOME; }
        }
        /// <summary>
        /// 上月商家整月税前收入总和
        /// </summary>
        [DataMember]
        public double? LMONTH_TAXCOMINCOME
        {
            // The previous-month and current-month sums are separate fields. Moving to a new month
            // does not shift the current values into the previous ones here; a caller must assign
            // both.
            set { if (_LMONTH_TAXCOMINCOME != value) { _LMONTH_TAXCOMINCOME = value; } }
            get { return _LMONTH_TAXCOMINCOME; }
        }
        /// <summary>
        /// 上月商家整月实际收入总和
        /// </summary>
        [DataMember]
        public double? LMONTH_COMINCOME
        {
            set { if (_LMONTH_COMINCOME != value) { _LMONTH_COMINCOME = value; } }
            get { return _LMONTH_COMINCOME; }
        }
        /// <summary>
        /// 本月商家整月税前收入总和
        /// </summary>
        [DataMember]
        public double? CMONTH_TAXCOMINCOME
        {
            set { if (_CMONTH_TAXCOMINCOME != value) { _CMONTH_TAXCOMINCOME = value; } }
            get { return _CMONTH_TAXCOMINCOME; }
        }
        /// <summary>
        /// 本月商家整月实际收入总和
        /// </summary>
        [DataMember]
        public double? CMONTH_COMINCOME
        {
            set { if (_CMONTH_COMINCOME != value) { _CMONTH_COMINCOME = value; } }
            get { return _CMONTH_COMINCOME; }
        }
        [DataMember]
        public double? REFUND_SUPPLEMENT
        {
            // Like every amount, this accepts null, which serializes as a nil element rather than
            // zero, so readers must treat null and 0 differently.
            set { if (_REFUND_SUPPLEMENT != value) { _REFUND_SUPPLEMENT = value; } }
            get { return _REFUND_SUPPLEMENT; }
        }
        [DataMember]
        public short? SETTLEMENT_TYPE
        {
            set { if (_SETTLEMENT_TYPE != value) { _SETTLEMENT_TYPE = value; } }
            get { return _SETTLEMENT_TYPE; }
        }
        /// <summary>
        /// 0:否;1:是;2:初审;3:复审;4:终审
        /// </summary>
        [DataMember]
        public short? PROJECTSPLITMONTH_STATE
        {
            // The summary's state codes are not enforced. The setter accepts any short, including
            // negatives or values above 4, as well as null.
            set { if (_PROJECTSPLITMONTH_STATE != value) { _PROJECTSPLITMONTH_STATE = value; } }
            get { return _PROJECTSPLITMONTH_STATE; }
        }
        [DataMember]
        public int? STAFF_ID
        {
            // Staff ID and staff name are stored independently and are never resolved against each
            // other.
            set { if (_STAFF_ID != value) { _STAFF_ID = value; } }
            get { return _STAFF_ID; }
        }
        [DataMember]
        public string STAFF_NAME
        {
            set { if (_STAFF_NAME != value) { _STAFF_NAME = value; } }
            get { return _STAFF_NAME; }
        }
        [DataMember]
        public DateTime? RECORD_DATE
        {
            // DateTime equality compares ticks only and ignores Kind. A new value with the same
            // ticks but a different Kind counts as equal, so the setter keeps the old value and
            // its Kind.
            set { if (_RECORD_DATE != value) { _RECORD_DATE = value; } }
            get { return _RECORD_DATE; }
        }
        [DataMember]
        public string PROJECTSPLITMONTH_DESC
        {
            // The description string is stored as given, with no trimming or length limit applied
            // here.
            set { if (_PROJECTSPLITMONTH_DESC != value) { _PROJECTSPLITMONTH_DESC = value; } }
            get { return _PROJECTSPLITMONTH_DESC; }
        }
        #endregion Model

    }
}
