/*
 * Holds one ENDACCOUNT record for a serverpart, shop and machine over a start-to-end span. It
 * carries the person code, ticket, count, sell and off-amount totals, and amounts split by payment
 * kind. It also holds PAYMENT_DETAILS text, cashier code and name, ENDACCOUNT_CODE and four
 * nullable state integers.
 */
using System;
namespace AlsaRen.Common.Model.Transfer
{
    /// <summary>
    /// EndAccount:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    public class EndAccount
    {
        public DateTime? ENDACCOUNT_STARTDATE { get; set; }
        public DateTime? ENDACCOUNT_DATE { get; set; }
        public string SERVERPARTCODE { get; set; }
        public string SHOPCODE { get; set; }
        public string MACHINECODE { get; set; }
        public string ENDPERSONCODE { get; set; }
        /// <summary>
        /// Every figure is a nullable decimal, and C# lifted arithmetic turns a sum null when any
        /// operand is null. For example, CASH + CREDITCARD with 5 and null gives null, not 5, so
        /// totals need explicit null handling.
        /// </summary>
        public decimal? TICKETCOUNT { get; set; }
        public decimal? TOTALCOUNT { get; set; }
        public decimal? TOTALSELLAMOUNT { get; set; }
        public decimal? TOTALOFFAMOUNT { get; set; }
        public decimal? CASH { get; set; }
        public decimal? CREDITCARD { get; set; }
        public decimal? TICKETBILL { get; set; }
        public decimal? VIPPERSON { get; set; }
        public decimal? COSTBILL { get; set; }
        public decimal? OTHERPAY { get; set; }
        public decimal? ONLINEPAY { get; set; }
        public decimal? CASHPAY { get; set; }
        public decimal? FLAG { get; set; }
        public decimal? INTERNALPAY { get; set; }
        public string PAYMENT_DETAILS { get; set; }
        public string CASHIER_CODE { get; set; }
        public string CASHIER_NAME { get; set; }
        public string ENDACCOUNT_CODE { get; set; }
        /// <summary>
        /// The four *_STATE fields are plain nullable ints, and no range or allowed set is enforced
        /// here.
        /// </summary>
        public int? AUDIT_STATE { get; set; }
        public int? CIGARETTE_STATE { get; set; }
        public int? PROMOTION_STATE { get; set; }
        public int? ONLINEBILL_STATE { get; set; }
    }
}
