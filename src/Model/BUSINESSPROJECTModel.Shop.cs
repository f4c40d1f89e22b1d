using System.Runtime.Serialization;

// The shop name members that the reconciliation (FinanceHelper.GetReconciliation) reads:
// BUSINESSPROJECTModel.SHOP_NAME is handed on as ReconciliationModel.ShopInfo_Name.
namespace AlsaRen.Common.Model
{
    public partial class BUSINESSPROJECTModel
    {
        /// <summary>商铺名称</summary>
        [DataMember]
        public string SHOP_NAME { get; set; }
    }

    public partial class ReconciliationModel
    {
        /// <summary>商铺信息名称</summary>
        public string ShopInfo_Name { get; set; }
    }
}
