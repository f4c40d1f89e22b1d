/*
 * Carries one row of monthly figures as plain settable state. No member computes anything, so
 * every value, including the increase and rate entries, comes from whoever fills the object. Five
 * leading auto-properties hold identity and month and carry no attribute, while the members after
 * them sit behind guarded setters marked [DataMember]. Revenue and vehicle figures each come as a
 * set of seven: a base value, plus AMOUNT or COUNT, INCREASE and INCRATE under both the _YOY and
 * _QOQ suffixes. INCREASE_DIFF and four int? WARING_ values close the row.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 月收入完成情况分析
    /// </summary>
    public class MonthINCAnalysisModel
    {
        /// <summary>
        /// Id and Name are plain strings with no format rule, and both null and empty are accepted.
        /// </summary>
        public string Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// SERVERPART_ID is a nullable decimal, unlike the string shop keys below. An unset row
        /// reports null, not zero.
        /// </summary>
        public decimal? SERVERPART_ID { get; set; }
        public string SERVERPART_NAME { get; set; }
        /// <summary>
        /// STATISTICS_MONTH is an int? with no range check, so any integer is stored as given,
        /// including zero or a negative. MonthCompareModel uses the same name for a string.
        /// </summary>
        public int? STATISTICS_MONTH{ get; set; }
        private string _SERVERPARTSHOP_ID;
        [DataMember]
        public string SERVERPARTSHOP_ID
        {
            get { return _SERVERPARTSHOP_ID; }
            set
            {
                // The != guard compares strings by value, so setting an equal string, or null over
                // null, leaves the field untouched. Nothing else happens in the setter, so the
                // result matches a plain assignment.
                if (_SERVERPARTSHOP_ID != value)
                {
                    _SERVERPARTSHOP_ID = value;
                }
            }
        }
        /// <summary>
        /// SERVERPARTSHOP_IDS is a separate string from SERVERPARTSHOP_ID. Nothing here keeps the
        /// two consistent or parses either one's contents.
        /// </summary>
        private string _SERVERPARTSHOP_IDS;
        [DataMember]
        public string SERVERPARTSHOP_IDS
        {
            get { return _SERVERPARTSHOP_IDS; }
            set
            {
                if (_SERVERPARTSHOP_IDS != value)
                {
                    _SERVERPARTSHOP_IDS = value;
                }
            }
        }
        private string _SERVERPARTSHOP_NAME;
        [DataMember]
        public string SERVERPARTSHOP_NAME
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
        /// <summary>
        /// Revenue values are decimal?, so an unset figure stays null rather than 0. Arithmetic on
        /// it lifts to null; for example, null + 100 gives null.
        /// </summary>
        private decimal? _REVENUE_AMOUNT;
        [DataMember]
        public decimal? REVENUE_AMOUNT
        {
            get { return _REVENUE_AMOUNT; }
            set
            {
                if (_REVENUE_AMOUNT != value)
                {
                    _REVENUE_AMOUNT = value;
                }
            }
        }
        private decimal? _REVENUE_AMOUNT_YOY;
        [DataMember]
        public decimal? REVENUE_AMOUNT_YOY
        {
            get { return _REVENUE_AMOUNT_YOY; }
            set
            {
                if (_REVENUE_AMOUNT_YOY != value)
                {
                    _REVENUE_AMOUNT_YOY = value;
                }
            }
        }
        private decimal? _REVENUE_INCREASE_YOY;
        [DataMember]
        public decimal? REVENUE_INCREASE_YOY
        {
            get { return _REVENUE_INCREASE_YOY; }
            set
            {
                if (_REVENUE_INCREASE_YOY != value)
                {
                    _REVENUE_INCREASE_YOY = value;
                }
            }
        }
        /// <summary>
        /// INCRATE_YOY is stored apart from INCREASE_YOY and REVENUE_AMOUNT_YOY, and no setter
        /// recomputes it. A change to one of these leaves the others as they were.
        /// </summary>
        private decimal? _REVENUE_INCRATE_YOY;
        [DataMember]
        public decimal? REVENUE_INCRATE_YOY
        {
            get { return _REVENUE_INCRATE_YOY; }
            set
            {
                if (_REVENUE_INCRATE_YOY != value)
                {
                    _REVENUE_INCRATE_YOY = value;
                }
            }
        }
        private decimal? _REVENUE_AMOUNT_QOQ;
        [DataMember]
        public decimal? REVENUE_AMOUNT_QOQ
        {
            get { return _REVENUE_AMOUNT_QOQ; }
            set
            {
                if (_REVENUE_AMOUNT_QOQ != value)
                {
                    _REVENUE_AMOUNT_QOQ = value;
                }
            }
        }
        private decimal? _REVENUE_INCREASE_QOQ;
        [DataMember]
        public decimal? REVENUE_INCREASE_QOQ
        {
            get { return _REVENUE_INCREASE_QOQ; }
            set
            {
                if (_REVENUE_INCREASE_QOQ != value)
                {
                    _REVENUE_INCREASE_QOQ = value;
                }
            }
        }
        private decimal? _REVENUE_INCRATE_QOQ;
        [DataMember]
        public decimal? REVENUE_INCRATE_QOQ
        {
            get { return _REVENUE_INCRATE_QOQ; }
            set
            {
                if (_REVENUE_INCRATE_QOQ != value)
                {
                    _REVENUE_INCRATE_QOQ = value;
                }
            }
        }
        /// <summary>
        /// Vehicle counts are held as decimal? rather than int, so fractional values are accepted
        /// without rounding.
        /// </summary>
        private decimal? _VEHICLE_COUNT;
        [DataMember]
        public decimal? VEHICLE_COUNT
        {
            get { return _VEHICLE_COUNT; }
            set
            {
                if (_VEHICLE_COUNT != value)
                {
                    _VEHICLE_COUNT = value;
                }
            }
        }
        private decimal? _VEHICLE_COUNT_YOY;
        [DataMember]
        public decimal? VEHICLE_COUNT_YOY
        {
            get { return _VEHICLE_COUNT_YOY; }
            set
            {
                if (_VEHICLE_COUNT_YOY != value)
                {
                    _VEHICLE_COUNT_YOY = value;
                }
            }
        }
        private decimal? _VEHICLE_INCREASE_YOY;
        [DataMember]
        public decimal? VEHICLE_INCREASE_YOY
        {
            get { return _VEHICLE_INCREASE_YOY; }
            set
            {
                if (_VEHICLE_INCREASE_YOY != value)
                {
                    _VEHICLE_INCREASE_YOY = value;
                }
            }
        }
        private decimal? _VEHICLE_INCRATE_YOY;
        [DataMember]
        public decimal? VEHICLE_INCRATE_YOY
        {
            get { return _VEHICLE_INCRATE_YOY; }
            set
            {
                if (_VEHICLE_INCRATE_YOY != value)
                {
                    _VEHICLE_INCRATE_YOY = value;
                }
            }
        }
        private decimal? _VEHICLE_COUNT_QOQ;
        [DataMember]
        public decimal? VEHICLE_COUNT_QOQ
        {
            get { return _VEHICLE_COUNT_QOQ; }
            set
            {
                if (_VEHICLE_COUNT_QOQ != value)
                {
                    _VEHICLE_COUNT_QOQ = value;
                }
            }
        }
        private decimal? _VEHICLE_INCREASE_QOQ;
        [DataMember]
        public decimal? VEHICLE_INCREASE_QOQ
        {
            get { return _VEHICLE_INCREASE_QOQ; }
            set
            {
                if (_VEHICLE_INCREASE_QOQ != value)
                {
                    _VEHICLE_INCREASE_QOQ = value;
                }
            }
        }
        private decimal? _VEHICLE_INCRATE_QOQ;
        [DataMember]
        public decimal? VEHICLE_INCRATE_QOQ
        {
            get { return _VEHICLE_INCRATE_QOQ; }
            set
            {
                if (_VEHICLE_INCRATE_QOQ != value)
                {
                    _VEHICLE_INCRATE_QOQ = value;
                }
            }
        }
        /// <summary>
        /// INCREASE_DIFF is a lone decimal? with no link in code to the revenue or vehicle
        /// increases above.
        /// </summary>
        private decimal? _INCREASE_DIFF;
        [DataMember]
        public decimal? INCREASE_DIFF
        {
            get { return _INCREASE_DIFF; }
            set
            {
                if (_INCREASE_DIFF != value)
                {
                    _INCREASE_DIFF = value;
                }
            }
        }
        /// <summary>
        /// The four WARING_ values are int? with no range or enum check, so any integer or null is
        /// stored as set.
        /// </summary>
        private int? _WARING_VUSPD;
        [DataMember]
        public int? WARING_VUSPD
        {
            get { return _WARING_VUSPD; }
            set
            {
                if (_WARING_VUSPD != value)
                {
                    _WARING_VUSPD = value;
                }
            }
        }        
        private int? _WARING_VUSHD;
        [DataMember]
        public int? WARING_VUSHD
        {
            get { return _WARING_VUSHD; }
            set
            {
                if (_WARING_VUSHD != value)
                {
                    _WARING_VUSHD = value;
                }
            }
        }        
        private int? _WARING_VURU;
        [DataMember]
        public int? WARING_VURU
        {
            get { return _WARING_VURU; }
            set
            {
                if (_WARING_VURU != value)
                {
                    _WARING_VURU = value;
                }
            }
        }        
        private int? _WARING_VDRD;
        [DataMember]
        public int? WARING_VDRD
        {
            get { return _WARING_VDRD; }
            set
            {
                if (_WARING_VDRD != value)
                {
                    _WARING_VDRD = value;
                }
            }
        }
        
    }
}
