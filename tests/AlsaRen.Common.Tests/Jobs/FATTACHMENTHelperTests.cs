/*
 * Checks that FATTACHMENTHelper saves an attachment for process instance 9000111 that the list and
 * detail calls return for type 0 but not type 1, then renames it, deletes it, and refuses a second
 * delete.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class FATTACHMENTHelperTests
    {
        private readonly Transaction _transaction;

        public FATTACHMENTHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void AttachmentIsSavedToRunningAndReadFromTheTableDataTypeNames()
        {
            // CREATEDATE carries whole seconds, and the read-back below compares it exactly, so
            // the stored value must keep its time of day to the second.
            Assert.True(FATTACHMENTHelper.SynchroATTACHMENT(_transaction, new FATTACHMENTModel { PROINST_ID = 9000111, ATTACHMENT_NAME = "a.pdf", CREATEDATE = new DateTime(2024, 3, 4, 5, 6, 7) }));

            FATTACHMENTModel row = Assert.Single(FATTACHMENTHelper.GetATTACHMENTList(_transaction, 9000111, 0));
            Assert.Equal("a.pdf", row.ATTACHMENT_NAME);
            Assert.Equal(new DateTime(2024, 3, 4, 5, 6, 7), row.CREATEDATE);
            Assert.Empty(FATTACHMENTHelper.GetATTACHMENTList(_transaction, 9000111, 1));
            // Reading the same ID with type 1 returns an empty model with a null ID rather than
            // throwing.
            Assert.Null(FATTACHMENTHelper.GetATTACHMENTDetail(_transaction, row.ATTACHMENT_ID.Value, 1).ATTACHMENT_ID);

            row.ATTACHMENT_NAME = "b.pdf";
            Assert.True(FATTACHMENTHelper.SynchroATTACHMENT(_transaction, row));
            Assert.Equal("b.pdf", FATTACHMENTHelper.GetATTACHMENTDetail(_transaction, row.ATTACHMENT_ID.Value, 0).ATTACHMENT_NAME);
            Assert.True(FATTACHMENTHelper.DeleteATTACHMENT(_transaction, row.ATTACHMENT_ID));
            // After the delete the list is empty, so the row is removed rather than marked, and a
            // repeat delete returns false.
            Assert.Empty(FATTACHMENTHelper.GetATTACHMENTList(_transaction, 9000111, 0));
            Assert.False(FATTACHMENTHelper.DeleteATTACHMENT(_transaction, row.ATTACHMENT_ID));
        }
    }
}
