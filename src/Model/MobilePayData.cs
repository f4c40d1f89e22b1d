/*
 * Holds one payment record as settable properties: trade fields in snake case, then bank and
 * royalty amounts, with no logic or cross-checks between any of them.
 */
namespace AlsaRen.Common.Model
{
    public class MobilePayData
    {
        public string busi_id { get; set; }
        public string province_code { get; set; }
        public string serverpart_name { get; set; }
        public int serverpartshop_id { get; set; }
        public string serverpartshop_name { get; set; }
        public int channel_type { get; set; }
        public string pay_method { get; set; }
        public string out_trade_no { get; set; }
        public string trade_no { get; set; }
        public string begin_time { get; set; }
        /// <summary>
        /// The fee amounts are nullable decimals, so a missing value stays null instead of zero,
        /// and callers summing them must handle null.
        /// </summary>
        public decimal? total_fee { get; set; }
        public decimal? rate { get; set; }
        public decimal? fee { get; set; }
        public decimal? amount { get; set; }
        /// <summary>
        /// state is a non-nullable int and defaults to 0 when never set; state_name is held
        /// separately and is not derived from it.
        /// </summary>
        public int state { get; set; }
        public string state_name { get; set; }
        public int? operators { get; set; }
        public string operators_name { get; set; }

        public string Bank_Name { get; set; }

        public string Bank_Account { get; set; }

        /// <summary>
        /// 特许权利用率
        /// </summary>
        public decimal Royalty_Rate { get; set; }

        /// <summary>
        /// 特许权利使用费
        /// </summary>
        public decimal Royalty_Price { get; set; }
        /// <summary>
        /// 扣减特许权使用费后特许权利使用率
        /// </summary>
        public decimal Mch_Royalty_Rate { get; set; }
        /// <summary>
        /// 扣减特许权使用费后特许权利使用费
        /// </summary>
        public decimal Mch_Royalty_Price { get; set; }
    }
}
