namespace AlsaRen.Common.Model
{
    /// <summary>
    /// This class has no DataContract attribute, so the serializer writes every public read/write
    /// property when it appears in CommodityList. RTGOODSAUTOTYPE_ID is not nullable and reads as 0
    /// when absent. COSTTAXPRICE is decimal, while the commodity prices are double.
    /// </summary>
    public class TypeAndGoodModel
    {
        /// <summary>
        /// 商品分类id
        /// </summary>
        public int? SELLERCOMMODITYTYPE_ID { get; set; }
        //商品分类名称
        public string SELLERCOMMODITYTYPE_NAME { get; set; }
        //商品id
        public int? SELLERCOMMODITY_ID { get; set; }
        //商品名称
        public string COMMODITY_NAME { get; set; }
        //商品编码
        public string COMMODITY_CODE { get; set; }
        //条码
        public string COMMODITY_BARCODE { get; set; }
        //规格
        public string COMMODITY_RULE { get; set; }
        //单位
        public string COMMODITY_UNIT { get; set; }
        //分类名称
        public string TYPE_NAME { get; set; }
        //成本价
        public decimal? COSTTAXPRICE { get; set; }
        //供应商id
        public int? SUPPLIER_ID { get; set; }
        /// <summary>
        /// 首要仓库编码
        /// </summary>
        public int? WAREHOUSE_ID { get; set; }

        /// <summary>
        /// 首要仓库名称
        /// </summary>
        public string WAREHOUSE_NAME { get; set; }
        /// <summary>
        /// 图片
        /// </summary>
        public string IMAGE_PATH { get; set; }

        /// <summary>
        /// 记录类型（待售，待退，待报损）
        /// </summary>
        public int RTGOODSAUTOTYPE_ID { get; set; }
    }
}
