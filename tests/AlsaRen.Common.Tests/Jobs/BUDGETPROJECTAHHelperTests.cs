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

        /// <summary>
        /// Returns the project ids from the first page of ten, ordered by BUDGETPROJECT_AH_ID, for
        /// exact array comparison.
        /// </summary>
        private int?[] Ids(BUDGETPROJECTAHModel filter)
        {
            int total = 0;
            return BUDGETPROJECTAHHelper.GetBUDGETPROJECT_AHList(_transaction, ref total, new SearchModel<BUDGETPROJECTAHModel> { SearchParameter = filter, PageIndex = 1, PageSize = 10, SortStr = "BUDGETPROJECT_AH_ID" })
                .Select(b => b.BUDGETPROJECT_AH_ID).ToArray();
        }

        [Fact]
        public void ProjectsAreListedByAreaAndDateAndHiddenWhenDeleted()
        {
            // current and lastYear share area 9535001 but differ in budget year (2024 against
            // 2023) and in operate day (03/05 against 03/06). other is in a second area.
            var current = new BUDGETPROJECTAHModel { SERVERPART_ID = 9535001, BUDGETPROJECT_YEAR = 2024, OPERATE_DATE = "2024/03/05 10:00:00", BUDGETPROJECT_STATE = 1 };
            var lastYear = new BUDGETPROJECTAHModel { SERVERPART_ID = 9535001, BUDGETPROJECT_YEAR = 2023, OPERATE_DATE = "2024/03/06 10:00:00", BUDGETPROJECT_STATE = 1 };
            var other = new BUDGETPROJECTAHModel { SERVERPART_ID = 9535002, BUDGETPROJECT_YEAR = 2024, OPERATE_DATE = "2024/03/05 10:00:00", BUDGETPROJECT_STATE = 1 };
            foreach (var p in new[] { current, lastYear, other })
                Assert.True(BUDGETPROJECTAHHelper.SynchroBUDGETPROJECT_AH(_transaction, p));

            // The entry "x" in the area list is skipped, so only area 9535001's two projects are
            // returned, and other is not.
            Assert.Equal(new[] { current.BUDGETPROJECT_AH_ID, lastYear.BUDGETPROJECT_AH_ID }, Ids(new BUDGETPROJECTAHModel { SERVERPART_IDS = "9535001, x" }));
            // With the 03/05 to 03/06 operate-date range, current is the only match. lastYear
            // differs both in budget year 2023 and in being operated on the end day.
            Assert.Equal(new[] { current.BUDGETPROJECT_AH_ID }, Ids(new BUDGETPROJECTAHModel { SERVERPART_IDS = "9535001", OPERATE_DATE_Start = "2024/03/05", OPERATE_DATE_End = "2024/03/06" }));

            Assert.True(BUDGETPROJECTAHHelper.DeleteBUDGETPROJECT_AH(_transaction, current.BUDGETPROJECT_AH_ID));
            // The deleted project drops out of the list while lastYear remains.
            Assert.Equal(new[] { lastYear.BUDGETPROJECT_AH_ID }, Ids(new BUDGETPROJECTAHModel { SERVERPART_IDS = "9535001" }));
            // Saving with an id that matches no row returns false.
            Assert.False(BUDGETPROJECTAHHelper.SynchroBUDGETPROJECT_AH(_transaction, new BUDGETPROJECTAHModel { BUDGETPROJECT_AH_ID = -9535001 }));
        }

        // Monthly analysis of project 181's income heads: amounts in ten thousands, the head's rate
        // from summed revenue over summed budget, items ranked four ways.
        [Fact]
        public void IncomeAnalysisSumsTheHeadAndRanksItsItems()
        {
            // The income dictionary tree is income, then rent (906701), then shops (90670101,
            // index 1) and ads (90670102, index 2); FIELDENUM_VALUE holds the account codes.
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_DICTIONARY.T_FIELDENUM (FIELDENUM_ID, FIELDEXPLAIN_ID, FIELDENUM_PID, FIELDENUM_NAME, FIELDENUM_VALUE, FIELDENUM_INDEX, FIELDENUM_STATUS) VALUES
                (9067001, 9067, -1, 'income', '9067', 1, 1), (9067002, 9067, 9067001, 'rent', '906701', 1, 1),
                (9067003, 9067, 9067002, 'shops', '90670101', 1, 1), (9067004, 9067, 9067002, 'ads', '90670102', 2, 1)");
            // March 2024 rows for project 181. shops has budget 30000, revenue 15000, year budget
            // 360000 and year total 45000, with completion 50. ads has 10000, 15000, 120000 and
            // 35000, with completion 150.
            _transaction.ExecuteNonQuery(@"INSERT INTO FINANCE_STORAGE.T_BUDGETDETAIL_AH (BUDGETDETAIL_AH_ID, BUDGETPROJECT_AH_ID, ACCOUNT_CODE, STATISTICS_MONTH, BUDGETDETAIL_AH_STATE, BUDGETDETAIL_AMOUNT, YEARBUDGET, REVENUE_AMOUNT, YEARTOTAL, ACCOMPLISH) VALUES
                (9067001, 181, '90670101', 202403, 1, 30000, 360000, 15000, 45000, '50'), (9067002, 181, '90670102', 202403, 1, 10000, 120000, 15000, 35000, '150')");
            // Only rent has leaf items with rows, so exactly one head comes back.
            var head = Assert.Single(BUDGETPROJECTAHHelper.GetbudgetProjectInDynamic(_transaction, 202403, 9067001, 9067));
            // The head title is the second-level name followed by 收入小计.
            Assert.Equal("rent收入小计", head.itemTitle);
            // The month rate is summed revenue over summed budget: (15000+15000)/(30000+10000)
            // gives 75%.
            Assert.Equal("75%", head.monthRate);
            // The accumulated rate is summed year totals over summed year budgets:
            // (45000+35000)/(360000+120000) = 80000/480000, which gives 16.67%.
            Assert.Equal("16.67%", head.accumulateRate);
            // The first ranking puts shops first. shops leads on budget and year total, while ads
            // leads on completion (150 against 50) and matches shops on month revenue.
            Assert.Equal(new[] { "shops", "ads" }, head.list[0].Select(i => i.name));
            Assert.Equal(new[] { "ads", "shops" }, head.list[2].Select(i => i.name));
            // The first entry of the fourth ranking has budgetMonth 3, which matches shops' 30000
            // budget counted in ten thousands.
            Assert.Equal(3, head.list[3][0].budgetMonth);
            // GetbudgetValue returns ads' month budget for 202403 as plain text, not scaled to ten
            // thousands.
            Assert.Equal("10000", BUDGETPROJECTAHHelper.GetbudgetValue(_transaction, 202403, "90670102"));
        }
    }
}
