// One service area on one date, with its directions (east/south paired with west/north) in list.
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class ServerpartSectionModel<T>
    {
        [DataMember]
        public string SERVERPART_NAME { get; set; }
        [DataMember]
        public string STATISTICS_DATE { get; set; }
        [DataMember]
        public List<ServerpartRegionModel<T>> list { get; set; }
    }
}
