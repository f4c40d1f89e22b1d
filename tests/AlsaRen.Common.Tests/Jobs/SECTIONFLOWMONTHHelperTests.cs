// SECTIONFLOWMONTHHelper: monthly section flows saved, listed by service area and month range,
// and soft-deleted.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SECTIONFLOWMONTHHelperTests
    {
        private readonly Transaction _transaction;

        public SECTIONFLOWMONTHHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void MonthsAreListedByRangeAndSoftDeleted()
        {
            // Four months for service area 9197001, each given as a full date: the last day of
            // February, the first of March, the last of April and the first of May.
            var months = new[] { "2024/02/29", "2024/03/01", "2024/04/30", "2024/05/01" }
                .Select(m => new SECTIONFLOWMONTHModel { SERVERPART_ID = 9197001, SECTIONFLOW_NUM = 1000, STATISTICS_MONTH = m, OPERATE_DATE = "2024/06/01 08:00:00", SECTIONFLOWMONTH_STATE = 1 }).ToList();
            foreach (var month in months)
                Assert.True(SECTIONFLOWMONTHHelper.SynchroSECTIONFLOWMONTH(_transaction, month));

            // The range 15 March to 1 April still returns all of March and April, so dates compare
            // by month. February and May stay out, and the 'x' among the ids doesn't stop the
            // query.
            int total = 0;
            var found = SECTIONFLOWMONTHHelper.GetSECTIONFLOWMONTHList(_transaction, ref total, new SearchModel<SECTIONFLOWMONTHModel>
            {
                SearchParameter = new SECTIONFLOWMONTHModel { SERVERPART_IDS = "9197001, x", STATISTICS_MONTH_Start = "2024/03/15", STATISTICS_MONTH_End = "2024/04/01" },
                PageIndex = 1, PageSize = 10, SortStr = "STATISTICS_MONTH"
            });
            // Months come back as yyyy/MM, without the day.
            Assert.Equal(new[] { "2024/03", "2024/04" }, found.Select(m => m.STATISTICS_MONTH).ToArray());
            // OPERATE_DATE comes back as the same string that was saved.
            Assert.Equal("2024/06/01 08:00:00", found[0].OPERATE_DATE);

            // Deletion is soft: the detail still loads, with state 0.
            Assert.True(SECTIONFLOWMONTHHelper.DeleteSECTIONFLOWMONTH(_transaction, months[1].SECTIONFLOWMONTH_ID));
            Assert.Equal((short)0, SECTIONFLOWMONTHHelper.GetSECTIONFLOWMONTHDetail(_transaction, months[1].SECTIONFLOWMONTH_ID.Value).SECTIONFLOWMONTH_STATE);
            // An unknown negative id makes the save return false.
            Assert.False(SECTIONFLOWMONTHHelper.SynchroSECTIONFLOWMONTH(_transaction, new SECTIONFLOWMONTHModel { SECTIONFLOWMONTH_ID = -9197001 }));
        }
    }
}
