// PREFERRED_RATINGHelper: rating weights saved, listed by trade and soft-deleted.
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class PREFERRED_RATINGHelperTests
    {
        /// <summary>
        /// Shared database transaction from the collection fixture, so the list and detail reads
        /// see rows saved earlier in the same run.
        /// </summary>
        private readonly Transaction _transaction;

        public PREFERRED_RATINGHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void RatingIsSavedListedByTradeAndSoftDeleted()
        {
            // Two ratings of the same type in trades 9149 and 9150, so the trade filter has one
            // row to keep and one to drop.
            var rating = new PREFERRED_RATINGModel { PREFERRED_RATING_TYPE = 9149001, BUSINESS_TRADE = 9149, WEIGHT_RATIO = 0.35, STAFF_NAME = "pr149", PREFERRED_RATING_STATE = 1 };
            Assert.True(PREFERRED_RATINGHelper.SynchroPREFERRED_RATING(_transaction, rating));
            var other = new PREFERRED_RATINGModel { PREFERRED_RATING_TYPE = 9149001, BUSINESS_TRADE = 9150, PREFERRED_RATING_STATE = 1 };
            Assert.True(PREFERRED_RATINGHelper.SynchroPREFERRED_RATING(_transaction, other));

            int total = 0;
            // The x in BUSINESS_TRADES is expected to be skipped, which leaves only trade 9149 and
            // the first rating.
            var found = PREFERRED_RATINGHelper.GetPREFERRED_RATINGList(_transaction, ref total, new SearchModel<PREFERRED_RATINGModel>
            {
                SearchParameter = new PREFERRED_RATINGModel { PREFERRED_RATING_TYPE = 9149001, BUSINESS_TRADES = "9149, x" },
                PageIndex = 1, PageSize = 10
            });
            PREFERRED_RATINGModel row = Assert.Single(found);
            Assert.Equal(rating.PREFERRED_RATING_ID, row.PREFERRED_RATING_ID);
            Assert.Equal(0.35, row.WEIGHT_RATIO);

            // A trade list with no number matches nothing rather than every trade.
            Assert.Empty(PREFERRED_RATINGHelper.GetPREFERRED_RATINGList(_transaction, ref total, new SearchModel<PREFERRED_RATINGModel>
            {
                SearchParameter = new PREFERRED_RATINGModel { PREFERRED_RATING_TYPE = 9149001, BUSINESS_TRADES = "x" }, PageIndex = 1, PageSize = 10
            }));

            // Deletion keeps the row and sets PREFERRED_RATING_STATE to 0, so the detail read
            // still finds it.
            Assert.True(PREFERRED_RATINGHelper.DeletePREFERRED_RATING(_transaction, rating.PREFERRED_RATING_ID));
            Assert.Equal((short)0, PREFERRED_RATINGHelper.GetPREFERRED_RATINGDetail(_transaction, rating.PREFERRED_RATING_ID.Value).PREFERRED_RATING_STATE);
            // Deleting an id with no row returns false.
            Assert.False(PREFERRED_RATINGHelper.DeletePREFERRED_RATING(_transaction, -9149001));
        }
    }
}
