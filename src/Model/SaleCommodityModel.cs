// Commodity of the sale approval lists (V_WHOLE_COMMODITY rows); the *_IDS and HIGHWAYPROINST_ID members are search filters.
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Shares most member names and types with OriginCommodityModel, so the values stored in
    /// originCommodity can be set against the changed ones member by member. It adds the id, code,
    /// barcode and location members that the origin model lacks.
    /// </summary>
    [DataContract]
    public class SaleCommodityModel
    {
        [DataMember]
        public int? COMMODITY_ID { get; set; }
        [DataMember]
        public string COMMODITY_TYPE { get; set; }
        [DataMember]
        public string COMMODITY_CODE { get; set; }
        [DataMember]
        public string COMMODITY_NAME { get; set; }
        [DataMember]
        public string COMMODITY_BARCODE { get; set; }
        [DataMember]
        public string COMMODITY_EN { get; set; }
        [DataMember]
        public string COMMODITY_UNIT { get; set; }
        [DataMember]
        public string COMMODITY_RULE { get; set; }
        [DataMember]
        public string COMMODITY_ORI { get; set; }
        [DataMember]
        public string COMMODITY_GRADE { get; set; }
        /// <summary>
        /// Prices are double?, so a difference against originCommodity may carry a small binary
        /// rounding error, as 0.1 + 0.2 gives 0.30000000000000004.
        /// </summary>
        [DataMember]
        public double? COMMODITY_RETAILPRICE { get; set; }
        [DataMember]
        public double? COMMODITY_MEMBERPRICE { get; set; }
        [DataMember]
        public double? COMMODITY_PURCHASEPRICE { get; set; }
        [DataMember]
        public short? DUTY_PARAGRAPH { get; set; }
        [DataMember]
        public short? RETAIL_DUTY { get; set; }
        [DataMember]
        public DateTime? ADDTIME { get; set; }
        [DataMember]
        public int? CANSALE { get; set; }
        [DataMember]
        public int? SERVERPART_ID { get; set; }
        [DataMember]
        public int? PROVINCE_CODE { get; set; }
        /// <summary>
        /// int? here, while SERVERPARTINFOModel holds BUSINESSTYPE as text.
        /// </summary>
        [DataMember]
        public int? BUSINESSTYPE { get; set; }
        [DataMember]
        public int? ISBULK { get; set; }
        [DataMember]
        public int? METERINGMETHOD { get; set; }
        [DataMember]
        public DateTime? OPERATE_DATE { get; set; }
        [DataMember]
        public string COMMODITY_SYMBOL { get; set; }
        [DataMember]
        public string COMMODITY_HOTKEY { get; set; }
        [DataMember]
        public int? USERDEFINEDTYPE_ID { get; set; }
        [DataMember]
        public int? COMMODITY_STATE { get; set; }
        [DataMember]
        public string COMMODITY_DESC { get; set; }
        [DataMember]
        public int? COMMODITY_BUSINESS_ID { get; set; }
        [DataMember]
        public string SHOPNAME { get; set; }
        [DataMember]
        public string SERVERPART_NAME { get; set; }
        /// <summary>
        /// Held as a string here, while RTQCProinstModel holds a qualification id as an int.
        /// </summary>
        [DataMember]
        public string QUALIFICATION_ID { get; set; }
        /// <summary>
        /// A nested data contract. When it is not set it is null and is written as a nil element,
        /// and its wire name keeps the lower-case form originCommodity.
        /// </summary>
        [DataMember]
        public OriginCommodityModel originCommodity { get; set; }
        [DataMember]
        public string SERVERPART_IDS { get; set; }
        [DataMember]
        public string SERVERPARTSHOP_IDS { get; set; }
        [DataMember]
        public int? HIGHWAYPROINST_ID { get; set; }
    }
}

