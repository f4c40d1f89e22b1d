namespace AlsaRen.Common.Model
{
    public class OrderGoods
    {
        /// <summary>
        /// 订单商品名
        /// </summary>
        public string GoodsName { get; set; }
        /// <summary>
        /// 商品图片
        /// </summary>
        public string ImagePath { get; set; }
        /// <summary>
        /// 下单数量
        /// </summary>
        public int? OrderCount { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        public double? OrderPrice { get; set; }
    }
}
