using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 收入同比查询
    /// </summary>
    public class RevenueQOQModel
    {
        /// <summary>
        /// 大区Id
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 大区名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 大区名称
        /// </summary>
        public string SPREGIONTYPE_NAME { get; set; }
        /// <summary>
        /// 服务部ID
        /// </summary>
        public System.Nullable<decimal> SERVERPART_ID { get; set; }
        /// <summary>
        /// 服务部名称
        /// </summary>
        public string SERVERPART_NAME { get; set; }
        /// <summary>
        /// 门店ID
        /// </summary>
        public string SERVERPARTSHOP_ID { get; set; }
        /// <summary>
        /// 门店名称
        /// </summary>
        public string SHOPNAME { get; set; }
        /// <summary>
        /// 服务商ID
        /// </summary>
        public System.Nullable<decimal> MERCHANTS_ID { get; set; }
        /// <summary>
        /// 服务商名称
        /// </summary>
        public string MERCHANTS_NAME { get; set; }
        /// <summary>
        /// 店数
        /// </summary>
        public System.Nullable<decimal> ShopCount { get; set; }
        /// <summary>
        /// 业态
        /// </summary>
        public System.Nullable<decimal> BUSINESS_TYPE { get; set; }
        /// <summary>
        /// 行业
        /// </summary>
        public System.Nullable<decimal> ShopTrade { get; set; }
        /// <summary>
        /// 本月总收入
        /// </summary>
        public System.Nullable<decimal> CASHPAY_TotalA { get; set; }
        /// <summary>
        /// 累收（月）总收入
        /// </summary>
        public System.Nullable<decimal> CASHPAY_TotalB { get; set; }
        /// <summary>
        /// 环比（月）总收入
        /// </summary>
        public System.Nullable<decimal> MOMTOTAL { get; set; }
        /// <summary>
        /// 本月收入A
        /// </summary>
        public System.Nullable<decimal> CASHPAY_A { get; set; }
        /// <summary>
        /// 本月收入C
        /// </summary>
        public System.Nullable<decimal> CASHPAY_C { get; set; }
        /// <summary>
        /// 环比（月）A
        /// </summary>
        public System.Nullable<decimal> MOM_A { get; set; }
        /// <summary>
        /// 累收（月）收入B
        /// </summary>
        public System.Nullable<decimal> CASHPAY_B { get; set; }
        /// <summary>
        /// 累收（月）收入D
        /// </summary>
        public System.Nullable<decimal> CASHPAY_D { get; set; }
        /// <summary>
        /// 环比（月）B
        /// </summary>
        public System.Nullable<decimal> MOM_B { get; set; }
    }
}
