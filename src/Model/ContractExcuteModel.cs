// Node of the contract execution analysis tree (region, service area, project period): revenue, confirmed income,
// money received and the refund/supplement differences for the month and the year to date.
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Only DataMember properties are serialized, under their exact names; a property added without
    /// the attribute is not sent to clients.
    /// </summary>
    [DataContract]
    public class ContractExcuteModel
    {
        /// <summary>
        /// STATISTICS_MONTH is text, so sorting on it orders by characters rather than by date.
        /// </summary>
        [DataMember]
        public string STATISTICS_MONTH { get; set; }
        [DataMember]
        public int? SPREGIONTYPE_ID { get; set; }
        [DataMember]
        public string SPREGIONTYPE_NAME { get; set; }
        /// <summary>
        /// SERVERPART_ID is int? while SERVERPART_IDS and SERVERPARTSHOP_ID are strings, so a
        /// node's ids are not all of one type.
        /// </summary>
        [DataMember]
        public int? SERVERPART_ID { get; set; }
        [DataMember]
        public string SERVERPART_IDS { get; set; }
        [DataMember]
        public string SERVERPART_NAME { get; set; }
        [DataMember]
        public string SERVERPARTSHOP_ID { get; set; }
        [DataMember]
        public string SERVERPARTSHOP_NAME { get; set; }
        [DataMember]
        public int? BUSINESSPROJECT_ID { get; set; }
        [DataMember]
        public string BUSINESSPROJECT_NAME { get; set; }
        [DataMember]
        public int? REGISTERCOMPACT_ID { get; set; }
        [DataMember]
        public int? MERCHANTS_ID { get; set; }
        [DataMember]
        public string MERCHANTS_NAME { get; set; }
        /// <summary>
        /// Contract, switch and decorate dates are held as strings, so parsing and range checks
        /// fall to the code that reads them.
        /// </summary>
        [DataMember]
        public string COMPACT_STARTDATE { get; set; }
        [DataMember]
        public string COMPACT_ENDDATE { get; set; }
        [DataMember]
        public string COMPACT_DESC { get; set; }
        [DataMember]
        public int? SHOPROYALTY_ID { get; set; }
        [DataMember]
        public int? SETTLEMENT_MODES { get; set; }
        [DataMember]
        public string SWITCH_DATE { get; set; }
        /// <summary>
        /// BUSINESS_TYPE is decimal?, not an integer code, so it is compared with decimal literals
        /// such as 1m.
        /// </summary>
        [DataMember]
        public decimal? BUSINESS_TYPE { get; set; }
        /// <summary>
        /// PERIOD_INDEX is numeric; PERIOD_INDEXSTR and PERIOD_INDEXDESC are separate text members
        /// and nothing here derives them from it.
        /// </summary>
        [DataMember]
        public int? PERIOD_INDEX { get; set; }
        [DataMember]
        public string PERIOD_INDEXSTR { get; set; }
        [DataMember]
        public string PERIOD_INDEXDESC { get; set; }
        [DataMember]
        public decimal? SECURITYDEPOSIT { get; set; }
        [DataMember]
        public string DECORATE_STARTDATE { get; set; }
        [DataMember]
        public string DECORATE_ENDDATE { get; set; }
        [DataMember]
        public string DECORATE_DESC { get; set; }
        /// <summary>
        /// Ratios, rates and amounts are decimal?, so sums keep exact decimal digits; null means
        /// unset, and in C# 5m + null gives null.
        /// </summary>
        [DataMember]
        public decimal? GUARANTEERATIO { get; set; }
        [DataMember]
        public decimal? TAX_RATE { get; set; }
        [DataMember]
        public decimal? MINTURNOVER { get; set; }
        [DataMember]
        public decimal? RENTFEE { get; set; }
        /// <summary>
        /// No member is computed from another, so the month figures and the year-to-date ANNUAL
        /// figures must each be filled by the code that builds the tree.
        /// </summary>
        [DataMember]
        public decimal? REVENUE_AMOUNT { get; set; }
        [DataMember]
        public decimal? CONFIRM_INCOME { get; set; }
        [DataMember]
        public decimal? BANKACCOUNT_AMOUNT { get; set; }
        [DataMember]
        public decimal? REFUND_SUPPLEMENT { get; set; }
        [DataMember]
        public decimal? REFUND_SUPPLEMENT_NOSC { get; set; }
        [DataMember]
        public decimal? CURNATURAL_REVENUE { get; set; }
        [DataMember]
        public decimal? CMONTH_COMINCOME { get; set; }
        [DataMember]
        public decimal? CURBANKACCOUNT_AMOUNT { get; set; }
        [DataMember]
        public decimal? ANNUALNATURAL_REVENUE { get; set; }
        [DataMember]
        public decimal? ANNUALMONTH_COMINCOME { get; set; }
        [DataMember]
        public decimal? ANNUALBANKACCOUNT_AMOUNT { get; set; }
        [DataMember]
        public decimal? ANNUALREFUND_SUPPLEMENT { get; set; }
    }
}
