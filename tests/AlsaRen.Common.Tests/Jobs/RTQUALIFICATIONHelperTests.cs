// RTQUALIFICATIONHelper: a qualification's link to a table row, saved, listed, updated, deleted.
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// xUnit runs classes that share the "Database" collection one at a time, so these steps never
    /// interleave with other classes on the shared transaction.
    /// </summary>
    [Collection("Database")]
    public class RTQUALIFICATIONHelperTests
    {
        /// <summary>
        /// Every helper call below goes through this one transaction, which comes from the fixture.
        /// </summary>
        private readonly Transaction _transaction;

        public RTQUALIFICATIONHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void LinkIsSavedListedUpdatedAndDeleted()
        {
            // No RTQUALIFICATION_ID is set, so Synchro inserts a new link and returns true. The
            // 9183xxx ids keep this class's rows apart from rows written by other classes.
            Assert.True(RTQUALIFICATIONHelper.SynchroRTQUALIFICATION(_transaction, new RTQUALIFICATIONModel { QUALIFICATION_ID = 9183001, TABLE_ID = 9183002, TABLE_NAME = "T_SUPPLIER", STAFF_NAME = "q183" }));

            int total = 0;
            var search = new SearchModel<RTQUALIFICATIONModel> { SearchParameter = new RTQUALIFICATIONModel { QUALIFICATION_ID = 9183001, TABLE_NAME = "T_SUPPLIER" }, PageIndex = 1, PageSize = 10 };
            RTQUALIFICATIONModel row = Assert.Single(RTQUALIFICATIONHelper.GetRTQUALIFICATIONList(_transaction, ref total, search));
            Assert.Equal(9183002, row.TABLE_ID);

            row.STAFF_NAME = "q183 changed";
            Assert.True(RTQUALIFICATIONHelper.SynchroRTQUALIFICATION(_transaction, row));
            // The listed row carries its generated id, so Synchro updates that row instead of
            // inserting one, and the detail read shows the new name.
            Assert.Equal("q183 changed", RTQUALIFICATIONHelper.GetRTQUALIFICATIONDetail(_transaction, row.RTQUALIFICATION_ID.Value).STAFF_NAME);

            Assert.True(RTQUALIFICATIONHelper.DeleteRTQUALIFICATION(_transaction, row.RTQUALIFICATION_ID));
            Assert.Empty(RTQUALIFICATIONHelper.GetRTQUALIFICATIONList(_transaction, ref total, search));
            // Synchro with an id that matches no row returns false rather than inserting.
            Assert.False(RTQUALIFICATIONHelper.SynchroRTQUALIFICATION(_transaction, new RTQUALIFICATIONModel { RTQUALIFICATION_ID = -9183001 }));
        }
    }
}
