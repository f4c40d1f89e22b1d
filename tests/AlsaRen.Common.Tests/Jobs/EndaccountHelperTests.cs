// EndaccountHelper: a till's daily settlement is saved (taking the area's code), found by the
// settlement list and by the checking report with its mark state and discrepancy filters, edited,
// and voided; a settlement must be checked before it is approved, and an approved one can be
// neither checked nor rejected again, each change mirrored into the working copy; the daily rows are
// rebuilt and corrected from the till's sales; a settlement whose total disagrees with its payments
// is listed, balanced and voided.
using System.Linq;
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
            // The settlement below has no SERVERPARTCODE of its own. The assertion after the save
            // expects 910901, which comes from this area row.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME) VALUES (9109001, '910901', 'area 109')");
            // DIFFERENT_PRICE of -20 is CASHPAY 480 minus TOTALSELLAMOUNT 500. TREATMENT_MARK is
            // 2, and VALID is 1 so the settlement counts as live.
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

            // Filtered by area ID 9109001, code 910901, shop 01 and the single day, with "0,2" as
            // the last argument, the report finds the settlement. It gives the end time as
            // formatted text and the discrepancy as -20.
            var report = Assert.Single(EndaccountHelper.GetEndaccountList(_transaction, ref total, false, "9109001", "910901", "01", "2024/03/05", "2024/03/05", "2", 1, 1, 10, "0,2"));
            Assert.Equal("2024/03/05 22:00:00", report.Endaccount_EndDate);
            Assert.Equal(-20m, report.Difference_Amount);
            // With the other filters blank and "0,1" as the last argument, the mark-2 settlement
            // is expected not to appear.
            Assert.Empty(EndaccountHelper.GetEndaccountList(_transaction, ref total, false, "9109001", "", "", "", "", "", 1, 1, 10, "0,1"));

            settlement.CASHPAY = 500;
            settlement.DIFFERENT_PRICE = 0;
            // Saving again with the corrected cash of 500 updates the same ENDACCOUNT_ID, which
            // the detail read then confirms.
            Assert.True(EndaccountHelper.SynchroENDACCOUNT(_transaction, settlement));
            Assert.Equal(500, EndaccountHelper.GetENDACCOUNTDetail(_transaction, settlement.ENDACCOUNT_ID.Value).CASHPAY);
            Assert.True(EndaccountHelper.DeleteENDACCOUNT(_transaction, settlement.ENDACCOUNT_ID));
            // Once the settlement is voided, even the report filtered only by area returns
            // nothing.
            Assert.Empty(EndaccountHelper.GetEndaccountList(_transaction, ref total, false, "9109001", "", "", "", "", "", 1, 1, 10));
            Assert.False(EndaccountHelper.SynchroENDACCOUNT(_transaction, new ENDACCOUNTModel { ENDACCOUNT_ID = -9109 }));
        }

        /// <summary>
        /// Returns the first column of the first row. Rows[0] throws on an empty result, so every
        /// query passed here must match the row being checked.
        /// </summary>
        private object Value(string sql) { return _transaction.ExecuteDataTable(sql).Rows[0][0]; }

        [Fact]
        public void SettlementIsCheckedBeforeApprovalAndThenLocked()
        {
            // The settlement starts with TREATMENT_MARK 1 and today's dates. The later reads of
            // T_ENDACCOUNT_TEMP show the submitted values mirrored into the working copy.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT (ENDACCOUNT_ID, SERVERPART_ID, SHOPCODE, ENDACCOUNT_DATE, STATISTICS_DATE, CASHPAY, TREATMENT_MARK, VALID)
                VALUES (9109011, 9109011, '01', SYSDATE, TRUNC(SYSDATE), 500, 1, 1)");
            string error = "";
            // A mark-2 submission made before any mark-1 submission fails and puts a message into
            // error.
            Assert.False(EndaccountHelper.SubmitEndaccountState(_transaction, 9109011, 0, "lead", "ok", "", 2, ref error));
            Assert.Contains("未校验", error);

            // The mark-1 submission carries the counted cash of 480, which then shows up as
            // CASHPAY in the working copy.
            Assert.True(EndaccountHelper.SubmitEndaccountState(_transaction, 9109011, 480, "clerk", "short", "", 1, ref error));
            Assert.Equal(480m, Value("SELECT CASHPAY FROM HIGHWAY_SELLDATA.T_ENDACCOUNT_TEMP WHERE ENDACCOUNT_ID = 9109011").TryParseToDecimal());
            // The mark-2 submission passes 0 as its amount, yet CASHPAY is still 480 afterwards,
            // so that amount is not written.
            Assert.True(EndaccountHelper.SubmitEndaccountState(_transaction, 9109011, 0, "lead", "ok", "2024/03/06 09:00:00", 2, ref error));
            Assert.Equal(2, Value("SELECT TREATMENT_MARK FROM HIGHWAY_SELLDATA.T_ENDACCOUNT_TEMP WHERE ENDACCOUNT_ID = 9109011").TryParseToInt());
            Assert.Equal("Checked", Value("SELECT CHECK_INFO FROM HIGHWAY_SELLDATA.T_ENDACCOUNT WHERE ENDACCOUNT_ID = 9109011"));

            // After approval, both a new mark-1 submission of 470 and a mark-0 rejection fail.
            // CASHPAY staying at 480 shows that the 470 never reached the settlement.
            Assert.False(EndaccountHelper.SubmitEndaccountState(_transaction, 9109011, 470, "clerk", "again", "", 1, ref error));
            Assert.False(EndaccountHelper.SubmitEndaccountState(_transaction, 9109011, 0, "lead", "no", "", 0, ref error));
            Assert.Contains("已审核", error);
            Assert.Equal(480m, Value("SELECT CASHPAY FROM HIGHWAY_SELLDATA.T_ENDACCOUNT WHERE ENDACCOUNT_ID = 9109011").TryParseToDecimal());
            // An unknown settlement ID fails with its own message in error.
            Assert.False(EndaccountHelper.SubmitEndaccountState(_transaction, -9109, 0, "lead", "", "", 1, ref error));
            Assert.Contains("不存在", error);
        }
            /// <summary>
            /// Inserts one sale for area code 910921, shop 01, till M1 at 10:00 on 2024/03/05, with
            /// the cash amount equal to the sale amount. PAYMENT_GROUP is 0 for an empty desc and 1
            /// otherwise, and desc holds a breakdown text such as WECHAT:60.
            /// </summary>
            private void Sale(string code, int amount, int payment, string desc)
        {
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_SELLDATA.T_YSSELLMASTER (SELLMASTER_CODE, SERVERPARTCODE, SHOPCODE, MACHINECODE, SELLMASTER_DATE, SELLMASTER_STATE, TRANSFER_STATE, SELLMASTER_COUNT, SELLMASTER_AMOUNT, PAYMENT_TYPE, CASH_AMOUNT, PAYMENT_GROUP, SELLMASTER_DESC, INTERNAL_AMOUNT)
                VALUES (@code, '910921', '01', 'M1', 20240305100000, 1, 1, 1, @amount, @payment, @amount, @grp, @desc, 0)",
                new System.Collections.Generic.Dictionary<string, object> { { "code", code }, { "amount", amount }, { "payment", payment }, { "grp", desc == "" ? 0 : 1 }, { "desc", desc } });
        }

        [Fact]
        public void DailyRowsAreRebuiltAndCorrectedFromTillSales()
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, PROVINCE_CODE) VALUES (9109021, '910921', 340000)");
            // The sales carry only the area and shop codes, while the daily rows are read by
            // SERVERPART_ID 9109021. These two rows tie the codes to that ID.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SERVERPART_CODE, SHOPCODE, ISVALID) VALUES (9109021, 9109021, '910921', '01', 1)");
            Sale("Y109A", 100, 1000, "");
            Sale("Y109B", 60, 1010, "WECHAT:60");
            // {0} is replaced with the column or aggregate to read from the area's daily row.
            const string daily = "SELECT {0} FROM HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY WHERE SERVERPART_ID = 9109021";

            // Rebuilding 2024/03/05 by area ID sums both sales into TOTALSELLAMOUNT (100 + 60 =
            // 160). Only the 60 sale, the one with a WECHAT breakdown, lands in TICKETBILL.
            Assert.True(EndaccountHelper.RebuildDailyAccount(_transaction, "9109021", "", "2024/03/05"));
            Assert.Equal(160m, Value(string.Format(daily, "TOTALSELLAMOUNT")).TryParseToDecimal());
            Assert.Equal(60m, Value(string.Format(daily, "TICKETBILL")).TryParseToDecimal());

            // A third sale of 40 is added after the rebuild, so the daily row now falls 40 short
            // of the till.
            Sale("Y109C", 40, 1010, "WECHAT:40");
            bool refresh = false;
            // The correction returns one difference of 40 and sets refresh. Afterwards CASHPAY
            // reads 200 (160 + 40), MOBILE_CORRECT records the 40, and an operation log of type
            // 3005 for the area holds the same 40.
            var correction = Assert.Single(EndaccountHelper.CorrectDailyEndaccount(_transaction, "9109021", "", "2024/03/05", "clerk", "1", null, ref refresh));
            Assert.True(refresh);
            Assert.Equal(40m, correction.value);
            Assert.Equal(200m, Value(string.Format(daily, "CASHPAY")).TryParseToDecimal());
            Assert.Equal(40m, Value(string.Format(daily, "MOBILE_CORRECT")).TryParseToDecimal());
            Assert.Equal(40m, Value("SELECT MOBILEPAY_DIFFERENT FROM PLATFORM_FRAMEWORK.T_OPERATELOG WHERE OPERATELOG_TYPE = 3005 AND SERVERPART_ID = 9109021").TryParseToDecimal());

            // This rebuild passes the area ID in the second argument instead of the first. It
            // still brings the day's total to 200 and leaves exactly one daily row rather than
            // adding a second.
            Assert.True(EndaccountHelper.RebuildDailyAccount(_transaction, "", "9109021", "2024/03/05"));
            Assert.Equal(200m, Value(string.Format(daily, "TOTALSELLAMOUNT")).TryParseToDecimal());
            Assert.Equal(1, Value(string.Format(daily, "COUNT(*)")).TryParseToInt());
        }

        [Fact]
        public void UnbalancedSettlementIsListedBalancedAndVoided()
        {
            const string columns = "ENDACCOUNT_ID, SERVERPART_ID, SERVERPARTCODE, SHOPCODE, SHOPNAME, MACHINECODE, ENDACCOUNT_DATE, STATISTICS_DATE, TOTALSELLAMOUNT, CASH, TICKETBILL, OTHERPAY, VIPPERSON, COSTBILL, CREDITCARD, CASHPAY, FACTAMOUNT_SALE, CHECK_INFO, ENDPERSONCODE, VALID";
            // These values are shared by the settlement and its working copy. TOTALSELLAMOUNT is
            // 500 against payments of CASH 300 + TICKETBILL 150, with the rest 0, so the payments
            // fall 50 short; CASHPAY is 480 and FACTAMOUNT_SALE is 500.
            const string values = "9109031, 9109031, '910931', '01', 'shop 109', 'M1', TO_DATE('2024/03/05 22:00:00','YYYY/MM/DD HH24:MI:SS'), TO_DATE('2024/03/05','YYYY/MM/DD'), 500, 300, 150, 0, 0, 0, 0, 480, 500, 'Checked', 'p1', 1";
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPCODE) VALUES (9109031, 9109031, '01')");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT (" + columns + ") VALUES (" + values + ")");
            // The working copy repeats the same values, with ENDACCOUNT_TEMP_ID 9109031 placed in
            // front.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT_TEMP (ENDACCOUNT_TEMP_ID, " + columns + ") VALUES (9109031, " + values + ")");

            // The search covers only the settlement day and uses the shop name as its keyword.
            var search = new SearchModel<EndaccountErrorModel> { SearchParameter = new EndaccountErrorModel { ENDDATE_Start = "2024/03/05", ENDDATE_End = "2024/03/05" }, keyWord = new KeyWord { Value = "shop 109" } };
            var error = Assert.Single(EndaccountHelper.GetEndaccountError(_transaction, search));
            // AMOUNT of 450 equals the payments 300 + 150, not the recorded total of 500.
            Assert.Equal(450m, error.AMOUNT);

            // Balancing by 50 takes TOTALSELLAMOUNT, CASHPAY and FACTAMOUNT_SALE from 500/480/500
            // to 450/430/450. It also writes a -50 sale for commodity code CX, and afterwards the
            // settlement no longer shows as unbalanced.
            Assert.True(EndaccountHelper.UpdateEndaccountError(_transaction, 9109031, 50));
            Assert.Empty(EndaccountHelper.GetEndaccountError(_transaction, search));
            // Each column is parsed to decimal and formatted with no decimal places before
            // joining, so only whole numbers are compared.
            Assert.Equal("450/430/450", string.Join("/", _transaction.ExecuteDataTable("SELECT TOTALSELLAMOUNT, CASHPAY, FACTAMOUNT_SALE FROM HIGHWAY_SELLDATA.T_ENDACCOUNT WHERE ENDACCOUNT_ID = 9109031").Rows[0].ItemArray.Select(o => o.TryParseToDecimal().ToString("0"))));
            Assert.Equal(-50m, Value("SELECT TOTALSELLAMOUNT FROM HIGHWAY_EXCHANGE.T_COMMODITYSALE WHERE SERVERPART_ID = 9109031 AND COMMODITY_CODE = 'CX'").TryParseToDecimal());

            // Cancelling sets VALID to 0 on the settlement. Cancelling an unknown ID returns
            // false.
            Assert.True(EndaccountHelper.CancelEndaccount(_transaction, 9109031, "wrong", 1, "lead", ""));
            Assert.Equal(0, Value("SELECT VALID FROM HIGHWAY_SELLDATA.T_ENDACCOUNT WHERE ENDACCOUNT_ID = 9109031").TryParseToInt());
            Assert.False(EndaccountHelper.CancelEndaccount(_transaction, -9109, "wrong", 1, "lead", ""));
        }
    }
}
