using System;

namespace AlsaRen.Common.Model.Seller
{
    /// <summary>
    /// 采购单实体
    /// </summary>
    public class PurchaseReportModel
    {
        /// <summary>
        /// 库房名称
        /// </summary>
        public string WarehouseName { get; set; }
        /// <summary>
        /// 采购日期
        /// </summary>
        public DateTime? PurchaseDate { get; set; }
        /// <summary>
        /// 截止时间
        /// </summary>
        public DateTime? ProinstEndTime { get; set; }
        /// <summary>
        /// 门店名称
        /// </summary>
        public string ShopName { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string PurchaseDesc { get; set; }
        /// <summary>
        /// 采购金额(未税)
        /// </summary>
        public decimal? OrderAmount { get; set; }
        /// <summary>
        /// 下单方式
        /// </summary>
        public string SeparateBill { get; set; }
        /// <summary>
        /// 单据状态
        /// </summary>
        public int? PurchaseState { get; set; }
        /// <summary>
        /// 验货码
        /// </summary>
        public string PassPortGuid { get; set; }
        /// <summary>
        /// 提货人员
        /// </summary>
        public string PurchasePerson { get; set; }
        /// <summary>
        /// 联系方式
        /// </summary>
        public string PurchaseTel { get; set; }
    }
}
