/*
 * Exercises BUSINESSWARNINGHelper on rows under a random service-area id. Saved warnings are found
 * by area, shop list and data type, and are updated through the id the save filled in. The month
 * analysis nests each month over its area and the area over its shops. In that nesting the area
 * total comes from the DATATYPE 1 row, a shop row flagged in WARING_VUSHD is left out, and a shop
 * row flagged in WARING_VUSPD stays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BUSINESSWARNINGHelperTests
    {
        private readonly Transaction _transaction;

        public BUSINESSWARNINGHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void WarningIsSavedAndFoundByShopAndType()
        {
            int sp = new Random().Next(9000000, 9900000);
            var warning = new BUSINESSWARNINGModel { SERVERPART_ID = sp, SERVERPARTSHOP_ID = "11", DATATYPE = 2, STATISTICS_MONTH = 198703, REVENUE_AMOUNT = 10.5 };
            Assert.True(BUSINESSWARNINGHelper.SynchroBUSINESSWARNING(_transaction, warning));
            // An area-level warning with another data type and no shop, which the search below
            // must not return.
            Assert.True(BUSINESSWARNINGHelper.SynchroBUSINESSWARNING(_transaction, new BUSINESSWARNINGModel { SERVERPART_ID = sp, DATATYPE = 1, STATISTICS_MONTH = 198703 }));

            int total = 0;
            var found = BUSINESSWARNINGHelper.GetBUSINESSWARNINGList(_transaction, ref total, new SearchModel<BUSINESSWARNINGModel>
            {
                SearchParameter = new BUSINESSWARNINGModel { SERVERPART_IDS = sp.ToString(), SERVERPARTSHOP_IDS = "11,12", DATATYPES = "2" }, PageIndex = 1, PageSize = 10
            });
            // The shop-list filter also accepts the id 12, which has no row.
            Assert.Equal(warning.BUSINESSWARNING_ID, Assert.Single(found).BUSINESSWARNING_ID);
            warning.REVENUE_AMOUNT = 20;
            Assert.True(BUSINESSWARNINGHelper.SynchroBUSINESSWARNING(_transaction, warning));
            // The second save updated the same row rather than adding another one.
            Assert.Equal(20, BUSINESSWARNINGHelper.GetBUSINESSWARNINGDetail(_transaction, warning.BUSINESSWARNING_ID.Value).REVENUE_AMOUNT);
        }

        [Fact]
        public void MonthAnalysisNestsShopsUnderServerpartAndDropsTheHolidayDuplicate()
        {
            int sp = new Random().Next(9000000, 9900000);
            // Rows as (data type, shop, amount, WARING_VUSPD, WARING_VUSHD); the single type-1 row
            // carries the area total.
            var rows = new[] { (1, (string)null, 1000m, 0, 0), (2, "11", 300m, 1, 0), (2, "12", 200m, 0, 1), (2, "13", 100m, 0, 0) };
            int n = 0;
            // Each key is the area id times ten plus a counter, so every row gets its own key.
            foreach (var (type, shop, amount, vuspd, vushd) in rows)
                _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_DASHBOARD.T_BUSINESSWARNING (BUSINESSWARNING_ID, SERVERPART_ID, SERVERPART_NAME, SERVERPARTSHOP_ID, SERVERPARTSHOP_NAME, DATATYPE, STATISTICS_MONTH, REVENUE_AMOUNT, WARING_VUSPD, WARING_VUSHD, WARING_VURU, WARING_VDRD)
                    VALUES (@k, @sp, 'sp', @shop, @shop, @t, 198703, @a, @p, @h, 0, 0)",
                    new Dictionary<string, object> { { "k", sp * 10L + n++ }, { "sp", sp }, { "shop", shop }, { "t", type }, { "a", amount }, { "p", vuspd }, { "h", vushd } });

            // Asking for a single month returns exactly one month node.
            var month = Assert.Single(BUSINESSWARNINGHelper.GetMonthINCAnalysis(_transaction, sp.ToString(), null, "198703", "198703", 0));
            Assert.Equal(198703, month.node.STATISTICS_MONTH);
            var serverpart = Assert.Single(month.children);
            Assert.Equal(1000m, serverpart.node.REVENUE_AMOUNT);
            Assert.Equal(new[] { "11", "13" }, serverpart.children.Select(c => c.node.SERVERPARTSHOP_ID).OrderBy(s => s));
        }
    }
}
