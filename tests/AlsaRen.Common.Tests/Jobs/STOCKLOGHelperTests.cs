/*
 * Tests STOCKLOGHelper. Three stock log rows are saved, and a filter by shop id list, operate type
 * list and a one-day date range must return only the matching row. Then an update of another row
 * is read back by id.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class STOCKLOGHelperTests
    {
        private readonly Transaction _transaction;

        public STOCKLOGHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void StockLogIsFilteredByIdListsAndOperateDay()
        {
            // Only this row passes every filter: otherDay differs in date and otherShop in shop
            // id.
            var inRange = new STOCKLOGModel { SERVERPARTSHOP_ID = 9300001, RAWMATERIAL_ID = 9300011, OPERATE_TYPE = 1, OPERATE_COUNT = 3, OPERATE_DATE = "2024/03/05 10:20:30" };
            var otherDay = new STOCKLOGModel { SERVERPARTSHOP_ID = 9300001, RAWMATERIAL_ID = 9300012, OPERATE_TYPE = 1, OPERATE_COUNT = 4, OPERATE_DATE = "2024/03/07 10:00:00" };
            var otherShop = new STOCKLOGModel { SERVERPARTSHOP_ID = 9300002, RAWMATERIAL_ID = 9300011, OPERATE_TYPE = 1, OPERATE_COUNT = 5, OPERATE_DATE = "2024/03/05 11:00:00" };
            foreach (var log in new[] { inRange, otherDay, otherShop })
                Assert.True(STOCKLOGHelper.SynchroSTOCKLOG(_transaction, log));

            int total = 0;
            var found = STOCKLOGHelper.GetSTOCKLOGList(_transaction, ref total, new SearchModel<STOCKLOGModel>
            {
                SearchParameter = new STOCKLOGModel { SERVERPARTSHOP_IDS = "9300001,x", OPERATE_TYPES = "1", OPERATE_DATE_Start = "2024/03/05", OPERATE_DATE_End = "2024/03/05" },
                PageIndex = 1, PageSize = 10
            });
            STOCKLOGModel row = Assert.Single(found);
            Assert.Equal(inRange.STOCKLOG_ID, row.STOCKLOG_ID);
            // OPERATE_DATE is a string, so it is compared as a parsed DateTime rather than as
            // text.
            Assert.Equal(new DateTime(2024, 3, 5, 10, 20, 30), DateTime.Parse(row.OPERATE_DATE));

            otherDay.OPERATE_COUNT = 9;
            // otherDay has its id from the first save, so this call is an update.
            Assert.True(STOCKLOGHelper.SynchroSTOCKLOG(_transaction, otherDay));
            Assert.Equal(9, STOCKLOGHelper.GetSTOCKLOGDetail(_transaction, otherDay.STOCKLOG_ID.Value).OPERATE_COUNT);
        }
    }
}
