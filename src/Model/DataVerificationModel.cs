/*
 * Holds a per-serverpart data check result and its per-shop detail rows as plain property bags
 * with no logic. DataVerificationModel carries summary totals plus two lists, one of them made of
 * DataVerificationDetailModel rows. Nothing here fills, sums or cross-checks these values, so any
 * agreement between a summary and its rows depends on whoever populates them.
 */
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    public class DataVerificationModel
    {
        public int? Serverpart_Id { get; set; }
        public string Serverpart_Name { get; set; }
        public decimal? Ticket_Count { get; set; }
        public decimal? Revenue_Amount { get; set; }
        public decimal? Difference_Amount { get; set; }
        public int Treatment_Count { get; set; }
        public int UploadShop_Count { get; set; }
        public int TotalShop_Count { get; set; }
        /// <summary>
        /// Neither list is initialized, so both stay null until assigned, and readers should check
        /// for null before iterating.
        /// </summary>
        public List<UnUpLoadShopModel> UnUpLoadShopList { get; set; }
        public List<DataVerificationDetailModel> ShopDetailList { get; set; }
    }
    public class DataVerificationDetailModel
    {
        public int? Serverpart_Id { get; set; }
        public string Serverpart_Name { get; set; }
        public string ServerpartShop_Code { get; set; }
        public string ServerpartShop_Name { get; set; }
        public string ServerpartShop_ICO { get; set; }
        public int? Business_Type { get; set; }
        public string Business_TypeName { get; set; }
        public decimal Ticket_Count { get; set; }
        public decimal Revenue_Amount { get; set; }
        public decimal Difference_Amount { get; set; }
        public int Deal_Count { get; set; }
        public int Total_Count { get; set; }
        public int Treatment_MarkState { get; set; }
        public int Transfer_Type { get; set; }
    }

}
