// The project's own code lists of T_BIZPSPLITMONTH: ACCOUNT_TYPE (1000 the monthly revenue split)
// and BIZPSPLITMONTH_STATE (2 a split waiting for its approval).
namespace AlsaRen.Common.GeneralMethod
{
    public partial class BIZPSPLITMONTHHelper
    {
        public enum BIZPSPLITMONTH_ACCOUNT_TYPE
        {
            月度默认 = 1000
        }

        public enum BIZPSPLITMONTH_STATE_ENUM
        {
            待审批 = 2
        }
    }
}
