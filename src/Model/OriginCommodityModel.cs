// Stored (original) state of a commodity under approval, shown beside the changed one.
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Has no id, code or barcode member, so it identifies no commodity by itself;
    /// SaleCommodityModel carries it through originCommodity.
    /// </summary>
    [DataContract]
    public class OriginCommodityModel
    {
        [DataMember]
        public string COMMODITY_TYPE { get; set; }
        [DataMember]
        public string COMMODITY_NAME { get; set; }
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
        /// Prices are double?, which is binary floating point, so a sum such as 0.1 + 0.2 does not
        /// come out exactly 0.3. A null price is written as a nil element rather than as 0.
        /// </summary>
        [DataMember]
        public double? COMMODITY_RETAILPRICE { get; set; }
        [DataMember]
        public double? COMMODITY_MEMBERPRICE { get; set; }
        [DataMember]
        public double? COMMODITY_PURCHASEPRICE { get; set; }
        /// <summary>
        /// DUTY_PARAGRAPH and RETAIL_DUTY are short?, so they hold whole numbers from -32768 to
        /// 32767 only.
        /// </summary>
        [DataMember]
        public short? DUTY_PARAGRAPH { get; set; }
        [DataMember]
        public short? RETAIL_DUTY { get; set; }
        [DataMember]
        public int? CANSALE { get; set; }
        [DataMember]
        public int? ISBULK { get; set; }
        [DataMember]
        public int? METERINGMETHOD { get; set; }
        [DataMember]
        public DateTime? OPERATE_DATE { get; set; }
        [DataMember]
        public string COMMODITY_HOTKEY { get; set; }
        [DataMember]
        public int? USERDEFINEDTYPE_ID { get; set; }
        [DataMember]
        public int? COMMODITY_STATE { get; set; }
        [DataMember]
        public string COMMODITY_DESC { get; set; }
    }
}

