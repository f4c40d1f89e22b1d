namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 预审异常报表
    /// </summary>
    public class YsabnormalityReportModel
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 五行码
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 片区类型
        /// </summary>
        public string SpregiontypeName { get; set; }

        /// <summary>
        /// 营服ID
        /// </summary>
        public decimal? ServerpartId { get; set; }

        /// <summary>
        /// 营服名称
        /// </summary>
        public string ServerpartName { get; set; }

        /// <summary>
        /// 门店ID
        /// </summary>
        public string ShopId { get; set; }

        /// <summary>
        /// 门店名称
        /// </summary>
        public string ShopName { get; set; }

        /// <summary>
        /// 漏审C笔数/受理总笔数
        /// </summary>
        public decimal? EXCEPTIONTYPE { get; set; }

        /// <summary>
        /// 漏审B笔数/受理总笔数
        /// </summary>
        public decimal? EXCEPTIONTYPE_B { get; set; }

        /// <summary>
        /// 改券复机未审批笔数
        /// </summary>
        public decimal? EXCEPTIONTYPE_C { get; set; }

        /// <summary>
        /// 改套复机未审批笔数
        /// </summary>
        public decimal? EXCEPTIONTYPE_Z { get; set; }

        /// <summary>
        /// 低价购机未开发票审批
        /// </summary>
        public decimal? EXCEPTIONTYPE_F { get; set; }

        /// <summary>
        /// 批发商入网未开发票
        /// </summary>
        public decimal? EXCEPTIONTYPE_G { get; set; }

        /// <summary>
        /// 终端老客户未带回机
        /// </summary>
        public decimal? EXCEPTIONTYPE_L { get; set; }

        /// <summary>
        /// 批发商新装为宽带单
        /// </summary>
        public decimal? EXCEPTIONTYPE_M { get; set; }

        /// <summary>
        /// 批发商入网至宽带单
        /// </summary>
        public decimal? EXCEPTIONTYPE_R { get; set; }

        /// <summary>
        /// 漏审异常合计
        /// </summary>
        public decimal? TotalMust { get; set; }

        /// <summary>
        /// 超过最高上限杂费
        /// </summary>
        public decimal? EXCEPTIONTYPE_A { get; set; }

        /// <summary>
        /// 宽带套餐下架
        /// </summary>
        public decimal? EXCEPTIONTYPE_H { get; set; }

        /// <summary>
        /// 职工靓号优惠过大
        /// </summary>
        public decimal? EXCEPTIONTYPE_I { get; set; }

        /// <summary>
        /// 单笔到账金额过大
        /// </summary>
        public decimal? EXCEPTIONTYPE_J { get; set; }

        /// <summary>
        /// 职工充值金额过大
        /// </summary>
        public decimal? EXCEPTIONTYPE_N { get; set; }

        /// <summary>
        /// 固移代办业务免填申请书
        /// </summary>
        public decimal? EXCEPTIONTYPE_O { get; set; }

        /// <summary>
        /// 动态密码登记与接收不符
        /// </summary>
        public decimal? EXCEPTIONTYPE_P { get; set; }

        /// <summary>
        /// 批发商3周年流向统计偏低
        /// </summary>
        public decimal? EXCEPTIONTYPE_Q { get; set; }

        /// <summary>
        /// 可能漏审合计
        /// </summary>
        public decimal? TotalMay { get; set; }

        /// <summary>
        /// Every property starts null. By their summaries, EXCEPTIONTYPE and EXCEPTIONTYPE_B hold
        /// ratios over total accepted transactions, while the other EXCEPTIONTYPE_ fields hold
        /// counts, so they do not add as like units.
        /// </summary>
        public YsabnormalityReportModel()
        {

        }
    }
}
