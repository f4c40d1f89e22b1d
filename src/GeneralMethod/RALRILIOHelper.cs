/*
 * Gets an access token for the health platform, reusing one cached in Redis under the key
 * AHJKtoken while its stored overdueTime is still in the future. Otherwise it logs in over HTTP
 * with the app key and secret. On a code of "0" it caches the new token with an expiry worked out
 * from the returned lifetime in seconds; any other code returns false with the platform's msg.
 */
using RedisHelp;
using HZQR.Common;
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 第三方健康平台对接辅助类
    /// </summary>
    public class RALRILIOHelper
    {
        /// <summary>
        /// 获取AHJK的Token
        /// </summary>
        /// <returns></returns>
        public static Boolean GetAHJKtoken(ref Model.tokenModel tokenModel, RedisHelper redisHelper, ref String failureStr)
        {
            if (redisHelper.KeyExists("AHJKtoken"))
            {
                String tokenStr = redisHelper.StringGet("AHJKtoken");
                tokenModel = JsonConvert.DeserializeObject<Model.tokenModel>(tokenStr);
                // A cached token whose overdueTime has passed falls through to a fresh login that
                // reuses the appKey and appSecret stored in the cached entry, not the config
                // values.
                if (tokenModel.overdueTime > DateTime.Now)
                {
                    return true;
                }
            }
            else
            {
                tokenModel.appKey = Config.AppSettings.AHJKappKey;
                tokenModel.appSecret = Config.AppSettings.AHJKappSecret;
            }

            var data = JObject.Parse(Common.HttpUtil.HttpUrlPost(
                                                 JsonConvert.SerializeObject(tokenModel),
                                                 Config.AppSettings.RALRILIOUrl + "sys/auth/token/login?appKey=" + tokenModel.appKey + "&appSecret=" + tokenModel.appSecret, "application/json"
                                                 ));
            if (data["code"].ToString() == "0")
            {
                tokenModel.token = data["token"].ToString();
                tokenModel.expire = data["expire"].TryParseToInt();
                // For example, an expire of 7200 sets overdueTime two hours after this response,
                // and the next call compares against that value.
                tokenModel.overdueTime = DateTime.Now.AddSeconds(tokenModel.expire);
                redisHelper.StringSet("AHJKtoken", JsonConvert.SerializeObject(tokenModel));
                return true;
            }

            failureStr = data["msg"].ToString();
            return false;
        }
    }
}
