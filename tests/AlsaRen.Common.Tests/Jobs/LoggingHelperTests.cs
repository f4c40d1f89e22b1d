// LoggingHelper: a platform user signs in with the salted MD5 of the password; a token finds the user again.
using System;
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class LoggingHelperTests
    {
        /// <summary>
        /// Base user id; the lock test and the disabled test use User + 1 and User + 2 so each test
        /// has its own row.
        /// </summary>
        private const int User = 9124001;
        private readonly Transaction _transaction;

        public LoggingHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        private string AddUser(int id)
        {
            // A random passport per call keeps the redis key login:<passport> apart between runs.
            string passport = "u124" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The stored password is the encrypted plain text, while sign-in sends the MD5 of
            // password plus passport; USER_CITYAUTHORITY "11 12" is space-separated and comes back
            // as ServerpartIds "11,12".
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USER (USER_ID, USER_NAME, USER_PASSPORT, USER_PASSWORD, USER_PATTERN, USER_STATUS, USER_CITYAUTHORITY, BUSINESSMAN_ID, BUSINESSMAN_NAME) VALUES (@id, 'name124', @p, @pw, 2000, 1, '11 12', 9124, 'bm124')",
                new Dictionary<string, object> { { "id", id }, { "p", passport }, { "pw", "secret".ToEncrypt() } });
            return passport;
        }

        [Fact]
        public void UserSignsInWithSaltedPasswordAndIsFoundByToken()
        {
            string passport = AddUser(User);
            var redis = new RedisHelp.RedisHelper();
            var info = new PassportInfo();
            string failure = "";

            // A wrong hash fails; the failure text includes 1 after this first failure and 5 after
            // five failures in the lock test.
            Assert.False(LoggingHelper.UserLogin(_transaction, passport, MD5Util.GetMD5("wrong" + passport), ref info, ref failure, redis, "127.0.0.1", "", "", ""));
            Assert.Contains("1", failure);
            failure = "";
            // An upper-cased hash of the right password is accepted.
            Assert.True(LoggingHelper.UserLogin(_transaction, passport, MD5Util.GetMD5("secret" + passport).ToUpper(), ref info, ref failure, redis, "127.0.0.1", "", "", ""));
            Assert.Equal(User, info.ID);
            Assert.Equal("11,12", info.ServerpartIds);
            Assert.Equal(9124, info.BusinessManID);
            // A successful sign-in leaves no login:<passport> entry in redis.
            Assert.Null(redis.StringGet("login:" + passport));
            // ID_Encrypted finds the same user again, whose UserName is the passport.
            Assert.Equal(passport, LoggingHelper.GetPassportInfoById(_transaction, info.ID_Encrypted).UserName);
            // The token is put into the accessToken hash by hand so LogoutPlatform has an entry to
            // remove.
            redis.HashSet("accessToken", info.UserToken, passport);
            Assert.True(LoggingHelper.LogoutPlatform(redis, info.UserToken));
            Assert.False(redis.HashExists("accessToken", info.UserToken));

            var byToken = new PassportInfo();
            // GetPassportInfoByToken takes no redis argument, and the token still finds the user
            // after logout.
            Assert.True(LoggingHelper.GetPassportInfoByToken(_transaction, info.UserToken, ref byToken, ref failure));
            Assert.Equal("name124", byToken.Name);
            // A token created two hours in the past is refused both by the lookup and by
            // CheckSession.
            string old = LoggingHelper.CreateAccessToken(User, "name124", DateTime.Now.AddHours(-2), null, null);
            Assert.False(LoggingHelper.GetPassportInfoByToken(_transaction, old, ref byToken, ref failure));
            Assert.False(LoggingHelper.CheckSession(old));
        }
        [Fact]
        public void DisabledAccountIsRefusedCountedAndLogged()
        {
            string passport = AddUser(User + 2);
            // USER_STATUS 0 on this row makes the correct password fail.
            _transaction.ExecuteNonQuery("UPDATE PLATFORM_FRAMEWORK.T_USER SET USER_STATUS = 0 WHERE USER_ID = " + (User + 2));
            var redis = new RedisHelp.RedisHelper();
            var info = new PassportInfo();
            string failure = "";
            Assert.False(LoggingHelper.UserLogin(_transaction, passport, MD5Util.GetMD5("secret" + passport), ref info, ref failure, redis, "10.0.0.9", "", "", ""));
            Assert.Equal("账户已失效！", failure);
            // A refused sign-in still raises errorCounts in the JSON kept under login:<passport>;
            // the key is deleted afterwards so a rerun starts from zero.
            Assert.Contains("\"errorCounts\": 1", redis.StringGet("login:" + passport));
            redis.KeyDelete("login:" + passport);
            var log = _transaction.ExecuteDataTable("SELECT OPERATELOG_TYPE, OPERATELOG_DESC FROM PLATFORM_FRAMEWORK.T_OPERATELOG WHERE USER_PASSPORT = @p AND USER_LOGINIP = '10.0.0.9'",
                new Dictionary<string, object> { { "p", passport } });
            // An operate-log row is written with type 1001 and the failure text, found here by
            // passport and client address.
            Assert.Equal("1001 账户已失效！", log.Rows[0][0] + " " + log.Rows[0][1]);
        }

        [Fact]
        public void FiveWrongPasswordsLockTheAccountForTenMinutes()
        {
            string passport = AddUser(User + 1);
            var redis = new RedisHelp.RedisHelper();
            var info = new PassportInfo();
            string failure = "";
            // Five wrong passwords in a row lock the account: the sixth attempt fails even with
            // the right hash.
            for (int i = 0; i < 5; i++)
                Assert.False(LoggingHelper.UserLogin(_transaction, passport, "wrong", ref info, ref failure, redis, "", "", "", ""));
            Assert.False(LoggingHelper.UserLogin(_transaction, passport, MD5Util.GetMD5("secret" + passport), ref info, ref failure, redis, "", "", "", ""));
            Assert.Contains("5", failure);

            // Backdating errorTime by 11 minutes, past the ten-minute lock, lets the right
            // password through again.
            redis.StringSet("login:" + passport, "{\"errorCounts\":5,\"errorTime\":\"" + DateTime.Now.AddMinutes(-11).ToString("yyyy-MM-dd HH:mm:ss") + "\"}");
            Assert.True(LoggingHelper.UserLogin(_transaction, passport, MD5Util.GetMD5("secret" + passport), ref info, ref failure, redis, "", "", "", ""));
            redis.KeyDelete("login:" + passport);
        }
    }
}
