/*
 * Holds one promotion record: its id and code, the promotion id and name, serverpart, shop and
 * machine codes, a date, the commodity as text, and nullable count, amount and off-amount.
 */
using System;
namespace AlsaRen.Common.Model.Transfer
{
    /// <summary>
    /// PromotionRecord:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    public class PromotionRecord
    {
        /// <summary>
        /// PromotionRecord_ID is not nullable and reads 0 when unset, unlike the nullable
        /// Promotion_ID.
        /// </summary>
        public decimal PromotionRecord_ID { get; set; }
        public string PromotionRecord_Code { get; set; }
        public decimal? Promotion_ID { get; set; }
        public string Promotion_Name { get; set; }
        public string ServerpartCode { get; set; }
        public string ShopCode { get; set; }
        public string MachineCode { get; set; }
        public DateTime? PromotionRecord_Date { get; set; }
        public string PromotionRecord_Commodity { get; set; }
        public decimal? PromotionRecord_Count { get; set; }
        public decimal? PromotionRecord_Amount { get; set; }
        public decimal? PromotionRecord_OffAmount { get; set; }
        public string PromotionRecord_Desc { get; set; }
    }
}
