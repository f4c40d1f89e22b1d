/*
 * Saves one sentence and checks four things: the save assigns a DIALOG_CODE, the date filter finds
 * the sentence by day, the detail keeps the code and full time, and the delete leaves it with
 * SENTENCE_STATE 0.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SENTENCEHelperTests
    {
        private readonly Transaction _transaction;

        public SENTENCEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void SentenceIsWrittenFoundByDayAndSoftDeleted()
        {
            string content = "sentence-" + Guid.NewGuid().ToString("N");
            var sentence = new SENTENCEModel { SENTENCE_CONTENT = content, SENTENCE_STATE = 1, SENTENCE_TYPE = 2, OPERATE_DATE = "2024/03/05 23:30:00" };
            Assert.True(SENTENCEHelper.SynchroSENTENCE(_transaction, sentence));
            Assert.False(string.IsNullOrEmpty(sentence.DIALOG_CODE));

            int total = 0;
            // Returns how many rows with this unique content fall in the given date range; total
            // is also written but not checked.
            Func<string, string, int> count = (start, end) => SENTENCEHelper.GetSENTENCEList(_transaction, ref total, new SearchModel<SENTENCEModel>
            {
                SearchParameter = new SENTENCEModel { SENTENCE_CONTENT = content, OPERATE_DATE_Start = start, OPERATE_DATE_End = end },
                PageIndex = 1, PageSize = 10
            }).Count;
            // The 23:30 entry matches a range that starts and ends on 2024/03/05, so the end date
            // is expected to cover the whole day.
            Assert.Equal(1, count("2024/03/05", "2024/03/05"));
            Assert.Equal(0, count("2024/03/06", "2024/03/07"));

            SENTENCEModel detail = SENTENCEHelper.GetSENTENCEDetail(_transaction, sentence.SENTENCE_ID.Value);
            Assert.Equal(sentence.DIALOG_CODE, detail.DIALOG_CODE);
            // OPERATE_DATE is held as a string, so it is parsed before comparing with the saved
            // time.
            Assert.Equal(new DateTime(2024, 3, 5, 23, 30, 0), DateTime.Parse(detail.OPERATE_DATE));

            Assert.True(SENTENCEHelper.DeleteSENTENCE(_transaction, sentence.SENTENCE_ID));
            Assert.Equal((short)0, SENTENCEHelper.GetSENTENCEDetail(_transaction, sentence.SENTENCE_ID.Value).SENTENCE_STATE);
        }
    }
}
