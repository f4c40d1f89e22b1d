// Item line of an invoice bill: one row of FINANCE_STORAGE.T_BILLDETAIL; BILLDETAIL_IDS and BILL_IDS are search filters.
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Only DataMember members are serialized, under their property names, so renaming a property
    /// changes the contract that clients see.
    /// </summary>
    [DataContract]
    public class BILLDETAILModel
    {
        [DataMember]
        public int? BILLDETAIL_ID { get; set; }
        [DataMember]
        public int? BILL_ID { get; set; }
        [DataMember]
        public string ITEM_NAME { get; set; }
        [DataMember]
        public string ITEM_RULE { get; set; }
        [DataMember]
        public string ITEM_UNIT { get; set; }
        /// <summary>
        /// Counts, prices, amounts and taxes are double?, so sums carry binary rounding and should
        /// be rounded before they are compared with currency totals.
        /// </summary>
        [DataMember]
        public double? INVOICE_COUNT { get; set; }
        [DataMember]
        public double? INVOICE_PRICE { get; set; }
        [DataMember]
        public double? INVOICE_AMOUNT { get; set; }
        [DataMember]
        public double? DUTY_PARAGRAPH { get; set; }
        [DataMember]
        public double? INVOICE_TAX { get; set; }
        [DataMember]
        public double? INVOICE_DISCOUNT { get; set; }
        [DataMember]
        public double? INVOICE_DISCOUNTTAX { get; set; }
        [DataMember]
        public double? ITEM_ACTAMOUNT { get; set; }
        [DataMember]
        public double? ITEM_DEDUCTIONAMOUNT { get; set; }
        [DataMember]
        public string ITEM_ID { get; set; }
        [DataMember]
        public string TABLE_NAME { get; set; }
        /// <summary>
        /// OPERATE_DATE is the only DateTime member, and it is null when unset.
        /// </summary>
        [DataMember]
        public DateTime? OPERATE_DATE { get; set; }
        /// <summary>
        /// BILLDETAIL_IDS and BILL_IDS are held as text, unlike the int? BILLDETAIL_ID and BILL_ID
        /// above.
        /// </summary>
        [DataMember]
        public string BILLDETAIL_IDS { get; set; }
        [DataMember]
        public string BILL_IDS { get; set; }
    }
}

