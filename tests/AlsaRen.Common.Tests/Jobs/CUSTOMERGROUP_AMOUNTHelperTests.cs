// CUSTOMERGROUP_AMOUNTHelper: monthly customer-group amounts saved under their month, listed by
// month range and service-area codes, and updated only when they exist.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class CUSTOMERGROUP_AMOUNTHelperTests
    {
        private readonly Transaction _transaction;

        public CUSTOMERGROUP_AMOUNTHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void MonthsAreSavedAndListedByMonthAndArea()
        {
            // Three rows are saved: two months for S44A and one for S44B. Each save writes its new
            // id back into the model.
            var march = new CUSTOMERGROUP_AMOUNTModel { STATISTICS_MONTH = "2024/03/01", SERVERPART_CODE = "S44A", AMOUNT_MALE = 60, AMOUNT_FEMALE = 40 };
            var april = new CUSTOMERGROUP_AMOUNTModel { STATISTICS_MONTH = "2024/04/01", SERVERPART_CODE = "S44A", AMOUNT_MALE = 10 };
            var other = new CUSTOMERGROUP_AMOUNTModel { STATISTICS_MONTH = "2024/03/01", SERVERPART_CODE = "S44B" };
            foreach (var m in new[] { march, april, other })
                Assert.True(CUSTOMERGROUP_AMOUNTHelper.SynchroCUSTOMERGROUP_AMOUNT(_transaction, m));

            int total = 0;
            // S44C has no rows, and the range 15 to 20 March contains no first day of a month. The
            // March row of S44A is still found, so the range is compared by month, while April and
            // S44B fall out.
            var found = CUSTOMERGROUP_AMOUNTHelper.GetCUSTOMERGROUP_AMOUNTList(_transaction, ref total, new SearchModel<CUSTOMERGROUP_AMOUNTModel>
            {
                SearchParameter = new CUSTOMERGROUP_AMOUNTModel { SERVERPART_CODES = "S44A,S44C", STATISTICS_MONTH_Start = "2024/03/15", STATISTICS_MONTH_End = "2024/03/20" }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(march.CUSTOMERGROUP_AMOUNT_ID, Assert.Single(found).CUSTOMERGROUP_AMOUNT_ID);
            // AMOUNT_MALE is a double, so the expected value is written as 60.0.
            Assert.Equal(60.0, found[0].AMOUNT_MALE);

            april.AMOUNT_MALE = 11;
            // Saving with an existing id updates that row. An id with no row makes the save return
            // false rather than insert.
            Assert.True(CUSTOMERGROUP_AMOUNTHelper.SynchroCUSTOMERGROUP_AMOUNT(_transaction, april));
            Assert.Equal(11.0, CUSTOMERGROUP_AMOUNTHelper.GetCUSTOMERGROUP_AMOUNTDetail(_transaction, april.CUSTOMERGROUP_AMOUNT_ID.Value).AMOUNT_MALE);
            Assert.False(CUSTOMERGROUP_AMOUNTHelper.SynchroCUSTOMERGROUP_AMOUNT(_transaction, new CUSTOMERGROUP_AMOUNTModel { CUSTOMERGROUP_AMOUNT_ID = -9544001 }));
        }
    }
}
