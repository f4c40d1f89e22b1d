// Prompt (notice text) shown by the dashboard: one row of PLATFORM_DASHBOARD.T_PROMPT; PROMPT_TYPES and OPERATE_DATE_Start/_End are search filters.
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class PROMPTModel
    {
        [DataMember]
        public int? PROMPT_ID { get; set; }
        /// <summary>
        /// A short? code here, while the PROMPT_TYPES filter is held as text.
        /// </summary>
        [DataMember]
        public short? PROMPT_TYPE { get; set; }
        [DataMember]
        public string PROMPT_CONTENT { get; set; }
        /// <summary>
        /// PROMPT_SWITCH and PROMPT_STATE are short?, not bool, so any value from -32768 to 32767
        /// fits, not only 0 and 1.
        /// </summary>
        [DataMember]
        public short? PROMPT_SWITCH { get; set; }
        [DataMember]
        public int? STAFF_ID { get; set; }
        [DataMember]
        public string STAFF_NAME { get; set; }
        /// <summary>
        /// Text, not a DateTime, as are the two OPERATE_DATE filters, so no format is checked here.
        /// </summary>
        [DataMember]
        public string OPERATE_DATE { get; set; }
        [DataMember]
        public short? PROMPT_STATE { get; set; }
        [DataMember]
        public string PROMPT_DESC { get; set; }
        [DataMember]
        public string PROMPT_TYPES { get; set; }
        [DataMember]
        public string OPERATE_DATE_Start { get; set; }
        [DataMember]
        public string OPERATE_DATE_End { get; set; }
    }
}

