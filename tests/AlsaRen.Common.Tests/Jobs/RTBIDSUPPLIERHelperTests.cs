// RTBIDSUPPLIERHelper: a supplier's link to a bid, saved with its date, found by bid and supplier,
// listed by ids and soft-deleted.
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class RTBIDSUPPLIERHelperTests
    {
        private readonly Transaction _transaction;

        public RTBIDSUPPLIERHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void BidSupplierIsFoundByBidAndSupplierAndSoftDeleted()
        {
            // The operate date includes a time of day, which the detail read below must keep.
            var link = new RTBIDSUPPLIERModel { BID_ID = 9175001, SUPPLIER_ID = 9175002, RTBID_SUPPLIER_STATE = 1, RTBID_SUPPLIER_OPERATEDATE = "2024/03/05 18:00:00" };
            // The insert fills link.RTBID_SUPPLIER_ID, which is compared against the lookup by bid
            // and supplier.
            Assert.True(RTBIDSUPPLIERHelper.SynchroRTBID_SUPPLIER(_transaction, link));

            // This overload of the detail lookup takes a bid id and a supplier id instead of the
            // row id.
            RTBIDSUPPLIERModel byPair = RTBIDSUPPLIERHelper.GetRTBID_SUPPLIERDetail(_transaction, 9175001, 9175002);
            Assert.Equal(link.RTBID_SUPPLIER_ID, byPair.RTBID_SUPPLIER_ID);
            // Compares parsed DateTime values, so the string format returned does not matter, but
            // the 18:00 time must survive the round trip.
            Assert.Equal(new DateTime(2024, 3, 5, 18, 0, 0), DateTime.Parse(byPair.RTBID_SUPPLIER_OPERATEDATE));

            int total = 0;
            var found = RTBIDSUPPLIERHelper.GetRTBID_SUPPLIERList(_transaction, ref total, new SearchModel<RTBIDSUPPLIERModel>
            {
                SearchParameter = new RTBIDSUPPLIERModel { RTBID_SUPPLIER_IDS = link.RTBID_SUPPLIER_ID + ",x" }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(9175002, Assert.Single(found).SUPPLIER_ID);

            Assert.True(RTBIDSUPPLIERHelper.DeleteRTBID_SUPPLIER(_transaction, link.RTBID_SUPPLIER_ID));
            // After the delete the detail still finds the row, with state 0: a soft delete.
            Assert.Equal(0, RTBIDSUPPLIERHelper.GetRTBID_SUPPLIERDetail(_transaction, link.RTBID_SUPPLIER_ID.Value).RTBID_SUPPLIER_STATE);
            // Saving with an unknown id fails instead of inserting.
            Assert.False(RTBIDSUPPLIERHelper.SynchroRTBID_SUPPLIER(_transaction, new RTBIDSUPPLIERModel { RTBID_SUPPLIER_ID = -9175001 }));
        }
    }
}
