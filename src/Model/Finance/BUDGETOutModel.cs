/*
 * Shapes one month's expenditure budget report as four group lists. The cost, management and
 * financial lists reuse TwoList and ThreeList from the income model. Only sellingList uses the
 * Detail variants, which nest one level deeper.
 */
using System.Collections.Generic;

namespace AlsaRen.Common.Model.Finance
{
    public class BUDGETOutModel
    {
        /// <summary>
        /// 月
        /// </summary>
        public int month { get; set; }
        public List<TwoList> costList { get; set; }
        public List<TwoList> managerList { get; set; }
        /// <summary>
        /// Only this list uses TwoListDetail, so only selling items can reach a fourth level of
        /// rows.
        /// </summary>
        public List<TwoListDetail> sellingList { get; set; }
        public List<TwoList> financialList { get; set; }
    }

    public class TwoListDetail
    {
        public string itemTitle { get; set; }
        public string monthRate { get; set; }
        public string accumulateRate { get; set; }
        public List<List<ThreeListDetail>> list { get; set; }
    }
    public class ThreeListDetail
    {
        public string name { get; set; }
        public string monthRate { get; set; }
        public string accumulateRate { get; set; }
        public double? budgetMonth { get; set; }
        public double? budgetYear { get; set; }
        public double? monthExecute { get; set; }
        public double? accumulateExecute { get; set; }
        /// <summary>
        /// Each ThreeListDetail row can hold its own list of lists of FourListDetail rows with the
        /// same rate and amount fields. FourListDetail has no list, so nesting stops there.
        /// </summary>
        public List<List<FourListDetail>> list { get; set; }
    }
    public class FourListDetail
    {
        public string name { get; set; }
        public string monthRate { get; set; }
        public string accumulateRate { get; set; }
        public double? budgetMonth { get; set; }
        public double? budgetYear { get; set; }
        public double? monthExecute { get; set; }
        public double? accumulateExecute { get; set; }
    }
}
