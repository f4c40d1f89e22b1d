/*
 * Carries one mall order as a data contract: header fields, counts, and nested lists of images,
 * order detail rows and comments. Its auto-properties store whatever is assigned. No member is
 * computed from another, so IMAGELIST_COUNT and RECORD_COUNT are not derived from list lengths.
 * The list properties stay null until they are assigned or read from a payload.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using AlsaRen.Common.Model.Seller;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 商城订单主表
    /// </summary>
    [DataContract]
    public class MallOrderModel
    {
        /// <summary>
        /// SALEBILL_ID is the only non-nullable member, so a payload without it reads as 0 instead
        /// of null.
        /// </summary>
        [DataMember]
        public int SALEBILL_ID { get; set; }
        [DataMember]
        public string SHOPNAME { get; set; }
        [DataMember]
        public string SUPPLIER_NAME { get; set; }
        [DataMember]
        public decimal? ORDER_AMOUNT { get; set; }
        /// <summary>
        /// ORDER_DATE, RESERVATION_DATE and PROINST_ENDDATE are strings, so no date format or
        /// parsing is enforced here.
        /// </summary>
        [DataMember]
        public string ORDER_DATE { get; set; }     
        [DataMember]
        public string ORDER_PERSON { get; set; }
        [DataMember]
        public string ORDER_PERSONTEL { get; set; }
        [DataMember]
        public string ADDRESS { get; set; }
        [DataMember]
        public string SALEBILL_CODE { get; set; }
        [DataMember]
        public string SELLER_TELEPHONE { get; set; }
        [DataMember]
        public string RESERVATION_DATE { get; set; }
        [DataMember]
        public decimal? RECORD_COUNT { get; set; }
        [DataMember]
        public decimal? TOTAL_COUNT { get; set; }
        [DataMember]
        public string COMMODITY_NAME { get; set; }
        [DataMember]
        public string PURCHASE_CODE { get; set; }
        /// <summary>
        /// PURCHASE_ID is a string here, while GOODSDELIVERDETAILModel holds it as int?, so moving
        /// a value between the two needs an explicit conversion.
        /// </summary>
        [DataMember]
        public string PURCHASE_ID { get; set; }
        [DataMember]
        public string STORAGE_STATE { get; set; }
        [DataMember]
        public string WAREHOUSE_NAME { get; set; }
        [DataMember]
        public string PROINST_ENDDATE { get; set; }
        [DataMember]
        public string WAREHOUSE_TYPE { get; set; }
        [DataMember]
        public decimal? SALEBILL_STATE { get; set; }
        [DataMember]
        public string SALEBILL_DESC { get; set; }
        [DataMember]
        public int? IMAGELIST_COUNT { get; set; }
        [DataMember]
        public List<IMAGEModel> IMAGELIST { get; set; }
        [DataMember]
        public List<MallOrderDetailModel> CommodityList { get; set; }
        [DataMember]
        public List<COMMENTModel> CommentList { get; set; }
        [DataMember]
        public List<IMAGEModel> CommentImageList { get; set; }

    }
}
