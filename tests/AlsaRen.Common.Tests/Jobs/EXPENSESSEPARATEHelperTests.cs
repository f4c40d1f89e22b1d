/*
 * Runs one separation row under prepayment 9000106 through EXPENSESSEPARATEHelper's save, keyword
 * search, update, soft delete and failed delete, all on the fixture's shared transaction.
 */
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class EXPENSESSEPARATEHelperTests
    {
        private readonly Transaction _transaction;

        public EXPENSESSEPARATEHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void SeparationIsWrittenFoundUpdatedAndSoftDeleted()
        {
            var model = new EXPENSESSEPARATEModel { EXPENSESPREPAID_ID = 9000106, SEPARATE_ID = 3, SEPARATE_AMOUNT = 45.5, STAFF_NAME = "tester", EXPENSESSEPARATE_STATE = 1 };
            Assert.True(EXPENSESSEPARATEHelper.SynchroEXPENSESSEPARATE(_transaction, model));
            Assert.NotNull(model.EXPENSESSEPARATE_ID);

            int total = 0;
            // The keyword value "test" finds the row whose STAFF_NAME is "tester", so the keyword
            // matches part of a value. The prepayment ID narrows the search to this one row.
            var found = EXPENSESSEPARATEHelper.GetEXPENSESSEPARATEList(_transaction, ref total, new SearchModel<EXPENSESSEPARATEModel>
            {
                SearchParameter = new EXPENSESSEPARATEModel { EXPENSESPREPAID_ID = 9000106 }, keyWord = new KeyWord { Key = "STAFF_NAME", Value = "test" }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(45.5, Assert.Single(found).SEPARATE_AMOUNT);

            // Saving the same model again, now carrying its ID, updates the row in place. The
            // detail read after the delete shows the new amount of 50.
            model.SEPARATE_AMOUNT = 50;
            Assert.True(EXPENSESSEPARATEHelper.SynchroEXPENSESSEPARATE(_transaction, model));
            Assert.True(EXPENSESSEPARATEHelper.DeleteEXPENSESSEPARATE(_transaction, model.EXPENSESSEPARATE_ID));
            EXPENSESSEPARATEModel detail = EXPENSESSEPARATEHelper.GetEXPENSESSEPARATEDetail(_transaction, model.EXPENSESSEPARATE_ID.Value);
            Assert.Equal(50, detail.SEPARATE_AMOUNT);
            // A state of 0 after the delete shows that it is a soft delete. Deleting the unknown
            // ID -9000106 returns false.
            Assert.Equal((short)0, detail.EXPENSESSEPARATE_STATE);
            Assert.False(EXPENSESSEPARATEHelper.DeleteEXPENSESSEPARATE(_transaction, -9000106));
        }
    }
}
