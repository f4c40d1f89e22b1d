using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Service contract for one mall order line. Every member is nullable, so a field missing from
    /// an incoming message stays null instead of failing deserialization. No member sets a Name, so
    /// each wire name is the property name. Renaming a property changes the contract for both sides
    /// of the service call.
    /// </summary>
    [DataContract()]
    public class MallOrderDetailModel
    {
        /// <summary>
        /// 订单详细ID
        /// </summary>
        [DataMember()]
        public decimal? SALEDETAIL_ID { get; set; }

        /// <summary>
        /// 订单ID
        /// </summary>
        [DataMember()]
        public decimal? SALEBILL_ID { get; set; }

        /// <summary>
        /// 商品ID
        /// </summary>
        [DataMember()]
        public decimal? COMMODITY_ID { get; set; }

        /// <summary>
        /// 商品编码
        /// </summary>
        [DataMember()]
        public string COMMODITY_CODE { get; set; }

        /// <summary>
        /// 商品条码
        /// </summary>
        [DataMember()]
        public string COMMODITY_BARCODE { get; set; }

        /// <summary>
        /// 单位
        /// </summary>
        [DataMember()]
        public string COMMODITY_UNIT { get; set; }

        /// <summary>
        /// 规格
        /// </summary>
        [DataMember()]
        public string COMMODITY_RULE { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [DataMember()]
        public string COMMODITY_NAME { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        [DataMember()]
        public decimal? ORDER_COUNT { get; set; }

        /// <summary>
        /// 价格
        /// </summary>
        [DataMember()]
        public decimal? AVERAGE_PRICE { get; set; }

        /// <summary>
        /// 总价
        /// </summary>
        [DataMember()]
        public decimal? ORDER_AMOUNT { get; set; }

        /// <summary>
        /// 商品图片
        /// </summary>
        [DataMember()]
        public string IMAGE_PATH { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        [DataMember()]
        public string GOODSDELIVERDETAIL_DESC { get; set; }
    }
}
