using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using HZQR.Common;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate.ServiceModel;
using CoopBusiness = SuperMap.RealEstate.Coop.Merchant.Business;
using MSPBusiness = SuperMap.RealEstate.MobileServicePlatform.Business;
using TextBoxEx = SuperMap.RealEstate.Web.UI.WebControls.TextBoxEx;

namespace AlsaRen.Common
{
    // WeChat template messages and their push log, the shop-count statistics trigger and the
    // images of a record. The WeChat API's address is the setting WeChatApiUrl (the public
    // platform when unset), the statistics API's the setting CommercialApi.
    public static partial class CommonHelper
    {
        private static string WeChatApiUrl
        {
            get
            {
                string url = ConfigurationManager.AppSettings["WeChatApiUrl"];
                return (string.IsNullOrWhiteSpace(url) ? "https://api.weixin.qq.com" : url).TrimEnd('/');
            }
        }

        /// <summary>
        /// Fetches an access token of the public account (or mini program) from WeChat and stamps
        /// the time of the fetch in refreshTime; "" when WeChat refuses.
        /// </summary>
        public static string GetAccess(TextBoxEx refreshTime, string appId, string appSecret)
        {
            string url = WeChatApiUrl + "/cgi-bin/token?grant_type=client_credential&appid=" + Uri.EscapeDataString(appId ?? "")
                + "&secret=" + Uri.EscapeDataString(appSecret ?? "");
            JObject answer = JObject.Parse(HttpUtil.HttpUrlGet(url));
            if (refreshTime != null) refreshTime.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
            if (answer["access_token"] == null)
            {
                LogUtil.WriteLog(null, "获取access_token失败：" + answer, DateTime.Now.ToString("yyyyMMdd") + "_GetAccess");
                return "";
            }
            return answer["access_token"].ToString();
        }

        /// <summary>
        /// Sends the template message sendType to the subscriber: first line the title, keyword1
        /// to keyword{totalRowCount} the first to fifth contents, remark the last content, with
        /// the link url or the mini program (JSON). A token that WeChat reports expired (40001)
        /// is fetched again into accessToken and the message sent once more. True when sent.
        /// </summary>
        public static bool StartToSend(string sendType, TextBoxEx accessToken, MSPBusiness.RTWECHATPUSH push, MSPBusiness.GROUPPUSHDETAIL pushDetail,
            int totalRowCount, TextBoxEx refreshTime, string appId, string appSecret, string url, string miniprogram = "")
        {
            var data = new JObject { ["first"] = new JObject { ["value"] = pushDetail.PUSH_TITLE ?? "", ["color"] = "#fc6e4b" } };
            string[] contents = { pushDetail.PUSH_FIRSTCONTENT, pushDetail.PUSH_SECONDCONTENT, pushDetail.PUSH_THIRDCONTENT,
                pushDetail.PUSH_FOURTHCONTENT, pushDetail.PUSH_FIFTHCONTENT };
            for (int i = 0; i < Math.Min(totalRowCount, contents.Length); i++)
                data["keyword" + (i + 1)] = new JObject { ["value"] = contents[i] ?? "", ["color"] = "#173177" };
            data["remark"] = new JObject { ["value"] = pushDetail.PUSH_LASTCONTENT ?? "", ["color"] = "#fc6e4b" };
            var message = new JObject { ["touser"] = push.WECHAT_OPENID, ["template_id"] = sendType, ["url"] = url ?? "" };
            if (!string.IsNullOrWhiteSpace(miniprogram)) message["miniprogram"] = JObject.Parse(miniprogram);
            message["data"] = data;

            for (int attempt = 0; ; attempt++)
            {
                JObject answer = JObject.Parse(HttpUtil.HttpUrlPost(message.ToString(Newtonsoft.Json.Formatting.None),
                    WeChatApiUrl + "/cgi-bin/message/template/send?access_token=" + accessToken.Text, "application/json"));
                string errcode = answer["errcode"]?.ToString() ?? "";
                if (errcode == "0") return true;
                if (errcode != "40001" || attempt > 0)
                {
                    LogUtil.WriteLog(null, "推送失败：" + answer, DateTime.Now.ToString("yyyyMMdd") + "_StartToSend");
                    return false;
                }
                accessToken.Text = GetAccess(refreshTime, appId, appSecret);
            }
        }

        /// <summary>
        /// Records a push to a subscriber in MOBILESERVICE_PLATFORM.T_PUSHLOG: the push's name,
        /// the subscriber (openid, name, phone), the state (1 sent, 0 failed, -1 not sent: no
        /// subscriber), the content and the account. A failure of the log is only written to the text log.
        /// </summary>
        public static void AddPushLog(Transaction transaction, string pushName, string openId, string userName, string phoneNumber,
            int pushState, string content, string wechatAppId)
        {
            try
            {
                transaction.ExecuteNonQuery(@"INSERT INTO MOBILESERVICE_PLATFORM.T_PUSHLOG (PUSHLOG_ID,PUSHLOG_NAME,WECHAT_OPENID,
                        USER_NAME,MOBILEPHONE_NUMBER,PUSHLOG_STATE,PUSHLOG_CONTENT,WECHAT_APPID,PUSHLOG_DATE)
                    VALUES (MOBILESERVICE_PLATFORM.SEQ_PUSHLOG.NEXTVAL,@name,@openid,@user,@phone,@state,@content,@appid,@now)",
                    new Dictionary<string, object>
                    {
                        { "name", pushName }, { "openid", openId }, { "user", userName }, { "phone", phoneNumber },
                        { "state", pushState }, { "content", content }, { "appid", wechatAppId }, { "now", DateTime.Now }
                    });
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(ex, "推送日志记录失败：" + pushName + "【" + phoneNumber + "】", DateTime.Now.ToString("yyyyMMdd") + "_AddPushLog");
            }
        }

        /// <summary>Asks the statistics API (setting CommercialApi) to count the shops of the service area on the day; a failure is only logged.</summary>
        public static void RecordShopCount(string serverpartId, string statisticsDate)
        {
            string url = "/BaseInfo/RecordShopCount?Serverpart_ID=" + Uri.EscapeDataString(serverpartId ?? "")
                + "&Statistics_Date=" + Uri.EscapeDataString(statisticsDate ?? "");
            try
            {
                HttpUtil.HttpUrlPost("", (ConfigurationManager.AppSettings["CommercialApi"] ?? "").TrimEnd('/') + url, "application/json;charset=UTF-8");
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(ex, "统计门店数量失败：" + url, DateTime.Now.ToString("yyyyMMdd") + "_RecordShopCount");
            }
        }

        /// <summary>
        /// Adds an image row (COOP_MERCHANT.T_IMAGE) of the record tableId of tableName for each
        /// path of imageArr (comma-separated paths of uploaded files); the URL is the path under
        /// the setting CoopMerchantUrls. Gives the new image ids, comma-separated.
        /// </summary>
        public static string AddImageByFile(Transaction transaction, string imageArr, int tableId, string tableName, int imageType)
        {
            var ids = new List<string>();
            foreach (string path in (imageArr ?? "").Split(',').Select(p => p.Trim()).Where(p => p != ""))
            {
                var image = new CoopBusiness.IMAGE(transaction);
                image.IMAGE_PATH = path;
                image.IMAGE_URL = path.StartsWith("http", StringComparison.OrdinalIgnoreCase) ? path
                    : (ConfigurationManager.AppSettings["CoopMerchantUrls"] ?? "").TrimEnd('/') + "/" + path.TrimStart('/');
                image.IMAGE_TITLE = System.IO.Path.GetFileName(path);
                image.IMAGE_TYPE = (short)imageType;
                image.TABLE_ID = tableId;
                image.TABLE_NAME = tableName;
                image.IMAGE_DATE = DateTime.Now;
                image.ISVALID = 1;
                image.Insert();
                ids.Add(image.KeyID);
            }
            return string.Join(",", ids);
        }
    }
}
