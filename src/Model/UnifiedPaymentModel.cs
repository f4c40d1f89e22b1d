using System.Runtime.Serialization;
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Order part of a unified payment request. Every member, amounts and dates included, is a
    /// string, so this type does no numeric or date parsing, and any format rule is up to the code
    /// that fills it. No Name is given, so each DataMember is serialized under its exact property
    /// name. Renaming a property, even only its case as with orderTimeoutDate, changes the
    /// contract, and the other side then stops filling that member.
    /// </summary>
    [DataContract]
    public class UnifiedPaymentOrderModel
    {
        /// <summary>
        /// 终端编号
        /// </summary>
        [DataMember]
        public string TerminalNo { get; set; }
        /// <summary>
        /// 商户系统交易订单号
        /// </summary>
        [DataMember]
        public string OrderNo { get; set; }
        /// <summary>
        /// 订单失效时间
        /// </summary>
        [DataMember]
        public string ExpiredDate { get; set; }
        /// <summary>
        /// 订单金额
        /// </summary>
        [DataMember]
        public string OrderAmount { get; set; }
        /// <summary>
        /// 补贴金额
        /// </summary>
        [DataMember]
        public string SubsidyAmount { get; set; }
        /// <summary>
        /// 手续费
        /// </summary>
        [DataMember]
        public string Fee { get; set; }
        /// <summary>
        /// 结算账户编号
        /// </summary>
        [DataMember]
        public string AccountNo { get; set; }
        /// <summary>
        /// 用户标示
        /// </summary>
        [DataMember]
        public string OpenID { get; set; }
        /// <summary>
        /// 货币符号
        /// </summary>
        [DataMember]
        public string CurrencyCode { get; set; }
        /// <summary>
        /// 收货地址
        /// </summary>
        [DataMember]
        public string ReceiverAddress { get; set; }
        /// <summary>
        /// 分期标识： 0：非分期交易 1：分期交易
        /// </summary>
        [DataMember]
        public string InstallmentMark { get; set; }
        /// <summary>
        /// 分期代码
        /// </summary>
        [DataMember]
        public string InstallmentCode { get; set; }
        /// <summary>
        /// 分期期数
        /// </summary>
        [DataMember]
        public string InstallmentNum { get; set; }
        /// <summary>
        /// 用户IP
        /// </summary>
        [DataMember]
        public string BuyIP { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string OrderDesc { get; set; }
        /// <summary>
        /// 订单交易日期 yyyyMMDD
        /// </summary>
        [DataMember]
        public string OrderDate { get; set; }
        /// <summary>
        /// 订单交易时间 hhmmss
        /// </summary>
        [DataMember]
        public string OrderTime { get; set; }
        /// <summary>
        /// 订单超时时间 订单日期+过期时间 yyyyMMddhhmmss
        /// </summary>
        [DataMember]
        public string orderTimeoutDate { get; set; }
        /// <summary>
        /// 信用卡支付限制参数  0:不限制 1:借记卡 2:不是借记卡 3:不限制信用卡 4:信用卡  
        /// </summary>
        [DataMember]
        public string LimitPay { get; set; }
        /// <summary>
        /// 默认支付方式
        /// </summary>
        [DataMember]
        public string PayTypeID { get; set; }
    }

    /// <summary>
    /// 统一下单请求参数实体
    /// </summary>
    [DataContract]
    public class UnifiedPaymentParamsModel
    {
        /// <summary>
        /// 订单信息
        /// </summary>
        [DataMember]
        public UnifiedPaymentOrderModel UnifiedPaymentOrder { get; set; }
        /// <summary>
        /// 订单明细
        /// </summary>
        [DataMember]
        public List<MerchantPayOrderDetailModel> MerchantPayOrderDetailList { get; set; }
        /// <summary>
        /// 支付参数
        /// </summary>
        [DataMember]
        public UnifiedPaymentRequestModel UnifiedPaymentRequest { get; set; }
    }
    /// <summary>
    /// Payment parameters. PaymentType is a two-character code: in the list below, codes starting
    /// with 0 are WeChat channels and codes starting with 1 are Alipay channels, so 04 and 14 are
    /// the two H5 types. Flags such as IsBreakAccount, NotifyType and MerModelFlag are also
    /// strings, so compare them against string codes like "0" and "1", not numbers.
    /// </summary>
    [DataContract]
    public class UnifiedPaymentRequestModel
    {
        /// <summary>
        /// 支付类型：
        ///  00:微信公众号支付
        ///  01:微信扫码支付
        ///  02:微信刷卡支付
        ///  03:微信APP支付
        ///  04:微信H5支付
        ///  05:微信小程序支付
        ///  10:支付宝扫码支付
        ///  11:支付宝条码支付
        ///  12:支付宝生活号支付
        ///  13:支付宝APP支付
        ///  14:支付宝H5支付
        /// </summary>
        [DataMember]
        public string PaymentType { get; set; }

        /// <summary>
        /// 支付方式：销售渠道 01：银商聚合(CSB) 02：直联
        /// </summary>
        [DataMember]
        public string PaymentLinkType { get; set; }

        /// <summary>
        /// 商户备注
        /// </summary>
        [DataMember]
        public string MerchantRemarks { get; set; }

        /// <summary>
        /// 拆账标识: 0:否 1:是
        /// </summary>
        [DataMember]
        public string IsBreakAccount { get; set; }

        /// <summary>
        /// 分账模板（必填，同时也支持指定是，不再拆账）
        /// </summary>
        [DataMember]
        public string SplitAccTemplate { get; set; }

        /// <summary>
        /// 0:网关 1:后台
        /// </summary>
        [DataMember]
        public string NotifyType { get; set; }

        /// <summary>
        /// Held only as a string; nothing in this type checks that it is a well-formed address or
        /// that it agrees with NotifyType.
        /// </summary>
        [DataMember]
        public string ResultNotifyURL { get; set; }

        /// <summary>
        /// 商户入驻标识，1表示标准商户，2表示特约商户
        /// </summary>
        [DataMember]
        public string MerModelFlag { get; set; }
        [DataMember]
        public string SubMerchantID { get; set; }
        /// <summary>
        /// 网关支付商品类型
        /// </summary>
        [DataMember]
        public string CommodityType { get; set; }
        /// <summary>
        /// H5场景信息
        /// </summary>
        [DataMember]
        public H5SceneInfoModel H5sceneInfo { get; set; }

        /// <summary>
        /// This list has no initializer, and DataContractSerializer runs no constructors or
        /// initializers when it deserializes. So this list, like MerchantPayOrderDetailList and
        /// H5sceneInfo, is null whenever the member is missing from the payload; check for null
        /// before iterating. It travels beside the SplitAccTemplate string, and the two are
        /// serialized independently.
        /// </summary>
        [DataMember]
        public List<SplitAccTemplateModel> SplitAccTemplateModelList { get; set; }


    }
    /// <summary>
    /// H5场景信息
    /// </summary>
    [DataContract]
    public class H5SceneInfoModel
    {
        /// <summary>
        /// 场景类型
        /// </summary>
        [DataMember]
        public string H5SceneType { get; set; }
        /// <summary>
        /// 场景地址
        /// </summary>
        [DataMember]
        public string H5SceneUrl { get; set; }
        /// <summary>
        /// 场景名称
        /// </summary>
        [DataMember]
        public string H5SceneName { get; set; }
    }
    /// <summary>
    /// 统一下单返回
    /// </summary>
    [DataContract]
    public class UnifiedPaymentReturnModel
    {
        /// <summary>
        /// 消息码：0成功 1失败
        /// </summary>
        [DataMember]
        public string ReturnCode { get; set; }
        /// <summary>
        /// 消息
        /// </summary>
        [DataMember]
        public string ErrorMessage { get; set; }
        /// <summary>
        /// 商户号 
        /// </summary>
        [DataMember]
        public string MerchantID { get; set; }
        /// <summary>
        /// 交易类型
        /// </summary>
        [DataMember]
        public string TrxType { get; set; }
        /// <summary>
        /// 商户系统交易订单号
        /// </summary>
        [DataMember]
        public string OrderNo { get; set; }
        /// <summary>
        /// 订单总金额
        /// </summary>
        [DataMember]
        public string OrderAmount { get; set; }
        /// <summary>
        /// 二维码链接
        /// </summary>
        [DataMember]
        public string QRURL { get; set; }
        /// <summary>
        /// H5支付URL串
        /// </summary>
        [DataMember]
        public string PaymentURL { get; set; }
        /// <summary>
        /// 主机日期
        /// </summary>
        [DataMember]
        public string HostDate { get; set; }
        /// <summary>
        /// 主机时间
        /// </summary>
        [DataMember]
        public string HostTime { get; set; }
        /// <summary>
        /// 微信预下单号
        /// </summary>
        [DataMember]
        public string PrePayID { get; set; }
        /// <summary>
        /// 微信预下单订单号
        /// </summary>
        [DataMember]
        public string ThirdOrderNo { get; set; }
        /// <summary>
        /// app调用参数
        /// </summary>
        [DataMember]
        public APPInfoModel appReturnInfo { get; set; }
        /// <summary>
        /// 微信刷卡时，生成支付成功反馈参数数据
        /// </summary>
        [DataMember]
        public JSAPIInfoModel jsApiReturnInfo { get; set; }
    }
    /// <summary>
    /// 微信app调用需要的参数
    /// </summary>
    [DataContract]
    public class APPInfoModel
    {
        /// <summary>
        /// 申请到的App ID
        /// </summary>
        [DataMember]
        public string appid { get; set; }
        /// <summary>
        /// 商户微信号
        /// </summary>
        [DataMember]
        public string partnerid { get; set; }
        /// <summary>
        /// 微信预支付ID
        /// </summary>
        [DataMember]
        public string prepayid { get; set; }
        /// <summary>
        /// 时间戳 
        /// </summary>
        [DataMember]
        public string timestamp { get; set; }
        /// <summary>
        /// 随机字符串,将package 里需要的参数（除AppID 外）通过字典排序组成的字符串
        /// </summary>
        [DataMember]
        public string noncestr { get; set; }
        /// <summary>
        /// Package 暂固定，由“Sign=WXPay”字符串组成
        /// </summary>
        [DataMember]
        public string package { get; set; }
        /// <summary>
        /// 签名值
        /// </summary>
        [DataMember]
        public string sign { get; set; }

    }
    /// <summary>
    /// 微信刷卡时，生成发起支付的参数，以及支付反馈参数
    /// </summary>
    [DataContract]
    public class JSAPIInfoModel
    {
        /// <summary>
        /// 应用ID
        /// </summary>
        [DataMember]
        public string appid { get; set; }
        /// <summary>
        /// 支付签名时间戳
        /// </summary>
        [DataMember]
        public string timestamp { get; set; }
        /// <summary>
        /// 支付签名随机串，不长于32 位
        /// </summary>
        [DataMember]
        public string noncestr { get; set; }
        /// <summary>
        /// 统一下单接口返回的prepay_id 参数值
        /// </summary>
        [DataMember]
        public string package { get; set; }
        /// <summary>
        ///签名方式
        /// </summary>
        [DataMember]
        public string signType { get; set; }
        /// <summary>
        /// 签名
        /// </summary>
        [DataMember]
        public string paySign { get; set; }
    }
}
