/*
 * Writes one inspection detail, finds it again by inspection id and a partial keyword on
 * EXAMINE_POSITION, and soft-deletes it through the shared transaction. The fractional deduction
 * and the operate time must come back unchanged. Delete sets the state to 0, and saving with an
 * unknown id fails.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class EXAMINEDETAILHelperTests
    {
        private readonly Transaction _transaction;

        public EXAMINEDETAILHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void ExamineDetailIsWrittenFoundAndSoftDeleted()
        {
            var model = new EXAMINEDETAILModel { EXAMINE_ID = 9000103, EXAMINE_POSITION = "kitchen", DEDUCTION_SCORE = 1.5, EXAMINEDETAIL_STATE = 1, EXAMINEDETAIL_OPERATEDATE = new DateTime(2024, 4, 1, 9, 0, 0) };
            // Saving without an id assigns one to the model.
            Assert.True(EXAMINEDETAILHelper.SynchroEXAMINEDETAIL(_transaction, model));
            Assert.NotNull(model.EXAMINEDETAIL_ID);

            int total = 0;
            // The keyword 'kit' finds 'kitchen', so the search matches on part of the text.
            var found = EXAMINEDETAILHelper.GetEXAMINEDETAILList(_transaction, ref total, new SearchModel<EXAMINEDETAILModel>
            {
                SearchParameter = new EXAMINEDETAILModel { EXAMINE_ID = 9000103 }, keyWord = new KeyWord { Key = "EXAMINE_POSITION", Value = "kit" }, PageIndex = 1, PageSize = 10
            });
            EXAMINEDETAILModel row = Assert.Single(found);
            Assert.Equal(1.5, row.DEDUCTION_SCORE);
            Assert.Equal(new DateTime(2024, 4, 1, 9, 0, 0), row.EXAMINEDETAIL_OPERATEDATE);

            // The row stays and is read back with state 0.
            Assert.True(EXAMINEDETAILHelper.DeleteEXAMINEDETAIL(_transaction, model.EXAMINEDETAIL_ID));
            Assert.Equal((short)0, EXAMINEDETAILHelper.GetEXAMINEDETAILDetail(_transaction, model.EXAMINEDETAIL_ID.Value).EXAMINEDETAIL_STATE);
            Assert.False(EXAMINEDETAILHelper.SynchroEXAMINEDETAIL(_transaction, new EXAMINEDETAILModel { EXAMINEDETAIL_ID = -9000103 }));
        }
    }
}
