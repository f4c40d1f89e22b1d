/*
 * Relays WebSocket traffic between the management platform and cashier machines, and keeps a Redis
 * copy of pending commands for machines that are offline. SendNewMsgToClient handles each received
 * message. A message without ConnectValue is a platform command: it is logged, stored for each
 * machine of the shop as offline data, and forwarded by shop code through the first
 * SendMsgToRemotePoint overload. A message with ConnectValue is cashier feedback, which clears the
 * matching offline entries. When a machine connects, SendOfflineMsgToRemotePoint merges its stored
 * entries into one message and sends it through the session overload. The session list passed in
 * by callers is only searched here, never changed.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RedisHelp;
using SuperSocket.WebSocket;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using static HZQR.Common.WebSocketEnum;

namespace AlsaRen.Common.GeneralMethod
{
    public class WebSocketHelper
    {
        /// <summary>
        /// 接收到的消息发送给服务端
        /// </summary>
        public static void SendNewMsgToClient(List<SocketUserModel> SocketSessionList, WebSocketSession session, string ReceivedMsg, OracleHelper _OracleHelper)
        {
            // Results holds the status code written with the feedback log: 3000 for ordinary
            // feedback, 4000 for a Success or Fail result.
            int  Results = 0;
            bool AllowRecord = false;
            string Content;
            string TableName = "";
            string Client_Name = "";
            string SocketContent = "";
            string LogGuid = "";
            decimal OperateTime = 0;//操作时间（yyyyMMddHHmmss）
            DateTime? ReceivedTime = null;//接收时间
            JObject receivedJobj = null;
            try
            {
                try
                {
                    // If the message is not valid JSON, the empty catch below leaves receivedJobj
                    // null, so the ConnectValue check throws and the outer catch logs it as an
                    // exception.
                    receivedJobj = JObject.Parse(ReceivedMsg);

                    //记录下发SQL日志时，需要赋值时间和内容
                    if (receivedJobj["Data"] != null && receivedJobj["Data"]["TableName"] != null)
                    {
                        // Client_Name keeps the raw comma-separated code list, for example "3,10",
                        // which is later used as the offline table list; TableName gets the
                        // DownloadTable enum names of the same codes.
                        Client_Name = receivedJobj["Data"]["TableName"].ToString();
                        foreach (string str in receivedJobj["Data"]["TableName"].ToString().Split(','))
                        {
                            // Any code equal to 10 turns on Oracle logging of this message; other
                            // codes only add names.
                            if (str == "10")
                            {
                                AllowRecord = true;
                            }
                            // Codes that don't parse become 0, and a code with no DownloadTable
                            // member adds an empty part, so the list can read "Name,".
                            TableName += (TableName == "" ? "" : ",") + Enum.GetName(typeof(DownloadTable), TypeParseExtenions.TryParseToInt(str, 0));
                        }
                        ReceivedTime = TypeParseExtenions.TryParseToDateTime(receivedJobj["Data"]["OperateTime"]);
                        // The time is stored as a yyyyMMddHHmmss number, so a time of 14:05:09
                        // ends in the digits 140509.
                        OperateTime = TypeParseExtenions.TryParseToDecimal(ReceivedTime.Value.ToString("yyyyMMddHHmmss"));
                        LogGuid = TypeParseExtenions.TryParseToString(receivedJobj["Data"]["SocketMsgGuid"]);
                        // SocketContent is the per-command content that travels with the offline
                        // entry.
                        SocketContent = TypeParseExtenions.TryParseToString(receivedJobj["Data"]["SocketContent"]);
                    }
                }
                catch { }

                // A message without ConnectValue is a command from the platform; anything with
                // ConnectValue comes back from a cashier machine.
                if (receivedJobj["ConnectValue"] == null || receivedJobj["ConnectValue"].ToString() == "")//推送的内容
                {
                    // The target is read from the top-level ServerpartCode and ShopCode of the
                    // message, not from the sending session; MachineCode stays unset, so the 1000
                    // log row has no machine.
                    var socketUserModel = GetSocketUserModel(ReceivedMsg);
                    Content = "接收到“综管平台”发送的指令：" + ReceivedMsg;
                    LogUtil.WriteLog(Content);
                    if (AllowRecord)
                    {
                        //记录发送日志
                        DataTransfer.RecordLogToOracle(_OracleHelper, socketUserModel.ServerpartCode, socketUserModel.ShopCode, socketUserModel.MachineCode, OperateTime, TableName, Content, 1000, LogGuid);
                    }
                    //插入离线
                    if (!string.IsNullOrWhiteSpace(Client_Name) && Client_Name != "11")
                    {
                        // Code 11 and messages without a table list are forwarded but not kept for
                        // offline machines; the rest are written once per machine of the shop,
                        // looked up in Oracle.
                        RedisHelper redisHelper = new RedisHelper(2, RevenueRedisConfig);
                        RecordOfflineMsgToRedis(socketUserModel.ServerpartCode + socketUserModel.ShopCode, Client_Name, ReceivedTime, SocketContent, _OracleHelper, redisHelper);
                    }
                    // The offline copy is written before forwarding, so an online machine receives
                    // the command now and keeps the stored entry until its feedback deletes it. A
                    // missing top-level ServerpartCode or ShopCode throws here and ends in the
                    // outer catch.
                    SendMsgToRemotePoint(SocketSessionList, receivedJobj["ServerpartCode"].ToString() + receivedJobj["ShopCode"].ToString(), ReceivedMsg, _OracleHelper);
                }
                else
                {
                    //客户端反馈

                    var socketUserModel = GetSocketUserModel(SocketSessionList, session);
                    // The sender is found by its session; if it isn't in the list, socketUserModel
                    // is null and the logging below throws into the outer catch.
                    if (receivedJobj["ConnectValue"].ToString() == "Success" || receivedJobj["ConnectValue"].ToString() == "Fail")
                    {
                        Content = "接收到收银机执行的结果：" + receivedJobj["ConnectValue"]?.ToString();
                        LogUtil.WriteLog("接收到收银机【服务区编码：" + socketUserModel.ServerpartCode + "，门店编码：" + socketUserModel.ShopCode + "，机器编号：" + socketUserModel.MachineCode + "】执行的结果：" + receivedJobj["ConnectValue"]?.ToString());
                        Results = 4000;
                    }
                    else
                    {
                        Content = "接收到收银机反馈的信息：" + ReceivedMsg;
                        LogUtil.WriteLog("接收到收银机【服务区编码：" + socketUserModel.ServerpartCode + "，门店编码：" + socketUserModel.ShopCode + "，机器编号：" + socketUserModel.MachineCode + "】反馈的信息：" + ReceivedMsg);
                        Results = 3000;
                        //删除离线
                        if (receivedJobj["Data"] != null && receivedJobj["Data"]["TableName"] != null)
                        {
                            // Ordinary feedback carrying Data.TableName confirms receipt, so those
                            // codes are removed from this machine's offline entries, keyed by
                            // serverpart, shop and machine code together.
                            RedisHelper redisHelper = new RedisHelper(2, RevenueRedisConfig);
                            DeleteOfflineMsg(socketUserModel.ServerpartCode + socketUserModel.ShopCode + socketUserModel.MachineCode, receivedJobj["Data"]["TableName"].ToString(), redisHelper);
                        }
                    }
                    // Feedback is logged to Oracle only when its own Data.TableName contained 10,
                    // since AllowRecord comes from the parsed received message.
                    if (AllowRecord)
                    {
                        //记录发送日志
                        DataTransfer.RecordLogToOracle(_OracleHelper, socketUserModel.ServerpartCode, socketUserModel.ShopCode, socketUserModel.MachineCode, OperateTime, TableName, Content, Results, LogGuid);
                    }
                }

          
            }
            catch (Exception ex)
            {
                var Error = "发送指令给收银机出现异常：" + ex.Message;
                // The error reaches Oracle and the daily error file only when LogRecordState
                // returns false for code 9999 and this text; otherwise it is dropped.
                if (!DataTransfer.LogRecordState(_OracleHelper, 9999, Error))
                {
                    DataTransfer.RecordLogToOracle(_OracleHelper, "", "", "", OperateTime, TableName, Error, 9999, LogGuid);
                    LogUtil.WriteLog(ex, null, DateTime.Now.ToString("yyyyMMdd") + "_ErrorLog");
                }
            }
        }

        /// <summary>
        /// 根据传入的编号发送消息(内容为Json格式)
        /// </summary>
        /// <param name="value">"servercode + shopcode"</param>
        public static void SendMsgToRemotePoint(List<SocketUserModel> SocketSessionList, string value, string msg, OracleHelper _OracleHelper)
        {
            bool AllowRecord = false;
            // OperateTime defaults to now, but only OperateTimeValue is logged, and it stays 0 if
            // parsing fails before it is set.
            DateTime OperateTime = DateTime.Now;
            decimal OperateTimeValue = 0;//操作时间的数值(yyyyMMddHHmmss)
            string TableName = "";
            string Guid = "";
            List<SocketUserModel> socketsList = new List<SocketUserModel>();
            try
            {
                if (msg != "online")//在线的信息不需要记录时间和表名
                {
                    try
                    {
                        //记录下发SQL日志时，需要赋值时间和内容
                        var sockerMsgModel = JsonConvert.DeserializeObject<SocketMsgModel>(msg);

                        // Same table parsing as in SendNewMsgToClient: code 10 enables the 2000
                        // log, and the codes are turned into DownloadTable names.
                        foreach (string str in sockerMsgModel.Data.TableName.Split(','))
                        {
                            if (str == "10")
                            {
                                AllowRecord = true;
                            }
                            TableName += (TableName == "" ? "" : ",") + Enum.GetName(typeof(DownloadTable), TypeParseExtenions.TryParseToInt(str, 0));
                        }
                        
                        OperateTime = sockerMsgModel.Data.OperateTime.Value;
                        OperateTimeValue = TypeParseExtenions.TryParseToDecimal(OperateTime.ToString("yyyyMMddHHmmss"));
                        Guid = sockerMsgModel.Data.SocketMsgGuid;
                        //服务员变更需要判断前后两次工号，把变更后的工号记录到屏显推送的字段中
                        if (sockerMsgModel.Data.TableName == "12")
                        {
                            // Only a list that is exactly 12 is rewritten: TableName "12" with
                            // SocketContent "A01" is sent as "12:A01", while in a list such as
                            // "3,12" the code is sent unchanged.
                            sockerMsgModel.Data.TableName = sockerMsgModel.Data.TableName + ":" + sockerMsgModel.Data.SocketContent;
                            msg = JsonConvert.SerializeObject(sockerMsgModel);
                        }
                    }
                    catch { }
                }

                // Sessions are matched by the joined serverpart and shop codes, so every machine
                // of the shop receives the message; entries with a null session are skipped
                // silently.
                if (SocketSessionList != null && SocketSessionList.Count > 0)
                {
                    foreach (var socketUserModel in SocketSessionList.FindAll(p => p.ServerpartCode + p.ShopCode == value))
                    {
                        socketsList.Add(socketUserModel);
                        var session = socketUserModel.UserSession;
                        if (session != null)
                        {
                            // Send is called before logging, and an exception from one session
                            // ends the loop, so later machines of the shop get nothing.
                            session.Send(msg);

                            //去除在线状态的记录信息
                            if (msg == "online")
                            {
                                // Heartbeat acknowledgements go to a per-machine daily file under
                                // state instead of the main log.
                                LogUtil.WriteLog(null, "通知收银机【服务区名称：" + socketUserModel.ServerpartCode + "，门店名称：" + socketUserModel.ShopCode + "，机器编号：" + socketUserModel.MachineCode + "】服务端已接收信息", "state\\" + DateTime.Now.ToString("yyyyMMdd") + "_" + socketUserModel.ServerpartCode + socketUserModel.ShopCode + socketUserModel.MachineCode);
                            }
                            else
                            {
                                LogUtil.WriteLog("发送指令给收银机【服务区名称：" + socketUserModel.ServerpartCode + "，门店名称：" + socketUserModel.ShopCode + "，机器编号：" + socketUserModel.MachineCode + "】：" + msg);
                                if (AllowRecord)
                                {
                                    //记录发送日志
                                    DataTransfer.RecordLogToOracle(_OracleHelper, socketUserModel.ServerpartCode, socketUserModel.ShopCode, socketUserModel.MachineCode, OperateTimeValue, TableName, "发送指令给收银机：" + msg, 2000, Guid);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var Error = "发送指令给收银机出现异常：" + ex.Message;
                // When the error is logged, an alert is also posted to the push service from
                // WebAPIUrl_Push, and the executable in the base directory is started; failures of
                // those two steps go only to the push log.
                if (!DataTransfer.LogRecordState(_OracleHelper, 9999, Error))
                {
                    DataTransfer.RecordLogToOracle(_OracleHelper, "", "", "", OperateTimeValue, TableName, Error, 9999, Guid);
                    LogUtil.WriteLog(ex,null, DateTime.Now.ToString("yyyyMMdd") + "_ErrorLog");

                    #region 推送开发者微信群组消息
                    try
                    {
                        string wechatPushUrl = System.Configuration.ConfigurationManager.AppSettings["WebAPIUrl_Push"] + @"/WeChat/RunningBulletinPush";
                        var param = "SecondContent=socket通讯出现异常";
                        // The alert is a form-encoded post with the single field SecondContent.
                        string result = HttpUtil.HttpUrlPost(param, wechatPushUrl, "application/x-www-form-urlencoded", 0, System.Net.SecurityProtocolType.SystemDefault);
                        LogUtil.WriteLog(null, "返回结果：" + result, DateTime.Now.ToString("yyyyMMdd") + "_WeChatPush");

                        //重启
                        var path = AppDomain.CurrentDomain.BaseDirectory + @"/DataTransmission.exe";
                        System.Diagnostics.Process.Start(path);
                    }
                    catch (Exception webEx)
                    {
                        LogUtil.WriteLog(null, "推送出现异常：" + webEx.Message, DateTime.Now.ToString("yyyyMMdd") + "_WeChatPush");
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// 发送消息到单个WebSocketSession
        /// </summary>
        /// <param name="SocketSessionList"></param>
        /// <param name="webSocketSession"></param>
        /// <param name="msg"></param>
        public static void SendMsgToRemotePoint(List<SocketUserModel> SocketSessionList, WebSocketSession webSocketSession, string msg, OracleHelper _OracleHelper)
        {
            try
            {
                if (SocketSessionList != null && SocketSessionList.Count > 0)
                {
                    // The sender is identified by comparing RemoteEndPoint with each registered
                    // session; a model with a blank ServerpartCode counts as not registered.
                    var socketUserModel = SocketSessionList.Find(p => p.UserSession.RemoteEndPoint == webSocketSession.RemoteEndPoint);
                    if (socketUserModel != null && !string.IsNullOrWhiteSpace(socketUserModel.ServerpartCode))
                    {
                        var session = webSocketSession;
                        if (session != null)
                        {
                            // The message is sent before any parsing, so a body that is not a
                            // SocketMsgModel is still delivered and only its Oracle log fields
                            // stay empty.
                            session.Send(msg);

                            if (msg != "online")//在线的信息不需要记录时间和表名
                            {
                                bool AllowRecord = false;
                                decimal OperateTime = 0;
                                string TableName = "";
                                string Guid = "";
                                try
                                {
                                    //记录下发SQL日志时，需要赋值时间和内容
                                    var sockerMsgModel = JsonConvert.DeserializeObject<SocketMsgModel>(msg);
                                    OperateTime = TypeParseExtenions.TryParseToDecimal(sockerMsgModel.Data.OperateTime.Value.ToString("yyyyMMddHHmmss"));
                                    foreach (string str in sockerMsgModel.Data.TableName.Split(','))
                                    {
                                        if (str == "10")
                                        {
                                            AllowRecord = true;
                                        }
                                        TableName += (TableName == "" ? "" : ",") + Enum.GetName(typeof(DownloadTable), TypeParseExtenions.TryParseToInt(str, 0));
                                    }
                                    Guid = sockerMsgModel.Data.SocketMsgGuid;
                                }
                                catch { }

                                LogUtil.WriteLog("发送指令给收银机【服务区名称：" + socketUserModel.ServerpartCode + "，门店名称：" + socketUserModel.ShopCode + "，机器编号：" + socketUserModel.MachineCode + "】：" + msg);

                                // This line is written for every message other than a heartbeat,
                                // even when AllowRecord is false and nothing goes to Oracle.
                                LogUtil.WriteLog("开始记录数据库：OperateTime【" + OperateTime.ToString() + "】，TableName【" + TableName + "】");

                                if (AllowRecord)
                                {
                                    //记录发送日志
                                    DataTransfer.RecordLogToOracle(_OracleHelper, socketUserModel.ServerpartCode, socketUserModel.ShopCode, socketUserModel.MachineCode, OperateTime, TableName, "发送指令给收银机：" + msg, 2000, Guid);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (msg != "online")//在线的信息不需要记录时间和表名
                        {
                            // Heartbeats to unregistered sessions are dropped without a log entry;
                            // with an empty or null session list nothing is sent or logged at all.
                            LogUtil.WriteLog(null, "下发指令给指定机器失败，机器不在线！推送的内容：" + msg, DateTime.Now.ToString("yyyyMMdd") + "_ErrorLog");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var Error = "发送消息给收银机出现异常：" + ex.Message;
                if (!DataTransfer.LogRecordState(_OracleHelper, 9999, Error))
                {
                    // No time, table or GUID is known in this catch, so the error row is written
                    // with 0 and empty strings, followed by the same alert and restart as the shop
                    // overload.
                    DataTransfer.RecordLogToOracle(_OracleHelper, "", "", "", 0, "", Error, 9999, "");
                    LogUtil.WriteLog(ex, null, DateTime.Now.ToString("yyyyMMdd") + "_ErrorLog");
                    #region 推送开发者微信群组消息
                    try
                    {
                        string wechatPushUrl = System.Configuration.ConfigurationManager.AppSettings["WebAPIUrl_Push"] + @"/WeChat/RunningBulletinPush";
                        var param = "SecondContent=socket通讯出现异常";
                        string result = HttpUtil.HttpUrlPost(param, wechatPushUrl, "application/x-www-form-urlencoded", 0, System.Net.SecurityProtocolType.SystemDefault);
                        LogUtil.WriteLog(null, "返回结果：" + result, DateTime.Now.ToString("yyyyMMdd") + "_WeChatPush");

                        //重启
                        var path = AppDomain.CurrentDomain.BaseDirectory + @"/DataTransmission.exe";
                        System.Diagnostics.Process.Start(path);
                    }
                    catch (Exception webEx)
                    {
                        LogUtil.WriteLog(null, "推送出现异常：" + webEx.Message, DateTime.Now.ToString("yyyyMMdd") + "_WeChatPush");
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// 发送离线消息（需要给上线的收银机）
        /// </summary>
        /// <param name="SocketSessionList"></param>
        /// <param name="session"></param>
        /// <param name="socketUserModel"></param>
        /// <param name="_OracleConnStr"></param>
        public static void SendOfflineMsgToRemotePoint(List<SocketUserModel> SocketSessionList, WebSocketSession session, SocketUserModel socketUserModel, string _OracleConnStr)
        {
            // Nothing is sent or logged when the machine has no stored entries.
            var OfflineMsgModel = GetOfflineMsg(socketUserModel);
            if (OfflineMsgModel != null)
            {
                string strResultJson = JsonConvert.SerializeObject(OfflineMsgModel);

                // The connection string must hold at least four comma-separated parts, passed in
                // order to OracleHelper; fewer parts throw here, outside any catch.
                OracleHelper _OracleHelper = new OracleHelper(_OracleConnStr.Split(',')[0], _OracleConnStr.Split(',')[1], _OracleConnStr.Split(',')[2], _OracleConnStr.Split(',')[3]);
                // Delivery goes through the session overload, which sends only if this session is
                // already in SocketSessionList, so the caller must register the machine first.
                SendMsgToRemotePoint(SocketSessionList, session, strResultJson, _OracleHelper);

                // This log is written even when the session was not found and nothing was sent.
                LogUtil.WriteLog("发送离线消息给收银机【服务区编码：" + socketUserModel.ServerpartCode + "，门店编码：" + socketUserModel.ShopCode + "，机器编号：" + socketUserModel.MachineCode + "】：" + strResultJson);
                LogUtil.WriteLog("///------------发送结束------------///");
            }
        }

        #region redis表
        /// <summary>
        /// Read once when the type is initialized; every RedisHelper built here gets this value
        /// together with the first argument 2.
        /// </summary>
        protected static string RevenueRedisConfig = ConfigurationManager.AppSettings["RevenueRedisConfig"];//redis主机配置

        /// <summary>
        /// 获取SocketUserModel【websocket识别用户的唯一标识】
        /// </summary>
        public static SocketUserModel GetSocketUserModel(List<SocketUserModel> SocketSessionList, WebSocketSession webSocketSession)
        {
            // Returns the first entry whose session has the same RemoteEndPoint, or null when none
            // matches; a null list throws.
            foreach (var socketUserModel in SocketSessionList.FindAll(p => p.UserSession.RemoteEndPoint == webSocketSession.RemoteEndPoint))
            {
                var session = webSocketSession;
                if (session != null)
                {
                    return socketUserModel;
                }
            }
            return null;
        }
        /// <summary>
        /// 获取SocketUserModel【用于向收银机推送数据的唯一标识】
        /// </summary>
        public static SocketUserModel GetSocketUserModel(string ReceivedMsg)
        {
            // Returns an empty model rather than null when the text is not JSON, so callers can
            // read its codes without a null check; MachineCode is never set.
            SocketUserModel socketUserModel = new SocketUserModel();
            try
            {
                JObject receivedJobj = JObject.Parse(ReceivedMsg);
                socketUserModel.ServerpartCode = TypeParseExtenions.TryParseToString(receivedJobj["ServerpartCode"]);
                socketUserModel.ShopCode = TypeParseExtenions.TryParseToString(receivedJobj["ShopCode"]);
            }
            catch { }
            return socketUserModel;
        }

        /// <summary>
        /// 通过门店编码记录离线信息到redis数据库【用于收银pos离线获取指令数据】
        /// </summary>
        /// <param name="ServerpartShopCode">服务区编码+门店编码</param>
        /// <param name="Table_Name">下发表名(逗号分隔)</param>
        /// <param name="Operate_Time">下发时间</param>
        /// <param name="Socket_Content">内容【指令的具体内容，目前只有员工和自动加油机记录】</param>
        /// <param name="_OracleHelper">oracle数据库实例</param>
        public static void RecordOfflineMsgToRedis(string ServerpartShopCode, string Table_Name, DateTime? Operate_Time, string Socket_Content, OracleHelper _OracleHelper, RedisHelper redisHelper)
        {
            // The shop code is inserted as a literal with single quotes doubled, and machines are
            // matched on SERVERPARTCODE and SHOPCODE joined together.
            string str = "SELECT SERVERPARTCODE,SHOPCODE,MACHINECODE,OPERATE_DATE FROM HIGHWAY_EXCHANGE.T_MACHINEUSEAGERECORD " +
                "WHERE SERVERPARTCODE || SHOPCODE = '" + (ServerpartShopCode ?? "").Replace("'", "''") + "'";
            DataSet ds = _OracleHelper.ExcuteSqlGetDataSet(str, "Template");
            // One entry is written per machine row and per table code: two machines and "3,12"
            // give four writes, and a shop with no rows writes nothing.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                foreach (string tableName in Table_Name.Split(','))
                    RecordOfflineMsgToRedis(row["SERVERPARTCODE"].ToString(), row["SHOPCODE"].ToString(), row["MACHINECODE"].ToString(), tableName, Operate_Time, Socket_Content, redisHelper);
            }
        }
        /// <summary>
        /// 通过门店、机器编码记录离线信息到redis数据库【用于收银pos离线获取指令数据】
        /// </summary>
        /// <param name="ServerpartCode">服务区编码</param>
        /// <param name="ShopCode">门店编码</param>
        /// <param name="MachineCode">机器编码</param>
        /// <param name="Table_Name">下发表名</param>
        /// <param name="Operate_Time">下发时间</param>
        /// <param name="Socket_Content">内容【指令的具体内容，目前只有员工和自动加油机记录】</param>
        /// <param name="redisHelper">redis数据库实例</param>
        public static void RecordOfflineMsgToRedis(string ServerpartCode, string ShopCode, string MachineCode, string Table_Name, DateTime? Operate_Time, string Socket_Content, RedisHelper redisHelper)
        {
            string Log = "服务区编码【" + ServerpartCode + "】，门店编码【" + ShopCode + "】，机器编码【" + MachineCode + "】" +
                "，下发表名【" + Table_Name + "】，下发时间【" + Operate_Time + "】，指令内容【" + Socket_Content + "】";
            // The key adds the OfflineMsg: prefix to all three codes, the same form that
            // GetOfflineMsg reads and DeleteOfflineMsg clears.
            string UniqueKey = "OfflineMsg:" + ServerpartCode + ShopCode + MachineCode;//需要的key名称
            // The property name TableName is passed as well, and for code 12 the extra text is
            // "12:" plus the content, the same form the shop overload sends.
            if (!DataHelper.RecordToRedis(new SocketMsg { TableName = Table_Name, SocketContent = Socket_Content, OperateTime = Operate_Time }
            , UniqueKey
            , "TableName"
            , redisHelper
            , true
            , Table_Name == "12" ? "12:" + Socket_Content : ""))
            {
                // A false result only changes the log text; the caller is not told.
                Log = "redis数据库记录失败！记录的内容：" + Log;
            }
            LogUtil.WriteLog(Log);
        }

        /// <summary>
        /// 获取离线信息【用于收银pos离线获取指令数据】
        /// </summary>
        /// <param name="socketUserModel">收银机用户</param>
        /// <returns></returns>
        public static SocketMsgModel GetOfflineMsg(SocketUserModel socketUserModel)
        {
            SocketMsgModel socketMsgModel = null;

            // The three codes are joined without a separator; the string overload below adds the
            // OfflineMsg: prefix.
            string UniqueKey = socketUserModel.ServerpartCode + socketUserModel.ShopCode + socketUserModel.MachineCode;//需要的key名称
            RedisHelper redisHelper = new RedisHelper(2, RevenueRedisConfig);
            var kvs = GetOfflineMsg(UniqueKey, redisHelper);
            if (kvs != null)
            {
                // ConnectValue offlineMsg marks the payload as the merged offline entries for this
                // machine.
                socketMsgModel = new SocketMsgModel()
                {
                    ServerpartCode = socketUserModel.ServerpartCode,
                    ShopCode = socketUserModel.ShopCode,
                    MachineCode = socketUserModel.MachineCode,
                    ConnectValue = "offlineMsg",
                    Data = kvs
                };
            }
            return socketMsgModel;
        }
        /// <summary>
        /// 获取离线信息【用于收银pos离线获取指令数据】
        /// </summary>
        /// <param name="UniqueKey">redis唯一键值</param>
        /// <param name="redisHelper">redis连接实例</param>
        /// <returns></returns>
        public static SocketMsg GetOfflineMsg(string UniqueKey, RedisHelper redisHelper)
        {
            string redisKey = "OfflineMsg:" + UniqueKey;
            SocketMsg socketMsg = null;
            var kvs = DataHelper.GetListData<SocketMsg>(redisKey, redisHelper);
            // An empty list gives null, so SendOfflineMsgToRemotePoint sends nothing.
            if (kvs.Count > 0)
            {
                socketMsg = new SocketMsg();
                // The merged message gets a new GUID and the current time, so the stored times of
                // single entries are not sent.
                socketMsg.SocketMsgGuid = System.Guid.NewGuid().ToString();
                socketMsg.OperateTime = DateTime.Now;
                foreach (var str in kvs)
                {
                    // Entries are joined in list order, and a table 12 entry carries its content,
                    // so entries "3" and "12" with content "A01" give "3,12:A01".
                    socketMsg.TableName += (string.IsNullOrWhiteSpace(socketMsg.TableName) ? "" : ",") + (str.TableName == "12" ? str.TableName + ":" + str.SocketContent : str.TableName);
                }
                return socketMsg;
            }
            return null;
        }

        /// <summary>
        /// 删除离线消息【收银pos离线获取指令数据收到后删除不再需要离线消息】
        /// </summary>
        /// <param name="UniqueKey">离线用户</param>
        /// <param name="HashKeys">下发表</param>
        /// <param name="redisHelper">redis连接实例</param>
        /// <returns></returns>
        public static bool DeleteOfflineMsg(string UniqueKey, string HashKeys, RedisHelper redisHelper)
        {
            bool DeleteSuccess = true;
            string redisKey = "OfflineMsg:" + UniqueKey;
            // HashKeys is the feedback's comma-separated table list; each code is checked as a
            // field of the machine's hash, and missing fields are skipped.
            foreach (string keyValue in HashKeys.Split(','))
            {
                if (redisHelper.HashExists(redisKey, keyValue))
                {
                    if (redisHelper.HashDelete(redisKey, keyValue))
                    {
                        LogUtil.WriteLog("redis数据库删除成功！删除的内容：redis表名【" + redisKey + "】，hash键值【" + keyValue + "】");
                    }
                    else
                    {
                        LogUtil.WriteLog("redis数据库删除失败！删除的内容：redis表名【" + redisKey + "】，hash键值【" + keyValue + "】");
                    }
                }
            }
            // DeleteSuccess is never changed, so the result is true even when a delete fails;
            // failures show only in the log.
            return DeleteSuccess;
        }
        #endregion
    }
}
