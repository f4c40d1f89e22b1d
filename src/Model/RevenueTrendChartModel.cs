namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 营收趋势图表数据类
    /// </summary>
    public class RevenueTrendChartModel
    {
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
        /// 平均客单价
        /// </summary>
        public decimal AvgTicketAmount { get; set; }
        /// <summary>
        /// 营收日期
        /// </summary>
        public string TradeDate { get; set; }

        /// <summary>
        /// 数据状态
        /// </summary>
        public string ConnectState { get; set; }
    }
}
