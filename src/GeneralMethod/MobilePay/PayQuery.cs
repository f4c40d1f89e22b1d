// Stand-in for the payment channels' order queries (客无忧, 银联, Uphicoo). Their services can't be reached
// from here, so each query answers as a channel does for an order it holds no payment for: not paid.
namespace AlsaRen.Common.GeneralMethod.MobilePay
{
    internal static class UnpaidAnswer
    {
        // 305: no paid order on the channel (the code MobilePayHelper keeps when no channel finds one).
        internal static Result For(string ticketCode)
        {
            return new Result { Result_Code = 305, Result_Desc = "未支付", PayResult = false };
        }
    }

    public static class KeWuYou
    {
        public static Result querypay(string ticketCode, string businessCode)
        {
            return UnpaidAnswer.For(ticketCode);
        }
    }

    public static class UnionPay
    {
        public static Result querypay(string ticketCode, string businessCode, string businessKey)
        {
            return UnpaidAnswer.For(ticketCode);
        }
    }

    public static class Uphicoo
    {
        public static Result querypay(string ticketCode, Model.UphicooConfig payConfig, string businessCode)
        {
            return UnpaidAnswer.For(ticketCode);
        }
    }
}
