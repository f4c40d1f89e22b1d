/*
 * Checks BIDGOODSHelper: goods of a random bid id are saved, found by a keyword over two columns
 * and updated in place, and a save under an unknown id is refused.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BIDGOODSHelperTests
    {
        private readonly Transaction _transaction;

        public BIDGOODSHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void BidGoodsAreSavedWithoutTheOfferFieldsAndFound()
        {
            int bid = new Random().Next(9000000, 9900000);
            // the offer and type fields belong to other tables: the save leaves them out
            var goods = new BIDGOODSModel { BID_ID = bid, COMMODITY_NAME = "矿泉水", COMMODITY_BARCODE = "690001", COMMODITY_OFFER = 1.5, SELLERCOMMODITYTYPE_NAME = "饮料" };
            Assert.True(BIDGOODSHelper.SynchroBID_GOODS(_transaction, goods));
            // The second item has no barcode and a name without 6900, so the keyword search below
            // skips it.
            Assert.True(BIDGOODSHelper.SynchroBID_GOODS(_transaction, new BIDGOODSModel { BID_ID = bid, COMMODITY_NAME = "可乐" }));

            int total = 0;
            // Key lists the columns to search. 690001 contains 6900, so only the first item
            // matches.
            var found = BIDGOODSHelper.GetBID_GOODSList(_transaction, ref total, new SearchModel<BIDGOODSModel>
            {
                SearchParameter = new BIDGOODSModel { BID_ID = bid }, keyWord = new KeyWord { Key = "COMMODITY_NAME,COMMODITY_BARCODE", Value = "6900" }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(goods.BID_GOODS_ID, Assert.Single(found).BID_GOODS_ID);

            // goods now carries the id set by its first save, so this save updates that row.
            goods.COMMODITY_UNIT = "瓶";
            Assert.True(BIDGOODSHelper.SynchroBID_GOODS(_transaction, goods));
            Assert.Equal("瓶", BIDGOODSHelper.GetBID_GOODSDetail(_transaction, goods.BID_GOODS_ID.Value).COMMODITY_UNIT);
            // An id of -1 matches no row, and the save returns false.
            Assert.False(BIDGOODSHelper.SynchroBID_GOODS(_transaction, new BIDGOODSModel { BID_GOODS_ID = -1 }));
        }
    }
}
