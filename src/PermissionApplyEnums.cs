// Codes of the permission applications (PLATFORM_FRAMEWORK.T_PERMISSIONAPPLY and its details), of the
// business approvals they open and of the messages sent about them.
namespace AlsaRen.Common
{
    /// <summary>PERMISSIONAPPLY_TYPE.</summary>
    public enum EnumPERMISSIONAPPLY_TYPE
    {
        ADDACCOUNT = 1000,
        MODULECHANGE = 2000,
        PROCESSCHANGE = 3000,
        ADDSHOP = 4000,
        SERVICECHANGE = 5000,
        STATE_AUTH = 6000,
        SHOPPERMISSIONCHANGE = 7000
    }

    /// <summary>PERMISSIONAPPLYDETAIL_TYPE: 1000 the permissions before (taken away), 2000 the permissions applied for.</summary>
    public enum EnumPERMISSIONAPPLYDETAIL_TYPE
    {
        ORIGIN = 1000,
        NEW = 2000
    }

    /// <summary>OPERATION_TYPE of the business approval of an application (its type's first digit).</summary>
    public enum EnumOPERATION_TYPE
    {
        ADDACCOUNT = 1,
        MODULECHANGE = 2,
        PROCESSCHANGE = 3,
        ADDSHOP = 4,
        SERVICECHANGE = 5,
        SHOPCHANGE = 7,
        PERFECTACCOUNTADD = 8
    }

    /// <summary>MESSAGE_TYPE: 1000 a message to the applicant.</summary>
    public enum EnumMESSAGE_TYPE
    {
        WORKINFO = 1000
    }

    /// <summary>MESSAGE_STATE: 1 unread.</summary>
    public enum EnumMESSAGE_STATE
    {
        READNO = 1
    }

    /// <summary>BUSINESSPROCESS_STATE of a message: 3000 the business was rejected.</summary>
    public enum EnumBusinessState
    {
        RejectBusiness = 3000
    }
}
