// Receivables due this year (due, not yet due, paid, unpaid, completion in %) and the contracts expiring within half a year.
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class ContractExpiredModel
    {
        [DataMember]
        public decimal? Expired_Amount { get; set; }
        [DataMember]
        public decimal? UnExpired_Amount { get; set; }
        [DataMember]
        public decimal? Paid_Amount { get; set; }
        [DataMember]
        public decimal? UnPaid_Amount { get; set; }
        [DataMember]
        public decimal? Total_Amount { get; set; }
        [DataMember]
        public double? Complete_Degree { get; set; }
        [DataMember]
        public int? Expired_HalfYearCount { get; set; }
        [DataMember]
        public List<ContractHalfYearExpiredModel> ContractHalfYearListExpired { get; set; }
    }
}
