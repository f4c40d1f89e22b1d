/*
 * Shapes one month's income budget report as a tree. BUDGETInModel holds two lists of TwoList
 * groups, and each group carries its own month and cumulative rates plus a list of lists of
 * ThreeList rows.
 */
using System.Collections.Generic;

namespace AlsaRen.Common.Model.Finance
{
    public class BUDGETInModel
    {
        /// <summary>
        /// 月
        /// </summary>
        public int month { get; set; }
        /// <summary>
        /// 后台提供设施
        /// </summary>
        public List<TwoList> supportList { get; set; }
        /// <summary>
        /// 其他
        /// </summary>
        public List<TwoList> otherList { get; set; }

    }
    public class TwoList
    {
        public string itemTitle { get; set; }
        public string monthRate { get; set; }
        public string accumulateRate { get; set; }
        public List<List<ThreeList>> list { get; set; }
    }

    public class ThreeList
    {
       public  string name { get; set; }
        public string monthRate { get; set; }
        public string accumulateRate { get; set; }
        /// <summary>
        /// Amounts are nullable, so a missing figure stays null instead of becoming zero, while
        /// rates stay preformatted strings.
        /// </summary>
        public double? budgetMonth { get; set; }
        public double? budgetYear { get; set; }
        public double? monthExecute { get; set; }
        public double? accumulateExecute { get; set; }
    }

   
}
