// A WeChat mini-program user's profile as the client sends it (gender is "0", "1" or "2").
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// The member names are camel case, and with no DataMember Name they are used as they stand on
    /// the wire, so their casing must match what the client sends.
    /// </summary>
    [DataContract]
    public class WechatUserInfo
    {
        [DataMember]
        public string openId { get; set; }
        [DataMember]
        public string nickName { get; set; }
        /// <summary>
        /// Held as text rather than as a number.
        /// </summary>
        [DataMember]
        public string gender { get; set; }
        [DataMember]
        public string city { get; set; }
        [DataMember]
        public string province { get; set; }
        [DataMember]
        public string country { get; set; }
        [DataMember]
        public string avatarUrl { get; set; }
        [DataMember]
        public string unionId { get; set; }
    }
}
