// Stand-in for the AlibabaCloud.SDK.Dysmsapi20170525 SMS client (with AlibabaCloud.OpenApiClient.Models.Config and AlibabaCloud.TeaUtil.Common): it sends nothing and answers from the in-process SmsService.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AlibabaCloud.OpenApiClient.Models;
using AlibabaCloud.SDK.Dysmsapi20170525.Models;

namespace AlibabaCloud.OpenApiClient.Models
{
    public class Config
    {
        public string AccessKeyId { get; set; }
        public string AccessKeySecret { get; set; }
        public string Endpoint { get; set; } = AlibabaCloud.SDK.Dysmsapi20170525.SmsService.Endpoint;
    }
}

namespace AlibabaCloud.TeaUtil
{
    public static class Common
    {
        public static bool EqualString(string val1, string val2)
        {
            return val1 == val2;
        }

        public static void Sleep(int millisecond)
        {
            Thread.Sleep(millisecond);
        }

        public static string AssertAsString(object value)
        {
            if (value is string s) return s;
            throw new ArgumentException(value + " is not a string");
        }
    }
}

namespace AlibabaCloud.SDK.Dysmsapi20170525.Models
{
    public class SendSmsRequest
    {
        public string PhoneNumbers { get; set; }
        public string SignName { get; set; }
        public string TemplateCode { get; set; }
        public string TemplateParam { get; set; }
    }

    public class SendSmsResponseBody
    {
        public string BizId { get; set; }
        public string Code { get; set; }
        public string Message { get; set; }
        public string RequestId { get; set; }
    }

    public class SendSmsResponse
    {
        public SendSmsResponseBody Body { get; set; }
    }

    public class QuerySendDetailsRequest
    {
        public string PhoneNumber { get; set; }
        public string BizId { get; set; }
        public string SendDate { get; set; }
        public long? PageSize { get; set; }
        public long? CurrentPage { get; set; }
    }

    public class QuerySendDetailsResponseBody
    {
        public string Code { get; set; }
        public string Message { get; set; }
        public string RequestId { get; set; }
        public QuerySendDetailsResponseBodySmsSendDetailDTOs SmsSendDetailDTOs { get; set; }

        public class QuerySendDetailsResponseBodySmsSendDetailDTOs
        {
            public List<QuerySendDetailsResponseBodySmsSendDetailDTOsSmsSendDetailDTO> SmsSendDetailDTO { get; set; }

            public class QuerySendDetailsResponseBodySmsSendDetailDTOsSmsSendDetailDTO
            {
                public string Content { get; set; }
                public string PhoneNum { get; set; }
                public string ReceiveDate { get; set; }
                public string SendDate { get; set; }
                // 1 waiting for the receipt, 2 failed, 3 delivered.
                public long? SendStatus { get; set; }
            }
        }
    }

    public class QuerySendDetailsResponse
    {
        public QuerySendDetailsResponseBody Body { get; set; }
    }
}

namespace AlibabaCloud.SDK.Dysmsapi20170525
{
    public class Client
    {
        private readonly Config _config;

        public Client(Config config)
        {
            _config = config ?? throw new ArgumentNullException(nameof(config));
        }

        /// <summary>
        /// Sends nothing, unlike the SDK, which calls the service over HTTP. SmsService checks and
        /// records the request, and a rejection comes back as Code and Message in the body.
        /// </summary>
        public SendSmsResponse SendSms(SendSmsRequest request)
        {
            string[] error = SmsService.Send(_config.AccessKeyId, request.PhoneNumbers, request.SignName,
                request.TemplateCode, request.TemplateParam, out string bizId);
            return new SendSmsResponse
            {
                Body = new SendSmsResponseBody
                {
                    Code = error == null ? "OK" : error[0],
                    Message = error == null ? "OK" : error[1],
                    BizId = bizId,
                    RequestId = SmsService.NewRequestId()
                }
            };
        }

        public QuerySendDetailsResponse QuerySendDetails(QuerySendDetailsRequest request)
        {
            var body = new QuerySendDetailsResponseBody { Code = "OK", Message = "OK", RequestId = SmsService.NewRequestId() };
            long pageSize = request.PageSize ?? 0, currentPage = request.CurrentPage ?? 0;
            if (string.IsNullOrEmpty(request.PhoneNumber))
            {
                body.Code = "isv.MOBILE_NUMBER_ILLEGAL"; body.Message = "非法手机号";
            }
            else if (string.IsNullOrEmpty(request.SendDate) || pageSize < 1 || pageSize > 50 || currentPage < 1)
            {
                body.Code = "isv.INVALID_PARAMETERS"; body.Message = "参数异常";
            }
            else
            {
                var details = SmsService.Query(request.PhoneNumber, request.BizId, request.SendDate, pageSize, currentPage);
                // Every recorded message is reported as delivered (SendStatus 3), with ReceiveDate
                // equal to SendDate. The real service gives the actual delivery state and receipt
                // time.
                body.SmsSendDetailDTOs = new QuerySendDetailsResponseBody.QuerySendDetailsResponseBodySmsSendDetailDTOs
                {
                    SmsSendDetailDTO = details.Select(r => new QuerySendDetailsResponseBody.QuerySendDetailsResponseBodySmsSendDetailDTOs.QuerySendDetailsResponseBodySmsSendDetailDTOsSmsSendDetailDTO
                    {
                        Content = r.Content,
                        PhoneNum = r.PhoneNum,
                        SendDate = r.SendDate.ToString("yyyy-MM-dd HH:mm:ss"),
                        ReceiveDate = r.SendDate.ToString("yyyy-MM-dd HH:mm:ss"),
                        SendStatus = 3
                    }).ToList()
                };
            }
            return new QuerySendDetailsResponse { Body = body };
        }
    }
}
