/*
 * Bank account splits are saved through BANKACCOUNTSPLITHelper, found by comma lists of service
 * area and merchant ids, updated, deleted, and refused when the id is unknown.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BANKACCOUNTSPLITHelperTests
    {
        private readonly Transaction _transaction;

        public BANKACCOUNTSPLITHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void SplitIsKeptByMonthAndFoundByServerpartAndMerchant()
        {
            // A random service area id makes it unlikely that rows from earlier runs reach the
            // list.
            int sp = new Random().Next(9000000, 9900000);
            var split = new BANKACCOUNTSPLITModel { SERVERPART_ID = sp, MERCHANTS_ID = 1, STATISTICS_MONTH = "1987/03/15", BANKACCOUNT_AMOUNT = 1200.5, SERVERPARTSHOP_ID = "3,4" };
            Assert.True(BANKACCOUNTSPLITHelper.SynchroBANKACCOUNTSPLIT(_transaction, split));
            // A second split in the same area under merchant 2, which the list below must not
            // return.
            Assert.True(BANKACCOUNTSPLITHelper.SynchroBANKACCOUNTSPLIT(_transaction, new BANKACCOUNTSPLITModel { SERVERPART_ID = sp, MERCHANTS_ID = 2 }));

            // The id lists may hold an unmatched 0 and a space after the comma; only merchant 1
            // matches.
            var found = BANKACCOUNTSPLITHelper.GetBANKACCOUNTSPLITList(_transaction, new SearchModel<BANKACCOUNTSPLITModel>
            {
                SearchParameter = new BANKACCOUNTSPLITModel { SERVERPART_IDS = sp + ",0", MERCHANTS_IDS = "1, 5" }, PageIndex = 1, PageSize = 10
            });
            BANKACCOUNTSPLITModel row = Assert.Single(found);
            // The saved day 15 is dropped, so the month reads back as "1987/03".
            Assert.Equal("1987/03", row.STATISTICS_MONTH);
            Assert.Equal("3,4", row.SERVERPARTSHOP_ID);

            split.BANKACCOUNT_AMOUNT = 800;
            Assert.True(BANKACCOUNTSPLITHelper.SynchroBANKACCOUNTSPLIT(_transaction, split));
            Assert.Equal(800, BANKACCOUNTSPLITHelper.GetBANKACCOUNTSPLITDetail(_transaction, split.BANKACCOUNTSPLIT_ID.Value).BANKACCOUNT_AMOUNT);
            Assert.True(BANKACCOUNTSPLITHelper.DeleteBANKACCOUNTSPLIT(_transaction, split.BANKACCOUNTSPLIT_ID));
            // An id with no row makes the save return false.
            Assert.False(BANKACCOUNTSPLITHelper.SynchroBANKACCOUNTSPLIT(_transaction, new BANKACCOUNTSPLITModel { BANKACCOUNTSPLIT_ID = -1 }));
        }
    }
}
