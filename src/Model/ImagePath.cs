namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 图片路径实体类
    /// </summary>
    public class ImagePath
    {
        /// <summary>
        /// 图片路径
        /// </summary>
        public string ImagPath { get; set; }
    }
}
