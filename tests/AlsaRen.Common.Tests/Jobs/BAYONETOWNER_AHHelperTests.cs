/*
 * Checks the daily owner-stay reads of BAYONETOWNER_AHHelper on three 小型车 rows written under a
 * random service-area id. It covers a day range with a sort, a plate keyword alone, the paged
 * search by exact day, and a detail read by key.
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
    public class BAYONETOWNER_AHHelperTests
    {
        private readonly Transaction _transaction;

        public BAYONETOWNER_AHHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void OwnerDaysAreFilteredByDayRangeAndStayIsInMinutes()
        {
            int sp = new Random().Next(9000000, 9900000);
            var rows = new[] { (19870301, "皖A", 120), (19870302, "皖B", 30), (19870309, "皖C", 60) };
            int n = 0;
            foreach (var (day, plate, stay) in rows)
            {
                // Keys run sp*10, sp*10+1 and sp*10+2, and the T_ row also takes the key as its
                // BAYONETOWNER_AH_ID.
                var p = new Dictionary<string, object> { { "k", sp * 10L + n++ }, { "sp", sp }, { "d", day }, { "pl", plate }, { "s", stay } };
                _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_SELLDATA.V_BAYONETOWNER_AH (BAYONETOWNER_ID, SERVERPART_ID, STATISTICS_DATE, LICENSE_PLATE, VEHICLE_TYPE, STAY_TIMES) VALUES (@k, @sp, @d, @pl, '小型车', @s)", p);
                _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_SELLDATA.T_BAYONETOWNER_AH (BAYONETOWNER_AH_ID, BAYONETOWNER_ID, SERVERPART_ID, STATISTICS_DATE, LICENSE_PLATE, VEHICLE_TYPE, STAY_TIMES) VALUES (@k, @k, @sp, @d, @pl, '小型车', @s)", p);
            }

            // Days 19870301 to 19870305 keep 皖A and 皖B and drop 皖C (19870309). Sorted by stay
            // descending, 120 comes before 30.
            var list = BAYONETOWNER_AHHelper.GetBayonetOwnerAHList(_transaction, sp, "小型车", null, null, "STAY_TIMES", "DESC", "19870301", "19870305");
            Assert.Equal(new[] { "皖A", "皖B" }, list.Select(r => r.LICENSE_PLATE));
            // The stored 120 is asserted to read back as 2.
            Assert.Equal(2, list[0].STAY_TIMES);
            // With no sort and no day range, the keyword C on LICENSE_PLATE matches only 皖C, so
            // the nulls leave those filters off.
            Assert.Single(BAYONETOWNER_AHHelper.GetBayonetOwnerAHList(_transaction, sp, null, "LICENSE_PLATE", "C", null, null, null, null));

            int total = 0;
            var found = BAYONETOWNER_AHHelper.GetBAYONETOWNER_AHList(_transaction, ref total, new SearchModel<BAYONETOWNER_AHModel>
            {
                SearchParameter = new BAYONETOWNER_AHModel { SERVERPART_ID = sp, STATISTICS_DATE = 19870302 }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal("皖B", Assert.Single(found).LICENSE_PLATE);
            // Key sp*10+2 is the third row, 皖C.
            Assert.Equal("皖C", BAYONETOWNER_AHHelper.GetBAYONETOWNER_AHDetail(_transaction, sp * 10 + 2).LICENSE_PLATE);
        }
    }
}
