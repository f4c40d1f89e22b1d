/*
 * Wraps an API response: result holds the return code and message, while rows can sit either in
 * data.list, with paging and totals, or in the top-level list.
 */
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    public class MobilePayResult
    {
        /// <summary>
        /// API返回的结果
        /// </summary>
        public PayResult result { get; set; }

        /// <summary>
        /// Ebilling返回的结果的data
        /// </summary>
        public PayData data { get; set; }

        /// <summary>
        /// ShopBilling返回的结果
        /// </summary>
        public List<MobilePayData> list { get; set; }
    

        /// <summary>
        /// API返回的结果
        /// </summary>
        public class PayResult
        {
            public string return_code { get; set; }
            public string return_msg { get; set; }
        }

        /// <summary>
        /// 账单返回的data
        /// </summary>
        public class PayData
        {
            /// <summary>
            /// pageNum, pageSize and count are plain ints that default to 0; nothing here checks
            /// the list length against them.
            /// </summary>
            public int pageNum { get; set; }
            public int pageSize { get; set; }
            public int count { get; set; }
            /// <summary>
            /// The sums are nullable decimals, so an absent total stays null rather than 0.
            /// </summary>
            public decimal? sum_total_fee { get; set; }
            public decimal? sum_fee { get; set; }
            public decimal? sum_amount { get; set; }
            public List<MobilePayData> list { get; set; }
        }
    }
}
