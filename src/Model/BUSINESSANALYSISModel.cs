/*
 * Holds one record of named values as fields, each exposed through a [DataMember] property, so
 * that DataContractSerializer and similar data-contract serializers can read and write it; the
 * class has no behaviour beyond storage. Every hand-written setter compares the incoming value
 * with its backing field and assigns only when they differ. Because assignment has no side effects
 * here, the result is the same as assigning every time. Two auto-properties at the end skip that
 * pattern. Nothing ties related members together, so callers must fill each member they need and
 * keep paired members consistent themselves.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// BUSINESSANALYSISModel:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [DataContract]
    public class BUSINESSANALYSISModel
    {
        #region Model
        /// <summary>
        /// Backing fields start as null, so a new instance reports null from every wrapped property
        /// until its setter runs. None of these fields carries [DataMember], so a serializer
        /// reaches the data only through the public properties below.
        /// </summary>
        private int? _BUSINESSANALYSIS_ID;
        private int? _SERVERPART_ID;
        /// <summary>
        /// SERVERPART_IDS is a string kept beside the int? SERVERPART_ID. The class never converts
        /// one into the other, never keeps them in step and never checks the string's format.
        /// </summary>
        private string _SERVERPART_IDS;
        private string _SERVERPART_NAME;
        /// <summary>
        /// The same single-versus-plural split repeats for SERVERPART_TYPE/SERVERPART_TYPES,
        /// BUSINESS_TRADE/BUSINESS_TRADES and BUSINESS_PTRADE/BUSINESS_PTRADES. Each pair is two
        /// independent fields, so setting one leaves the other as it was.
        /// </summary>
        private int? _SERVERPART_TYPE;
        private string _SERVERPART_TYPES;
        private string _EXPRESSWAY_NAME;
        private int? _BUSINESS_TRADE;
        private string _BUSINESS_TRADES;
        private int? _BUSINESS_PTRADE;
        private string _BUSINESS_PTRADES;
        private int? _BUSINESS_TRADECOUNT;
        private int? _BUSINESS_SHOPCOUNT;
        private int? _BUSINESS_TRADETYPE;
        private string _SHOPSHORTNAME;
        private string _BUSINESS_UNIT;
        /// <summary>
        /// These members use decimal?, while ACCOUNT_AMOUNT and ACCOUNT_AMOUNTNOTAX further down
        /// use double?. C# has no implicit conversion between decimal and double, so arithmetic
        /// that mixes them needs an explicit cast.
        /// </summary>
        private decimal? _REVENUE_AMOUNT;
        private decimal? _TICKET_AMOUNT;
        private decimal? _MINIMART_REVENUE;
        private decimal? _SERVERPART_REVENUE;
        private decimal? _MINTURNOVER;
        private decimal? _GUARANTEERATIO;
        private decimal? _SERVERPART_AVGAMOUNT;
        private decimal? _MINIMART_AVGAMOUNT;
        private int? _STATISTICS_DAYS;
        /// <summary>
        /// Date-named members are plain strings. No parsing, format check or ordering check happens
        /// here, so a _Start value later than its _End value, or text that is not a date at all, is
        /// stored as given.
        /// </summary>
        private string _BUSINESS_STARTDATE;
        private string _BUSINESS_STARTDATE_Start;
        private string _BUSINESS_STARTDATE_End;
        private string _BUSINESS_ENDDATE;
        private string _BUSINESS_ENDDATE_Start;
        private string _BUSINESS_ENDDATE_End;
        private int? _BUSINESSPROJECT_ID;
        private string _PROJECT_STARTDATE;
        private string _PROJECT_STARTDATE_Start;
        private string _PROJECT_STARTDATE_End;
        private string _PROJECT_ENDDATE;
        private string _PROJECT_ENDDATE_Start;
        private string _PROJECT_ENDDATE_End;
        private string _SERVERPARTSHOP_ID;
        private string _STATISTICS_STARTDATE;
        private string _STATISTICS_ENDDATE;
        /// <summary>
        /// double? holds binary floating-point values, so a value such as 0.1 is not stored
        /// exactly. Rounding for display, and comparing these values with the decimal members, is
        /// left to the caller.
        /// </summary>
        private double? _ACCOUNT_AMOUNT;
        private double? _ACCOUNT_AMOUNTNOTAX;
        private int? _ACCOUNT_DAYS;
        /// <summary>
        /// short? limits TRANSFER_TYPE to the range -32768..32767. An int from a caller needs an
        /// explicit cast, and in an unchecked context an out-of-range value wraps silently.
        /// </summary>
        private short? _TRANSFER_TYPE;
        private string _RECORD_DATE;
        private int? _SPREGIONTYPE_ID;
        private string _SPREGIONTYPE_NAME;
        private int? _SPREGIONTYPE_INDEX;
        private int? _VEHICLE_DAYS;
        private int? _SECTIONFLOW_NUM;
        private int? _SERVERPART_FLOW;
        private int? _SECTIONFLOW_AVGNUM;
        private int? _SERVERPART_AVGFLOW;
        private int? _MINVEHICLE_COUNT;
        private int? _MINVEHICLE_AVGCOUNT;
        /// <summary>
        /// DataMember has no Order value here, so DataContractSerializer writes members in
        /// alphabetical order of name, not in declaration order. During deserialization a setter
        /// runs only for elements present in the input, and absent ones leave their field null.
        /// </summary>
        [DataMember]
        public int? BUSINESSANALYSIS_ID
        {
            // Every wrapped property uses this compare-then-assign setter, so an equal value
            // leaves the field untouched and any different value replaces it.
            set
            {
                // On int?, the lifted != treats two nulls as equal and treats null against any
                // number as different. So assigning null over 5 clears the field, while assigning
                // null over null leaves it unchanged.
                if (_BUSINESSANALYSIS_ID != value)
                {
                    _BUSINESSANALYSIS_ID = value;
                }
            }
            // The getter returns the field as stored, with no default substitution, so reading
            // never changes state.
            get { return _BUSINESSANALYSIS_ID; }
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
                // For strings, != compares content ordinally. An equal string coming from another
                // object is therefore not stored, and the field keeps its earlier reference, which
                // holds the same content.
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
        public int? SERVERPART_TYPE
        {
            set
            {
                if (_SERVERPART_TYPE != value)
                {
                    _SERVERPART_TYPE = value;
                }
            }
            get { return _SERVERPART_TYPE; }
        }
        [DataMember]
        public string SERVERPART_TYPES
        {
            set
            {
                if (_SERVERPART_TYPES != value)
                {
                    _SERVERPART_TYPES = value;
                }
            }
            get { return _SERVERPART_TYPES; }
        }
        [DataMember]
        public string EXPRESSWAY_NAME
        {
            set
            {
                if (_EXPRESSWAY_NAME != value)
                {
                    _EXPRESSWAY_NAME = value;
                }
            }
            get { return _EXPRESSWAY_NAME; }
        }
        [DataMember]
        public int? BUSINESS_TRADE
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
        [DataMember]
        public string BUSINESS_TRADES
        {
            set
            {
                if (_BUSINESS_TRADES != value)
                {
                    _BUSINESS_TRADES = value;
                }
            }
            get { return _BUSINESS_TRADES; }
        }
        [DataMember]
        public int? BUSINESS_PTRADE
        {
            set
            {
                if (_BUSINESS_PTRADE != value)
                {
                    _BUSINESS_PTRADE = value;
                }
            }
            get { return _BUSINESS_PTRADE; }
        }
        [DataMember]
        public string BUSINESS_PTRADES
        {
            set
            {
                if (_BUSINESS_PTRADES != value)
                {
                    _BUSINESS_PTRADES = value;
                }
            }
            get { return _BUSINESS_PTRADES; }
        }
        [DataMember]
        public int? BUSINESS_TRADECOUNT
        {
            set
            {
                if (_BUSINESS_TRADECOUNT != value)
                {
                    _BUSINESS_TRADECOUNT = value;
                }
            }
            get { return _BUSINESS_TRADECOUNT; }
        }
        [DataMember]
        public int? BUSINESS_SHOPCOUNT
        {
            set
            {
                if (_BUSINESS_SHOPCOUNT != value)
                {
                    _BUSINESS_SHOPCOUNT = value;
                }
            }
            get { return _BUSINESS_SHOPCOUNT; }
        }
        [DataMember]
        public int? BUSINESS_TRADETYPE
        {
            set
            {
                if (_BUSINESS_TRADETYPE != value)
                {
                    _BUSINESS_TRADETYPE = value;
                }
            }
            get { return _BUSINESS_TRADETYPE; }
        }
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
        [DataMember]
        public decimal? REVENUE_AMOUNT
        {
            set
            {
                if (_REVENUE_AMOUNT != value)
                {
                    _REVENUE_AMOUNT = value;
                }
            }
            get { return _REVENUE_AMOUNT; }
        }
        [DataMember]
        public decimal? TICKET_AMOUNT
        {
            set
            {
                if (_TICKET_AMOUNT != value)
                {
                    _TICKET_AMOUNT = value;
                }
            }
            get { return _TICKET_AMOUNT; }
        }
        [DataMember]
        public decimal? MINIMART_REVENUE
        {
            set
            {
                if (_MINIMART_REVENUE != value)
                {
                    _MINIMART_REVENUE = value;
                }
            }
            get { return _MINIMART_REVENUE; }
        }
        [DataMember]
        public decimal? SERVERPART_REVENUE
        {
            set
            {
                if (_SERVERPART_REVENUE != value)
                {
                    _SERVERPART_REVENUE = value;
                }
            }
            get { return _SERVERPART_REVENUE; }
        }
        [DataMember]
        public decimal? MINTURNOVER
        {
            set
            {
                if (_MINTURNOVER != value)
                {
                    _MINTURNOVER = value;
                }
            }
            get { return _MINTURNOVER; }
        }
        /// <summary>
        /// GUARANTEERATIO has no range check. A negative value, or one above 1 or 100, is accepted
        /// unchanged.
        /// </summary>
        [DataMember]
        public decimal? GUARANTEERATIO
        {
            set
            {
                if (_GUARANTEERATIO != value)
                {
                    _GUARANTEERATIO = value;
                }
            }
            get { return _GUARANTEERATIO; }
        }
        [DataMember]
        public decimal? SERVERPART_AVGAMOUNT
        {
            set
            {
                if (_SERVERPART_AVGAMOUNT != value)
                {
                    _SERVERPART_AVGAMOUNT = value;
                }
            }
            get { return _SERVERPART_AVGAMOUNT; }
        }
        [DataMember]
        public decimal? MINIMART_AVGAMOUNT
        {
            set
            {
                if (_MINIMART_AVGAMOUNT != value)
                {
                    _MINIMART_AVGAMOUNT = value;
                }
            }
            get { return _MINIMART_AVGAMOUNT; }
        }
        /// <summary>
        /// STATISTICS_DAYS accepts zero, negative numbers or null as given. A caller that divides
        /// by it must handle zero and null itself.
        /// </summary>
        [DataMember]
        public int? STATISTICS_DAYS
        {
            set
            {
                if (_STATISTICS_DAYS != value)
                {
                    _STATISTICS_DAYS = value;
                }
            }
            get { return _STATISTICS_DAYS; }
        }
        [DataMember]
        public string BUSINESS_STARTDATE
        {
            set
            {
                if (_BUSINESS_STARTDATE != value)
                {
                    _BUSINESS_STARTDATE = value;
                }
            }
            get { return _BUSINESS_STARTDATE; }
        }
        /// <summary>
        /// BUSINESS_STARTDATE_Start and BUSINESS_STARTDATE_End are separate from
        /// BUSINESS_STARTDATE. Setting any one of the three never affects the other two, and the
        /// same holds for the ENDDATE and PROJECT_ date triples.
        /// </summary>
        [DataMember]
        public string BUSINESS_STARTDATE_Start
        {
            set
            {
                if (_BUSINESS_STARTDATE_Start != value)
                {
                    _BUSINESS_STARTDATE_Start = value;
                }
            }
            get { return _BUSINESS_STARTDATE_Start; }
        }
        [DataMember]
        public string BUSINESS_STARTDATE_End
        {
            set
            {
                if (_BUSINESS_STARTDATE_End != value)
                {
                    _BUSINESS_STARTDATE_End = value;
                }
            }
            get { return _BUSINESS_STARTDATE_End; }
        }
        [DataMember]
        public string BUSINESS_ENDDATE
        {
            set
            {
                if (_BUSINESS_ENDDATE != value)
                {
                    _BUSINESS_ENDDATE = value;
                }
            }
            get { return _BUSINESS_ENDDATE; }
        }
        [DataMember]
        public string BUSINESS_ENDDATE_Start
        {
            set
            {
                if (_BUSINESS_ENDDATE_Start != value)
                {
                    _BUSINESS_ENDDATE_Start = value;
                }
            }
            get { return _BUSINESS_ENDDATE_Start; }
        }
        [DataMember]
        public string BUSINESS_ENDDATE_End
        {
            set
            {
                if (_BUSINESS_ENDDATE_End != value)
                {
                    _BUSINESS_ENDDATE_End = value;
                }
            }
            get { return _BUSINESS_ENDDATE_End; }
        }
        /// <summary>
        /// BUSINESSPROJECT_ID is an int? and is never checked against any of the PROJECT_ date
        /// strings.
        /// </summary>
        [DataMember]
        public int? BUSINESSPROJECT_ID
        {
            set
            {
                if (_BUSINESSPROJECT_ID != value)
                {
                    _BUSINESSPROJECT_ID = value;
                }
            }
            get { return _BUSINESSPROJECT_ID; }
        }
        [DataMember]
        public string PROJECT_STARTDATE
        {
            set
            {
                if (_PROJECT_STARTDATE != value)
                {
                    _PROJECT_STARTDATE = value;
                }
            }
            get { return _PROJECT_STARTDATE; }
        }
        [DataMember]
        public string PROJECT_STARTDATE_Start
        {
            set
            {
                if (_PROJECT_STARTDATE_Start != value)
                {
                    _PROJECT_STARTDATE_Start = value;
                }
            }
            get { return _PROJECT_STARTDATE_Start; }
        }
        [DataMember]
        public string PROJECT_STARTDATE_End
        {
            set
            {
                if (_PROJECT_STARTDATE_End != value)
                {
                    _PROJECT_STARTDATE_End = value;
                }
            }
            get { return _PROJECT_STARTDATE_End; }
        }
        [DataMember]
        public string PROJECT_ENDDATE
        {
            set
            {
                if (_PROJECT_ENDDATE != value)
                {
                    _PROJECT_ENDDATE = value;
                }
            }
            get { return _PROJECT_ENDDATE; }
        }
        [DataMember]
        public string PROJECT_ENDDATE_Start
        {
            set
            {
                if (_PROJECT_ENDDATE_Start != value)
                {
                    _PROJECT_ENDDATE_Start = value;
                }
            }
            get { return _PROJECT_ENDDATE_Start; }
        }
        [DataMember]
        public string PROJECT_ENDDATE_End
        {
            set
            {
                if (_PROJECT_ENDDATE_End != value)
                {
                    _PROJECT_ENDDATE_End = value;
                }
            }
            get { return _PROJECT_ENDDATE_End; }
        }
        /// <summary>
        /// SERVERPARTSHOP_ID is a string, unlike the int? ID members, so it can hold text that is
        /// not a single number. Nothing in this class parses it.
        /// </summary>
        [DataMember]
        public string SERVERPARTSHOP_ID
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
        /// <summary>
        /// STATISTICS_STARTDATE and STATISTICS_ENDDATE are independent of STATISTICS_DAYS. The
        /// class never derives the day count from the two strings or checks that they agree.
        /// </summary>
        [DataMember]
        public string STATISTICS_STARTDATE
        {
            set
            {
                if (_STATISTICS_STARTDATE != value)
                {
                    _STATISTICS_STARTDATE = value;
                }
            }
            get { return _STATISTICS_STARTDATE; }
        }
        [DataMember]
        public string STATISTICS_ENDDATE
        {
            set
            {
                if (_STATISTICS_ENDDATE != value)
                {
                    _STATISTICS_ENDDATE = value;
                }
            }
            get { return _STATISTICS_ENDDATE; }
        }
        [DataMember]
        public double? ACCOUNT_AMOUNT
        {
            set
            {
                // For double?, != is true whenever either side is NaN, so assigning NaN always
                // writes the field, even when it already holds NaN. The stored result is the same
                // as if the guard had held.
                if (_ACCOUNT_AMOUNT != value)
                {
                    _ACCOUNT_AMOUNT = value;
                }
            }
            get { return _ACCOUNT_AMOUNT; }
        }
        [DataMember]
        public double? ACCOUNT_AMOUNTNOTAX
        {
            set
            {
                if (_ACCOUNT_AMOUNTNOTAX != value)
                {
                    _ACCOUNT_AMOUNTNOTAX = value;
                }
            }
            get { return _ACCOUNT_AMOUNTNOTAX; }
        }
        [DataMember]
        public int? ACCOUNT_DAYS
        {
            set
            {
                if (_ACCOUNT_DAYS != value)
                {
                    _ACCOUNT_DAYS = value;
                }
            }
            get { return _ACCOUNT_DAYS; }
        }
        /// <summary>
        /// The compare uses the lifted != on short?, so two nulls count as equal and null against
        /// any value counts as different.
        /// </summary>
        [DataMember]
        public short? TRANSFER_TYPE
        {
            set
            {
                if (_TRANSFER_TYPE != value)
                {
                    _TRANSFER_TYPE = value;
                }
            }
            get { return _TRANSFER_TYPE; }
        }
        /// <summary>
        /// RECORD_DATE is free text like the other date strings, so an empty string and null are
        /// both kept as distinct values.
        /// </summary>
        [DataMember]
        public string RECORD_DATE
        {
            set
            {
                if (_RECORD_DATE != value)
                {
                    _RECORD_DATE = value;
                }
            }
            get { return _RECORD_DATE; }
        }
        [DataMember]
        public int? SPREGIONTYPE_ID
        {
            set
            {
                if (_SPREGIONTYPE_ID != value)
                {
                    _SPREGIONTYPE_ID = value;
                }
            }
            get { return _SPREGIONTYPE_ID; }
        }
        [DataMember]
        public string SPREGIONTYPE_NAME
        {
            set
            {
                if (_SPREGIONTYPE_NAME != value)
                {
                    _SPREGIONTYPE_NAME = value;
                }
            }
            get { return _SPREGIONTYPE_NAME; }
        }
        [DataMember]
        public int? SPREGIONTYPE_INDEX
        {
            set
            {
                if (_SPREGIONTYPE_INDEX != value)
                {
                    _SPREGIONTYPE_INDEX = value;
                }
            }
            get { return _SPREGIONTYPE_INDEX; }
        }
        /// <summary>
        /// VEHICLE_DAYS, like STATISTICS_DAYS and ACCOUNT_DAYS, accepts zero and negative numbers.
        /// Any ratio built on it needs a zero and null guard in the caller.
        /// </summary>
        [DataMember]
        public int? VEHICLE_DAYS
        {
            set
            {
                if (_VEHICLE_DAYS != value)
                {
                    _VEHICLE_DAYS = value;
                }
            }
            get { return _VEHICLE_DAYS; }
        }
        /// <summary>
        /// The flow and count members are int?, capped at 2,147,483,647. A caller that sums them
        /// across many records into an int can exceed that cap and wrap in an unchecked context.
        /// </summary>
        [DataMember]
        public int? SECTIONFLOW_NUM
        {
            set
            {
                if (_SECTIONFLOW_NUM != value)
                {
                    _SECTIONFLOW_NUM = value;
                }
            }
            get { return _SECTIONFLOW_NUM; }
        }
        [DataMember]
        public int? SERVERPART_FLOW
        {
            set
            {
                if (_SERVERPART_FLOW != value)
                {
                    _SERVERPART_FLOW = value;
                }
            }
            get { return _SERVERPART_FLOW; }
        }
        [DataMember]
        public int? SECTIONFLOW_AVGNUM
        {
            set
            {
                if (_SECTIONFLOW_AVGNUM != value)
                {
                    _SECTIONFLOW_AVGNUM = value;
                }
            }
            get { return _SECTIONFLOW_AVGNUM; }
        }
        [DataMember]
        public int? SERVERPART_AVGFLOW
        {
            set
            {
                if (_SERVERPART_AVGFLOW != value)
                {
                    _SERVERPART_AVGFLOW = value;
                }
            }
            get { return _SERVERPART_AVGFLOW; }
        }
        [DataMember]
        public int? MINVEHICLE_COUNT
        {
            set
            {
                if (_MINVEHICLE_COUNT != value)
                {
                    _MINVEHICLE_COUNT = value;
                }
            }
            get { return _MINVEHICLE_COUNT; }
        }
        [DataMember]
        public int? MINVEHICLE_AVGCOUNT
        {
            set
            {
                if (_MINVEHICLE_AVGCOUNT != value)
                {
                    _MINVEHICLE_AVGCOUNT = value;
                }
            }
            get { return _MINVEHICLE_AVGCOUNT; }
        }

        /// <summary>
        /// ACCOUNT_AMOUNT_OT is a non-nullable decimal auto-property, so it reads 0 rather than
        /// null when never set or when absent from serialized input. A reader therefore cannot tell
        /// a real zero from a missing value. It is also independent of the double? ACCOUNT_AMOUNT.
        /// </summary>
        [DataMember]
        public Decimal ACCOUNT_AMOUNT_OT { get; set; }
        /// <summary>
        /// PROFIT_AMOUNT is an auto-property without the compare-before-assign guard. It still
        /// behaves like the wrapped properties, because assignment has no side effects, and it
        /// starts as null.
        /// </summary>
        [DataMember]
        public decimal? PROFIT_AMOUNT { get; set; }

        #endregion Model
    }
}
