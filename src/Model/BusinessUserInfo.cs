using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Redis储存的微信服务区经理信息
    /// </summary>
    public class BusinessUserInfo
    {
        /// <summary>
        /// 微信会员表ID
        /// </summary>
        public Nullable<int> WeChat_MemberId { get; set; }
        /// <summary>
        /// 会员微信名称
        /// </summary>
        public string WeChat_MemberName { get; set; }
        /// <summary>
        /// 会员头像地址
        /// </summary>
        public string WeChat_Headimage { get; set; }
        /// <summary>
        /// 会员手机号
        /// </summary>
        public string WeChat_Phone { get; set; }
        /// <summary>
        /// 微信会员类型 Role:2 服务区管理员 Role:3 一般商户（业务员、负责人）,4 核销
        /// </summary>
        public Nullable<int> WeChat_MemberType { get; set; }
        /// <summary>
        /// 员工档案ID
        /// </summary>
        public Nullable<int> UserId { get; set; }
        /// <summary>
        /// 员工公司ID
        /// </summary>
        public Nullable<int> UserOwnerUnitId { get; set; }
        /// <summary>
        /// 公司名称
        /// </summary>
        public string UserOwnerUnitName { get; set; }
        /// <summary>
        /// 服务区负责省份(1为广东,2为湖南,3为贵州)
        /// </summary>
        public Nullable<int> UserProvince { get; set; }
        /// <summary>
        /// 信息添加到Redis时间
        /// </summary>
        public DateTime RedisAddTime { get; set; } = System.DateTime.Now;
    }
    /// <summary>
    /// A flat label for a business code. It carries display names only and no ids, so linking back
    /// to a Serverpart or ServerpartShop has to go by name. No field is checked or required, and
    /// each is null until set.
    /// </summary>
    public class BusinessInfo
    {
        public string Business_Code { get; set; }
        public string Serverpart_Name { get; set; }
        public string ServerpartShop_Name { get; set; }
    }

}
