// DataUploadHelper: a till's closings uploaded as JSON are stored once, with the cash overage
// added to sales, the settling days added to the statistics date and the cashier's name.
using System;
using System.Collections.Generic;
using System.Data;
using AlsaRen.Common.Model.Transfer;
using Newtonsoft.Json;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class DataUploadHelperTests
    {
        private readonly Transaction _transaction;

        public DataUploadHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void ClosingIsStoredOnceWithItsDerivedAmounts()
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME) VALUES (9520001, 'S20P', 'area 95')");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPCODE, SHOPNAME, SETTLINGACCOUNTS) VALUES (9520001, 9520001, '01', 'shop 95', 1)");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_CASHWORKER (CASHWORKER_ID, SERVERPART_ID, CASHWORKER_LOGINNAME, CASHWORKER_NAME) VALUES (9520001, 9520001, 'W95', 'cashier 95')");
            var end = new DateTime(2024, 3, 5, 22, 0, 0);
            string json = JsonConvert.SerializeObject(new List<EndAccount> { new EndAccount
            {
                SERVERPARTCODE = "S20P", SHOPCODE = "01", MACHINECODE = "M95", ENDPERSONCODE = "w95", FLAG = 1,
                ENDACCOUNT_STARTDATE = end.AddHours(-12), ENDACCOUNT_DATE = end, TICKETCOUNT = 10, TOTALCOUNT = 12,
                TOTALSELLAMOUNT = 1000, TOTALOFFAMOUNT = 0, CASH = 300, CASHPAY = 350, CREDITCARD = 0, TICKETBILL = 700,
                VIPPERSON = 0, COSTBILL = 0, OTHERPAY = 0
            } });

            Assert.True(DataUploadHelper.UploadEndaccount(_transaction, json, 0));
            Assert.True(DataUploadHelper.UploadEndaccount(_transaction, json, 0));
            DataTable rows = _transaction.ExecuteDataTable("SELECT CASHPAY, DIFFERENT_PRICE, TREATMENT_MARK, WORKER_NAME, STATISTICS_DATE, SHOPNAME FROM HIGHWAY_SELLDATA.T_ENDACCOUNT WHERE SERVERPARTCODE = 'S20P' AND MACHINECODE = 'M95'");
            Assert.Equal(1, rows.Rows.Count);
            DataRow row = rows.Rows[0];
            Assert.Equal(1050m, Convert.ToDecimal(row["CASHPAY"]));
            Assert.Equal(50m, Convert.ToDecimal(row["DIFFERENT_PRICE"]));
            Assert.Equal(1m, Convert.ToDecimal(row["TREATMENT_MARK"]));
            Assert.Equal("cashier 95", row["WORKER_NAME"]);
            Assert.Equal(end.AddDays(1), Convert.ToDateTime(row["STATISTICS_DATE"]));
        }
    }
}
