// Link of a commodity under approval to a qualification.
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class RTQCProinstModel
    {
        [DataMember]
        public int QualificationId { get; set; }
        [DataMember]
        public int CommodityId { get; set; }
    }
}

