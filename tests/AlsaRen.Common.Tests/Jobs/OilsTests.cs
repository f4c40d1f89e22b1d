/*
 * Tests the Oils revenue tables, built from T_GASDAILYSALES rows inserted directly.
 * GetOilsTypeRevenue groups one period's income into sub-periods, with a column per oil type.
 * GetOilsYearRevenue puts a period beside the same period one year earlier.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class OilsTests
    {
        private readonly Transaction _transaction;

        public OilsTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// Inserts one daily sale row. Ids must be unique, so callers add offsets to one random
        /// base.
        /// </summary>
        private void Sale(int id, DateTime day, string gas, decimal amount)
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_SELLDATA.T_GASDAILYSALES (GASDAILYSALES_ID, DAILYSETTLEDATE, GASTYPEANDNAME, ACTUALLYINCOMEAMOUNT) VALUES (@id, @d, @g, @a)",
                new Dictionary<string, object> { { "id", id }, { "d", day }, { "g", gas }, { "a", amount } });
        }

        [Fact]
        public void OilRevenueIsSplitByTypeAndComparedWithTheYearBefore()
        {
            // Random base id for this run; the four sales use base to base + 3.
            int id = new Random().Next(9000000, 9900000);
            Sale(id, new DateTime(1987, 3, 1), "0#柴油", 100m);
            Sale(id + 1, new DateTime(1987, 3, 1), "92#汽油", 50m);
            Sale(id + 2, new DateTime(1987, 5, 2), "92#汽油", 7m);
            Sale(id + 3, new DateTime(1986, 3, 9), "95#汽油", 30m);

            // Year mode over 1987 gives one row per month that has sales, named by two-digit
            // month: 03 and 05. In March the first oil type lands in ACTUALLYINCOMEAMOUNT2 (100)
            // and the second in ACTUALLYINCOMEAMOUNT3 (50).
            DataTable year = Oils.GetOilsTypeRevenue(_transaction, "Year", "1987");
            Assert.Equal(new[] { "03", "05" }, year.Rows.Cast<DataRow>().Select(r => r["TYPENAME"].ToString()));
            Assert.Equal(100m, Convert.ToDecimal(year.Rows[0]["ACTUALLYINCOMEAMOUNT2"]));
            Assert.Equal(50m, Convert.ToDecimal(year.Rows[0]["ACTUALLYINCOMEAMOUNT3"]));
            // Month mode names its rows by two-digit day, and all March 1987 sales fall on day 01.
            Assert.Equal("01", Oils.GetOilsTypeRevenue(_transaction, "Month", "1987/03").Rows.Cast<DataRow>().Single()["TYPENAME"]);

            // NOWYEAR sums March 1987 as 100 + 50 = 150; the 05/02 sale is outside that month.
            // OLDYEAR holds the one March 1986 sale of 30, which falls on day 09.
            DataTable compare = Oils.GetOilsYearRevenue(_transaction, "Month", "1987/03");
            Assert.Equal(150m, Convert.ToDecimal(compare.Select("TYPES = 'NOWYEAR'").Single()["ACTUALLYINCOMEAMOUNT"]));
            DataRow old = compare.Select("TYPES = 'OLDYEAR'").Single();
            Assert.Equal("09", old["TYPENAME"]);
            Assert.Equal(30m, Convert.ToDecimal(old["ACTUALLYINCOMEAMOUNT"]));
        }
    }
}
