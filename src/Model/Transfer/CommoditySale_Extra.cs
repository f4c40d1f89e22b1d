/*
 * Holds one commodity sales row keyed by a non-nullable COMMODITYSALE_ID. It carries serverpart,
 * shop, machine and commodity codes, a nullable date span, and nullable ticket, count,
 * sell-amount, off-amount and FLAG values.
 */
using System;
namespace AlsaRen.Common.Model.Transfer
{
    /// <summary>
    /// CommoditySale:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    public class CommoditySale_Extra
    {
        public decimal COMMODITYSALE_ID { get; set; }
        public DateTime? STARTDATE { get; set; }
        public DateTime? ENDDATE { get; set; }
        public string SERVERPARTCODE { get; set; }
        public string SHOPCODE { get; set; }
        public string MACHINECODE { get; set; }
        public string COMMODITY_TYPE { get; set; }
        public string COMMODITY_CODE { get; set; }
        public string COMMODITY_NAME { get; set; }
        /// <summary>
        /// The totals are nullable, so a missing figure stays null instead of 0.
        /// </summary>
        public decimal? TICKETCOUNT { get; set; }
        public decimal? TOTALCOUNT { get; set; }
        public decimal? TOTALSELLAMOUNT { get; set; }
        public decimal? TOTALOFFAMOUNT { get; set; }
        public decimal? FLAG { get; set; }
    }
}
