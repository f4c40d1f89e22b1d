/*
 * Describes one line of a merchant payment order, with sub-merchant and product details, as a data
 * contract for serialization. Every member is a string auto-property, including UnitPrice, Qty and
 * the discount and expiry fields, so no numeric or date conversion or check happens here; callers
 * format and parse these values themselves.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class MerchantPayOrderDetailModel
    {
        [DataMember]
        public string SubMerName
        {
            set;
            get;
        }

        [DataMember]
        public string SubMerId
        {
            set;
            get;
        }

        [DataMember]
        public string SubMerMCC
        {
            set;
            get;
        }

        [DataMember]
        public string SubMerchantRemarks
        {
            set;
            get;
        }

        [DataMember]
        public string ProductID
        {
            set;
            get;
        }


        [DataMember]
        public string ProductName
        {
            set;
            get;
        }

        /// <summary>
        /// Price and quantity are plain text; any arithmetic on them needs parsing by the caller,
        /// and an unparseable value is not rejected here.
        /// </summary>
        [DataMember]
        public string UnitPrice
        {
            set;
            get;
        }

        [DataMember]
        public string Qty
        {
            set;
            get;
        }

        [DataMember]
        public string ProductRemarks
        {
            set;
            get;
        }

        [DataMember]
        public string ProductType
        {
            set;
            get;
        }

        /// <summary>
        /// 折扣
        /// </summary>
        [DataMember]
        public string ProductDiscount
        {
            set;
            get;
        }

        /// <summary>
        /// 过期时间
        /// </summary>
        [DataMember]
        public string ProductExpiredDate
        {
            get;
            set;
        }
    }
}
