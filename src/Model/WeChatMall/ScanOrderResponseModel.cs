/*
 * Carries the summary of a scanned sale bill as a data contract: its ID and code, receivable
 * amount, purchaser, date and description.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model.WeChatMall
{
    [DataContract]
    public class ScanOrderResponseModel
    {
        /// <summary>
        /// The ID and ORDER_DATE are strings, so this contract fixes no numeric or date format, and
        /// ORDER_AMOUNT is nullable, so it may be absent.
        /// </summary>
        [DataMember]
        public String SALEBILL_ID { get; set; }
        /// <summary>
        /// 单号
        /// </summary>
        [DataMember]
        public String SALEBILL_CODE { get; set; }

        /// <summary>
        /// 销售应收款
        /// </summary>
        [DataMember]

        public Decimal? ORDER_AMOUNT { get; set; }

        /// <summary>
        /// 采购人
        /// </summary>
        [DataMember]

        public String PURCHASE_PERSON { get; set; }

        /// <summary>
        /// 入库日期
        /// </summary>
        [DataMember]

        public String ORDER_DATE { get; set; }

        /// <summary>
        /// 描敘
        /// </summary>
        [DataMember]
        public String SALEBILL_DESC { get; set; }
    }
}
