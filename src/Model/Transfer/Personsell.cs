/*
 * Holds the sales figures for one CASHWORKER_CODE at a serverpart, shop and machine over a date
 * span. It has ticket, count, sell and off-amount totals, amounts per payment kind,
 * PAYMENT_DETAILS text, ENDPERSONCODE and WOKER_NUMBER.
 */
using System;
namespace AlsaRen.Common.Model.Transfer
{
    /// <summary>
    /// Personsell:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    public class Personsell
    {
        public string SERVERPARTCODE { get; set; }
        public string SHOPCODE { get; set; }
        public string MACHINECODE { get; set; }
        public DateTime? STARTDATE { get; set; }
        public DateTime? ENDDATE { get; set; }
        public string CASHWORKER_CODE { get; set; }
        /// <summary>
        /// All counts and amounts are nullable, so an absent figure stays null, and any lifted sum
        /// over them becomes null if one part is null.
        /// </summary>
        public decimal? TICKETCOUNT { get; set; }
        public decimal? TOTALCOUNT { get; set; }
        public decimal? TOTALSELLAMOUNT { get; set; }
        public decimal? TOTALOFFAMOUNT { get; set; }
        public decimal? CASH { get; set; }
        public decimal? TICKETBILL { get; set; }
        public decimal? CREDITCARD { get; set; }
        public decimal? VIPPERSON { get; set; }
        public decimal? COSTBILL { get; set; }
        public decimal? OTHERPAY { get; set; }
        public decimal? CASHPAY { get; set; }
        public decimal? INTERNALPAY { get; set; }
        public decimal? ONLINEPAY { get; set; }
        public string PAYMENT_DETAILS { get; set; }
        public string ENDPERSONCODE { get; set; }
        public decimal? WOKER_NUMBER { get; set; }
    }
}
