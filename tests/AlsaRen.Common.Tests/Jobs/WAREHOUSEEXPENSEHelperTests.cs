/*
 * Checks the warehouse allowance helper: rows are saved per warehouse, shop and month, then
 * filtered by a month range and state. A saved model is updated through the id written back on the
 * first save, then soft-deleted. Unknown ids are refused on save and delete, and a report call
 * with empty arguments returns nothing.
 */
using System.Linq;
using AlsaRen.Common.GeneralMethod.Seller;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class WAREHOUSEEXPENSEHelperTests
    {
        private readonly Transaction _transaction;

        public WAREHOUSEEXPENSEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void AllowanceIsSavedFilteredByMonthRangeAndSoftDeleted()
        {
            // Months are yyyyMM numbers; this row is 202403 with amount 800.5.
            var march = new WAREHOUSEEXPENSEModel
            {
                WAREHOUSE_ID = 9260001, WAREHOUSE_NAME = "store", SERVERPARTSHOP_ID = 9260101, SHOPNAME = "shop",
                STATISTICS_MONTH = 202403, EXPENSE_AMOUNT = 800.5, WAREHOUSEEXPENSE_STATE = 1, OPERATE_DATE = "2024/03/05 14:30:00"
            };
            Assert.True(WAREHOUSEEXPENSEHelper.SynchroWAREHOUSEEXPENSE(_transaction, march));
            Assert.True(WAREHOUSEEXPENSEHelper.SynchroWAREHOUSEEXPENSE(_transaction, new WAREHOUSEEXPENSEModel
            {
                WAREHOUSE_ID = 9260001, SERVERPARTSHOP_ID = 9260101, STATISTICS_MONTH = 202405, WAREHOUSEEXPENSE_STATE = 1
            }));

            int total = 0;
            // The range 202403 to 202404 takes March and leaves out the 202405 row.
            var found = WAREHOUSEEXPENSEHelper.GetWAREHOUSEEXPENSEList(_transaction, ref total, new SearchModel<WAREHOUSEEXPENSEModel>
            {
                SearchParameter = new WAREHOUSEEXPENSEModel { WAREHOUSE_IDS = "9260001", STATISTICS_MONTH_Start = "202403", STATISTICS_MONTH_End = "202404", WAREHOUSEEXPENSE_STATES = "1" },
                PageIndex = 1, PageSize = 10
            });
            WAREHOUSEEXPENSEModel row = Assert.Single(found);
            Assert.Equal(1, total);
            Assert.Equal(800.5, row.EXPENSE_AMOUNT);
            // OPERATE_DATE comes back as text starting with the year.
            Assert.StartsWith("2024", row.OPERATE_DATE);

            march.EXPENSE_AMOUNT = 300;
            // The first save wrote WAREHOUSEEXPENSE_ID into march, so this updates that row to
            // 300.
            Assert.True(WAREHOUSEEXPENSEHelper.SynchroWAREHOUSEEXPENSE(_transaction, march));
            Assert.Equal(300, WAREHOUSEEXPENSEHelper.GetWAREHOUSEEXPENSEDetail(_transaction, march.WAREHOUSEEXPENSE_ID.Value).EXPENSE_AMOUNT);
            Assert.False(WAREHOUSEEXPENSEHelper.SynchroWAREHOUSEEXPENSE(_transaction, new WAREHOUSEEXPENSEModel { WAREHOUSEEXPENSE_ID = 999999961 }));

            Assert.True(WAREHOUSEEXPENSEHelper.DeleteWAREHOUSEEXPENSE(_transaction, march.WAREHOUSEEXPENSE_ID));
            // Deleting keeps the row with state 0; an unknown id returns false.
            Assert.Equal(0, WAREHOUSEEXPENSEHelper.GetWAREHOUSEEXPENSEDetail(_transaction, march.WAREHOUSEEXPENSE_ID.Value).WAREHOUSEEXPENSE_STATE);
            Assert.False(WAREHOUSEEXPENSEHelper.DeleteWAREHOUSEEXPENSE(_transaction, 999999961));
        }

        [Fact]
        public void ReportWithoutUserIsEmpty()
        {
            // With "" and null as the last two arguments, the report is expected to be empty.
            Assert.Empty(WAREHOUSEEXPENSEHelper.GetWarehouseExpenseReport(_transaction, "202403", "202403", "9260001", "", null));
        }
    }
}
