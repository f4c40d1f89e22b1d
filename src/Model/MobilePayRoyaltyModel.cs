// Node of the mobile-pay royalty (split) report trees: region, service area, project, shop and day totals.
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Member names are serialized with the casing written here, such as SPRegionType_ID rather
    /// than SPREGIONTYPE_ID, and DataContract serialization matches names case-sensitively.
    /// </summary>
    [DataContract]
    public class MobilePayRoyaltyModel
    {
        [DataMember]
        public int? SPRegionType_ID { get; set; }
        [DataMember]
        public string SPRegionType_Name { get; set; }
        [DataMember]
        public int? Serverpart_ID { get; set; }
        [DataMember]
        public string Serverpart_Code { get; set; }
        [DataMember]
        public string Serverpart_Name { get; set; }
        [DataMember]
        public string index { get; set; }
        [DataMember]
        public int? Project_Count { get; set; }
        /// <summary>
        /// Prices and fees are decimal?; a null one means unset, and adding it to others in C#
        /// gives null.
        /// </summary>
        [DataMember]
        public decimal? RoyaltyProject_Price { get; set; }
        [DataMember]
        public decimal? Royalty_DiffPrice { get; set; }
        [DataMember]
        public decimal? MobilePay_Price { get; set; }
        [DataMember]
        public int? BusinessProject_ID { get; set; }
        [DataMember]
        public string Business_Unit { get; set; }
        /// <summary>
        /// Show_Warning is a plain bool, so unlike the nullable members it is always sent and
        /// defaults to false.
        /// </summary>
        [DataMember]
        public bool Show_Warning { get; set; }
        [DataMember]
        public decimal? Royalty_Price { get; set; }
        [DataMember]
        public decimal? Ticket_Price { get; set; }
        [DataMember]
        public decimal? Account_Price { get; set; }
        [DataMember]
        public decimal? SubRoyalty_Price { get; set; }
        [DataMember]
        public decimal? Ticket_Fee { get; set; }
        [DataMember]
        public string ServerpartShop_Name { get; set; }
        /// <summary>
        /// Statistics_Date is text, so its ordering depends on the format it was written in.
        /// </summary>
        [DataMember]
        public string Statistics_Date { get; set; }
        /// <summary>
        /// Serverpart_ID and ServerpartShop_ID are int? while their codes are strings.
        /// </summary>
        [DataMember]
        public int? ServerpartShop_ID { get; set; }
        [DataMember]
        public string ServerpartShop_Code { get; set; }
        [DataMember]
        public string LevelType { get; set; }
    }
}

