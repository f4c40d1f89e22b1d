/*
 * Declares four enums for payment state, payment channel, payment method and pay type, each member
 * with an explicit integer value.
 */
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 支付状态
    /// </summary>
    public enum PayStateEnum
    {
        /// <summary>
        /// State values are not contiguous (0, 1, 5, 6, 8, 11), so a stored state maps to a member
        /// only if it is one of these exact numbers.
        /// </summary>
        待付款 = 0,
        已付款 = 1,
        已退款 = 5,
        交易关闭 = 6,
        退款中 = 8,
        退款成功 = 11
    }

    /// <summary>
    /// 支付渠道类型
    /// </summary>
    public enum PaymentChannelTypeEnum
    {
        客无忧    = 1005,
        银联支付  = 1007,
        建设银行  = 1009,
        工商银行  = 1011,
        嗨客      = 1012,
    }

    /// <summary>
    /// 支付方式类型
    /// </summary>
    public enum PaymentTypeEnum
    {
        /// <summary>
        /// Codes run 1000 to 1040 in steps of ten for the first five members and 2010 to 2040 for
        /// the last four.
        /// </summary>
        现金    = 1000,
        微信    = 1010,
        支付宝  = 1020,
        银行卡  = 1030,
        云闪付  = 1040,
        企业会员 = 2010,
        电子优惠券 = 2020,
        大巴优惠券 = 2030,
        团购餐券	= 2040,
    }

    public enum PayTypeEnum
    {
        /// <summary>
        /// These are small values 1 to 3, unlike the four-digit codes of PaymentTypeEnum, so a
        /// value from one enum cannot be cast into the other.
        /// </summary>
        微信	= 1,
        支付宝	= 2,
        花呗分期	= 3
    }
}
