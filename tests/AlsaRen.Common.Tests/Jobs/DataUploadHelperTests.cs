// DataUploadHelper: a till's closings uploaded as JSON are stored once, with the cash overage
// added to sales, the settling days added to the statistics date and the cashier's name; a
// scan-code top-up settles the register's earlier audits; sales shifts and tills are kept once.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.Model.Transfer;
using Newtonsoft.Json;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// In the same shared collection as the other database tests; its seeds use area codes S20P,
    /// S21P and S22P.
    /// </summary>
    [Collection("Database")]
    public class DataUploadHelperTests
    {
        private readonly Transaction _transaction;

        public DataUploadHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void ClosingIsStoredOnceWithItsDerivedAmounts()
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME) VALUES (9520001, 'S20P', 'area 95')");
            // SETTLINGACCOUNTS 1 on the shop is what moves the expected STATISTICS_DATE one day
            // past the closing's end.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPCODE, SHOPNAME, SETTLINGACCOUNTS) VALUES (9520001, 9520001, '01', 'shop 95', 1)");
            // The login is upper-case W95 while the closing sends w95, yet WORKER_NAME is still
            // expected to be found, so the name lookup must match regardless of case.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_CASHWORKER (CASHWORKER_ID, SERVERPART_ID, CASHWORKER_LOGINNAME, CASHWORKER_NAME) VALUES (9520001, 9520001, 'W95', 'cashier 95')");
            var end = new DateTime(2024, 3, 5, 22, 0, 0);
            // DIFFERENT_PRICE 50 is CASHPAY 350 less CASH 300, and the stored CASHPAY 1050 is
            // TOTALSELLAMOUNT 1000 plus that 50.
            string json = JsonConvert.SerializeObject(new List<EndAccount> { new EndAccount
            {
                SERVERPARTCODE = "S20P", SHOPCODE = "01", MACHINECODE = "M95", ENDPERSONCODE = "w95", FLAG = 1,
                ENDACCOUNT_STARTDATE = end.AddHours(-12), ENDACCOUNT_DATE = end, TICKETCOUNT = 10, TOTALCOUNT = 12,
                TOTALSELLAMOUNT = 1000, TOTALOFFAMOUNT = 0, CASH = 300, CASHPAY = 350, CREDITCARD = 0, TICKETBILL = 700,
                VIPPERSON = 0, COSTBILL = 0, OTHERPAY = 0
            } });

            // The 0 goes with the EndAccount shape and the 1 used later with EndAccountNew. The
            // second identical upload must still return true and leave one row.
            Assert.True(DataUploadHelper.UploadEndaccount(_transaction, json, 0));
            Assert.True(DataUploadHelper.UploadEndaccount(_transaction, json, 0));
            DataTable rows = _transaction.ExecuteDataTable("SELECT CASHPAY, DIFFERENT_PRICE, TREATMENT_MARK, WORKER_NAME, STATISTICS_DATE, SHOPNAME FROM HIGHWAY_SELLDATA.T_ENDACCOUNT WHERE SERVERPARTCODE = 'S20P' AND MACHINECODE = 'M95'");
            Assert.Equal(1, rows.Rows.Count);
            DataRow row = rows.Rows[0];
            Assert.Equal(1050m, Convert.ToDecimal(row["CASHPAY"]));
            Assert.Equal(50m, Convert.ToDecimal(row["DIFFERENT_PRICE"]));
            Assert.Equal(1m, Convert.ToDecimal(row["TREATMENT_MARK"]));
            Assert.Equal("cashier 95", row["WORKER_NAME"]);
            // 22:00 on 5 March plus one settling day gives 22:00 on 6 March.
            Assert.Equal(end.AddDays(1), Convert.ToDateTime(row["STATISTICS_DATE"]));
        }

        [Fact]
        public void ScanCodeTopUpSettlesTheEarlierAuditsOfItsRegister()
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME) VALUES (9520101, 'S21P', 'area 96')");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPCODE, SHOPNAME) VALUES (9520101, 9520101, '01', 'shop 96')");
            var end = new DateTime(2024, 3, 5, 22, 0, 0);
            // Three earlier checks: two on register M96 with differences +5 and −5, and one on M97
            // that the top-up must leave alone.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_SELLDATA.T_CHECKACCOUNT (CHECKACCOUNT_ID, SERVERPARTCODE, SHOPCODE, MACHINECODE, CHECK_TYPE, CHECK_ENDDATE, DIFFERENT_PRICE) VALUES
                (9520101, 'S21P', '01', 'M96', '现场稽查', @end, 5), (9520102, 'S21P', '01', 'M96', '公司稽查', @end, -5), (9520103, 'S21P', '01', 'M97', '现场稽查', @end, 5)",
                new Dictionary<string, object> { { "end", end } });
            // This closing, with ENDACCOUNT_TYPE 6, is the top-up. Its 50 is the amount later
            // expected as REPLENISH_AMOUNT on each M96 check.
            var topUp = new EndAccountNew { ENDACCOUNT_CODE = "E96", SERVERPARTCODE = "S21P", SHOPCODE = "01", MACHINECODE = "M96", ENDPERSON_CODE = "W96", ENDACCOUNT_TYPE = 6,
                STARTDATE = end.AddHours(-12), ENDDATE = end, TICKET_COUNT = 1, TOTAL_COUNT = 1, TOTAL_AMOUNT = 50, TOTAL_OFFAMOUNT = 0, CASHPAY = 50, BANKPAY = 0,
                MEMBERPAY = 0, COUPONPAY = 0, MOBILEPAY = 0, CONTRIBUTION_AMOUNT = 50 };

            Assert.True(DataUploadHelper.UploadEndaccount(_transaction, JsonConvert.SerializeObject(new[] { topUp }), 1));
            // Ordered by id, the new check row written by the upload is expected first, ahead of
            // the three seeded ids.
            DataTable rows = _transaction.ExecuteDataTable("SELECT CHECK_TYPE, CHECK_STATE, REPLENISH_AMOUNT FROM HIGHWAY_SELLDATA.T_CHECKACCOUNT WHERE SERVERPARTCODE = 'S21P' ORDER BY CHECKACCOUNT_ID");
            Assert.Equal("稽核补录", rows.Rows[0]["CHECK_TYPE"]);
            // Both M96 checks get the top-up amount 50, with CHECK_STATE 1 for the first check
            // type and 2 for the second.
            Assert.Equal(new object[] { "现场稽查", 1m, 50m }, rows.Rows[1].ItemArray);
            Assert.Equal(new object[] { "公司稽查", 2m, 50m }, rows.Rows[2].ItemArray);
            // The M97 check keeps a null state, so only the uploading register's checks are
            // settled.
            Assert.Equal(DBNull.Value, rows.Rows[3]["CHECK_STATE"]);
        }

        [Fact]
        public void SalesShiftIsStoredOnceAndATillRegisteredOnceWithItsLatestVersion()
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME) VALUES (9520201, 'S22P', 'area 97')");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPCODE, SHOPNAME) VALUES (9520201, 9520201, '01', 'shop 97')");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_CASHWORKER (CASHWORKER_ID, SERVERPART_ID, CASHWORKER_LOGINNAME, CASHWORKER_NAME) VALUES (9520201, 9520201, 'W97', 'seller 97')");
            var end = new DateTime(2024, 3, 5, 22, 0, 0);
            // SELLWORKER_CODE w97 against login W97 again expects the seller's name to match
            // regardless of case.
            string shift = JsonConvert.SerializeObject(new[] { new PersonsellNew { ENDACCOUNT_CODE = "P97", SERVERPARTCODE = "S22P", SHOPCODE = "01", MACHINECODE = "M97",
                STARTDATE = end.AddHours(-8), ENDDATE = end, SELLWORKER_CODE = "w97", TICKET_COUNT = 3, TOTAL_COUNT = 3, TOTAL_AMOUNT = 30, TOTAL_OFFAMOUNT = 0, CASHPAY = 25,
                BANKPAY = 0, MEMBERPAY = 0, COUPONPAY = 0, MOBILEPAY = 5, INTERNALPAY = 0, OTHERPAY = 0, CONTRIBUTION_AMOUNT = 30, PAYMENT_DETAILS = "ALIPAY:5" } });
            // Uploaded twice with version 1; Assert.Single below requires one stored row.
            Assert.True(DataUploadHelper.UploadPersonSell(_transaction, shift, 1));
            Assert.True(DataUploadHelper.UploadPersonSell(_transaction, shift, 1));
            DataTable sold = _transaction.ExecuteDataTable("SELECT CASHIER_NAME, TOTALSELLAMOUNT FROM HIGHWAY_SELLDATA.T_PERSONSELL WHERE SERVERPARTCODE = 'S22P'");
            Assert.Equal("seller 97", Assert.Single(sold.Rows.Cast<DataRow>())["CASHIER_NAME"]);

            // The same MAC is sent twice. The eighth argument, v1 then v2, is expected in
            // STAFF_NAME of a single usage record, so the second call updates the till rather than
            // adding one.
            Assert.True(DataUploadHelper.UploadMachineInfo(_transaction, "MAC-97", 1, "S22P", "01", "M97", "till", "2030/01/01", "v1", "2024/01/01", ""));
            Assert.True(DataUploadHelper.UploadMachineInfo(_transaction, "MAC-97", 1, "S22P", "01", "M97", "till", "2030/01/01", "v2", "2024/01/01", ""));
            Assert.Equal(1, _transaction.ExecuteDataTable("SELECT 1 FROM HIGHWAY_EXCHANGE.T_MACHINEBASEINFO WHERE MACHINE_MACADDRESS = 'MAC-97'").Rows.Count);
            Assert.Equal("v2", Assert.Single(_transaction.ExecuteDataTable("SELECT STAFF_NAME FROM HIGHWAY_EXCHANGE.T_MACHINEUSEAGERECORD WHERE SERVERPARTCODE = 'S22P'").Rows.Cast<DataRow>())[0]);
        }
    }
}
