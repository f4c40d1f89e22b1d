/*
 * Tests OPERATELOGHelper. Logs are written with SynchroOPERATELOG and read back two ways: through
 * the paged list, whose ref total counts matches by a type list and by business-date and
 * operate-date ranges, and through the detail lookup. GetChangeList is checked against shop and
 * end-account rows inserted straight into the storage and sell-data tables. The test expects it to
 * return only logs whose module id is a valid end account and whose business date falls in the
 * range, sorted by business date.
 */
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class OPERATELOGHelperTests
    {
        /// <summary>
        /// Shop used by the change-list test. The date counts use DayShop instead, so their totals
        /// never include those four logs.
        /// </summary>
        private const int Shop = 9000136;
        private const int DayShop = 9000135;
        private readonly Transaction _transaction;

        public OPERATELOGHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// Writes a log with both shop id and server part id set to shop, a 1.5 difference amount,
        /// and an operate date that defaults to 2024/05/06 10:00.
        /// </summary>
        private OPERATELOGModel Log(int type, int module, string business, string operate = "2024/05/06 10:00:00", int shop = Shop)
        {
            var log = new OPERATELOGModel { OPERATELOG_TYPE = type, SERVERPARTSHOP_ID = shop, SERVERPART_ID = shop, MODULE_ID = module, BUSINESS_DATE = business, OPERATE_DATE = operate, DIFFERENT_AMOUNT = 1.5 };
            Assert.True(OPERATELOGHelper.SynchroOPERATELOG(_transaction, log));
            return log;
        }

        /// <summary>
        /// Only the ref total is used, which counts all matches rather than the page of 10. The
        /// search is pinned to DayShop to keep other logs out.
        /// </summary>
        private int Count(OPERATELOGModel search)
        {
            search.SERVERPARTSHOP_ID = DayShop;
            int total = 0;
            OPERATELOGHelper.GetOPERATELOGList(_transaction, ref total, new SearchModel<OPERATELOGModel> { SearchParameter = search, PageIndex = 1, PageSize = 10 });
            return total;
        }

        [Fact]
        public void LogsAreFoundByTypeAndByTheirDays()
        {
            OPERATELOGModel log = Log(3, 1, "2024/05/06 08:00:00", shop: DayShop);
            Log(4, 1, "2024/05/08 08:00:00", "2024/05/08 10:00:00", DayShop);

            Assert.Equal(1, Count(new OPERATELOGModel { OPERATELOG_TYPES = "3" }));
            // A business range of 05/06 to 05/07 takes the 05/06 log; the 05/08 log falls outside
            // it.
            Assert.Equal(1, Count(new OPERATELOGModel { BUSINESS_DATE_Start = "2024/05/06", BUSINESS_DATE_End = "2024/05/07" }));
            // The operate dates are 05/06 10:00 and 05/08 10:00. Counting both with an end of
            // 2024/05/08 means the end bound reaches through that whole day.
            Assert.Equal(2, Count(new OPERATELOGModel { OPERATE_DATE_Start = "2024/05/06", OPERATE_DATE_End = "2024/05/08" }));
            // With only an end bound, set before either log, nothing matches.
            Assert.Equal(0, Count(new OPERATELOGModel { OPERATE_DATE_End = "2024/05/05" }));
            OPERATELOGModel detail = OPERATELOGHelper.GetOPERATELOGDetail(_transaction, log.OPERATELOG_ID.Value);
            Assert.Equal("2024/05/06 08:00:00", detail.BUSINESS_DATE);
            Assert.Equal(1.5, detail.DIFFERENT_AMOUNT);
        }

        [Fact]
        public void ChangeListKeepsLogsOfValidAccountsInBusinessOrder()
        {
            // Business type 1000 and short name Tea let the type and name filters below match this
            // shop. End account 9000136 is valid and 9000137 is not.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, BUSINESS_TYPE, SHOPSHORTNAME) VALUES (@shop, 1000, 'Tea');
                INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT (ENDACCOUNT_ID, VALID) VALUES (9000136, 1), (9000137, 0);", new Dictionary<string, object> { { "shop", Shop } });
            // The logs are written out of business-date order, so the result order must come from
            // sorting. The 9000137 log is excluded by its invalid account and the 05/09 log by the
            // date range.
            OPERATELOGModel later = Log(5, 9000136, "2024/05/07 08:00:00");
            OPERATELOGModel earlier = Log(5, 9000136, "2024/05/06 08:00:00");
            Log(5, 9000137, "2024/05/06 09:00:00");
            Log(5, 9000136, "2024/05/09 08:00:00");

            var list = OPERATELOGHelper.GetChangeList(_transaction, "5", Shop.ToString(), Shop.ToString(), "2024/05/06", "2024/05/07", "1000", "Tea");
            Assert.Equal(new[] { earlier.OPERATELOG_ID, later.OPERATELOG_ID }, list.Select(l => l.OPERATELOG_ID));
            // Same type and shop, but the name Coffee matches no shop row, so the list is empty
            // even with no date bounds.
            Assert.Empty(OPERATELOGHelper.GetChangeList(_transaction, "5", Shop.ToString(), null, null, null, null, "Coffee"));
        }
    }
}
