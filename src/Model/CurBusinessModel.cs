using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// A flat total per business type, with no brand detail.
    /// </summary>
    public class CurBusinessModel
    {
        /// <summary>
        /// 业态名称
        /// </summary>
        public string Bussiness_Name { get; set; }
        /// <summary>
        /// 业态营业额
        /// </summary>
        public Nullable<double> Revenue_Amount { get; set; }
    }
}
