/*
 * LorsaliaRoyaltyResult is a plain container of settable auto-properties: a result part with a
 * code and a message, and a paged data part whose list holds PayData rows. It carries no data
 * contract attributes and holds no logic.
 */
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    public class LorsaliaRoyaltyResult
    {
        public Result result { get; set; }
        public Data data { get; set; }
        public class Result
        {
            public string return_code { get; set; }
            public string return_msg { get; set; }
        }
        public class Data
        {
            public string pageNum { get; set; }
            public string pageSize { get; set; }
            public int count { get; set; }
            /// <summary>
            /// list starts as an empty List, so it is not null after construction unless set to
            /// null; count is a separate int and nothing here keeps it equal to list.Count.
            /// </summary>
            public List<PayData> list { get; set; } = new List<PayData>();
        }
        public class PayData
        {
            public int id { get; set; }
            public string out_trade_no { get; set; }
            public string pay_no { get; set; }
            public int shop_id { get; set; }
            public int royalty_rate { get; set; }
            /// <summary>
            /// royalty_price, price and fee are strings while mch_get is decimal, so any arithmetic
            /// across them needs the strings parsed first.
            /// </summary>
            public string royalty_price { get; set; }
            public string mch_id { get; set; }
            public string to_mch_id { get; set; }
            public string create_time { get; set; }
            public string pay_date { get; set; }
            public string inaccount_date { get; set; }
            public int try_count { get; set; }
            public string royalty_status { get; set; }
            public string mch_type { get; set; }
            public string royalty_no { get; set; }
            public string price { get; set; }
            public string ch_order_no { get; set; }
            public string remark { get; set; }
            public string fee { get; set; }
            public decimal mch_get { get; set; }
            public int mch_royalty_rate { get; set; }
            public string BUSINESS_CODE { get; set; }
        }
    }
}
