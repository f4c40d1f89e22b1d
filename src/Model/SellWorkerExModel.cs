using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// SellWorker_State uses 1 for in post and 2 for left. The default 0 fits neither, so set it
    /// when creating a worker. PowerRight is carried as text.
    /// </summary>
    public class SellWorkerExModel
    {
        /// <summary>
        /// 导购员编号
        /// </summary>
        public int SellWorker_ID { get; set; }
        /// <summary>
        /// 导购员代码
        /// </summary>
        public string SellWorker_Code { get; set; }
        /// <summary>
        /// 导购员姓名
        /// </summary>
        public string SellWorker_Name { get; set; }
        /// <summary>
        /// 导购员口令
        /// </summary>
        public string SellWorker_Password { get; set; }
        /// <summary>
        /// 导购员权限
        /// </summary>
        public string PowerRight { get; set; }
        /// <summary>
        /// 状态  1.在职 2.离职
        /// </summary>
        public int SellWorker_State { get; set; }
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime? Operate_Date { get; set; }
    }
}
