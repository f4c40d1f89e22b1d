// DataVerificationHelper: a dealer's settlement summary splits revenue by shop region and sorts
// settlements into to-check and checked for the role; a settlement's till sales are summed from
// the (history) sales table within its time span; a correction must balance, and is booked as
// supplements and one correction sale; a rolled-back settlement is re-dated or voided, and logged.
using System;
using System.Linq;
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
            // Two shops in one area, in regions 10 and 30. Revenue is expected to split by these:
            // shop 01 counts toward A and shop 02 toward B.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SERVERPART_NAME, SHOPCODE, SHOPSHORTNAME, SHOPREGION)
                VALUES (9099001, 9099001, 'area 99', '01', 'north', 10), (9099002, 9099001, 'area 99', '02', 'south', 30)");
            // Shop 01's settlement (300, mark 1) and shop 02's (200, mark 2); the mark decides
            // which list each settlement lands in.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT (ENDACCOUNT_ID, SERVERPART_ID, SERVERPARTCODE, SERVERPART_NAME, SHOPCODE, MACHINECODE,
                    ENDACCOUNT_STARTDATE, ENDACCOUNT_DATE, STATISTICS_DATE, CASHPAY, TREATMENT_MARK, VALID) VALUES
                (9099001, 9099001, '909901', 'area 99', '01', '9901', TO_DATE('2024/03/05 08:00:00','YYYY/MM/DD HH24:MI:SS'), TO_DATE('2024/03/05 22:00:00','YYYY/MM/DD HH24:MI:SS'), TO_DATE('2024/03/05','YYYY/MM/DD'), 300, 1, 1),
                (9099002, 9099001, '909901', 'area 99', '02', '9902', TO_DATE('2024/03/06 08:00:00','YYYY/MM/DD HH24:MI:SS'), TO_DATE('2024/03/06 22:00:00','YYYY/MM/DD HH24:MI:SS'), TO_DATE('2024/03/06','YYYY/MM/DD'), 200, 2, 1)");
            // Three history sales on till 9901: at 09:00 and 21:00, inside the first settlement's
            // 08:00–22:00 span, and at 23:00, outside it.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_EXCHANGE.T_COMMODITYSALE_HIS (COMMODITYSALE_ID, SERVERPARTCODE, SHOPCODE, MACHINECODE, STARTDATE, ENDDATE, TOTALCOUNT, TOTALSELLAMOUNT) VALUES
                (9099001, '909901', '01', '9901', TO_DATE('2024/03/05 09:00:00','YYYY/MM/DD HH24:MI:SS'), TO_DATE('2024/03/05 09:00:00','YYYY/MM/DD HH24:MI:SS'), 3, 30),
                (9099002, '909901', '01', '9901', TO_DATE('2024/03/05 21:00:00','YYYY/MM/DD HH24:MI:SS'), TO_DATE('2024/03/05 21:00:00','YYYY/MM/DD HH24:MI:SS'), 1, 12.5),
                (9099003, '909901', '01', '9901', TO_DATE('2024/03/05 23:00:00','YYYY/MM/DD HH24:MI:SS'), TO_DATE('2024/03/05 23:00:00','YYYY/MM/DD HH24:MI:SS'), 9, 90)");

            // Revenue 500 is 300 + 200. A is the region-10 shop's 300 and B the region-30 shop's
            // 200.
            ShopEndaccountSumModel sum = DataVerificationHelper.GetShopEndaccountSum(_transaction, 1, 9099001, "", null, null);
            Assert.Equal(500m, sum.Revenue_Amount);
            Assert.Equal(300m, sum.Revenue_Amount_A);
            Assert.Equal(200m, sum.Revenue_Amount_B);
            Assert.Equal(1, sum.Deal_Count);
            // Mark 1 puts 9099001 in the to-check list and mark 2 puts 9099002 in the checked
            // list.
            Assert.Equal(9099001m, Assert.Single(sum.VerifyList).value);
            Assert.Equal(9099002m, Assert.Single(sum.VerifiedList).value);
            Assert.Equal(0, sum.Treatment_MarkState);
            // An area with no settlements gives null rather than an empty sum.
            Assert.Null(DataVerificationHelper.GetShopEndaccountSum(_transaction, 1, 9099009, "", null, null));

            // Here 9099001 is the settlement id. Count 3 + 1 = 4 and amount 30 + 12.5 = 42.5 cover
            // only the two sales inside its span, leaving out the 23:00 sale.
            CountAmountModel sales = DataVerificationHelper.GetEndAccountData(_transaction, 1, 9099001, null, null);
            Assert.Equal(4m, sales.count);
            Assert.Equal(42.5m, sales.amount);
            // With 4 in place of 1, nothing is returned.
            Assert.Null(DataVerificationHelper.GetEndAccountData(_transaction, 4, 9099001, null, null));
        }

        [Fact]
        public void CorrectionsMustBalanceAndAreBookedAsSupplementsAndSale()
        {
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT (ENDACCOUNT_ID, SERVERPART_ID, SERVERPARTCODE, SERVERPART_NAME, SHOPCODE, SHOPNAME, MACHINECODE,
                    ENDACCOUNT_STARTDATE, ENDACCOUNT_DATE, CASHPAY, VALID) VALUES
                (9099101, 9099101, '909911', 'area 99b', '01', 'shop 99b', '9911', TO_DATE('2024/03/05 08:00:00','YYYY/MM/DD HH24:MI:SS'), TO_DATE('2024/03/05 22:00:00','YYYY/MM/DD HH24:MI:SS'), 300, 1)");
            // Revenue 300 less till sales 280 leaves 20, matched by Correct_TotalAmount 20 =
            // mobile 10 + cash 10. Mobile 200 + 10 gives FactAmount_Mobilepayment 210. The
            // settlement id is passed in encrypted form.
            var model = new SupplementModel
            {
                EndaccountId_Encrypt = HZQR.Common.EncryptExtensions.ToEncrypt(9099101), Revenue_Amount = 300, TotalSell_Amount = 280, Cashier_Mobilepayment = 200,
                Correct_MobilePayAmount = 10, FactAmount_Mobilepayment = 210, Correct_TotalAmount = 20, Correct_CashAmount = 10, MobileCorrect_Desc = "m", CashCorrect_Desc = "c"
            };
            string error = "";
            // Cash 15 makes the parts sum to 25 against the total of 20, so saving must fail and
            // leave the mismatch text in error.
            model.Correct_CashAmount = 15;
            Assert.False(DataVerificationHelper.SaveCorrectData(_transaction, model, 9099, "clerk", ref error));
            Assert.Contains("冲正金额与实际不符", error);

            model.Correct_CashAmount = 10;
            // Once balanced, the save writes one supplement per corrected part, sets
            // CORRECT_AMOUNT to the total of 20 and adds one sale of 20 to T_COMMODITYSALE.
            Assert.True(DataVerificationHelper.SaveCorrectData(_transaction, model, 9099, "clerk", ref error));
            var supplements = _transaction.ExecuteDataTable("SELECT COMMODITY_DESC, FACTAMOUNT FROM HIGHWAY_SELLDATA.T_SUPPLEMENT WHERE SERVERPART_ID = 9099101 ORDER BY COMMODITY_DESC").Rows;
            Assert.Equal(new[] { "现金冲正", "移动冲正" }, supplements.Cast<System.Data.DataRow>().Select(r => r[0].ToString()));
            Assert.Equal(20m, Convert.ToDecimal(_transaction.ExecuteDataTable("SELECT CORRECT_AMOUNT FROM HIGHWAY_SELLDATA.T_ENDACCOUNT WHERE ENDACCOUNT_ID = 9099101").Rows[0][0]));
            var sale = _transaction.ExecuteDataTable("SELECT COMMODITY_TYPE, TOTALSELLAMOUNT FROM HIGHWAY_EXCHANGE.T_COMMODITYSALE WHERE SERVERPARTCODE = '909911'").Rows;
            Assert.Equal("统一定价类", Assert.Single(sale.Cast<System.Data.DataRow>())[0]);
            Assert.Equal(20m, Convert.ToDecimal(sale[0][1]));
        }

        [Fact]
        public void RolledBackSettlementsAreRedatedOrVoidedAndLogged()
        {
            // The module row is seeded for the operate log. The log rows themselves are looked up
            // by the settlement's id in MODULE_ID.
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_MODULE (MODULE_ID, MODULE_NAME) VALUES (4146, 'settlements')");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPCODE) VALUES (9099201, 9099201, '01')");
            // SERVERPART_NAME 'area', SHOPNAME 'shop' and MACHINECODE '9921' build the log texts
            // expected below.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT (ENDACCOUNT_ID, SERVERPART_ID, SERVERPART_NAME, SHOPCODE, SHOPNAME, MACHINECODE, ENDACCOUNT_DATE, STATISTICS_DATE, VALID)
                VALUES (9099201, 9099201, 'area', '01', 'shop', '9921', TO_DATE('2024/03/05 22:00:00','YYYY/MM/DD HH24:MI:SS'), TO_DATE('2024/03/05','YYYY/MM/DD'), 1)");
            // OperateType 1 moves the statistics date to 2024/03/06. OperateType 3 then voids the
            // same settlement with the given reason.
            DataVerificationHelper.ExceptionHandling(_transaction, new EndaccountRollbackModel { OperateType = 1, EndaccountIds = "9099201", StatisticsDate = "2024/03/06" }, 9099, "clerk");
            DataVerificationHelper.ExceptionHandling(_transaction, new EndaccountRollbackModel { OperateType = 3, EndaccountIds = "9099201", OperateReason = "duplicate" }, 9099, "clerk");

            var row = _transaction.ExecuteDataTable("SELECT STATISTICS_DATE, VALID FROM HIGHWAY_SELLDATA.T_ENDACCOUNT WHERE ENDACCOUNT_ID = 9099201").Rows[0];
            Assert.Equal(new DateTime(2024, 3, 6), Convert.ToDateTime(row[0]));
            // VALID 0 marks the voided settlement, while the date change from the first call
            // stays.
            Assert.Equal(0m, Convert.ToDecimal(row[1]));
            var logs = _transaction.ExecuteDataTable("SELECT OPERATELOG_DESC FROM PLATFORM_FRAMEWORK.T_OPERATELOG WHERE MODULE_ID = 9099201 ORDER BY OPERATELOG_ID").Rows;
            // Each text joins the area and shop names with no space, then the machine code in
            // brackets and the closing time. The first records the old and new statistics dates,
            // the second the reason.
            Assert.Equal("areashop【9921】2024/03/05 22:00:00：统计日期从2024/03/05变为2024/03/06", logs[0][0]);
            Assert.Equal("areashop【9921】2024/03/05 22:00:00无效账期：duplicate", logs[1][0]);
        }
    }
}
