/*
 * Holds the ticket, timestamp, nonce string and page URL as strings; nothing here computes a
 * signature from them.
 */
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 公众号签名
    /// </summary>
    public class SignatureModel
    {
        public string jsapi_ticket { get; set; }
        public string timestamp { get; set; }
        public string noncestr { get; set; }
        public string url { get; set; }
    }
}
