/*
 * Holds the header of a merchant payment order (order number, amounts, account, currency,
 * instalment and timing data) as a data contract; PayRequestParamsModel carries it beside the
 * detail list and the request settings. Amounts and dates are strings, while ExpiredDate,
 * CurrencyCode and InstallmentMark are non-nullable ints that default to 0, so an unassigned one
 * serializes as 0 rather than being absent.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class MerchantPayOrderModel
    {
        /// <summary>
        /// 接入方式编号
        /// </summary>
        [DataMember]
        public string PayTypeID
        {
            set;
            get;
        }

        /// <summary>
        /// 订单号
        /// </summary>
        [DataMember]
        public string OrderNo
        {
            set;
            get;
        }

        /// <summary>
        /// 过期日期
        /// </summary>
        [DataMember]
        public int ExpiredDate
        {
            // Unlike the string date and time members, this is an int, so it holds a number rather
            // than formatted text and reads 0 when never assigned.
            set;
            get;
        }

        /// <summary>
        /// 交易金额
        /// </summary>
        [DataMember]
        public string OrderAmount
        {
            // Order amount, subsidy and fee are strings; no decimal rounding or validation occurs
            // in this class.
            set;
            get;
        }

        /// <summary>
        /// 补贴
        /// </summary>
        [DataMember]
        public string SubsidyAmount
        {
            set;
            get;
        }

        /// <summary>
        /// 手续费
        /// </summary>
        [DataMember]
        public string Fee
        {
            get;
            set;
        }

        /// <summary>
        /// 交易方账户
        /// </summary>
        [DataMember]
        public string AccountNo
        {
            set;
            get;
        }

        /// <summary>
        /// 交易币种
        /// </summary>
        [DataMember]
        public int CurrencyCode
        {
            // An int code with no null state; leaving it unassigned sends 0.
            set;
            get;
        }

        /// <summary>
        /// 地址
        /// </summary>
        [DataMember]
        public string ReceiverAddress
        {
            get;
            set;
        }

        /// <summary>
        /// 分期标记
        /// </summary>
        [DataMember]
        public int InstallmentMark
        {
            // Int flag defaulting to 0, while the related InstallmentCode and InstallmentNum are
            // strings.
            set;
            get;
        }

        /// <summary>
        /// 分期代码
        /// </summary>
        [DataMember]
        public string InstallmentCode
        {
            get;
            set;
        }

        /// <summary>
        /// 分期数量
        /// </summary>
        [DataMember]
        public string InstallmentNum
        {
            set;
            get;
        }

        /// <summary>
        /// 用户IP
        /// </summary>
        [DataMember]
        public string BuyIP
        {
            set;
            get;
        }

        /// <summary>
        /// 描述
        /// </summary>
        [DataMember]
        public string OrderDesc
        {
            set;
            get;
        }

        /// <summary>
        /// 前段返回
        /// </summary>
        [DataMember]
        public string OrderURL
        {
            set;
            get;
        }

        /// <summary>
        /// 订单日期
        /// </summary>
        [DataMember]
        public string OrderDate
        {
            set;
            get;
        }

        /// <summary>
        /// 订单时间
        /// </summary>
        [DataMember]
        public string OrderTime
        {
            set;
            get;
        }

        /// <summary>
        /// 超时时间
        /// </summary>
        [DataMember]
        public string orderTimeoutDate
        {
            // The lower-case first letter is kept as declared; since DataMember sets no Name, the
            // serialized member name follows the property name exactly, so renaming the property
            // changes the wire contract.
            get;
            set;
        }

        /// <summary>
        /// 商品类型
        /// </summary>
        [DataMember]
        public string CommodityType
        {
            get;
            set;
        }
    }
}
