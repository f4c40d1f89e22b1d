/*
 * Carries one row of trade analysis values as a plain property bag. Every member is an
 * auto-property with no logic, and all but the three name and id strings are nullable decimals
 * that stay null until assigned.
 */
namespace AlsaRen.Common.Model
{
    public class BusinessTradeAnalysisModel
    {
        public decimal? SERVERPART_ID { get; set; }
        public string SERVERPART_NAME { get; set; }
        public string SERVERPARTSHOP_ID { get; set; }
        public string SHOPSHORTNAME { get; set; }
        public decimal? BUSINESS_TRADE { get; set; }
        public decimal? VEHICLE_AMOUNT { get; set; }
        /// <summary>
        /// Each *_TYPE property is a separate value beside its matching figure, and the class does
        /// not keep the two in step.
        /// </summary>
        public decimal? VEHICLE_MIDAMOUNT_TYPE { get; set; }
        public decimal? VEHICLE_MIDAMOUNT { get; set; }
        public decimal? REVENUE_RATE { get; set; }
        public decimal? REVENUE_MIDRATE_TYPE { get; set; }
        public decimal? REVENUE_MIDRATE { get; set; }
        public decimal? MINIMART_RATE { get; set; }
        public decimal? MINIMART_MIDRATE_TYPE { get; set; }
        public decimal? MINIMART_MIDRATE { get; set; }
        public decimal? ACCOUNT_AMOUNT { get; set; }
        public decimal? ACCOUNT_MIDAMOUNT_TYPE { get; set; }
        public decimal? ACCOUNT_MIDAMOUNT { get; set; }
    }
}
