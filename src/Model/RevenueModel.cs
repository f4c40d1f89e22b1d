using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// The figures and differences are doubles, while the proportions are preformatted strings. The
    /// strings cannot be summed or compared numerically without parsing.
    /// </summary>
    public class RevenueModel
    {

        /// <summary>
        /// 营业收入
        /// </summary>
        public double Revenue_Amount { get; set; }

        /// <summary>
        /// 销售单
        /// </summary>
        public double Ticke_Count { get; set; }

        /// <summary>
        /// 客单价
        /// </summary>
        public double Average_Amount { get; set; }

        /// <summary>
        /// 营业收入差额
        /// </summary>
        public double Revenue_Difference { get; set; }

        /// <summary>
        /// 销售单差额
        /// </summary>
        public double Ticke_Difference { get; set; }

        /// <summary>
        /// 客单价差额
        /// </summary>
        public double Average_Difference { get; set; }

        /// <summary>
        /// 营业收入差值比
        /// </summary>
        public string Revenue_Proportion { get; set; }

        /// <summary>
        /// 销售单差值比
        /// </summary>
        public string Ticke_Proportion { get; set; }

        /// <summary>
        /// 客单价差值比
        /// </summary>
        public string Average_Proportion { get; set; }

        /// <summary>
        /// 营业收入明细
        /// </summary>
        public List<RevenueDetils> listRevenueDetils { get; set; }

        /// <summary>
        /// 销售单明细
        /// </summary>
        public List<TickeDetils> listTickeDetils { get; set; }

        /// <summary>
        /// 客单价明细
        /// </summary>
        public List<AverageDetils> listAverageDetils { get; set; }

    }

    /// <summary>
    /// The three detail types have the same shape but are distinct. A list of one cannot be
    /// assigned to a property typed with another.
    /// </summary>
    public class RevenueDetils
    {
        /// <summary>
        /// 统计日期
        /// </summary>
        public string Statictics_Date { get; set; }

        /// <summary>
        /// 统计数据
        /// </summary>
        public double Statictics_Amount { get; set; }
    }
    public class TickeDetils
    {
        /// <summary>
        /// 统计日期
        /// </summary>
        public string Statictics_Date { get; set; }

        /// <summary>
        /// 统计数据
        /// </summary>
        public double Statictics_Amount { get; set; }
    }
    public class AverageDetils
    {
        /// <summary>
        /// 统计日期
        /// </summary>
        public string Statictics_Date { get; set; }

        /// <summary>
        /// 统计数据
        /// </summary>
        public double Statictics_Amount { get; set; }
    }
}
