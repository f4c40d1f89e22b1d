/*
 * Holds the sales figures for one SELLWORKER_CODE under an ENDACCOUNT_CODE, the same field
 * EndAccountNew uses as its identifier. It adds serverpart, shop and machine codes, a date span,
 * totals, payment-kind amounts including other pay, a contribution amount, PAYMENT_DETAILS,
 * WOKER_NUMBER and a description.
 */
using System;
namespace AlsaRen.Common.Model.Transfer
{
    /// <summary>
    /// PersonsellNew:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    public class PersonsellNew
    {
        #region Model
        public string ENDACCOUNT_CODE { get; set; }
        public string SERVERPARTCODE { get; set; }
        public string SHOPCODE { get; set; }
        public string MACHINECODE { get; set; }
        public DateTime? STARTDATE { get; set; }
        public DateTime? ENDDATE { get; set; }
        public string SELLWORKER_CODE { get; set; }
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
        public decimal? OTHERPAY { get; set; }
        public decimal? CONTRIBUTION_AMOUNT { get; set; }
        public string PAYMENT_DETAILS { get; set; }
        /// <summary>
        /// WOKER_NUMBER is a nullable decimal, so it may be null or fractional; nothing here forces
        /// a whole number.
        /// </summary>
        public decimal? WOKER_NUMBER { get; set; }
        public string PERSONSELL_DESC { get; set; }
        #endregion Model

    }
}
