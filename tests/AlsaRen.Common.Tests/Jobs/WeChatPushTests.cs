/*
 * Checks the WeChat helpers: building the JSON body of a template message, the JS-SDK config
 * signature, reading a jsapi ticket already cached in Redis, the token for an unknown platform,
 * and RSA signing with a PEM private key. The ticket test writes to Redis, which lies outside the
 * database transaction, so it deletes its key in finally.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using Newtonsoft.Json.Linq;
using RedisHelp;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class WeChatPushTests
    {
        private readonly Transaction _transaction;

        public WeChatPushTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void TemplateMessageCarriesKeywordsUpToTheRowCountAndTheMiniProgramLink()
        {
            string details = "[{\"PUSH_TITLE\":\"new order\",\"PUSH_FIRSTCONTENT\":\"A1\",\"PUSH_SECONDCONTENT\":\"B2\",\"PUSH_THIRDCONTENT\":\"C3\",\"PUSH_LASTCONTENT\":\"bye\"}]";
            // The row count of 2 limits the message to keyword1 and keyword2, so PUSH_THIRDCONTENT
            // is dropped. The first field takes PUSH_TITLE and remark takes PUSH_LASTCONTENT.
            string post = WeChatPush.GetJsonString("TPL1", "openid9243", "http://127.0.0.1/x", details, 2,
                WeChatPush.GetMiniprogramSet("wxapp9243", "pages/order/main", "&orderInternal=12"));

            JObject message = JObject.Parse(post);
            Assert.Equal("openid9243", message["touser"].ToString());
            Assert.Equal("TPL1", message["template_id"].ToString());
            // The page path is the path, then '?id=', then the extra text exactly as given, so
            // '&orderInternal=12' follows an empty id.
            Assert.Equal("pages/order/main?id=&orderInternal=12", message["miniprogram"]["pagepath"].ToString());
            Assert.Equal("new order", message["data"]["first"]["value"].ToString());
            Assert.Equal("B2", message["data"]["keyword2"]["value"].ToString());
            Assert.Null(message["data"]["keyword3"]);
            Assert.Equal("bye", message["data"]["remark"]["value"].ToString());
        }

        /// <summary>
        /// The url ends in the fragment '#top', which must be cut off before the ordered fields are
        /// hashed, or the expected digest will not match.
        /// </summary>
        [Fact]
        public void JsSdkSignatureIsTheSha1OfTheOrderedFieldsWithoutTheUrlFragment()
        {
            // The worked example of the JS-SDK's signature rule.
            Assert.Equal("0f9de62fce790f9a083d5c99e95740ceb90c27ed", WeChatPush.GetConfigSignature(new SignatureModel
            {
                jsapi_ticket = "sM4AOVdWfPE4DxkXGEs8VMCPGGVi4C3VM0P37wVUCFvkVAy_90u5h9nbSlYy3-Sl-HhTdfl2fzFy1AOcHKP7qg",
                noncestr = "Wm3WZYTPz0wzccnW", timestamp = "1414587457", url = "http://mp.weixin.qq.com?params=value#top"
            }));
        }

        [Fact]
        public void CachedJsapiTicketIsReusedWhileValidAndUnknownPlatformGetsNoToken()
        {
            // The cached JSON holds the ticket, expires_in of 7200 and curTime of now, so it is
            // still valid and the helper returns T9243 from it.
            var redis = new RedisHelper();
            // The cache key is 'JsapiTicketWithAPPID' followed by the app id that is passed to the
            // helper.
            string key = "JsapiTicketWithAPPIDwx9243";
            try
            {
                redis.StringSet(key, new JObject { ["ticket"] = "T9243", ["expires_in"] = 7200, ["curTime"] = DateTime.Now.ToString() }.ToString());
                Assert.Equal("T9243", WeChatPush.GetJsapiTicket(_transaction, redis, "wx9243", "token", "publicprogram", true));
            }
            finally
            {
                // Redis is not rolled back with the transaction, so the key is removed here
                // whether or not the assertion passed.
                redis.KeyDelete(key);
            }
            // A platform name the helper does not know yields an empty token rather than an
            // exception.
            Assert.Equal("", WeChatPush.GetAccessToken(_transaction, redis, "wx9243", "other"));
        }

        [Fact]
        public void PayloadIsSignedSha256WithRsaByAnOpenSslPemKeyAndTextWithoutAKeyIsRefused()
        {
            var generator = new Org.BouncyCastle.Crypto.Generators.RsaKeyPairGenerator();
            // A fresh 1024-bit RSA pair is written out as OpenSSL PEM text, the form that
            // LoadPrivateKey reads.
            generator.Init(new Org.BouncyCastle.Crypto.KeyGenerationParameters(new Org.BouncyCastle.Security.SecureRandom(), 1024));
            var pair = generator.GenerateKeyPair();
            var pem = new System.IO.StringWriter();
            new Org.BouncyCastle.OpenSsl.PemWriter(pem).WriteObject(pair);

            byte[] signature = WeChatPush.GenerateSignature(WeChatPush.LoadPrivateKey(pem.ToString()), "amount=1&order=订单9243");
            // The signature is verified with the public key over the UTF-8 bytes of the same text,
            // so the signer must hash UTF-8 bytes. This matters for the non-ASCII characters in
            // the order.
            var verifier = Org.BouncyCastle.Security.SignerUtilities.GetSigner("SHA256withRSA");
            verifier.Init(false, pair.Public);
            byte[] data = System.Text.Encoding.UTF8.GetBytes("amount=1&order=订单9243");
            verifier.BlockUpdate(data, 0, data.Length);
            Assert.True(verifier.VerifySignature(signature));

            // Assert.Throws demands exactly Exception, not a subclass, when the text holds no key.
            Assert.Throws<Exception>(() => WeChatPush.LoadPrivateKey("no key here"));
        }
    }
}
