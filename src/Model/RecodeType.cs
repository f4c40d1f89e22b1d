// Kinds of a member consumption record (recodeType): balance trade, recharge, points cash-out, agreed discount, mixed ("type:value" list).
namespace AlsaRen.Common.Model
{
    public enum RecodeType
    {
        交易 = 3000,
        充值 = 3010,
        积分取现 = 3050,
        协议折扣 = 5000,
        统一方式 = 9000
    }
}
