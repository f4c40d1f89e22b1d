// Revenue: a merchant's revenue summary over its shops and days (valid day-end accounts, the
// bank statement amounts joined to them, and bank receipts less fees), its statement list, and an
// area's revenue this week against the week before.
using System.Data;
using System.Linq;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class RevenueTests
    {
        private readonly Transaction _transaction;

        public RevenueTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void MerchantRevenueSumsValidAccountsOfItsShopsAndDays()
        {
            // Five day-end accounts of service area S18P. 9518001 and 9518002 count for shops 01
            // and 02. 9518003 has VALID 0, 9518004 falls on 6 March after the range, and 9518005
            // belongs to shop 03, which isn't asked for. 9518002's NULL OTHERPAY doesn't keep its
            // revenue out of the total.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT (ENDACCOUNT_ID, PROVINCE_CODE, SERVERPART_CODE, SERVERPARTSHOP_CODE, ENDACCOUNT_DATE, VALID, REVENUE_AMOUNT, TICKETBILL, OTHERPAY) VALUES
                (9518001, 951800, 'S18P', '01', TO_DATE('2024/03/05 22:00:00','YYYY/MM/DD HH24:MI:SS'), 1, 100, 40, 5),
                (9518002, 951800, 'S18P', '02', TO_DATE('2024/03/04 22:00:00','YYYY/MM/DD HH24:MI:SS'), 1, 50, 10, NULL),
                (9518003, 951800, 'S18P', '01', TO_DATE('2024/03/05 23:00:00','YYYY/MM/DD HH24:MI:SS'), 0, 70, 0, 0),
                (9518004, 951800, 'S18P', '01', TO_DATE('2024/03/06 01:00:00','YYYY/MM/DD HH24:MI:SS'), 1, 30, 0, 0),
                (9518005, 951800, 'S18P', '03', TO_DATE('2024/03/05 10:00:00','YYYY/MM/DD HH24:MI:SS'), 1, 90, 0, 0)");
            // Joins a statement amount of 42 to account 9518001 only.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_SELLDATA.T_REVENUE_ENDACCOUNT (REVENUE_ENDACCOUNT_ID, ENDACCOUNT_ID, TICKET_AMOUNT, PROVINCE_CODE) VALUES (9518001, 9518001, 42, 951800)");
            // Bank receipts by shop and day. The third row has VALID 0 and stays out of the
            // received amount.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_SELLDATA.T_REVENUE_NATURALDAY (TICKET_AMOUNT, TAXFEE_AMOUNT, VALID, SERVERPART_CODE, SERVERPARTSHOP_CODE, ORDER_DATE) VALUES
                (42, 2, 1, 'S18P', '01', TO_DATE('2024/03/05 12:00:00','YYYY/MM/DD HH24:MI:SS')), (10, 1, 1, 'S18P', '02', TO_DATE('2024/03/04 12:00:00','YYYY/MM/DD HH24:MI:SS')),
                (99, 0, 0, 'S18P', '01', TO_DATE('2024/03/05 12:00:00','YYYY/MM/DD HH24:MI:SS'))");

            // Shops are named by the service area code and the shop code run together, S18P plus
            // 01 and 02. The range covers 4 and 5 March inclusive, and the result is JSON carrying
            // Result_Code and Result_Data.
            JObject summary = JObject.Parse(Revenue.GetYestodayMerchantRevenue(_transaction, "S18P01,S18P02", "2024/03/04", "2024/03/05"));
            Assert.Equal("100", (string)summary["Result_Code"]);
            // 150 is 100 from 9518001 plus 50 from 9518002. 42 is the one joined statement amount,
            // and 49 is (42 − 2) + (10 − 1).
            Assert.Equal(150m, (decimal)summary["Result_Data"]["TotalAmount"]);
            Assert.Equal(42m, (decimal)summary["Result_Data"]["MobilePayment"]);
            Assert.Equal(49m, (decimal)summary["Result_Data"]["BankReceivedAmount"]);

            // Shop 01 on 5 March alone yields a single row.
            DataTable list = Revenue.GetMerchantRevenueList(_transaction, "S18P01", "2024/03/05", "2024/03/05");
            Assert.Equal(3m, System.Convert.ToDecimal(list.Rows.Cast<DataRow>().Single()["CONTRASTPRICE"]));
        }

        [Fact]
        public void WeekTrendSetsThisWeeksValidRevenueAgainstTheWeekBefore()
        {
            // Registers service area 9518101 under province 951810 so the trend query can find it.
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, PROVINCE_CODE, STATISTIC_TYPE, STATISTICS_TYPE) VALUES (9518101, 'S41P', 951810, 1000, 1000)");
            // With 5 March as the reference day, 9518101 and 9518102 (28 Feb at midnight) fall in
            // this week. 9518103, an hour earlier, falls in the week before, and 9518104 has VALID
            // 0.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT (ENDACCOUNT_ID, PROVINCE_CODE, SERVERPART_ID, SERVERPART_CODE, ENDACCOUNT_DATE, VALID, REVENUE_AMOUNT, TICKETCOUNT) VALUES
                (9518101, 951810, 9518101, 'S41P', TO_DATE('2024/03/05 22:00:00','YYYY/MM/DD HH24:MI:SS'), 1, 100, 4),
                (9518102, 951810, 9518101, 'S41P', TO_DATE('2024/02/28 00:00:00','YYYY/MM/DD HH24:MI:SS'), 1, 60, 3),
                (9518103, 951810, 9518101, 'S41P', TO_DATE('2024/02/27 23:00:00','YYYY/MM/DD HH24:MI:SS'), 1, 30, 2),
                (9518104, 951810, 9518101, 'S41P', TO_DATE('2024/03/05 10:00:00','YYYY/MM/DD HH24:MI:SS'), 0, 70, 1)");

            DataTable trend = Revenue.GetRevenueTrends(_transaction, 9518101, "Week", "1010", new System.DateTime(2024, 3, 5), "951810");
            // 7 tickets is 4 + 3 and 160 is 100 + 60. 160 / 7 = 22.857, rounded to 22.86.
            Assert.Equal(new object[] { 7m, 160m, 22.86m }, new[] { trend.Rows[0]["TICKETCOUNT"], trend.Rows[0]["TOTALSELLAMOUNT"], trend.Rows[0]["AVERAGE_AOMOUNT"] });
            // The previous week's figures sit on the second row: 9518103 alone, with 2 tickets and
            // 30.
            Assert.Equal(new object[] { 2m, 30m }, new[] { trend.Rows[1]["LASTTICKETCOUNT"], trend.Rows[1]["LASTTOTALSELLAMOUNT"] });
        }
    }
}
