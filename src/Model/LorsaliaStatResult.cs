/*
 * Pairs a PayResult status with a list of TradeStatisticsData rows, exposed under the name list.
 */
using static AlsaRen.Common.Model.MobilePayResult;
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    public class LorsaliaStatResult
    {
        public PayResult result { get; set; }

        public List<TradeStatisticsData> list { get; set; }
    }
}
