using System;

namespace  AlsaRen.Common.Model
{
    /// <summary>
    /// 会员接受预警实体
    /// </summary>
    public class MBWA
    {	/// <summary>
        /// 预警信息ID
        /// </summary>
        public Nullable<int> MBWA_Id { get; set; }
        /// <summary>
        /// 会员名称
        /// </summary>
        public string Membership_Name { get; set; }
    }
}
