// Stand-in for the Aliyun.Acs.Core SDK and its Dysmsapi V20170525 SendSms request: it sends nothing and answers from the in-process SmsService.
using System;
using Aliyun.Acs.Core.Exceptions;
using Aliyun.Acs.Core.Profile;
using Aliyun.Acs.Dysmsapi.Model.V20170525;
using AlibabaCloud.SDK.Dysmsapi20170525;

namespace Aliyun.Acs.Core.Exceptions
{
    public class ClientException : Exception
    {
        public ClientException(string errorCode, string errorMessage) : base(errorCode + " : " + errorMessage)
        {
            ErrorCode = errorCode;
        }

        public string ErrorCode { get; }
    }
}

namespace Aliyun.Acs.Core.Profile
{
    public interface IClientProfile
    {
        string AccessKeyId { get; }
        string AccessKeySecret { get; }
    }

    public class DefaultProfile : IClientProfile
    {
        public string AccessKeyId { get; private set; }
        public string AccessKeySecret { get; private set; }

        public static DefaultProfile GetProfile(string regionId, string accessKeyId, string accessKeySecret)
        {
            // The regionId is dropped here, unlike the SDK, whose profile keeps it as the region
            // of its requests.
            return new DefaultProfile { AccessKeyId = accessKeyId, AccessKeySecret = accessKeySecret };
        }

        // The stand-in's endpoint is the SmsEndpoint setting (this machine), whatever domain the caller names.
        public static void AddEndpoint(string endpointName, string regionId, string product, string domain)
        {
        }
    }
}

namespace Aliyun.Acs.Core
{
    public abstract class AcsResponse
    {
        public string RequestId { get; set; }
    }

    public abstract class AcsRequest<T> where T : AcsResponse
    {
        internal abstract T Answer(IClientProfile profile);
    }

    public interface IAcsClient
    {
        T GetAcsResponse<T>(AcsRequest<T> request) where T : AcsResponse;
    }

    public class DefaultAcsClient : IAcsClient
    {
        private readonly IClientProfile _profile;

        public DefaultAcsClient(IClientProfile profile)
        {
            _profile = profile;
        }

        public T GetAcsResponse<T>(AcsRequest<T> request) where T : AcsResponse
        {
            if (string.IsNullOrEmpty(_profile?.AccessKeyId) || string.IsNullOrEmpty(_profile.AccessKeySecret))
                throw new ClientException("SDK.InvalidProfile", "No credentials were given.");
            // Nothing is signed or sent, unlike the SDK's client, which calls the service over
            // HTTP. Here the request answers itself from SmsService.
            return request.Answer(_profile);
        }
    }
}

namespace Aliyun.Acs.Dysmsapi.Model.V20170525
{
    public class SendSmsResponse : Aliyun.Acs.Core.AcsResponse
    {
        public string Code { get; set; }
        public string Message { get; set; }
        public string BizId { get; set; }
    }

    public class SendSmsRequest : Aliyun.Acs.Core.AcsRequest<SendSmsResponse>
    {
        public string PhoneNumbers { get; set; }
        public string SignName { get; set; }
        public string TemplateCode { get; set; }
        public string TemplateParam { get; set; }

        internal override SendSmsResponse Answer(IClientProfile profile)
        {
            string[] error = SmsService.Send(profile.AccessKeyId, PhoneNumbers, SignName, TemplateCode, TemplateParam, out string bizId);
            return new SendSmsResponse
            {
                Code = error == null ? "OK" : error[0],
                Message = error == null ? "OK" : error[1],
                BizId = bizId,
                RequestId = SmsService.NewRequestId()
            };
        }
    }
}
