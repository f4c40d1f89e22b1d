using System.Collections.Generic;

namespace AlsaRen.Common.Model.Finance
{
    public class BUDGETModel
    {
        /// <summary>
        /// 月
        /// </summary>
        public int month { get; set; }
        /// <summary>
        /// 本月收入
        /// </summary>
        public string thisMonthInCome { get; set; }
        /// <summary>
        /// 本月支出
        /// </summary>
        public string thisMonthExpend { get;  set; }
        /// <summary>
        /// 本年收入
        /// </summary>
        public string inComeThisYear { get; set; }
        /// <summary>
        /// 本年支出
        /// </summary>
        public string expenditureThisYear { get; set; }
        /// <summary>
        /// 本年收入
        /// </summary>
        public string inComeYear { get; set; }
        /// <summary>
        /// 本年支出
        /// </summary>
        public string costYear { get; set; }
        /// <summary>
        /// 利润率
        /// </summary>
        public string profitRate { get; set; }
        /// <summary>
        /// 本年至今利润
        /// </summary>
        public string profitThisYear { get; set; }
        /// <summary>
        /// 本年预算利润
        /// </summary>
        public string profitBudgetThisYear { get; set; }
        /// <summary>
        /// 利润成本率同比增长
        /// </summary>
        public string profitYOY { get; set; }
        /// <summary>
        /// 本年至本月本年实际投资收益率
        /// </summary>
        public string thisYearNetProfit { get; set; }
        /// <summary>
        /// 本年至本月本年预算投资收益率
        /// </summary>
        public string thisYearNetProfitBudget { get; set; }
        /// <summary>
        /// 本年净利润成功率
        /// </summary>
        public string thisYearNetProfitSuccess { get; set; }
        /// <summary>
        /// 本年收入成功率
        /// </summary>
        public string thisYearInComeRate { get; set; }
        /// <summary>
        /// 本年收入汇总
        /// </summary>
        public string inComeThisYearAll { get; set; }
        /// <summary>
        /// 本年成本比率
        /// </summary>
        public string thisYearCostRatio { get; set; }
        /// <summary>
        /// 本年收入预算
        /// </summary>
        public string thisYearInComeBudget { get; set; }
        /// <summary>
        /// 本年收入同比
        /// </summary>
        public string thisYearInComeYOY { get; set; }
        /// <summary>
        /// 收入成功率明细
        /// </summary>
        public List<BUDGETdetailModel> inComeList { get; set; }
        /// <summary>
        /// 支出成功率
        /// </summary>
        public string expenditureRatio { get; set; }
        /// <summary>
        /// 本年支出汇总
        /// </summary>
        public string expenditureThisYearALL { get; set; }
        /// <summary>
        /// 本年支出预算
        /// </summary>
        public string expenditureThisYearBudget { get; set; }
        /// <summary>
        /// 成功率支出明细
        /// </summary>
        public List<BUDGETdetailModel> outList { get; set; }

    }

    /// <summary>
    /// Every figure here is a string, so formatting happens before this model is filled and nothing
    /// downstream does arithmetic on it.
    /// </summary>
    public class BUDGETdetailModel
    {
       //收入或支出名称
        public string name { get; set; }
        //成功率
        public string rate { get; set; }
        //本年至今实际
        public string thisYear { get; set; }
        //本月执行
        public string thisMonth { get; set; }
        //本年预算
        public string thisYearBudget { get; set; }
        //本年同比
        public string thisYearYOY { get; set; }
    }
}
