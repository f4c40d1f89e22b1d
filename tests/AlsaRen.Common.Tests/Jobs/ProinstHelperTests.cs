// ProinstHelper.CreateProInst commits its transaction: it gets one of its own, and every row made
// (the set-up, the process, the request and its goods, approval and messages) is deleted after.
// The class stays out of the "Database" collection (it runs before or after it, never beside it),
// so that the shared transaction's locks can't hold up the committing one.
using System;
using System.Collections.Generic;
using System.Data;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// Takes its own DatabaseFixture instance; only the refusal test uses its transaction, while
    /// the committing test opens transactions of its own.
    /// </summary>
    public class ProinstHelperTests : IClassFixture<DatabaseFixture>
    {
        /// <summary>
        /// Every set-up row is keyed by Id or Id + 1, and the rows CreateProInst makes are found
        /// through Id as process definition, department or area, which is how CleanUp reaches all
        /// of them.
        /// </summary>
        private const int Id = 9160001;
        private readonly Transaction _transaction;

        public ProinstHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        private static object Scalar(Transaction transaction, string sql)
        {
            DataTable rows = transaction.ExecuteDataTable(sql, new Dictionary<string, object> { { "id", Id } });
            return rows.Rows.Count == 0 ? null : rows.Rows[0][0];
        }

        // Rows are found with a plain read and deleted by key: a DELETE on another column would
        // wait on the rows that the shared transaction holds.
        private static void DeleteBy(Transaction transaction, string table, string key, string where)
        {
            // Each key that is read is deleted on its own through @k; when nothing matches nothing
            // happens, so this can run when the rows are already gone.
            foreach (DataRow row in transaction.ExecuteDataTable("SELECT " + key + " FROM " + table + " WHERE " + where, new Dictionary<string, object> { { "id", Id } }).Rows)
                transaction.ExecuteNonQuery("DELETE FROM " + table + " WHERE " + key + " = @k", new Dictionary<string, object> { { "k", row[0] } });
        }

        /// <summary>
        /// Runs in a new transaction that it commits, before the test to clear rows left by a run
        /// that stopped early, and after it to remove what the test committed.
        /// </summary>
        private static void CleanUp()
        {
            var transaction = new Transaction();
            try
            {
                string proInsts = "PROINST_ID IN (SELECT PROINST_ID FROM WORKFLOW_INSTANCE.T_PROINST WHERE PRODEF_ID = @id)";
                // Lists each WORKFLOW_INSTANCE table that has a PROINST_ID column, paired with its
                // primary key column; ordering by TABLE_NAME = 'T_PROINST' puts false before true,
                // so T_PROINST is emptied last, because every other table's match reads it through
                // the proInsts subquery.
                foreach (DataRow table in transaction.ExecuteDataTable(@"SELECT A.TABLE_NAME, B.COLUMN_NAME FROM information_schema.COLUMNS A, information_schema.COLUMNS B
                    WHERE A.TABLE_SCHEMA = 'WORKFLOW_INSTANCE' AND A.COLUMN_NAME = 'PROINST_ID' AND B.TABLE_SCHEMA = A.TABLE_SCHEMA AND B.TABLE_NAME = A.TABLE_NAME AND B.COLUMN_KEY = 'PRI'
                    ORDER BY A.TABLE_NAME = 'T_PROINST'").Rows)
                    DeleteBy(transaction, "WORKFLOW_INSTANCE." + table[0], table[1].ToString(), proInsts);
                // Rows hanging off the process records are cleared before T_HIGHWAYPROINST itself,
                // since each of their where-clauses reads that table through this subquery.
                string case_ = "(SELECT HIGHWAYPROINST_ID FROM HIGHWAY_RUNNING.T_HIGHWAYPROINST WHERE DEPT_ID = @id)";
                DeleteBy(transaction, "PLATFORM_FRAMEWORK.T_MESSAGE", "MESSAGE_ID", "TABLE_NAME = 'HIGHWAY_RUNNING.T_HIGHWAYPROINST' AND TABLE_ID IN " + case_);
                DeleteBy(transaction, "HIGHWAY_RUNNING.T_COMMODITY", "COMMODITY_ID", "SUPPLIER_ID IN " + case_);
                foreach (string table in new[] { "MODIFYFROMSTORAGE", "ACTINSTOPINION", "APPROVED" })
                    DeleteBy(transaction, "HIGHWAY_RUNNING.T_" + table, table + "_ID", "HIGHWAYPROINST_ID IN " + case_);
                DeleteBy(transaction, "HIGHWAY_RUNNING.T_HIGHWAYPROINST", "HIGHWAYPROINST_ID", "DEPT_ID = @id");
                DeleteBy(transaction, "PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL", "BUSINESSAPPROVAL_ID", "SERVERPART_ID = @id");
                // Set-up rows go last, after every row that was made from them.
                foreach (string table in new[] { "PLATFORM_FRAMEWORK.T_USER", "PLATFORM_FRAMEWORK.T_USERTYPE", "WORKFLOW_SUPPORT.T_USERROLE", "WORKFLOW_SUPPORT.T_PRODEF", "WORKFLOW_SUPPORT.T_ACTDEF",
                    "WORKFLOW_SUPPORT.T_ACTENTDEF", "WORKFLOW_SUPPORT.T_ROUTE", "PLATFORM_DICTIONARY.T_FIELDENUM", "HIGHWAY_STORAGE.T_SERVERPART", "HIGHWAY_STORAGE.T_SERVERPARTSHOP", "HIGHWAY_STORAGE.T_COMMODITY" })
                {
                    // The key column is the name after ".T_" plus "_ID":
                    // "PLATFORM_FRAMEWORK.T_USER" gives "USER_ID" and
                    // "HIGHWAY_STORAGE.T_SERVERPARTSHOP" gives "SERVERPARTSHOP_ID".
                    string key = table.Substring(table.IndexOf(".T_") + 3) + "_ID";
                    // Covers both keys of the paired rows (users, activities, activity entries)
                    // and finds nothing extra for the tables that got a single row.
                    DeleteBy(transaction, table, key, key + " IN (@id, @id + 1)");
                }
                // Commit is reached only after every delete succeeds; Release in finally runs
                // either way.
                transaction.Commit();
            }
            finally
            {
                transaction.Release();
            }
        }

        [Fact]
        public void GoodsRequestStartsItsProcessAndGoesToTheAreasApprover()
        {
            CleanUp();
            // CreateProInst commits this transaction, so the set-up and the rows it makes become
            // visible to CleanUp's own transaction.
            var transaction = new Transaction();
            try
            {
                // Builds a two-step process: activity Id (type 1010) routes to Id + 1 (type 2010),
                // whose role Id + 1 is held by user Id + 1, and that user's USER_CITYAUTHORITY
                // lists J916001, the area's code.
                foreach (string sql in new[]
                {
                    "INSERT INTO PLATFORM_FRAMEWORK.T_USERTYPE (USERTYPE_ID, USERTYPE_NAME) VALUES (@id, 'checker')",
                    "INSERT INTO PLATFORM_FRAMEWORK.T_USER (USER_ID, USER_NAME, USERTYPE_ID, USER_CITYAUTHORITY) VALUES (@id, 'applicant', @id, ''), (@id + 1, 'approver', @id, 'X,J916001,Y')",
                    "INSERT INTO PLATFORM_DICTIONARY.T_FIELDENUM (FIELDENUM_ID, FIELDENUM_VALUE) VALUES (@id, '620000')",
                    "INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME, PROVINCE_CODE) VALUES (@id, 'J916001', 'area 160', @id)",
                    "INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPTRADE, SHOPSHORTNAME) VALUES (@id, @id, '160', 'noodles')",
                    "INSERT INTO HIGHWAY_STORAGE.T_COMMODITY (COMMODITY_ID, SERVERPART_ID, BUSINESSTYPE, COMMODITY_NAME, COMMODITY_STATE) VALUES (@id, @id, 160, 'tea', 1)",
                    "INSERT INTO WORKFLOW_SUPPORT.T_PRODEF (PRODEF_ID, PRODEF_NAME, PRODEF_TIMELIMIT, ENABLED_DIVISION) VALUES (@id, '商品审批', 5, 0)",
                    "INSERT INTO WORKFLOW_SUPPORT.T_ACTDEF (ACTDEF_ID, PRODEF_ID, ACTDEF_NAME, ACTDEF_TYPE, ACTDEF_TIMELIMIT) VALUES (@id, @id, 'apply', 1010, 1), (@id + 1, @id, 'check', 2010, 2)",
                    "INSERT INTO WORKFLOW_SUPPORT.T_ACTENTDEF (ACTENTDEF_ID, ACTDEF_ID, ROLE_ID) VALUES (@id, @id, @id), (@id + 1, @id + 1, @id + 1)",
                    "INSERT INTO WORKFLOW_SUPPORT.T_USERROLE (USERROLE_ID, USER_ID, ROLE_ID) VALUES (@id, @id + 1, @id + 1)",
                    "INSERT INTO WORKFLOW_SUPPORT.T_ROUTE (ROUTE_ID, PRODEF_ID, ACTDEF_ID, NEXTACTDEF_ID) VALUES (@id, @id, @id, @id + 1)",
                })
                    transaction.ExecuteNonQuery(sql, new Dictionary<string, object> { { "id", Id } });

                string failure = "";
                var goods = new List<SaleCommodityModel> { new SaleCommodityModel { COMMODITY_ID = Id, COMMODITY_NAME = "green tea", COMMODITY_RETAILPRICE = 6 } };
                // The first Id is the applying user and the third the area, as the refusal test's
                // messages show; the goods list carries one item.
                Assert.True(ProinstHelper.CreateProInst(transaction, ref failure, "case", Id, 100200, Id, Id.ToString(), goods, null));

                // The process description is the shop's short name with a bracketed tag, and the
                // goods are stored under the process record's id in SUPPLIER_ID.
                Assert.Equal("noodles【商品】", Scalar(transaction, "SELECT HIGHWAYPROINST_DESC FROM HIGHWAY_RUNNING.T_HIGHWAYPROINST WHERE DEPT_ID = @id"));
                Assert.Equal("green tea", Scalar(transaction, "SELECT C.COMMODITY_NAME FROM HIGHWAY_RUNNING.T_COMMODITY C, HIGHWAY_RUNNING.T_HIGHWAYPROINST H WHERE C.SUPPLIER_ID = H.HIGHWAYPROINST_ID AND H.DEPT_ID = @id"));
                // The approval row gives the approver's name with the user type in brackets, and
                // its ACCEPT_CODE is the 100200 argument with a "6-" prefix.
                Assert.Equal("approver【checker】", Scalar(transaction, "SELECT APPOVED_NAME FROM PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL WHERE SERVERPART_ID = @id AND ACCEPT_CODE = '6-100200'"));
                // Exactly one message of type 2000 goes to user Id + 1, and the current activity
                // is Id + 1, reached by the route from Id.
                Assert.Equal(1m, Convert.ToDecimal(Scalar(transaction, "SELECT COUNT(*) FROM PLATFORM_FRAMEWORK.T_MESSAGE WHERE RECSTAFF_ID = @id + 1 AND MESSAGE_TYPE = 2000")));
                Assert.Equal(Id + 1m, Convert.ToDecimal(Scalar(transaction, "SELECT N.ACTDEF_ID FROM WORKFLOW_INSTANCE.T_NOWACTINST N, WORKFLOW_INSTANCE.T_PROINST P WHERE N.PROINST_ID = P.PROINST_ID AND P.PRODEF_ID = @id")));
            }
            finally
            {
                // Release comes before CleanUp so this transaction is closed when CleanUp opens
                // its own.
                transaction.Release();
                CleanUp();
            }
        }

        [Fact]
        public void RequestIsRefusedWithoutUserAreaOrProcess()
        {
            string failure = "";
            // With user -1 the call fails with the message that the user does not exist; failure
            // is overwritten through ref on each call.
            Assert.False(ProinstHelper.CreateProInst(_transaction, ref failure, "case", -1, 100200, -1, "1", new List<SaleCommodityModel>(), null));
            Assert.Equal("用户信息不存在！", failure);
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USER (USER_ID, USER_NAME) VALUES (9160101, 'u')");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE) VALUES (9160101, 'J9160101')");
            // With user and area 9160101 present in the shared transaction but no process set up
            // for them, the call fails with the message that the approval process is not set.
            Assert.False(ProinstHelper.CreateProInst(_transaction, ref failure, "case", 9160101, 100200, 9160101, "1", new List<SaleCommodityModel>(), null));
            Assert.Equal("未设置商品审批流程，请联系管理员进行处理！", failure);
        }
    }
}
