/*
 * Tests BIZPSPLITMONTHHelper three ways. The first is the save, list, detail and delete path of a
 * month split, with its approval flag. The second is the month-account approval flow, where a
 * later month waits for an earlier one. The third is the annual split, which folds one month's
 * rows of several account types into one entry. Apply files an application through
 * ApplyMonthAccountProinst and returns the approval model it filled, so the flow test can approve
 * cases by id.
 */
using System;
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BIZPSPLITMONTHHelperTests
    {
        private readonly Transaction _transaction;

        public BIZPSPLITMONTHHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void MonthSplitIsSavedFoundByMonthShowsItsOpenApprovalAndIsMarkedDeleted()
        {
            // The random id serves as both royalty and project id.
            int royalty = new Random().Next(9000000, 9900000);
            var split = new BIZPSPLITMONTHModel
            {
                SHOPROYALTY_ID = royalty, BUSINESSPROJECT_ID = royalty, STATISTICS_MONTH = "2026-04-01", STARTDATE = "2026-04-01", ENDDATE = "2026-04-30",
                REVENUE_AMOUNT = 1234.5, BIZPSPLITMONTH_STATE = 1
            };
            Assert.True(BIZPSPLITMONTHHelper.SynchroBIZPSPLITMONTH(_transaction, split));
            int id = split.BIZPSPLITMONTH_ID.Value;

            // The ",x" in SHOPROYALTY_IDS is tolerated, and the month range covers April 2026.
            var search = new SearchModel<BIZPSPLITMONTHModel>
            {
                SearchParameter = new BIZPSPLITMONTHModel { SHOPROYALTY_IDS = royalty + ",x", STATISTICS_MONTH_Start = "2026-04-01", STATISTICS_MONTH_End = "2026-04-30" },
                PageIndex = 1, PageSize = 10
            };
            var found = Assert.Single(BIZPSPLITMONTHHelper.GetBIZPSPLITMONTHList(_transaction, search));
            // The month is saved from 2026-04-01 and read back as 2026/04.
            Assert.Equal("2026/04", found.STATISTICS_MONTH);
            Assert.Equal(1234.5, found.REVENUE_AMOUNT);
            // Moving the start to May leaves the April split outside the range.
            search.SearchParameter.STATISTICS_MONTH_Start = "2026-05-01";
            Assert.Empty(BIZPSPLITMONTHHelper.GetBIZPSPLITMONTHList(_transaction, search));

            // With no approval case on the split, the flag is 0.
            Assert.Equal(0, BIZPSPLITMONTHHelper.GetBIZPSPLITMONTHDetail(_transaction, id).Approvalstate);
            // a correction under approval (operation type 12) marks the month as being approved
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL (BUSINESSAPPROVAL_ID, BUSINESSPROCESS_ID, OPERATION_TYPE, BUSINESSAPPROVAL_STATE)
                VALUES (@key, @id, 12, 1000)", new Dictionary<string, object> { { "key", royalty }, { "id", id } });
            Assert.Equal(1, BIZPSPLITMONTHHelper.GetBIZPSPLITMONTHDetail(_transaction, id).Approvalstate);

            // Delete keeps the row and sets its state to 0.
            Assert.True(BIZPSPLITMONTHHelper.DeleteBIZPSPLITMONTH(_transaction, id));
            Assert.Equal((short)0, BIZPSPLITMONTHHelper.GetBIZPSPLITMONTHDetail(_transaction, id).BIZPSPLITMONTH_STATE);
            // An id of -1 matches no split, and the save returns false.
            Assert.False(BIZPSPLITMONTHHelper.SynchroBIZPSPLITMONTH(_transaction, new BIZPSPLITMONTHModel { BIZPSPLITMONTH_ID = -1 }));
        }
        /// <summary>
        /// Files one month-account application for the project and month and returns the approval,
        /// whose id and state the call filled. It also asserts that the split it creates is in
        /// state 2.
        /// </summary>
        private BUSINESSAPPROVALModel Apply(int project, string month)
        {
            string err = "";
            // project doubles as staff id and as the approver list.
            var approval = new BUSINESSAPPROVALModel { OPERATION_TYPE = 12, STAFF_ID = project, STAFF_NAME = "申请人", APPOVED_IDS = project.ToString(), BUSINESSPROCESS_NAME = "月度结算" };
            var split = new BIZPSPLITMONTHModel { BUSINESSPROJECT_ID = project, SHOPROYALTY_ID = project, STATISTICS_MONTH = month, ENDDATE = "2026-12-31" };
            Assert.True(BIZPSPLITMONTHHelper.ApplyMonthAccountProinst(_transaction, approval, split, null, "", ref err));
            Assert.Equal((short)2, BIZPSPLITMONTHHelper.GetBIZPSPLITMONTHDetail(_transaction, split.BIZPSPLITMONTH_ID.Value).BIZPSPLITMONTH_STATE);
            return approval;
        }

        [Fact]
        public void MonthAccountsAreApprovedInMonthOrderOnly()
        {
            int project = new Random().Next(9000000, 9900000);
            // Two routes for operation type 12: 1000 to 2000 named 提交, then 2000 to 2010 named
            // 财务审核.
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_FRAMEWORK.T_APPROVALROUTE (APPROVALROUTE_ID, OPERATION_TYPE, APPROVALROUTE_STATE, NEXT_STATE, APPROVALROUTE_VALID, APPROVALROUTE_NAME)
                VALUES (@id, 12, 1000, 2000, 1, '提交'), (@id + 1, 12, 2000, 2010, 1, '财务审核')", new Dictionary<string, object> { { "id", project } });
            // project is also the user id passed to the approval calls, so a T_USER row with that
            // id is inserted.
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USER (USER_ID, USER_NAME) VALUES (@id, '财务')", new Dictionary<string, object> { { "id", project } });
            BUSINESSAPPROVALModel april = Apply(project, "2026-04-01"), may = Apply(project, "2026-05-01");
            // The April application leaves its case at 2000, where the second route starts.
            Assert.Equal(2000, april.BUSINESSAPPROVAL_STATE);

            string err = "";
            // May can't be approved while April's case is open, and the message names April as
            // 2026/04.
            Assert.False(BIZPSPLITMONTHHelper.ApproveMonthAccountProinst(_transaction, ref err, may.BUSINESSAPPROVAL_ID.Value, 2000, project, "财务", "同意", project, null, ""));
            Assert.Equal("请先完成2026/04月度结算审批！", err);
            // April then moves along the second route to 2010, logging one step named 财务审核.
            Assert.True(BIZPSPLITMONTHHelper.ApproveMonthAccountProinst(_transaction, ref err, april.BUSINESSAPPROVAL_ID.Value, 2000, project, "财务", "同意", project, null, ""));
            BUSINESSAPPROVALModel moved = BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALDetail(_transaction, april.BUSINESSAPPROVAL_ID.Value);
            Assert.Equal(2010, moved.BUSINESSAPPROVAL_STATE);
            Assert.Equal("财务审核", Assert.Single(moved.approveList).APPLYAPPROVE_NAME);
            // With April approved, May now passes.
            Assert.True(BIZPSPLITMONTHHelper.ApproveMonthAccountProinst(_transaction, ref err, may.BUSINESSAPPROVAL_ID.Value, 2000, project, "财务", "同意", project, null, ""));
        }

        [Fact]
        public void AnnualSplitSumsAMonthsIncomeAndSortsItsFeesByAccountType()
        {
            // Project 9062101 gives the annual entry its name.
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_BUSINESSPROJECT (BUSINESSPROJECT_ID, BUSINESSPROJECT_NAME, MERCHANTS_ID, PROJECT_VALID) VALUES (9062101, 'project 62', 9062, 1)");
            // March 2024 has three live rows, of account types 1000, 2000 and 9000. February's
            // only row is in state 0.
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_DASHBOARD.T_BIZPSPLITMONTH (BIZPSPLITMONTH_ID, BUSINESSPROJECT_ID, SHOPROYALTY_ID, STATISTICS_MONTH, STARTDATE, ENDDATE, BIZPSPLITMONTH_STATE, ACCOUNT_TYPE,
                    REVENUE_AMOUNT, ROYALTY_PRICE, ROYALTY_THEORY, SUBROYALTY_THEORY, BUSINESSDAYS) VALUES
                (9062101, 9062101, 9062101, 202403, 20240301, 20240331, 1, 1000, 1000, 200, 200, 800, 31),
                (9062102, 9062101, 9062101, 202403, 20240301, 20240331, 1, 2000, 0, 50, NULL, NULL, NULL),
                (9062103, 9062101, 9062101, 202403, 20240301, 20240331, 1, 9000, 0, 120, NULL, NULL, NULL),
                (9062104, 9062101, 9062101, 202402, 20240201, 20240229, 0, 1000, 900, 180, 180, 720, 29)");
            var logs = new List<BusinessLogModel>();
            // Only March appears, so the state-0 February row is left out and the three March rows
            // fold into one entry.
            AnnualSplitModel month = Assert.Single(BIZPSPLITMONTHHelper.GetAnnualSplit(_transaction, 1, 9062101, "", "", "2024-01-01", "2024-12-31", ref logs));
            Assert.Equal("project 62", month.BUSINESSPROJECT_NAME);
            // Revenue and both theory amounts come from the type 1000 row. The property fee is the
            // type 2000 row's ROYALTY_PRICE, 50, and the merchant payment is the type 9000 row's,
            // 120.
            Assert.Equal(new decimal?[] { 1000, 200, 800, 50, 120 }, new[] { month.REVENUE_AMOUNT, month.ROYALTY_THEORY, month.SUBROYALTY_THEORY, month.PROPERTY_FEE, month.MERCHANT_PAYMENT });
            // Business days come from the type 1000 row, the only March row that has them.
            Assert.Equal(31, month.BUSINESSDAYS);
        }
    }
}
