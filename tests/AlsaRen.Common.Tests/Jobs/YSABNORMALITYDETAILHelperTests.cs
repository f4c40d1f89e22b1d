/*
 * Seeds detail lines for two abnormality reports. Listing by one report's code must return only
 * that report's lines, with their amounts and numeric operate dates. A code containing quotes must
 * match nothing.
 */
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class YSABNORMALITYDETAILHelperTests
    {
        private readonly Transaction _transaction;

        public YSABNORMALITYDETAILHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void DetailsOfOneReportAreReadAndAQuotedCodeFindsNothing()
        {
            // Report YS9220001 has two lines, one with a null state, and the line of YS9220002
            // must not appear.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_EXCHANGE.T_YSABNORMALITYDETAIL (ABNORMALITY_CODE, ABNORMALITYDETIL_CODE, COMMODITY_NAME, COMMODITY_COUNT, TOTALAMOUNT, LINENUM, OPERATEDATE, ABNORMALITY_STATE)
                SELECT 'YS9220001', 'D1', 'tea', 2, 7.5, 1, 20240305101500, 1 FROM DUAL UNION ALL SELECT 'YS9220001', 'D2', 'cake', 1, 3, 2, 20240305101600, NULL FROM DUAL
                UNION ALL SELECT 'YS9220002', 'D3', 'milk', 1, 4, 1, 20240305101700, 1 FROM DUAL");
            // The query's row order is not asserted, so the lines are ordered by LINENUM here.
            var details = YSABNORMALITYDETAILHelper.GetYSABNORMALITYDETAILList(_transaction, "YS9220001").OrderBy(d => d.LINENUM).ToList();
            // The line whose ABNORMALITY_STATE is null is returned too.
            Assert.Equal(new[] { "tea", "cake" }, details.Select(d => d.COMMODITY_NAME));
            Assert.Equal(7.5, details[0].TOTALAMOUNT);
            // OPERATEDATE stays the yyyyMMddHHmmss number it was stored as.
            Assert.Equal(20240305101500, details[0].OPERATEDATE);
            // The quotes are taken as part of the code instead of ending the SQL literal, so no
            // row matches.
            Assert.Empty(YSABNORMALITYDETAILHelper.GetYSABNORMALITYDETAILList(_transaction, "YS9220001' OR '1'='1"));
        }
    }
}
