/*
 * Checks the sale-line query against rows written inside the shared database transaction. Lines
 * are picked by their sale code and sorted by line number. A keyword search containing a percent
 * sign must treat it as a plain character, not a wildcard.
 */
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class YSSELLDETAILSHelperTests
    {
        private readonly Transaction _transaction;

        public YSSELLDETAILSHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void LinesOfOneSaleAreListedAndKeywordMatchesPercentLiterally()
        {
            // Two lines belong to sale YS9249001 and one to another sale, so the code filter must
            // leave out the cake line; CREATE_DATE is a 14-digit number that is expected back
            // unchanged.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_SELLDATA.T_YSSELLDETAILS (SELLMASTER_CODE, COMMODITY_NAME, COMMODITY_TYPE, SELLDETAILS_COUNT, SELLDETAILS_PRICE, SELLDETAILS_AMOUNT, LINENUM, CREATE_DATE)
                SELECT 'YS9249001', 'tea 50%', 'drink', 2, 3.5, 7, 1, 20240305101500 FROM DUAL UNION ALL
                SELECT 'YS9249001', 'tea 500', 'drink', 1, 4, 4, 2, 20240305101600 FROM DUAL UNION ALL
                SELECT 'YS9249002', 'cake', 'food', 1, 5, 5, 1, 20240305101700 FROM DUAL");

            int total = 0;
            // Sorting by LINENUM fixes the order that the name assertion below depends on.
            var lines = YSSELLDETAILSHelper.GetYSSELLDETAILSList(_transaction, ref total, new SearchModel<YSSELLDETAILSModel>
            {
                SearchParameter = new YSSELLDETAILSModel { SELLMASTER_CODE = "YS9249001" }, PageIndex = 1, PageSize = 10, SortStr = "LINENUM"
            });
            Assert.Equal(2, total);
            Assert.Equal(new[] { "tea 50%", "tea 500" }, lines.Select(l => l.COMMODITY_NAME));
            Assert.Equal(7, lines[0].SELLDETAILS_AMOUNT);
            Assert.Equal(20240305101500, lines[0].CREATE_DATE);

            var percent = YSSELLDETAILSHelper.GetYSSELLDETAILSList(_transaction, ref total, new SearchModel<YSSELLDETAILSModel>
            {
                SearchParameter = new YSSELLDETAILSModel { SELLMASTER_CODE = "YS9249001" }, PageIndex = 1, PageSize = 10,
                keyWord = new KeyWord { Key = "COMMODITY_NAME", Value = "50%" }
            });
            Assert.Equal(2, Assert.Single(percent).SELLDETAILS_COUNT);
        }
    }
}
