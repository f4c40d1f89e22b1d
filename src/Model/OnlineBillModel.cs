namespace AlsaRen.Common.Model
{
    public class OnlineBillModel
    {
        /// <summary>
        /// Both IDs are nullable, so a bill can arrive without one.
        /// </summary>
        public  int? Order_Id{ get; set; }
        public int? SubOrder_Id { get; set; }
        /// <summary>
        /// 订单类型（0，销售订单；1补贴订单）
        /// </summary>
        public int? Order_Type { get; set; }
        /// <summary>
        /// 指送类型
        /// </summary>
        public int? Take_Type { get; set; }
        /// <summary>
        /// 订单编码
        /// </summary>
        public string Order_Code { get; set; }
        /// <summary>
        /// 下单时间
        /// </summary>
        public string Order_Date { get; set; }
        /// <summary>
        /// 订单总价
        /// </summary>
        public decimal Order_Amount { get; set; }
        /// <summary>
        /// 使用积分
        /// </summary>
        public decimal Consume_Point { get; set; }
        /// <summary>
        /// 订单状态
        /// </summary>
        public decimal Order_Status { get; set; }
        public string Order_Status_Text { get; set; }
        /// <summary>
        /// 订单备注
        /// </summary>
        public string Order_Remark { get; set; }
        public string Commodity_Name { get; set; }
        /// <summary>
        /// Record_Count and Total_Count are independent decimals. Nothing checks that Record_Count
        /// is at most Total_Count.
        /// </summary>
        public decimal Record_Count { get; set; }
        public decimal Total_Count { get; set; }
        public decimal RN { get; set; }


    }
}
