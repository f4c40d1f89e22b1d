/*
 * Checks the weather helper against the shared test database. Three rows are saved, and a list
 * query filtered by an area list and a one-day range picks out one of them. An update changes
 * another row, a delete only sets WEATHER_STATE to 0, and the certificate callback rejects a name
 * mismatch.
 */
using System;
using System.Net.Security;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class WEATHERHelperTests
    {
        private readonly Transaction _transaction;

        public WEATHERHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void WeatherIsFilteredByAreaListAndDayAndSoftDeleted()
        {
            // Each of the other two rows differs from today in one field: tomorrow by date and
            // elsewhere by area.
            var today = new WEATHERModel { SERVERPART_ID = 9210001, STATISTICS_DATE = "2024/03/05", CUR_WEATHER = "sunny", WEATHER_STATE = 1 };
            var tomorrow = new WEATHERModel { SERVERPART_ID = 9210001, STATISTICS_DATE = "2024/03/06", CUR_WEATHER = "rain", WEATHER_STATE = 1 };
            var elsewhere = new WEATHERModel { SERVERPART_ID = 9210002, STATISTICS_DATE = "2024/03/05", CUR_WEATHER = "snow", WEATHER_STATE = 1 };
            foreach (var w in new[] { today, tomorrow, elsewhere })
                Assert.True(WEATHERHelper.SynchroWEATHER(_transaction, w));

            // The 'x' in the area list is not an id and must not break the filter. A range whose
            // start and end fall on the same day keeps only that day's row.
            WEATHERModel row = Assert.Single(WEATHERHelper.GetWEATHERList(_transaction, new SearchModel<WEATHERModel>
            {
                SearchParameter = new WEATHERModel { SERVERPART_IDS = "9210001,x", STATISTICS_DATE_Start = "2024/03/05", STATISTICS_DATE_End = "2024/03/05" },
                PageIndex = 1, PageSize = 10
            }));
            Assert.Equal("sunny", row.CUR_WEATHER);
            // The date comes back as text in a format the test does not fix, so it is parsed
            // before it is compared.
            Assert.Equal(new DateTime(2024, 3, 5), DateTime.Parse(row.STATISTICS_DATE));

            tomorrow.CUR_WEATHER = "fog";
            Assert.True(WEATHERHelper.SynchroWEATHER(_transaction, tomorrow));
            Assert.Equal("fog", WEATHERHelper.GetWEATHERDetail(_transaction, tomorrow.WEATHER_ID.Value).CUR_WEATHER);
            // DeleteWEATHER leaves the row readable and sets its WEATHER_STATE to 0.
            Assert.True(WEATHERHelper.DeleteWEATHER(_transaction, today.WEATHER_ID));
            Assert.Equal((short)0, WEATHERHelper.GetWEATHERDetail(_transaction, today.WEATHER_ID.Value).WEATHER_STATE);
            // CheckValidationResult has the shape of a certificate validation callback, and it
            // returns false when the certificate's name does not match.
            Assert.False(WEATHERHelper.CheckValidationResult(null, null, null, SslPolicyErrors.RemoteCertificateNameMismatch));
        }
    }
}
