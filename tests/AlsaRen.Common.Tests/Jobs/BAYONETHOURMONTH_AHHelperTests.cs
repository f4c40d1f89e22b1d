/*
 * Hourly monthly vehicle counts are inserted straight into T_BAYONETHOURMONTH_AH, then found by
 * service area and hour and read back by id through BAYONETHOURMONTH_AHHelper.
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
    public class BAYONETHOURMONTH_AHHelperTests
    {
        private readonly Transaction _transaction;

        public BAYONETHOURMONTH_AHHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void HourlyMonthFlowIsListedByServerpartAndRead()
        {
            // The random value is both the first row's id and the service area; the second row
            // uses id + 1.
            int id = new Random().Next(9000000, 9900000);
            // Hours 8 and 9 in month 198703, passed as named parameters.
            foreach (var (k, hour) in new[] { (id, 8), (id + 1, 9) })
                _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_SELLDATA.T_BAYONETHOURMONTH_AH (BAYONETHOURMONTH_ID, SERVERPART_ID, STATISTICS_MONTH, STATISTICS_HOUR, VEHICLE_COUNT, OPERATE_DATE) VALUES (@k, @sp, 198703, @h, 40, 19870401080000)",
                    new Dictionary<string, object> { { "k", k }, { "sp", id }, { "h", hour } });

            int total = 0;
            // Filtering on the area and hour 9 leaves only the id + 1 row.
            var found = BAYONETHOURMONTH_AHHelper.GetBAYONETHOURMONTH_AHList(_transaction, ref total, new SearchModel<BAYONETHOURMONTH_AHModel>
            {
                SearchParameter = new BAYONETHOURMONTH_AHModel { SERVERPART_ID = id, STATISTICS_HOUR = 9 }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(id + 1, Assert.Single(found).BAYONETHOURMONTH_ID);
            // The detail by id gives the hour as a short, and the month and operate date as the
            // numbers stored.
            BAYONETHOURMONTH_AHModel detail = BAYONETHOURMONTH_AHHelper.GetBAYONETHOURMONTH_AHDetail(_transaction, id);
            Assert.Equal((short)8, detail.STATISTICS_HOUR);
            Assert.Equal(198703, detail.STATISTICS_MONTH);
            Assert.Equal(19870401080000, detail.OPERATE_DATE);
        }
    }
}
