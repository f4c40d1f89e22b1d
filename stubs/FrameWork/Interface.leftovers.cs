// Stand-in for the framework's code lists of SuperMap.RealEstate.FrameWork.Platform.Interface: the
// steps of the goods price approval (T_BUSINESSAPPROVAL.BUSINESSAPPROVAL_STATE; the middle steps lie
// ten apart, 3000 rejected, 9000 finished) and the business log kinds.
namespace SuperMap.RealEstate.FrameWork.Platform.Interface
{
    public enum BusinessProinst
    {
        初级部门审批 = 2000,
        初级部门通过 = 2010,
        进销存通过 = 2020,
        业务部门审批 = 2030,
        财务部门审批 = 2040,
        公司领导审批 = 2050,
        退回 = 3000,
        完结 = 9000
    }

    /// <summary>BUSINESSLOG_TYPE of a business log entry.</summary>
    public enum Business
    {
        万佳商品调价审批 = 24
    }
}
