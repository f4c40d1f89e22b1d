/*
 * Display and pricing data for one selected item; the retail price is always present and defaults
 * to 0, while the member price and point may be null.
 */
namespace AlsaRen.Common.Model
{
    public class SelectedProductModel
    {
        public string ItemName { get; set; }

        public string ItemBarCode { get; set; }

        public string ImageUrl { get; set; }

        public int ItemIndex { get; set; }

        public string PayMethod { get; set; }

        public decimal ProductRetailPrice { get; set; }
        public decimal? ProductMemberPrice { get; set; }
        public decimal? ProductPoint { get; set; }

        public int UpperState { get; set; }
        public string WechatAppSignAppId { get; set; }
    }
}
