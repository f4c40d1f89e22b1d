/*
 * Checks BUSINESSAPPROVALHelper. An approval is saved, found by accept code, operation and state
 * lists and a start-date range, shown with the applicant's user type, and on delete kept with
 * state 0. The second test seeds two route steps and three approve records. It checks that the
 * detail names the current step and offers, for each earlier step, the latest approver plus the
 * applicant as send-back targets.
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
    public class BUSINESSAPPROVALHelperTests
    {
        private readonly Transaction _transaction;

        public BUSINESSAPPROVALHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void ApprovalIsSavedFoundByDateRangeAndStatesShownWithUserTypeAndMarkedDeleted()
        {
            // One random id serves as user type, user, staff id and accept-code suffix, so the
            // lookups find only these rows.
            int id = new Random().Next(9000000, 9900000);
            // The user type 商户 and user 李四 are seeded so the detail can append the type to the
            // staff name.
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USERTYPE (USERTYPE_ID, USERTYPE_NAME) VALUES (@id, '商户')", new Dictionary<string, object> { { "id", id } });
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USER (USER_ID, USER_NAME, USERTYPE_ID) VALUES (@id, '李四', @id)", new Dictionary<string, object> { { "id", id } });
            string code = "BA" + id;
            var approval = new BUSINESSAPPROVALModel
            {
                OPERATION_TYPE = 5, ACCEPT_CODE = code, STAFF_ID = id, STAFF_NAME = "李四", BUSINESS_STARTDATE = "2026-03-05 10:20:30", BUSINESSAPPROVAL_STATE = 1000
            };
            Assert.True(BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(_transaction, approval));
            // The insert writes the new id back onto the model.
            Assert.NotNull(approval.BUSINESSAPPROVAL_ID);

            // the end day is taken whole; the lists keep their numbers only
            var search = new SearchModel<BUSINESSAPPROVALModel>
            {
                SearchParameter = new BUSINESSAPPROVALModel
                {
                    ACCEPT_CODE = code, OPERATION_TYPES = "5,'x'", BUSINESSAPPROVAL_STATES = " '1000' ", BUSINESS_STARTDATE_Start = "2026-03-05", BUSINESS_STARTDATE_End = "2026-03-05"
                },
                PageIndex = 1, PageSize = 10
            };
            // Exactly one row passes the code, operation, state and date filters.
            var found = Assert.Single(BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALList(_transaction, search));
            // The start date reads back with slashes and its time of day.
            Assert.Equal("2026/03/05 10:20:30", found.BUSINESS_STARTDATE);
            // A start bound of 03-06 is after the record's 03-05, so nothing matches.
            search.SearchParameter.BUSINESS_STARTDATE_Start = "2026-03-06";
            Assert.Empty(BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALList(_transaction, search));

            // The detail shows the staff name followed by the user type in 【】 brackets.
            Assert.Equal("李四【商户】", BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALDetail(_transaction, approval.BUSINESSAPPROVAL_ID.Value).STAFF_NAME);
            // Saving with an id that matches no row returns false.
            Assert.False(BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(_transaction, new BUSINESSAPPROVALModel { BUSINESSAPPROVAL_ID = -1 }));

            Assert.True(BUSINESSAPPROVALHelper.DeleteBUSINESSAPPROVAL(_transaction, approval.BUSINESSAPPROVAL_ID));
            // A delete keeps the row and only sets its state to 0.
            Assert.Equal(0, BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALDetail(_transaction, approval.BUSINESSAPPROVAL_ID.Value).BUSINESSAPPROVAL_STATE);
        }
        [Fact]
        public void DetailOffersTheLatestApproverOfEachEarlierStepAndTheApplicantToSendBackTo()
        {
            // A random operation type keeps these route rows apart from real ones.
            int op = new Random().Next(9000000, 9900000);
            // Two routes for the operation: 复核 at state 2010 leads to 9000, and 提交 at state 1000
            // leads to 2000.
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_FRAMEWORK.T_APPROVALROUTE (APPROVALROUTE_ID, OPERATION_TYPE, APPROVALROUTE_STATE, NEXT_STATE, APPROVALROUTE_VALID, APPROVALROUTE_NAME)
                VALUES (@id, @id, 2010, 9000, 1, '复核'), (@id + 1, @id, 1000, 2000, 1, '提交')", new Dictionary<string, object> { { "id", op } });
            var approval = new BUSINESSAPPROVALModel { OPERATION_TYPE = op, BUSINESSAPPROVAL_STATE = 2010, STAFF_ID = op, STAFF_NAME = "申请人【商户】" };
            // The save's return value is not checked here; the approval starts at state 2010.
            BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(_transaction, approval);
            // Records step 2000 twice, by 甲 and then a day later by 乙, and step 2010 once, by 丙.
            foreach (var step in new[] { new object[] { 2000, "甲", "2026-03-01 10:00:00" }, new object[] { 2000, "乙", "2026-03-02 10:00:00" }, new object[] { 2010, "丙", "2026-03-03 10:00:00" } })
                APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(_transaction, new APPLYAPPROVEModel
                {
                    TABLE_ID = approval.BUSINESSAPPROVAL_ID, TABLE_NAME = "PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL", APPLYAPPROVE_TYPE = (int)step[0], STAFF_NAME = (string)step[1], APPLYAPPROVE_DATE = (string)step[2]
                });

            BUSINESSAPPROVALModel detail = BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALDetail(_transaction, approval.BUSINESSAPPROVAL_ID.Value);
            // The name comes from the route whose state equals the approval's current state, 2010.
            Assert.Equal("复核", detail.BUSINESSAPPROVAL_NAME);
            // approveList holds all three records, including the earlier, superseded 2000 one.
            Assert.Equal(3, detail.approveList.Count);
            // Step 2000 offers only its latest approver, 乙, and the current step 2010 is left out.
            // The applicant is added at state 1000 under the stored staff name.
            Assert.Equal(new[] { "2000:乙", "1000:申请人【商户】" }, detail.rejectList.ConvertAll(r => r.APPROVALROUTE_STATE + ":" + r.APPROVALSTAFF_NAME));
            // The applicant's entry takes its name from the route for state 1000.
            Assert.Equal("提交", detail.rejectList[1].APPROVALROUTE_NAME);
        }
    }
}
