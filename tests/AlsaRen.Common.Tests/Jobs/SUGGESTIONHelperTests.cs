/*
 * Tests SUGGESTIONHelper. A serverpart row is seeded, and a suggestion saved against it gets its
 * serverpart code filled in. The list filter by title, serverpart, state list and day is then
 * probed, and a delete leaves the row with state 0.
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
    public class SUGGESTIONHelperTests
    {
        private readonly Transaction _transaction;

        public SUGGESTIONHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void SuggestionTakesItsAreaFromTheProvinceAndIsFilteredByDayAndState()
        {
            // This seeded serverpart supplies the code and name the suggestion is expected to pick
            // up. Its SERVERPART_ID and PROVINCE_CODE both match the suggestion.
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_SERVERPART (SERVERPART_ID, PROVINCE_CODE, SERVERPART_CODE, SERVERPART_NAME) VALUES (9900001, '9900', 'SP99', 'test area')");
            string title = "suggest-" + Guid.NewGuid().ToString("N");
            var suggestion = new SUGGESTIONModel { SUGGESTION_TITLE = title, PROVINCE_CODE = 9900, SERVERPART_ID = 9900001, SUGGESTION_STATE = 1, SUGGESTION_CREATEDATE = "2024/03/05 10:00:00" };
            Assert.True(SUGGESTIONHelper.SynchroSUGGESTION(_transaction, suggestion));
            // The model was saved without a code, so Synchro looked it up and wrote it back.
            Assert.Equal("SP99", suggestion.SERVERPART_CODE);

            int total = 0;
            // Runs the same search for a given day and state list. The lambda captures total and
            // each call overwrites it.
            Func<string, string, List<SUGGESTIONModel>> find = (day, states) => SUGGESTIONHelper.GetSUGGESTIONList(_transaction, ref total, new SearchModel<SUGGESTIONModel>
            {
                SearchParameter = new SUGGESTIONModel { SUGGESTION_TITLE = title, SERVERPART_IDS = "9900001", SUGGESTION_STATES = states, SUGGESTION_CREATEDATE_Start = day, SUGGESTION_CREATEDATE_End = day },
                PageIndex = 1, PageSize = 10
            });
            // State 1 is in "1,2" and the day matches. SERVERPART_NAME comes from the seeded row.
            SUGGESTIONModel row = Assert.Single(find("2024/03/05", "1,2"));
            Assert.Equal("test area", row.SERVERPART_NAME);
            // A different day, or a state list without 1, finds nothing.
            Assert.Empty(find("2024/03/06", "1"));
            Assert.Empty(find("2024/03/05", "2"));

            // Delete is soft: the row can still be read, with state 0.
            Assert.True(SUGGESTIONHelper.DeleteSUGGESTION(_transaction, suggestion.SUGGESTION_ID));
            Assert.Equal(0, SUGGESTIONHelper.GetSUGGESTIONDetail(_transaction, suggestion.SUGGESTION_ID.Value).SUGGESTION_STATE);
        }
    }
}
