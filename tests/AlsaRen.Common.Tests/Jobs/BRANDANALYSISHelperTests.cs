/*
 * Checks that BRANDANALYSISHelper saves brand analyses and finds one by service area, trade and
 * any shop shared between the stored and searched shop lists. It also checks that saving again
 * with the id set updates the row in place, and that saving with an id that has no row returns
 * false.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BRANDANALYSISHelperTests
    {
        private readonly Transaction _transaction;

        public BRANDANALYSISHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void AnalysisIsSavedAndFoundByTradeAndAnyOfItsShops()
        {
            // A random service-area id keeps the search from matching any rows other than the
            // three saved here.
            int sp = new Random().Next(9000000, 9900000);
            var analysis = new BRANDANALYSISModel { SERVERPART_ID = sp, BUSINESS_TRADE = 3, SERVERPARTSHOP_ID = "11,12", REVENUE_RATE = 0.35 };
            Assert.True(BRANDANALYSISHelper.SynchroBRANDANALYSIS(_transaction, analysis));
            // Two decoys: one has the same trade but only shop 13, and the other shares shop 12
            // but is filed under trade 4.
            Assert.True(BRANDANALYSISHelper.SynchroBRANDANALYSIS(_transaction, new BRANDANALYSISModel { SERVERPART_ID = sp, BUSINESS_TRADE = 3, SERVERPARTSHOP_ID = "13" }));
            Assert.True(BRANDANALYSISHelper.SynchroBRANDANALYSIS(_transaction, new BRANDANALYSISModel { SERVERPART_ID = sp, BUSINESS_TRADE = 4, SERVERPARTSHOP_ID = "12" }));

            int total = 0;
            // Searched shops "12,99" overlap the stored "11,12" on 12. Trade 3 excludes the
            // trade-4 decoy, and shop 13 is not in the searched list, so only the first analysis
            // qualifies.
            var found = BRANDANALYSISHelper.GetBRANDANALYSISList(_transaction, ref total, new SearchModel<BRANDANALYSISModel>
            {
                SearchParameter = new BRANDANALYSISModel { SERVERPART_IDS = sp.ToString(), BUSINESS_TRADES = "3", SERVERPARTSHOP_IDS = "12,99" }, PageIndex = 1, PageSize = 10
            });
            // The insert writes the new BRANDANALYSIS_ID back onto the model, which is what lets
            // the later save act as an update.
            Assert.Equal(analysis.BRANDANALYSIS_ID, Assert.Single(found).BRANDANALYSIS_ID);

            analysis.REVENUE_RATE = 0.4;
            Assert.True(BRANDANALYSISHelper.SynchroBRANDANALYSIS(_transaction, analysis));
            Assert.Equal(0.4, BRANDANALYSISHelper.GetBRANDANALYSISDetail(_transaction, analysis.BRANDANALYSIS_ID.Value).REVENUE_RATE);
            // An id with no row makes the save return false instead of inserting.
            Assert.False(BRANDANALYSISHelper.SynchroBRANDANALYSIS(_transaction, new BRANDANALYSISModel { BRANDANALYSIS_ID = -1 }));
        }
    }
}
