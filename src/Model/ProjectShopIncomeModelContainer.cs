/*
 * Pairs two sets of daily income figures for one shop or project, identified by Id and Name: a Cur
 * set and a Cy set. Each set has a business type code, revenue, a guarantee ratio and royalty
 * amounts. The two description properties are read-only and derived from their codes, and
 * everything else is a plain auto-property.
 */
namespace AlsaRen.Common.Model
{
    public class ProjectShopIncomeModelContainer
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public int? CurBusinessType { get; set; }
        /// <summary>
        /// Maps 2000, 1000 and 3000 to labels; null and any other code fall to default and yield an
        /// empty string. For example, CurBusinessType 3000 returns the 3000 label, while 4000
        /// returns "". CyBusinessTypeDesc repeats this table, so a new code must be added to both.
        /// </summary>
        public string CurBusinessTypeDesc
        {
            get
            {
                switch (CurBusinessType)
                {
                    case 2000:
                        return "固定租金";
                    case 1000:
                        return "合作分成";
                    case 3000:
                        return "自营提成";
                    default:
                        return "";
                }
            }
        }
        public decimal? CurRevenueDailyAmount { get; set; }
        public string CurGuaranteeRatio { get; set; }
        public decimal? CurRoyaltyDailyPrice { get; set; }
        public decimal? CurRoyaltyDailyTheory { get; set; }
        public decimal? CurRoyaltyDailyTheoryTax { get; set; }
        public int? CyBusinessType { get; set; }
        public string CyBusinessTypeDesc
        {
            get
            {
                switch (CyBusinessType)
                {
                    case 2000:
                        return "固定租金";
                    case 1000:
                        return "合作分成";
                    case 3000:
                        return "自营提成";
                    default:
                        return "";
                }
            }
        }
        public decimal? CyRevenueDailyAmount { get; set; }
        public string CyGuaranteeRatio { get; set; }
        public decimal? CyRoyaltyDailyPrice { get; set; }
        public decimal? CyRoyaltyDailyTheory { get; set; }
        public decimal? CyRoyaltyDailyTheoryTax { get; set; }
    }
}
