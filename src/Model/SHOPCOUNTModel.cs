// Shop counts of a service area (total, in business, with revenue): one row of HIGHWAY_STORAGE.T_SHOPCOUNT.
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class SHOPCOUNTModel
    {
        [DataMember]
        public int? SHOPCOUNT_ID { get; set; }
        [DataMember]
        public int? SERVERPART_ID { get; set; }
        [DataMember]
        public string SPREGIONTYPE_NAME { get; set; }
        [DataMember]
        public short? SHOP_TOTALCOUNT { get; set; }
        [DataMember]
        public short? SHOP_BUSINESSCOUNT { get; set; }
        [DataMember]
        public short? SHOP_REVENUECOUNT { get; set; }
        [DataMember]
        public long? OPERATE_DATE { get; set; }
    }
}

