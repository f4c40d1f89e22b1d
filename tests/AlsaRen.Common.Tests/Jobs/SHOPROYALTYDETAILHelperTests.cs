/*
 * Runs one database test against SHOPROYALTYDETAILHelper. It saves three royalty details, lists
 * them back by shop name and royalty id list, soft-deletes one, and checks that saving an unknown
 * id fails.
 */
using System;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// Being in the Database collection gives this class the same fixture Transaction as the other
    /// test classes, and xUnit runs the tests of one collection one at a time.
    /// </summary>
    [Collection("Database")]
    public class SHOPROYALTYDETAILHelperTests
    {
        private readonly Transaction _transaction;

        public SHOPROYALTYDETAILHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void DetailsAreListedByRoyaltyIdListAndSoftDeleted()
        {
            // A fresh shop name on each run, so the name filter only sees the three rows saved
            // here.
            string shop = "shop-" + Guid.NewGuid().ToString("N").Substring(0, 10);
            var first = new SHOPROYALTYDETAILModel { SHOPROYALTY_ID = 9600001, SERVERPARTSHOP_NAME = shop, DAILY_AMOUNT = 88.5, SHOPROYALTYDETAIL_STATE = 1 };
            var second = new SHOPROYALTYDETAILModel { SHOPROYALTY_ID = 9600002, SERVERPARTSHOP_NAME = shop, DAILY_AMOUNT = 10, SHOPROYALTYDETAIL_STATE = 1 };
            var other = new SHOPROYALTYDETAILModel { SHOPROYALTY_ID = 9600003, SERVERPARTSHOP_NAME = shop, DAILY_AMOUNT = 1, SHOPROYALTYDETAIL_STATE = 1 };
            foreach (var detail in new[] { first, second, other })
                Assert.True(SHOPROYALTYDETAILHelper.SynchroSHOPROYALTYDETAIL(_transaction, detail));

            // The "x" in the id list is expected to be skipped rather than fail. Only 9600001 and
            // 9600002 count, so the 9600003 row is left out.
            var found = SHOPROYALTYDETAILHelper.GetSHOPROYALTYDETAILList(_transaction, new SearchModel<SHOPROYALTYDETAILSearchModel>
            {
                SearchParameter = new SHOPROYALTYDETAILSearchModel { SERVERPARTSHOP_NAME = shop, SHOPROYALTY_IDS = "9600001,9600002,x" },
                PageIndex = 1, PageSize = 10, SortStr = "SHOPROYALTY_ID"
            });
            // Sorted by SHOPROYALTY_ID, the amounts come back in insert order: 88.5 for 9600001,
            // then 10.
            Assert.Equal(new double?[] { 88.5, 10 }, found.Select(d => d.DAILY_AMOUNT));

            // This reads first.SHOPROYALTYDETAIL_ID, so the earlier save must have written the
            // generated id back onto the model.
            Assert.True(SHOPROYALTYDETAILHelper.DeleteSHOPROYALTYDETAIL(_transaction, first.SHOPROYALTYDETAIL_ID));
            // The row can still be read after delete and has state 0, so the delete is a soft
            // delete.
            Assert.Equal((short)0, SHOPROYALTYDETAILHelper.GetSHOPROYALTYDETAILDetail(_transaction, first.SHOPROYALTYDETAIL_ID.Value).SHOPROYALTYDETAIL_STATE);
            // An id with no row is not inserted, and Synchro returns false.
            Assert.False(SHOPROYALTYDETAILHelper.SynchroSHOPROYALTYDETAIL(_transaction, new SHOPROYALTYDETAILModel { SHOPROYALTYDETAIL_ID = 999999991 }));
        }
    }
}
