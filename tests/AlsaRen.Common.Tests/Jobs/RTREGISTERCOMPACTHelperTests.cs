// RTREGISTERCOMPACTHelper: a registered contract's link to a service area, found by its own id or
// by the contract's, and deleted.
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// Shares the "Database" collection, so xUnit never runs it alongside the other classes that
    /// use the same transaction.
    /// </summary>
    [Collection("Database")]
    public class RTREGISTERCOMPACTHelperTests
    {
        private readonly Transaction _transaction;

        public RTREGISTERCOMPACTHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void LinkIsFoundByEitherIdAndDeleted()
        {
            Assert.True(RTREGISTERCOMPACTHelper.SynchroRTREGISTERCOMPACT(_transaction, new RTREGISTERCOMPACTModel { REGISTERCOMPACT_ID = 9184001, SERVERPART_ID = 9184, PROVINCE_CODE = 340000 }));

            // Detail takes the link's own id second and the contract id third. Passing null first
            // looks the link up by contract 9184001.
            RTREGISTERCOMPACTModel byContract = RTREGISTERCOMPACTHelper.GetRTREGISTERCOMPACTDetail(_transaction, null, 9184001);
            Assert.Equal(9184, byContract.SERVERPART_ID);
            byContract.SERVERPART_ID = 9185;
            // byContract now holds the generated RTREGISTERCOMPACT_ID, so this Synchro updates the
            // existing link to area 9185 instead of adding one.
            Assert.True(RTREGISTERCOMPACTHelper.SynchroRTREGISTERCOMPACT(_transaction, byContract));
            // Reading back by the link's own id, with the contract id null, shows the updated
            // area.
            Assert.Equal(9185, RTREGISTERCOMPACTHelper.GetRTREGISTERCOMPACTDetail(_transaction, byContract.RTREGISTERCOMPACT_ID, null).SERVERPART_ID);

            int total = 0;
            var search = new SearchModel<RTREGISTERCOMPACTModel> { SearchParameter = new RTREGISTERCOMPACTModel { REGISTERCOMPACT_ID = 9184001 }, PageIndex = 1, PageSize = 10 };
            Assert.Equal(340000, Assert.Single(RTREGISTERCOMPACTHelper.GetRTREGISTERCOMPACTList(_transaction, ref total, search)).PROVINCE_CODE);

            Assert.True(RTREGISTERCOMPACTHelper.DeleteRTREGISTERCOMPACT(_transaction, byContract.RTREGISTERCOMPACT_ID));
            // After the delete, Detail returns an empty model with a null id, not null itself.
            Assert.Null(RTREGISTERCOMPACTHelper.GetRTREGISTERCOMPACTDetail(_transaction, null, 9184001).RTREGISTERCOMPACT_ID);
            // A second delete of the same id finds nothing and returns false.
            Assert.False(RTREGISTERCOMPACTHelper.DeleteRTREGISTERCOMPACT(_transaction, byContract.RTREGISTERCOMPACT_ID));
        }
    }
}
