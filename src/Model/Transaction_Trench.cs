// Payment channel (PAYMENT_CHANNEL) of a merchant's mobile payments.
namespace AlsaRen.Common.Model
{
    public enum Transaction_Trench
    {
        客无忧 = 1005
    }
}
