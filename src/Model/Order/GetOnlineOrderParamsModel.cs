namespace AlsaRen.Common.Model.Order
{
    /// <summary>
    /// 同步订单实体
    /// </summary>
    public class GetOnlineOrderParamsModel
    {
        /// <summary>
        /// 省编号
        /// </summary>
        public string provinceCode { get; set; }

        /// <summary>
        /// 用户openId
        /// </summary>
        public string openid { get; set; }

        /// <summary>
        /// 订单主体
        /// </summary>
        public LorsaliaOrder data { get; set; }

        /// <summary>
        /// 时间戳
        /// </summary>
        public string timestamp { get; set; }

        /// <summary>
        /// 签名随机码
        /// </summary>
        public string nonce_str { get; set; }

        /// <summary>
        /// 签名
        /// </summary>
        public string sign { get; set; }



    }

    /// <summary>
    /// 快蚁订单类
    /// </summary>
    public class LorsaliaOrder
    {
        /// <summary>
        ///订单id
        /// </summary>
       public string no { get; set; }
        
        /// <summary>
        ///完成时间 
        /// </summary>
        public string finish_time { get; set; }
        /// <summary>
        ///门店id
        /// </summary>
        public string shop_no { get; set; }
        /// <summary>
        ///商品清单 
        /// </summary>
       public Prolist[] prolist { get; set; }
        /// <summary>
        /// 支付清单
        /// </summary>
       public Paylist[] paylist { get; set; }

       
    }

    /// <summary>
    /// 商品明细
    /// </summary>
    public class Prolist
    {
        /// <summary>
        /// 货号
        /// </summary>
        public string bar_code { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 价格
        /// </summary>
        public decimal price { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public decimal num { get; set; }
    }

    /// <summary>
    /// 支付方式
    /// </summary>
    public class Paylist
    {
        /// <summary>
        /// 支付方式名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 支付方式金额
        /// </summary>
        public decimal price { get; set; }
        /// <summary>
        /// 支付号
        /// </summary>
        public string pay_no { get; set; }

    }
}
