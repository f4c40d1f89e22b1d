// A post of the merchants' forum: its counters of views, likes and comments (COOP_MERCHANT.T_POST).
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class POSTModel
    {
        [DataMember]
        public int? POST_ID { get; set; }
        [DataMember]
        public int? POST_VIEWCOUNT { get; set; }
        [DataMember]
        public int? POST_LIKECOUNT { get; set; }
        [DataMember]
        public int? POST_COMMENTCOUNT { get; set; }
    }
}
