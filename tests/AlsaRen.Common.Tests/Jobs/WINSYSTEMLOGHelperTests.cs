/*
 * Writes a log row and finds it among the rows already in the table by a unique message. It then
 * uses the total count to page to the last row, updates the log and deletes it, and checks that an
 * unknown or repeated id reports false.
 */
using System;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class WINSYSTEMLOGHelperTests
    {
        private readonly Transaction _transaction;

        public WINSYSTEMLOGHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void LogIsWrittenPagedUpdatedAndDeleted()
        {
            // A fresh GUID makes the message unique among the rows already in the table.
            string message = "log-" + Guid.NewGuid().ToString("N");
            Assert.True(WINSYSTEMLOGHelper.SynchroWINSYSTEMLOG(_transaction, new WINSYSTEMLOGModel { LOG_MESSAGE = message, SHOPCODE = "01", DATASTATE = 1 }));
            int total = 0;
            WINSYSTEMLOGModel log = Assert.Single(WINSYSTEMLOGHelper.GetWINSYSTEMLOGList(_transaction, ref total, 1, 100000), l => l.LOG_MESSAGE == message);
            // The first call set total by ref. Used as the page number with a page size of 1, it
            // points at the last row: a total of 37 gives page 37, which holds row 37 alone.
            Assert.Single(WINSYSTEMLOGHelper.GetWINSYSTEMLOGList(_transaction, ref total, total, 1));

            log.SHOPCODE = "02";
            Assert.True(WINSYSTEMLOGHelper.SynchroWINSYSTEMLOG(_transaction, log));
            Assert.Equal("02", WINSYSTEMLOGHelper.GetWINSYSTEMLOGDetail(_transaction, log.WINSYSTEMLOG_ID.Value).SHOPCODE);
            // An id that has no row makes the update return false.
            Assert.False(WINSYSTEMLOGHelper.SynchroWINSYSTEMLOG(_transaction, new WINSYSTEMLOGModel { WINSYSTEMLOG_ID = 999999991 }));
            Assert.True(WINSYSTEMLOGHelper.DeleteWINSYSTEMLOG(_transaction, log.WINSYSTEMLOG_ID));
            // A second delete of the same id finds nothing and returns false.
            Assert.False(WINSYSTEMLOGHelper.DeleteWINSYSTEMLOG(_transaction, log.WINSYSTEMLOG_ID));
        }
    }
}
