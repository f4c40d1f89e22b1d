/*
 * Holds one ENDACCOUNT record identified by ENDACCOUNT_CODE. It carries serverpart, shop, machine
 * and person codes and a start-to-end span, plus ticket, count, amount and off-amount totals.
 * Payments are split into cash, bank, member, coupon, mobile and internal, with a contribution
 * amount and PAYMENT_DETAILS text. It also holds type, description, cashier and four state
 * integers.
 */
using System;
namespace AlsaRen.Common.Model.Transfer
{
    /// <summary>
    /// EndAccountNew:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    public class EndAccountNew
    {
        #region Model
        public string ENDACCOUNT_CODE { get; set; }
        public string SERVERPARTCODE { get; set; }
        public string SHOPCODE { get; set; }
        public string MACHINECODE { get; set; }
        public string ENDPERSON_CODE { get; set; }
        public DateTime? STARTDATE { get; set; }
        public DateTime? ENDDATE { get; set; }
        /// <summary>
        /// These figures are nullable decimals, so CASHPAY + BANKPAY with 10 and null yields null.
        /// Unset parts must be coalesced before adding.
        /// </summary>
        public decimal? TICKET_COUNT { get; set; }
        public decimal? TOTAL_COUNT { get; set; }
        public decimal? TOTAL_AMOUNT { get; set; }
        public decimal? TOTAL_OFFAMOUNT { get; set; }
        public decimal? CASHPAY { get; set; }
        public decimal? BANKPAY { get; set; }
        public decimal? MEMBERPAY { get; set; }
        public decimal? COUPONPAY { get; set; }
        public decimal? MOBILEPAY { get; set; }
        public decimal? INTERNALPAY { get; set; }
        public decimal? CONTRIBUTION_AMOUNT { get; set; }
        public string PAYMENT_DETAILS { get; set; }
        /// <summary>
        /// ENDACCOUNT_TYPE is a nullable decimal rather than an int, so nothing here stops a
        /// fractional or null type.
        /// </summary>
        public decimal? ENDACCOUNT_TYPE { get; set; }
        public string ENDACCOUNT_DESC { get; set; }
        public string CASHIER_CODE { get; set; }
        public string CASHIER_NAME { get; set; }
        public int? AUDIT_STATE { get; set; }
        public int? CIGARETTE_STATE { get; set; }
        public int? PROMOTION_STATE { get; set; }
        public int? ONLINEBILL_STATE { get; set; }
        #endregion Model

    }
}
