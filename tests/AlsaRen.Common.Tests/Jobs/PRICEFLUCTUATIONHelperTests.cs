// PRICEFLUCTUATIONHelper: price changes saved with yyyyMMddHHmmss dates and listed by a whole-day date range.
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// Every class in the "Database" collection receives the same DatabaseFixture, and xUnit does
    /// not run tests of one collection in parallel, so writes through the shared transaction never
    /// interleave.
    /// </summary>
    [Collection("Database")]
    public class PRICEFLUCTUATIONHelperTests
    {
        /// <summary>
        /// A supplier id no other test uses, so the list filter sees only the four rows written
        /// here.
        /// </summary>
        private const int Supplier = 9150001;
        private readonly Transaction _transaction;

        public PRICEFLUCTUATIONHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void ChangesAreListedByWholeDayStartRange()
        {
            // The four starts test both edges of the range: the first second of May and the
            // evening of May 31 fall inside it, while an hour before May and midnight of June 1
            // fall just outside.
            foreach (var (name, start) in new[] { ("rice", "2023/05/01 00:00:00"), ("oil", "2023/05/31 18:30:00"), ("salt", "2023/04/30 23:00:00"), ("flour", "2023/06/01 00:00:00") })
                Assert.True(PRICEFLUCTUATIONHelper.SynchroPRICEFLUCTUATION(_transaction, new PRICEFLUCTUATIONModel { SUPPLIER_ID = Supplier, RAWMATERIAL_NAME = name, FLUCTUATION_STARTDATE = start, RAWMATERIAL_PURCHASEPRICE = 2.5 }));

            int total = 0;
            // The end date has no time part, yet the 18:30 row must still match, so the range has
            // to cover all of May 31; the ",x" entry in the id list must not stop the valid
            // supplier id from matching.
            var found = PRICEFLUCTUATIONHelper.GetPRICEFLUCTUATIONList(_transaction, ref total, new SearchModel<PRICEFLUCTUATIONModel>
            {
                SearchParameter = new PRICEFLUCTUATIONModel { SUPPLIER_IDS = Supplier + ",x", FLUCTUATION_STARTDATE_Start = "2023/05/01", FLUCTUATION_STARTDATE_End = "2023/05/31" },
                SortStr = "RAWMATERIAL_NAME", PageIndex = 1, PageSize = 10
            });
            Assert.Equal(2, total);
            // Sorting by RAWMATERIAL_NAME puts "oil" before "rice".
            Assert.Equal(new[] { "oil", "rice" }, new[] { found[0].RAWMATERIAL_NAME, found[1].RAWMATERIAL_NAME });

            // Saving a listed row that already has an id takes the update path, so the price
            // changes in place and no row is added.
            found[0].RAWMATERIAL_PURCHASEPRICE = 3;
            Assert.True(PRICEFLUCTUATIONHelper.SynchroPRICEFLUCTUATION(_transaction, found[0]));
            Assert.Equal(3, PRICEFLUCTUATIONHelper.GetPRICEFLUCTUATIONDetail(_transaction, found[0].PRICEFLUCTUATION_ID.Value).RAWMATERIAL_PURCHASEPRICE);
            // A negative id matches no stored row, so the save returns false and inserts nothing.
            Assert.False(PRICEFLUCTUATIONHelper.SynchroPRICEFLUCTUATION(_transaction, new PRICEFLUCTUATIONModel { PRICEFLUCTUATION_ID = -9150001 }));
        }
    }
}
