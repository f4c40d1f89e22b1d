using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 查询
    /// 报价统计-报价统计
    /// </summary>
    [DataContract]
    public class BIDSEARCHMODEL
    {
        /// <summary>
        /// 我的报价
        /// </summary>
        [DataMember]
        public int TotalCount { get; set; }

        /// <summary>
        /// 我的报价
        /// </summary>
        [DataMember]
        public int InBidCount { get; set; }

        /// <summary>
        /// 已入围
        /// </summary>
        [DataMember]
        public int SelectBidCount { get; set; }

        /// <summary>
        /// 已中标
        /// </summary>
        [DataMember]
        public int CompleteBidCount { get; set; }

        /// <summary>
        /// 报价列表
        /// </summary>
        [DataMember]
        public List<BIDModel> bIDInModels { get; set; }
        /// <summary>
        /// 我的报价列表
        /// </summary>
        [DataMember]
        public List<BIDModel> bIDMyModels { get; set; }
        /// <summary>
        /// 已中标列表
        /// </summary>
        [DataMember]
        public List<BIDModel> bIDWinModels { get; set; }
        /// <summary>
        /// 已失标列表
        /// </summary>
        [DataMember]
        public List<BIDModel> bIDFailModels { get; set; }




    }
}
