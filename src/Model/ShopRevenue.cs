using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 柜台销售报表
    /// </summary>
    public class ShopRevenue
    {
        /// <summary>
        /// 服务区名称
        /// </summary>
        public string Serverpart_Name { get; set; }
        /// <summary>
        /// 档口名称
        /// </summary>
        public string ShopName { get; set; }
        /// <summary>
        /// 档口编码
        /// </summary>
        public string ServerpartShopCode { get; set; }
        /// <summary>
        /// 总销售额
        /// </summary>
        public Nullable<double> TotalPrice { get; set; }
        /// <summary>
        /// 总消费人数
        /// </summary>
        public Nullable<double> TicketCount { get; set; }
        /// <summary>
        /// 销售品类数量
        /// </summary>
        public Nullable<double> SellCount { get; set; }
    }
}
