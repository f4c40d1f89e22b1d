// Pay record of a mobile order: one row of MOBILESERVICE_PLATFORM.T_PAYRECORD.
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class PAYRECORDModel
    {
        /// <summary>
        /// A string, while Utils.GetPayMethod takes an int, so the text must be parsed first; a
        /// code not in PayTypeEnum gives an empty name.
        /// </summary>
        [DataMember]
        public string CHANNEL_TYPE { get; set; }
        [DataMember]
        public DateTime? ORDER_DATE { get; set; }
        /// <summary>
        /// ORDER_AMOUNT and FACTAMOUNT are separate values; nothing here derives one from the other
        /// or from OFFPRICE.
        /// </summary>
        [DataMember]
        public double? ORDER_AMOUNT { get; set; }
        [DataMember]
        public double? FACTAMOUNT { get; set; }
        [DataMember]
        public DateTime? PAY_DATE { get; set; }
        /// <summary>
        /// Also text, while Utils.GetStateName takes an int and gives an empty name for a state not
        /// in PayStateEnum.
        /// </summary>
        [DataMember]
        public string PAY_STATE { get; set; }
        [DataMember]
        public string SALEBILL_CODE { get; set; }
        [DataMember]
        public int? PAYRECORD_ID { get; set; }
        [DataMember]
        public string MOBILEORDER_CODE { get; set; }
        /// <summary>
        /// A number here, while SERVERPART_CODE and SHOPCODE are text, so only those two can keep
        /// leading zeros.
        /// </summary>
        [DataMember]
        public int? PROVINCE_CODE { get; set; }
        [DataMember]
        public string SERVERPART_CODE { get; set; }
        [DataMember]
        public string SHOPCODE { get; set; }
        [DataMember]
        public string SALE_TYPE { get; set; }
        [DataMember]
        public double? OFFPRICE { get; set; }
        [DataMember]
        public double? REFUND_FEE { get; set; }
        [DataMember]
        public string REFUND_CODE { get; set; }
        [DataMember]
        public string REFUNDMOBILE_CODE { get; set; }
        [DataMember]
        public DateTime? REFUND_DATE { get; set; }
        [DataMember]
        public DateTime? END_DATE { get; set; }
        [DataMember]
        public string PAYRECORD_DESC { get; set; }
    }
}

