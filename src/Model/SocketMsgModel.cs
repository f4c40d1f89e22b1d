using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 服务区 websocket 推送消息
    /// </summary>
    public class SocketMsgModel
    {
        /// <summary>
        /// These four addressing fields have the same names as the fields held per connection in
        /// SocketUserModel.
        /// </summary>
        public string ServerpartCode { get; set; }
        /// <summary>
        /// 柜台编码
        /// </summary>
        public string ShopCode { get; set; }
        /// <summary>
        /// 机器编码
        /// </summary>
        public string MachineCode { get; set; }
        /// <summary>
        /// 唯一标志
        /// </summary>
        public string ConnectValue { get; set; }
        /// <summary>
        /// 消息内容
        /// </summary>
        public SocketMsg Data { get; set; }
    }

    /// <summary>
    /// 服务区 websocket 推送消息
    /// </summary>
    public class SocketMsg
    {
        public string SocketMsgGuid { get; set; }
        /// <summary>
        /// 表名
        /// </summary>
        public string TableName { get; set; }
        /// <summary>
        /// Content is plain text, and nothing here ties its format to TableName.
        /// </summary>
        public string SocketContent { get; set; }
        /// <summary>
        /// 推送时间
        /// </summary>
        public DateTime? OperateTime { get; set; }
    }
}
