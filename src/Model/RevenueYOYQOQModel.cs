using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 收入同比查询
    /// </summary>
    public class RevenueYOYQOQModel
    {
        /// <summary>
        /// 大区ID
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 大区名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 大区中文名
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
        public string SHOPID { get; set; }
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
        /// CP:CASHPAY
        /// 本月收入
        /// </summary>
        public System.Nullable<decimal> CASHPAY_CURR { get; set; }
        /// <summary>
        /// 累收（月）
        /// </summary>
        public System.Nullable<decimal> CASHPAY_MONTH { get; set; }
        /// <summary>
        /// 累收（年）
        /// </summary>
        public System.Nullable<decimal> CASHPAY_YEAR { get; set; }
        /// <summary>
        /// 同比（月）
        /// </summary>
        public System.Nullable<decimal> MOM_YEARASHPAY_MONTH { get; set; }
        /// <summary>
        /// 同比（年）
        /// </summary>
        public System.Nullable<decimal> MOM_YEARASHPAY_YEAR { get; set; }
        /// <summary>
        /// TC:TATOTALCOUNT
        /// 本月收入
        /// </summary>
        public System.Nullable<decimal> TOTALCOUNT_CURR { get; set; }
        /// <summary>
        /// 累收（月）
        /// </summary>
        public System.Nullable<decimal> TOTALCOUNT_MONTH { get; set; }
        /// <summary>
        /// 累收（年）
        /// </summary>
        public System.Nullable<decimal> TOTALCOUNT_YEAR { get; set; }
        /// <summary>
        /// 同比（月）
        /// </summary>
        public System.Nullable<decimal> MOM_TOTALCOUNT_MONTH { get; set; }
        /// <summary>
        /// 同比（年）
        /// </summary>
        public System.Nullable<decimal> MOM_TOTALCOUNT_YEAR { get; set; }
        /// <summary>
        /// 本月收入
        /// </summary>
        public System.Nullable<decimal> TICKETCOUNT_CURR { get; set; }
        /// <summary>
        /// 累收（月）
        /// </summary>
        public System.Nullable<decimal> TICKETCOUNT_MONTH { get; set; }
        /// <summary>
        /// 累收（年）
        /// </summary>
        public System.Nullable<decimal> TICKETCOUNT_YEAR { get; set; }
        /// <summary>
        /// 同比（月）
        /// </summary>
        public System.Nullable<decimal> MOM_TICKETCOUNT_MONTH { get; set; }
        /// <summary>
        /// 同比（年）
        /// </summary>
        public System.Nullable<decimal> MOM_TICKETCOUNT_YEAR { get; set; }
    }
}
