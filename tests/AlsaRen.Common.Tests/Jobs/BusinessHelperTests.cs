/*
 * Database tests for BusinessHelper's jobs: archiving commodity, highway, expense and contract
 * cases from running to storage schemas, deciding whether a step needs approval or signing,
 * listing transfer users, formatting elapsed time, and driving finance and highway approvals
 * through a small workflow. Jobs that commit or roll back on their own get a fresh Transaction;
 * the other tests write through the fixture's shared one. FinanceCase builds a process parked at
 * its check step, and DropFinanceCase deletes its rows again by key and commits. The Storage
 * plug-in at the end counts its calls so the tests can check that the workflow invoked it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common;
using HZQR.Common;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate.Enums;
using SuperMap.RealEstate.WorkFlow.Instance.Business;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, and they share the single
    /// DatabaseFixture.
    /// </summary>
    [Collection("Database")]
    public class BusinessHelperTests
    {
        /// <summary>
        /// Its Transaction is used by tests whose jobs neither commit nor roll back.
        /// </summary>
        private readonly DatabaseFixture _fixture;

        public BusinessHelperTests(DatabaseFixture fixture) { _fixture = fixture; }

        private static object Scalar(Transaction transaction, string sql, int id)
        {
            var rows = transaction.ExecuteDataTable(sql, new Dictionary<string, object> { { "id", id } }).Rows;
            return rows.Count == 0 ? null : rows[0][0];
        }

        [Fact]
        public void NewCommodityCaseIsArchivedWithTheNextSymbolAndItsRunningRowsRemoved()
        {
            // the job rolls back on failure itself: it gets a transaction of its own, released (rolled back) at the end
            var transaction = new Transaction();
            try
            {
                // Keys are drawn from 9000000 to 9899999, and every row of the test is keyed from
                // id.
                int id = new Random().Next(9000000, 9900000);
                // The stored commodity uses old = id + 1 as its key and shares SERVERPART_ID and
                // BUSINESSTYPE with the running commodity, so its symbol 'A5' is the one the
                // archived row follows.
                var p = new Dictionary<string, object> { { "id", id }, { "old", id + 1 } };
                transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_COMMODITY (COMMODITY_ID, SERVERPART_ID, BUSINESSTYPE, COMMODITY_SYMBOL) VALUES (@old, @id, 1000, 'A5')", p);
                transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_RUNNING.T_COMMODITY (COMMODITY_ID, SERVERPART_ID, BUSINESSTYPE, COMMODITY_NAME) VALUES (@id, @id, 1000, '新品')", p);
                // The change record ties FIELD_VALUE, the commodity id, to the process id.
                transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_RUNNING.T_MODIFYFROMSTORAGE (MODIFYFROMSTORAGE_ID, FIELD_VALUE, HIGHWAYPROINST_ID, TABLE_NAME) VALUES (@id, @id, @id, 'T_COMMODITY')", p);
                transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_RUNNING.T_APPROVED (APPROVED_ID, HIGHWAYPROINST_ID, APPROVED_INFO) VALUES (@id, @id, '同意')", p);
                // Its ACCEPT_CODE matches the code passed to EndProinst below.
                transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_RUNNING.T_HIGHWAYPROINST (HIGHWAYPROINST_ID, ACCEPT_CODE) VALUES (@id, '100100')", p);

                // Arguments are the process id, its accept code, the field value and the
                // transaction that the job rolls back on failure.
                Assert.True(BusinessHelper.EndProinst(id, "100100", id.ToString(), transaction));

                // The archived commodity gets "6", the symbol after the stored 'A5' of the same
                // server part and business type.
                Assert.Equal("6", Scalar(transaction, "SELECT COMMODITY_SYMBOL FROM HIGHWAY_STORAGE.T_COMMODITY WHERE COMMODITY_ID = @id", id));
                // The archived process is marked with next id 9000.
                Assert.Equal(9000m, Scalar(transaction, "SELECT HIGHWAYPROINST_NEXTID FROM HIGHWAY_STORAGE.T_HIGHWAYPROINST WHERE HIGHWAYPROINST_ID = @id", id));
                Assert.Equal("同意", Scalar(transaction, "SELECT APPROVED_INFO FROM HIGHWAY_STORAGE.T_APPROVED WHERE HIGHWAYPROINST_ID = @id", id));
                Assert.Equal(id.ToString(), Scalar(transaction, "SELECT FIELD_VALUE FROM HIGHWAY_STORAGE.T_MODIFYFROMSTORAGE WHERE HIGHWAYPROINST_ID = @id", id));
                // The three process rows are gone from the running schema, and so is the
                // commodity.
                foreach (string table in new[] { "T_HIGHWAYPROINST", "T_APPROVED", "T_MODIFYFROMSTORAGE" })
                    Assert.Null(Scalar(transaction, "SELECT 1 FROM HIGHWAY_RUNNING." + table + " WHERE HIGHWAYPROINST_ID = @id", id));
                Assert.Null(Scalar(transaction, "SELECT 1 FROM HIGHWAY_RUNNING.T_COMMODITY WHERE COMMODITY_ID = @id", id));
            }
            finally
            {
                // Runs whether or not an assertion fails, so none of the test rows stay.
                transaction.Release();
            }
        }

        [Fact]
        public void StepNeedsApprovalOrSigningOnlyByTheKindOfComponentOnItsForm()
        {
            var transaction = _fixture.Transaction;
            // The first id is the step whose form holds the approval page; other = step + 1 holds
            // the signing component.
            int step = new Random().Next(9000000, 9900000), other = step + 1;
            var p = new Dictionary<string, object> { { "id", step }, { "other", other } };
            transaction.ExecuteNonQuery("INSERT INTO WORKFLOW_SUPPORT.T_ACTENTDEF (ACTENTDEF_ID, ACTDEF_ID) VALUES (@id, @id), (@other, @other)", p);
            // The two components differ in URL and GUID; the approval one has no GUID.
            transaction.ExecuteNonQuery(@"INSERT INTO WORKFLOW_SUPPORT.T_COMPONENT (COMPONENT_ID, COMPONENT_NAME, COMPONENT_URL, COMPONENT_GUID) VALUES
                (@id, '审批意见', '/Compents/ApprovalForms/Approved.aspx', NULL), (@other, '电子签章', '/Sign.aspx', 'aa655095-8ea6-495e-bef4-0edcb39b09ad')", p);
            // the first step's form holds the approval page, the other's the signing one, each as the wrong kind for the other check
            transaction.ExecuteNonQuery(@"INSERT INTO WORKFLOW_SUPPORT.T_ACTCOMDEF (ACTCOMDEF_ID, ACTENTDEF_ID, COMPONENT_ID, COMPONENT_TYPE) VALUES
                (@id, @id, @id, 5), (@other, @other, @other, 2), (@other + 1, @id, @other, 1)", p);

            // NeedApproved writes the approval component's name into this ref argument.
            string name = "";
            Assert.True(BusinessHelper.NeedApproved(transaction, step, ref name));
            Assert.Equal("审批意见", name);
            // The assertions expect the result to follow the component itself: step's type-1 link
            // to the signing component does not make IsSignCom true for it.
            Assert.False(BusinessHelper.NeedApproved(transaction, other, ref name));
            Assert.True(BusinessHelper.IsSignCom(transaction, other));
            Assert.False(BusinessHelper.IsSignCom(transaction, step));
        }

        [Fact]
        public void StepUsersAreTheActiveHoldersOfItsRoleShownWithTheirUserType()
        {
            var transaction = _fixture.Transaction;
            int id = new Random().Next(9000000, 9900000);
            var p = new Dictionary<string, object> { { "id", id } };
            transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USERTYPE (USERTYPE_ID, USERTYPE_NAME) VALUES (@id, '职员')", p);
            // Both users have the same type, but only the first has USER_STATUS 1.
            transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USER (USER_ID, USER_NAME, USERTYPE_ID, USER_STATUS) VALUES (@id, '在岗', @id, 1), (@id + 1, '离职', @id, 0)", p);
            transaction.ExecuteNonQuery("INSERT INTO WORKFLOW_SUPPORT.T_PRODEF (PRODEF_ID, PRODEF_NAME, ENABLED_DIVISION) VALUES (@id, 'process', 0)", p);
            transaction.ExecuteNonQuery("INSERT INTO WORKFLOW_SUPPORT.T_ACTDEF (ACTDEF_ID, PRODEF_ID, ACTDEF_NAME, ACTDEF_TYPE) VALUES (@id, @id, 'check', 2010)", p);
            transaction.ExecuteNonQuery("INSERT INTO WORKFLOW_SUPPORT.T_ACTENTDEF (ACTENTDEF_ID, ACTDEF_ID, ROLE_ID) VALUES (@id, @id, @id)", p);
            // Both users hold the step's role, so only the status tells them apart.
            transaction.ExecuteNonQuery("INSERT INTO WORKFLOW_SUPPORT.T_USERROLE (USERROLE_ID, USER_ID, ROLE_ID) VALUES (@id, @id, @id), (@id + 1, @id + 1, @id)", p);

            // The step id is passed as text; the result has one row, whose name is the user's name
            // followed by the user type name in 【】.
            DataTable users = BusinessHelper.GetTransferUser(transaction, id.ToString(), null);
            Assert.Equal("在岗【职员】", users.Rows.Cast<DataRow>().Single()["USER_NAME"]);
            // With extra text after the id, no rows come back, so the text is matched as a value
            // and not run as part of the query.
            Assert.Equal(0, BusinessHelper.GetTransferUser(transaction, id + " OR 1=1", null).Rows.Count);
        }

        [Fact]
        public void ElapsedTimeIsShownInHoursUnderADayAndInWholeDaysAfter()
        {
            var start = new DateTime(2026, 3, 1, 8, 0, 0);
            // 59 minutes is under an hour.
            Assert.Equal("处理时效：小于1小时", BusinessHelper.GetSumTimes(start, start.AddMinutes(59)));
            // 340 minutes is 5 h 40 min, shown as "5时", so partial hours are dropped.
            Assert.Equal("处理时效：5时", BusinessHelper.GetSumTimes(start, start.AddMinutes(340)));
            // 50 hours is 2 days and 2 hours, shown as whole days only.
            Assert.Equal("处理时效：2天", BusinessHelper.GetSumTimes(start, start.AddHours(50)));
        }

        // A process at its check step (start 1, check 2, end 3; ids b*10+n) with a finance case b*10+1 still marked as submitted.
        private static long[] FinanceCase(Transaction t, int b)
        {
            // Each "#" becomes b, so with b = 900001 "#1" reads 9000011, that is b * 10 + 1.
            Action<string> sql = text => t.ExecuteNonQuery(text.Replace("#", b.ToString()));
            sql("INSERT INTO PLATFORM_FRAMEWORK.T_USERTYPE (USERTYPE_ID, USERTYPE_NAME) VALUES (#1, 'clerk')");
            sql("INSERT INTO PLATFORM_FRAMEWORK.T_USER (USER_ID, USER_NAME, USERTYPE_ID, USER_STATUS) VALUES (#1, 'u1', #1, 1), (#2, 'u2', #1, 1)");
            // The process definition names the Storage class below as its plug-in and has a time
            // limit of 5.
            sql("INSERT INTO WORKFLOW_SUPPORT.T_PRODEF (PRODEF_ID, PRODEF_NAME, PRODEF_TIMELIMIT, ENABLED_DIVISION, PRODEF_FILENAME, PRODEF_CLASSNAME) VALUES (#1, 'p', 5, 0, 'TestPlugIn.dll', 'TestPlugIn.Storage')");
            // The step types are 1010 for start, 2010 for check and 5010 for end.
            sql("INSERT INTO WORKFLOW_SUPPORT.T_ACTDEF (ACTDEF_ID, PRODEF_ID, ACTDEF_NAME, ACTDEF_TYPE, ACTDEF_TIMELIMIT) VALUES (#1, #1, 'start', 1010, 1), (#2, #1, 'check', 2010, 2), (#3, #1, 'end', 5010, 1)");
            sql("INSERT INTO WORKFLOW_SUPPORT.T_ACTENTDEF (ACTENTDEF_ID, ACTDEF_ID, ROLE_ID) VALUES (#1, #1, #1), (#2, #2, #2), (#3, #3, #3)");
            // The routes go start to check, then check to end.
            sql("INSERT INTO WORKFLOW_SUPPORT.T_ROUTE (ROUTE_ID, PRODEF_ID, ACTDEF_ID, NEXTACTDEF_ID) VALUES (#1, #1, #1, #2), (#2, #1, #2, #3)");
            sql("INSERT INTO WORKFLOW_SUPPORT.T_COMPONENT (COMPONENT_ID, COMPONENT_NAME, COMPONENT_URL) VALUES (#1, '审批意见', '/Compents/ApprovalForms/Approved.aspx')");
            // The approval component is put on the check step's form only.
            sql("INSERT INTO WORKFLOW_SUPPORT.T_ACTCOMDEF (ACTCOMDEF_ID, ACTENTDEF_ID, COMPONENT_ID, COMPONENT_TYPE) VALUES (#1, #2, #1, 1)");
            // Passport() finds this row by membership b * 10 + 1 and province 340000.
            sql("INSERT INTO MOBILESERVICE_PLATFORM.T_RTPASSPORTINFO (RTPASSPORTINFO_ID, MEMBERSHIP_ID, PROVINCE_CODE, USER_ID, USER_NAME) VALUES (#1, #1, 340000, #1, 'u1')");
            // Loads u1; Select must find the row inserted above.
            var user = new SuperMap.RealEstate.FrameWork.Platform.Business.USER(t) { USER_ID = b * 10 + 1 };
            Assert.True(user.Select());
            // CreateProInst takes the start step's id in encrypted form, as does Transfer.
            var start = InstanceHelper.CreateProInst(t, user, (b * 10 + 1).ToEncrypt(), null, "case");
            // Moves the new case from the start step to the check step as u1.
            InstanceHelper.Transfer(start, (b * 10 + 2).ToEncrypt(), (b * 10 + 1).ToEncrypt(), "u1", ActDefType.StarterActDef_1010);
            start.Delete();
            // The process's first NowActInst row is taken as the check step.
            var check = new NowActInst(t).FillCollection("WHERE PROINST_ID = " + start.ProInst_ID)[0];
            // The case enters at next id 1000, and its accept name carries a 【退】 suffix.
            sql("INSERT INTO FINANCE_RUNNING.T_FINANCEPROINST (FINANCEPROINST_ID, PROINST_ID, PRODEF_ID, FINANCEPROINST_NEXTID, ACCEPT_TYPE, ACCEPT_NAME) VALUES (#1, " + start.ProInst_ID + ", #1, 1000, 1, 'acc【退】')");
            // Returns the process id and the check step's NowActInst id.
            return new[] { start.ProInst_ID.Value, check.NowActInst_ID.Value };
        }

        // The approval jobs commit: the rows of FinanceCase and what the jobs wrote are deleted again, by key
        // (found first without locks, so that other tests' open rows don't block the delete).
        private static void DropFinanceCase(Transaction t, int b, long proInst)
        {
            // Discards anything left uncommitted first; the rows that remain were committed by the
            // jobs.
            t.Rollback();
            string ids = " IN (" + (b * 10 + 1) + "," + (b * 10 + 2) + "," + (b * 10 + 3) + ")";
            var rows = new List<string>();
            // Each entry is "table|filter column" and is filtered by the three ids b * 10 + 1 to b
            // * 10 + 3.
            foreach (string table in new[] { "PLATFORM_FRAMEWORK.T_USERTYPE|USERTYPE_ID", "PLATFORM_FRAMEWORK.T_USER|USER_ID", "WORKFLOW_SUPPORT.T_PRODEF|PRODEF_ID", "WORKFLOW_SUPPORT.T_ACTDEF|ACTDEF_ID",
                "WORKFLOW_SUPPORT.T_ACTENTDEF|ACTENTDEF_ID", "WORKFLOW_SUPPORT.T_ROUTE|ROUTE_ID", "WORKFLOW_SUPPORT.T_COMPONENT|COMPONENT_ID", "WORKFLOW_SUPPORT.T_ACTCOMDEF|ACTCOMDEF_ID",
                "MOBILESERVICE_PLATFORM.T_RTPASSPORTINFO|RTPASSPORTINFO_ID", "FINANCE_RUNNING.T_FINANCEPROINST|FINANCEPROINST_ID", "FINANCE_RUNNING.T_APPLYAPPROVE|FINANCEPROINST_ID",
                "FINANCE_RUNNING.T_APPROVED|FINANCEPROINST_ID", "FINANCE_STORAGE.T_FINANCEPROINST|FINANCEPROINST_ID", "FINANCE_STORAGE.T_APPLYAPPROVE|FINANCEPROINST_ID", "FINANCE_STORAGE.T_APPROVED|FINANCEPROINST_ID",
                "HIGHWAY_RUNNING.T_HIGHWAYPROINST|HIGHWAYPROINST_ID", "HIGHWAY_STORAGE.T_HIGHWAYPROINST|HIGHWAYPROINST_ID", "HIGHWAY_STORAGE.T_APPROVED|HIGHWAYPROINST_ID" })
                rows.Add(table + ids);
            // Instance rows are found by the process id instead.
            foreach (string table in new[] { "T_PROINST", "T_ACTINST", "T_NOWACTINST", "T_ROUTE", "T_APPROVED" })
                rows.Add("WORKFLOW_INSTANCE." + table + "|PROINST_ID = " + proInst);
            foreach (string row in rows)
            {
                // The key is the table name after ".T_" plus "_ID", for example
                // WORKFLOW_INSTANCE.T_ACTINST gives ACTINST_ID, even where the filter column
                // differs.
                string table = row.Split('|')[0], key = table.Substring(table.IndexOf(".T_") + 3) + "_ID";
                var keys = t.ExecuteDataTable("SELECT " + key + " FROM " + table + " WHERE " + row.Split('|')[1]).Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList();
                // The delete runs only when keys were found.
                if (keys.Count > 0) t.ExecuteNonQuery("DELETE FROM " + table + " WHERE " + key + " IN (" + string.Join(",", keys) + ")");
            }
            // Commits the deletes, then releases the transaction.
            t.Commit();
            t.Release();
        }

        /// <summary>
        /// Returns an unloaded RTPASSPORTINFO on t with search parameters for FinanceCase's
        /// membership and province; each call builds a new one.
        /// </summary>
        private static SuperMap.RealEstate.FrameWork.Permission.Business.RTPASSPORTINFO Passport(Transaction t, int b)
        {
            var passport = new SuperMap.RealEstate.FrameWork.Permission.Business.RTPASSPORTINFO(t);
            passport.AddSearchParameter("MEMBERSHIP_ID", b * 10 + 1);
            passport.AddSearchParameter("PROVINCE_CODE", 340000);
            return passport;
        }

        [Fact]
        public void FinanceCaseApprovedToTheEndIsArchivedOnlyFromTheScreenItWasOn()
        {
            // b * 10 + n then lies between 9000001 and 9899993.
            int b = new Random().Next(900000, 990000);
            string id = (b * 10 + 1).ToString(), end = (b * 10 + 3).ToString();
            var t = new Transaction();
            // Zeros let the finally block run DropFinanceCase even when FinanceCase throws.
            long[] flow = { 0, 0 };
            try
            {
                flow = FinanceCase(t, b);
                // The counters are static, so they are reset before this run counts.
                SuperMap.RealEstate.TestPlugIn.Storage.Stored = SuperMap.RealEstate.TestPlugIn.Storage.Ended = 0;
                // NowActInst id "1" is not the step the case is on, and the call is refused with
                // "201".
                Assert.Equal("201", BusinessHelper.FinanceApproval(t, Passport(t, b), "340000", id, "2000", "1", end, "", "ok", "", "APP")["ResultCode"].ToString());
                // The same call on the case's own check step, with state 2000 and the end step as
                // next, ends the case.
                JObject result = BusinessHelper.FinanceApproval(t, Passport(t, b), "340000", id, "2000", flow[1].ToString(), end, "", "ok", "", "APP");
                Assert.Equal("办结成功！", result["ResultDesc"].ToString());
                // The archived case has next id 9000, and the 【退】 suffix is gone from its accept
                // name.
                Assert.Equal("9000/acc", Scalar(t, "SELECT FINANCEPROINST_NEXTID || '/' || ACCEPT_NAME FROM FINANCE_STORAGE.T_FINANCEPROINST WHERE FINANCEPROINST_ID = @id", b * 10 + 1));
                // The approval record keeps state 1000, and its staff name carries the source
                // platform.
                Assert.Equal("1000/u1【APP】", Scalar(t, "SELECT APPROVE_STATE || '/' || STAFF_NAME FROM FINANCE_STORAGE.T_APPLYAPPROVE WHERE FINANCEPROINST_ID = @id", b * 10 + 1));
                Assert.Equal("ok/u1【移】", Scalar(t, "SELECT APPROVED_INFO || '/' || STAFF_NAME FROM FINANCE_STORAGE.T_APPROVED WHERE FINANCEPROINST_ID = @id", b * 10 + 1));
                Assert.Null(Scalar(t, "SELECT 1 FROM FINANCE_RUNNING.T_FINANCEPROINST WHERE FINANCEPROINST_ID = @id", b * 10 + 1));
                // The plug-in's archive and end hooks each ran once.
                Assert.Equal(1, SuperMap.RealEstate.TestPlugIn.Storage.Stored);
                Assert.Equal(1, SuperMap.RealEstate.TestPlugIn.Storage.Ended);
            }
            finally
            {
                DropFinanceCase(t, b, flow[0]);
            }
        }

        [Fact]
        public void FinanceCaseIsHandedOverRolledBackToAcceptanceAndOnlyThenDeleted()
        {
            int b = new Random().Next(900000, 990000);
            string id = (b * 10 + 1).ToString();
            var t = new Transaction();
            long[] flow = { 0, 0 };
            try
            {
                flow = FinanceCase(t, b);
                // Deleting with state 9999 is refused while the case is at the check step.
                Assert.Equal("201", BusinessHelper.FinanceApproval(t, Passport(t, b), "340000", id, "9999", flow[1].ToString(), "", "", "", "", "APP")["ResultCode"].ToString());
                // State 4000 hands the case over to user b * 10 + 2, who becomes its current
                // staff.
                Assert.Equal("100", BusinessHelper.FinanceApproval(t, Passport(t, b), "340000", id, "4000", flow[1].ToString(), "", (b * 10 + 2).ToString(), "", "", "APP")["ResultCode"].ToString());
                Assert.Equal(b * 10 + 2 + "/u2", Scalar(t, "SELECT NOWSTAFF_ID || '/' || NOWSTAFF_NAME FROM FINANCE_RUNNING.T_FINANCEPROINST WHERE FINANCEPROINST_ID = @id", b * 10 + 1));

                // The lowest ActInst id of the process is taken as its start step.
                string startStep = Scalar(t, "SELECT MIN(ACTINST_ID) FROM WORKFLOW_INSTANCE.T_ACTINST WHERE PROINST_ID = @id", (int)flow[0]).ToString();
                // State 3000 with the start step as target sends the case back with the opinion
                // "back".
                Assert.Equal("100", BusinessHelper.FinanceApproval(t, Passport(t, b), "340000", id, "3000", flow[1].ToString(), startStep, "", "back", "", "APP")["ResultCode"].ToString());
                // The case is back at next id 1000 on step definition b * 10 + 1.
                Assert.Equal("1000/" + (b * 10 + 1), Scalar(t, "SELECT FINANCEPROINST_NEXTID || '/' || NOWACTDEF_IDS FROM FINANCE_RUNNING.T_FINANCEPROINST WHERE FINANCEPROINST_ID = @id", b * 10 + 1));
                Assert.Equal("back", BusinessHelper.GetRejectApproved(t, 3000, (int)flow[0], b * 10 + 1).Rows[0]["APPROVED_INFO"]);

                // The highest NowActInst id is taken as the case's current step after the
                // rollback.
                string live = Scalar(t, "SELECT MAX(NOWACTINST_ID) FROM WORKFLOW_INSTANCE.T_NOWACTINST WHERE PROINST_ID = @id", (int)flow[0]).ToString();
                // On that step, the 9999 call now deletes the case, and the process row is
                // removed.
                Assert.Equal("删除成功！", BusinessHelper.FinanceApproval(t, Passport(t, b), "340000", id, "9999", live, "", "", "", "", "APP")["ResultDesc"].ToString());
                Assert.Null(Scalar(t, "SELECT 1 FROM WORKFLOW_INSTANCE.T_PROINST WHERE PROINST_ID = @id", (int)flow[0]));
            }
            finally
            {
                DropFinanceCase(t, b, flow[0]);
            }
        }

        [Fact]
        public void HighwayCaseApprovedFromTheRequestToTheEndKeepsItsOpinionInStorage()
        {
            int b = new Random().Next(900000, 990000);
            var t = new Transaction();
            long[] flow = { 0, 0 };
            try
            {
                flow = FinanceCase(t, b);
                // The operation type matches the highway case's ACCEPT_CODE.
                t.ExecuteNonQuery("UPDATE WORKFLOW_INSTANCE.T_PROINST SET OPERATION_TYPE_BASEVALUE = 100100 WHERE PROINST_ID = " + flow[0]);
                t.ExecuteNonQuery("INSERT INTO HIGHWAY_RUNNING.T_HIGHWAYPROINST (HIGHWAYPROINST_ID, PROINST_ID, HIGHWAYPROINST_NEXTID, ACCEPT_CODE) VALUES (" + (b * 10 + 1) + ", " + flow[0] + ", 1000, '100100')");
                // The membership and PROINST_ID are both b * 10 + 1, NOWACTINST_IDS is the check
                // step and NextACTDEF_IDS is the end step.
                string query = "provinceCode=340000&MemberShipId={0}&businessType=1000&PROINST_ID={0}&PROINST_NEXTID=2000&NOWACTINST_IDS={1}&NextACTDEF_IDS={2}&APPROVED_INFO=ok&SourcePlatform=APP";
                // ProcessApproval takes its parameters from HttpContext.Current, so a request
                // carrying the query is installed.
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://127.0.0.1/ProcessApproval", string.Format(query, b * 10 + 1, flow[1], b * 10 + 3)), new System.Web.HttpResponse(new System.IO.StringWriter()));

                // ProcessApproval returns JSON text.
                Assert.Equal("办结成功！", JObject.Parse(BusinessHelper.ProcessApproval(t))["ResultDesc"].ToString());
                Assert.Equal(9000m, Scalar(t, "SELECT HIGHWAYPROINST_NEXTID FROM HIGHWAY_STORAGE.T_HIGHWAYPROINST WHERE HIGHWAYPROINST_ID = @id", b * 10 + 1));
                // The stored opinion keeps the staff u1 and the check step's definition.
                Assert.Equal("ok/u1/" + (b * 10 + 2), Scalar(t, "SELECT APPROVED_INFO || '/' || APPROVED_STAFF || '/' || ACTDEF_ID FROM HIGHWAY_STORAGE.T_APPROVED WHERE HIGHWAYPROINST_ID = @id", b * 10 + 1));
                Assert.Null(Scalar(t, "SELECT 1 FROM HIGHWAY_RUNNING.T_HIGHWAYPROINST WHERE HIGHWAYPROINST_ID = @id", b * 10 + 1));
            }
            finally
            {
                // Clears the request so later tests do not see it.
                System.Web.HttpContext.Current = null;
                DropFinanceCase(t, b, flow[0]);
            }
        }

        [Fact]
        public void ArchivingFillsTheBillsSignersByStepAndCopiesTheContract()
        {
            var transaction = _fixture.Transaction;
            int id = new Random().Next(9000000, 9900000);
            var p = new Dictionary<string, object> { { "id", id } };
            transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_RUNNING.T_HIGHWAYPROINST (HIGHWAYPROINST_ID, ACCEPT_CODE) VALUES (@id, '400100')", p);
            // The three opinions are inserted out of type order: 1010, 1030, 1020.
            transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_RUNNING.T_APPROVED (APPROVED_ID, HIGHWAYPROINST_ID, APPROVED_TYPE, APPROVED_STAFF) VALUES (@id, @id, 1010, 'clerk'), (@id + 1, @id, 1030, 'cashier'), (@id + 2, @id, 1020, 'head')", p);
            transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_RUNNING.T_EXPENSEBILL (EXPENSEBILL_ID, HIGHWAYPROINST_ID, FINANCE_STAFF) VALUES (@id, @id, 'set before')", p);
            transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_RUNNING.T_EXPENSEDETAIL (EXPENSEDETAIL_ID, EXPENSEBILL_ID) VALUES (@id, @id)", p);
            // a second case for the contract: archiving it again would delete earlier copies by a full scan, which other tests' open rows would block
            transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_RUNNING.T_PROINSTCOMPACT (PROINSTCOMPACT_ID, HIGHWAYPROINST_ID) VALUES (@id, @id + 5)", p);

            Assert.True(BusinessHelper.PutInStorageFinance(id, transaction));
            // APPLY_STAFF comes from type 1010 and DEPARTMENT_HEAD from type 1020; FINANCE_STAFF
            // keeps its earlier value, not type 1030's staff.
            Assert.Equal("clerk/head/set before", Scalar(transaction, "SELECT APPLY_STAFF || '/' || DEPARTMENT_HEAD || '/' || FINANCE_STAFF FROM HIGHWAY_STORAGE.T_EXPENSEBILL WHERE HIGHWAYPROINST_ID = @id", id));
            Assert.NotNull(Scalar(transaction, "SELECT 1 FROM HIGHWAY_STORAGE.T_EXPENSEDETAIL WHERE EXPENSEBILL_ID = @id", id));
            // COUNT comes back as a decimal; all three opinions are copied.
            Assert.Equal(3m, Scalar(transaction, "SELECT COUNT(*) FROM HIGHWAY_STORAGE.T_APPROVED WHERE HIGHWAYPROINST_ID = @id", id));
            Assert.True(BusinessHelper.PutInStorageCompact(id + 5, transaction));
            // The stored contract keeps its running key.
            Assert.Equal((decimal)id, Scalar(transaction, "SELECT PROINSTCOMPACT_ID FROM HIGHWAY_STORAGE.T_PROINSTCOMPACT WHERE HIGHWAYPROINST_ID = @id", id + 5));
        }
    }
}

namespace SuperMap.RealEstate.TestPlugIn
{
    // The process plug-in that a deployment names in T_PRODEF (ProDef_FileName, ProDef_ClassName): it counts its calls.
    public class Storage : SuperMap.RealEstate.WorkFlow.Instance.IWorkFlowProInstDataAction
    {
        /// <summary>
        /// Counts calls since the last reset; the finance test resets them before its run.
        /// </summary>
        public static int Stored, Ended;
        /// <summary>
        /// Counts each archive call and reports success.
        /// </summary>
        public bool PutInStorage(SuperMap.RealEstate.WorkFlow.Instance.Business.ProInst proInst) { Stored++; return true; }
        public bool FallBackRunning(SuperMap.RealEstate.WorkFlow.Instance.Business.ProInst proInst) { return true; }
        /// <summary>
        /// Counts each end-of-process call and reports success.
        /// </summary>
        public bool EndProcess(SuperMap.RealEstate.WorkFlow.Instance.Business.ProInst proInst) { Ended++; return true; }
    }
}
