// One direction (SERVERPART_REGION: 东/南/西/北) of a service area with its data.
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class ServerpartRegionModel<T>
    {
        [DataMember]
        public string SERVERPART_REGION { get; set; }
        [DataMember]
        public T SERVERPART { get; set; }
    }
}
