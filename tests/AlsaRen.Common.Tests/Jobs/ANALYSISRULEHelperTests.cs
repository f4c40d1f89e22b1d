/*
 * Saves an analysis rule and lists it by trigger words, an id list and a creation-date range. It
 * then updates and soft-deletes the rule through ANALYSISRULEHelper in the shared transaction.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class ANALYSISRULEHelperTests
    {
        private readonly Transaction _transaction;

        public ANALYSISRULEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void RuleIsSavedFoundByDayRangeAndDisabled()
        {
            // A GUID in the trigger words keeps other rules out of the search.
            string words = "rule-" + Guid.NewGuid().ToString("N");
            var rule = new ANALYSISRULEModel { TRIGGER_WORDS = words, USER_INTENT = "营收", ANALYSISRULE_STATE = 1, CREATE_DATE = "1987/03/05 23:30:00" };
            Assert.True(ANALYSISRULEHelper.SynchroANALYSISRULE(_transaction, rule));

            int total = 0;
            // Counts the matching rules for a date range; the id list adds a 0 beside the rule's
            // own id.
            Func<string, string, int> count = (start, end) => ANALYSISRULEHelper.GetANALYSISRULEList(_transaction, ref total, new SearchModel<ANALYSISRULEModel>
            {
                SearchParameter = new ANALYSISRULEModel { TRIGGER_WORDS = words, ANALYSISRULE_IDS = rule.ANALYSISRULE_ID + ",0", CREATE_DATE_Start = start, CREATE_DATE_End = end },
                PageIndex = 1, PageSize = 10
            }).Count;
            // An end of 1987/03/05 00:00:00 still takes the 23:30 rule, so the end bound covers
            // the whole day.
            Assert.Equal(1, count("1987/03/05", "1987/03/05 00:00:00"));
            // A start on the next day with no end finds nothing.
            Assert.Equal(0, count("1987/03/06", null));

            rule.USER_INTENT = "客流";
            Assert.True(ANALYSISRULEHelper.SynchroANALYSISRULE(_transaction, rule));
            Assert.True(ANALYSISRULEHelper.DeleteANALYSISRULE(_transaction, rule.ANALYSISRULE_ID));
            ANALYSISRULEModel detail = ANALYSISRULEHelper.GetANALYSISRULEDetail(_transaction, rule.ANALYSISRULE_ID.Value);
            Assert.Equal("客流", detail.USER_INTENT);
            Assert.Equal((short)0, detail.ANALYSISRULE_STATE);
            // CREATE_DATE comes back as a string that parses to the saved time.
            Assert.Equal(new DateTime(1987, 3, 5, 23, 30, 0), DateTime.Parse(detail.CREATE_DATE));
            Assert.False(ANALYSISRULEHelper.SynchroANALYSISRULE(_transaction, new ANALYSISRULEModel { ANALYSISRULE_ID = -1 }));
        }
    }
}
