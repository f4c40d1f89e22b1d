// One split (royalty) record of a mobile payment: HIGHWAY_SELLDATA.T_MOBILEPAYRECORD rows or the provider's list.
// The *_IDS, Pay_Date_Start and Pay_Date_End members are search filters.
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Only members marked DataMember are serialized. With no Name given, each property name is its
    /// wire name, so renaming a property changes the contract. With no Order given, the serializer
    /// writes the members in alphabetical order.
    /// </summary>
    [DataContract]
    public class MobilePayRoyaltyRecordModel
    {
        /// <summary>
        /// Held as text, not as a DateTime, so no date format is checked here.
        /// </summary>
        [DataMember]
        public string Pay_Date { get; set; }
        [DataMember]
        public int? Serverpart_ID { get; set; }
        [DataMember]
        public string Serverpart_Code { get; set; }
        [DataMember]
        public string Serverpart_Name { get; set; }
        [DataMember]
        public int? ServerpartShop_ID { get; set; }
        [DataMember]
        public string ServerpartShop_Code { get; set; }
        [DataMember]
        public string ServerpartShop_Name { get; set; }
        [DataMember]
        public string Machine_Code { get; set; }
        [DataMember]
        public string Ticket_Code { get; set; }
        [DataMember]
        public decimal? Ticket_Price { get; set; }
        [DataMember]
        public decimal? Ticket_Fee { get; set; }
        [DataMember]
        public decimal? Account_Price { get; set; }
        [DataMember]
        public decimal? Royalty_Price { get; set; }
        [DataMember]
        public decimal? SubRoyalty_Price { get; set; }
        /// <summary>
        /// Rates are int?, so they cannot hold a fraction such as 0.5, while the amounts above are
        /// decimal? and keep exact decimal places.
        /// </summary>
        [DataMember]
        public int? Royalty_Rate { get; set; }
        [DataMember]
        public int? SubRoyalty_Rate { get; set; }
        [DataMember]
        public string Channelmch_Type { get; set; }
        /// <summary>
        /// The state exists as text here and as a number in Record_State_Int. Nothing in this class
        /// keeps the two in step.
        /// </summary>
        [DataMember]
        public string Record_State { get; set; }
        [DataMember]
        public int? Record_State_Int { get; set; }
        [DataMember]
        public string Serverpart_IDS { get; set; }
        [DataMember]
        public string ServerpartShop_IDS { get; set; }
        [DataMember]
        public string Pay_Date_Start { get; set; }
        [DataMember]
        public string Pay_Date_End { get; set; }
    }
}
