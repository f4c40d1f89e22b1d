// RTSUPPLIERRAWHelper: a supplier's raw material prices, dates kept as yyyyMMddHHmmss numbers,
// listed by id lists and a whole-day date range.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class RTSUPPLIERRAWHelperTests
    {
        private readonly Transaction _transaction;

        public RTSUPPLIERRAWHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void PricesAreListedByIdsAndWholeDays()
        {
            // The four times sit just either side of the 5th and 6th, which are the edges of the
            // search range below.
            string[] days = { "2024/03/04 23:59:59", "2024/03/05 00:00:00", "2024/03/06 23:59:59", "2024/03/07 00:00:01" };
            var saved = days.Select(d => new RTSUPPLIERRAWModel { SERVERPART_ID = 9188, SUPPLIER_ID = 9188001, RAWMATERIAL_ID = 9188002, RAWMATERIAL_PURCHASEPRICE = 3.5, OPERATE_DATE = d }).ToList();
            foreach (var price in saved)
                Assert.True(RTSUPPLIERRAWHelper.SynchroRTSUPPLIERRAW(_transaction, price));
            // Synchro put each generated id back into its model, so saving saved[1] again updates
            // the price of the 5th's row.
            saved[1].RAWMATERIAL_PURCHASEPRICE = 4.25;
            Assert.True(RTSUPPLIERRAWHelper.SynchroRTSUPPLIERRAW(_transaction, saved[1]));

            int total = 0;
            // The end "2024/03/06 08:00:00" still takes in 23:59:59 that day, so the range covers
            // the whole of the 5th and 6th. The rows at 03/04 23:59:59 and 03/07 00:00:01 drop
            // out, and the stray " x" in SUPPLIER_IDS is skipped.
            var found = RTSUPPLIERRAWHelper.GetRTSUPPLIERRAWList(_transaction, ref total, new SearchModel<RTSUPPLIERRAWModel>
            {
                SearchParameter = new RTSUPPLIERRAWModel { SERVERPART_IDS = "9188", SUPPLIER_IDS = "9188001, x", RAWMATERIAL_IDS = "9188002", OPERATE_DATE_Start = "2024/03/05", OPERATE_DATE_End = "2024/03/06 08:00:00" },
                PageIndex = 1, PageSize = 10, SortStr = "OPERATE_DATE"
            });
            // Sorted by OPERATE_DATE, the stored dates come back as "yyyy/MM/dd HH:mm:ss" strings.
            Assert.Equal(new[] { "2024/03/05 00:00:00", "2024/03/06 23:59:59" }, found.Select(p => p.OPERATE_DATE).ToArray());
            // The first row holds the updated 4.25, and only two rows are found, so the update
            // added no second row.
            Assert.Equal(4.25, found[0].RAWMATERIAL_PURCHASEPRICE);
            Assert.False(RTSUPPLIERRAWHelper.SynchroRTSUPPLIERRAW(_transaction, new RTSUPPLIERRAWModel { RTSUPPLIERRAW_ID = -9188001 }));
        }
    }
}
