namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 回退传入的实体类
    /// </summary>
    public class EndaccountRollbackModel
    {
        /// <summary>
        /// 操作的类型：1按照营业日期回退，2按照单据id回退
        /// </summary>
        public int OperateType { get; set; }
        /// <summary>
        /// 按照单据id回退的单据id的集合
        /// </summary>
        public string EndaccountIds { get; set; }
        /// <summary>
        /// 按照营业日期回退的营业日期
        /// </summary>
        public string StatisticsDate { get; set; }
        /// <summary>
        /// 回退原因
        /// </summary>
        public string OperateReason { get; set; }
    }
}
