namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 预审比例统计显示实体
    /// </summary>
    public class CheckAccountReportModel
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
        /// 业务种类点编号
        /// </summary>
        public decimal? TypePoint { get; set; }

        /// <summary>
        /// SQL语句统计预审笔数
        /// </summary>
        public decimal? ExauditCount { get; set; }

        /// <summary>
        /// 预审笔数/所有楼层统计笔数
        /// </summary>
        public decimal? ExauditRate { get; set; }

        /// <summary>
        /// SQL语句统计预审反馈笔数
        /// </summary>
        public decimal? FeedbackCount { get; set; }

        /// <summary>
        /// 预审反馈笔数/所有楼层统计笔数
        /// </summary>
        public decimal? FeedbackRate { get; set; }

        /// <summary>
        /// 所有楼层统计笔数（短信表和响应表数据）
        /// </summary>
        public decimal? TypeCount { get; set; }

        /// <summary>
        /// 对于响应笔数/所有楼层统计笔数
        /// </summary>
        public decimal? PricePercent { get; set; }

        /// <summary>
        /// 调高价格笔数
        /// </summary>
        public decimal? PriceMore { get; set; }

        /// <summary>
        /// 调低价格笔数
        /// </summary>
        public decimal? PriceLess { get; set; }

        /// <summary>
        /// 所有楼层统计平均天数（反映时间-业务受理时间）
        /// </summary>
        public decimal? TypeDays { get; set; }

        /// <summary>
        /// 预审响应2天以内占比（占响应总笔数）
        /// </summary>
        public decimal? DaysCpercent { get; set; }

        /// <summary>
        /// 今日受理笔数
        /// </summary>
        public decimal? TotalSellAmount { get; set; }

        /// <summary>
        /// Every property starts null, and none is derived here. Unlike the other report rows, this
        /// one has no shop fields and is keyed by service area and TypePoint. By its summary,
        /// ExauditRate is ExauditCount over TypeCount, e.g. 12 / 48 = 0.25. A TypeCount of 0 gives
        /// no ratio, and the class does not guard it.
        /// </summary>
        public CheckAccountReportModel()
        {

        }
    }
}
