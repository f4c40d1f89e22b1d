// Jobs of the library over the data-access stand-in: a table class's Insert keyed from its
// sequence, and raw SQL with NEXTVAL, TO_DATE and date arithmetic (TO_DATE(...) + 1).
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class StandInJobTests
    {
        private readonly Transaction _transaction;

        public StandInJobTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void PromptIsWrittenWithNextvalAndFoundByItsDay()
        {
            var prompt = new PROMPTModel { PROMPT_TYPE = 7, PROMPT_CONTENT = "stand-in prompt", PROMPT_STATE = 1, OPERATE_DATE = "2024/03/05 18:00:00" };
            Assert.True(PROMPTHelper.SynchroPROMPT(_transaction, prompt));
            Assert.NotNull(prompt.PROMPT_ID);

            int total = 0;
            var found = PROMPTHelper.GetPROMPTList(_transaction, ref total, new SearchModel<PROMPTModel>
            {
                SearchParameter = new PROMPTModel { PROMPT_TYPES = "7", OPERATE_DATE_Start = "2024/03/05", OPERATE_DATE_End = "2024/03/05" },
                PageIndex = 1, PageSize = 10
            });
            PROMPTModel row = Assert.Single(found, p => p.PROMPT_ID == prompt.PROMPT_ID);
            Assert.Equal(new DateTime(2024, 3, 5, 18, 0, 0), DateTime.Parse(row.OPERATE_DATE));

            Assert.True(PROMPTHelper.DeletePROMPT(_transaction, prompt.PROMPT_ID));
            Assert.Equal((short)0, PROMPTHelper.GetPROMPTDetail(_transaction, prompt.PROMPT_ID.Value).PROMPT_STATE);
        }

        [Fact]
        public void AppIsInsertedThroughItsTableClass()
        {
            var app = new APPMANAGEModel { APP_NAME = "stand-in app", APPGUID = "stand-in-guid", STAFF_ID = 5, ADDTIME = new DateTime(2024, 1, 2, 3, 4, 5) };
            Assert.True(APPMANAGEHelper.SynchroAPPMANAGE(_transaction, app));

            int total = 0;
            var found = APPMANAGEHelper.GetAPPMANAGEList(_transaction, ref total, new SearchModel<APPMANAGEModel>
            {
                SearchParameter = new APPMANAGEModel { APPGUID = "stand-in-guid" }, PageIndex = 1, PageSize = 10
            });
            APPMANAGEModel row = Assert.Single(found);
            Assert.True(row.APPMANAGE_ID > 0);
            APPMANAGEModel detail = APPMANAGEHelper.GetAPPMANAGEDetail(_transaction, row.APPMANAGE_ID.Value);
            Assert.Equal("stand-in app", detail.APP_NAME);
            Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5), detail.ADDTIME);
        }
    }
}
