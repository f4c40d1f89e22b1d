using System;
using System.Configuration;
using System.Web;
using AlsaRen.Common.Model;
using HZQR.Common;
using Newtonsoft.Json.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// The access token of the shops' video cloud, with which the audit pages play a till's
    /// recordings. The token service is the setting VideoTokenUrl, the account the settings
    /// VideoAppKey and VideoAppSecret; a token is kept until a minute before it expires.
    /// </summary>
    public class VideoHelper
    {
        private static readonly object Gate = new object();
        private static VideoTokenModel _Token;

        /// <summary>The current video access token; "" when the service gives none.</summary>
        public static string GetVideoToken()
        {
            lock (Gate)
            {
                if (_Token != null && _Token.expireTime > DateTime.Now.AddMinutes(1)) return _Token.accessToken;
                string url = ConfigurationManager.AppSettings["VideoTokenUrl"];
                if (string.IsNullOrWhiteSpace(url))
                {
                    LogUtil.WriteLog(null, "未配置视频服务地址VideoTokenUrl", DateTime.Now.ToString("yyyyMMdd") + "_GetVideoToken");
                    return "";
                }
                string form = "appKey=" + HttpUtility.UrlEncode(ConfigurationManager.AppSettings["VideoAppKey"] ?? "")
                    + "&appSecret=" + HttpUtility.UrlEncode(ConfigurationManager.AppSettings["VideoAppSecret"] ?? "");
                JObject answer = JObject.Parse(HttpUtil.HttpUrlPost(form, url));
                JToken data = answer["data"];
                if (answer["code"]?.ToString() != "200" || data == null || data.Type != JTokenType.Object || data["accessToken"] == null)
                {
                    LogUtil.WriteLog(null, "获取视频token失败：" + answer, DateTime.Now.ToString("yyyyMMdd") + "_GetVideoToken");
                    return "";
                }
                // expireTime is the expiry in milliseconds since 1970 (UTC).
                _Token = new VideoTokenModel
                {
                    accessToken = data["accessToken"].ToString(),
                    expireTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(data["expireTime"].TryParseToDouble()).ToLocalTime()
                };
                return _Token.accessToken;
            }
        }
    }
}
