/*
 * Lists per-brand sales figures under one service area name.
 */
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    public class ProductSellModel
    {
        public string Serverpart_Name { get; set; }
        public List<ProductSellDetilsModel> productSellDetilsModels { get; set; }
    }
    public class ProductSellDetilsModel
    {
        public string Brand_Name { get; set; }
        public string Brand_ICO { get; set; }
        /// <summary>
        /// Brand_Id is a string here, while BrandModel keeps it as a nullable int, so mapping
        /// between the two needs a conversion.
        /// </summary>
        public string Brand_Id { get; set; }
        public string Serverpart_Code { get; set; }
        public string Serverpart_Name { get; set; }
        public decimal Total_Count { get; set; }
        public decimal TotalSell_Amount { get; set; }
        public decimal Ticket_Count { get; set; }
        /// <summary>
        /// Average_Price is stored as given; nothing here derives it from TotalSell_Amount and
        /// Ticket_Count.
        /// </summary>
        public decimal Average_Price { get; set; }

    }
}
