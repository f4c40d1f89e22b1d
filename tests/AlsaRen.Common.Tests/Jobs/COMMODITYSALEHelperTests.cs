// COMMODITYSALEHelper: sales rows are saved, grouped per commodity and price across shops (with
// monthly averages and the commodity's state), read back, and soft-deleted.
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class COMMODITYSALEHelperTests
    {
        private readonly Transaction _transaction;

        public COMMODITYSALEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// Builds a sale for commodity 9085001 at price 5, with amount = count × 5, in the given
        /// shop, over the given number of months, from January to March 2024.
        /// </summary>
        private COMMODITYSALEModel Sale(int shop, double count, int months)
        {
            return new COMMODITYSALEModel
            {
                SERVERPART_ID = "9085001", SERVERPARTSHOP_ID = shop.ToString(), COMMODITY_ID = 9085001, COMMODITY_NAME = "tea", COMMODITY_CURRPRICE = 5,
                BUSINESSPROJECT_ID = 9085001, TOTALCOUNT = count, TOTALSELLAMOUNT = count * 5, STATISTICS_MONTHS = months, COMMODITYSALE_STATE = 1,
                STATISTICS_STARTMONTH = "2024/01/01", STATISTICS_ENDMONTH = "2024/03/31", RECORD_DATE = "2024/04/01 08:00:00"
            };
        }

        [Fact]
        public void SalesAreGroupedPerCommodityAndSoftDeleted()
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME, STATISTIC_TYPE) VALUES (9085001, 'area 85', 1000)");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPTRADE) VALUES (9085001, 9085001, 1000), (9085002, 9085001, 1000)");
            // The commodity's own state is 2, which the grouped row must show instead of the
            // sale's state 1.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_COMMODITY (COMMODITY_ID, SERVERPART_ID, BUSINESSTYPE, COMMODITY_NAME, COMMODITY_STATE) VALUES (9085001, 9085001, 1000, 'tea', 2)");
            // 30 sold over 3 months in one shop and 20 over 2 months in the other average 10 a
            // month each.
            var first = Sale(9085001, 30, 3);
            Assert.True(COMMODITYSALEHelper.SynchroCOMMODITYSALE(_transaction, first));
            Assert.True(COMMODITYSALEHelper.SynchroCOMMODITYSALE(_transaction, Sale(9085002, 20, 2)));

            int total = 0;
            var grouped = Assert.Single(COMMODITYSALEHelper.GetCOMMODITYSALEList(_transaction, ref total, new SearchModel<COMMODITYSALEModel>
            {
                SearchParameter = new COMMODITYSALEModel { BUSINESSPROJECT_IDS = "9085001,x" }, PageIndex = 1, PageSize = 10
            }, "340000"));
            // The two shops' counts are added: 30 + 20 = 50.
            Assert.Equal(50, grouped.TOTALCOUNT);
            // The grouped row shows 20, while each row alone averages 10 a month.
            Assert.Equal(20m, grouped.AvgTotalCount);
            // The grouped row joins the shop ids of its rows with commas.
            Assert.Equal(new[] { "9085001", "9085002" }, grouped.SERVERPARTSHOP_ID.Split(','));
            // State 2 is taken from the commodity table, not from the sales rows.
            Assert.Equal(2, grouped.COMMODITY_STATE);

            COMMODITYSALEModel detail = COMMODITYSALEHelper.GetCOMMODITYSALEDetail(_transaction, first.COMMODITYSALE_ID.Value);
            Assert.Equal(30, detail.TOTALCOUNT);
            // The date saved as "2024/04/01 08:00:00" is read back as "2024/4/1...", without
            // leading zeros.
            Assert.StartsWith("2024/4/1", detail.RECORD_DATE);
            // The deleted sale stays readable by id, with state 0.
            Assert.True(COMMODITYSALEHelper.DeleteCOMMODITYSALE(_transaction, first.COMMODITYSALE_ID));
            Assert.Equal((short)0, COMMODITYSALEHelper.GetCOMMODITYSALEDetail(_transaction, first.COMMODITYSALE_ID.Value).COMMODITYSALE_STATE);
            // Deleting or saving an id that does not exist returns false.
            Assert.False(COMMODITYSALEHelper.DeleteCOMMODITYSALE(_transaction, -9085));
            Assert.False(COMMODITYSALEHelper.SynchroCOMMODITYSALE(_transaction, new COMMODITYSALEModel { COMMODITYSALE_ID = -9085 }));
        }
    }
}
