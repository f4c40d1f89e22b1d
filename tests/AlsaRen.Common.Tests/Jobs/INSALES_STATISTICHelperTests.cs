/*
 * Writes one sales statistic, finds it by check-day range, updates its count and reads it back,
 * all in the shared transaction.
 */
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class INSALES_STATISTICHelperTests
    {
        private readonly Transaction _transaction;

        public INSALES_STATISTICHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// Counts rows for area 9000118 and shop 9000119 between two check days; the area list
        /// "9000118, x" also carries a space and a non-numeric entry, and only the total is
        /// returned.
        /// </summary>
        private int Count(string start, string end)
        {
            int total = 0;
            INSALES_STATISTICHelper.GetINSALES_STATISTICList(_transaction, ref total, new SearchModel<INSALES_STATISTICModel>
            {
                SearchParameter = new INSALES_STATISTICModel { SERVERPART_IDS = "9000118, x", SERVERPARTSHOP_IDS = "9000119", CHECKDATE_Start = start, CHECKDATE_End = end },
                PageIndex = 1, PageSize = 10
            });
            return total;
        }

        [Fact]
        public void StatisticIsWrittenAndFoundByItsCheckDay()
        {
            var model = new INSALES_STATISTICModel { SERVERPART_ID = 9000118, SERVERPARTSHOP_ID = 9000119, RAWMATERIAL_NAME = "rice", SELL_COUNT = 3, CHECKDATE = "2024/05/06 18:30:00" };
            Assert.True(INSALES_STATISTICHelper.SynchroINSALES_STATISTIC(_transaction, model));
            Assert.NotNull(model.INSALES_STATISTIC_ID);

            // A row checked at 18:30 falls inside a range whose start and end are the same day, so
            // the end bound covers that whole day.
            Assert.Equal(1, Count("2024/05/06", "2024/05/06"));
            // Ranges open on one side still filter: starting the day after or ending the day
            // before finds nothing.
            Assert.Equal(0, Count("2024/05/07", null));
            Assert.Equal(0, Count(null, "2024/05/05"));

            model.SELL_COUNT = 5;
            Assert.True(INSALES_STATISTICHelper.SynchroINSALES_STATISTIC(_transaction, model));
            INSALES_STATISTICModel detail = INSALES_STATISTICHelper.GetINSALES_STATISTICDetail(_transaction, model.INSALES_STATISTIC_ID.Value);
            Assert.Equal(5, detail.SELL_COUNT);
            // CHECKDATE reads back in the same yyyy/MM/dd HH:mm:ss form it was written in.
            Assert.Equal("2024/05/06 18:30:00", detail.CHECKDATE);
            Assert.False(INSALES_STATISTICHelper.SynchroINSALES_STATISTIC(_transaction, new INSALES_STATISTICModel { INSALES_STATISTIC_ID = -9000118 }));
        }
    }
}
