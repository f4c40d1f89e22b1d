// Number of contracts expiring in one period (within 1, 1-3 or 3-6 months).
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class ContractHalfYearExpiredModel
    {
        [DataMember]
        public string Expired_Situation { get; set; }
        [DataMember]
        public int? Expired_Count { get; set; }
    }
}
