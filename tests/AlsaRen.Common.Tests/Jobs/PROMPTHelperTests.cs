// PROMPTHelper: a prompt written with NEXTVAL, found by its day (TO_DATE(...) + 1) and deleted; the
// update path of SynchroPROMPT and the type-list filter.
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class PROMPTHelperTests
    {
        private readonly Transaction _transaction;

        public PROMPTHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void PromptIsWrittenWithNextvalAndFoundByItsDay()
        {
            // The evening time tests that a day filter reaches to the end of the day.
            var prompt = new PROMPTModel { PROMPT_TYPE = 7, PROMPT_CONTENT = "stand-in prompt", PROMPT_STATE = 1, OPERATE_DATE = "2024/03/05 18:00:00" };
            // Inserting takes its PROMPT_ID from the sequence and writes it back into the model.
            Assert.True(PROMPTHelper.SynchroPROMPT(_transaction, prompt));
            Assert.NotNull(prompt.PROMPT_ID);

            int total = 0;
            // Start and end are the same day; the end is pushed one day later, so the 18:00 row
            // still matches.
            var found = PROMPTHelper.GetPROMPTList(_transaction, ref total, new SearchModel<PROMPTModel>
            {
                SearchParameter = new PROMPTModel { PROMPT_TYPES = "7", OPERATE_DATE_Start = "2024/03/05", OPERATE_DATE_End = "2024/03/05" },
                PageIndex = 1, PageSize = 10
            });
            PROMPTModel row = Assert.Single(found, p => p.PROMPT_ID == prompt.PROMPT_ID);
            // The time of day survives the round trip and is not truncated to midnight.
            Assert.Equal(new DateTime(2024, 3, 5, 18, 0, 0), DateTime.Parse(row.OPERATE_DATE));

            // The delete sets the state to 0 and keeps the row.
            Assert.True(PROMPTHelper.DeletePROMPT(_transaction, prompt.PROMPT_ID));
            Assert.Equal((short)0, PROMPTHelper.GetPROMPTDetail(_transaction, prompt.PROMPT_ID.Value).PROMPT_STATE);
        }

        [Fact]
        public void PromptIsUpdatedAndBadTypeListsMatchNothing()
        {
            // The second save has an id and takes the update path, changing both the content and
            // the day.
            var prompt = new PROMPTModel { PROMPT_TYPE = 9153, PROMPT_CONTENT = "p153", PROMPT_STATE = 1, OPERATE_DATE = "2024/04/01 08:00:00" };
            Assert.True(PROMPTHelper.SynchroPROMPT(_transaction, prompt));
            prompt.PROMPT_CONTENT = "p153 changed";
            prompt.OPERATE_DATE = "2024/04/02 09:30:00";
            Assert.True(PROMPTHelper.SynchroPROMPT(_transaction, prompt));

            int total = 0;
            var found = PROMPTHelper.GetPROMPTList(_transaction, ref total, new SearchModel<PROMPTModel>
            {
                SearchParameter = new PROMPTModel { PROMPT_TYPES = "'9153', y", OPERATE_DATE_Start = "2024/04/02", OPERATE_DATE_End = "2024/04/02" },
                PageIndex = 1, PageSize = 10
            });
            PROMPTModel row = Assert.Single(found, p => p.PROMPT_ID == prompt.PROMPT_ID);
            Assert.Equal("p153 changed", row.PROMPT_CONTENT);

            // A list holding nothing but "y" matches no type, so the result is empty; total is
            // reused from the earlier call.
            Assert.Empty(PROMPTHelper.GetPROMPTList(_transaction, ref total, new SearchModel<PROMPTModel>
            {
                SearchParameter = new PROMPTModel { PROMPT_TYPES = "y" }, PageIndex = 1, PageSize = 10
            }));
            // An unknown id makes the save return false.
            Assert.False(PROMPTHelper.SynchroPROMPT(_transaction, new PROMPTModel { PROMPT_ID = -9153 }));
        }
    }
}
