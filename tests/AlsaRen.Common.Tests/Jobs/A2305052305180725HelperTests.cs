/*
 * Checks the daily and monthly bayonet analyses against rows inserted in the shared transaction:
 * three bayonet counts over two days, plus a section-flow row for a third day, all under a random
 * service-area id. Both helper methods then read these rows back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class A2305052305180725HelperTests
    {
        private readonly Transaction _transaction;

        public A2305052305180725HelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void BayonetFlowIsSummedByDayAndAveragedByMonth()
        {
            // A random id in 9000000–9899999 keeps these rows apart from others in the tables. Row
            // keys are sp × 10 plus a counter, so 9123456 gives keys 91234560 to 91234562.
            int sp = new Random().Next(9000000, 9900000);
            var rows = new[] { (19870301, "大型车", 10), (19870301, "小型车", 20), (19870302, "小型车", 31) };
            int n = 0;
            foreach (var (day, type, count) in rows)
                _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_SELLDATA.T_BAYONETDAILY_AH (BAYONETDAILY_AH_ID, SERVERPART_ID, SERVERPART_NAME, SERVERPART_REGION, STATISTICS_DATE, VEHICLE_TYPE, INOUT_TYPE, VEHICLE_COUNT) VALUES (@k, @sp, 'sp', 'N', @d, @t, 1, @c)",
                    new Dictionary<string, object> { { "k", sp * 10L + n++ }, { "sp", sp }, { "d", day }, { "t", type }, { "c", count } });
            // a day with section flow but no bayonet counts still shows, with zeros
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_SELLDATA.T_SECTIONFLOW (SECTIONFLOW_ID, SERVERPART_ID, SERVERPART_NAME, SERVERPART_REGION, STATISTICS_DATE) VALUES (@sp, @sp, 'sp', 'N', 19870303)",
                new Dictionary<string, object> { { "sp", sp } });

            int total = 0;
            // Dates go in as slash-separated strings, while the rows store yyyyMMdd integers such
            // as 19870301. The day list comes back with dash dates, sorted by STATISTICS_DATE.
            List<A2305052305180725Model> daily = A2305052305180725Helper.GetDailyBayonetAnalysis(_transaction, ref total, 1, 10, "STATISTICS_DATE",
                sp.ToString(), "N", null, null, "1987/03/01", "1987/03/31");
            Assert.Equal(new[] { "1987-03-01", "1987-03-02", "1987-03-03" }, daily.Select(d => d.STATISTICS_DATE));
            // 30 is that day's 10 + 20 over both vehicle types.
            Assert.Equal(30m, daily[0].VEHICLE_COUNT);
            Assert.Equal(10m, daily[0].VEHICLE_COUNT_DXC);
            Assert.Equal(0m, daily[2].VEHICLE_COUNT);

            // The monthly figures of 30 and 25 are not the 61 summed over the three rows, because
            // the month is averaged, not totalled.
            var monthly = A2305052305180725Helper.A2305052305180725(_transaction, ref total, null, null, "", sp.ToString(), null, "1", null, "1987/03/01", "1987/03/31");
            var month = Assert.Single(monthly);
            Assert.Equal("1987-03", month.STATISTICS_DATE);
            Assert.Equal(30m, month.VEHICLE_COUNT);
            Assert.Equal(25m, month.VEHICLE_COUNT_XXC);
        }
    }
}
