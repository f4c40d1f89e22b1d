// BAYONETHelper: vehicle passes added in a batch (statistics day taken from the pass time),
// listed by direction, vehicle type and day, updated by id, and soft-deleted; hourly averages.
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
    public class BAYONETHelperTests
    {
        private readonly Transaction _transaction;

        public BAYONETHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// Lists the first page of up to ten matching passes sorted by BAYONET_ID and returns their
        /// ids, so the array comparisons below depend on that order.
        /// </summary>
        private int?[] Ids(BAYONETModel filter)
        {
            int total = 0;
            return BAYONETHelper.GetBAYONETList(_transaction, ref total, new SearchModel<BAYONETModel> { SearchParameter = filter, PageIndex = 1, PageSize = 10, SortStr = "BAYONET_ID" })
                .Select(b => b.BAYONET_ID).ToArray();
        }

        [Fact]
        public void PassesAreAddedListedAndSoftDeleted()
        {
            // Passes in area 9530001: in and out on 5 March, in on 6 March.
            var passes = new List<BAYONETModel>
            {
                new BAYONETModel { SERVERPART_ID = 9530001, INOUT_TYPE = 1, INOUT_TIME = "20240305123000", VEHICLE_TYPE = "小型车", BAYONET_STATUS = 1 },
                new BAYONETModel { SERVERPART_ID = 9530001, INOUT_TYPE = 2, INOUT_TIME = "20240305133000", VEHICLE_TYPE = "大型车", BAYONET_STATUS = 1 },
                new BAYONETModel { SERVERPART_ID = 9530001, INOUT_TYPE = 1, INOUT_TIME = "20240306080000", VEHICLE_TYPE = "小型车", BAYONET_STATUS = 1 },
            };
            // AddBayonet fills each id; the statistics day is the date part of INOUT_TIME, so
            // "20240305123000" gives "20240305".
            BAYONETHelper.AddBayonet(_transaction, passes);
            Assert.Equal("20240305", BAYONETHelper.GetBAYONETDetail(_transaction, passes[0].BAYONET_ID.Value).STATISTICS_DATE);

            // A dashed one-day range of 5 March returns both 5 March passes in id order.
            Assert.Equal(new[] { passes[0].BAYONET_ID, passes[1].BAYONET_ID },
                Ids(new BAYONETModel { SERVERPART_ID = 9530001, STATISTICS_DATE_Start = "2024-03-05", STATISTICS_DATE_End = "2024-03-05" }));
            // Direction "2" with a vehicle list whose first entry is passes[1]'s type leaves just
            // that pass.
            Assert.Equal(new[] { passes[1].BAYONET_ID }, Ids(new BAYONETModel { SERVERPART_ID = 9530001, INOUT_TYPES = "2", VEHICLE_TYPES = "大型车,中型车" }));

            passes[2].VEHICLE_TYPE = "大型车";
            passes.Add(new BAYONETModel { BAYONET_ID = -9530001, SERVERPART_ID = 9530001 });
            // Re-adding the list updates the passes that already have ids, here the third's
            // vehicle type, while the extra model with unknown id -9530001 adds no row, so the
            // count stays 3.
            BAYONETHelper.AddBayonet(_transaction, passes);
            Assert.Equal(3, Ids(new BAYONETModel { SERVERPART_ID = 9530001 }).Length);
            // Two passes now share passes[1]'s type: passes[1] itself and the updated third.
            Assert.Equal(2, Ids(new BAYONETModel { SERVERPART_ID = 9530001, VEHICLE_TYPES = "大型车" }).Length);

            // Deleting sets BAYONET_STATUS to 0 and keeps the row.
            Assert.True(BAYONETHelper.DeleteBAYONET(_transaction, passes[0].BAYONET_ID));
            Assert.Equal((short)0, BAYONETHelper.GetBAYONETDetail(_transaction, passes[0].BAYONET_ID.Value).BAYONET_STATUS);
            // An unknown id makes the delete return false.
            Assert.False(BAYONETHelper.DeleteBAYONET(_transaction, -9530001));
        }

        [Fact]
        public void SynchroWritesCompactTimesAndRefusesUnknownId()
        {
            // INOUT_TIME arrives with slashes and colons and is stored compact, as
            // "19870305123000".
            var pass = new BAYONETModel { SERVERPART_ID = 9530002, INOUT_TYPE = 1, INOUT_TIME = "1987/03/05 12:30:00", STATISTICS_DATE = "1987/03/05", LICENSE_PLATE = "皖A1" };
            Assert.True(BAYONETHelper.SynchroBAYONET(_transaction, pass));
            Assert.Equal("19870305123000", BAYONETHelper.GetBAYONETDetail(_transaction, pass.BAYONET_ID.Value).INOUT_TIME);
            pass.LICENSE_PLATE = "皖B2";
            Assert.True(BAYONETHelper.SynchroBAYONET(_transaction, pass));
            Assert.Equal("皖B2", BAYONETHelper.GetBAYONETDetail(_transaction, pass.BAYONET_ID.Value).LICENSE_PLATE);
            // An unknown id makes the save return false.
            Assert.False(BAYONETHelper.SynchroBAYONET(_transaction, new BAYONETModel { BAYONET_ID = -9530002 }));
        }

        [Fact]
        public void HourlyAveragesPerDayTypeAndPerServiceArea()
        {
            // Inserts one hourly row in month 198703: type, hour, vehicle count, days counted,
            // direction and area, with the area name built from its id.
            Action<int, int, int, int, int, int> add = (type, hour, count, days, inout, sp) => _transaction.ExecuteNonQuery(
                "INSERT INTO HIGHWAY_SELLDATA.T_BAYONETHOURMONTH_AH (DATA_TYPE, STATISTICS_HOUR, VEHICLE_COUNT, STATISTICS_DAYS, INOUT_TYPE, SERVERPART_ID, SERVERPART_NAME, STATISTICS_MONTH) VALUES (@t, @h, @c, @d, @io, @sp, @n, 198703)",
                new Dictionary<string, object> { { "t", type }, { "h", hour }, { "c", count }, { "d", days }, { "io", inout }, { "sp", sp }, { "n", "区" + sp } });
            // Area 9530003: type 0 hour 8, 620 in and 310 out over 31 days; type 1 hour 9, 80 in
            // over 8 days. Area 9530004: type 2 hour 5, 1000 in one day; type 3 hour 23, 30 over 3
            // days.
            add(0, 8, 620, 31, 1, 9530003);
            add(0, 8, 310, 31, 2, 9530003);
            add(1, 9, 80, 8, 1, 9530003);
            add(2, 5, 1000, 1, 1, 9530004);
            add(3, 23, 30, 3, 1, 9530004);
            // by day type: inbound only, a count per day; types 2 and up are holidays
            var byType = BAYONETHelper.GetTimeIntervalModelList(_transaction, "0", "9530003,9530004", "1987-03", null, null);
            // One series for each of types 0 to 3, in that order; types 2 and 3 carry the same
            // name.
            Assert.Equal(new[] { "工作日", "周末", "节日", "节日" }, byType.Select(l => l.Name).ToArray());
            // Hour 8 on type 0: 620 inbound over 31 days is 20; the 310 outbound is not counted.
            Assert.Equal(20, byType[0].Data[8]);
            // Hour 9 on type 1: 80 over 8 days is 10.
            Assert.Equal(10, byType[1].Data[9]);
            // by service area: both directions summed, type 2 left out
            var byArea = BAYONETHelper.GetTimeIntervalModelList(_transaction, "1", "9530003,9530004", "198703", null, null);
            // The month may also be given as "198703"; both directions at hour 8 give (620 + 310)
            // / 31 = 30.
            Assert.Equal(30, byArea.Single(l => l.Name == "区9530003").Data[8]);
            // Area 9530004 shows only type 3's 30 over 3 days, which is 10; type 2's 1000 does not
            // appear.
            Assert.Equal(new double[] { 10 }, byArea.Single(l => l.Name == "区9530004").Data.Where(v => v != 0));
            // Mode "2" with no month yields an empty list.
            Assert.Empty(BAYONETHelper.GetTimeIntervalModelList(_transaction, "2", "9530003", null, null, null));
        }
    }
}
