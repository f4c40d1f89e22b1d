// Stand-in for the framework's generated table classes of SuperMap.RealEstate.Personnel.* (no registry serves them).
using System;
using System.Collections.Generic;
using System.Data;
using SuperMap.RealEstate.ServiceModel;

namespace SuperMap.RealEstate.Personnel.Storage.Business
{
    // The code reads staff attachments from HIGHWAY_STORAGE.T_ATTACHMENT and staff images from
    // the finance IMAGE table (PictureHelper.GetPictureList), so these share those tables.
    [Table("HIGHWAY_STORAGE.T_ATTACHMENT")]
    public partial class ATTACHMENT : TableObject<ATTACHMENT>
    {
        public ATTACHMENT() { }
        public ATTACHMENT(Transaction transaction) : base(transaction) { }
        public ATTACHMENT(TableObject other) : base(other) { }
        public int? ATTACHMENT_ID { get; set; }
        public string ATTACHMENT_PATH { get; set; }
        public DateTime? ATTACHMENT_UPDATEDATE { get; set; }
        public int? RELATION_ID { get; set; }
        public string RELATION_TABLE { get; set; }
    }

    [Table("FINANCE_STORAGE.T_IMAGE")]
    public partial class IMAGE : TableObject<IMAGE>
    {
        public IMAGE() { }
        public IMAGE(Transaction transaction) : base(transaction) { }
        public IMAGE(TableObject other) : base(other) { }
        public int? IMAGE_ID { get; set; }
        public DateTime? IMAGE_DATE { get; set; }
        public int? IMAGE_INDEX { get; set; }
        public string IMAGE_PATH { get; set; }
        public string IMAGE_TITLE { get; set; }
        public short? IMAGE_TYPE { get; set; }
        public string IMAGE_URL { get; set; }
        public int? ISVALID { get; set; }
        public int? TABLE_ID { get; set; }
        public string TABLE_NAME { get; set; }
    }
}
