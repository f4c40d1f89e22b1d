/*
 * Checks monthly vehicle and revenue estimates for one area. Rows are saved through a helper, then
 * read back as a region → area → province tree whose totals and differences are checked against
 * the area's own row. The test then pages rows by province and month range and soft-deletes one.
 */
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class VEHICLEAMOUNTHelperTests
    {
        private readonly Transaction _transaction;

        public VEHICLEAMOUNTHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// Saves one row for area 9238001 in month 2024-03, with state 1.
        /// </summary>
        private void Add(string province, string type, int? count, double? adjusted, double? actual = null, int? total = null)
        {
            Assert.True(VEHICLEAMOUNTHelper.SynchroVEHICLEAMOUNT(_transaction, new VEHICLEAMOUNTModel
            {
                SERVERPART_ID = 9238001, STATISTICS_MONTH = "2024-03", VEHICLEAMOUNT_STATE = 1, PROVINCE_NAME = province, VEHICLE_TYPE = type,
                VEHICLE_COUNT = count, REVENUE_ADJAMOUNT = adjusted, REVENUE_ACTAMOUNT = actual, VEHICLE_TOTALCOUNT = total
            }));
        }

        [Fact]
        public void EstimateTreeSumsProvincesPerAreaAndComparesWithActualRevenue()
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME, SPREGIONTYPE_ID, SPREGIONTYPE_NAME) VALUES (9238001, 'area238', 9238, 'east')");
            // This row has no province: it carries the area's adjusted 1200, actual 1000 and total
            // 50.
            Add(null, null, null, 1200, 1000, 50);
            Add("AH", "1", 10, 700);
            Add("AH", "2", 2, 100);
            Add("JS", "1", 5, 500);
            // ZJ has zero vehicles and is expected to be left out of the area's provinces.
            Add("ZJ", "1", 0, 999);

            var region = Assert.Single(VEHICLEAMOUNTHelper.GetRevenueEstimateList(_transaction, "9238001", "202403", null));
            Assert.Equal("east", region.node.SPREGIONTYPE_NAME);
            var area = Assert.Single(region.children);
            Assert.Equal(new[] { "AH", "JS" }, area.children.Select(p => p.node.PROVINCE_NAME));
            // AH sums its two vehicle types: 10 + 2 = 12 vehicles and 700 + 100 = 800 adjusted,
            // with one child per type.
            Assert.Equal(12, area.children[0].node.VEHICLE_COUNT);
            Assert.Equal(800, area.children[0].node.REVENUE_ADJAMOUNT);
            Assert.Equal(2, area.children[0].children.Count);
            // Area vehicles are 12 from AH plus 5 from JS, giving 17.
            Assert.Equal(17, area.node.VEHICLE_COUNT);
            // The expected 200 matches 1200 adjusted minus 1000 actual, and a rate of 20 matches
            // 200 over 1000 as a percentage. The region has this one area, so it shows the same
            // rate.
            Assert.Equal(200, area.node.REVENUE_DIFF);
            Assert.Equal(20, area.node.DIFFERENCE_RATE);
            Assert.Equal(20, region.node.DIFFERENCE_RATE);

            int total = 0;
            // Only the JS and ZJ rows match the province filter, so total is 2; the month bounds
            // are given as days.
            var rows = VEHICLEAMOUNTHelper.GetVEHICLEAMOUNTList(_transaction, ref total, new SearchModel<VEHICLEAMOUNTModel>
            {
                SearchParameter = new VEHICLEAMOUNTModel { SERVERPART_IDS = "9238001", PROVINCE_NAMES = "JS,ZJ", STATISTICS_MONTH_Start = "2024-03-01", STATISTICS_MONTH_End = "2024-03-01" },
                PageIndex = 1, PageSize = 10
            });
            Assert.Equal(2, total);
            Assert.True(VEHICLEAMOUNTHelper.DeleteVEHICLEAMOUNT(_transaction, rows[0].VEHICLEAMOUNT_ID));
            // Deleting keeps the row with state 0.
            Assert.Equal((short)0, VEHICLEAMOUNTHelper.GetVEHICLEAMOUNTDetail(_transaction, rows[0].VEHICLEAMOUNT_ID.Value).VEHICLEAMOUNT_STATE);
            Assert.False(VEHICLEAMOUNTHelper.SynchroVEHICLEAMOUNT(_transaction, new VEHICLEAMOUNTModel { VEHICLEAMOUNT_ID = 999999938 }));
        }
    }
}
