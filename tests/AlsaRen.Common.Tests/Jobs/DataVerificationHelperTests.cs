// DataVerificationHelper: a dealer's settlement summary splits revenue by shop region and sorts
// settlements into to-check and checked for the role; a settlement's till sales are summed from
// the (history) sales table within its time span.
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class DataVerificationHelperTests
    {
        private readonly Transaction _transaction;

        public DataVerificationHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void SettlementsAreSummedAndCheckedAgainstTillSales()
        {
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SERVERPART_NAME, SHOPCODE, SHOPSHORTNAME, SHOPREGION)
                VALUES (9099001, 9099001, 'area 99', '01', 'north', 10), (9099002, 9099001, 'area 99', '02', 'south', 30)");
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT (ENDACCOUNT_ID, SERVERPART_ID, SERVERPARTCODE, SERVERPART_NAME, SHOPCODE, MACHINECODE,
                    ENDACCOUNT_STARTDATE, ENDACCOUNT_DATE, STATISTICS_DATE, CASHPAY, TREATMENT_MARK, VALID) VALUES
                (9099001, 9099001, '909901', 'area 99', '01', '9901', TO_DATE('2024/03/05 08:00:00','YYYY/MM/DD HH24:MI:SS'), TO_DATE('2024/03/05 22:00:00','YYYY/MM/DD HH24:MI:SS'), TO_DATE('2024/03/05','YYYY/MM/DD'), 300, 1, 1),
                (9099002, 9099001, '909901', 'area 99', '02', '9902', TO_DATE('2024/03/06 08:00:00','YYYY/MM/DD HH24:MI:SS'), TO_DATE('2024/03/06 22:00:00','YYYY/MM/DD HH24:MI:SS'), TO_DATE('2024/03/06','YYYY/MM/DD'), 200, 2, 1)");
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_EXCHANGE.T_COMMODITYSALE_HIS (COMMODITYSALE_ID, SERVERPARTCODE, SHOPCODE, MACHINECODE, STARTDATE, ENDDATE, TOTALCOUNT, TOTALSELLAMOUNT) VALUES
                (9099001, '909901', '01', '9901', TO_DATE('2024/03/05 09:00:00','YYYY/MM/DD HH24:MI:SS'), TO_DATE('2024/03/05 09:00:00','YYYY/MM/DD HH24:MI:SS'), 3, 30),
                (9099002, '909901', '01', '9901', TO_DATE('2024/03/05 21:00:00','YYYY/MM/DD HH24:MI:SS'), TO_DATE('2024/03/05 21:00:00','YYYY/MM/DD HH24:MI:SS'), 1, 12.5),
                (9099003, '909901', '01', '9901', TO_DATE('2024/03/05 23:00:00','YYYY/MM/DD HH24:MI:SS'), TO_DATE('2024/03/05 23:00:00','YYYY/MM/DD HH24:MI:SS'), 9, 90)");

            ShopEndaccountSumModel sum = DataVerificationHelper.GetShopEndaccountSum(_transaction, 1, 9099001, "", null, null);
            Assert.Equal(500m, sum.Revenue_Amount);
            Assert.Equal(300m, sum.Revenue_Amount_A);
            Assert.Equal(200m, sum.Revenue_Amount_B);
            Assert.Equal(1, sum.Deal_Count);
            Assert.Equal(9099001m, Assert.Single(sum.VerifyList).value);
            Assert.Equal(9099002m, Assert.Single(sum.VerifiedList).value);
            Assert.Equal(0, sum.Treatment_MarkState);
            Assert.Null(DataVerificationHelper.GetShopEndaccountSum(_transaction, 1, 9099009, "", null, null));

            CountAmountModel sales = DataVerificationHelper.GetEndAccountData(_transaction, 1, 9099001, null, null);
            Assert.Equal(4m, sales.count);
            Assert.Equal(42.5m, sales.amount);
            Assert.Null(DataVerificationHelper.GetEndAccountData(_transaction, 4, 9099001, null, null));
        }
    }
}
