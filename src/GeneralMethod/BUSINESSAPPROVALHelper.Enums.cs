// The project's own code list of BUSINESSAPPROVAL_STATE (3000 rejected, 9000 finished, as in the SQL).
namespace AlsaRen.Common.GeneralMethod
{
    public partial class BUSINESSAPPROVALHelper
    {
        public enum BUSINESSAPPROVAL_STATE_ENUM
        {
            已驳回 = 3000,
            已审结 = 9000
        }
    }
}
