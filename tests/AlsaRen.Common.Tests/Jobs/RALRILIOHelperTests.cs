// RALRILIOHelper: the token cached in Redis is reused while valid; an expired one logs in again
// (against a listener on 127.0.0.1 at the configured RALRILIOUrl) with the cached key and secret.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using Newtonsoft.Json;
using RedisHelp;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// It joins the Database collection even though it uses no transaction. Taking the fixture
    /// keeps it in series with the database tests that share Redis and the network.
    /// </summary>
    [Collection("Database")]
    public class RALRILIOHelperTests
    {
        /// <summary>
        /// The fixture argument is unused.
        /// </summary>
        public RALRILIOHelperTests(DatabaseFixture fixture) { }

        /// <summary>
        /// Serves exactly one request on a worker thread. It blocks in GetContext until the helper
        /// calls, writes the given JSON body as UTF-8, closes the response and returns the
        /// request's path and query for the test to check.
        /// </summary>
        private static Task<string> Answer(HttpListener listener, string body)
        {
            return Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                string url = context.Request.Url.PathAndQuery;
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
                return url;
            });
        }

        [Fact]
        public async Task CachedTokenIsReusedAndExpiredOneRenewed()
        {
            // Uses the real Redis connection. The finally block deletes the key, so a failing
            // assertion does not leave a token behind.
            var redis = new RedisHelper();
            string failure = "";
            try
            {
                // This cached token is still valid for an hour. No listener is running yet, so
                // GetAHJKtoken has to return it without any HTTP call.
                redis.StringSet("AHJKtoken", JsonConvert.SerializeObject(new tokenModel { appKey = "k165", appSecret = "s165", token = "t-live", overdueTime = DateTime.Now.AddHours(1) }));
                var token = new tokenModel();
                Assert.True(RALRILIOHelper.GetAHJKtoken(ref token, redis, ref failure));
                Assert.Equal("t-live", token.token);

                // Same key and secret, but the token expired an hour ago, which forces a new
                // login.
                redis.StringSet("AHJKtoken", JsonConvert.SerializeObject(new tokenModel { appKey = "k165", appSecret = "s165", token = "t-old", overdueTime = DateTime.Now.AddHours(-1) }));
                using (var listener = new HttpListener())
                {
                    listener.Prefixes.Add("http://127.0.0.1:8080/ralrilio/");
                    listener.Start();
                    // Answer is started before the helper call, because the listener must already
                    // be waiting when the login request arrives.
                    Task<string> request = Answer(listener, "{\"code\":\"0\",\"token\":\"t-new\",\"expire\":7200}");
                    Assert.True(RALRILIOHelper.GetAHJKtoken(ref token, redis, ref failure));
                    // The login goes to sys/auth/token/login, with the cached appKey and appSecret
                    // as query parameters.
                    Assert.Equal("/ralrilio/sys/auth/token/login?appKey=k165&appSecret=s165", await request);
                    // The renewed token is written back to Redis under the same key.
                    Assert.Equal("t-new", JsonConvert.DeserializeObject<tokenModel>(redis.StringGet("AHJKtoken")).token);
                    // An expire of 7200 seconds puts the overdue time about two hours ahead, so it
                    // is later than now plus 119 minutes.
                    Assert.True(token.overdueTime > DateTime.Now.AddMinutes(119));

                    // With no cached token, the helper still sends a login request. A reply with
                    // code "1" makes it return false and copy msg into failure.
                    redis.KeyDelete("AHJKtoken");
                    request = Answer(listener, "{\"code\":\"1\",\"msg\":\"bad key\"}");
                    Assert.False(RALRILIOHelper.GetAHJKtoken(ref token, redis, ref failure));
                    Assert.Equal("bad key", failure);
                }
            }
            finally
            {
                redis.KeyDelete("AHJKtoken");
            }
        }
    }
}
