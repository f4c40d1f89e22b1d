/*
 * Groups one approval record with table and image identifiers as a single input object that has no
 * logic of its own.
 */
namespace AlsaRen.Common.Model
{
    public class BIDMaterialModel
    {
        public BUSINESSAPPROVALModel businessApprovalModel { get; set; }

        public int TableId { get; set; }

        public string TableName { get; set; }

        public string TableType { get; set; }

        public string ImageName { get; set; }

        public string ImageType { get; set; }

        public string ImageIndex { get; set; }
    }
}
