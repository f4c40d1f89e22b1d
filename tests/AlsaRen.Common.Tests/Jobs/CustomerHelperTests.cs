// CustomerHelper: a service area's customer make-up for one month, as counts or as amounts,
// split into male, female and the four age groups; nothing without an area filter.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class CustomerHelperTests
    {
        private readonly Transaction _transaction;

        public CustomerHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void CustomerRatioComesFromTheMonthOfTheArea()
        {
            // The other month's row is all nines, so any value taken from it would break the
            // asserts.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_SELLDATA.T_CUSTOMERGROUP (SERVERPART_ID, SERVERPART_CODE, STATISTICS_MONTH, COUNT_00, COUNT_90, COUNT_80, COUNT_70, COUNT_MALE, COUNT_FEMALE) VALUES
                (9546001, 'S46', 202403, 1, 2, 3, 4, 60, 40), (9546001, 'S46', 202402, 9, 9, 9, 9, 9, 9)");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_SELLDATA.T_CUSTOMERGROUP_AMOUNT (CUSTOMERGROUP_AMOUNT_ID, SERVERPART_ID, SERVERPART_CODE, STATISTICS_MONTH, AMOUNT_00, AMOUNT_90, AMOUNT_80, AMOUNT_70, AMOUNT_MALE, AMOUNT_FEMALE) VALUES (9546001, 9546001, 'S46', 202403, 10, 20, 30, 40, 600, 400)");

            // Type 1 reads counts by area id. Male is 60, and the age series follows COUNT_00, 90,
            // 80 and 70 as 1, 2, 3, 4.
            var counts = CustomerHelper.GetCustomerRatio(_transaction, 1, null, 9546001, "", 202403);
            Assert.Equal(new[] { "男性", "女性", "年龄" }, counts.Select(c => c.name));
            Assert.Equal(new[] { 60m }, counts[0].data);
            Assert.Equal(new[] { 1m, 2m, 3m, 4m }, counts[2].data);
            // Type 2 reads the amounts table, found here by area code alone, and gives female 400.
            var amounts = CustomerHelper.GetCustomerRatio(_transaction, 2, null, null, "S46", 202403);
            Assert.Equal(new[] { 400m }, amounts[1].data);
            // With neither id nor code the result is empty, and type 3 is empty too, even for a
            // known area.
            Assert.Empty(CustomerHelper.GetCustomerRatio(_transaction, 1, null, null, "", 202403));
            Assert.Empty(CustomerHelper.GetCustomerRatio(_transaction, 3, null, 9546001, "", 202403));
        }
    }
}
