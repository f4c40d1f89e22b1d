// RTMERCHANTSHelper: a merchant's contact saved, listed, updated and soft-deleted.
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class RTMERCHANTSHelperTests
    {
        private readonly Transaction _transaction;

        public RTMERCHANTSHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void ContactIsSavedListedAndSoftDeleted()
        {
            // Inserts a merchant contact with state 1 and service area 9180.
            Assert.True(RTMERCHANTSHelper.SynchroRTMERCHANTS(_transaction, new RTMERCHANTSModel { MERCHANTS_ID = 9180001, MERCHANTS_TYPE = "1000", RTMERCHANTS_LINKMAN = "Zhao", RTMERCHANTS_STATE = 1, SERVERPART_ID = 9180 }));

            int total = 0;
            // Finds the contact by MERCHANTS_ID; exactly one row is expected.
            RTMERCHANTSModel row = Assert.Single(RTMERCHANTSHelper.GetRTMERCHANTSList(_transaction, ref total, new SearchModel<RTMERCHANTSModel>
            {
                SearchParameter = new RTMERCHANTSModel { MERCHANTS_ID = 9180001 }, PageIndex = 1, PageSize = 10
            }));
            Assert.Equal("Zhao", row.RTMERCHANTS_LINKMAN);
            Assert.Equal(9180, row.SERVERPART_ID);

            // The row carries its id, so this save updates the mobile phone.
            row.RTMERCHANTS_MOBILEPHONE = "139180";
            Assert.True(RTMERCHANTSHelper.SynchroRTMERCHANTS(_transaction, row));
            Assert.True(RTMERCHANTSHelper.DeleteRTMERCHANTS(_transaction, row.RTMERCHANTS_ID));
            // The detail still returns the row after the delete, so the delete is soft.
            RTMERCHANTSModel detail = RTMERCHANTSHelper.GetRTMERCHANTSDetail(_transaction, row.RTMERCHANTS_ID.Value);
            // The phone written by the update is kept, and the state is now 0.
            Assert.Equal("139180", detail.RTMERCHANTS_MOBILEPHONE);
            Assert.Equal((short)0, detail.RTMERCHANTS_STATE);
            // An update of an id that does not exist returns false.
            Assert.False(RTMERCHANTSHelper.SynchroRTMERCHANTS(_transaction, new RTMERCHANTSModel { RTMERCHANTS_ID = -9180001 }));
        }
    }
}
