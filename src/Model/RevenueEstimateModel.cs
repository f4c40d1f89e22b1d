// Node of the revenue estimate tree (region, service area, province, vehicle type): vehicles, adjusted and actual revenue.
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// A node holds no list of children, so the tree shape is built outside this class. Every
    /// member is nullable, so a node may leave unset the level members it does not use.
    /// </summary>
    [DataContract]
    public class RevenueEstimateModel
    {
        [DataMember]
        public int? SPREGIONTYPE_ID { get; set; }
        [DataMember]
        public string SPREGIONTYPE_NAME { get; set; }
        [DataMember]
        public int? SERVERPART_ID { get; set; }
        [DataMember]
        public string SERVERPART_NAME { get; set; }
        [DataMember]
        public string PROVINCE_NAME { get; set; }
        [DataMember]
        public string VEHICLE_TYPE { get; set; }
        [DataMember]
        public int? VEHICLE_COUNT { get; set; }
        [DataMember]
        public int? VEHICLE_TOTALCOUNT { get; set; }
        [DataMember]
        public double? PERCAPITA_INCOME { get; set; }
        [DataMember]
        public double? CONSUMPTION_COEFFICIENT { get; set; }
        [DataMember]
        public double? VEHICLE_AMOUNT { get; set; }
        /// <summary>
        /// A double?, so the adjusted count can be fractional, unlike VEHICLE_COUNT and
        /// VEHICLE_TOTALCOUNT.
        /// </summary>
        [DataMember]
        public double? ADJUST_COUNT { get; set; }
        [DataMember]
        public double? VEHICLE_ADJAMOUNT { get; set; }
        [DataMember]
        public double? REVENUE_ADJAMOUNT { get; set; }
        [DataMember]
        public double? REVENUE_ACTAMOUNT { get; set; }
        /// <summary>
        /// REVENUE_DIFF and DIFFERENCE_RATE are stored values. This class computes neither and does
        /// not keep them in step with REVENUE_ADJAMOUNT and REVENUE_ACTAMOUNT.
        /// </summary>
        [DataMember]
        public double? REVENUE_DIFF { get; set; }
        [DataMember]
        public double? DIFFERENCE_RATE { get; set; }
    }
}
