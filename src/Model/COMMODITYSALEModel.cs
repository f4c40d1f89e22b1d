// Commodity sales analysis: PLATFORM_DASHBOARD.T_COMMODITYSALE rows, grouped per commodity in lists; the *_IDS/*_BARCODES/*_TYPES members are search filters.
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// With no Order set, DataContractSerializer writes DataMember members in alphabetical order,
    /// not the order listed here.
    /// </summary>
    [DataContract]
    public class COMMODITYSALEModel
    {
        [DataMember]
        public int? COMMODITY_STATE { get; set; }
        /// <summary>
        /// The averages are decimal? while TOTALCOUNT and TOTALSELLAMOUNT are double?, so C# needs
        /// an explicit cast to combine them.
        /// </summary>
        [DataMember]
        public decimal? AvgTotalCount { get; set; }
        [DataMember]
        public decimal? AvgTotalSellAmount { get; set; }
        [DataMember]
        public int? COMMODITYSALE_ID { get; set; }
        [DataMember]
        public int? PROVINCE_ID { get; set; }
        /// <summary>
        /// SERVERPART_ID and SERVERPARTSHOP_ID are text here, unlike the int? COMMODITY_ID and
        /// BUSINESSPROJECT_ID.
        /// </summary>
        [DataMember]
        public string SERVERPART_ID { get; set; }
        [DataMember]
        public string SERVERPARTSHOP_ID { get; set; }
        [DataMember]
        public int? COMMODITY_ID { get; set; }
        [DataMember]
        public string COMMODITY_NAME { get; set; }
        [DataMember]
        public string COMMODITY_BARCODE { get; set; }
        /// <summary>
        /// TICKETCOUNT is long?, the only 64-bit integer member.
        /// </summary>
        [DataMember]
        public long? TICKETCOUNT { get; set; }
        [DataMember]
        public double? TOTALCOUNT { get; set; }
        [DataMember]
        public double? TOTALSELLAMOUNT { get; set; }
        [DataMember]
        public double? TOTALOFFAMOUNT { get; set; }
        [DataMember]
        public double? COMMODITY_CURRPRICE { get; set; }
        [DataMember]
        public int? COMMODITYTYPE_ID { get; set; }
        [DataMember]
        public string COMMODITYTYPE_NAME { get; set; }
        [DataMember]
        public string COMMODITYTYPE_CODE { get; set; }
        [DataMember]
        public int? BUSINESSPROJECT_ID { get; set; }
        [DataMember]
        public int? STATISTICS_MONTHS { get; set; }
        /// <summary>
        /// The statistics months are strings while DATA_STARTMONTH and DATA_ENDMONTH are decimal?,
        /// so comparing the two pairs needs a conversion.
        /// </summary>
        [DataMember]
        public string STATISTICS_STARTMONTH { get; set; }
        [DataMember]
        public string STATISTICS_ENDMONTH { get; set; }
        /// <summary>
        /// HOLIDAY_TYPE and COMMODITYSALE_STATE are short?, while the HOLIDAY_TYPES filter below is
        /// a string.
        /// </summary>
        [DataMember]
        public short? HOLIDAY_TYPE { get; set; }
        [DataMember]
        public string RECORD_DATE { get; set; }
        [DataMember]
        public short? COMMODITYSALE_STATE { get; set; }
        [DataMember]
        public string COMMODITYSALE_DESC { get; set; }
        [DataMember]
        public decimal? DATA_STARTMONTH { get; set; }
        [DataMember]
        public decimal? DATA_ENDMONTH { get; set; }
        /// <summary>
        /// These plural filter members are all strings, held apart from the typed singular members
        /// above.
        /// </summary>
        [DataMember]
        public string SERVERPART_IDS { get; set; }
        [DataMember]
        public string SERVERPARTSHOP_IDS { get; set; }
        [DataMember]
        public string COMMODITY_IDS { get; set; }
        [DataMember]
        public string COMMODITY_BARCODES { get; set; }
        [DataMember]
        public string COMMODITYTYPE_IDS { get; set; }
        [DataMember]
        public string BUSINESSPROJECT_IDS { get; set; }
        [DataMember]
        public string HOLIDAY_TYPES { get; set; }
    }
}

