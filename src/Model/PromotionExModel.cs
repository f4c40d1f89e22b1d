using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 促销信息类
    /// </summary>
    public class PromotionExModel
    {
        /// <summary>
        /// 活动编号
        /// </summary>
        public int Promotion_ID { get; set; }
        /// <summary>
        /// 活动类别 1.第二件减价 2.满额减优惠	3.第N件折扣 4.第N件打折 5.买一送一	6.满额金额打折	7.满额件数打折 8.包装优惠 9.绑定优惠 10.第N件金额减价  11.套餐优惠 12.整单金额减价  13.整单件数折扣  14.整单件数减价 15.换购优惠 16.周期促销 17.计量促销 18.限量促销 19.循环限量促销
        /// </summary>
        public int Promotion_Type { get; set; }
        /// <summary>
        /// 活动名称
        /// </summary>
        public string Promotion_Name { get; set; }
        /// <summary>
        /// 小票前缀
        /// </summary>
        public string Ticket_Prefix { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? Promotion_StartDate { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? Promotion_EndDate { get; set; }
        /// <summary>
        /// 主商品编码
        /// </summary>
        public string Commodity_Main { get; set; }
        /// <summary>
        /// 辅助商品编码
        /// </summary>
        public string Commodity_Auxiliary { get; set; }
        /// <summary>
        /// 主商品数量
        /// </summary>
        public string Commodity_MainAmount { get; set; }
        /// <summary>
        /// 辅助商品数量
        /// </summary>
        public string Commodity_AuxiliaryAmount { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public int Promotion_State { get; set; }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime? Operate_Date { get; set; }
        /// <summary>
        /// 促销方案备注说明
        /// </summary> 
        public string Promotion_Explain { get; set; }
    }
}
