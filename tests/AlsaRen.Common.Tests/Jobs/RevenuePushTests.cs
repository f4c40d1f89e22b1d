// RevenuePush: the valid till accounts of province 3544 of one statistics day, joined with their
// service area's region and their shop's trade and brand, mobile pay worked out.
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// Tests in the Database collection don't run in parallel with each other, and every insert
    /// here goes through the fixture's one Transaction.
    /// </summary>
    [Collection("Database")]
    public class RevenuePushTests
    {
        private readonly Transaction _transaction;

        public RevenuePushTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// Inserts one till account for shop S191 of service area 9191001 with CASHPAY 500 and CASH
        /// 120. Only the id, the province, the VALID flag and the statistics time (given as
        /// YYYY/MM/DD HH24:MI:SS) change between calls.
        /// </summary>
        private void Account(int id, int province, int valid, string day)
        {
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT_TEMP (ENDACCOUNT_TEMP_ID, SERVERPART_ID, SHOPCODE, SHOPNAME, PROVINCE_CODE, VALID, CASHPAY, CASH, STATISTICS_DATE)
                VALUES (@id, 9191001, 'S191', 'shop191', @p, @v, 500, 120, TO_DATE(@d,'YYYY/MM/DD HH24:MI:SS'))",
                new Dictionary<string, object> { { "id", id }, { "p", province }, { "v", valid }, { "d", day } });
        }

        [Fact]
        public void DayAccountsOfTheProvinceAreListedWithMobilePay()
        {
            // The region and shop rows give the join its SPREGIONTYPE_NAME and BRAND_NAME. The
            // shop is matched by service area 9191001 and code S191.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME, SPREGIONTYPE_NAME) VALUES (9191001, 'sp191', 'north')");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPCODE, BUSINESS_TRADENAME, BRAND_NAME) VALUES (9191001, 9191001, 'S191', 'fast food', 'brand191')");
            // This is the one account that fits: province 3544, valid, on 1 May. Each of the next
            // three misses by one thing: midnight of 2 May, VALID 0, province 3400.
            Account(9191001, 3544, 1, "2031/05/01 23:00:00");
            Account(9191002, 3544, 1, "2031/05/02 00:00:00");
            Account(9191003, 3544, 0, "2031/05/01 10:00:00");
            Account(9191004, 3400, 1, "2031/05/01 10:00:00");

            DataTable rows = RevenuePush.GetRevenuePushList(_transaction, "3400", "2031/05/01 10:00");
            DataRow row = Assert.Single(rows.Rows.Cast<DataRow>());
            // 380 is CASHPAY 500 less CASH 120.
            Assert.Equal(380m, row["MOBILEPAYMENT"]);
            Assert.Equal("north", row["SPREGIONTYPE_NAME"]);
            Assert.Equal("brand191", row["BRAND_NAME"]);
        }
    }
}
