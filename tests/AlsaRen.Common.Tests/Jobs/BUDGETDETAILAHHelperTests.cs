// BUDGETDETAILAHHelper: monthly revenue budgets set in order, each with its completion rate,
// running year total and progress against the year budget (month 13), updated in place.
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BUDGETDETAILAHHelperTests
    {
        private readonly Transaction _transaction;

        public BUDGETDETAILAHHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// Builds a month row for project 9534001, account A9534 and budget type 1, carrying that
        /// month's budget and revenue.
        /// </summary>
        private BUDGETDETAIL_AHModel Month(int month, double budget, double revenue)
        {
            return new BUDGETDETAIL_AHModel { BUDGETPROJECT_AH_ID = 9534001, ACCOUNT_CODE = "A9534", STATISTICS_MONTH = month, BUDGETDETAIL_AMOUNT = budget, REVENUE_AMOUNT = revenue, BUDGETTPE = 1 };
        }

        [Fact]
        public void MonthsGetRatesRunningTotalsAndProgress()
        {
            string msg;
            // The year budget of 1200 sits in slot 202413 and is saved before the months, so their
            // progress has a year figure to divide by.
            Assert.True(BUDGETDETAILAHHelper.SetBudgetDetailAHList(_transaction, new List<BUDGETDETAIL_AHModel> { new BUDGETDETAIL_AHModel { BUDGETPROJECT_AH_ID = 9534001, ACCOUNT_CODE = "A9534", STATISTICS_MONTH = 202413, BUDGETDETAIL_AMOUNT = 1200 } }, out msg));
            Assert.True(BUDGETDETAILAHHelper.SetBudgetDetailAHList(_transaction, new List<BUDGETDETAIL_AHModel> { Month(202401, 100, 100) }, out msg));
            Assert.True(BUDGETDETAILAHHelper.SetBudgetDetailAHList(_transaction, new List<BUDGETDETAIL_AHModel> { Month(202402, 200, 50) }, out msg));

            int total = 0;
            var months = BUDGETDETAILAHHelper.GetBUDGETDETAIL_AHList(_transaction, ref total, new SearchModel<BUDGETDETAIL_AHModel>
            {
                SearchParameter = new BUDGETDETAIL_AHModel { BUDGETPROJECT_AH_ID = 9534001 }, PageIndex = 1, PageSize = 10, SortStr = "STATISTICS_MONTH"
            });
            // The total of 3 includes the 202413 year-budget row alongside the two months.
            Assert.Equal(3, total);
            // Completion is revenue over budget: 100/100 gives 100%, and 50/200 gives 25%.
            Assert.Equal(new[] { "100%", "25%" }, months.Take(2).Select(m => m.ACCOMPLISH));
            // YEARTOTAL is a running sum of revenue: January 100, then February 100+50 = 150.
            Assert.Equal(new double?[] { 100, 150 }, months.Take(2).Select(m => m.YEARTOTAL));
            // Progress is the running total over the year budget: 150/1200 gives 12.5%.
            Assert.Equal("12.5%", months[1].YEARPROGRESS);

            // Setting February again for the same project, account and month updates the existing
            // row instead of adding one; the next line reads it back by its old id.
            Assert.True(BUDGETDETAILAHHelper.SetBudgetDetailAHList(_transaction, new List<BUDGETDETAIL_AHModel> { Month(202402, 200, 100) }, out msg));
            var february = BUDGETDETAILAHHelper.GetBUDGETDETAIL_AHDetail(_transaction, months[1].BUDGETDETAIL_AH_ID.Value);
            // The running total becomes 100+100 = 200, and completion becomes 100/200 = 50%.
            Assert.Equal(200.0, february.YEARTOTAL);
            Assert.Equal("50%", february.ACCOMPLISH);
        }

        [Fact]
        public void AnUndatedDetailTakesTheSlotAfterTheLastValidOneAndADeleteOnlyVoidsIt()
        {
            // Project 9534101 has budget year 2024, which prefixes the month slots given to
            // undated details.
            _transaction.ExecuteNonQuery("INSERT INTO FINANCE_STORAGE.T_BUDGETPROJECT_AH (BUDGETPROJECT_AH_ID, BUDGETPROJECT_YEAR) VALUES (9534101, 2024)");
            BUDGETDETAIL_AHModel Undated() => new BUDGETDETAIL_AHModel { BUDGETPROJECT_AH_ID = 9534101, ACCOUNT_CODE = "B9534", BUDGETDETAIL_AMOUNT = 10, BUDGETDETAIL_AH_STATE = 1 };
            var first = Undated();
            var second = Undated();
            Assert.True(BUDGETDETAILAHHelper.SynchroBUDGETDETAIL_AH(_transaction, first));
            Assert.True(BUDGETDETAILAHHelper.SynchroBUDGETDETAIL_AH(_transaction, second));
            // With no dated details, the first undated one takes 202414, one past the year-budget
            // slot 13, and the second takes 202415.
            Assert.Equal(new int?[] { 202414, 202415 }, new[] { first.STATISTICS_MONTH, second.STATISTICS_MONTH });

            Assert.True(BUDGETDETAILAHHelper.DeleteBUDGETDETAIL_AH(_transaction, second.BUDGETDETAIL_AH_ID));
            // A delete keeps the row and only sets its state to 0.
            Assert.Equal((short)0, BUDGETDETAILAHHelper.GetBUDGETDETAIL_AHDetail(_transaction, second.BUDGETDETAIL_AH_ID.Value).BUDGETDETAIL_AH_STATE);
            // A null id makes the delete return false.
            Assert.False(BUDGETDETAILAHHelper.DeleteBUDGETDETAIL_AH(_transaction, null));
            var third = Undated();
            string msg;
            // Once second is voided, the last valid slot is 202414, so third receives 202415
            // again.
            Assert.True(BUDGETDETAILAHHelper.SetBudgetDetailAH(_transaction, new List<BUDGETDETAIL_AHModel> { third }, out msg));
            Assert.Equal(202415, third.STATISTICS_MONTH);
        }
    }
}
