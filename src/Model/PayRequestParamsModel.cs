/*
 * Bundles a complete payment request: one order header, its line-item list and the channel
 * settings, each a separate data contract serialized as a nested member.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class PayRequestParamsModel
    {
        /// <summary>
        /// 订单信息
        /// </summary>
        [DataMember]
        public MerchantPayOrderModel MerchantPayOrder
        {
            set;
            get;
        }

        /// <summary>
        /// 订单明细
        /// </summary>
        [DataMember]
        public List<MerchantPayOrderDetailModel> MerchantPayOrderDetailList
        {
            // Stays null until assigned; a null list and an empty list serialize differently.
            set;
            get;
        }

        /// <summary>
        /// 支付请求
        /// </summary>
        [DataMember]
        public MerchantPayRequestModel MerchantPayRequest
        {
            set;
            get;
        }
    }
}
