// InstanceHelper: a process is started at its start step and moved on to a working step, then
// to a query step that completes it; a step waits while an earlier one is live and can be sent
// back to it; accept codes of a period are numbered in turn.
using System.Collections.Generic;
using System.Data;
using HZQR.Common;
using SuperMap.RealEstate.Enums;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.WorkFlow;
using SuperMap.RealEstate.WorkFlow.Instance.Business;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class InstanceHelperTests
    {
        private readonly Transaction _transaction;

        public InstanceHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        private DataTable Rows(string sql, long proInstId)
        {
            return _transaction.ExecuteDataTable(sql, new Dictionary<string, object> { { "p", proInstId } });
        }

        // A user and a process start (id) -> check (id + 1) -> query (id + 2), the steps' roles id + 10...
        private static USER Define(Transaction t, int id)
        {
            // One id, a, doubles as user, user type and process definition id, so each test's own
            // base id keeps its rows apart from the other tests'.
            var p = new Dictionary<string, object> { { "a", id }, { "b", id + 1 }, { "c", id + 2 } };
            t.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USERTYPE (USERTYPE_ID, USERTYPE_NAME) VALUES (@a, 'clerk')", p);
            t.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USER (USER_ID, USER_NAME, USERTYPE_ID) VALUES (@a, 'user 95', @a)", p);
            t.ExecuteNonQuery("INSERT INTO WORKFLOW_SUPPORT.T_PRODEF (PRODEF_ID, PRODEF_NAME, PRODEF_TIMELIMIT, ENABLED_DIVISION) VALUES (@a, 'process 95', 5, 0)", p);
            // Step types 1010 and 2010 match ActDefType.StarterActDef_1010 and
            // OperationalActDef_2010, which the tests pass to Transfer.
            t.ExecuteNonQuery(@"INSERT INTO WORKFLOW_SUPPORT.T_ACTDEF (ACTDEF_ID, PRODEF_ID, ACTDEF_NAME, ACTDEF_TYPE, ACTDEF_TIMELIMIT) VALUES
                (@a, @a, 'start', 1010, 1), (@b, @a, 'check', 2010, 2), (@c, @a, 'query', 5010, 1)", p);
            t.ExecuteNonQuery("INSERT INTO WORKFLOW_SUPPORT.T_ACTENTDEF (ACTENTDEF_ID, ACTDEF_ID, ROLE_ID) VALUES (@a, @a, @a + 10), (@b, @b, @b + 10), (@c, @c, @c + 10)", p);
            // Only two routes exist, start to check and check to query, so each of those steps has
            // one next step.
            t.ExecuteNonQuery("INSERT INTO WORKFLOW_SUPPORT.T_ROUTE (ROUTE_ID, PRODEF_ID, ACTDEF_ID, NEXTACTDEF_ID) VALUES (@a, @a, @a, @b), (@b, @a, @b, @c)", p);
            var user = new USER(t) { USER_ID = id };
            // Select loads the user row inserted above; the test stops here if it is not found.
            Assert.True(user.Select());
            return user;
        }

        [Fact]
        public void ProcessStartsMovesOnAndCompletes()
        {
            USER user = Define(_transaction, 9515001);
            NowActInst start = InstanceHelper.CreateProInst(_transaction, user, 9515001.ToEncrypt(), null, "case 95");
            long proInstId = (long)start.ProInst_ID.Value;
            // The start step's role comes from its T_ACTENTDEF row: 9515001 + 10 = 9515011; the
            // user name is followed by the user type in brackets.
            Assert.Equal(9515011, (int)start.Role_ID);
            Assert.Equal("user 95【clerk】", start.User_Name);

            // Sends the start step on to the check step (encrypted 9515002), naming the sending
            // user by encrypted id and by name.
            InstanceHelper.Transfer(start, 9515002.ToEncrypt(), 9515001.ToEncrypt(), "user 95", ActDefType.StarterActDef_1010);
            DataTable live = Rows("SELECT ACTDEF_ID, ROLE_ID, FROMUSER_ID FROM WORKFLOW_INSTANCE.T_NOWACTINST WHERE PROINST_ID = @p ORDER BY NOWACTINST_ID", proInstId);
            // The start step stays live beside the new check step, whose role is 9515002 + 10 =
            // 9515012.
            Assert.Equal(2, live.Rows.Count);
            Assert.Equal(9515002m, live.Rows[1]["ACTDEF_ID"].TryParseToDecimal());
            Assert.Equal(9515012m, live.Rows[1]["ROLE_ID"].TryParseToDecimal());
            DataTable steps = Rows("SELECT ACTDEF_ID, ACTINST_TYPE, USER_ID FROM WORKFLOW_INSTANCE.T_ACTINST WHERE PROINST_ID = @p ORDER BY ACTINST_ID", proInstId);
            // The start step's history row has ACTINST_TYPE 4; the check step's row, second by
            // ACTINST_ID, records the user id.
            Assert.Equal(4m, steps.Rows[0]["ACTINST_TYPE"].TryParseToDecimal());
            Assert.Equal(9515001m, steps.Rows[1]["USER_ID"].TryParseToDecimal());

            // The start step's live row is removed by hand so the check step is the only live row
            // and can be read back as element 0.
            _transaction.ExecuteNonQuery("DELETE FROM WORKFLOW_INSTANCE.T_NOWACTINST WHERE NOWACTINST_ID = " + start.NowActInst_ID);
            var check = new NowActInst(_transaction).FillCollection("WHERE PROINST_ID = " + proInstId)[0];
            // Moving from check to the query step, with empty user id and name, is expected to
            // leave PROINST_STATE at 4.
            InstanceHelper.Transfer(check, 9515003.ToEncrypt(), "", "", ActDefType.OperationalActDef_2010);
            Assert.Equal(4m, Rows("SELECT PROINST_STATE FROM WORKFLOW_INSTANCE.T_PROINST WHERE PROINST_ID = @p", proInstId).Rows[0][0].TryParseToDecimal());
        }

        [Fact]
        public void AStepWaitsWhileAnEarlierStepIsLiveAndIsSentBackToIt()
        {
            NowActInst start = InstanceHelper.CreateProInst(_transaction, Define(_transaction, 9515101), 9515101.ToEncrypt(), null, "case 96");
            // startStep keeps the start step's ActInst_ID as the target for sending the check step
            // back.
            long proInstId = (long)start.ProInst_ID.Value, startStep = start.ActInst_ID.Value;
            InstanceHelper.Transfer(start, 9515102.ToEncrypt(), 9515101.ToEncrypt(), "user 95", ActDefType.StarterActDef_1010);
            NowActInst check = new NowActInst(_transaction).FillCollection("WHERE PROINST_ID = " + proInstId + " AND ACTDEF_ID = 9515102")[0];
            // TransferBefore throws while the start step is still live, with a message containing
            // this text.
            Assert.Contains("业务曾回退", Assert.Throws<System.Exception>(() => InstanceHelper.TransferBefore(check)).Message);
            _transaction.ExecuteNonQuery("DELETE FROM WORKFLOW_INSTANCE.T_NOWACTINST WHERE NOWACTINST_ID = " + start.NowActInst_ID);
            // With the start step's live row gone, the same check returns true.
            Assert.True(InstanceHelper.TransferBefore(check));

            string message = "";
            // The expected result is false, yet the step is sent back: a new live row for the
            // start step definition 9515101 appears, from user 9515101.
            Assert.False(InstanceHelper.OverRule(check, startStep, ref message));
            DataTable live = Rows("SELECT ACTDEF_ID, FROMUSER_ID FROM WORKFLOW_INSTANCE.T_NOWACTINST WHERE PROINST_ID = @p ORDER BY NOWACTINST_ID", proInstId);
            Assert.Equal(new object[] { 9515101m, 9515101m }, live.Rows[1].ItemArray);
            // The check step's history row is then marked ACTINST_TYPE 16.
            Assert.Equal(16m, Rows("SELECT ACTINST_TYPE FROM WORKFLOW_INSTANCE.T_ACTINST WHERE ACTINST_ID = @p", check.ActInst_ID.Value).Rows[0][0]);
        }

        [Fact]
        public void AcceptCodesOfAPeriodAreNumberedInTurn()
        {
            USER user = Define(_transaction, 9515201);
            // Turns on accept codes for this process; the codes are expected as
            // 101-12-<year><quarter><two-digit month>-<4 digits>, where 12 is the
            // OPERATION_TYPE_BASEVALUE set here.
            _transaction.ExecuteNonQuery("UPDATE WORKFLOW_SUPPORT.T_PRODEF SET PROCODE_TYPE = 1, PROCODE_MODE = 1, PROCODE_COMPLETED = 1, PROCODE_RESETCYCLE = 3, OPERATION_TYPE_BASEVALUE = 12 WHERE PRODEF_ID = 9515201");
            // Links the user to the start step's role, 9515201 + 10 = 9515211.
            _transaction.ExecuteNonQuery("INSERT INTO WORKFLOW_SUPPORT.T_USERROLE (USERROLE_ID, USER_ID, ROLE_ID) VALUES (9515201, 9515201, 9515211)");
            // This overload takes the transaction last and returns an object whose ProInst holds
            // the code; the out key is not checked.
            string key, first = InstanceHelper.CreateProInst(user, 9515201.ToEncrypt(), out key, "a", true, false, _transaction).ProInst.ProInst_Code;
            string second = InstanceHelper.CreateProInst(user, 9515201.ToEncrypt(), out key, "b", true, false, _transaction).ProInst.ProInst_Code;
            System.DateTime now = System.DateTime.Now;
            // The quarter is (month + 2) / 3 in integer division: month 5 gives 7 / 3 = 2, and the
            // month then prints as 05.
            Assert.Matches("^101-12-" + now.Year + ((now.Month + 2) / 3) + now.ToString("MM") + @"-\d{4}$", first);
            // The second case in the same period gets the next number: its last four digits are
            // one higher.
            Assert.Equal(int.Parse(first.Substring(first.Length - 4)) + 1, int.Parse(second.Substring(second.Length - 4)));
        }
    }
}
