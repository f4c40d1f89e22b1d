// Plain HTTP calls to the platform's and partners' web APIs: POST a body or GET a URL, answer the response text.
using System.IO;
using System.Net;
using System.Text;

namespace AlsaRen.Common
{
    public static class HttpUtil
    {
        /// <summary>POSTs data (UTF-8) to url; timeout in milliseconds, 0 for the default.</summary>
        public static string HttpUrlPost(string data, string url, string contentType = "application/x-www-form-urlencoded",
            int timeout = 0, SecurityProtocolType securityProtocol = SecurityProtocolType.SystemDefault)
        {
            HttpWebRequest request = Create(url, "POST", contentType, timeout, securityProtocol);
            // A null body is sent as empty. ContentLength counts UTF-8 bytes, not characters, so a
            // two-character Chinese text is 6 bytes.
            byte[] body = Encoding.UTF8.GetBytes(data ?? "");
            request.ContentLength = body.Length;
            // Disposing the request stream completes the body before the response is requested.
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            return Read(request);
        }

        public static string HttpUrlGet(string url, string contentType = "application/x-www-form-urlencoded",
            int timeout = 0, SecurityProtocolType securityProtocol = SecurityProtocolType.SystemDefault)
        {
            // GET sends no body, but contentType is still set on the request.
            return Read(Create(url, "GET", contentType, timeout, securityProtocol));
        }

        private static HttpWebRequest Create(string url, string method, string contentType, int timeout, SecurityProtocolType securityProtocol)
        {
            if (securityProtocol != SecurityProtocolType.SystemDefault)
            {
                // ServicePointManager.SecurityProtocol applies to the whole process, so setting it
                // here also changes every later request, not only this one.
                ServicePointManager.SecurityProtocol = securityProtocol;
            }
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.ContentType = contentType;
            // A zero or negative timeout keeps HttpWebRequest's default of 100 seconds.
            if (timeout > 0)
            {
                request.Timeout = timeout;
            }
            return request;
        }

        private static string Read(HttpWebRequest request)
        {
            try
            {
                // Failures that come with no response, such as a timeout or a refused connection,
                // are not caught and reach the caller as WebException.
                using (WebResponse response = request.GetResponse())
                {
                    return ReadBody(response);
                }
            }
            catch (WebException ex) when (ex.Response != null)
            {
                // A service that answers with an error status still answers with its text.
                using (WebResponse response = ex.Response)
                {
                    return ReadBody(response);
                }
            }
        }

        private static string ReadBody(WebResponse response)
        {
            // The body is always decoded as UTF-8, whatever charset the response declares.
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
