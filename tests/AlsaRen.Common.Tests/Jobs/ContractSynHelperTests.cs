/*
 * Synchronising a contract twice under the same CONTRACT_SYN_ID stores the second version as the
 * current row and keeps the first in the history list. Both are found by a paged search on that
 * id, and the amount survives the round trip unchanged.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class ContractSynHelperTests
    {
        private readonly Transaction _transaction;

        public ContractSynHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void ContractIsWrittenAndAnUpdateKeepsTheOldRowInHistory()
        {
            // A fresh "N" guid makes the id and the contract code unique to this run, so
            // Assert.Single sees only this contract's rows.
            string id = Guid.NewGuid().ToString("N");
            var model = new ContractSynModel { CONTRACT_SYN_ID = id, COMPACT_NAME = "first name", COMPACT_CODE = "C-" + id, COMPACT_AMOUNT = 1234.5 };
            Assert.True(ContractSynHelper.SynchroContractSyn(_transaction, model));
            model.COMPACT_NAME = "second name";
            // The second call uses the same id, so it updates the row instead of inserting a new
            // one.
            Assert.True(ContractSynHelper.SynchroContractSyn(_transaction, model));

            int total = 0;
            // This is QueryType 1, page 1 of 10, filtered by the id. total is written by ref and
            // the same search is reused for the history query.
            var search = new SearchModel<ContractSynModel> { SearchParameter = new ContractSynModel { CONTRACT_SYN_ID = id }, QueryType = 1, PageIndex = 1, PageSize = 10 };
            ContractSynModel row = Assert.Single(ContractSynHelper.GetContractSynList(_transaction, ref total, search));
            Assert.Equal("second name", row.COMPACT_NAME);
            Assert.Equal(1234.5, row.COMPACT_AMOUNT);
            ContractSynModel old = Assert.Single(ContractSynHelper.GetContractSyn_HIS_List(_transaction, ref total, search));
            Assert.Equal("first name", old.COMPACT_NAME);
        }
    }
}
