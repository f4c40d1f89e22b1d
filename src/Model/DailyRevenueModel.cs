namespace AlsaRen.Common.Model
{
    /// <summary> 
    /// 单日营收数据
    /// </summary> 
    public class DailyRevenueModel
    {
        /// <summary>
        /// 服务范围类型ID
        /// </summary> 
        public int? SpregionType_Id { get; set; }

        /// <summary>
        /// 服务范围类型名称
        /// </summary>
        public string SpregionType_Name { get; set; }
        /// <summary>
        /// 服务方ID
        /// </summary> 
        public int? ServerPart_Id { get; set; }

        /// <summary>
        /// 服务方名称
        /// </summary> 
        public string ServerPart_Name { get; set; }

        /// <summary>
        /// 门店ID
        /// </summary> 
        public string ServerPartShop_Id { get; set; }

        /// <summary>
        /// 门店名称
        /// </summary> 
        public string ServerPartShop_Name { get; set; }

        /// <summary>
        /// 总营收数据
        /// </summary>
        public RevenueTrendChartModel TotalRevenue { get; set; }

        /// <summary>
        /// A类营收数据
        /// </summary> 
        public RevenueTrendChartModel RevenueA { get; set; }

        /// <summary>
        /// B类营收数据
        /// </summary> 
        public RevenueTrendChartModel RevenueB { get; set; }
    }
}
