/*
 * Exercises MESSAGEHelper against the shared database transaction. Two messages are saved for one
 * recipient, then listed under two sort strings and an accept-code filter. Their state is changed
 * only for that recipient, and one is deleted. The delete is checked through the detail read,
 * which still returns the row.
 */
using System;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection run one after another, not in parallel.
    /// </summary>
    [Collection("Database")]
    public class MESSAGEHelperTests
    {
        /// <summary>
        /// Recipient staff ID that every save and list below filters on.
        /// </summary>
        private const int Staff = 9000130;
        private readonly Transaction _transaction;

        public MESSAGEHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// Lists the first page of up to ten messages for Staff with the given sort string; the
        /// total is passed by ref and discarded.
        /// </summary>
        private System.Collections.Generic.List<MESSAGEModel> List(string sort)
        {
            int total = 0;
            return MESSAGEHelper.GetMESSAGEList(_transaction, ref total, new SearchModel<MESSAGEModel>
            {
                SearchParameter = new MESSAGEModel { RECSTAFF_ID = Staff }, SortStr = sort, PageIndex = 1, PageSize = 10
            });
        }

        [Fact]
        public void MessagesAreListedNewestFirstAndMarkedRead()
        {
            Assert.True(MESSAGEHelper.SynchroMESSAGE(_transaction, new MESSAGEModel { RECSTAFF_ID = Staff, MESSAGE_TITLE = "old", SEND_DATE = "2024/01/02 03:04:05", ACCEPT_CODE = "A1", MESSAGE_STATE = 1 }));
            Assert.True(MESSAGEHelper.SynchroMESSAGE(_transaction, new MESSAGEModel { RECSTAFF_ID = Staff, MESSAGE_TITLE = "new", SEND_DATE = "2024/02/02 03:04:05", ACCEPT_CODE = "A2", MESSAGE_STATE = 1 }));

            // A sort string with text after a semicolon still lists newest first, and SEND_DATE
            // comes back in the same yyyy/MM/dd HH:mm:ss form it was saved in.
            var list = List("SEND_DATE; DROP");
            Assert.Equal(new[] { "new", "old" }, list.Select(m => m.MESSAGE_TITLE));
            Assert.Equal("2024/02/02 03:04:05", list[0].SEND_DATE);
            Assert.Equal(new[] { "old", "new" }, List("SEND_DATE asc").Select(m => m.MESSAGE_TITLE));
            int total = 0;
            var byCode = MESSAGEHelper.GetMESSAGEList(_transaction, ref total, new SearchModel<MESSAGEModel> { SearchParameter = new MESSAGEModel { ACCEPT_CODE = "A1", RECSTAFF_ID = Staff }, PageIndex = 1, PageSize = 10 });
            Assert.Equal("old", Assert.Single(byCode).MESSAGE_TITLE);

            // The ID list is comma separated; a non-numeric entry beside a valid ID still lets the
            // call succeed and move the message to state 2.
            Assert.True(MESSAGEHelper.SetMessageState(_transaction, list[0].MESSAGE_ID + ", x", Staff, 2));
            // Another staff member gets false, and the state read below is still 2, not 3.
            Assert.False(MESSAGEHelper.SetMessageState(_transaction, list[0].MESSAGE_ID.ToString(), Staff + 1, 3));
            Assert.Equal((short)2, MESSAGEHelper.GetMESSAGEDetail(_transaction, list[0].MESSAGE_ID.Value).MESSAGE_STATE);
            // Deleting keeps the row and sets MESSAGE_STATE to 0, so the detail read still finds
            // it.
            Assert.True(MESSAGEHelper.DeleteMESSAGE(_transaction, list[1].MESSAGE_ID));
            Assert.Equal((short)0, MESSAGEHelper.GetMESSAGEDetail(_transaction, list[1].MESSAGE_ID.Value).MESSAGE_STATE);
        }
    }
}
