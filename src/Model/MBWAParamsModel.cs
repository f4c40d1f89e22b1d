using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 服务区报客户预警标准
    /// </summary>
    public class MBWAParamsModel
    {
        /// <summary>
        /// 预警信息ID
        /// </summary>
        public Nullable<int> MBWA_Id { get; set; }
        /// <summary>
        /// 会员ID
        /// </summary>
        public Nullable<int> memberShipId { get; set; }
        /// <summary>
        /// 会员名称
        /// </summary>
        public string MEMBERSHIP_NAME { get; set; }
        /// <summary>
        /// 服务区所属代码
        /// </summary>
        public Nullable<int> provinceCode { get; set; }
        /// <summary>
        /// 预警地点
        /// </summary>
        public string MBWA_ADDRESS { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        public string MBWA_CONTENT { get; set; }
        /// <summary>
        /// 图片Json数组
        /// </summary>
        public string ImageArr { get; set; }
        /// <summary>
        /// 物料编码
        /// </summary>
        public string PROCESSMODE { get; set; }
        /// <summary>
        /// Field names mix camelCase and upper case. A binder that matches names exactly needs them
        /// as written, so renaming any field changes the expected key. DEALER_ID and DEALER_STAFFID
        /// are plain ints, so missing input reads as 0, while the nullable ids above stay null.
        /// </summary>
        public string enumLabel { get; set; }
        /// <summary>
        /// 接收企业ID
        /// </summary>
        public int DEALER_ID { get; set; }
        /// <summary>
        /// 接收企业名称
        /// </summary>
        public string DEALER_NAME { get; set; }
        /// <summary>
        /// 审批管理员ID
        /// </summary>
        public int DEALER_STAFFID { get; set; }
        /// <summary>
        /// 预警标准
        /// </summary>
        public string APPROVE_INFO { get; set; }
    }
}
