/*
 * Holds one row that compares a sale record with a mobile payment record, as a plain property bag
 * with no logic.
 */
namespace AlsaRen.Common.Model
{
    public class SellMasterCompareRes
    {
        public string PayDateStr { get; set; }
        public string TradeNo { get; set; }
        public decimal? LorsaliaAmount { get; set; }
        public decimal? MobilePayAmount { get; set; }
        public int? ServerpartID { get; set; }
        /// <summary>
        /// String members start as string.Empty rather than null, so a row built without them still
        /// reads as empty text. The two amounts and ServerpartID stay nullable and default to null.
        /// </summary>
        public string ServerpartCode { get; set; } = string.Empty;
        public string ServerpartName { get; set; } = string.Empty;
        public string ServerpartShopID { get; set; } = string.Empty;
        public string ServerpartShopCode { get; set; } = string.Empty;
        public string ServerpartShopName { get; set; } = string.Empty;
        public string MachineCode { get; set; } = string.Empty;
        public string PaymentType { get; set; } = string.Empty;
        public string LorsaliaRecordState { get; set; } = string.Empty;
        public string MobileRecordState { get; set; } = string.Empty;
    }
}
