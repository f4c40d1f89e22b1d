
/*
 * Holds one shop row keyed by a string ShopId and a string STATISTICS_MONTH, plus three nullable
 * decimals that default to null.
 */
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 月收入预算对比
    /// </summary>
    public class MonthCompareModel
    {
        public string ShopId { set; get; }
        public string ShopName { set; get; }
        public string STATISTICS_MONTH { set; get; }
        public decimal? QOQ { get; set; }
        public decimal? LAST { get; set; }
        public decimal? CASHPAY { get; set; }
    }
}
