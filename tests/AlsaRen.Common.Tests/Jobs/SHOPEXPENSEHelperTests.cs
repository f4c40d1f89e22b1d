// SHOPEXPENSEHelper: a shop's monthly expense saved as yyyyMM, archived on change, refused when an approval changes its amount, voided with a note.
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SHOPEXPENSEHelperTests
    {
        private readonly Transaction _transaction;

        public SHOPEXPENSEHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void ExpenseIsArchivedOnChangeAndVoidedWithANote()
        {
            var expense = new SHOPEXPENSEModel { SERVERPARTSHOP_ID = 9210001, STATISTICS_MONTH = "2023/05", SHOPEXPENSE_AMOUNT = 500, SHOPEXPENSE_DESC = "rent" };
            Assert.True(SHOPEXPENSEHelper.SynchroSHOPEXPENSE(_transaction, expense));
            int id = expense.SHOPEXPENSE_ID.Value;
            var saved = SHOPEXPENSEHelper.GetSHOPEXPENSEDetail(_transaction, id);
            Assert.Equal((short)1, saved.SHOPEXPENSE_STATE);
            Assert.Equal(202305m, _transaction.ExecuteScalar("SELECT STATISTICS_MONTH FROM HIGHWAY_STORAGE.T_SHOPEXPENSE WHERE SHOPEXPENSE_ID = " + id));

            expense.ApprovalProcess = true;
            expense.SHOPEXPENSE_AMOUNT = 600;
            Assert.Throws<Exception>(() => SHOPEXPENSEHelper.SynchroSHOPEXPENSE(_transaction, expense));
            expense.ApprovalProcess = null;
            Assert.True(SHOPEXPENSEHelper.SynchroSHOPEXPENSE(_transaction, expense));
            Assert.Equal(500m, _transaction.ExecuteScalar("SELECT SHOPEXPENSE_AMOUNT FROM HIGHWAY_HISTORY.T_SHOPEXPENSE WHERE SHOPEXPENSE_ID = " + id));

            Assert.True(SHOPEXPENSEHelper.DeleteSHOPEXPENSE(_transaction, id, 7, "clerk"));
            var voided = SHOPEXPENSEHelper.GetSHOPEXPENSEDetail(_transaction, id);
            Assert.Equal((short)0, voided.SHOPEXPENSE_STATE);
            Assert.StartsWith("rent\n", voided.SHOPEXPENSE_DESC);
            Assert.Contains("clerk[7]", voided.SHOPEXPENSE_DESC);
            Assert.False(SHOPEXPENSEHelper.SynchroSHOPEXPENSE(_transaction, new SHOPEXPENSEModel { SHOPEXPENSE_ID = -9210001 }));
            Assert.False(SHOPEXPENSEHelper.DeleteSHOPEXPENSE(_transaction, -9210001, 7, "clerk"));
        }
    }
}
