using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 系统参数设置
    /// </summary>
    public class ConfigurationModel
    {
        /// <summary>
        /// 参数编号
        /// </summary>
        public int Configuration_ID { get; set; }
        /// <summary>
        /// 参数名称
        /// </summary>
        public string Configuration_Name { get; set; }
        /// <summary>
        /// 参数值
        /// </summary>
        public string Configuration_Values { get; set; }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime? Operate_Date { get; set; } 
    }
}
