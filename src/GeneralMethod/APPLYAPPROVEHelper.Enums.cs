// The project's own code lists of APPLYAPPROVEHelper: BUSINESSAPPROVAL.OPERATION_TYPE (12 is the
// monthly settlement in the SQL) and APPLYAPPROVE_TYPE (3000 is a rejection).
namespace AlsaRen.Common.GeneralMethod
{
    public partial class APPLYAPPROVEHelper
    {
        public enum SynchroRefreshType
        {
            月度结算 = 12
        }

        public enum SynchroType
        {
            驳回 = 3000
        }
    }
}
