using static AlsaRen.Common.Model.MobilePayResult;
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Same shape as LorsaliaStatResult, but the rows sit in data, so the serialized names differ from
    /// it.
    /// </summary>
    public class StatisticsResult
    {
        public PayResult result { get; set; }

        public List<TradeStatisticsData> data { get; set; }
    }

    public  class StatisticsData
    {
        public int pageNum { get; set; }

        public int pageSize { get; set; }

        public int count { get; set; }
        public List<TradeStatisticsData> list { get; set; }
    }
}
