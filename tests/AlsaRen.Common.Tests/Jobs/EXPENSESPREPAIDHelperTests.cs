/*
 * Tests EXPENSESPREPAIDHelper against the database through the transaction that DatabaseFixture
 * supplies. The first test saves one prepayment for area and merchant 9000105, finds it by date
 * bounds, reads its detail and soft-deletes it. It then checks that a save with an unknown ID
 * fails. The second test hangs two separations on a prepayment for 9000106, deletes one, and
 * checks that GetExpensesPaid counts only the other.
 */
using System.Data;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// Being in the Database collection gives this class the shared DatabaseFixture and keeps xUnit
    /// from running it in parallel with the other classes in that collection.
    /// </summary>
    [Collection("Database")]
    public class EXPENSESPREPAIDHelperTests
    {
        private readonly Transaction _transaction;

        public EXPENSESPREPAIDHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// Returns the total that the helper writes through its ref argument for area 9000105
        /// between the given PREPAID_DATE bounds, not the number of rows on the ten-row page. A
        /// null bound leaves that side of the range open.
        /// </summary>
        private int Count(string start, string end)
        {
            int total = 0;
            EXPENSESPREPAIDHelper.GetEXPENSESPREPAIDList(_transaction, ref total, new SearchModel<EXPENSESPREPAIDModel>
            {
                SearchParameter = new EXPENSESPREPAIDModel { SERVERPART_ID = 9000105, PREPAID_DATE_Start = start, PREPAID_DATE_End = end }, PageIndex = 1, PageSize = 10
            });
            return total;
        }

        [Fact]
        public void PrepaymentIsFoundByItsDayAndSoftDeleted()
        {
            var model = new EXPENSESPREPAIDModel { SERVERPART_ID = 9000105, MERCHANTS_ID = 9000105, PREPAID_DATE = "2024/05/06", PREPAID_AMOUNT = 300, EXPENSESPREPAID_STATE = 1 };
            Assert.True(EXPENSESPREPAIDHelper.SynchroEXPENSESPREPAID(_transaction, model));
            Assert.NotNull(model.EXPENSESPREPAID_ID);

            // The prepayment is dated 2024/05/06. Bounds of that day on both sides find it, while
            // a start of 05/07 or an end of 05/05 does not, so both bounds take in the whole day.
            Assert.Equal(1, Count("2024/05/06", "2024/05/06"));
            Assert.Equal(0, Count("2024/05/07", null));
            Assert.Equal(0, Count(null, "2024/05/05"));
            EXPENSESPREPAIDModel detail = EXPENSESPREPAIDHelper.GetEXPENSESPREPAIDDetail(_transaction, model.EXPENSESPREPAID_ID.Value);
            Assert.Equal("2024/05/06", detail.PREPAID_DATE);
            Assert.Equal(300, detail.PREPAID_AMOUNT);

            Assert.True(EXPENSESPREPAIDHelper.DeleteEXPENSESPREPAID(_transaction, model.EXPENSESPREPAID_ID));
            // The delete is soft: the detail still loads, and only EXPENSESPREPAID_STATE drops to
            // 0.
            Assert.Equal((short)0, EXPENSESPREPAIDHelper.GetEXPENSESPREPAIDDetail(_transaction, model.EXPENSESPREPAID_ID.Value).EXPENSESPREPAID_STATE);
            Assert.False(EXPENSESPREPAIDHelper.SynchroEXPENSESPREPAID(_transaction, new EXPENSESPREPAIDModel { EXPENSESPREPAID_ID = -9000105 }));
        }

        [Fact]
        public void PaidSumsOnlyActiveSeparations()
        {
            var prepaid = new EXPENSESPREPAIDModel { SERVERPART_ID = 9000106, MERCHANTS_ID = 9000106, PREPAID_DATE = "2024/01/02", PREPAID_AMOUNT = 500 };
            Assert.True(EXPENSESPREPAIDHelper.SynchroEXPENSESPREPAID(_transaction, prepaid));
            var kept = new EXPENSESSEPARATEModel { EXPENSESPREPAID_ID = prepaid.EXPENSESPREPAID_ID, SEPARATE_AMOUNT = 120, EXPENSESSEPARATE_STATE = 1 };
            var dropped = new EXPENSESSEPARATEModel { EXPENSESPREPAID_ID = prepaid.EXPENSESPREPAID_ID, SEPARATE_AMOUNT = 80, EXPENSESSEPARATE_STATE = 1 };
            Assert.True(EXPENSESSEPARATEHelper.SynchroEXPENSESSEPARATE(_transaction, kept));
            Assert.True(EXPENSESSEPARATEHelper.SynchroEXPENSESSEPARATE(_transaction, dropped));
            // Of the two separations, 120 and 80, only the 80 is soft-deleted, so the paid sum
            // must come to 120.
            Assert.True(EXPENSESSEPARATEHelper.DeleteEXPENSESSEPARATE(_transaction, dropped.EXPENSESSEPARATE_ID));

            // A single row is expected, carrying the summed SEPARATE_AMOUNT next to the
            // prepayment's own PREPAID_AMOUNT, both read back as decimal.
            DataRow row = Assert.Single(EXPENSESPREPAIDHelper.GetExpensesPaid(_transaction, "9000106", 9000106, null).Rows.Cast<DataRow>());
            Assert.Equal(120m, row["SEPARATE_AMOUNT"]);
            Assert.Equal(500m, row["PREPAID_AMOUNT"]);
            // Merchant 9000107 has no prepayments, so the result is filtered by merchant as well
            // as by area.
            Assert.Empty(EXPENSESPREPAIDHelper.GetExpensesPaid(_transaction, "9000106", 9000107, null).Rows);
        }
    }
}
