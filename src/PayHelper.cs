using System.Collections.Generic;
using System.Linq;
using System.Web;
using HZQR.Common;

namespace AlsaRen.Common
{
    /// <summary>The signed form of a request to the payment channel.</summary>
    public static class PayHelper
    {
        /// <summary>The upper-case MD5 of "k1=v1&amp;k2=v2...&amp;key=KEY", the parameters in ordinal order of their names.</summary>
        public static string getSign(IDictionary<string, string> parameters, string key)
        {
            string text = string.Join("&", parameters.OrderBy(p => p.Key, System.StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value));
            return MD5Util.GetMD5(text + "&key=" + key).ToUpper();
        }

        /// <summary>The parameters as a form body (k1=v1&amp;k2=v2..., values URL-encoded), in their order.</summary>
        public static string paramsToString(IDictionary<string, string> parameters)
        {
            return string.Join("&", parameters.Select(p => p.Key + "=" + HttpUtility.UrlEncode(p.Value ?? "")));
        }
    }
}
