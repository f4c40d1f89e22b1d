// Entry under a post (view, like or comment): one row of COOP_MERCHANT.T_POSTDETAIL; POST_LIKECOUNT is computed, the _IDS/_PIDS/_Start/_End members are search filters.
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class POSTDETAILModel
    {
        [DataMember]
        public int? POSTDETAIL_ID { get; set; }
        [DataMember]
        public int? POST_ID { get; set; }
        /// <summary>
        /// Nullable, so a detail may carry no parent id; nothing in this class checks that a given
        /// id exists.
        /// </summary>
        [DataMember]
        public int? POSTDETAIL_PID { get; set; }
        [DataMember]
        public int? MEMBERSHIP_ID { get; set; }
        /// <summary>
        /// An int? code; the values it may take are not defined in this class.
        /// </summary>
        [DataMember]
        public int? POSTDETAIL_TYPE { get; set; }
        [DataMember]
        public string POSTDETAIL_CONTENT { get; set; }
        [DataMember]
        public string NICK_NAME { get; set; }
        [DataMember]
        public int? STAFF_ID { get; set; }
        [DataMember]
        public string STAFF_NAME { get; set; }
        /// <summary>
        /// Kept as text, as are OPERATE_DATE_Start and OPERATE_DATE_End, so no date format is
        /// checked here.
        /// </summary>
        [DataMember]
        public string OPERATE_DATE { get; set; }
        [DataMember]
        public string POSTDETAIL_DESC { get; set; }
        /// <summary>
        /// POSTModel has a member of the same name; nothing in either class keeps the two counts
        /// equal.
        /// </summary>
        [DataMember]
        public int? POST_LIKECOUNT { get; set; }
        [DataMember]
        public string POSTDETAIL_IDS { get; set; }
        [DataMember]
        public string POSTDETAIL_PIDS { get; set; }
        [DataMember]
        public string OPERATE_DATE_Start { get; set; }
        [DataMember]
        public string OPERATE_DATE_End { get; set; }
    }
}

