// RTBUSINESSPROJECTHelper: contract-to-project links saved, paged in the given order, updated and deleted.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class RTBUSINESSPROJECTHelperTests
    {
        /// <summary>
        /// Contract id shared by both links, used to pick this test's rows out of the full list.
        /// </summary>
        private const int Compact = 9176001;
        private readonly Transaction _transaction;

        public RTBUSINESSPROJECTHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void LinksArePagedInOrderThenUpdatedAndDeleted()
        {
            // Projects are inserted in descending order, so the ascending order checked below must
            // come from the sort string and not from insert order.
            foreach (int project in new[] { 9176012, 9176011 })
                Assert.True(RTBUSINESSPROJECTHelper.SynchroRTBUSINESSPROJECT(_transaction, new RTBUSINESSPROJECTModel { REGISTERCOMPACT_ID = Compact, BUSINESSPROJECT_ID = project }));

            int total = 0;
            // A page size of 100000 brings every row back in one page, which lets total be
            // compared with the count.
            var all = RTBUSINESSPROJECTHelper.GetRTBUSINESSPROJECTList(_transaction, ref total, 1, 100000, "REGISTERCOMPACT_ID DESC, BUSINESSPROJECT_ID");
            // The first page holds every row, so total must equal the number returned.
            Assert.Equal(total, all.Count);
            var mine = all.Where(l => l.REGISTERCOMPACT_ID == Compact).ToList();
            // Within one REGISTERCOMPACT_ID the second sort key, BUSINESSPROJECT_ID, orders the
            // links ascending.
            Assert.Equal(new int?[] { 9176011, 9176012 }, mine.Select(l => l.BUSINESSPROJECT_ID));

            // mine[0] is the 9176011 link, which is then moved to project 9176013.
            var link = mine[0];
            link.BUSINESSPROJECT_ID = 9176013;
            Assert.True(RTBUSINESSPROJECTHelper.SynchroRTBUSINESSPROJECT(_transaction, link));
            Assert.Equal(9176013, RTBUSINESSPROJECTHelper.GetRTBUSINESSPROJECTDetail(_transaction, link.RTBUSINESSPROJECT_ID.Value).BUSINESSPROJECT_ID);
            Assert.True(RTBUSINESSPROJECTHelper.DeleteRTBUSINESSPROJECT(_transaction, link.RTBUSINESSPROJECT_ID));
            // After the delete the detail returns an object whose id is null, not null itself, so
            // the row is gone and not merely flagged.
            Assert.Null(RTBUSINESSPROJECTHelper.GetRTBUSINESSPROJECTDetail(_transaction, link.RTBUSINESSPROJECT_ID.Value).RTBUSINESSPROJECT_ID);
            // A second delete of the same id finds no row and returns false.
            Assert.False(RTBUSINESSPROJECTHelper.DeleteRTBUSINESSPROJECT(_transaction, link.RTBUSINESSPROJECT_ID));
            // An update of an id that does not exist returns false.
            Assert.False(RTBUSINESSPROJECTHelper.SynchroRTBUSINESSPROJECT(_transaction, new RTBUSINESSPROJECTModel { RTBUSINESSPROJECT_ID = -9176001 }));
        }
    }
}
