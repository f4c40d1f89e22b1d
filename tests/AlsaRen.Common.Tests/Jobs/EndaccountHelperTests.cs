// EndaccountHelper: a till's daily settlement is saved (taking the area's code), found by the
// settlement list and by the checking report with its mark state and discrepancy filters, edited,
// and voided; a settlement must be checked before it is approved, and an approved one can be
// neither checked nor rejected again, each change mirrored into the working copy.
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class EndaccountHelperTests
    {
        private readonly Transaction _transaction;

        public EndaccountHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void SettlementIsSavedReportedEditedAndVoided()
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME) VALUES (9109001, '910901', 'area 109')");
            var settlement = new ENDACCOUNTModel
            {
                SERVERPART_ID = 9109001, SERVERPART_NAME = "area 109", SHOPCODE = "01", SHOPNAME = "shop", MACHINECODE = "9109", ENDACCOUNT_DATE = "2024/03/05 22:00:00",
                STATISTICS_DATE = "2024/03/05", TOTALSELLAMOUNT = 500, CASHPAY = 480, DIFFERENT_PRICE = -20, TREATMENT_MARK = 2, VALID = 1
            };
            Assert.True(EndaccountHelper.SynchroENDACCOUNT(_transaction, settlement));
            Assert.Equal("910901", settlement.SERVERPARTCODE);

            int total = 0;
            var saved = Assert.Single(EndaccountHelper.GetENDACCOUNTList(_transaction, ref total, new SearchModel<ENDACCOUNTModel>
            {
                SearchParameter = new ENDACCOUNTModel { SERVERPART_IDS = "9109001", SearchStatisticsStartDate = "2024/03/05", SearchStatisticsEndDate = "2024/03/05" }, PageIndex = 1, PageSize = 10
            }));
            Assert.Equal(settlement.ENDACCOUNT_ID, saved.ENDACCOUNT_ID);

            var report = Assert.Single(EndaccountHelper.GetEndaccountList(_transaction, ref total, false, "9109001", "910901", "01", "2024/03/05", "2024/03/05", "2", 1, 1, 10, "0,2"));
            Assert.Equal("2024/03/05 22:00:00", report.Endaccount_EndDate);
            Assert.Equal(-20m, report.Difference_Amount);
            Assert.Empty(EndaccountHelper.GetEndaccountList(_transaction, ref total, false, "9109001", "", "", "", "", "", 1, 1, 10, "0,1"));

            settlement.CASHPAY = 500;
            settlement.DIFFERENT_PRICE = 0;
            Assert.True(EndaccountHelper.SynchroENDACCOUNT(_transaction, settlement));
            Assert.Equal(500, EndaccountHelper.GetENDACCOUNTDetail(_transaction, settlement.ENDACCOUNT_ID.Value).CASHPAY);
            Assert.True(EndaccountHelper.DeleteENDACCOUNT(_transaction, settlement.ENDACCOUNT_ID));
            Assert.Empty(EndaccountHelper.GetEndaccountList(_transaction, ref total, false, "9109001", "", "", "", "", "", 1, 1, 10));
            Assert.False(EndaccountHelper.SynchroENDACCOUNT(_transaction, new ENDACCOUNTModel { ENDACCOUNT_ID = -9109 }));
        }

        private object Value(string sql) { return _transaction.ExecuteDataTable(sql).Rows[0][0]; }

        [Fact]
        public void SettlementIsCheckedBeforeApprovalAndThenLocked()
        {
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT (ENDACCOUNT_ID, SERVERPART_ID, SHOPCODE, ENDACCOUNT_DATE, STATISTICS_DATE, CASHPAY, TREATMENT_MARK, VALID)
                VALUES (9109011, 9109011, '01', SYSDATE, TRUNC(SYSDATE), 500, 1, 1)");
            string error = "";
            Assert.False(EndaccountHelper.SubmitEndaccountState(_transaction, 9109011, 0, "lead", "ok", "", 2, ref error));
            Assert.Contains("未校验", error);

            Assert.True(EndaccountHelper.SubmitEndaccountState(_transaction, 9109011, 480, "clerk", "short", "", 1, ref error));
            Assert.Equal(480m, Value("SELECT CASHPAY FROM HIGHWAY_SELLDATA.T_ENDACCOUNT_TEMP WHERE ENDACCOUNT_ID = 9109011").TryParseToDecimal());
            Assert.True(EndaccountHelper.SubmitEndaccountState(_transaction, 9109011, 0, "lead", "ok", "2024/03/06 09:00:00", 2, ref error));
            Assert.Equal(2, Value("SELECT TREATMENT_MARK FROM HIGHWAY_SELLDATA.T_ENDACCOUNT_TEMP WHERE ENDACCOUNT_ID = 9109011").TryParseToInt());
            Assert.Equal("Checked", Value("SELECT CHECK_INFO FROM HIGHWAY_SELLDATA.T_ENDACCOUNT WHERE ENDACCOUNT_ID = 9109011"));

            Assert.False(EndaccountHelper.SubmitEndaccountState(_transaction, 9109011, 470, "clerk", "again", "", 1, ref error));
            Assert.False(EndaccountHelper.SubmitEndaccountState(_transaction, 9109011, 0, "lead", "no", "", 0, ref error));
            Assert.Contains("已审核", error);
            Assert.Equal(480m, Value("SELECT CASHPAY FROM HIGHWAY_SELLDATA.T_ENDACCOUNT WHERE ENDACCOUNT_ID = 9109011").TryParseToDecimal());
            Assert.False(EndaccountHelper.SubmitEndaccountState(_transaction, -9109, 0, "lead", "", "", 1, ref error));
            Assert.Contains("不存在", error);
        }
    }
}