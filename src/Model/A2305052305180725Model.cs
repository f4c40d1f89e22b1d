// Checkpoint traffic of one service-area direction per day or month (average vehicles per day), with its average daily revenue.
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class A2305052305180725Model
    {
        [DataMember]
        public string SERVERPART_NAME { get; set; }
        [DataMember]
        public string SERVERPART_REGION { get; set; }
        [DataMember]
        public decimal? VEHICLE_COUNT { get; set; }
        [DataMember]
        public decimal? VEHICLE_COUNT_DXC { get; set; }
        [DataMember]
        public decimal? VEHICLE_COUNT_ZXC { get; set; }
        [DataMember]
        public decimal? VEHICLE_COUNT_XXC { get; set; }
        [DataMember]
        public string STATISTICS_DATE { get; set; }
        [DataMember]
        public decimal? REVENUE_AMOUNT { get; set; }
    }
}
