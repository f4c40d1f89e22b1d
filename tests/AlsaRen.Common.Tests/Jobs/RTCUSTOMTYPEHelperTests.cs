// RTCUSTOMTYPEHelper: a custom type's link to a commodity, saved, listed, updated and deleted.
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class RTCUSTOMTYPEHelperTests
    {
        private readonly Transaction _transaction;

        public RTCUSTOMTYPEHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void LinkIsSavedListedUpdatedAndDeleted()
        {
            // Inserts a link whose OPERATE_DATE carries a time of 08:00.
            Assert.True(RTCUSTOMTYPEHelper.SynchroRTCUSTOMTYPE(_transaction, new RTCUSTOMTYPEModel { CUSTOMTYPE_ID = 9178001, COMMODITY_BUSINESS_ID = 9178002, OPERATE_DATE = new DateTime(2024, 3, 5, 8, 0, 0) }));

            int total = 0;
            // The same search is reused after the delete to show the link is gone.
            var search = new SearchModel<RTCUSTOMTYPEModel> { SearchParameter = new RTCUSTOMTYPEModel { CUSTOMTYPE_ID = 9178001 }, PageIndex = 1, PageSize = 10 };
            RTCUSTOMTYPEModel row = Assert.Single(RTCUSTOMTYPEHelper.GetRTCUSTOMTYPEList(_transaction, ref total, search));
            Assert.Equal(9178002, row.COMMODITY_BUSINESS_ID);
            // The list returns the full date and time that was saved.
            Assert.Equal(new DateTime(2024, 3, 5, 8, 0, 0), row.OPERATE_DATE);

            row.COMMODITY_BUSINESS_ID = 9178003;
            // The row read from the list carries its id, so this save updates the commodity
            // instead of inserting.
            Assert.True(RTCUSTOMTYPEHelper.SynchroRTCUSTOMTYPE(_transaction, row));
            Assert.Equal(9178003, RTCUSTOMTYPEHelper.GetRTCUSTOMTYPEDetail(_transaction, row.RTCUSTOMTYPE_ID.Value).COMMODITY_BUSINESS_ID);

            Assert.True(RTCUSTOMTYPEHelper.DeleteRTCUSTOMTYPE(_transaction, row.RTCUSTOMTYPE_ID));
            // Once deleted, the link no longer appears in a search by its custom type.
            Assert.Empty(RTCUSTOMTYPEHelper.GetRTCUSTOMTYPEList(_transaction, ref total, search));
            // An update of an id that does not exist returns false.
            Assert.False(RTCUSTOMTYPEHelper.SynchroRTCUSTOMTYPE(_transaction, new RTCUSTOMTYPEModel { RTCUSTOMTYPE_ID = -9178001 }));
        }
    }
}
