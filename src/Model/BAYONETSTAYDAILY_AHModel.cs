// Daily average stay time of vehicles at a service-area checkpoint (Anhui).
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class BAYONETSTAYDAILY_AHModel
    {
        [DataMember]
        public int? BAYONETSTAYDAILY_ID { get; set; }
        [DataMember]
        public int? SERVERPART_ID { get; set; }
        [DataMember]
        public string SERVERPART_NAME { get; set; }
        [DataMember]
        public string SERVERPART_REGION { get; set; }
        [DataMember]
        public short? INOUT_TYPE { get; set; }
        [DataMember]
        public string VEHICLE_TYPE { get; set; }
        /// <summary>
        /// STAY_TIMES is double?, so averages keep their fractions, and null means no value was
        /// set.
        /// </summary>
        [DataMember]
        public double? STAY_TIMES { get; set; }
        /// <summary>
        /// STATISTICS_DATE and OPERATE_DATE are numbers rather than DateTime, so callers compare
        /// and format them as integers; OPERATE_DATE is long?, wider than int.
        /// </summary>
        [DataMember]
        public int? STATISTICS_DATE { get; set; }
        [DataMember]
        public long? OPERATE_DATE { get; set; }
    }
}

