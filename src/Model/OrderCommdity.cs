/*
 * Pairs a nullable commodity id with the count ordered for it.
 */
namespace AlsaRen.Common.Model
{
    public class OrderCommdity
    {
        public int? commodityId { get; set; }
        public int orderCount { get; set; }
    }
}
