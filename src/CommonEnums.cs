// Shared column orders: PROJECT_SERVERPART is the column order of BUSINESSPROJECTHelper.GetProjectServerpart's rows.
namespace AlsaRen.Common
{
    public static class CommonEnums
    {
        public enum PROJECT_SERVERPART
        {
            SERVERPART_IDS = 0,
            SERVERPART_NAME = 1,
            SPREGIONTYPE_IDS = 2,
            SPREGIONTYPE_NAME = 3
        }
    }
}
