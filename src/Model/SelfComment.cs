using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    #region 评价相关实体

    /// <summary>
    /// OrderId, memberShipId and isAnonymous are plain ints, so an element left out of the input
    /// arrives as 0. The lists arrive as null, not empty, when omitted. isAnonymous is an int
    /// rather than a bool, so any number can be sent.
    /// </summary>
    [DataContract]
    public class CommentParamsModel
    {
        /// <summary>
        /// 订单标识
        /// </summary>
        [DataMember]
        public int OrderId { get; set; }
        /// <summary>
        /// 会员标识
        /// </summary>
        [DataMember]
        public int memberShipId { get; set; }
        /// <summary>
        /// 是否匿名
        /// </summary>
        [DataMember]
        public int isAnonymous { get; set; }
        /// <summary>
        /// 评价内容
        /// </summary>
        [DataMember]
        public string commentContent { get; set; }
        /// <summary>
        /// 评价分数
        /// </summary>
        [DataMember]
        public Nullable<decimal> commentScore { get; set; }
        /// <summary>
        /// 评价类型参数
        /// </summary>
        [DataMember]
        public List<CommentTypeParamsModel> commentTypeParams { get; set; }
        /// <summary>
        /// 评价图片数组
        /// </summary>
        [DataMember]
        public List<AlsaRen.Common.Model.Seller.IMAGEModel> imageArr { get; set; }
    }

    /// <summary>
    /// Both members are nullable, so an entry can carry a type with no score, or a score with no
    /// type.
    /// </summary>
    [DataContract]
    public class CommentTypeParamsModel
    {
        /// <summary>
        /// 评价分数
        /// </summary>
        [DataMember]
        public Nullable<decimal> commentScore { get; set; }
        /// <summary>
        /// 评价类型编码
        /// </summary>
        [DataMember]
        public Nullable<int> commentType { get; set; }
    }

    /// <summary>
    /// 验货单参数模型
    /// </summary>
    [DataContract]
    public class CheckOrderDataModel
    {
        /// <summary>
        /// 会员标识
        /// </summary>
        [DataMember]
        public Nullable<int> MemberShipId { get; set; }
        /// <summary>
        /// 验货单标识
        /// </summary>
        [DataMember]
        public int OrderId { get; set; }
        /// <summary>
        /// 验货单状态
        /// </summary>
        [DataMember]
        public int OrderState { get; set; }
        /// <summary>
        /// 订单说明
        /// </summary>
        [DataMember]
        public string OrderDesc { get; set; }
        /// <summary>
        /// 同步出入库数据
        /// </summary>
        private Nullable<bool> _SynchroData = true;
        /// <summary>
        /// 图片数组
        /// </summary>
        [DataMember]
        public List<AlsaRen.Common.Model.Seller.IMAGEModel> imageArr { get; set; }
        /// <summary>
        /// 验货单明细数组
        /// </summary>
        [DataMember]
        public List<CheckOrderDetailModel> checkOrderDetailList { get; set; }

        /// <summary>
        /// Not marked [DataMember], so this value is never serialized. DataContractSerializer does
        /// not run field initializers, so a deserialized instance holds null here, while one made
        /// with new starts at true.
        /// </summary>
        public Nullable<bool> SynchroData
        {
            get { return _SynchroData; }
            set
            {
                if ((_SynchroData != value)) _SynchroData = value;
            }
        }
    }
    /// <summary>
    /// 验货单明细参数模型
    /// </summary>
    [DataContract]
    public class CheckOrderDetailModel
    {
        /// <summary>
        /// 验货单明细标识
        /// </summary>
        [DataMember]
        public Nullable<decimal> OrderDetailId { get; set; }
        /// <summary>
        /// 存储数量
        /// </summary>
        [DataMember]
        public Nullable<decimal> STORAGE_COUNT { get; set; }
        /// <summary>
        /// 明细说明
        /// </summary>
        [DataMember]
        public string OrderDetailDesc { get; set; }
    }
    #endregion
}
