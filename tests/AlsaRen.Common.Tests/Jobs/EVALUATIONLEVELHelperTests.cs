/*
 * Saves two evaluation levels for one owner unit, then checks the list query, soft delete and
 * unknown-id failures through the shared transaction. The list is searched by an id string holding
 * a non-numeric entry and by a sort string that is not a plain column name. The helper is expected
 * to rewrite SortStr to EVALUATIONLEVEL_INDEX and order by it. Delete sets the state to 0 instead
 * of removing the row.
 */
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class EVALUATIONLEVELHelperTests
    {
        private readonly Transaction _transaction;

        public EVALUATIONLEVELHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void LevelsAreListedInIndexOrderWhenTheSortIsRejected()
        {
            var high = new EVALUATIONLEVELModel { OWNERUNIT_ID = 9000101, EVALUATIONLEVEL_NAME = "A", EVALUATIONLEVEL_INDEX = 2, SCORE_START = 90, SCORE_END = 100, EVALUATIONLEVEL_STATE = 1 };
            var low = new EVALUATIONLEVELModel { OWNERUNIT_ID = 9000101, EVALUATIONLEVEL_NAME = "B", EVALUATIONLEVEL_INDEX = 1, SCORE_START = 60, SCORE_END = 90, EVALUATIONLEVEL_STATE = 1 };
            // Saving without an id assigns one, which the search below uses.
            Assert.True(EVALUATIONLEVELHelper.SynchroEVALUATIONLEVEL(_transaction, high));
            Assert.True(EVALUATIONLEVELHelper.SynchroEVALUATIONLEVEL(_transaction, low));

            int total = 0;
            var search = new SearchModel<EVALUATIONLEVELModel>
            {
                SearchParameter = new EVALUATIONLEVELModel { OWNERUNIT_ID = 9000101, EVALUATIONLEVEL_IDS = high.EVALUATIONLEVEL_ID + ", x ," + low.EVALUATIONLEVEL_ID },
                SortStr = "EVALUATIONLEVEL_NAME; DROP", PageIndex = 1, PageSize = 10
            };
            var list = EVALUATIONLEVELHelper.GetEVALUATIONLEVELList(_transaction, ref total, search);
            // B has index 1 and A index 2, so B comes first. The stray x does not stop both ids
            // from matching.
            Assert.Equal(new[] { "B", "A" }, list.Select(l => l.EVALUATIONLEVEL_NAME));
            Assert.Equal("EVALUATIONLEVEL_INDEX", search.SortStr);
            Assert.Equal(90, list[1].SCORE_START);

            Assert.True(EVALUATIONLEVELHelper.DeleteEVALUATIONLEVEL(_transaction, low.EVALUATIONLEVEL_ID));
            Assert.Equal((short)0, EVALUATIONLEVELHelper.GetEVALUATIONLEVELDetail(_transaction, low.EVALUATIONLEVEL_ID.Value).EVALUATIONLEVEL_STATE);
            // Unknown ids make both delete and save fail.
            Assert.False(EVALUATIONLEVELHelper.DeleteEVALUATIONLEVEL(_transaction, -9000101));
            Assert.False(EVALUATIONLEVELHelper.SynchroEVALUATIONLEVEL(_transaction, new EVALUATIONLEVELModel { EVALUATIONLEVEL_ID = -9000101 }));
        }
    }
}
