/*
 * Seeds shops, daily revenue and till feedback through the shared transaction, then checks
 * RevenueHelper's business date span, today's till totals and period comparisons. The Shops helper
 * creates two shops per area, so each test keys its rows by its own area id. Comparison figures
 * are worked by hand as (current - base) / base × 100.
 */
using System;
using System.Data;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class RevenueHelperTests
    {
        private readonly Transaction _transaction;

        public RevenueHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// For area a, adds shops a*100+1 (tea, S1, trade 1) and a*100+2 (cake, S2, trade 2) under
        /// code 'SP' || a. For 9190001 these are 919000101 and 919000102 under SP9190001.
        /// </summary>
        private void Shops(int area)
        {
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME, SHOPCODE, SHOPNAME, SHOPTRADE)
                SELECT @a * 100 + 1, @a, 'SP' || @a, 'area190', 'S1', 'tea', '1' FROM DUAL UNION ALL SELECT @a * 100 + 2, @a, 'SP' || @a, 'area190', 'S2', 'cake', '2' FROM DUAL",
                new System.Collections.Generic.Dictionary<string, object> { { "a", area } });
        }

        [Fact]
        public void BusinessPeriodSpansTheClosedDaysOfTheChosenShops()
        {
            Shops(9190001);
            // Shop 101 has days 20240301 and 20240310 at state 1 and 20240201 at state 0. Shop 102
            // has 20240101 at state 1.
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_DASHBOARD.T_REVENUEDAILY (REVENUEDAILY_ID, SERVERPART_ID, SERVERPARTSHOP_ID, SHOPTRADE, STATISTICS_DATE, REVENUEDAILY_STATE)
                SELECT 9190001, 9190001, 919000101, '1', 20240301, 1 FROM DUAL UNION ALL SELECT 9190002, 9190001, 919000101, '1', 20240310, 1 FROM DUAL UNION ALL
                SELECT 9190003, 9190001, 919000101, '1', 20240201, 0 FROM DUAL UNION ALL SELECT 9190004, 9190001, 919000102, '2', 20240101, 1 FROM DUAL");

            // The span runs from the earliest to the latest state-1 day of the chosen shop, so the
            // state-0 day is ignored. With no shop, the earliest day across the area is
            // 2024/01/01. An unknown shop gives a null label.
            var shop = RevenueHelper.GetBusinessStartDate(_transaction, "9190001", "919000101");
            Assert.Equal("2024/03/01", shop.label);
            Assert.Equal("2024/03/10", shop.value);
            Assert.Equal("2024/01/01", RevenueHelper.GetBusinessStartDate(_transaction, "9190001", null).label);
            Assert.Null(RevenueHelper.GetBusinessStartDate(_transaction, "9190001", "919000109").label);
        }

        [Fact]
        public void TodaysTillFeedbackIsSummedPerShop()
        {
            Shops(9190002);
            // Machines M1 and M2 report today and M3 reports yesterday. Only today's rows may be
            // summed.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_STORAGE.T_STATEFEEDBACK (SERVERPARTCODE, SHOPCODE, MACHINECODE, CURRENT_SELLAMOUNT, CURRENT_TICKETCOUNT, CONNECT_DATE)
                SELECT 'SP9190002', 'S1', 'M1', 100.5, 3, SYSDATE FROM DUAL UNION ALL SELECT 'SP9190002', 'S1', 'M2', 50, 2, SYSDATE FROM DUAL UNION ALL
                SELECT 'SP9190002', 'S1', 'M3', 999, 9, SYSDATE - 1 FROM DUAL");
            // The single row sums 100.5 + 50 = 150.5 and 3 + 2 = 5 tickets, and joins area code
            // and shop code into SP9190002S1.
            DataRow row = Assert.Single(RevenueHelper.GetCurShopRevenueData(_transaction, "9190002", "919000201").Rows.Cast<DataRow>());
            Assert.Equal(150.5m, row["TOTALPRICE"].TryParseToDecimal());
            Assert.Equal(5, row["TICKETCOUNT"].TryParseToInt());
            Assert.Equal("SP9190002S1", row["SERVERPARTSHOPCODE"].ToString());
        }

        [Fact]
        public void ChangeOnLastMonthAndLastYearIsAPercentOfTheBase()
        {
            Shops(9190003);
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME, SPREGIONTYPE_ID, SPREGIONTYPE_NAME) VALUES (9190003, 'SP9190003', 'area190', 5, 'reg')");
            // The current month has 100 from shop 301 and 70 from shop 302. The month before has
            // 80, and the same month a year earlier has 50.
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_DASHBOARD.T_REVENUEDAILY (REVENUEDAILY_ID, SERVERPART_ID, SERVERPARTSHOP_ID, SHOPTRADE, BUSINESS_TYPE, STATISTICS_DATE, REVENUEDAILY_STATE, REVENUE_AMOUNT, TICKET_COUNT, TOTAL_COUNT)
                SELECT 9190011, 9190003, '919000301', 1, 1000, 20240301, 1, 100, 3, 5 FROM DUAL UNION ALL SELECT 9190012, 9190003, '919000302', 2, 1000, 20240302, 1, 70, 2, 2 FROM DUAL UNION ALL
                SELECT 9190013, 9190003, '919000301', 1, 1000, 20240201, 1, 80, 2, 4 FROM DUAL UNION ALL SELECT 9190014, 9190003, '919000302', 2, 1000, 20230301, 1, 50, 1, 1 FROM DUAL");

            // Current is 100 + 70 = 170. On last month the change is (170 - 80) / 80 × 100 =
            // 112.5, and on last year it is (170 - 50) / 50 × 100 = 240.
            var total = RevenueHelper.GetRevenueYOYQOQ(_transaction, "9190003", "2024-03-01", "2024-03-31")[0].node;
            Assert.Equal(170m, total.CASHPAY_CURR);
            Assert.Equal(112.5m, total.MOM_YEARASHPAY_MONTH);
            Assert.Equal(240m, total.MOM_YEARASHPAY_YEAR);
            // A valid business project gives shop 301 the merchant name tenant190 in the
            // comparison tree.
            _transaction.ExecuteNonQuery(@"INSERT INTO CONTRACT_STORAGE.T_BUSINESSPROJECT (BUSINESSPROJECT_ID, SERVERPARTSHOP_ID, MERCHANTS_ID, MERCHANTS_NAME, PROJECT_VALID, PROJECT_STARTDATE)
                VALUES (9190003, '919000301', 9190003, 'tenant190', 1, TO_DATE('2024/01/01','YYYY/MM/DD'))");
            var qoq = RevenueHelper.GetRevenueQOQ(_transaction, "9190003", "2024-03-01", "2024-03-31", "2024-02-01", "2024-02-29");
            Assert.Equal(112.5m, qoq[0].node.MOMTOTAL);
            // Flattens the nested result depth-first, so the merchant can be found at any level.
            System.Collections.Generic.IEnumerable<AlsaRen.Common.Model.RevenueQOQModel> Nodes(System.Collections.Generic.IEnumerable<AlsaRen.Common.Model.NestingModel<AlsaRen.Common.Model.RevenueQOQModel>> level) =>
                level == null ? Enumerable.Empty<AlsaRen.Common.Model.RevenueQOQModel>() : level.SelectMany(n => new[] { n.node }.Concat(Nodes(n.children)));
            Assert.Contains(Nodes(qoq), n => n.MERCHANTS_NAME == "tenant190");
            // Tickets are 3 + 2 = 5, and the average amount is 170 / 5 = 34.
            var customers = RevenueHelper.GetTransactionCustomer(_transaction, "9190003", "2024-03-01", "2024-03-31")[0].node;
            Assert.Equal(5m, customers.TicketCount);
            Assert.Equal(34m, customers.AverageAmount);
        }
    }
}
