using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 状态反馈Model
    /// </summary>
   public class StateFeedBackModel
    {
        /// <summary>
        /// 连接时间
        /// </summary>
       public DateTime Connect_Date { get; set; }
        /// <summary>
        /// 景区编码
        /// </summary>
       public string Serverpart_Code { get; set; }
        /// <summary>
        /// 景区名称
        /// </summary>
       public string Serverpart_Name { get; set; }
        /// <summary>
        /// 店铺编码
        /// </summary>
       public string ServerpartShop_Code { get; set; }
        /// <summary>
        /// 店铺名称
        /// </summary>
       public string ServerpartShop_Name { get; set; }
        /// <summary>
        /// 机器编码
        /// </summary>
       public string MachineCode { get; set; }
        /// <summary>
        /// 机器MAC地址
        /// </summary>
       public string Machine_MacAddress { get; set; }
        /// <summary>
        /// 连接IP
        /// </summary>
       public string Connect_IP { get; set; }
        /// <summary>
        /// 当前销售额
        /// </summary>
       public decimal Current_SellAmount { get; set; }
        /// <summary>
        /// 当前销售次数
        /// </summary>
       public decimal Current_SellCount { get; set; }
        /// <summary>
        /// 当前门票数量
        /// </summary>
       public decimal Current_TicketCount { get; set; }
        /// <summary>
        /// 当前促销数量
        /// </summary>
       public decimal Current_GoodsCount { get; set; }
        /// <summary>
        /// 当前现金销售额
        /// </summary>
       public decimal Current_Cash { get; set; }
        /// <summary>
        /// 当前二维码支付销售额
        /// </summary>
       public decimal Current_MobilePayment { get; set; }
        /// <summary>
        /// 当前操作员
        /// </summary>
       public string Current_Person { get; set; }
        /// <summary>
        /// 销售内容
        /// </summary>
       public string Sell_Content { get; set; }
        /// <summary>
        /// 版本号
        /// </summary>
       public string Version_Num { get; set; }
        /// <summary>
        /// 外设机器标识
        /// </summary>
       public string UniqueCode { get; set; }
        /// <summary>
        /// 过闸子设备数
        /// </summary>
       public decimal? PassCommCount { get; set; }
    }

    /// <summary>
    /// 状态反馈ConnectModel
    /// </summary>
    public class ConnectStateModel
    {
        /// <summary>
        /// 连接时间
        /// </summary>
        public string Connect_Date { get; set; }
        /// <summary>
        /// 当前销售额
        /// </summary>
        public decimal Current_Amount { get; set; }
        /// <summary>
        /// 当前门票数量
        /// </summary>
        public decimal CurrentTicket_Count { get; set; }
        /// <summary>
        /// 客户端IP
        /// </summary>
        public string Machine_IP { get; set; }
        /// <summary>
        /// 版本号
        /// </summary>
        public string Version_Num { get; set; }
    }
}
