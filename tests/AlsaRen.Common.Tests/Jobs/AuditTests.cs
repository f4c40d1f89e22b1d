// Audit: the list of audits with a cash difference in the user's service areas and dates, and
// a top-up booked once into the audit table and the matching shift settlement.
using System;
using System.Data;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class AuditTests
    {
        private readonly Transaction _transaction;

        public AuditTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void AuditsWithDifferencesAreListedAndTopUpBookedOnce()
        {
            // Five audits: 9525001 in S25A with a -5 difference; 9525002 with none; 9525003 in
            // S25B with a description; 9525004 in S25B on 6–7 March; 9525005 in area S25C.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_SELLDATA.T_CHECKACCOUNT (CHECKACCOUNT_ID, SERVERPARTCODE, SHOPCODE, MACHINECODE, VALID, DIFFERENT_PRICE, CASH, TOTALSELLAMOUNT, CHECK_STARTDATE, CHECK_ENDDATE, CHECKACCOUNT_DESC) VALUES
                (9525001, 'S25A', '01', 'M1', 1, -5, 100, 100, TO_DATE('2024/03/05 08:00:00','YYYY/MM/DD HH24:MI:SS'), TO_DATE('2024/03/05 20:00:00','YYYY/MM/DD HH24:MI:SS'), NULL),
                (9525002, 'S25A', '01', 'M2', 1, 0, 100, 100, TO_DATE('2024/03/05 08:00:00','YYYY/MM/DD HH24:MI:SS'), TO_DATE('2024/03/05 20:00:00','YYYY/MM/DD HH24:MI:SS'), NULL),
                (9525003, 'S25B', '01', 'M1', 1, 3, 100, 100, TO_DATE('2024/03/05 08:00:00','YYYY/MM/DD HH24:MI:SS'), TO_DATE('2024/03/05 21:00:00','YYYY/MM/DD HH24:MI:SS'), 'explained'),
                (9525004, 'S25B', '01', 'M1', 1, 3, 100, 100, TO_DATE('2024/03/06 08:00:00','YYYY/MM/DD HH24:MI:SS'), TO_DATE('2024/03/07 01:00:00','YYYY/MM/DD HH24:MI:SS'), NULL),
                (9525005, 'S25C', '01', 'M1', 1, 3, 100, 100, TO_DATE('2024/03/05 08:00:00','YYYY/MM/DD HH24:MI:SS'), TO_DATE('2024/03/05 20:00:00','YYYY/MM/DD HH24:MI:SS'), NULL)");
            // Area codes are passed space-separated; only 9525001 and 9525003 come back, so the
            // audit with no difference, the one on 6–7 March and the area not asked for are all
            // left out.
            DataTable list = Audit.GetAuditList(_transaction, "S25A S25B", new DateTime(2024, 3, 5), new DateTime(2024, 3, 6), 10, 1);
            Assert.Equal(new[] { 9525001m, 9525003m }, list.Rows.Cast<DataRow>().Select(r => Convert.ToDecimal(r["CHECKACCOUNT_ID"])));
            // The first row, the one without a description, has AUDITSTATE 1.
            Assert.Equal(1m, Convert.ToDecimal(list.Rows[0]["AUDITSTATE"]));

            // A shift settlement for the same area, shop, machine and times as 9525001: 10 sales,
            // 100 fact amount, 95 cash.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT (ENDACCOUNT_ID, SERVERPARTCODE, SHOPCODE, MACHINECODE, ENDACCOUNT_STARTDATE, ENDACCOUNT_DATE, SELLCOUNT, FACTAMOUNT, CASHPAY, VALID) VALUES
                (9525001, 'S25A', '01', 'M1', TO_DATE('2024/03/05 08:00:00','YYYY/MM/DD HH24:MI:SS'), TO_DATE('2024/03/05 20:00:00','YYYY/MM/DD HH24:MI:SS'), 10, 100, 95, 1)");
            var audit = new CHECKACCOUNT(_transaction) { CHECKACCOUNT_ID = 9525001 };
            Assert.True(audit.Select());
            // The top-up of 5 is set on the loaded audit and is also passed as the amount.
            audit.REPLENISH_AMOUNT = 5;
            Audit.AddAuditReplenish(_transaction, audit, "fixer", 5);
            // The repeated call must change nothing: ADDAMOUNT stays 5 and the shift moves only
            // once, SELLCOUNT 10 to 11, FACTAMOUNT 100 to 105, CASHPAY 95 to 100.
            Audit.AddAuditReplenish(_transaction, audit, "fixer", 5);

            DataRow detail = Audit.GetAuditDetils(_transaction, 9525001).Rows[0];
            Assert.Equal(5m, Convert.ToDecimal(detail["ADDAMOUNT"]));
            DataRow shift = _transaction.ExecuteDataTable("SELECT SELLCOUNT, FACTAMOUNT, CASHPAY FROM HIGHWAY_SELLDATA.T_ENDACCOUNT WHERE ENDACCOUNT_ID = 9525001").Rows[0];
            Assert.Equal(new[] { 11m, 105m, 100m }, new[] { shift[0], shift[1], shift[2] }.Select(Convert.ToDecimal));
        }
    }
}
