/*
 * Carries one image record as plain auto-properties with no logic; when unset, ImageId reads 0,
 * IsImg reads false, and the other members read null.
 */
namespace AlsaRen.Common.Model
{
    public class PictureModel
    {
        public int ImageId { get; set; }
        public short? ImageType { get; set; }
        public int? ImageIndex { get; set; }
        public string ImageName { get; set; }
        public string TableType { get; set; }
        public string TableName { get; set; }
        public string ImageUrl { get; set; }
        public string ImagePath { get; set; }
        public string ImageDate { get; set; }
        public bool IsImg { get; set; }
    }
}
