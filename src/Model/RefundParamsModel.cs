/*
 * Describes a refund request as a data contract: original and new order numbers, order date and
 * time, refund account, amount, type and remarks, plus two optional split lists. Amount and dates
 * are strings, while CurrencyCode and MerRefundAccountFlag are ints that serialize as 0 if never
 * assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class RefundParamsModel
    {

        [DataMember]
        public string OrderDate
        {
            get;
            set;
        }

        [DataMember]
        public string OrderTime
        {
            get;
            set;
        }

        [DataMember]
        public string MerRefundAccountNo
        {
            get;
            set;
        }

        [DataMember]
        public string MerRefundAccountName
        {
            get;
            set;
        }

        [DataMember]
        public string OrderNo
        {
            get;
            set;
        }

        [DataMember]
        public string NewOrderNo
        {
            get;
            set;
        }

        [DataMember]
        public int CurrencyCode
        {
            get;
            set;
        }

        /// <summary>
        /// Amount as text; no numeric check happens in this class.
        /// </summary>
        [DataMember]
        public string TrxAmount
        {
            get;
            set;
        }

        [DataMember]
        public string RefundType
        {
            get;
            set;
        }

        [DataMember]
        public string MerchantRemarks
        {
            get;
            set;
        }

        [DataMember]
        public int MerRefundAccountFlag
        {
            get;
            set;
        }

        /// <summary>
        /// Both lists stay null unless assigned; one holds splitMerchantInfoModel items, the other
        /// SplitAccModel items, and nothing in this class relates their entries.
        /// </summary>
        [DataMember]
        public List<splitMerchantInfoModel> splitMerchantInfoList
        {
            get;
            set;
        }

        [DataMember]
        public List<SplitAccModel> SplitAccList
        {
            get;
            set;
        }
    }
}
