using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Codes and their display text are paired fields, such as OrderState and OrderStateText.
    /// Nothing here keeps each pair in sync.
    /// </summary>
    public class SalebillInfo
    {
        /// <summary>
        /// 销售门店
        /// </summary>
        public string ShopName { get; set; }
        /// <summary>
        /// 主键
        /// </summary>
        public int? OrderId { get; set; }
        /// <summary>
        /// 订单编码
        /// </summary>
        public string OrderCode { get; set; }
        /// <summary>
        /// 订单状态
        /// </summary>
        public string OrderState { get; set; }
        /// <summary>
        /// 订单状态文本
        /// </summary>
        public string OrderStateText { get; set; }
        /// <summary>
        /// 指送方式
        /// </summary>
        public string TakeType { get; set; }
        /// <summary>
        /// 指送方式文本
        /// </summary>
        public string TakeTypeText { get; set; }
        /// <summary>
        /// 订单日期
        /// </summary>
        public string OrderDate { get; set; }
        /// <summary>
        /// 预约联系人
        /// </summary>
        public string OrderPeople { get; set; }
        /// <summary>
        /// 预约日期
        /// </summary>
        public string AppointmentDate { get; set; }
        /// <summary>
        /// 预约联系电话
        /// </summary>
        public string AppointmentTel { get; set; }
        /// <summary>
        /// 订单总价格
        /// </summary>
        public double? TotalPrice { get; set; }
        /// <summary>
        /// 订单支付方式
        /// </summary>
        public int? PayMothed { get; set; }
        /// <summary>
        /// 订单支付方式文本
        /// </summary>
        public string PayMothedText { get; set; }
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string CouponName { get; set; }
        /// <summary>
        /// 优惠券类型
        /// </summary>
        public int CouponType { get; set; }
        /// <summary>
        /// 优惠券类型文本
        /// </summary>
        public string CouponTypeText { get; set; }
        /// <summary>
        /// 优惠券价格
        /// </summary>
        public double? CouponAmount { get; set; }
        /// <summary>
        /// 销售订单商品列表
        /// </summary>
        public List<OrderGoods> OrderGoodsList { get; set; }
    }
}
