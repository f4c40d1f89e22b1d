// PromotionHelper: till lines of a shop and platform order take the promotion whose SKUs they
// match, and the promotion's own records are marked counted.
using System.Collections.Generic;
using System.Data;
using AlsaRen.Common.GeneralMethod;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// Joins the xUnit "Database" collection, so it shares the DatabaseFixture with the other
    /// database test classes and does not run in parallel with them.
    /// </summary>
    [Collection("Database")]
    public class PromotionHelperTests
    {
        /// <summary>
        /// The fixture's transaction carries every seed insert, the helper call and the final
        /// query, so the helper sees the rows seeded here.
        /// </summary>
        private readonly Transaction _transaction;

        public PromotionHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// Inserts one till line with platform code PF162 and state 0. A null promotion leaves
        /// PROMOTION_ID empty, which gives the helper a line to fill.
        /// </summary>
        private void Record(int id, int shop, int? promotion, string barcode, string line)
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_SELLDATA.T_CONSUMPTIONRECORD (CONSUMPTIONRECORD_ID, SERVERPARTSHOP_ID, PLATFORM_CODE, PROMOTION_ID, COMMODITY_BARCODE, LINE_NUMBER, CONSUMPTIONRECORD_STATE) VALUES (@id, @shop, 'PF162', @p, @b, @l, 0)",
                new Dictionary<string, object> { { "id", id }, { "shop", shop }, { "p", promotion }, { "b", barcode }, { "l", line } });
        }

        [Fact]
        public void MatchingLinesTakeThePromotion()
        {
            // Promotion 9162001 lists the condition SKUs 111 and 222, separated by '|', and
            // commodity code 333.
            _transaction.ExecuteNonQuery("INSERT INTO MEMBERSHIP_STORAGE.T_PROMOTION (PROMOTION_ID, CONDITION_SKUCODE, COMMODITY_CODE) VALUES (9162001, '111|222', '333')");
            Record(9162001, 9162001, 9162001, "000", "1");
            Record(9162002, 9162001, null, "222", "2");
            Record(9162003, 9162001, null, "333", "3");
            Record(9162004, 9162001, null, "22", "4");
            Record(9162005, 9162002, 9162001, "000", "1");

            PromotionHelper.CorrectPromotionId(_transaction);

            DataTable rows = _transaction.ExecuteDataTable("SELECT CONSUMPTIONRECORD_ID, PROMOTION_ID, CONSUMPTIONRECORD_STATE FROM HIGHWAY_SELLDATA.T_CONSUMPTIONRECORD WHERE CONSUMPTIONRECORD_ID BETWEEN 9162001 AND 9162005 ORDER BY CONSUMPTIONRECORD_ID");
            // Each entry is PROMOTION_ID:STATE. Barcodes 222 and 333 take 9162001 with state 1,
            // and the records already linked on both shops move to state 1. Barcode 22 stays
            // unlinked at state 0, so a part of a SKU code is not a match.
            string[] expected = { "9162001:1", "9162001:1", "9162001:1", ":0", "9162001:1" };
            for (int i = 0; i < 5; i++)
                Assert.Equal(expected[i], rows.Rows[i]["PROMOTION_ID"] + ":" + rows.Rows[i]["CONSUMPTIONRECORD_STATE"]);
        }
    }
}
