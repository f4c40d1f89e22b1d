// MEETINGHelper: supervisors' meetings saved with a yyyyMMddHHmmss date, listed by day range and area, soft-deleted.
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class MEETINGHelperTests
    {
        /// <summary>
        /// Serverpart id both meetings are saved under and searched by.
        /// </summary>
        private const int Serverpart = 9128001;
        private readonly Transaction _transaction;

        public MEETINGHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void MeetingsAreListedByDayRangeAndSoftDeleted()
        {
            // This meeting falls on the last day of the search range; the second is on the next
            // day and must be left out.
            var meeting = new MEETINGModel { MEETING_GUID = "mt128", SERVERPART_ID = Serverpart, MEETING_DATE = "2023/05/31 18:00:00", MEETING_PLACE = "hall", MEETING_STATE = 1 };
            Assert.True(MEETINGHelper.SynchroMEETING(_transaction, meeting));
            Assert.True(MEETINGHelper.SynchroMEETING(_transaction, new MEETINGModel { MEETING_GUID = "mt128b", SERVERPART_ID = Serverpart, MEETING_DATE = "2023/06/01 08:00:00", MEETING_STATE = 1 }));

            int total = 0;
            // SERVERPART_IDS is a comma list whose non-number entry "x" does not stop the search;
            // the end bound's 09:00 is earlier than the meeting's 18:00, yet the meeting is found,
            // so only the day of the end bound counts.
            var found = MEETINGHelper.GetMEETINGList(_transaction, ref total, new SearchModel<MEETINGModel>
            {
                SearchParameter = new MEETINGModel { SERVERPART_IDS = Serverpart + ",x", MEETING_DATE_Start = "2023/05/01", MEETING_DATE_End = "2023/05/31 09:00" }, PageIndex = 1, PageSize = 10
            });
            var row = Assert.Single(found);
            Assert.Equal("mt128", row.MEETING_GUID);
            Assert.Equal("hall", row.MEETING_PLACE);

            // The save filled in meeting.MEETING_ID, which delete and detail use here.
            Assert.True(MEETINGHelper.DeleteMEETING(_transaction, meeting.MEETING_ID));
            // Delete sets MEETING_STATE to 0; the row itself is still readable.
            Assert.Equal(0, MEETINGHelper.GetMEETINGDetail(_transaction, meeting.MEETING_ID.Value).MEETING_STATE);
            Assert.False(MEETINGHelper.SynchroMEETING(_transaction, new MEETINGModel { MEETING_ID = -9128001 }));
            Assert.False(MEETINGHelper.DeleteMEETING(_transaction, -9128001));
        }
    }
}
