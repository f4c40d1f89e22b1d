// InstanceHelper: a process is started at its start step and moved on to a working step, then
// to a query step that completes it.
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

        private void Sql(string sql) { _transaction.ExecuteNonQuery(sql); }

        private DataTable Rows(string sql, long proInstId)
        {
            return _transaction.ExecuteDataTable(sql, new Dictionary<string, object> { { "p", proInstId } });
        }

        [Fact]
        public void ProcessStartsMovesOnAndCompletes()
        {
            Sql("INSERT INTO PLATFORM_FRAMEWORK.T_USERTYPE (USERTYPE_ID, USERTYPE_NAME) VALUES (9515001, 'clerk')");
            Sql("INSERT INTO PLATFORM_FRAMEWORK.T_USER (USER_ID, USER_NAME, USERTYPE_ID) VALUES (9515001, 'user 95', 9515001)");
            Sql("INSERT INTO WORKFLOW_SUPPORT.T_PRODEF (PRODEF_ID, PRODEF_NAME, PRODEF_TIMELIMIT, ENABLED_DIVISION) VALUES (9515001, 'process 95', 5, 0)");
            Sql(@"INSERT INTO WORKFLOW_SUPPORT.T_ACTDEF (ACTDEF_ID, PRODEF_ID, ACTDEF_NAME, ACTDEF_TYPE, ACTDEF_TIMELIMIT) VALUES
                (9515001, 9515001, 'start', 1010, 1), (9515002, 9515001, 'check', 2010, 2), (9515003, 9515001, 'query', 5010, 1)");
            Sql("INSERT INTO WORKFLOW_SUPPORT.T_ACTENTDEF (ACTENTDEF_ID, ACTDEF_ID, ROLE_ID) VALUES (9515001, 9515001, 9515011), (9515002, 9515002, 9515012), (9515003, 9515003, 9515013)");
            Sql("INSERT INTO WORKFLOW_SUPPORT.T_ROUTE (ROUTE_ID, PRODEF_ID, ACTDEF_ID, NEXTACTDEF_ID) VALUES (9515001, 9515001, 9515001, 9515002), (9515002, 9515001, 9515002, 9515003)");
            var user = new USER(_transaction) { USER_ID = 9515001 };
            Assert.True(user.Select());

            NowActInst start = InstanceHelper.CreateProInst(_transaction, user, 9515001.ToEncrypt(), null, "case 95");
            long proInstId = (long)start.ProInst_ID.Value;
            Assert.Equal(9515011, (int)start.Role_ID);
            Assert.Equal("user 95【clerk】", start.User_Name);

            InstanceHelper.Transfer(start, 9515002.ToEncrypt(), 9515001.ToEncrypt(), "user 95", ActDefType.StarterActDef_1010);
            DataTable live = Rows("SELECT ACTDEF_ID, ROLE_ID, FROMUSER_ID FROM WORKFLOW_INSTANCE.T_NOWACTINST WHERE PROINST_ID = @p ORDER BY NOWACTINST_ID", proInstId);
            Assert.Equal(2, live.Rows.Count);
            Assert.Equal(9515002m, live.Rows[1]["ACTDEF_ID"].TryParseToDecimal());
            Assert.Equal(9515012m, live.Rows[1]["ROLE_ID"].TryParseToDecimal());
            DataTable steps = Rows("SELECT ACTDEF_ID, ACTINST_TYPE, USER_ID FROM WORKFLOW_INSTANCE.T_ACTINST WHERE PROINST_ID = @p ORDER BY ACTINST_ID", proInstId);
            Assert.Equal(4m, steps.Rows[0]["ACTINST_TYPE"].TryParseToDecimal());
            Assert.Equal(9515001m, steps.Rows[1]["USER_ID"].TryParseToDecimal());

            Sql("DELETE FROM WORKFLOW_INSTANCE.T_NOWACTINST WHERE NOWACTINST_ID = " + start.NowActInst_ID);
            var check = new NowActInst(_transaction).FillCollection("WHERE PROINST_ID = " + proInstId)[0];
            InstanceHelper.Transfer(check, 9515003.ToEncrypt(), "", "", ActDefType.OperationalActDef_2010);
            Assert.Equal(4m, Rows("SELECT PROINST_STATE FROM WORKFLOW_INSTANCE.T_PROINST WHERE PROINST_ID = @p", proInstId).Rows[0][0].TryParseToDecimal());
        }
    }
}
