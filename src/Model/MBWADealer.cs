namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 会员管理员预警标准
    /// </summary>
    public class MBWADealer
    {
        /// <summary>
        /// 处理人ID
        /// </summary>
        public int Staff_Id { get; set; }
        /// <summary>
        /// 处理人名称
        /// </summary>
        public string Staff_Name { get; set; }
        /// <summary>
        /// 会员ID
        /// </summary>
        public int Membership_Id { get; set; }
        /// <summary>
        /// 会员名称
        /// </summary>
        public string Membership_Name { get; set; }
    }
}
