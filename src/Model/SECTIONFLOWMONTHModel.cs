// Monthly section flow of a service-area direction: one row of HIGHWAY_SELLDATA.T_SECTIONFLOWMONTH;
// SERVERPART_IDS and STATISTICS_MONTH_Start/_End are search filters.
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class SECTIONFLOWMONTHModel
    {
        [DataMember]
        public int? SECTIONFLOWMONTH_ID { get; set; }
        [DataMember]
        public int? SERVERPART_ID { get; set; }
        [DataMember]
        public string SERVERPART_NAME { get; set; }
        /// <summary>
        /// Text here, while SERVERPARTINFOModel holds SERVERPART_REGION as short?, so the two need
        /// a conversion before they can be compared.
        /// </summary>
        [DataMember]
        public string SERVERPART_REGION { get; set; }
        [DataMember]
        public int? SECTIONFLOW_NUM { get; set; }
        [DataMember]
        public int? SERVERPART_FLOW { get; set; }
        /// <summary>
        /// The month is text, as are the STATISTICS_MONTH_Start and STATISTICS_MONTH_End filters,
        /// so no month format is checked here.
        /// </summary>
        [DataMember]
        public string STATISTICS_MONTH { get; set; }
        /// <summary>
        /// STATISTICS_DAYS (short?) and SECTIONFLOW_DAYS (int?) are two separate day counts;
        /// nothing in this class keeps them equal.
        /// </summary>
        [DataMember]
        public short? STATISTICS_DAYS { get; set; }
        /// <summary>
        /// Text here, unlike the long? OPERATE_DATE of SECTIONFLOWModel.
        /// </summary>
        [DataMember]
        public string OPERATE_DATE { get; set; }
        [DataMember]
        public string SECTIONFLOW_DESC { get; set; }
        /// <summary>
        /// The four vehicle counts are separate members; nothing here requires them to add up to
        /// SECTIONFLOW_NUM or SERVERPART_FLOW.
        /// </summary>
        [DataMember]
        public int? MINVEHICLE_COUNT { get; set; }
        [DataMember]
        public int? MEDIUMVEHICLE_COUNT { get; set; }
        [DataMember]
        public int? LARGEVEHICLE_COUNT { get; set; }
        [DataMember]
        public int? NEWENERGYVEHICLE_COUNT { get; set; }
        [DataMember]
        public short? SECTIONFLOWMONTH_STATE { get; set; }
        [DataMember]
        public short? HOLIDAY_TYPE { get; set; }
        [DataMember]
        public int? SECTIONFLOW_DAYS { get; set; }
        [DataMember]
        public double? VEHICLE_AMOUNT { get; set; }
        [DataMember]
        public string SERVERPART_IDS { get; set; }
        [DataMember]
        public string STATISTICS_MONTH_Start { get; set; }
        [DataMember]
        public string STATISTICS_MONTH_End { get; set; }
    }
}
