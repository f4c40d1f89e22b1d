namespace  AlsaRen.Common.Model
{
    /// <summary>
    /// 公众号签名
    /// </summary>
    public class WeChatAppSign
    {
        /// <summary>
        /// 微信appId签名表ID
        /// </summary>
        public int weChatAppSignId { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string weChatAppSignName { get; set; }
        /// <summary>
        /// AppId
        /// </summary>
        public string weChatAppSignAppId { get; set; }
        /// <summary>
        /// AppSecret
        /// </summary>
        public string wechatAppAppSecret { get; set; }
        /// <summary>
        /// 微信公众号ID
        /// </summary>
        public int weChatPublicSignId { get; set; }
        /// <summary>
        /// 所属公司ID
        /// </summary>
        public int ownerUnitId { get; set; }
    }
}
