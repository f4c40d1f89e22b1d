/*
 * Checks BIDSUPPLIERHelper over one bid with two suppliers. Each supplier sends offers, the owner
 * picks a winner, and the winning record carries the lowest offer made. It ends with a barcode
 * import that matches goods of the bid and reports barcodes it can't match.
 */
using System;
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BIDSUPPLIERHelperTests
    {
        private readonly Transaction _transaction;

        public BIDSUPPLIERHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// Builds one offer line for a supplier on a bid commodity, named 供应商 plus the supplier id.
        /// </summary>
        private BIDSUPPLIERModel Offer(int bid, int supplier, int goods, double price)
        {
            return new BIDSUPPLIERModel { BID_ID = bid, SUPPLIER_ID = supplier, SUPPLIER_NAME = "供应商" + supplier, SELLERCOMMODITY_ID = goods, COMMODITY_OFFER = price };
        }

        [Fact]
        public void SuppliersOfferThenTheOwnerSubmitsTheWinnerAtTheLowestOffer()
        {
            // a and b are the two supplier ids, and id is also the commodity id and the tail of
            // its barcode.
            int id = new Random().Next(9000000, 9900000), a = id, b = id + 1;
            var bid = new BIDModel
            {
                BID_NAME = "bid " + id, SUPPLIER_IDS = a + "," + b, SUPPLIER_NAME = "甲,乙", START_DATE = "2026-05-01", END_DATE = "2026-05-05",
                BIDGOODSList = new List<BIDGOODSModel> { new BIDGOODSModel { SELLERCOMMODITY_ID = id, COMMODITY_NAME = "竞价水", COMMODITY_BARCODE = "69" + id } }
            };
            Assert.True(BIDHelper.CreateBID(_transaction, bid));
            int bidId = bid.BID_ID.Value;

            Assert.True(BIDSUPPLIERHelper.SupplierSetBidSupplier(_transaction, new List<BIDSUPPLIERModel> { Offer(bidId, a, id, 3.0) }));
            // a second offer of the same supplier replaces its first
            Assert.True(BIDSUPPLIERHelper.SupplierSetBidSupplier(_transaction, new List<BIDSUPPLIERModel> { Offer(bidId, a, id, 2.5) }));
            // b offers 2.0, below a's final 2.5.
            Assert.True(BIDSUPPLIERHelper.SupplierSetBidSupplier(_transaction, new List<BIDSUPPLIERModel> { Offer(bidId, b, id, 2.0) }));
            // a's list holds one line, at its newer price.
            Assert.Equal(2.5, Assert.Single(BIDSUPPLIERHelper.GetBID_SUPPLIERList(_transaction, bidId, a, null)).COMMODITY_OFFER);

            // The owner picks a, though b's offer is lower.
            Assert.True(BIDSUPPLIERHelper.OwnerSubmitBidSupplier(_transaction, bidId, a));
            int total = 0;
            var won = BIDSUPPLIERHelper.GetBID_SUPPLIERList(_transaction, ref total, new SearchModel<BIDSUPPLIERModel>
            {
                SearchParameter = new BIDSUPPLIERModel { BID_ID = bidId, BID_RESULT = 1 }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(a, Assert.Single(won).SUPPLIER_ID);
            // COMMODITY_OFFER_WIN is 2.0, b's offer rather than a's 2.5, so the winner record
            // carries the bid's lowest offer.
            Assert.Equal(2.0, won[0].COMMODITY_OFFER_WIN);
            Assert.Equal(2.0, BIDSUPPLIERHelper.GetBID_SUPPLIERDetail(_transaction, won[0].BID_SUPPLIER_ID.Value).COMMODITY_OFFER_WIN);
            // Submitting the winner also moves the bid to state 9000.
            Assert.Equal(9000, BIDHelper.GetBIDDetail(_transaction, bidId, null).BID_STATE.Value);

            string msg;
            // The first barcode is the bid commodity's "69"+id, and "000" matches nothing.
            var imported = BIDSUPPLIERHelper.ImportBidSupplier(_transaction, bidId,
                new List<BIDSUPPLIERModel> { new BIDSUPPLIERModel { COMMODITY_BARCODE = "69" + id }, new BIDSUPPLIERModel { COMMODITY_BARCODE = "000" } }, out msg);
            Assert.Equal(id, imported[0].SELLERCOMMODITY_ID);
            // The message names the unmatched barcode.
            Assert.Equal("不存在条码为:000的商品", msg);
        }
    }
}
