// Daily section flow of a service area direction: one row of HIGHWAY_SELLDATA.T_SECTIONFLOW; the _Start/_End/_IDS members are search filters.
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class SECTIONFLOWModel
    {
        /// <summary>
        /// The day is text, as are both STATISTICS_DATE filters, so no date format is checked here.
        /// </summary>
        [DataMember]
        public string STATISTICS_DATE { get; set; }
        [DataMember]
        public int? SERVERPART_ID { get; set; }
        [DataMember]
        public string SERVERPART_NAME { get; set; }
        [DataMember]
        public string SERVERPART_REGION { get; set; }
        [DataMember]
        public int? SECTIONFLOW_NUM { get; set; }
        [DataMember]
        public int? SERVERPART_FLOW { get; set; }
        /// <summary>
        /// MALE_COUNT and FEMALE_COUNT stand on their own; nothing here ties their sum to
        /// SERVERPART_FLOW.
        /// </summary>
        [DataMember]
        public int? MALE_COUNT { get; set; }
        [DataMember]
        public int? FEMALE_COUNT { get; set; }
        [DataMember]
        public string SECTIONFLOW_DESC { get; set; }
        [DataMember]
        public int? SECTIONFLOW_ID { get; set; }
        /// <summary>
        /// A long?, not a DateTime or text as in the monthly model, so the code that fills this
        /// member decides how the number is encoded.
        /// </summary>
        [DataMember]
        public long? OPERATE_DATE { get; set; }
        /// <summary>
        /// Named STATUS here but STATE in SECTIONFLOWMONTHModel. Each wire name follows its own
        /// property name, so the two cannot be swapped.
        /// </summary>
        [DataMember]
        public short? SECTIONFLOW_STATUS { get; set; }
        [DataMember]
        public int? MINVEHICLE_COUNT { get; set; }
        [DataMember]
        public int? MEDIUMVEHICLE_COUNT { get; set; }
        [DataMember]
        public int? LARGEVEHICLE_COUNT { get; set; }
        [DataMember]
        public int? NEWENERGYVEHICLE_COUNT { get; set; }
        [DataMember]
        public string STATISTICS_DATE_Start { get; set; }
        [DataMember]
        public string STATISTICS_DATE_End { get; set; }
        [DataMember]
        public string SERVERPART_IDS { get; set; }
    }
}

