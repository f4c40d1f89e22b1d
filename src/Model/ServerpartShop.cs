namespace  AlsaRen.Common.Model
{
    /// <summary>
    /// 档口
    /// </summary>
    public class ServerpartShop
    {
        /// <summary>
        /// 档口Id
        /// </summary>
        public int ServerpartShopId { get; set; }
        /// <summary>
        /// 档口Code
        /// </summary>
        public string ServerpartShopCode { get; set; }
        /// <summary>
        /// 档口Name
        /// </summary>
        public string ServerpartShopName { get; set; }
        /// <summary>
        /// 服务区Id
        /// </summary>
        public int ServerpartId { get; set; }
        /// <summary>
        /// 服务区Code
        /// </summary>
        public string ServerpartCode { get; set; }
        /// <summary>
        /// 服务区Name
        /// </summary>
        public string ServerpartName { get; set; }
        /// <summary>
        /// 省份
        /// </summary>
        public int ProvinceCode { get; set; }
    }
}
