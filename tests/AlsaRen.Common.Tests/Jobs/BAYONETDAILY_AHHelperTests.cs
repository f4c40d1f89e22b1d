/*
 * Daily toll-station vehicle counts saved through BAYONETDAILY_AHHelper are listed by comma lists
 * of service areas, directions and vehicle types, by a start date, and by a keyword on the name.
 */
using System;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BAYONETDAILY_AHHelperTests
    {
        private readonly Transaction _transaction;

        public BAYONETDAILY_AHHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void DailyFlowIsSavedAndFilteredByListsAndKeyword()
        {
            // A random area id makes it unlikely that rows from earlier runs match the filters.
            int sp = new Random().Next(9000000, 9900000);
            // The name holds "[", "]" and "*" so that the keyword search below can test them.
            var flow = new BAYONETDAILY_AHModel { SERVERPART_ID = sp, SERVERPART_NAME = "[北]区*", INOUT_TYPE = 1, VEHICLE_TYPE = "小型车", VEHICLE_COUNT = 120, STATISTICS_DATE = "1987/03/05" };
            Assert.True(BAYONETDAILY_AHHelper.SynchroBAYONETDAILY_AH(_transaction, flow));
            Assert.NotNull(flow.BAYONETDAILY_ID);
            Assert.True(BAYONETDAILY_AHHelper.SynchroBAYONETDAILY_AH(_transaction, new BAYONETDAILY_AHModel { SERVERPART_ID = sp, SERVERPART_NAME = "北区", INOUT_TYPE = 2, VEHICLE_TYPE = "大型车", VEHICLE_COUNT = 5, STATISTICS_DATE = "1987/03/05" }));

            int total = 0;
            Func<BAYONETDAILY_AHModel, KeyWord, System.Collections.Generic.List<BAYONETDAILY_AHModel>> find = (p, k) =>
                BAYONETDAILY_AHHelper.GetBAYONETDAILY_AHList(_transaction, ref total, new SearchModel<BAYONETDAILY_AHModel> { SearchParameter = p, keyWord = k, PageIndex = 1, PageSize = 10 });
            // "abc" in the area list is skipped; the direction list "1,3" and the vehicle list
            // match the first row but not the second, whose direction is 2.
            var found = find(new BAYONETDAILY_AHModel { SERVERPART_IDS = sp + ",abc", INOUT_TYPES = "1,3", VEHICLE_TYPES = "小型车,中型车", STATISTICS_DATE_Start = "1987/03/01" }, null);
            Assert.Equal(120, Assert.Single(found).VEHICLE_COUNT);
            // The date given as "1987/03/05" reads back compact, as "19870305000000".
            Assert.Equal("19870305000000", found[0].STATISTICS_DATE);
            // keyword wildcards are taken literally
            Assert.Single(find(new BAYONETDAILY_AHModel { SERVERPART_IDS = sp.ToString() }, new KeyWord { Key = "SERVERPART_NAME", Value = "[北]区*" }));
            // A list with no usable id returns nothing, not every row.
            Assert.Empty(find(new BAYONETDAILY_AHModel { SERVERPART_IDS = "x" }, null));
        }
    }
}
