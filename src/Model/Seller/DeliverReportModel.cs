namespace AlsaRen.Common.Model.Seller
{
    /// <summary>
    /// 订货统计表
    /// </summary>
    public class DeliverReportModel
    {
        /// <summary>
        /// 供应商
        /// </summary>
        public string SupplierName { get; set; }
        /// <summary>
        /// 商品编码
        /// </summary>
        public string CommodityCode { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string CommodityName { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string CommodityUnit { get; set; }
        /// <summary>
        /// 规格
        /// </summary>
        public string CommodityRule { get; set; }
        /// <summary>
        /// 商品条码
        /// </summary>
        public string CommodityBarCode { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public decimal OrderCount { get; set; }
        /// <summary>
        /// 金额
        /// </summary>
        public decimal OrderAmount { get; set; }
    }
}
