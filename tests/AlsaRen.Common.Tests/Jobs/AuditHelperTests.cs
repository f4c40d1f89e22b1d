// AuditHelper: an audit explained from the phone with a top-up (state, marked calibrator,
// booked top-up) and its details read back with the error rate; audit tasks issued to shops are
// reported per start hour, with the checks made for them.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class AuditHelperTests
    {
        private readonly Transaction _transaction;

        public AuditHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void ExplainedAuditWithTopUpReadsBackMarked()
        {
            // One audit row with a difference of 4 against cash of 100, a CASHIER_NAME of
            // "cashier" and a WORKER_NAME that the read-back does not return.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_SELLDATA.T_CHECKACCOUNT (CHECKACCOUNT_ID, SERVERPART_ID, SERVERPARTCODE, SHOPCODE, SHOPNAME, MACHINECODE, VALID, DIFFERENT_PRICE, CASH, CASHIER_NAME, WORKER_NAME, CHECK_STARTDATE, CHECK_ENDDATE) VALUES
                (9526001, 9526001, 'S26A', '01', 'shop 26', 'M1', 1, 4, 100, 'cashier', '智能稽查', TO_DATE('2024/03/05 08:00:00','YYYY/MM/DD HH24:MI:SS'), TO_DATE('2024/03/05 20:00:00','YYYY/MM/DD HH24:MI:SS'))");
            // An id with no audit row makes UpLoadAuditExplain return false.
            Assert.False(AuditHelper.UpLoadAuditExplain(_transaction, 9526999, null, true, "x", 1, 1, "nobody"));
            // The real call passes the explanation text, the amount 4 that later reads back as
            // Add_Amount, and the calibrator name "lee".
            Assert.True(AuditHelper.UpLoadAuditExplain(_transaction, 9526001, null, true, "short change", 4, 9526001, "lee"));

            var audit = AuditHelper.GetAuditDetils(_transaction, 9526001);
            Assert.Equal(1, audit.Check_State);
            Assert.Equal(2000, audit.Calibrator_Mark);
            Assert.Equal("lee", audit.Calibrator_Name);
            // Worker_Name comes back as the CASHIER_NAME value rather than the stored WORKER_NAME.
            Assert.Equal("cashier", audit.Worker_Name);
            Assert.Equal("short change", audit.CheckAccount_Desc);
            // With 4 of difference on 100 of cash, the rate reads back as the number followed by a
            // percent sign, "4%".
            Assert.Equal("4%", audit.Audit_ErrorRate);
            Assert.Equal(4.0, audit.Add_Amount);
            Assert.Equal(0, audit.ShowView);
            // An unknown id gives null rather than an empty model.
            Assert.Null(AuditHelper.GetAuditDetils(_transaction, 9526999));
        }

        // the id of the task issued to shop 9045101 (hour 0) or of its detail for that start hour; -1 when there is none
        private static string Issued(Transaction transaction, int hour)
        {
            // The LEFT JOIN still yields the task row, with null detail columns, when the task has
            // no details left; the cleanup relies on that once it has deleted the details.
            var rows = transaction.ExecuteDataTable(@"SELECT A.AUDITTASKS_ID, B.AUDITTASKSDETILS_ID, B.STRATTIME FROM HIGHWAY_SELLDATA.T_AUDITTASKS A
                LEFT JOIN HIGHWAY_SELLDATA.T_AUDITTASKSDETILS B ON A.AUDITTASKS_ID = B.AUDITTASKS_ID WHERE A.SERVERPART_ID = 9045101").Rows.Cast<System.Data.DataRow>();
            // Hour 0 takes the first row whatever its start; any other hour must equal the
            // STRATTIME text, so 8 matches "8" but not "08".
            var row = rows.FirstOrDefault(r => hour == 0 || r[2].ToString() == hour.ToString());
            // Column 0 holds the task id and column 1 the detail id; "-1" keeps the concatenated
            // DELETE statements valid when nothing matches, e.g. "IN (-1,-1)".
            return row == null ? "-1" : row[hour == 0 ? 0 : 1].ToString();
        }

        [Fact]
        public void IssuedAuditTasksAreReportedPerStartHourWithTheirChecks()
        {
            // A transaction separate from the fixture's; whatever the try block leaves behind is
            // deleted in finally, and that deletion is committed.
            var own = new Transaction();
            try
            {
                own.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME) VALUES (9045101, 'area 45')");
                own.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SERVERPART_NAME, SERVERPART_CODE, SHOPTRADE, SHOPSHORTNAME, SHOPCODE) VALUES (9045101, 9045101, 'area 45', '904511', '12', 'noodles', '01')");
                // the tasks are committed, then the tills are told through the socket service, which does not answer here
                Assert.ThrowsAny<System.Net.WebException>(() => AuditHelper.IssueAuditTasks(own, new IssueAuditTasksModel
                {
                    SERVERPARTSHOP_IDS = "9045101", STAFF_ID = 9045, STAFF_NAME = "auditor", AUDITTASKS_DESC = "spot check", AUDITTASKS_STARTDATE = new System.DateTime(2024, 3, 5), STRATTIMES = "8,14"
                }));
                // Only the hour-8 detail is linked to check C9045101, which the next insert gives
                // a difference of -5; the hour-14 detail gets no check.
                own.ExecuteNonQuery("UPDATE HIGHWAY_SELLDATA.T_AUDITTASKSDETILS SET CHECKACCOUNT_CODE = 'C9045101' WHERE AUDITTASKSDETILS_ID = " + Issued(own, 8));
                own.ExecuteNonQuery("INSERT INTO HIGHWAY_SELLDATA.T_CHECKACCOUNT (CHECKACCOUNT_ID, CHECKACCOUNT_CODE, SHOPNAME, CASH, DIFFERENT_PRICE) VALUES (9045101, 'C9045101', 'noodles', 100, -5)");

                var tasks = AuditHelper.GetAuditTasksReport(own, "9045101", "2024-03-05", "2024-03-05");
                // The report has one row per start hour from "8,14"; the test does not rely on
                // their order, so it sorts them before comparing.
                Assert.Equal(new decimal?[] { 8, 14 }, tasks.Select(t => t.StratTime).OrderBy(h => h));
                Assert.All(tasks, t => Assert.Equal(1m, t.BusinessTypeCount));
                // Both hours are details of the one task issued to the shop, so tasks[0] gives
                // that task whichever hour it is, and its detail list holds just the linked check
                // with its -5.
                var check = Assert.Single(AuditHelper.GetAuditTasksDetailList(own, tasks[0].AuditTasksId, "9045101", ""));
                Assert.Equal(-5m, check.DifferentPrice);
            }
            finally
            {
                // deleted by key: other tests' open rows in these tables must not be waited on
                own.ExecuteNonQuery("DELETE FROM HIGHWAY_SELLDATA.T_AUDITTASKSDETILS WHERE AUDITTASKSDETILS_ID IN (" + Issued(own, 8) + "," + Issued(own, 14) + ")");
                // The details are already gone by now, so Issued finds the task id only through
                // the LEFT JOIN row.
                own.ExecuteNonQuery("DELETE FROM HIGHWAY_SELLDATA.T_AUDITTASKS WHERE AUDITTASKS_ID = " + Issued(own, 0));
                own.ExecuteNonQuery("DELETE FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP WHERE SERVERPARTSHOP_ID = 9045101");
                own.ExecuteNonQuery("DELETE FROM HIGHWAY_SELLDATA.T_CHECKACCOUNT WHERE CHECKACCOUNT_ID = 9045101");
                own.ExecuteNonQuery("DELETE FROM HIGHWAY_STORAGE.T_SERVERPART WHERE SERVERPART_ID = 9045101");
                // Commits the deletions, since this transaction is not the fixture's.
                own.Commit();
            }
        }
    }
}
