/*
 * Holds one row of situation analysis figures for a caller to fill and read, with no methods or
 * calculations. Most members are auto-properties. The two revenue figures and the two statistics
 * dates instead use private backing fields behind setters that store a value only when it differs
 * from the current one. Nothing raises a notice on change, so that check has no visible effect.
 */
namespace AlsaRen.Common.Model
{
    public class SituationAnalysisModel
    {
        /// <summary>
        /// Set explicitly to null, which is the same value a nullable field gets by default, so
        /// MINIMART_REVENUE reads null until it is set.
        /// </summary>
        private decimal? _MINIMART_REVENUE = null;


        private decimal? _RESTUARANT_REVENUE = null;


        private string _STATISTICS_STARTDATE;


        private string _STATISTICS_ENDDATE;
        public decimal? SERVERPART_ID { get; set; }
        public string SERVERPART_NAME { get; set; }
        public decimal? SERVERPART_TYPE { get; set; }
        public decimal? HOLIDAY_AMOUNT_RATE { get; set; }
        public decimal? HOLIDAY_AMOUNT_RANK { get; set; }
        public decimal? MINIMART_RANK { get; set; }
        public decimal? RESTUARANT_RANK { get; set; }
        public decimal? ACCOUNT_AMOUNT { get; set; }
        public decimal? ACCOUNT_AMOUNT_OT { get; set; }
        public decimal? ACCOUNT_TYPERANK { get; set; }
        public decimal? ACCOUNT_RANK { get; set; }
        public decimal? REVENUE_RANK { get; set; }
        public decimal? BUSINESS_SHOPCOUNT { get; set; }
        public decimal? BUSINESS_SHOPCOUNT_LY { get; set; }
        public string ADDED_PROJECT { get; set; }
        public string DUE_PROJECT { get; set; }
        public decimal? SERVERPART_FLOW_Now { get; set; }
        public decimal? SERVERPART_FLOW_LY { get; set; }
        /// <summary>
        /// The plain and *_LY figures are independent properties, and subtracting one from the
        /// other directly gives null if either is null.
        /// </summary>
        public decimal? REVENUE_AMOUNT { get; set; }
        public decimal? REVENUE_AMOUNT_LY { get; set; }
        public decimal? ACCOUNT_AMOUNT_LY { get; set; }
        public decimal? ACCOUNT_AMOUNTNOTAX_LY { get; set; }
        public decimal? SELF_REVENUE { get; set; }
        public decimal? MINIMART_REVENUE
        {
            get
            {
                return this._MINIMART_REVENUE;
            }
            set
            {
                if ((this._MINIMART_REVENUE != value))
                {
                    this._MINIMART_REVENUE = value;
                }
            }
        }

        public decimal? RESTUARANT_REVENUE
        {
            get
            {
                return this._RESTUARANT_REVENUE;
            }
            set
            {
                if ((this._RESTUARANT_REVENUE != value))
                {
                    this._RESTUARANT_REVENUE = value;
                }
            }
        }
        /// <summary>
        /// Unlike the other numbers, BUSINESS_TRADECount is a non-nullable decimal, so an unset
        /// value reads as 0 and cannot be told apart from a real zero.
        /// </summary>
        public decimal BUSINESS_TRADECount { get; set; }

        /// <summary>
        /// The dates are plain strings with no parsing or format check, so comparing or sorting
        /// them depends on the format the caller supplies.
        /// </summary>
        public string STATISTICS_STARTDATE
        {
            get
            {
                return this._STATISTICS_STARTDATE;
            }
            set
            {
                if ((this._STATISTICS_STARTDATE != value))
                {
                    this._STATISTICS_STARTDATE = value;
                }
            }
        }

        public string STATISTICS_ENDDATE
        {
            get
            {
                return this._STATISTICS_ENDDATE;
            }
            set
            {
                if ((this._STATISTICS_ENDDATE != value))
                {
                    this._STATISTICS_ENDDATE = value;
                }
            }
        }
    }
}
