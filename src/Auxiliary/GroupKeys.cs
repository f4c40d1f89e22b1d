// Small value types that the helpers group rows by (bi, bd) and collect a grouped machine's sales
// totals in (ca); keys are equal when all their parts are equal.
using System.Collections.Generic;

namespace AlsaRen.Common
{
    /// <summary>
    /// Both three-part key classes compare by their parts using each type's default equality
    /// comparer, so rows keyed by equal values fall into one group or dictionary entry. ca only
    /// carries thirteen values fixed by its constructor and overrides neither Equals nor
    /// GetHashCode, so two ca objects are equal only when they are the same object.
    /// </summary>
    public class bi<T1, T2, T3>
    {
        public bi(T1 t1, T2 t2, T3 t3) { this.t1 = t1; this.t2 = t2; this.t3 = t3; }
        public T1 t1 { get; }
        public T2 t2 { get; }
        public T3 t3 { get; }

        /// <summary>
        /// The as cast gives null for anything but a bi with the same three type arguments, so a
        /// bd, or a bi&lt;int, ...&gt; compared with a bi&lt;long, ...&gt;, is never equal even
        /// when the parts match.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as bi<T1, T2, T3>;
            return other != null && EqualityComparer<T1>.Default.Equals(t1, other.t1)
                && EqualityComparer<T2>.Default.Equals(t2, other.t2) && EqualityComparer<T3>.Default.Equals(t3, other.t3);
        }

        public override int GetHashCode()
        {
            // Multiplying by 397 before each XOR makes the order of the parts count, so (1, 2, 3)
            // and (2, 1, 3) usually hash differently. The default comparer hashes a null part as
            // 0, so null parts are allowed.
            return ((EqualityComparer<T1>.Default.GetHashCode(t1) * 397) ^ EqualityComparer<T2>.Default.GetHashCode(t2)) * 397
                ^ EqualityComparer<T3>.Default.GetHashCode(t3);
        }
    }

    public class bd<T0, T1, T2>
    {
        public bd(T0 t0, T1 t1, T2 t2) { this.t0 = t0; this.t1 = t1; this.t2 = t2; }
        public T0 t0 { get; }
        public T1 t1 { get; }
        public T2 t2 { get; }

        public override bool Equals(object obj)
        {
            var other = obj as bd<T0, T1, T2>;
            return other != null && EqualityComparer<T0>.Default.Equals(t0, other.t0)
                && EqualityComparer<T1>.Default.Equals(t1, other.t1) && EqualityComparer<T2>.Default.Equals(t2, other.t2);
        }

        public override int GetHashCode()
        {
            // Uses the same mixing as bi over t0, t1 and t2, and agrees with Equals, so equal keys
            // always give equal hashes.
            return ((EqualityComparer<T0>.Default.GetHashCode(t0) * 397) ^ EqualityComparer<T1>.Default.GetHashCode(t1)) * 397
                ^ EqualityComparer<T2>.Default.GetHashCode(t2);
        }
    }

    /// <summary>One till's sales of a day: codes, ticket count, quantities and amounts by way of payment.</summary>
    public class ca<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12>
    {
        /// <summary>
        /// Each argument goes to the property in the same position. The properties have no setter,
        /// so a till's totals cannot change after the object is built.
        /// </summary>
        public ca(T0 serverpartCode, T1 shopCode, T2 machineCode, T3 ticketCount, T4 totalCount, T5 totalSellAmount, T6 totalOffAmount,
            T7 cash, T8 creditCard, T9 ticketBill, T10 vipPerson, T11 costBill, T12 otherPay)
        {
            ServerpartCode = serverpartCode; ShopCode = shopCode; MachineCode = machineCode; TicketCount = ticketCount;
            TotalCount = totalCount; TotalSellAmount = totalSellAmount; TotalOffAmount = totalOffAmount; Cash = cash;
            CreditCard = creditCard; TicketBill = ticketBill; VIPPerson = vipPerson; CostBill = costBill; OtherPay = otherPay;
        }

        public T0 ServerpartCode { get; }
        public T1 ShopCode { get; }
        public T2 MachineCode { get; }
        public T3 TicketCount { get; }
        public T4 TotalCount { get; }
        public T5 TotalSellAmount { get; }
        public T6 TotalOffAmount { get; }
        public T7 Cash { get; }
        public T8 CreditCard { get; }
        public T9 TicketBill { get; }
        public T10 VIPPerson { get; }
        public T11 CostBill { get; }
        public T12 OtherPay { get; }
    }
}
