// DataTransfer: a till's cashier sales uploaded as JSON are stored once with the shop's and
// cashier's names, and the machine's data version follows the latest upload; closings filed by
// their flag, abnormalities in their area's own table, and the error log's one-minute repeat check.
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
    /// Runs in the shared "Database" collection, so its tests never run in parallel with the other
    /// classes in that collection. Most writes go through the fixture's one transaction, and each
    /// test seeds its own area codes (S19P, S19Q or a random T code) to keep its rows apart.
    /// </summary>
    [Collection("Database")]
    public class DataTransferTests
    {
        /// <summary>
        /// Taken from the collection fixture, so rows seeded here are visible to the code under
        /// test that is handed this transaction.
        /// </summary>
        private readonly Transaction _transaction;

        public DataTransferTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// Serialises a one-item list of cashier sales for area S19P, with the shift starting eight
        /// hours before end. CASHPAY 52 against CASH 50 gives the 2 later expected in
        /// DIFFERENT_PRICE.
        /// </summary>
        private static string Sell(DateTime end)
        {
            return JsonConvert.SerializeObject(new List<Personsell> { new Personsell
            {
                SERVERPARTCODE = "S19P", SHOPCODE = "01", MACHINECODE = "M95", ENDPERSONCODE = "w95",
                STARTDATE = end.AddHours(-8), ENDDATE = end, TICKETCOUNT = 3, TOTALCOUNT = 5, TOTALSELLAMOUNT = 60,
                TOTALOFFAMOUNT = 0, CASH = 50, CREDITCARD = 10, VIPPERSON = 0, COSTBILL = 0, CASHPAY = 52
            } });
        }

        /// <summary>
        /// Orders by SELL_ENDDATE so Rows[0] is the earliest shift; each call re-reads the table,
        /// so counts reflect every upload made so far.
        /// </summary>
        private DataTable Stored()
        {
            return _transaction.ExecuteDataTable("SELECT SHOPNAME, CASHIER_NAME, DIFFERENT_PRICE, TOTALSELLAMOUNT FROM HIGHWAY_SELLDATA.T_PERSONSELL WHERE SERVERPARTCODE = 'S19P' ORDER BY SELL_ENDDATE");
        }

        [Fact]
        public void CashierSalesAreStoredOnceAndVersioned()
        {
            // The area, shop and cashier rows let the upload find the shop name by SHOPCODE '01'
            // and the cashier name by login 'w95'.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME) VALUES (9519001, 'S19P', 'area 95')");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPCODE, SHOPNAME) VALUES (9519001, 9519001, '01', 'shop 95')");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_CASHWORKER (CASHWORKER_ID, SERVERPART_ID, CASHWORKER_LOGINNAME, CASHWORKER_NAME) VALUES (9519001, 9519001, 'w95', 'cashier 95')");
            var day = new DateTime(2024, 3, 5, 18, 0, 0);

            // The same payload goes in twice and both calls must return true. The count of 1 below
            // shows the repeat is accepted without adding a row.
            Assert.True(DataTransfer.UploadPersonSell(_transaction, Sell(day), 0));
            Assert.True(DataTransfer.UploadPersonSell(_transaction, Sell(day), 0));
            DataRow row = Stored().Rows[0];
            Assert.Equal(1, Stored().Rows.Count);
            Assert.Equal("shop 95", row["SHOPNAME"]);
            Assert.Equal("cashier 95", row["CASHIER_NAME"]);
            Assert.Equal(2m, Convert.ToDecimal(row["DIFFERENT_PRICE"]));

            // A shift ending one day later is new, so it is stored beside the first, giving two
            // rows.
            Assert.True(DataTransfer.UploadPersonSell(_transaction, Sell(day.AddDays(1)), 0));
            Assert.Equal(2, Stored().Rows.Count);
            // The machine's version row for T_PERSONSELL must hold the later ENDDATE and stay a
            // single row, so each upload updates it rather than inserting another.
            DataTable version = _transaction.ExecuteDataTable("SELECT DATAVERSION FROM HIGHWAY_EXCHANGE.T_DATAVERSION WHERE SERVERPARTCODE = 'S19P' AND MACHINECODE = 'M95' AND TABLENAME = 'T_PERSONSELL'");
            Assert.Equal(day.AddDays(1), Convert.ToDateTime(version.Rows[0][0]));
            Assert.Equal(1, version.Rows.Count);
        }

        [Fact]
        public void OldModelClosingsAreFiledByFlagOnce()
        {
            // Only the area and shop are seeded; no cashier row is needed for these closings.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME) VALUES (9519101, 'S19Q', 'area 95')");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPCODE, SHOPNAME) VALUES (9519101, 9519101, '01', 'shop 95')");
            var day = new DateTime(2024, 3, 5, 18, 0, 0);
            var closings = new List<EndAccount>();
            // (flag 5, a check, takes its id from the closings' sequence, which other tests' checks may hold already)
            foreach (int flag in new[] { 1, 2 })
                closings.Add(new EndAccount
                {
                    SERVERPARTCODE = "S19Q", SHOPCODE = "01", MACHINECODE = "M95", ENDPERSONCODE = "w95", FLAG = flag,
                    ENDACCOUNT_STARTDATE = day.AddHours(-8), ENDACCOUNT_DATE = day, TICKETCOUNT = 3, TOTALCOUNT = 4, TOTALSELLAMOUNT = 100,
                    TOTALOFFAMOUNT = 0, CASH = 60, CASHPAY = 62, CREDITCARD = 0, TICKETBILL = 0, VIPPERSON = 0, COSTBILL = 0, OTHERPAY = 0,
                    INTERNALPAY = 0, PAYMENT_DETAILS = "ALIPAY:10,WECHATPAY:30"
                });
            // Both closings share codes, times and amounts and differ only in FLAG (1 and 2).
            string json = JsonConvert.SerializeObject(closings);

            // Uploaded twice; each table queried below must still hold exactly one row for S19Q,
            // so repeats are skipped.
            Assert.True(DataTransfer.UploadEndaccount(_transaction, json, 0));
            Assert.True(DataTransfer.UploadEndaccount(_transaction, json, 0));
            // One closing is expected in T_ENDACCOUNT and one in T_ENDACCOUNT_DAILY, one per flag.
            // Its DIFFERENT_PRICE 2 is CASHPAY 62 less CASH 60.
            DataTable closing = _transaction.ExecuteDataTable("SELECT SHOPNAME, DIFFERENT_PRICE FROM HIGHWAY_SELLDATA.T_ENDACCOUNT WHERE SERVERPARTCODE = 'S19Q'");
            Assert.Equal("shop 95", closing.Rows.Cast<DataRow>().Single()["SHOPNAME"]);
            Assert.Equal(2m, Convert.ToDecimal(closing.Rows[0]["DIFFERENT_PRICE"]));
            Assert.Equal(1m, Convert.ToDecimal(_transaction.ExecuteDataTable("SELECT COUNT(*) FROM HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY WHERE SERVERPARTCODE = 'S19Q'").Rows[0][0]));
        }

        [Fact]
        public void AbnormalitiesGetATableOfTheirAreaAndAreStoredOnce()
        {
            // the upload runs on a connection of its own and creates the area's table: both are undone at the end
            string area = "T" + new Random().Next(10000, 99999);
            // The random code is used as SERVERPART_CODE, and the query below shows the upload's
            // table is named T_ABNORMALITY_ plus that code.
            var list = new List<Abnormality> { new Abnormality { ABNORMALITY_ID = 1, ABNORMALITY_CODE = "A1", SERVERPART_CODE = area, SHOPCODE = "01", MACHINECODE = "M1", BUSINESSTYPE = "1", ABNORMALITY_TIME = new DateTime(2024, 3, 5, 10, 0, 0), ABNORMALITY_TYPE = 2, TOTALAMOUNT = 5 } };
            // The upload is given no transaction, so its rows are read back and cleaned up through
            // this separate one.
            var own = new Transaction();
            try
            {
                // Both uploads of the same record must return the success text. The single row
                // read next shows the second was not stored again.
                Assert.Contains("添加成功", DataTransfer.UploadAbnormality("", JsonConvert.SerializeObject(list)));
                Assert.Contains("添加成功", DataTransfer.UploadAbnormality("", JsonConvert.SerializeObject(list)));
                DataTable rows = own.ExecuteDataTable("SELECT TOTALAMOUNT FROM HIGHWAY_EXCHANGE.T_ABNORMALITY_" + area);
                Assert.Equal(5m, Convert.ToDecimal(rows.Rows.Cast<DataRow>().Single()[0]));
            }
            finally
            {
                // Dropping the area's table removes both the table and the row written into it.
                own.ExecuteNonQuery("DROP TABLE IF EXISTS HIGHWAY_EXCHANGE.T_ABNORMALITY_" + area);
                own.Release();
            }
        }

        [Fact]
        public void ErrorLogRowsAreSeenAgainWithinTheMinute()
        {
            // A fresh Guid makes the content unique, so the checks and the count see only rows
            // from this run.
            string content = "sweep " + Guid.NewGuid();
            // The helper and the second Transaction are separate from the fixture, so the log rows
            // are written and removed outside it.
            var helper = new OracleHelper("");
            var own = new Transaction();
            try
            {
                // No matching row exists yet, so the repeat check is false.
                Assert.False(DataTransfer.LogRecordState(helper, 7, content));
                // The final 7 is the value the later checks pass. 20240305180000 is the operate
                // date the count below matches.
                DataTransfer.RecordLogToOracle(helper, "S19P", "01", "M95", 20240305180000m, "T_A,T_B", content, 7);
                // Right after recording, the same value and content count as a repeat within the
                // minute. With 8 they do not, so the check also matches on that value.
                Assert.True(DataTransfer.LogRecordState(helper, 7, content));
                Assert.False(DataTransfer.LogRecordState(helper, 8, content));
                // The single call, which names two comma-separated tables, is expected to leave
                // two rows with this content and date.
                Assert.Equal(2m, Convert.ToDecimal(own.ExecuteDataTable("SELECT COUNT(*) FROM HIGHWAY_STORAGE.T_ERRORLOG WHERE LOG_CONTENT = @c AND OPERATE_DATE = 20240305180000",
                    new Dictionary<string, object> { { "c", content } }).Rows[0][0]));
            }
            finally
            {
                // The delete is committed because the log rows were written outside the fixture
                // transaction and would otherwise remain.
                own.ExecuteNonQuery("DELETE FROM HIGHWAY_STORAGE.T_ERRORLOG WHERE LOG_CONTENT = @c", new Dictionary<string, object> { { "c", content } });
                own.Commit();
                own.Release();
            }
        }
    }
}
