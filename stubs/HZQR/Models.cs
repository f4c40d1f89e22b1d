// Stand-in for the maker's helper library HZQR.Common.Models (no registry serves it): the messages
// that the files hand to the push service (JSON) and a row of the business log.
namespace HZQR.Common.Models
{
    /// <summary>One push to a user: who (OwnerID, PhoneNum), which business, and the GroupPushDetail as JSON.</summary>
    public class PushParam
    {
        public string OwnerID { get; set; }
        public string PhoneNum { get; set; }
        public string BusinessType { get; set; }
        public string GroupPushDetailJsonString { get; set; }
        public string BusinessParams { get; set; }
    }

    /// <summary>The lines of a pushed message.</summary>
    public class GroupPushDetail
    {
        public string PUSH_TITLE { get; set; }
        public string PUSH_FIRSTCONTENT { get; set; }
        public string PUSH_SECONDCONTENT { get; set; }
        public string PUSH_THIRDCONTENT { get; set; }
        public string PUSH_FOURTHCONTENT { get; set; }
        public string PUSH_LASTCONTENT { get; set; }
        public string PUSHLOG_CONTENT { get; set; }
        public string PUSH_DESC { get; set; }
    }

    /// <summary>A row of PLATFORM_FRAMEWORK.T_BUSINESSLOG; the dates are yyyyMMdd[HHmmss] numbers.</summary>
    public class BusinessLogModel
    {
        public int? BUSINESSLOG_ID { get; set; }
        public int? BUSINESSLOG_TYPE { get; set; }
        public int? BUSINESS_ID { get; set; }
        public string TABLE_NAME { get; set; }
        public string OWNER_NAME { get; set; }
        public string BUSINESSLOG_CONTENT { get; set; }
        public long? OPERATE_DATE { get; set; }
        public short? DATA_CONSISTENCY { get; set; }
        public short? CHECK_STATE { get; set; }
        public short? CHECK_COUNT { get; set; }
        public string UNIQUECODE { get; set; }
        public string SERVERPARTCODE { get; set; }
        public string SHOPCODE { get; set; }
        public string MACHINECODE { get; set; }
        public int? BUSINESSTYPE { get; set; }
        public double? DAILY_AMOUNT { get; set; }
        public double? CHANNEL_AMOUNT { get; set; }
        public long? STATISTICS_DATE { get; set; }
        public int? ENDACCOUNT_ID { get; set; }
    }
}
