using System.Collections.Generic;
using AlsaRen.Common;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using RedisHelp;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class WebSocketHelperTests
    {
        public WebSocketHelperTests(DatabaseFixture fixture) { }

        // The job reads the shop's tills through its own OracleHelper connection, so the rows are committed and removed here.
        [Fact]
        public void PushForAShopIsKeptOfflineForEachTillUntilTheTillAnswers()
        {
            var oracle = new OracleHelper("");
            var redis = new RedisHelper(2, System.Configuration.ConfigurationManager.AppSettings["RevenueRedisConfig"]);
            var tillA = new SocketUserModel { ServerpartCode = "SP9245", ShopCode = "SH9245", MachineCode = "M1" };
            try
            {
                oracle.ExcuteSql(@"INSERT INTO HIGHWAY_EXCHANGE.T_MACHINEUSEAGERECORD (MACHINEUSEAGERECORD_ID, SERVERPARTCODE, SHOPCODE, MACHINECODE)
                    SELECT 9245001, 'SP9245', 'SH9245', 'M1' FROM DUAL UNION ALL SELECT 9245002, 'SP9245', 'SH9245', 'M2' FROM DUAL");
                foreach (string table in new[] { "3", "12" })
                    WebSocketHelper.SendNewMsgToClient(new List<SocketUserModel>(), null, "{\"ServerpartCode\":\"SP9245\",\"ShopCode\":\"SH9245\",\"Data\":{\"TableName\":\""
                        + table + "\",\"OperateTime\":\"2024-03-05 10:00:00\",\"SocketMsgGuid\":\"g9245\",\"SocketContent\":\"W7\"}}", oracle);

                Assert.Equal("12:W7,3", Sorted(WebSocketHelper.GetOfflineMsg(tillA).Data.TableName));
                Assert.Equal("offlineMsg", WebSocketHelper.GetOfflineMsg(tillA).ConnectValue);
                Assert.NotNull(WebSocketHelper.GetOfflineMsg("SP9245SH9245M2", redis));

                Assert.True(WebSocketHelper.DeleteOfflineMsg("SP9245SH9245M1", "3", redis));
                Assert.Equal("12:W7", WebSocketHelper.GetOfflineMsg("SP9245SH9245M1", redis).TableName);
                WebSocketHelper.DeleteOfflineMsg("SP9245SH9245M1", "12:W7", redis);
                Assert.Null(WebSocketHelper.GetOfflineMsg(tillA));
            }
            finally
            {
                oracle.ExcuteSql("DELETE FROM HIGHWAY_EXCHANGE.T_MACHINEUSEAGERECORD WHERE MACHINEUSEAGERECORD_ID IN (9245001, 9245002)");
                redis.KeyDelete("OfflineMsg:SP9245SH9245M1");
                redis.KeyDelete("OfflineMsg:SP9245SH9245M2");
            }
        }

        private static string Sorted(string list)
        {
            var items = new List<string>(list.Split(','));
            items.Sort(System.StringComparer.Ordinal);
            return string.Join(",", items);
        }
    }
}
