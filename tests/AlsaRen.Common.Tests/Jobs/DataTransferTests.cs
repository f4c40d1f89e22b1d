// DataTransfer: a till's cashier sales uploaded as JSON are stored once with the shop's and
// cashier's names, and the machine's data version follows the latest upload.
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
    public class DataTransferTests
    {
        private readonly Transaction _transaction;

        public DataTransferTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        private static string Sell(DateTime end)
        {
            return JsonConvert.SerializeObject(new List<Personsell> { new Personsell
            {
                SERVERPARTCODE = "S19P", SHOPCODE = "01", MACHINECODE = "M95", ENDPERSONCODE = "w95",
                STARTDATE = end.AddHours(-8), ENDDATE = end, TICKETCOUNT = 3, TOTALCOUNT = 5, TOTALSELLAMOUNT = 60,
                TOTALOFFAMOUNT = 0, CASH = 50, CREDITCARD = 10, VIPPERSON = 0, COSTBILL = 0, CASHPAY = 52
            } });
        }

        private DataTable Stored()
        {
            return _transaction.ExecuteDataTable("SELECT SHOPNAME, CASHIER_NAME, DIFFERENT_PRICE, TOTALSELLAMOUNT FROM HIGHWAY_SELLDATA.T_PERSONSELL WHERE SERVERPARTCODE = 'S19P' ORDER BY SELL_ENDDATE");
        }

        [Fact]
        public void CashierSalesAreStoredOnceAndVersioned()
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME) VALUES (9519001, 'S19P', 'area 95')");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPCODE, SHOPNAME) VALUES (9519001, 9519001, '01', 'shop 95')");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_CASHWORKER (CASHWORKER_ID, SERVERPART_ID, CASHWORKER_LOGINNAME, CASHWORKER_NAME) VALUES (9519001, 9519001, 'w95', 'cashier 95')");
            var day = new DateTime(2024, 3, 5, 18, 0, 0);

            Assert.True(DataTransfer.UploadPersonSell(_transaction, Sell(day), 0));
            Assert.True(DataTransfer.UploadPersonSell(_transaction, Sell(day), 0));
            DataRow row = Stored().Rows[0];
            Assert.Equal(1, Stored().Rows.Count);
            Assert.Equal("shop 95", row["SHOPNAME"]);
            Assert.Equal("cashier 95", row["CASHIER_NAME"]);
            Assert.Equal(2m, Convert.ToDecimal(row["DIFFERENT_PRICE"]));

            Assert.True(DataTransfer.UploadPersonSell(_transaction, Sell(day.AddDays(1)), 0));
            Assert.Equal(2, Stored().Rows.Count);
            DataTable version = _transaction.ExecuteDataTable("SELECT DATAVERSION FROM HIGHWAY_EXCHANGE.T_DATAVERSION WHERE SERVERPARTCODE = 'S19P' AND MACHINECODE = 'M95' AND TABLENAME = 'T_PERSONSELL'");
            Assert.Equal(day.AddDays(1), Convert.ToDateTime(version.Rows[0][0]));
            Assert.Equal(1, version.Rows.Count);
        }
    }
}
