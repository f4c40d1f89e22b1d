using System;
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// OrderState and PayMethod hold codes, and OrderStateText and PayMethodText hold their display
    /// text. Setting one does not update the other. TotalPrice is stored, not computed from
    /// OrderGoodsList, so it can differ from the goods.
    /// </summary>
    public class MallOrderInfo
    {
        /// <summary>
        /// 提供方名称
        /// </summary>
        public string SupplierName { get; set; }
        /// <summary>
        /// 订单Id
        /// </summary>
        public int? OrderId { get; set; }
        /// <summary>
        /// 订单编码
        /// </summary>
        public string OrderCode { get; set; }
        /// <summary>
        /// 订单状态 1.待支付 2.已支付 3.已发货 4.已退款 5.已取消
        /// </summary>
        public int? OrderState { get; set; }
        /// <summary>
        /// 订单状态解析
        /// </summary>
        public string OrderStateText { get; set; }
        /// <summary>
        /// 下单日期
        /// </summary>
        public DateTime? OrderDate { get; set; }
        /// <summary>
        /// 付款方式 1.支付宝支付 2.微信支付 3.支付宝和微信金币买
        /// </summary>
        public int? PayMethod { get; set; }
        /// <summary>
        /// 付款方式解析
        /// </summary>
        public string PayMethodText { get; set; }
        /// <summary>
        /// 收货人地址
        /// </summary>
        public string RecAddress { get; set; }
        /// <summary>
        /// 收货人门牌号
        /// </summary>
        public string RecDoorPlate { get; set; }
        /// <summary>
        /// 收获人
        /// </summary>
        public string RecPeopleName { get; set; }
        /// <summary>
        /// 收货人手机
        /// </summary>
        public string RecMobilePhone { get; set; }
        /// <summary>
        /// 总价
        /// </summary>
        public double? TotalPrice { get; set; }
        /// <summary>
        /// 订单商品列表
        /// </summary>
        public List<OrderGoods> OrderGoodsList { get; set; }
    }
}
