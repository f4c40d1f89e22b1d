// EntiyComparer: the till's and the payment provider's trades are matched by trade number alone,
// as the sell-master comparison splits them into one-sided and shared trades.
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class EntiyComparerTests
    {
        public EntiyComparerTests(DatabaseFixture fixture) { }

        [Fact]
        public void TradesMatchByTradeNumberOnly()
        {
            var till = new List<TransactionsModel> { new TransactionsModel { TradeNo = "T1", Amount = 5 }, new TransactionsModel { TradeNo = "T2", Amount = 7 } };
            var provider = new List<TransactionsModel> { new TransactionsModel { TradeNo = "T2", Amount = 9 }, new TransactionsModel { TradeNo = "T3", Amount = 1 } };
            var comparer = new EntiyComparer();

            Assert.Equal(new[] { "T1" }, till.Except(provider, comparer).Select(t => t.TradeNo));
            Assert.Equal(new[] { "T3" }, provider.Except(till, comparer).Select(t => t.TradeNo));
            Assert.Equal(7m, Assert.Single(till.Intersect(provider, comparer)).Amount);
            Assert.Equal(comparer.GetHashCode(till[1]), comparer.GetHashCode(provider[0]));
        }
    }
}
