// BILLDETAILHelper: invoice lines saved, listed by their bills and line ids, and edited only
// when they exist.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BILLDETAILHelperTests
    {
        private readonly Transaction _transaction;

        public BILLDETAILHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// Returns the ids of the lines matching filter, ordered by BILLDETAIL_ID so whole arrays
        /// can be compared, and drops the total.
        /// </summary>
        private int?[] Ids(BILLDETAILModel filter)
        {
            int total = 0;
            return BILLDETAILHelper.GetBILLDETAILList(_transaction, ref total, new SearchModel<BILLDETAILModel> { SearchParameter = filter, PageIndex = 1, PageSize = 10, SortStr = "BILLDETAIL_ID" })
                .Select(b => b.BILLDETAIL_ID).ToArray();
        }

        [Fact]
        public void LinesAreSavedListedByBillAndEdited()
        {
            // Each line sits on its own bill id, so bill filters pick lines one by one.
            var a = new BILLDETAILModel { BILL_ID = 9531001, ITEM_NAME = "tea", INVOICE_AMOUNT = 10.5 };
            var b = new BILLDETAILModel { BILL_ID = 9531002, ITEM_NAME = "water", INVOICE_AMOUNT = 3 };
            var c = new BILLDETAILModel { BILL_ID = 9531003, ITEM_NAME = "milk" };
            foreach (var line in new[] { a, b, c })
                Assert.True(BILLDETAILHelper.SynchroBILLDETAIL(_transaction, line));

            // The space and the non-numeric x in BILL_IDS are tolerated, and bills 9531001 and
            // 9531002 give lines a and b.
            Assert.Equal(new[] { a.BILLDETAIL_ID, b.BILLDETAIL_ID }, Ids(new BILLDETAILModel { BILL_IDS = "9531001, x,9531002" }));
            // Both filters apply together. b is in both lists, c's bill 9531003 is outside the
            // bill list, and a is outside the line list.
            Assert.Equal(new[] { b.BILLDETAIL_ID }, Ids(new BILLDETAILModel { BILL_IDS = "9531001,9531002", BILLDETAIL_IDS = b.BILLDETAIL_ID + "," + c.BILLDETAIL_ID }));

            a.INVOICE_AMOUNT = 11;
            // a carries the id from its first save, so this save updates its amount.
            Assert.True(BILLDETAILHelper.SynchroBILLDETAIL(_transaction, a));
            Assert.Equal(11.0, BILLDETAILHelper.GetBILLDETAILDetail(_transaction, a.BILLDETAIL_ID.Value).INVOICE_AMOUNT);
            // A line id that matches nothing makes the save return false.
            Assert.False(BILLDETAILHelper.SynchroBILLDETAIL(_transaction, new BILLDETAILModel { BILLDETAIL_ID = -9531001 }));
        }
    }
}
