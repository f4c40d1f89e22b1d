/*
 * Checks BigDataHelper's Redis-backed live figures and its database writers. Each run uses a fresh
 * random area code, so points from earlier runs cannot leak in. State feedback fields live in the
 * StateFeedBack hash and are removed in the finally block. Revenue points carry their time as HHmm
 * text, so the trend and busy-rank checks run only when the seeded minutes fall on the same day.
 * The last two tests write through the shared transaction: a till state row is upserted, and
 * bayonet vehicle rows are grouped by data type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.Model;
using RedisHelp;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BigDataHelperTests
    {
        private readonly Transaction _transaction;

        public BigDataHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void RevenueAndStateFeedBackAreKeptInRedisAndReadByServerpart()
        {
            var redis = new RedisHelper();
            string sp = "T" + Guid.NewGuid().ToString("N").Substring(0, 8), other = sp + "X";
            // The positional overload and the model overload store the same kind of point, here
            // for two shops of one area.
            Assert.True(BigDataHelper.StoreRenevueDataToRedis(sp, "01", "M1", 10m, 2, 3, "0001", redis));
            Assert.True(BigDataHelper.StoreRenevueDataToRedis(new RevenueTrendModel { ServerpartCode = sp, ServerpartShopCode = "02", MachineCode = "M1", TotalAmount = 5m, TicketCount = 1, TotalCount = 1, TradeDate = "0030" }, redis));
            // A second area, whose 99 must not reach the first area's chart.
            Assert.True(BigDataHelper.StoreRenevueDataToRedis(other, "01", "M1", 99m, 9, 9, "0010", redis));
            // The trend is only checked from half past midnight on, the time written as 0030
            // above.
            if (DateTime.Now.TimeOfDay.TotalHours >= 0.5)
            {
                var first = BigDataHelper.GetRevenueTrendChart(new List<string> { sp }, redis)[0];
                // The first chart point is at 0030 and adds both shops: 10 + 5 amount and 2 + 1
                // tickets.
                Assert.Equal("0030", first.TradeDate);
                Assert.Equal(15m, first.TotalAmount);
                Assert.Equal(3m, first.TicketCount);
            }

            string key = "StateFeedBack";
            try
            {
                Assert.True(BigDataHelper.StoreStateFeedBackToRedis(new StateFeedBackModel { Serverpart_Code = sp, ServerpartShop_Code = "01", MachineCode = "M1", Connect_Date = new DateTime(2024, 3, 5) }, redis));
                Assert.True(BigDataHelper.StoreStateFeedBackToRedis(new StateFeedBackModel { Serverpart_Code = sp, ServerpartShop_Code = "01", MachineCode = "M2", Connect_Date = new DateTime(2024, 3, 7) }, redis));
                // the newest state of a machine replaces the one before
                Assert.True(BigDataHelper.StoreStateFeedBackToRedis(new StateFeedBackModel { Serverpart_Code = sp, ServerpartShop_Code = "01", MachineCode = "M1", Connect_Date = new DateTime(2024, 3, 6) }, redis));

                // M1 was stored twice and M2 once, yet the shop has only two entries.
                Assert.Equal(2, BigDataHelper.GetMachineStateFeedBack(redis, sp, "01", null).Count);
                var m1 = Assert.Single(BigDataHelper.GetMachineStateFeedBack(redis, sp, "01", "M1"));
                Assert.Equal(new DateTime(2024, 3, 6), m1.Connect_Date);
                // M1, dated at the range start, is included, while M2, dated exactly at the range
                // end, is not.
                var inRange = BigDataHelper.GetStateFeedBackList(redis, new List<string> { sp }, new DateTime(2024, 3, 6), new DateTime(2024, 3, 7));
                Assert.Equal("M1", Assert.Single(inRange).MachineCode);
            }
            finally
            {
                // Each field name is the area code, shop code and machine code joined without
                // separators.
                redis.HashDelete(key, sp + "01M1");
                redis.HashDelete(key, sp + "01M2");
            }
        }

        [Fact]
        public void BusyRankKeepsEachTillsLatestTradeOfTheLastHour()
        {
            var now = DateTime.Now;
            if (now.TimeOfDay.TotalHours < 2.5 || now.TimeOfDay.TotalHours > 23) return; // the window is compared as HHmm within one day
            var redis = new RedisHelper();
            string sp = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The same till traded 40 minutes and 5 minutes ago, while shop 02 last traded two
            // hours ago.
            Assert.True(BigDataHelper.StoreRenevueDataToRedis(sp, "01", "M1", 10m, 2, 3, now.AddMinutes(-40).ToString("HHmm"), redis));
            Assert.True(BigDataHelper.StoreRenevueDataToRedis(sp, "01", "M1", 7m, 1, 1, now.AddMinutes(-5).ToString("HHmm"), redis));
            Assert.True(BigDataHelper.StoreRenevueDataToRedis(sp, "02", "M1", 99m, 9, 9, now.AddHours(-2).ToString("HHmm"), redis));

            // Only shop 01's till is ranked, with its latest trade's 7 rather than the sum of 17.
            var rank = Assert.Single(BigDataHelper.GetCurBusyRank(new List<string> { sp }, redis));
            Assert.Equal(7m, rank.TotalAmount);
        }

        [Fact]
        public void StateFeedBackIsInsertedOnceThenUpdated()
        {
            // A numeric random area code limits the select below to this run's row.
            string sp = new Random().Next(9000000, 9999999).ToString();
            var state = new StateFeedBackModel { Serverpart_Code = sp, ServerpartShop_Code = "01", MachineCode = "M1", Machine_MacAddress = "AA", Connect_Date = new DateTime(2024, 3, 5, 8, 0, 0), Current_SellAmount = 12.5m, Connect_IP = "127.0.0.1" };
            BigDataHelper.ModifyStateFeedBack(_transaction, state);
            state.Current_SellAmount = 20m;
            // The second call updates the existing row, so there is one row with the new amount
            // and an unchanged connect time.
            BigDataHelper.ModifyStateFeedBack(_transaction, state);
            var dt = _transaction.ExecuteDataTable("SELECT CURRENT_SELLAMOUNT, CONNECT_DATE FROM HIGHWAY_EXCHANGE.T_STATEFEEDBACK WHERE SERVERPARTCODE = @sp",
                new Dictionary<string, object> { { "sp", sp } });
            Assert.Equal(1, dt.Rows.Count);
            Assert.Equal(20m, Convert.ToDecimal(dt.Rows[0][0]));
            Assert.Equal(new DateTime(2024, 3, 5, 8, 0, 0), Convert.ToDateTime(dt.Rows[0][1]));
        }

        [Fact]
        public void BayonetVehicleAnalysisSplitsRankedRowsByType()
        {
            int id = new Random().Next(9000000, 9999999);
            // An area flow of 200 with 50 minimum vehicles gives the 25 rate asserted below: 50 /
            // 200 × 100.
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_DASHBOARD.T_BAYONETANALYSIS (BAYONETANALYSIS_ID, SERVERPART_ID, SERVERPART_NAME, SERVERPART_FLOW, MINVEHICLE_COUNT) VALUES (@id, @id, 'sp', '200', 50)",
                new Dictionary<string, object> { { "id", id } });
            // Rows as (data type, rank, name, count); data types 0, 1 and 2 feed ProvinceVehicle,
            // MainCityMinVehicle and IncreaseVehicle.
            var rows = new[] { (0, 1, "皖", 30), (0, 3, "苏", 10), (1, 1, "合肥", 20), (2, 1, "浙", 5), (2, 2, "沪", 0) };
            int n = 0;
            foreach (var (type, rank, name, count) in rows)
                _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_DASHBOARD.T_BAYONETOAANALYSIS (BAYONETOAANALYSIS_ID, SERVERPART_ID, DATA_TYPE, RANK_NUM, PROVINCE_NAME, LICENSE_PLATE, VEHICLE_COUNT) VALUES (@k, @id, @t, @r, @n, @n, @c)",
                    new Dictionary<string, object> { { "k", id * 10L + n++ }, { "id", id }, { "t", type }, { "r", rank }, { "n", name }, { "c", count } });

            // The id list carries a non-numeric entry that does not stop the query; with 2 passed,
            // only the rank-1 row of each type comes back.
            var model = Assert.Single(BigDataHelper.GetBayonetVehicleAnalysis(_transaction, id + ",x", 2));
            Assert.Equal(25m, model.MINVEHICLE_Rate);
            Assert.Equal("皖", Assert.Single(model.ProvinceVehicle).label);
            Assert.Equal("合肥", Assert.Single(model.MainCityMinVehicle).label);
            Assert.Equal("浙", Assert.Single(model.IncreaseVehicle).label);
        }
    }
}
