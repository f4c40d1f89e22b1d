// SHOPCOUNTHelper: daily counts of open and selling shops per service area, by area and yyyyMMdd range.
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SHOPCOUNTHelperTests
    {
        /// <summary>
        /// The area id for the seeded area, its daily count rows and both queries.
        /// </summary>
        private const int Serverpart = 9209001;
        private readonly Transaction _transaction;

        public SHOPCOUNTHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void CountsAreListedByAreaAndDayRange()
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME, SPREGIONTYPE_NAME) VALUES (@sp, 'sp209', 'north')", new Dictionary<string, object> { { "sp", Serverpart } });
            // Row ids run up from 9209010, one per insert, through the post-increment below.
            int id = 9209010;
            // OPERATE_DATE is stored as a yyyyMMdd number; the rows fall on May 1, May 31 and June
            // 1 with SHOP_BUSINESSCOUNT 5, 6 and 7.
            foreach (var (date, open) in new[] { (20230501, 5), (20230531, 6), (20230601, 7) })
                _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SHOPCOUNT (SHOPCOUNT_ID, SERVERPART_ID, SHOP_TOTALCOUNT, SHOP_BUSINESSCOUNT, SHOP_REVENUECOUNT, OPERATE_DATE, SPREGIONTYPE_NAME) VALUES (@id, @sp, 10, @o, 3, @d, 'north')",
                    new Dictionary<string, object> { { "id", id++ }, { "sp", Serverpart }, { "o", open }, { "d", date } });

            int total = 0;
            // With no search model, the slash dates 2023/05/01 to 2023/05/31 are expected to match
            // both end days, so only the June row is left out and total is 2.
            var counts = SHOPCOUNTHelper.GetSHOPCOUNTList(_transaction, ref total, null, "2023/05/01", "2023/05/31", Serverpart.ToString());
            Assert.Equal(2, total);
            // No sort is given here, so the test orders the rows itself before comparing.
            Assert.Equal(new short?[] { 5, 6 }, counts.OrderBy(c => c.OPERATE_DATE).Select(c => c.SHOP_BUSINESSCOUNT));
            Assert.Equal("north", counts[0].SPREGIONTYPE_NAME);

            // With PageSize 1 only one row comes back, yet total counts all three; DESC order
            // makes that row June 1.
            var paged = SHOPCOUNTHelper.GetSHOPCOUNTList(_transaction, ref total, new SearchModel<SHOPCOUNTModel>
            {
                SearchParameter = new SHOPCOUNTModel { SERVERPART_ID = Serverpart }, SortStr = "OPERATE_DATE DESC", PageIndex = 1, PageSize = 1
            });
            Assert.Equal(3, total);
            Assert.Equal(20230601, Assert.Single(paged).OPERATE_DATE);
        }
    }
}
