/*
 * Checks BAYONETSTAYDAILY_AHHelper in two parts. First, vehicle flow rows are saved through
 * SynchroBAYONETDAILY_AH and found by the list filters. Then a stay row is written directly and
 * read back through its list and detail methods. Both parts tie their rows to a random
 * service-area id.
 */
using System;
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BAYONETSTAYDAILY_AHHelperTests
    {
        private readonly Transaction _transaction;

        public BAYONETSTAYDAILY_AHHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void DailyFlowIsSavedAndStayDaysAreRead()
        {
            int sp = new Random().Next(9000000, 9900000);
            var flow = new BAYONETDAILY_AHModel { SERVERPART_ID = sp, INOUT_TYPE = 1, VEHICLE_TYPE = "小型车", VEHICLE_COUNT = 50, STATISTICS_DATE = "1987/03/05" };
            // This row carries the date and INOUT_TYPE 1. The next has type 2 and no date, so the
            // first search below can match only this one.
            Assert.True(BAYONETSTAYDAILY_AHHelper.SynchroBAYONETDAILY_AH(_transaction, flow));
            Assert.True(BAYONETSTAYDAILY_AHHelper.SynchroBAYONETDAILY_AH(_transaction, new BAYONETDAILY_AHModel { SERVERPART_ID = sp, INOUT_TYPE = 2, VEHICLE_TYPE = "小型车", VEHICLE_COUNT = 7 }));

            int total = 0;
            var found = BAYONETSTAYDAILY_AHHelper.GetBAYONETDAILY_AHList(_transaction, ref total, new SearchModel<BAYONETDAILY_AHModel>
            {
                SearchParameter = new BAYONETDAILY_AHModel { SERVERPART_IDS = sp.ToString(), INOUT_TYPES = "1", VEHICLE_TYPES = "小型车", STATISTICS_DATE_Start = "1987/03/05" }, PageIndex = 1, PageSize = 10
            });
            // Only the INOUT_TYPE 1 row matches, and its count of 50 comes back.
            Assert.Equal(50, Assert.Single(found).VEHICLE_COUNT);
            // INOUT_TYPES "9;" names a type neither row has, so the list is empty.
            Assert.Empty(BAYONETSTAYDAILY_AHHelper.GetBAYONETDAILY_AHList(_transaction, ref total, new SearchModel<BAYONETDAILY_AHModel>
            {
                SearchParameter = new BAYONETDAILY_AHModel { SERVERPART_IDS = sp.ToString(), INOUT_TYPES = "9;" }, PageIndex = 1, PageSize = 10
            }));

            // The stay row uses sp as its own id, its daily id and its service-area id, so the
            // detail read by sp finds it.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_SELLDATA.T_BAYONETSTAYDAILY_AH (BAYONETSTAYDAILY_AH_ID, BAYONETSTAYDAILY_ID, SERVERPART_ID, STAY_TIMES, STATISTICS_DATE, OPERATE_DATE) VALUES (@id, @id, @id, 75, 19870305, 19870306010000)",
                new Dictionary<string, object> { { "id", sp } });
            var stay = Assert.Single(BAYONETSTAYDAILY_AHHelper.GetBAYONETSTAYDAILY_AHList(_transaction, ref total, new SearchModel<BAYONETSTAYDAILY_AHModel>
            {
                SearchParameter = new BAYONETSTAYDAILY_AHModel { SERVERPART_ID = sp }, PageIndex = 1, PageSize = 10
            }));
            // The date comes back as the number 19870305, not reformatted.
            Assert.Equal(19870305, stay.STATISTICS_DATE);
            // STAY_TIMES reads back as stored, 75, unlike the owner tables where stays are divided
            // by 60.
            Assert.Equal(75, BAYONETSTAYDAILY_AHHelper.GetBAYONETSTAYDAILY_AHDetail(_transaction, sp).STAY_TIMES);
        }
    }
}
