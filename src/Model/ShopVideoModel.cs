/*
 * Carries the connection settings for one shop video channel: a public and an intranet address,
 * video and login ports, a login account and password, and a channel number and name, plus an
 * abnormality type and its detail text. No value is parsed or validated, so ports stay text and
 * addresses are not checked. The first eight properties use a field-backed setter that skips equal
 * writes. The last two are auto-properties and have no DataMember mark.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 零售云表ShopVideo
    /// </summary>
    public class ShopVideoModel
    {
        private string _VideoIP;
        /// <summary>
        /// IP地址
        /// </summary>
        [DataMember]
        public string VideoIP
        {
            get
            {
                return this._VideoIP;
            }
            set
            {
                if ((this._VideoIP != value))
                {
                    this._VideoIP = value;
                }
            }
        }

        /// <summary>
        /// The public and intranet addresses are stored separately, and nothing here chooses
        /// between them; the caller decides which one to connect to.
        /// </summary>
        private string _Video_IntranetIP;
        /// <summary>
        /// 内网IP地址
        /// </summary>
        [DataMember]
        public string Video_IntranetIP
        {
            get
            {
                return this._Video_IntranetIP;
            }
            set
            {
                // String != compares contents ordinally, so "Cam1" over "cam1" counts as a change
                // and is written, while an identical string skips the write.
                if ((this._Video_IntranetIP != value))
                {
                    this._Video_IntranetIP = value;
                }
            }
        }

        /// <summary>
        /// Ports are strings, so a value such as "8000" has to be parsed by the consumer, and
        /// non-numeric text is accepted here as it is.
        /// </summary>
        private string _VideoPort;
        /// <summary>
        /// 视频端口
        /// </summary>
        [DataMember]
        public string VideoPort
        {
            get
            {
                return this._VideoPort;
            }
            set
            {
                if ((this._VideoPort != value))
                {
                    this._VideoPort = value;
                }
            }
        }

        private string _LogUserName;
        /// <summary>
        /// 登录账号
        /// </summary>
        [DataMember]
        public string LogUserName
        {
            get
            {
                return this._LogUserName;
            }
            set
            {
                if ((this._LogUserName != value))
                {
                    this._LogUserName = value;
                }
            }
        }

        /// <summary>
        /// Kept as a plain string field and returned unchanged by the getter, like every other
        /// value in this class.
        /// </summary>
        private string _LogPassword;
        /// <summary>
        /// 登陆密码
        /// </summary>
        [DataMember]
        public string LogPassword
        {
            get
            {
                return this._LogPassword;
            }
            set
            {
                if ((this._LogPassword != value))
                {
                    this._LogPassword = value;
                }
            }
        }

        private string _LoginPort;
        /// <summary>
        /// 登录端口
        /// </summary>
        [DataMember]
        public string LoginPort
        {
            get
            {
                return this._LoginPort;
            }
            set
            {
                if ((this._LoginPort != value))
                {
                    this._LoginPort = value;
                }
            }
        }

        /// <summary>
        /// ChannelIP holds an int?, so it keeps a number rather than address text; null means no
        /// channel was set.
        /// </summary>
        private int? _ChannelIP;
        /// <summary>
        /// 通道号
        /// </summary>
        [DataMember]
        public int? ChannelIP
        {
            get
            {
                return this._ChannelIP;
            }
            set
            {
                if ((this._ChannelIP != value))
                {
                    this._ChannelIP = value;
                }
            }
        }

        private string _ChannelName;
        /// <summary>
        /// 通道名称
        /// </summary>
        [DataMember]
        public string ChannelName
        {
            get
            {
                return this._ChannelName;
            }
            set
            {
                if ((this._ChannelName != value))
                {
                    this._ChannelName = value;
                }
            }
        }
        /// <summary>
        /// 异常事件类型
        /// </summary>
        public AbnormalityModel AbnormalityModel { get; set; }

        /// <summary>
        /// 异常事件详情
        /// </summary>
        public string AbnormalityDetails { get; set; }

    }
}
