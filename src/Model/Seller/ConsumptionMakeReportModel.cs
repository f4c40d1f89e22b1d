using System;

namespace AlsaRen.Common.Model.Seller
{
    /// <summary>
    /// 消耗订单详情
    /// </summary>
    public class ConsumptionMakeReportModel
    {
        /// <summary>
        /// 门店名称
        /// </summary>
        public string ShopName { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string GoodsDeliverDesc { get; set; }
        /// <summary>
        /// 出库金额(不含税价)
        /// </summary>
        public decimal? DeliverAmount { get; set; }
        /// <summary>
        /// 单据状态
        /// </summary>
        public int? DeliverState { get; set; }
        /// <summary>
        /// 取货码
        /// </summary>
        public string PassPortGuid { get; set; }
        /// <summary>
        /// 预出库截至时间
        /// </summary>
        public DateTime? ReservationEndTime { get; set; }
        /// <summary>
        /// 实际处理时间
        /// </summary>
        public DateTime? DeliverTime { get; set; }
        /// <summary>
        /// 业务员
        /// </summary>
        public string SupplierName { get; set; }
    }
}
