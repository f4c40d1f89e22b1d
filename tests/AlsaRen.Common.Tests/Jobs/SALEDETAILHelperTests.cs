// SALEDETAILHelper: a mall order's lines saved, listed by bill with keyword and paging, soft-deleted.
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SALEDETAILHelperTests
    {
        /// <summary>
        /// All lines go on bill 9194001.
        /// </summary>
        private const int Bill = 9194001;
        private readonly Transaction _transaction;

        public SALEDETAILHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void LinesAreListedByBillAndKeywordThenSoftDeleted()
        {
            // tea is kept so that its generated SALEDETAIL_ID can be deleted later.
            var tea = new SALEDETAILModel { SALEBILL_ID = Bill, COMMODITY_NAME = "green tea", ORDER_COUNT = 2, ORDER_AMOUNT = 19.8, SALEDETAIL_STATE = 1 };
            Assert.True(SALEDETAILHelper.SynchroSALEDETAIL(_transaction, tea));
            Assert.True(SALEDETAILHelper.SynchroSALEDETAIL(_transaction, new SALEDETAILModel { SALEBILL_ID = Bill, COMMODITY_NAME = "black tea", SALEDETAIL_STATE = 1 }));
            Assert.True(SALEDETAILHelper.SynchroSALEDETAIL(_transaction, new SALEDETAILModel { SALEBILL_ID = Bill, COMMODITY_NAME = "cola", SALEDETAIL_STATE = 1 }));

            int total = 0;
            // The keyword on COMMODITY_NAME matches green tea and black tea but not cola. total
            // counts both matches while PageSize 1 returns only the first. DESC puts green tea
            // ahead of black tea, hence 19.8.
            var found = SALEDETAILHelper.GetSALEDETAILList(_transaction, ref total, new SearchModel<SALEDETAILModel>
            {
                SearchParameter = new SALEDETAILModel { SALEBILL_ID = Bill }, keyWord = new KeyWord { Key = "COMMODITY_NAME", Value = "tea" }, SortStr = "COMMODITY_NAME DESC", PageIndex = 1, PageSize = 1
            });
            Assert.Equal(2, total);
            Assert.Equal(19.8, Assert.Single(found).ORDER_AMOUNT);

            // Deletion is soft: the detail still loads, with state 0.
            Assert.True(SALEDETAILHelper.DeleteSALEDETAIL(_transaction, tea.SALEDETAIL_ID));
            Assert.Equal((short)0, SALEDETAILHelper.GetSALEDETAILDetail(_transaction, tea.SALEDETAIL_ID.Value).SALEDETAIL_STATE);
            // An unknown negative id fails the update, and a null id fails the delete.
            Assert.False(SALEDETAILHelper.SynchroSALEDETAIL(_transaction, new SALEDETAILModel { SALEDETAIL_ID = -9194001 }));
            Assert.False(SALEDETAILHelper.DeleteSALEDETAIL(_transaction, null));
        }
    }
}
