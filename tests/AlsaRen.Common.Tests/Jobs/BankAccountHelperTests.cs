// BankAccountHelper: a till's natural-day takings compared with what its payment channels
// returned: a mismatch is logged once, a later match marks that log consistent, and shops on
// the excluded bank channels are not compared.
using System;
using System.Data;
using AlsaRen.Common.GeneralMethod;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// Runs in the shared Database collection, one test at a time, on the fixture's transaction.
    /// </summary>
    [Collection("Database")]
    public class BankAccountHelperTests
    {
        private readonly Transaction _transaction;

        public BankAccountHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// Reads the type-1 log rows of one shop by their unique code, built from area code, shop
        /// code, day and till joined by vertical bars.
        /// </summary>
        private DataTable Logs(string shop)
        {
            return _transaction.ExecuteDataTable("SELECT DATA_CONSISTENCY, CHECK_STATE, DAILY_AMOUNT FROM PLATFORM_FRAMEWORK.T_BUSINESSLOG WHERE BUSINESSLOG_TYPE = 1 AND UNIQUECODE = 'S37|" + shop + "|2024/03/05|M1'");
        }

        [Fact]
        public void MismatchIsLoggedOnceAndClearedByAMatch()
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_CODE, SHOPCODE, SHOPNAME, SHOPTRADE) VALUES (9537001, 'S37', '01', 'shop a', '1005'), (9537002, 'S37', '02', 'shop b', '1005')");
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_BUSINESSSHOPCODE (BUSINESSSHOPCODE_ID, SERVERPART_CODE, SERVERPARTSHOP_CODE, PAYMENT_CHANNEL, BUSINESSSHOPCODE_STATE) VALUES (9537001, 'S37', '01', 9999, 1), (9537002, 'S37', '02', 1010, 1)");
            // Each shop has one till closing for the day; shop 01's takings are 100 ticket bill
            // plus 20 other pay, the 120 stored below as DAILY_AMOUNT.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY (ENDACCOUNT_ID, SERVERPARTCODE, SHOPCODE, MACHINECODE, ENDACCOUNT_STARTDATE, TICKETBILL, OTHERPAY) VALUES
                (9537001, 'S37', '01', 'M1', TO_DATE('2024/03/05','YYYY/MM/DD'), 100, 20), (9537002, 'S37', '02', 'M1', TO_DATE('2024/03/05','YYYY/MM/DD'), 100, 0)");

            // The arguments are the day, area code, shop code and till code, the same parts that
            // make up the log's unique code.
            BankAccountHelper.BankAccountCompare(_transaction, "2024/03/05", "S37", "01", "M1");
            // Running the same comparison twice must not add a second log row.
            BankAccountHelper.BankAccountCompare(_transaction, "2024/03/05", "S37", "01", "M1");
            DataTable logs = Logs("01");
            Assert.Equal(1, logs.Rows.Count);
            // DATA_CONSISTENCY 0 marks the mismatch.
            Assert.Equal(0m, Convert.ToDecimal(logs.Rows[0]["DATA_CONSISTENCY"]));
            Assert.Equal(120m, Convert.ToDecimal(logs.Rows[0]["DAILY_AMOUNT"]));

            // Once the till's takings are zeroed, the next comparison sets DATA_CONSISTENCY to 1
            // on the existing log row.
            _transaction.ExecuteNonQuery("UPDATE HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY SET TICKETBILL = 0, OTHERPAY = 0 WHERE ENDACCOUNT_ID = 9537001");
            BankAccountHelper.BankAccountCompare(_transaction, "2024/03/05", "S37", "01", "M1");
            Assert.Equal(1m, Convert.ToDecimal(Logs("01").Rows[0]["DATA_CONSISTENCY"]));

            BankAccountHelper.BankAccountCompare(_transaction, "2024/03/05", "S37", "02", "M1");
            // Shop 02 gets no log row at all, not even a consistent one.
            Assert.Equal(0, Logs("02").Rows.Count);
        }
    }
}
