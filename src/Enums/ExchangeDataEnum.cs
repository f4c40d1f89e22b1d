// Result codes of the member clearing jobs (point and balance changes).
namespace AlsaRen.Common.Enums
{
    public static class ExchangeDataEnum
    {
        public enum MemberClearingResultCode
        {
            成功 = 100,
            参数错误 = 101
        }
    }
}
