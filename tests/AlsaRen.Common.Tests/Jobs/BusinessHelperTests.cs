using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BusinessHelperTests
    {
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
                int id = new Random().Next(9000000, 9900000);
                var p = new Dictionary<string, object> { { "id", id }, { "old", id + 1 } };
                transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_COMMODITY (COMMODITY_ID, SERVERPART_ID, BUSINESSTYPE, COMMODITY_SYMBOL) VALUES (@old, @id, 1000, 'A5')", p);
                transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_RUNNING.T_COMMODITY (COMMODITY_ID, SERVERPART_ID, BUSINESSTYPE, COMMODITY_NAME) VALUES (@id, @id, 1000, '新品')", p);
                transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_RUNNING.T_MODIFYFROMSTORAGE (MODIFYFROMSTORAGE_ID, FIELD_VALUE, HIGHWAYPROINST_ID, TABLE_NAME) VALUES (@id, @id, @id, 'T_COMMODITY')", p);
                transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_RUNNING.T_APPROVED (APPROVED_ID, HIGHWAYPROINST_ID, APPROVED_INFO) VALUES (@id, @id, '同意')", p);
                transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_RUNNING.T_HIGHWAYPROINST (HIGHWAYPROINST_ID, ACCEPT_CODE) VALUES (@id, '100100')", p);

                Assert.True(BusinessHelper.EndProinst(id, "100100", id.ToString(), transaction));

                Assert.Equal("6", Scalar(transaction, "SELECT COMMODITY_SYMBOL FROM HIGHWAY_STORAGE.T_COMMODITY WHERE COMMODITY_ID = @id", id));
                Assert.Equal(9000m, Scalar(transaction, "SELECT HIGHWAYPROINST_NEXTID FROM HIGHWAY_STORAGE.T_HIGHWAYPROINST WHERE HIGHWAYPROINST_ID = @id", id));
                Assert.Equal("同意", Scalar(transaction, "SELECT APPROVED_INFO FROM HIGHWAY_STORAGE.T_APPROVED WHERE HIGHWAYPROINST_ID = @id", id));
                Assert.Equal(id.ToString(), Scalar(transaction, "SELECT FIELD_VALUE FROM HIGHWAY_STORAGE.T_MODIFYFROMSTORAGE WHERE HIGHWAYPROINST_ID = @id", id));
                foreach (string table in new[] { "T_HIGHWAYPROINST", "T_APPROVED", "T_MODIFYFROMSTORAGE" })
                    Assert.Null(Scalar(transaction, "SELECT 1 FROM HIGHWAY_RUNNING." + table + " WHERE HIGHWAYPROINST_ID = @id", id));
                Assert.Null(Scalar(transaction, "SELECT 1 FROM HIGHWAY_RUNNING.T_COMMODITY WHERE COMMODITY_ID = @id", id));
            }
            finally
            {
                transaction.Release();
            }
        }

        [Fact]
        public void StepNeedsApprovalOrSigningOnlyByTheKindOfComponentOnItsForm()
        {
            var transaction = _fixture.Transaction;
            int step = new Random().Next(9000000, 9900000), other = step + 1;
            var p = new Dictionary<string, object> { { "id", step }, { "other", other } };
            transaction.ExecuteNonQuery("INSERT INTO WORKFLOW_SUPPORT.T_ACTENTDEF (ACTENTDEF_ID, ACTDEF_ID) VALUES (@id, @id), (@other, @other)", p);
            transaction.ExecuteNonQuery(@"INSERT INTO WORKFLOW_SUPPORT.T_COMPONENT (COMPONENT_ID, COMPONENT_NAME, COMPONENT_URL, COMPONENT_GUID) VALUES
                (@id, '审批意见', '/Compents/ApprovalForms/Approved.aspx', NULL), (@other, '电子签章', '/Sign.aspx', 'aa655095-8ea6-495e-bef4-0edcb39b09ad')", p);
            // the first step's form holds the approval page, the other's the signing one, each as the wrong kind for the other check
            transaction.ExecuteNonQuery(@"INSERT INTO WORKFLOW_SUPPORT.T_ACTCOMDEF (ACTCOMDEF_ID, ACTENTDEF_ID, COMPONENT_ID, COMPONENT_TYPE) VALUES
                (@id, @id, @id, 5), (@other, @other, @other, 2), (@other + 1, @id, @other, 1)", p);

            string name = "";
            Assert.True(BusinessHelper.NeedApproved(transaction, step, ref name));
            Assert.Equal("审批意见", name);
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
            transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USER (USER_ID, USER_NAME, USERTYPE_ID, USER_STATUS) VALUES (@id, '在岗', @id, 1), (@id + 1, '离职', @id, 0)", p);
            transaction.ExecuteNonQuery("INSERT INTO WORKFLOW_SUPPORT.T_PRODEF (PRODEF_ID, PRODEF_NAME, ENABLED_DIVISION) VALUES (@id, 'process', 0)", p);
            transaction.ExecuteNonQuery("INSERT INTO WORKFLOW_SUPPORT.T_ACTDEF (ACTDEF_ID, PRODEF_ID, ACTDEF_NAME, ACTDEF_TYPE) VALUES (@id, @id, 'check', 2010)", p);
            transaction.ExecuteNonQuery("INSERT INTO WORKFLOW_SUPPORT.T_ACTENTDEF (ACTENTDEF_ID, ACTDEF_ID, ROLE_ID) VALUES (@id, @id, @id)", p);
            transaction.ExecuteNonQuery("INSERT INTO WORKFLOW_SUPPORT.T_USERROLE (USERROLE_ID, USER_ID, ROLE_ID) VALUES (@id, @id, @id), (@id + 1, @id + 1, @id)", p);

            DataTable users = BusinessHelper.GetTransferUser(transaction, id.ToString(), null);
            Assert.Equal("在岗【职员】", users.Rows.Cast<DataRow>().Single()["USER_NAME"]);
            Assert.Equal(0, BusinessHelper.GetTransferUser(transaction, id + " OR 1=1", null).Rows.Count);
        }

        [Fact]
        public void ElapsedTimeIsShownInHoursUnderADayAndInWholeDaysAfter()
        {
            var start = new DateTime(2026, 3, 1, 8, 0, 0);
            Assert.Equal("处理时效：小于1小时", BusinessHelper.GetSumTimes(start, start.AddMinutes(59)));
            Assert.Equal("处理时效：5时", BusinessHelper.GetSumTimes(start, start.AddMinutes(340)));
            Assert.Equal("处理时效：2天", BusinessHelper.GetSumTimes(start, start.AddHours(50)));
        }
    }
}
