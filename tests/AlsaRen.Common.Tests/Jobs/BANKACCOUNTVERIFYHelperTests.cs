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
            // Area 9527001 has four rows on 5–6 March and one on 7 March; row 9527005 belongs to
            // area 9527002.
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_DASHBOARD.T_BANKACCOUNTVERIFY (BANKACCOUNTVERIFY_ID, SERVERPART_ID, SERVERPARTSHOP_ID, STATISTICS_DATE, TICKET_PRICE, BUSINESSPROJECT_ID, ROYALTYPROJECT_PRICE) VALUES
                (9527001, 9527001, 1, 20240305, 10, 9527001, 100), (9527002, 9527001, 2, 20240305, 20, 9527001, 100),
                (9527003, 9527001, 3, 20240305, 5, 9527002, 50), (9527004, 9527001, 1, 20240306, 7, 9527001, 100),
                (9527005, 9527002, 1, 20240305, 99, 9527003, 9), (9527006, 9527001, 1, 20240307, 1, 9527001, 100)");
            // The range 5 to 6 March keeps rows 9527001 to 9527004 of area 9527001.
            var search = new SearchModel<BANKACCOUNTVERIFYExtendModel>
            {
                SearchParameter = new BANKACCOUNTVERIFYExtendModel { SERVERPART_IDS = "9527001", StartDATE = new DateTime(2024, 3, 5), EndDATE = new DateTime(2024, 3, 6) },
                PageIndex = 1, PageSize = 10, SortStr = "BANKACCOUNTVERIFY_ID"
            };
            int total = 0;
            Assert.Equal(4, BANKACCOUNTVERIFYHelper.GetBANKACCOUNTVERIFYList(_transaction, ref total, search).Count);
            // With a page size of 10 all four rows fit, so the page and the total agree.
            Assert.Equal(4, total);

            // The day sums come back with "yyyy-MM-dd" dates; the test sorts them itself.
            var days = BANKACCOUNTVERIFYHelper.GetBankAccountVerifySumList(_transaction, search).OrderBy(d => d.STATISTICS_DATE).ToList();
            Assert.Equal(new[] { "2024-03-05", "2024-03-06" }, days.Select(d => d.STATISTICS_DATE));
            // 5 March: tickets 10 + 20 + 5 = 35 over projects 9527001 and 9527002; project
            // 9527001's royalty of 100 sits on two rows but is counted once, so 100 + 50 = 150.
            Assert.Equal(35m, days[0].TICKET_PRICE);
            Assert.Equal(2, days[0].PROJECT_COUNT);
            Assert.Equal(150m, days[0].ROYALTYPROJECT_PRICE);
            // 6 March has only project 9527001, with its royalty of 100.
            Assert.Equal(100m, days[1].ROYALTYPROJECT_PRICE);
        }

        // Saved rows keep the day as yyyyMMdd; the tree numbers each shop under its area and
        // shop group; the delete takes only the days and areas asked for.
        [Fact]
        public void SavedRowsAreTreedWithNumberedShopsAndDeletedByRange()
        {
            // Two rows for area 9047101 in region 9047 and shop group "g47": shop 1 on 5 April
            // through SynchroBANKACCOUNTVERIFY, shop 2 on 6 April through the ByDate variant.
            var first = new BANKACCOUNTVERIFYModel { STATISTICS_DATE = "2024-04-05", SPREGIONTYPE_ID = 9047, SERVERPART_ID = 9047101, SERVERPARTSHOP_ID = 1, GENERALSHOP_NAME = "g47", TICKET_PRICE = 10 };
            Assert.True(BANKACCOUNTVERIFYHelper.SynchroBANKACCOUNTVERIFY(_transaction, first));
            Assert.True(BANKACCOUNTVERIFYHelper.SynchroBANKACCOUNTVERIFYByDate(_transaction, new BANKACCOUNTVERIFYModel { STATISTICS_DATE = "20240406", SPREGIONTYPE_ID = 9047, SERVERPART_ID = 9047101, SERVERPARTSHOP_ID = 2, GENERALSHOP_NAME = "g47", TICKET_PRICE = 5 }, 7, "clerk"));
            // The id filled on insert loads the row back, with ticket price 10.
            var saved = BANKACCOUNTVERIFYHelper.GetBANKACCOUNTVERIFYDetail(_transaction, first.BANKACCOUNTVERIFY_ID.Value);
            Assert.Equal(new DateTime(2024, 4, 5), DateTime.Parse(saved.STATISTICS_DATE));
            Assert.Equal(10m, saved.TICKET_PRICE);

            // All of April for the area, sorted by shop id, with no page size set.
            var search = new SearchModel<BANKACCOUNTVERIFYExtendModel> { SearchParameter = new BANKACCOUNTVERIFYExtendModel { SERVERPART_IDS = "9047101", StartDATE = new DateTime(2024, 4, 1), EndDATE = new DateTime(2024, 4, 30) }, SortStr = "SERVERPARTSHOP_ID" };
            int total = 0;
            // The tree nests three levels, each holding a single node, down to the shop group.
            var group = Assert.Single(Assert.Single(Assert.Single(BANKACCOUNTVERIFYHelper.GetBANKACCOUNTVERIFYTreeList(_transaction, ref total, search)).children).children);
            // The group sums its shops, 10 + 5 = 15, and numbers them "1.1.1" and "1.1.2" under
            // it.
            Assert.Equal(15m, group.node.TICKET_PRICE);
            Assert.Equal(new[] { "1.1.1", "1.1.2" }, group.children.Select(c => c.node.BANKACCOUNTVERIFY_INDEX));

            // Deleting 1–5 April in area 9047101 removes shop 1's row; shop 2's row from 6 April
            // stays.
            Assert.True(BANKACCOUNTVERIFYHelper.DeleteBANKACCOUNTVERIFY(_transaction, "9047101", null, "2024-04-01", "2024-04-05"));
            Assert.Equal(2, Assert.Single(BANKACCOUNTVERIFYHelper.GetBANKACCOUNTVERIFYList(_transaction, ref total, search)).SERVERPARTSHOP_ID);
        }
    }
}
