namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Region_Num is a string, so the shop count must be parsed before any arithmetic.
    /// </summary>
    public class ServerpartRegion
    {
        /// <summary>
        /// 商户区域名称
        /// </summary>
        public string Region_Name { get; set; }
        /// <summary>
        /// 商户区域类型
        /// </summary>
        public string Region_Type { get; set; }
        /// <summary>
        /// 商户数量
        /// </summary>
        public string Region_Num { get; set; }
    }
}
