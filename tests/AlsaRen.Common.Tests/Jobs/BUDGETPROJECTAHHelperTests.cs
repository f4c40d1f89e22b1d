// BUDGETPROJECTAHHelper: yearly budget projects saved, listed by service areas and by the
// operate-date range (which also bounds the budget year), hidden once deleted.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BUDGETPROJECTAHHelperTests
    {
        private readonly Transaction _transaction;

        public BUDGETPROJECTAHHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        private int?[] Ids(BUDGETPROJECTAHModel filter)
        {
            int total = 0;
            return BUDGETPROJECTAHHelper.GetBUDGETPROJECT_AHList(_transaction, ref total, new SearchModel<BUDGETPROJECTAHModel> { SearchParameter = filter, PageIndex = 1, PageSize = 10, SortStr = "BUDGETPROJECT_AH_ID" })
                .Select(b => b.BUDGETPROJECT_AH_ID).ToArray();
        }

        [Fact]
        public void ProjectsAreListedByAreaAndDateAndHiddenWhenDeleted()
        {
            var current = new BUDGETPROJECTAHModel { SERVERPART_ID = 9535001, BUDGETPROJECT_YEAR = 2024, OPERATE_DATE = "2024/03/05 10:00:00", BUDGETPROJECT_STATE = 1 };
            var lastYear = new BUDGETPROJECTAHModel { SERVERPART_ID = 9535001, BUDGETPROJECT_YEAR = 2023, OPERATE_DATE = "2024/03/06 10:00:00", BUDGETPROJECT_STATE = 1 };
            var other = new BUDGETPROJECTAHModel { SERVERPART_ID = 9535002, BUDGETPROJECT_YEAR = 2024, OPERATE_DATE = "2024/03/05 10:00:00", BUDGETPROJECT_STATE = 1 };
            foreach (var p in new[] { current, lastYear, other })
                Assert.True(BUDGETPROJECTAHHelper.SynchroBUDGETPROJECT_AH(_transaction, p));

            Assert.Equal(new[] { current.BUDGETPROJECT_AH_ID, lastYear.BUDGETPROJECT_AH_ID }, Ids(new BUDGETPROJECTAHModel { SERVERPART_IDS = "9535001, x" }));
            Assert.Equal(new[] { current.BUDGETPROJECT_AH_ID }, Ids(new BUDGETPROJECTAHModel { SERVERPART_IDS = "9535001", OPERATE_DATE_Start = "2024/03/05", OPERATE_DATE_End = "2024/03/06" }));

            Assert.True(BUDGETPROJECTAHHelper.DeleteBUDGETPROJECT_AH(_transaction, current.BUDGETPROJECT_AH_ID));
            Assert.Equal(new[] { lastYear.BUDGETPROJECT_AH_ID }, Ids(new BUDGETPROJECTAHModel { SERVERPART_IDS = "9535001" }));
            Assert.False(BUDGETPROJECTAHHelper.SynchroBUDGETPROJECT_AH(_transaction, new BUDGETPROJECTAHModel { BUDGETPROJECT_AH_ID = -9535001 }));
        }
    }
}
