// REGISTERCOMPACTSUBHelper: a contract's sub-record saved, found by contract, archived and logged on change, deleted.
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class REGISTERCOMPACTSUBHelperTests
    {
        /// <summary>
        /// The parent contract id: the detail lookup and the business-log check both key on it.
        /// </summary>
        private const int Compact = 9170001;
        private readonly Transaction _transaction;

        public REGISTERCOMPACTSUBHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void SubRecordIsFoundByContractAndArchivedOnChange()
        {
            Assert.True(REGISTERCOMPACTSUBHelper.SynchroREGISTERCOMPACTSUB(_transaction, new REGISTERCOMPACTSUBModel { REGISTERCOMPACT_ID = Compact, OPERATING_AREA = 120.5, OPERATING_SCOPE = "food" }, 1, "op"));
            // Looks up by contract id, with the sub-record id left null.
            var sub = REGISTERCOMPACTSUBHelper.GetRegisterCompactSubDetail(_transaction, null, Compact);
            Assert.Equal(120.5, sub.OPERATING_AREA);

            // Editing the scope archives the old 'food' row to history once and writes one
            // business-log row under the contract id.
            sub.OPERATING_SCOPE = "drinks";
            Assert.True(REGISTERCOMPACTSUBHelper.SynchroREGISTERCOMPACTSUB(_transaction, sub, 1, "op"));
            // Looks up by sub-record id, with the contract id left null.
            Assert.Equal("drinks", REGISTERCOMPACTSUBHelper.GetRegisterCompactSubDetail(_transaction, sub.REGISTERCOMPACTSUB_ID, null).OPERATING_SCOPE);
            Assert.Equal(1m, _transaction.ExecuteScalar("SELECT COUNT(1) FROM CONTRACT_HISTORY.T_REGISTERCOMPACTSUB WHERE OPERATING_SCOPE = 'food' AND REGISTERCOMPACTSUB_ID = " + sub.REGISTERCOMPACTSUB_ID));
            Assert.Equal(1m, _transaction.ExecuteScalar("SELECT COUNT(1) FROM PLATFORM_FRAMEWORK.T_BUSINESSLOG WHERE TABLE_NAME = 'T_REGISTERCOMPACTSUB' AND BUSINESS_ID = " + Compact));

            // Delete is hard: a lookup by contract then returns a model whose id is null, not null
            // itself. A second delete returns false.
            Assert.True(REGISTERCOMPACTSUBHelper.DeleteREGISTERCOMPACTSUB(_transaction, sub.REGISTERCOMPACTSUB_ID));
            Assert.Null(REGISTERCOMPACTSUBHelper.GetRegisterCompactSubDetail(_transaction, null, Compact).REGISTERCOMPACTSUB_ID);
            Assert.False(REGISTERCOMPACTSUBHelper.DeleteREGISTERCOMPACTSUB(_transaction, sub.REGISTERCOMPACTSUB_ID));
            // An id that matches no row makes the save return false.
            Assert.False(REGISTERCOMPACTSUBHelper.SynchroREGISTERCOMPACTSUB(_transaction, new REGISTERCOMPACTSUBModel { REGISTERCOMPACTSUB_ID = -9170001 }, 1, "op"));
        }

        [Fact]
        public void ListFiltersByKeywordCountsBeforePagingAndLogNamesTradeAndType()
        {
            // Three sub-records under 9170002. site-c has scope "other", so keyword "kw" matches
            // only site-a and site-b.
            foreach (string site in new[] { "site-a", "site-b", "site-c" })
                Assert.True(REGISTERCOMPACTSUBHelper.SynchroREGISTERCOMPACTSUB(_transaction, new REGISTERCOMPACTSUBModel { REGISTERCOMPACT_ID = 9170002, OPERATING_SITE = site, OPERATING_SCOPE = site == "site-c" ? "other" : "kw", BUSINESS_TRADE = 1, BUSINESS_TYPE = 1000 }, 1, "op"));
            int total = 0;
            // Key names two columns, separated by a comma, and either one can match Value. total
            // counts both matches before paging, and PageSize 1 returns only site-b because of the
            // descending sort.
            var page = REGISTERCOMPACTSUBHelper.GetREGISTERCOMPACTSUBList(_transaction, ref total, new SearchModel<REGISTERCOMPACTSUBModel>
            {
                SearchParameter = new REGISTERCOMPACTSUBModel { REGISTERCOMPACT_ID = 9170002 }, keyWord = new KeyWord { Key = "OPERATING_SITE,OPERATING_SCOPE", Value = "kw" },
                SortStr = "OPERATING_SITE desc", PageIndex = 1, PageSize = 1
            });
            Assert.Equal(2, total);
            REGISTERCOMPACTSUBModel sub = Assert.Single(page);
            Assert.Equal("site-b", sub.OPERATING_SITE);

            // Changes trade from 1 to 2 and type from 1000 to 2000 on the listed row, which then
            // saves as an update.
            sub.BUSINESS_TRADE = 2;
            sub.BUSINESS_TYPE = 2000;
            Assert.True(REGISTERCOMPACTSUBHelper.SynchroREGISTERCOMPACTSUB(_transaction, sub, 1, "op"));
            // Each change should appear in the log as the field label, then the old and new
            // display names in 【】 brackets.
            string log = (string)_transaction.ExecuteScalar("SELECT BUSINESSLOG_CONTENT FROM PLATFORM_FRAMEWORK.T_BUSINESSLOG WHERE TABLE_NAME = 'T_REGISTERCOMPACTSUB' AND BUSINESS_ID = 9170002");
            Assert.Contains("合同业态原【主餐饮类】变更为【面馆小吃类】", log);
            Assert.Contains("经营模式原【合作经营】变更为【固定租金】", log);
        }
    }
}
