// REVENUEDAILYSPLITHelper: daily revenue splits saved as yyyyMMdd, listed by day range and shop with the shop's name, soft-deleted.
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// Tests in the "Database" collection share one DatabaseFixture and are not run in parallel
    /// with each other, so they all write through the same fixture transaction.
    /// </summary>
    [Collection("Database")]
    public class REVENUEDAILYSPLITHelperTests
    {
        /// <summary>
        /// Shop id kept in the 9173xxx range; each test file here uses its own 917x or 918x block
        /// of ids.
        /// </summary>
        private const int Shop = 9173001;
        private readonly Transaction _transaction;

        public REVENUEDAILYSPLITHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void SplitsAreListedByDayAndShopThenSoftDeleted()
        {
            // Inserts the shop row that the detail lookup reads SERVERPARTSHOP_NAME from; without
            // it the name check below has nothing to match.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPNAME) VALUES (@id, 9173, 'shop173')", new Dictionary<string, object> { { "id", Shop } });
            // The date carries an 18:00 time, yet the range ending 2023/05/31 must still include
            // it, so the time part must not push it past the end day.
            var split = new REVENUEDAILYSPLITModel { SERVERPARTSHOP_ID = Shop, STATISTICS_DATE = "2023/05/31 18:00:00", REVENUE_AMOUNT = 321.5, REVENUEDAILYSPLIT_STATE = 1 };
            // Saving with no id inserts the row and fills split.REVENUEDAILYSPLIT_ID, which the
            // detail and delete calls use later.
            Assert.True(REVENUEDAILYSPLITHelper.SynchroREVENUEDAILYSPLIT(_transaction, split));
            // A second split dated 2023/06/01 lies one day past the range end, so the single
            // result below shows the end bound excludes the next day.
            Assert.True(REVENUEDAILYSPLITHelper.SynchroREVENUEDAILYSPLIT(_transaction, new REVENUEDAILYSPLITModel { SERVERPARTSHOP_ID = Shop, STATISTICS_DATE = "2023/06/01", REVENUEDAILYSPLIT_STATE = 1 }));

            int total = 0;
            var found = REVENUEDAILYSPLITHelper.GetREVENUEDAILYSPLITList(_transaction, ref total, new SearchModel<REVENUEDAILYSPLITModel>
            {
                SearchParameter = new REVENUEDAILYSPLITModel { SERVERPARTSHOP_IDS = Shop.ToString(), STATISTICS_DATE_Start = "2023/05/01", STATISTICS_DATE_End = "2023/05/31" }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(321.5, Assert.Single(found).REVENUE_AMOUNT);

            var detail = REVENUEDAILYSPLITHelper.GetREVENUEDAILYSPLITDetail(_transaction, split.REVENUEDAILYSPLIT_ID.Value);
            Assert.Equal("shop173", detail.SERVERPARTSHOP_NAME);
            Assert.True(REVENUEDAILYSPLITHelper.DeleteREVENUEDAILYSPLIT(_transaction, split.REVENUEDAILYSPLIT_ID));
            // The detail still returns the row after the delete, now with state 0, so the delete
            // is a soft delete.
            Assert.Equal((short)0, REVENUEDAILYSPLITHelper.GetREVENUEDAILYSPLITDetail(_transaction, split.REVENUEDAILYSPLIT_ID.Value).REVENUEDAILYSPLIT_STATE);
            // Saving with an id that matches no row is expected to return false rather than
            // insert.
            Assert.False(REVENUEDAILYSPLITHelper.SynchroREVENUEDAILYSPLIT(_transaction, new REVENUEDAILYSPLITModel { REVENUEDAILYSPLIT_ID = -9173001 }));
        }
    }
}
