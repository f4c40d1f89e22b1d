/*
 * Checks the monthly owner-stay reads of BAYONETOWNERMONTH_AHHelper against four rows written
 * under a random service-area id, so every filter is tested on this test's rows alone. Each call
 * narrows the same rows a different way. The first uses vehicle type, plate keyword and a month
 * range. The second uses an open month range sorted by stay. Then come the paged search by exact
 * month and a detail read by key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BAYONETOWNERMONTH_AHHelperTests
    {
        private readonly Transaction _transaction;

        public BAYONETOWNERMONTH_AHHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void OwnerMonthsAreFilteredByMonthRangeAndStayIsInMinutes()
        {
            // Ids from 9000000 to 9899999 are drawn here, and every query below filters on sp.
            int sp = new Random().Next(9000000, 9900000);
            var rows = new[] { (198702, "皖A", "小型车", 600), (198703, "苏B", "小型车", 90), (198703, "皖C", "大型车", 60), (198705, "皖D", "小型车", 70) };
            int n = 0;
            foreach (var (month, plate, type, stay) in rows)
            {
                // Keys are sp*10 plus the row index, so the first row, 皖A, has key sp*10, which
                // the detail read at the end uses.
                var p = new Dictionary<string, object> { { "k", sp * 10L + n++ }, { "sp", sp }, { "m", month }, { "pl", plate }, { "t", type }, { "s", stay } };
                // The same row goes into both the V_ and the T_ table under one key, so the list
                // and detail reads find it whichever table they query.
                _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_SELLDATA.V_BAYONETOWNERMONTH_AH (BAYONETOWNERMONTH_ID, SERVERPART_ID, STATISTICS_MONTH, LICENSE_PLATE, VEHICLE_TYPE, STAY_TIMES, VEHICLE_COUNT) VALUES (@k, @sp, @m, @pl, @t, @s, 3)", p);
                _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_SELLDATA.T_BAYONETOWNERMONTH_AH (BAYONETOWNERMONTH_ID, SERVERPART_ID, STATISTICS_MONTH, LICENSE_PLATE, VEHICLE_TYPE, STAY_TIMES, VEHICLE_COUNT) VALUES (@k, @sp, @m, @pl, @t, @s, 3)", p);
            }

            // Of the 小型车 rows with 皖 in the plate, 皖A (198702) and 皖D (198705), only 皖A lies
            // between 198702 and 198704.
            var list = BAYONETOWNERMONTH_AHHelper.GetBayonetOwnerMonthAHList(_transaction, sp, "小型车", "LICENSE_PLATE", "皖", "STATISTICS_MONTH", "DESC", "198702", "198704");
            Assert.Equal("皖A", Assert.Single(list).LICENSE_PLATE);
            // The stored stay of 600 is asserted to read back as 10.
            Assert.Equal(10, list[0].STAY_TIMES);
            // Start 198703 drops 皖A, and the unparsable end "x" leaves 皖D (198705) in, so no upper
            // bound applies. Ascending stays 60, 70 and 90 give 皖C, 皖D, 苏B.
            var sorted = BAYONETOWNERMONTH_AHHelper.GetBayonetOwnerMonthAHList(_transaction, sp, null, null, null, "STAY_TIMES", "ASC", "198703", "x");
            Assert.Equal(new[] { "皖C", "皖D", "苏B" }, sorted.Select(r => r.LICENSE_PLATE));

            int total = 0;
            var found = BAYONETOWNERMONTH_AHHelper.GetBAYONETOWNERMONTH_AHList(_transaction, ref total, new SearchModel<BAYONETOWNERMONTH_AHModel>
            {
                SearchParameter = new BAYONETOWNERMONTH_AHModel { SERVERPART_ID = sp, STATISTICS_MONTH = 198703 }, PageIndex = 1, PageSize = 10
            });
            // Exact month 198703 matches 苏B and 皖C.
            Assert.Equal(2, found.Count);
            Assert.Equal("皖A", BAYONETOWNERMONTH_AHHelper.GetBAYONETOWNERMONTH_AHDetail(_transaction, sp * 10).LICENSE_PLATE);
        }
    }
}
