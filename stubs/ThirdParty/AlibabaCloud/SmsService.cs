// Stand-in for the Aliyun SMS service (Dysmsapi 2017-05-25) behind both SMS SDKs: nothing is sent; it checks a request as the service would and keeps what it accepted, so that send-detail queries report it.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace AlibabaCloud.SDK.Dysmsapi20170525
{
    internal class SmsRecord
    {
        public string BizId;
        public string PhoneNum;
        public string Content;
        public DateTime SendDate;
    }

    internal static class SmsService
    {
        private static readonly List<SmsRecord> Sent = new List<SmsRecord>();
        private static readonly Random Rnd = new Random();

        // The service's address comes from a setting; by default this machine.
        public static string Endpoint
        {
            get { return ConfigurationManager.AppSettings["SmsEndpoint"] ?? "127.0.0.1"; }
        }

        public static string NewRequestId()
        {
            return Guid.NewGuid().ToString().ToUpper();
        }

        // Returns null with the BizId on success, or the service's error code and message.
        public static string[] Send(string accessKeyId, string phoneNumbers, string signName, string templateCode,
            string templateParam, out string bizId)
        {
            bizId = null;
            if (string.IsNullOrEmpty(accessKeyId))
                return new[] { "InvalidAccessKeyId.NotFound", "Specified access key is not found." };
            string[] numbers = (phoneNumbers ?? "").Split(',').Select(n => n.Trim()).ToArray();
            if (numbers.Any(n => !Regex.IsMatch(n, @"^(\+?86)?1\d{10}$|^00\d{6,15}$")))
                return new[] { "isv.MOBILE_NUMBER_ILLEGAL", "非法手机号" };
            if (numbers.Length > 1000)
                return new[] { "isv.MOBILE_COUNT_OVER_LIMIT", "手机号码数量超过限制" };
            if (string.IsNullOrWhiteSpace(signName))
                return new[] { "isv.SMS_SIGNATURE_ILLEGAL", "签名不合法" };
            if (string.IsNullOrWhiteSpace(templateCode))
                return new[] { "isv.SMS_TEMPLATE_ILLEGAL", "模板不合法" };
            string content = templateCode;
            if (!string.IsNullOrEmpty(templateParam))
            {
                try
                {
                    content += JObject.Parse(templateParam).ToString(Newtonsoft.Json.Formatting.None);
                }
                catch (Exception)
                {
                    return new[] { "isv.INVALID_JSON_PARAM", "JSON参数不合法，只接受字符串值" };
                }
            }
            lock (Sent)
            {
                bizId = Rnd.Next(100000, 999999).ToString() + DateTime.Now.ToString("HHmmssfff") + "^0";
                foreach (string number in numbers)
                {
                    Sent.Add(new SmsRecord
                    {
                        BizId = bizId, PhoneNum = number,
                        Content = "【" + signName + "】" + content, SendDate = DateTime.Now
                    });
                }
            }
            return null;
        }

        // The messages accepted for one number on one day (yyyyMMdd), optionally of one BizId.
        public static List<SmsRecord> Query(string phoneNumber, string bizId, string sendDate, long pageSize, long currentPage)
        {
            lock (Sent)
            {
                return Sent.Where(r => r.PhoneNum == phoneNumber && r.SendDate.ToString("yyyyMMdd") == sendDate
                        && (string.IsNullOrEmpty(bizId) || r.BizId == bizId))
                    .OrderByDescending(r => r.SendDate)
                    .Skip((int)((currentPage - 1) * pageSize)).Take((int)pageSize).ToList();
            }
        }
    }
}
