using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// This type has no DataContract attribute, so every public property takes part in
    /// serialization.
    /// </summary>
    public class MinProUserInfo
    {
        /// <summary>
        /// USERID
        /// </summary>
        public int WeChat_UserId { get; set; }

        /// <summary>
        /// OPENID
        /// </summary>
        public string WeChat_UseOpenId { get; set; }

        /// <summary>
        /// 微信昵称
        /// </summary>
        public string WeChat_UserName { get; set; }

        /// <summary>
        /// 头像
        /// </summary>
        public string WeChat_UserHeadimage { get; set; }

        /// <summary>
        /// 性别
        /// </summary>
        public int? WeChat_UserSex { get; set; }

        /// <summary>
        /// 电话
        /// </summary>
        public string WeChat_Phone { get; set; }

        /// <summary>
        /// 会员表ID
        /// </summary>
        public int? WeChat_MemberId { get; set; }

        /// <summary>
        /// 会员表名称
        /// </summary>
        public string WeChat_MemberName { get; set; }

        /// <summary>
        /// This defaults to the local time when the object is created. A serializer that runs the
        /// constructor and finds no stored value keeps that creation time.
        /// </summary>
        public DateTime RedisAddTime
        {
            get { return _RedisAddTime; }
            set { _RedisAddTime = value; }
        }
        /// <summary>
        /// This uses DateTime.Now, not UtcNow. Compare it only with other local times.
        /// </summary>
        private DateTime _RedisAddTime = DateTime.Now;

        /// <summary>
        /// 是否有卡
        /// </summary>
        public bool HasWallet { get; set; }
    }
}
