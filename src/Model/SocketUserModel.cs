using SuperSocket.WebSocket;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Socket 用户信息
    /// </summary>
    public class SocketUserModel
    {
        /// <summary>
        /// 服务区编码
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
        /// Session
        /// </summary>
        public WebSocketSession UserSession { get; set; }

    }
}
