namespace  AlsaRen.Common.Model
{
    /// <summary>
    ///  Serverpart
    /// </summary>
    public class Serverpart
    {
        /// <summary>
        /// 省份
        /// </summary>
        public int ProvinceCode { get; set; }
        /// <summary>
        /// 服务区Id
        /// </summary>
        public int ServerpartId { get; set; }
        /// <summary>
        /// Code
        /// </summary>
        public string ServerpartCode { get; set; }
        /// <summary>
        /// Name
        /// </summary>
        public string ServerpartName { get; set; }
        /// <summary>
        /// Index
        /// </summary>
        public int ServerpartIndex { get; set; }
        /// <summary>
        /// 联系方式
        /// </summary>
        public string ServerpartTel { get; set; }
        /// <summary>
        /// 纬度
        /// </summary>
        public double ServerpartLat { get; set; }
        /// <summary>
        /// 经度
        /// </summary>
        public double ServerpartLng { get; set; }
    }
}
