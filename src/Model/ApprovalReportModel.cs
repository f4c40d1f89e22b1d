// Node of the settlement approval report tree (region, service area, shop project) with its counts per approval stage.
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// With DataContract, only members marked DataMember are serialized, under their property
    /// names, so a new property needs the attribute to reach clients.
    /// </summary>
    [DataContract]
    public class ApprovalReportModel
    {
        /// <summary>
        /// The region, service-area and shop ids are text while the project, compact and merchant
        /// ids are int?, so matching them against numeric ids needs a conversion.
        /// </summary>
        [DataMember]
        public string SPREGIONTYPE_ID { get; set; }
        [DataMember]
        public string SPREGIONTYPE_NAME { get; set; }
        [DataMember]
        public string SERVERPART_ID { get; set; }
        [DataMember]
        public string SERVERPART_NAME { get; set; }
        [DataMember]
        public string SERVERPARTSHOP_ID { get; set; }
        [DataMember]
        public string SERVERPARTSHOP_NAME { get; set; }
        [DataMember]
        public int? BUSINESSPROJECT_ID { get; set; }
        [DataMember]
        public string BUSINESSPROJECT_NAME { get; set; }
        [DataMember]
        public int? REGISTERCOMPACT_ID { get; set; }
        [DataMember]
        public string COMPACT_NAME { get; set; }
        [DataMember]
        public int? MERCHANTS_ID { get; set; }
        [DataMember]
        public string MERCHANTS_NAME { get; set; }
        /// <summary>
        /// This list has no initializer, so it is null until filled and readers must check for null
        /// before iterating.
        /// </summary>
        [DataMember]
        public List<CommonTypeTreeModel> ApprovalCountList { get; set; }
    }
}
