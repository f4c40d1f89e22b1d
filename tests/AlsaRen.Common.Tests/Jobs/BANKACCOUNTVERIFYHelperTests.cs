// BANKACCOUNTVERIFYHelper: bank reconciliation rows listed by service area and date range, and
// summed per day with each business project's royalty counted once.
using System;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BANKACCOUNTVERIFYHelperTests
    {
        private readonly Transaction _transaction;

        public BANKACCOUNTVERIFYHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void RowsAreListedAndSummedPerDay()
        {
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_DASHBOARD.T_BANKACCOUNTVERIFY (BANKACCOUNTVERIFY_ID, SERVERPART_ID, SERVERPARTSHOP_ID, STATISTICS_DATE, TICKET_PRICE, BUSINESSPROJECT_ID, ROYALTYPROJECT_PRICE) VALUES
                (9527001, 9527001, 1, 20240305, 10, 9527001, 100), (9527002, 9527001, 2, 20240305, 20, 9527001, 100),
                (9527003, 9527001, 3, 20240305, 5, 9527002, 50), (9527004, 9527001, 1, 20240306, 7, 9527001, 100),
                (9527005, 9527002, 1, 20240305, 99, 9527003, 9), (9527006, 9527001, 1, 20240307, 1, 9527001, 100)");
            var search = new SearchModel<BANKACCOUNTVERIFYExtendModel>
            {
                SearchParameter = new BANKACCOUNTVERIFYExtendModel { SERVERPART_IDS = "9527001", StartDATE = new DateTime(2024, 3, 5), EndDATE = new DateTime(2024, 3, 6) },
                PageIndex = 1, PageSize = 10, SortStr = "BANKACCOUNTVERIFY_ID"
            };
            int total = 0;
            Assert.Equal(4, BANKACCOUNTVERIFYHelper.GetBANKACCOUNTVERIFYList(_transaction, ref total, search).Count);
            Assert.Equal(4, total);

            var days = BANKACCOUNTVERIFYHelper.GetBankAccountVerifySumList(_transaction, search).OrderBy(d => d.STATISTICS_DATE).ToList();
            Assert.Equal(new[] { "2024-03-05", "2024-03-06" }, days.Select(d => d.STATISTICS_DATE));
            Assert.Equal(35m, days[0].TICKET_PRICE);
            Assert.Equal(2, days[0].PROJECT_COUNT);
            Assert.Equal(150m, days[0].ROYALTYPROJECT_PRICE);
            Assert.Equal(100m, days[1].ROYALTYPROJECT_PRICE);
        }
    }
}
