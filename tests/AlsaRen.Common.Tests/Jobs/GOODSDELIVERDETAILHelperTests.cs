// GOODSDELIVERDETAILHelper: a delivery bill's lines saved, listed by bill and keyword, soft-deleted.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class GOODSDELIVERDETAILHelperTests
    {
        /// <summary>
        /// Every line goes under this one bill id, so the search below can be narrowed to these
        /// rows.
        /// </summary>
        private const int Bill = 9114001;
        private readonly Transaction _transaction;

        public GOODSDELIVERDETAILHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void LinesAreListedByBillAndKeywordAndSoftDeleted()
        {
            var line = new GOODSDELIVERDETAILModel { GOODSDELIVER_ID = Bill, COMMODITY_NAME = "cola114", DELIVER_COUNT = 3, DELIVER_PRICE = 2.5 };
            // Saving a new line fills its GOODSDELIVERDETAIL_ID, which the update and delete below
            // use.
            Assert.True(GOODSDELIVERDETAILHelper.SynchroGOODSDELIVERDETAIL(_transaction, line));
            Assert.True(GOODSDELIVERDETAILHelper.SynchroGOODSDELIVERDETAIL(_transaction, new GOODSDELIVERDETAILModel { GOODSDELIVER_ID = Bill, COMMODITY_NAME = "tea114", DELIVER_COUNT = 1 }));

            int total = 0;
            // The keyword matches part of COMMODITY_NAME: "cola" finds "cola114" but not "tea114",
            // and total receives the match count.
            var found = GOODSDELIVERDETAILHelper.GetGOODSDELIVERDETAILList(_transaction, ref total, new SearchModel<GOODSDELIVERDETAILModel>
            {
                SearchParameter = new GOODSDELIVERDETAILModel { GOODSDELIVER_ID = Bill }, keyWord = new KeyWord { Key = "COMMODITY_NAME", Value = "cola" }, PageIndex = 1, PageSize = 10
            });
            var row = Assert.Single(found);
            Assert.Equal(1, total);
            Assert.Equal(3, row.DELIVER_COUNT);
            Assert.Equal(2.5, row.DELIVER_PRICE);

            line.DELIVER_COUNT = 4;
            // Saving again with the id set updates the existing row.
            Assert.True(GOODSDELIVERDETAILHelper.SynchroGOODSDELIVERDETAIL(_transaction, line));
            Assert.Equal(4, GOODSDELIVERDETAILHelper.GetGOODSDELIVERDETAILDetail(_transaction, line.GOODSDELIVERDETAIL_ID.Value).DELIVER_COUNT);
            Assert.True(GOODSDELIVERDETAILHelper.DeleteGOODSDELIVERDETAIL(_transaction, line.GOODSDELIVERDETAIL_ID));
            // Deletion keeps the row and sets GOODSDELIVERDETAIL_STATE to 0. ExecuteScalar returns
            // that value as decimal.
            Assert.Equal(0m, _transaction.ExecuteScalar("SELECT GOODSDELIVERDETAIL_STATE FROM SELLER_STORAGE.T_GOODSDELIVERDETAIL WHERE GOODSDELIVERDETAIL_ID = " + line.GOODSDELIVERDETAIL_ID));
            // An id with no row makes the save return false.
            Assert.False(GOODSDELIVERDETAILHelper.SynchroGOODSDELIVERDETAIL(_transaction, new GOODSDELIVERDETAILModel { GOODSDELIVERDETAIL_ID = -9114001 }));
        }
    }
}
