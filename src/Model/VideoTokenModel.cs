using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 视频获取token信息
    /// </summary>
    public class VideoTokenModel
    {
        /// <summary>
        /// accessToken
        /// </summary>
        public string accessToken { get; set; }
        /// <summary>
        /// 到期时间
        /// </summary>
        public DateTime expireTime { get; set; }
    }
}
