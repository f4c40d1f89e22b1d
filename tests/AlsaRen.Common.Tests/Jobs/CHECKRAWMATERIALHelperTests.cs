/*
 * Saves one raw-material check for area 9000082, counts it through several date ranges, then
 * changes its checker and reads it back. The checks show how the start and end day bounds of the
 * list filter cut around a check taken at 10:00.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class CHECKRAWMATERIALHelperTests
    {
        private readonly Transaction _transaction;

        public CHECKRAWMATERIALHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// Returns only the total for checks in area 9000082 with state 1 between the given bounds;
        /// the listed rows are discarded.
        /// </summary>
        private int Count(string start, string end)
        {
            int total = 0;
            CHECKRAWMATERIALHelper.GetCHECKRAWMATERIALList(_transaction, ref total, new SearchModel<CHECKRAWMATERIALModel>
            {
                SearchParameter = new CHECKRAWMATERIALModel { SERVERPART_IDS = "9000082", CHECK_STATES = "1", CHECKDATE_Start = start, CHECKDATE_End = end },
                PageIndex = 1, PageSize = 10
            });
            return total;
        }

        [Fact]
        public void CheckIsWrittenAndFoundByItsDay()
        {
            var model = new CHECKRAWMATERIALModel { SERVERPART_ID = 9000082, CHECK_STATE = 1, CHECKPERSON = "tester", CHECKDATE = "2024/05/06 10:00:00" };
            Assert.True(CHECKRAWMATERIALHelper.SynchroCHECKRAWMATERIAL(_transaction, model));
            Assert.NotNull(model.CHECKRAWMATERIAL_ID);

            // The end bound "2024/05/06 00:00:00" still counts the 10:00 check on that day, so the
            // time part of the end bound does not cut the day off at midnight.
            Assert.Equal(1, Count("2024/05/06", "2024/05/06 00:00:00"));
            // A start one day after the check excludes it.
            Assert.Equal(0, Count("2024/05/07", null));
            // An end one day before the check excludes it.
            Assert.Equal(0, Count(null, "2024/05/05"));

            model.CHECKPERSON = "changed";
            Assert.True(CHECKRAWMATERIALHelper.SynchroCHECKRAWMATERIAL(_transaction, model));
            CHECKRAWMATERIALModel detail = CHECKRAWMATERIALHelper.GetCHECKRAWMATERIALDetail(_transaction, model.CHECKRAWMATERIAL_ID.Value);
            Assert.Equal("changed", detail.CHECKPERSON);
            // CHECKDATE is read back as a string, so it is parsed before comparing, making the
            // test independent of its text format.
            Assert.Equal(new DateTime(2024, 5, 6, 10, 0, 0), DateTime.Parse(detail.CHECKDATE));
        }
    }
}
