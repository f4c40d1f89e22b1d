// Stand-in for the code lists of the framework's Seller assemblies (SuperMap.RealEstate.Seller.Storage.Model.ENum) that the
// files name; the values are the codes that the files' SQL and comparisons use for the same states.
namespace SuperMap.RealEstate.Seller.Storage.Model.ENum
{
    /// <summary>T_SENDRECPROINST.SENDRECPROINST_TYPE: 6000 a purchase, 7000 its delivery, 1000 the receipt into storage.</summary>
    public enum SENDRECPROINST_TYPE : short { PostFinishedgoods_Recive = 1000, Purchase = 6000, PostFinishedgoods = 7000 }

    /// <summary>T_SENDRECPROINST.SENDRECPROINST_STATE, as the purchase states 1001 and 1003 carry over to it.</summary>
    public enum SENDRECPROINST_STATE : short { 已提交 = 2000, 已确认 = 5000 }

    /// <summary>T_PURCHASE.PURCHASE_STATE: 1010 and above is finished, 0 cancelled.</summary>
    public enum PURCHASE_STATE : short { 已取消 = 0, 待审核 = 1001, 已确认 = 1003, 已完成 = 1010 }

    public enum PURCHASE_TYPE : short { 原材料采购 = 1000 }

    /// <summary>T_GOODSDELIVER.DELIVER_STATE: shipping sets 3050, below it a delivery is still open.</summary>
    public enum DELIVER_STATE : short { 配送完成 = 3050 }

    /// <summary>DELIVER_TYPE: 2000 is a delivery by the distribution centre.</summary>
    public enum DELIVER_TYPE : short { 物流配送 = 2000 }

    /// <summary>T_ACCEPTANCE.ACCEPTANCE_STATE: 4000 is accepted.</summary>
    public enum ACCEPTANCE_STATE : short { 待验收 = 3000 }

    public enum BILL_TYPE : short { 线下单据 = 1 }

    public enum BILL_STATE : short { 正常 = 1 }

    public enum VALIDTYPE : short { 有效 = 1 }

    /// <summary>T_WAREHOUSE.WAREHOUSE_TYPE: 1 a warehouse, 2 the material store of a service-area shop.</summary>
    public enum WAREHOUSE_TYPE : short { 仓库 = 1 }
}
