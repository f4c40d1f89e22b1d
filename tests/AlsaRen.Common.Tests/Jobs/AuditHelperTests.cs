// AuditHelper: an audit explained from the phone with a top-up (state, marked calibrator,
// booked top-up) and its details read back with the error rate.
using AlsaRen.Common.GeneralMethod;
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
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_SELLDATA.T_CHECKACCOUNT (CHECKACCOUNT_ID, SERVERPART_ID, SERVERPARTCODE, SHOPCODE, SHOPNAME, MACHINECODE, VALID, DIFFERENT_PRICE, CASH, CASHIER_NAME, WORKER_NAME, CHECK_STARTDATE, CHECK_ENDDATE) VALUES
                (9526001, 9526001, 'S26A', '01', 'shop 26', 'M1', 1, 4, 100, 'cashier', '智能稽查', TO_DATE('2024/03/05 08:00:00','YYYY/MM/DD HH24:MI:SS'), TO_DATE('2024/03/05 20:00:00','YYYY/MM/DD HH24:MI:SS'))");
            Assert.False(AuditHelper.UpLoadAuditExplain(_transaction, 9526999, null, true, "x", 1, 1, "nobody"));
            Assert.True(AuditHelper.UpLoadAuditExplain(_transaction, 9526001, null, true, "short change", 4, 9526001, "lee"));

            var audit = AuditHelper.GetAuditDetils(_transaction, 9526001);
            Assert.Equal(1, audit.Check_State);
            Assert.Equal(2000, audit.Calibrator_Mark);
            Assert.Equal("lee", audit.Calibrator_Name);
            Assert.Equal("cashier", audit.Worker_Name);
            Assert.Equal("short change", audit.CheckAccount_Desc);
            Assert.Equal("4%", audit.Audit_ErrorRate);
            Assert.Equal(4.0, audit.Add_Amount);
            Assert.Equal(0, audit.ShowView);
            Assert.Null(AuditHelper.GetAuditDetils(_transaction, 9526999));
        }
    }
}
