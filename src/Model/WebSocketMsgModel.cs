/*
 * Carries one websocket push message; unlike SocketMsg, OperateTime is not nullable, so an unset
 * time reads as DateTime.MinValue.
 */
using System;

namespace AlsaRen.Common.Model
{
    public class WebSocketMsgModel
    {
        public string ServerpartShopCodeS { get; set; }

        /// <summary>
        /// 表名
        /// </summary>
        public string TableName { get; set; }
        /// <summary>
        /// The content is an opaque string; this type does not parse it.
        /// </summary>
        public string SocketContent { get; set; }
        /// <summary>
        /// 推送时间
        /// </summary>
        public DateTime OperateTime { get; set; }
    }
}
