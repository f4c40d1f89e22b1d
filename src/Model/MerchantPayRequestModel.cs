/*
 * Carries the payment-channel settings of a merchant pay request: link types, receiving account,
 * notification target, remarks and split-account options. Flags and codes are non-nullable ints,
 * so any left unassigned serialize as 0, and split data appears both as a string and as a list of
 * SplitAccTemplateModel.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class MerchantPayRequestModel
    {
        /// <summary>
        /// 支付渠道
        /// </summary>
        [DataMember]
        public string PaymentType
        {
            set;
            get;
        }

        /// <summary>
        /// 内嵌方式
        /// </summary>
        [DataMember]
        public int PaymentLinkType
        {
            set;
            get;
        }

        /// <summary>
        /// 银联特约商户方式
        /// </summary>
        [DataMember]
        public int UnionPayLinkType
        {
            set;
            get;
        }

        /// <summary>
        /// 交易账号
        /// </summary>
        [DataMember]
        public string ReceiveAccount
        {
            set;
            get;
        }

        /// <summary>
        /// 交易账户名
        /// </summary>
        [DataMember]
        public string ReceiveAccName
        {
            set;
            get;
        }

        /// <summary>
        /// 通知类型
        /// </summary>
        [DataMember]
        public int NotifyType
        {
            // Int code with no values listed here; unassigned it sends 0.
            set;
            get;
        }

        /// <summary>
        /// 结果返回地址
        /// </summary>
        [DataMember]
        public string ResultNotifyURL
        {
            set;
            get;
        }

        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string MerchantRemarks
        {
            set;
            get;
        }

        /// <summary>
        /// 订单来源
        /// </summary>
        [DataMember]
        public string OrderFrom
        {
            set;
            get;
        }
        /// <summary>
        /// 收款机构标记 
        ///  0 相对方收款（支付机构） 
        ///  1 商户自身收款（支付机构）
        /// </summary>
        [DataMember]
        public int ReceiveMark
        {
            // Defaults to 0, the first code listed in the summary above, when never assigned.
            set;
            get;
        }

        /// <summary>
        /// 收款商户身份  
        /// 1 -  支付机构商户号
        /// 2 -  特约商户号
        /// 3 -  银行支付账号
        /// </summary>
        [DataMember]
        public int ReceiveMerchantType
        {
            // Defaults to 0 when never assigned, which is none of the three codes listed in the
            // summary above.
            set;
            get;
        }

        /// <summary>
        /// 分账交易标志
        /// 0 -  不分账
        /// 1 -  分账
        /// </summary>
        [DataMember]
        public int IsBreakAccount
        {
            // Unassigned means 0, the no-split code in the summary above.
            set;
            get;
        }

        /// <summary>
        /// 分账商品描述
        /// </summary>
        [DataMember]
        public string SplitAccTemplate
        {
            set;
            get;
        }
        /// <summary>
        /// The list stays null until assigned; it sits beside the SplitAccTemplate string and
        /// nothing in this class keeps the two in step.
        /// </summary>
        [DataMember]
        public List<SplitAccTemplateModel> SplitAccTemplateModelList
        {
            set;
            get;
        }
    }
}
