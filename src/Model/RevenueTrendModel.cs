namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 营收趋势数据类
    /// </summary>
    public class RevenueTrendModel
    {
        /// <summary>
        /// 服务方编码
        /// </summary>
        public string ServerpartCode { get; set; }
        /// <summary>
        /// 门店编码
        /// </summary>
        public string ServerpartShopCode { get; set; }
        /// <summary>
        /// 机器编码
        /// </summary>
        public string MachineCode { get; set; }
        /// <summary>
        /// 累计销售金额
        /// </summary>
        public decimal TotalAmount { get; set; }
        /// <summary>
        /// 累计小票数
        /// </summary>
        public decimal TicketCount { get; set; }
        /// <summary>
        /// 累计销售件数
        /// </summary>
        public decimal TotalCount { get; set; }
        /// <summary>
        /// 营收日期
        /// </summary>
        public string TradeDate { get; set; }
        /// <summary>
        /// 唯一标识
        /// </summary>
        public string UniqueCode { get; set; }
    }
}
