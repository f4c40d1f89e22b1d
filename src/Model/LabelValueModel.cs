/*
 * A serializable, partial class of optional fields for label-value lists; in the supplier code,
 * label holds a name, value an id, type the enabled flag, key a composite or date string and index
 * a count.
 */
using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 自定义
    /// </summary>
    [Serializable]
    public partial class LabelValueModel
    {
        public string label { get; set; }
        /// <summary>
        /// value is decimal?, so int ids assigned to it are widened implicitly.
        /// </summary>
        public decimal? value { get; set; }
        public string realStr { get; set; }
        public int? type { get; set; }
        public decimal? totalNumber { get; set; }
        public string text { get; set; }
        public int? status { get; set; }
        public string money { get; set; }
        public string time { get; set; }
        public string key { get; set; }
        public int? index { get; set; }
    }
}
