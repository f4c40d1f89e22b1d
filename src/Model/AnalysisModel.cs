using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 客户分析-客户结构数据模型
    /// </summary>
    [DataContract]
    public class CustomerAnalysisModel
    {
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember]
	    public string name {  get;  set; }
        /// <summary>
        ///数据
        /// </summary>
        [DataMember]
	    public decimal[] data {  get;  set; }
    }

    /// <summary>
    /// 移动分析-客户分群类型
    /// </summary>
    [DataContract]
    public class CustomerGroupModel
    {
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember]
        public string name { get; set; }
        /// <summary>
        ///数据
        /// </summary>
        [DataMember]
        public decimal[][] data { get; set; }
    }

    /// <summary>
    /// 客户分析说明
    /// </summary>
    public class AnalysisDescModel
    {
        /// <summary>
        /// 统计类型
        /// </summary>
        public int Statistics_Type { get; set; }
        /// <summary>
        /// 景区名称
        /// </summary>
        public string Serverpart_Name { get; set; }
        /// <summary>
        /// 分析内容
        /// </summary>
        public string Analysis_Content { get; set; }
        /// <summary>
        /// 关键词
        /// </summary>
        public string Key_Content { get; set; }
    }
}
