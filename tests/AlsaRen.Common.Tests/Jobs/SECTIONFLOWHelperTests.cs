// SECTIONFLOWHelper: section flows saved in a batch and listed by day and service area, and the
// per-day and per-month bayonet analysis: each direction's traffic with its side's average
// revenue, and an empty opposite direction when only one has traffic.
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SECTIONFLOWHelperTests
    {
        private readonly Transaction _transaction;

        public SECTIONFLOWHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void BatchIsSavedWithDefaultsAndListedByDay()
        {
            // The first and second flows fall on 5 and 6 March for service area 9196101. The
            // third, at 23:00 on 4 March, is before the range, and the fourth belongs to 9196102.
            // Only the second sets SECTIONFLOW_STATUS and OPERATE_DATE.
            var flows = new List<SECTIONFLOWModel>
            {
                new SECTIONFLOWModel { SERVERPART_ID = 9196101, SERVERPART_REGION = "东", SECTIONFLOW_NUM = 120, STATISTICS_DATE = "2024/03/05" },
                new SECTIONFLOWModel { SERVERPART_ID = 9196101, SERVERPART_REGION = "西", SECTIONFLOW_NUM = 90, STATISTICS_DATE = "2024/03/06", SECTIONFLOW_STATUS = 2, OPERATE_DATE = 20240101000000 },
                new SECTIONFLOWModel { SERVERPART_ID = 9196101, SERVERPART_REGION = "东", STATISTICS_DATE = "2024/03/04 23:00:00" },
                new SECTIONFLOWModel { SERVERPART_ID = 9196102, SERVERPART_REGION = "东", STATISTICS_DATE = "2024/03/05" },
            };
            // The batch save writes each new SECTIONFLOW_ID back into its model, and the reads
            // below depend on that.
            SECTIONFLOWHelper.AddSectionFlow(_transaction, flows);
            SECTIONFLOWModel east = SECTIONFLOWHelper.GetSECTIONFLOWDetail(_transaction, flows[0].SECTIONFLOW_ID.Value);
            // An unset status is stored as 1 and an unset OPERATE_DATE as a number above
            // 20240101000000. The second flow's own status of 2 is kept.
            Assert.Equal((short)1, east.SECTIONFLOW_STATUS);
            Assert.True(east.OPERATE_DATE > 20240101000000);
            Assert.Equal((short)2, SECTIONFLOWHelper.GetSECTIONFLOWDetail(_transaction, flows[1].SECTIONFLOW_ID.Value).SECTIONFLOW_STATUS);

            int total = 0;
            // The 'x' in the id list doesn't stop the query. The day range includes both ends, and
            // dates come back as yyyy/MM/dd.
            var found = SECTIONFLOWHelper.GetSECTIONFLOWList(_transaction, ref total, new SearchModel<SECTIONFLOWModel>
            {
                SearchParameter = new SECTIONFLOWModel { SERVERPART_IDS = "9196101, x", STATISTICS_DATE_Start = "2024/03/05", STATISTICS_DATE_End = "2024/03/06" },
                PageIndex = 1, PageSize = 10, SortStr = "STATISTICS_DATE"
            });
            Assert.Equal(new[] { flows[0].SECTIONFLOW_ID, flows[1].SECTIONFLOW_ID }, found.Select(f => f.SECTIONFLOW_ID).ToArray());
            Assert.Equal("2024/03/05", found[0].STATISTICS_DATE);
            Assert.False(SECTIONFLOWHelper.SynchroSECTIONFLOW(_transaction, new SECTIONFLOWModel { SECTIONFLOW_ID = -9196001 }));
        }

        /// <summary>
        /// Inserts one day's vehicle count for service area 9196001, one side (东 or 西) and one
        /// vehicle type. The day is a yyyyMMdd number.
        /// </summary>
        private void Bayonet(int id, string region, string type, int count, int day)
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_SELLDATA.T_BAYONETDAILY_AH (BAYONETDAILY_AH_ID, SERVERPART_ID, SERVERPART_NAME, SERVERPART_REGION, VEHICLE_TYPE, VEHICLE_COUNT, STATISTICS_DATE) VALUES (@id, 9196001, 'sp196', @r, @t, @c, @d)",
                new Dictionary<string, object> { { "id", id }, { "r", region }, { "t", type }, { "c", count }, { "d", day } });
        }

        /// <summary>
        /// Inserts one day's revenue for 9196001 as two amounts, A and B, with state 1.
        /// </summary>
        private void Revenue(int id, int day, decimal a, decimal b)
        {
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_DASHBOARD.T_REVENUEDAILY (REVENUEDAILY_ID, SERVERPART_ID, STATISTICS_DATE, REVENUE_AMOUNT_A, REVENUE_AMOUNT_B, REVENUEDAILY_STATE) VALUES (@id, 9196001, @d, @a, @b, 1)",
                new Dictionary<string, object> { { "id", id }, { "d", day }, { "a", a }, { "b", b } });
        }

        [Fact]
        public void BayonetAnalysisPairsDirectionsWithTheirRevenue()
        {
            // On 5 March the east has 10 large and 5 small vehicles and the west has 7. On 6 March
            // only the east has traffic, 3 vehicles. 7 March has no bayonet data, only a section
            // flow row for 南.
            Bayonet(9196001, "东", "大型车", 10, 20240305);
            Bayonet(9196002, "东", "小型车", 5, 20240305);
            Bayonet(9196003, "西", "小型车", 7, 20240305);
            Bayonet(9196004, "东", "小型车", 3, 20240306);
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_SELLDATA.T_SECTIONFLOW (SECTIONFLOW_ID, SERVERPART_ID, SERVERPART_NAME, SERVERPART_REGION, STATISTICS_DATE) VALUES (9196001, 9196001, 'sp196', '南', 20240307)");
            // Revenue A is 100 then 0, and B is 50 then 40. There is none on 7 March.
            Revenue(9196001, 20240305, 100, 50);
            Revenue(9196002, 20240306, 0, 40);

            int total = 0;
            // Each of the three days is listed even without bayonet data, and dates come back as
            // yyyy-MM-dd.
            var days = SECTIONFLOWHelper.GetDailyBayonetAnalysis(_transaction, ref total, null, null, "STATISTICS_DATE", "9196001", null, null, null, "2024/03/05", "2024/03/07");
            Assert.Equal(new[] { "2024-03-05", "2024-03-06", "2024-03-07" }, days.Select(d => d.STATISTICS_DATE).ToArray());
            Assert.Equal(new[] { "东", "西" }, days[0].list.Select(r => r.SERVERPART_REGION).ToArray());
            // 15 is the east's 10 + 5 across vehicle types, and VEHICLE_COUNT_DXC keeps the 10
            // from 大型车 alone. The east gets amount A and the west gets amount B.
            Assert.Equal(15m, days[0].list[0].SERVERPART.VEHICLE_COUNT);
            Assert.Equal(10m, days[0].list[0].SERVERPART.VEHICLE_COUNT_DXC);
            Assert.Equal(100m, days[0].list[0].SERVERPART.REVENUE_AMOUNT);
            Assert.Equal(50m, days[0].list[1].SERVERPART.REVENUE_AMOUNT);
            // Only the east had traffic: it takes the other side's revenue and an empty west follows.
            Assert.Equal(new[] { "东", "西" }, days[1].list.Select(r => r.SERVERPART_REGION).ToArray());
            // 40 is that day's amount B, since A was 0.
            Assert.Equal(40m, days[1].list[0].SERVERPART.REVENUE_AMOUNT);
            Assert.Null(days[1].list[1].SERVERPART.VEHICLE_COUNT);
            // A day without bayonet rows takes its pair of sides from the section flow: 南 with 北,
            // each with zero vehicles.
            Assert.Equal(new[] { "南", "北" }, days[2].list.Select(r => r.SERVERPART_REGION).ToArray());
            Assert.Equal(0m, days[2].list[0].SERVERPART.VEHICLE_COUNT);

            // With the same range, the monthly call merges the days into one March entry.
            var month = Assert.Single(SECTIONFLOWHelper.GetServerpartSectionFlow(_transaction, ref total, null, null, "", "9196001", null, null, null, "2024/03/05", "2024/03/07"));
            Assert.Equal("2024-03", month.STATISTICS_DATE);
            var east = month.list.Single(r => r.SERVERPART_REGION == "东").SERVERPART;
            Assert.Equal(9m, east.VEHICLE_COUNT); // 18 cars over the 2 days with traffic
            // The east keeps 100, the only nonzero A. The west's 45 is the mean of B's 50 and 40.
            Assert.Equal(100m, east.REVENUE_AMOUNT);
            Assert.Equal(45m, month.list.Single(r => r.SERVERPART_REGION == "西").SERVERPART.REVENUE_AMOUNT);
        }
    }
}
