using System.Collections.Generic;

namespace AlsaRen.Common.Model.WeChatMall
{
    /// <summary>
    /// 订单商品明细
    /// </summary>
    public class OrderDetailModel
    {
        /// <summary>
        /// 供应商
        /// </summary>
        public string SupplierName { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string GoodsName { get; set; }
        /// <summary>
        /// 商品条码
        /// </summary>
        public string GoodsBarcode { get; set; }
        /// <summary>
        /// 商品单位
        /// </summary>
        public string GoodsUnit { get; set; }
        /// <summary>
        /// 商品规格
        /// </summary>
        public string GoodsRule { get; set; }
        /// <summary>
        /// 商品数量
        /// </summary>
        public decimal OrderCount { get; set; }
        /// <summary>
        /// 商品单价
        /// </summary>
        public decimal AveragePrice { get; set; }
        /// <summary>
        /// 商品金额
        /// </summary>
        public decimal? OrderAmount { get; set; }
        /// <summary>
        /// 使用积分
        /// </summary>
        public decimal? ConsumePoint { get; set; }
        /// <summary>
        /// 发货状态
        /// </summary>
        public int DeliverState { get; set; }
    }

    /// <summary>
    /// 订单详情模型
    /// </summary>
    public class OrderModel
    {
        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderCode { get; set; }
        /// <summary>
        /// 下单人
        /// </summary>
        public string OrderPerson { get; set; }
        /// <summary>
        /// 下单人电话
        /// </summary>
        public string PhoneNumber { get; set; }
        /// <summary>
        /// 下单日期
        /// </summary>
        public string OrderDate { get; set; }
        /// <summary>
        /// 商品数量
        /// </summary>
        public int GoodsCount { get; set; }
        /// <summary>
        /// 订单数量
        /// </summary>
        public decimal OrderCount { get; set; }
        /// <summary>
        /// 订单金额
        /// </summary>
        public decimal? OrderAmount { get; set; }
        /// <summary>
        /// 积分支付金额
        /// </summary>
        public decimal? ConsumePoint { get; set; }
        /// <summary>
        /// 优惠季金额
        /// </summary>
        public decimal? DiscountAmount { get; set; }
        /// <summary>
        /// 订单状态
        /// </summary>
        public int OrderState { get; set; }
        /// <summary>
        /// 收货人
        /// </summary>
        public string ReceivePerson { get; set; }
        /// <summary>
        /// 收货人电话
        /// </summary>
        public string ReceivePersonTel { get; set; }
        /// <summary>
        /// 收货地址
        /// </summary>
        public string ReceiveAddress { get; set; }
        /// <summary>
        /// 门牌
        /// </summary>
        public string ReceiveDoorPlate { get; set; }
        /// <summary>
        /// 支付方式
        /// </summary>
        public string PayMethod { get; set; }
        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal? PayAmount { get; set; }
        /// <summary>
        /// 支付日期
        /// </summary>
        public string PayDate { get; set; }
        /// <summary>
        /// 支付状态
        /// </summary>
        public int PayState { get; set; }
        /// <summary>
        /// 微信签名的APPId
        /// </summary>
        public string WechatAppSignAppId { get; set; }
        /// <summary>
        /// 商品详情
        /// </summary>
        public List<OrderDetailModel> DetailList { get; set; }
    }
}
