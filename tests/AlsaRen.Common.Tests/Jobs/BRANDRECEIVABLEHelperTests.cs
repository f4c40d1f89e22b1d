/*
 * Checks that BRANDRECEIVABLEHelper saves receivables and filters them by a trade list, where "0"
 * selects rows saved without a trade. It also checks that a zero page size returns nothing, the
 * start date survives the round trip, and a delete leaves the row with state 0.
 */
using System;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BRANDRECEIVABLEHelperTests
    {
        private readonly Transaction _transaction;

        public BRANDRECEIVABLEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void ReceivablesAreFilteredByTradeOrMissingTradeAndClosed()
        {
            // A random service-area id keeps the two receivables apart from any other rows.
            int sp = new Random().Next(9000000, 9900000);
            var withTrade = new BRANDRECEIVABLEModel { SERVERPART_ID = sp, BRAND_ID = 1, BUSINESS_TRADEID = 5, PROJECT_STARTDATE = "1987/03/01", BRANDRECEIVABLE_STATE = 1 };
            Assert.True(BRANDRECEIVABLEHelper.SynchroBRANDRECEIVABLE(_transaction, withTrade));
            var noTrade = new BRANDRECEIVABLEModel { SERVERPART_ID = sp, BRAND_ID = 2, BRANDRECEIVABLE_STATE = 1 };
            Assert.True(BRANDRECEIVABLEHelper.SynchroBRANDRECEIVABLE(_transaction, noTrade));

            Func<string, int, System.Collections.Generic.List<BRANDRECEIVABLEModel>> find = (trades, size) => BRANDRECEIVABLEHelper.GetBRANDRECEIVABLEList(_transaction, new SearchModel<BRANDRECEIVABLEModel>
            {
                SearchParameter = new BRANDRECEIVABLEModel { SERVERPART_IDS = sp.ToString(), BUSINESS_TRADEIDS = trades }, PageIndex = 1, PageSize = size
            });
            // Of the listed trades 5 and 6, only the trade-5 row exists, and the row with no trade
            // is excluded.
            Assert.Equal(withTrade.BRANDRECEIVABLE_ID, Assert.Single(find("5,6", 10)).BRANDRECEIVABLE_ID);
            // Trade "0" matches only the receivable saved without BUSINESS_TRADEID.
            Assert.Equal(noTrade.BRANDRECEIVABLE_ID, Assert.Single(find("0", 10)).BRANDRECEIVABLE_ID);
            // With a page size of 0 and no trade filter, the list is empty.
            Assert.Empty(find(null, 0));
            // Parsing and reformatting the date compares only the calendar day, so the stored text
            // format does not matter.
            Assert.Equal("1987/03/01", DateTime.Parse(find("5", 10)[0].PROJECT_STARTDATE).ToString("yyyy/MM/dd"));

            Assert.True(BRANDRECEIVABLEHelper.DeleteBRANDRECEIVABLE(_transaction, withTrade.BRANDRECEIVABLE_ID));
            Assert.Equal((short)0, BRANDRECEIVABLEHelper.GetBRANDRECEIVABLEDetail(_transaction, withTrade.BRANDRECEIVABLE_ID.Value).BRANDRECEIVABLE_STATE);
        }
    }
}
