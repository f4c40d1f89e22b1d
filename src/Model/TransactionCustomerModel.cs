using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 成交客户
    /// </summary>
    public class TransactionCustomerModel
    {
        /// <summary>
        /// The ids come in mixed types. ServerpartId and MERCHANTS_ID are decimal?,
        /// SERVERPARTSHOP_ID is a string, and TransactionsModel keeps ServerpartID as int?, so
        /// mapping between them needs explicit conversion. Counts, amounts and averages are plain
        /// decimals that default to 0. None of them is derived here; the filling code sets them
        /// all.
        /// </summary>
        public string Id { set; get; }

        /// <summary>
        /// 客户名称
        /// </summary>
        public string Name { set; get; }

        /// <summary>
        /// 地区
        /// </summary>
        public string SpregiontypeName { set; get; }

        /// <summary>
        /// 网点编号
        /// </summary>
        public Nullable<decimal> ServerpartId { set; get; }

        /// <summary>
        /// 网点名称
        /// </summary>
        public string ServerpartName { set; get; }

        /// <summary>
        /// 网店编号
        /// </summary>
        public string SERVERPARTSHOP_ID { set; get; }

        /// <summary>
        /// 网店名称
        /// </summary>
        public string SERVERPARTSHOP_NAME { set; get; }

        /// <summary>
        /// 所属商业id
        /// </summary>
        public Nullable<decimal> MERCHANTS_ID { set; get; }

        /// <summary>
        /// 所属商业名称
        /// </summary>
        public string MERCHANTS_NAME { set; get; }

        /// <summary>
        /// 店铺数量
        /// </summary>
        public Nullable<int> ShopCount { set; get; }

        /// <summary>
        /// 业态id
        /// </summary>
        public Nullable<decimal> BusinessType { set; get; }

        /// <summary>
        /// 行业id
        /// </summary>
        public Nullable<decimal> ShopTrade { set; get; }

        /// <summary>
        /// 客单价
        /// </summary>
        public decimal TicketCount { set; get; }

        /// <summary>
        /// 交易笔数
        /// </summary>
        public decimal TotalCount { set; get; }

        /// <summary>
        /// 成交金额
        /// </summary>
        public decimal TotalSellAmount { set; get; }

        /// <summary>
        /// 年均交易笔数
        /// </summary>
        public decimal AverageCount { set; get; }

        /// <summary>
        /// 年度交易额
        /// </summary>
        public decimal AverageAmount { set; get; }

        /// <summary>
        /// 年度笔单价
        /// </summary>
        public decimal AverageCommodity { set; get; }

    }
}
