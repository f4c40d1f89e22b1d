namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Plain values with no checks. The decimal amounts default to 0 rather than null, so an unset
    /// amount cannot be told from a real zero. DiffMoney and AccountMoney are stored, not computed
    /// from account_amount, so the caller sets the difference.
    /// </summary>
    public class TradeStatisticsData
    {
        /// <summary>
        /// 服务处ID
        /// 
        /// </summary>
        public string busi_id { get; set; }

        public string province_code { get; set; }


        /// <summary>
        /// 服务处ID
        /// 
        /// </summary>
        public string serverpart_id { get; set; }



        /// <summary>
        /// 服务处名称
        /// 
        /// </summary>
        public string serverpart_name { get; set; }

        /// <summary>
        /// 服务处网点ID
        /// 
        /// </summary>
        public string serverpartshop_id { get; set; }

        /// <summary>
        /// 服务处网点名称
        /// 
        /// </summary>
        public string serverpartshop_name { get; set; }

        /// <summary>
        /// 年月日期
        /// </summary>

        public string date { get; set; }

        /// <summary>
        /// 交易数量
        /// </summary>

        public int num { get; set; }

        /// <summary>
        /// 交易金额
        /// </summary>

        public decimal amount { get; set; }

        /// <summary>
        /// 费率
        /// </summary>

        public decimal fee { get; set; }

        /// <summary>
        /// 入账金额
        /// </summary>

        public decimal account_amount { get; set; }

        /// <summary>
        /// 操作员
        /// </summary>

        public int operators { get; set; }

        /// <summary>
        /// 操作员名称
        /// </summary>

        public string operators_name { get; set; }

        /// <summary>
        /// 财务入账金额
        /// </summary>
        public decimal AccountMoney { get; set; }


        /// <summary>
        /// 差额
        /// </summary>
        public decimal DiffMoney { get; set; }

        /// <summary>
        /// 财务主体日期
        /// </summary>
        public string AccountDate { get; set; }
    }
}
