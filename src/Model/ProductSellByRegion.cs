/*
 * Groups ranked product sales under one region with the region's count and amount totals.
 */
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    public class ProductSellByRegion
    {
        public string Region_Name { get; set; }
        public decimal Total_Count { get; set; }
        public decimal TotalSell_Amount { get; set; }
        /// <summary>
        /// Nothing here computes the region totals from this list; both are set by the caller and
        /// no rule ties them together.
        /// </summary>
        public List<ProductSellRankingModel> productSellRankingModels { get; set; }
    }

    public class ProductSellRankingModel
    {
        public string Commodity_Name { get; set; }
        public decimal Total_Count { get; set; }
        public decimal TotalSell_Amount { get; set; }
        public decimal Unit_Price { get; set; }
    }
}
