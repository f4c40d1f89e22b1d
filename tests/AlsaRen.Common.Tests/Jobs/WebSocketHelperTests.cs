/*
 * Checks the WebSocket push job that sends change notices to a shop's tills. A notice for a shop
 * is stored in Redis under 'OfflineMsg:' plus the serverpart, shop and machine codes, once for
 * each till the shop has in T_MACHINEUSEAGERECORD. A till's reply naming tables removes them from
 * its entry, and a till that connects later is sent its entry marked offlineMsg. The first test
 * runs all this with no connections; the second uses real loopback WebSocket connections.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AlsaRen.Common;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using MySqlConnector;
using Newtonsoft.Json.Linq;
using RedisHelp;
using SuperMap.RealEstate.ServiceModel;
using SuperSocket.WebSocket;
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
            // A till's identity is its three codes joined together, 'SP9245SH9245M1', and that
            // string also names its Redis key.
            var tillA = new SocketUserModel { ServerpartCode = "SP9245", ShopCode = "SH9245", MachineCode = "M1" };
            try
            {
                oracle.ExcuteSql(@"INSERT INTO HIGHWAY_EXCHANGE.T_MACHINEUSEAGERECORD (MACHINEUSEAGERECORD_ID, SERVERPARTCODE, SHOPCODE, MACHINECODE)
                    SELECT 9245001, 'SP9245', 'SH9245', 'M1' FROM DUAL UNION ALL SELECT 9245002, 'SP9245', 'SH9245', 'M2' FROM DUAL");
                // No session is connected, so both notices only reach the offline store, once for
                // each of the two tills.
                foreach (string table in new[] { "3,5", "12" })
                    WebSocketHelper.SendNewMsgToClient(new List<SocketUserModel>(), null, "{\"ServerpartCode\":\"SP9245\",\"ShopCode\":\"SH9245\",\"Data\":{\"TableName\":\""
                        + table + "\",\"OperateTime\":\"2024-03-05 10:00:00\",\"SocketMsgGuid\":\"g9245\",\"SocketContent\":\"W7\"}}", oracle);

                // Entries collect as a comma list, and a notice that has SocketContent is stored
                // as table:content. The order is not fixed, so the list is sorted ordinally:
                // '3,5,12:W7' becomes '12:W7,3,5'.
                Assert.Equal("12:W7,3,5", Sorted(WebSocketHelper.GetOfflineMsg(tillA).Data.TableName));
                // Reading by model wraps the entry in a message whose ConnectValue is offlineMsg.
                Assert.Equal("offlineMsg", WebSocketHelper.GetOfflineMsg(tillA).ConnectValue);
                // Till M2 has a copy of its own.
                Assert.NotNull(WebSocketHelper.GetOfflineMsg("SP9245SH9245M2", redis));

                // Deleting '3,5' removes just those items and leaves '12:W7'.
                Assert.True(WebSocketHelper.DeleteOfflineMsg("SP9245SH9245M1", "3,5", redis));
                Assert.Equal("12:W7", WebSocketHelper.GetOfflineMsg("SP9245SH9245M1", redis).TableName);
                WebSocketHelper.DeleteOfflineMsg("SP9245SH9245M1", "12:W7", redis);
                // Once the last item is deleted, reading gives null rather than an empty entry.
                Assert.Null(WebSocketHelper.GetOfflineMsg(tillA));
            }
            finally
            {
                oracle.ExcuteSql("DELETE FROM HIGHWAY_EXCHANGE.T_MACHINEUSEAGERECORD WHERE MACHINEUSEAGERECORD_ID IN (9245001, 9245002)");
                redis.KeyDelete("OfflineMsg:SP9245SH9245M1");
                redis.KeyDelete("OfflineMsg:SP9245SH9245M2");
            }
        }

        // The host hands each till's connection and each message it gets to the job; here a till connects over a real WebSocket.
        [Fact]
        public void PushReachesTheConnectedTillAndATillComingOnlineGetsWhatItMissed()
        {
            var oracle = new OracleHelper("");
            var redis = new RedisHelper(2, System.Configuration.ConfigurationManager.AppSettings["RevenueRedisConfig"]);
            // Port 0 lets the system pick a free loopback port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                oracle.ExcuteSql(@"INSERT INTO HIGHWAY_EXCHANGE.T_MACHINEUSEAGERECORD (MACHINEUSEAGERECORD_ID, SERVERPARTCODE, SHOPCODE, MACHINECODE)
                    SELECT 9245003, 'SP9246', 'SH9246', 'M1' FROM DUAL UNION ALL SELECT 9245004, 'SP9246', 'SH9246', 'M2' FROM DUAL");
                using (ClientWebSocket tillA = new ClientWebSocket(), tillB = new ClientWebSocket())
                {
                    // Only M1 is connected when the notice is sent.
                    var sessions = new List<SocketUserModel> { new SocketUserModel { ServerpartCode = "SP9246", ShopCode = "SH9246", MachineCode = "M1", UserSession = Connect(listener, tillA) } };
                    WebSocketHelper.SendNewMsgToClient(sessions, null, "{\"ServerpartCode\":\"SP9246\",\"ShopCode\":\"SH9246\",\"Data\":{\"TableName\":\"3\",\"OperateTime\":\"2024-03-05 10:00:00\",\"SocketMsgGuid\":\"g9246\"}}", oracle);
                    // The connected till gets the notice as it was sent. M2 is also recorded for
                    // the shop but is not connected.
                    Assert.Equal("3", (string)JObject.Parse(Receive(tillA))["Data"]["TableName"]);

                    // The till's answer clears its offline copy; the till that was away still has its own.
                    WebSocketHelper.SendNewMsgToClient(sessions, sessions[0].UserSession, "{\"ConnectValue\":\"received\",\"Data\":{\"TableName\":\"3\"}}", oracle);
                    Assert.Null(WebSocketHelper.GetOfflineMsg(sessions[0]));

                    // M2 now connects and is added to the session list.
                    var tillM2 = new SocketUserModel { ServerpartCode = "SP9246", ShopCode = "SH9246", MachineCode = "M2", UserSession = Connect(listener, tillB) };
                    sessions.Add(tillM2);
                    // The fourth argument is built from the test database's connection string as
                    // host:port, then 'db', user and password, separated by commas.
                    var database = new MySqlConnectionStringBuilder(Transaction.ConnectionString);
                    WebSocketHelper.SendOfflineMsgToRemotePoint(sessions, tillM2.UserSession, tillM2, database.Server + ":" + database.Port + ",db," + database.UserID + "," + database.Password);
                    JObject missed = JObject.Parse(Receive(tillB));
                    // The missed notice arrives marked offlineMsg and carries table 3, which M2
                    // never answered.
                    Assert.Equal("offlineMsg", (string)missed["ConnectValue"]);
                    Assert.Equal("3", (string)missed["Data"]["TableName"]);
                }
            }
            finally
            {
                listener.Stop();
                oracle.ExcuteSql("DELETE FROM HIGHWAY_EXCHANGE.T_MACHINEUSEAGERECORD WHERE MACHINEUSEAGERECORD_ID IN (9245003, 9245004)");
                redis.KeyDelete("OfflineMsg:SP9246SH9246M1");
                redis.KeyDelete("OfflineMsg:SP9246SH9246M2");
            }
        }

        /// <summary>
        /// ConnectAsync is started first because AcceptTcpClient blocks until a client arrives. The
        /// session is built on the accepted connection, and the client's connect must finish within
        /// 5 seconds.
        /// </summary>
        private static WebSocketSession Connect(TcpListener listener, ClientWebSocket till)
        {
            Task connecting = till.ConnectAsync(new Uri("ws://" + listener.LocalEndpoint + "/"), CancellationToken.None);
            var session = new WebSocketSession(listener.AcceptTcpClient());
            Assert.True(connecting.Wait(5000));
            return session;
        }

        private static string Receive(ClientWebSocket till)
        {
            // This is a single receive into an 8192-byte buffer, so a message is read whole only
            // if it fits in the buffer and arrives in one frame.
            var buffer = new byte[8192];
            Task<WebSocketReceiveResult> receiving = till.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
            Assert.True(receiving.Wait(5000));
            return Encoding.UTF8.GetString(buffer, 0, receiving.Result.Count);
        }

        /// <summary>
        /// Sorting ordinally makes lists compare equal whatever order the job stored their items
        /// in.
        /// </summary>
        private static string Sorted(string list)
        {
            var items = new List<string>(list.Split(','));
            items.Sort(System.StringComparer.Ordinal);
            return string.Join(",", items);
        }
    }
}
