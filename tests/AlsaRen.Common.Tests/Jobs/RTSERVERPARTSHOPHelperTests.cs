// RTSERVERPARTSHOPHelper: a shop's business facts saved with their dates, listed by shop ids and
// business types, and deleted.
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class RTSERVERPARTSHOPHelperTests
    {
        private readonly Transaction _transaction;

        public RTSERVERPARTSHOPHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void ShopFactsAreListedByIdsAndTypesAndDeleted()
        {
            // Business dates are passed as "yyyy/MM/dd HH:mm:ss" strings.
            var shop = new RTSERVERPARTSHOPModel { SERVERPARTSHOP_ID = 9187001, BUSINESS_TYPE = 1000, ROYALTYRATE = 0.12, BUSINESS_DATE = "2024/01/01 00:00:00", BUSINESS_ENDDATE = "2026/12/31 23:59:59" };
            Assert.True(RTSERVERPARTSHOPHelper.SynchroRTSERVERPARTSHOP(_transaction, shop));
            // This second shop of type 2000 is in the id list below, but the type filter must
            // leave it out.
            Assert.True(RTSERVERPARTSHOPHelper.SynchroRTSERVERPARTSHOP(_transaction, new RTSERVERPARTSHOPModel { SERVERPARTSHOP_ID = 9187002, BUSINESS_TYPE = 2000 }));

            int total = 0;
            // The non-numeric " x" in BUSINESS_TYPES is skipped, leaving type 1000, so only shop
            // 9187001 of the two listed ids matches.
            var search = new SearchModel<RTSERVERPARTSHOPModel>
            {
                SearchParameter = new RTSERVERPARTSHOPModel { SERVERPARTSHOP_IDS = "9187001,9187002", BUSINESS_TYPES = "1000, x" }, PageIndex = 1, PageSize = 10
            };
            RTSERVERPARTSHOPModel row = Assert.Single(RTSERVERPARTSHOPHelper.GetRTSERVERPARTSHOPList(_transaction, ref total, search));
            Assert.Equal(shop.RTSERVERPARTSHOP_ID, row.RTSERVERPARTSHOP_ID);
            // The end date is parsed rather than compared as text, so only its value is pinned,
            // not its format.
            Assert.Equal(new DateTime(2026, 12, 31, 23, 59, 59), DateTime.Parse(row.BUSINESS_ENDDATE));
            Assert.Equal(0.12, row.ROYALTYRATE);
            // A type list with no numeric entry matches nothing. It does not drop the type filter.
            search.SearchParameter.BUSINESS_TYPES = "x";
            Assert.Empty(RTSERVERPARTSHOPHelper.GetRTSERVERPARTSHOPList(_transaction, ref total, search));

            Assert.True(RTSERVERPARTSHOPHelper.DeleteRTSERVERPARTSHOP(_transaction, shop.RTSERVERPARTSHOP_ID));
            // After the delete, Detail gives an empty model whose id is null.
            Assert.Null(RTSERVERPARTSHOPHelper.GetRTSERVERPARTSHOPDetail(_transaction, shop.RTSERVERPARTSHOP_ID.Value).RTSERVERPARTSHOP_ID);
            // Synchro on an id with no row returns false.
            Assert.False(RTSERVERPARTSHOPHelper.SynchroRTSERVERPARTSHOP(_transaction, new RTSERVERPARTSHOPModel { RTSERVERPARTSHOP_ID = -9187001 }));
        }
    }
}
