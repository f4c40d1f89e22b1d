/*
 * Holds one row of brand analysis figures as a plain container with no behavior of its own.
 * Callers fill the public properties and read them back, and nothing here computes, checks or
 * links one value to another. Most numeric members are nullable, so a missing figure stays null
 * rather than becoming zero.
 */
namespace AlsaRen.Common.Model
{
    public class BrandAnalysisModel
    {
        /// <summary>
        /// Backing field for STATISTICS_STARTDATE; it reads null until a caller assigns the
        /// property.
        /// </summary>
        private string _STATISTICS_STARTDATE;

        private string _STATISTICS_ENDDATE;
        /// <summary>
        /// Every numeric property is nullable, so null means no value, not 0; for example null + 5
        /// gives null in C#, so summing REVENUE_AMOUNT over rows needs a null check or the ??
        /// operator.
        /// </summary>
        public decimal? SERVERPART_ID { get; set; }
        public string SERVERPART_NAME { get; set; }
        public decimal? SERVERPART_TYPE { get; set; }
        /// <summary>
        /// SERVERPARTSHOP_ID is a string while SERVERPART_ID is a decimal, so the two cannot be
        /// compared without a conversion.
        /// </summary>
        public string SERVERPARTSHOP_ID { get; set; }
        public string SHOPSHORTNAME { get; set; }
        public int? BUSINESS_STATE { get; set; }
        public int? BUSINESS_PTRADE { get; set; }
        public int? BUSINESS_TRADE { get; set; }
        public string BUSINESS_BRAND { get; set; }
        public string BUSINESS_BRAND_ICO { get; set; }
        public string BUSINESS_UNIT { get; set; }
        public decimal? BUSINESS_TRADECOUNT { get; set; }
        public decimal? REVENUE_RANK { get; set; }
        public decimal? ACCOUNT_RANK { get; set; }
        public int? TRADE_COUNT_TYPE { get; set; }
        public int? TRADE_COUNT { get; set; }
        public decimal? TRADEREVENUE_RANK_TYPE { get; set; }
        public decimal? TRADEREVENUE_RANK { get; set; }
        public decimal? TRADEACCOUNT_RANK_TYPE { get; set; }
        public decimal? TRADEACCOUNT_RANK { get; set; }
        public decimal? ACCOUNT_RATE { get; set; }
        public decimal? REVENUE_AMOUNT { get; set; }
        public decimal? PROJECT_REVENUE { get; set; }
        public decimal? ROYALTY_THEORY { get; set; }
        public decimal? SUBROYALTY_AMOUNT { get; set; }
        public decimal? COST_AMOUNT { get; set; }
        public decimal? CostRate { get; set; }
        public decimal? Profit { get; set; }
        public decimal? REVENUE_MONTHLY { get; set; }
        public decimal? SERVERPART_REVENUE { get; set; }
        public decimal? MINIMART_REVENUE { get; set; }
        public decimal? VEHICLE_COUNT { get; set; }
        public decimal? ACCOUNT_TOTALAMOUNT { get; set; }
        public decimal? Merchants_Id { get; set; }
        public  string Merchants_Id_Encrypted { get; set; }

        /// <summary>
        /// The dates are kept as strings with no parsing or format check; the setter writes the
        /// field only when the new value differs, and since it does nothing else the result matches
        /// a plain assignment.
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
