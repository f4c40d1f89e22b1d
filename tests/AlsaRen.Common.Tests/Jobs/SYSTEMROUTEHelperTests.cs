/*
 * Walks a route through the route helper: insert with defaults, lookup by a unique name, update of
 * its URL and soft delete, each step read back through the same transaction.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SYSTEMROUTEHelperTests
    {
        private readonly Transaction _transaction;

        public SYSTEMROUTEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void RouteIsWrittenWithDefaultsUpdatedAndSoftDeleted()
        {
            // A GUID-based name makes the name search return only this route.
            string name = "route-" + Guid.NewGuid().ToString("N");
            Assert.True(SYSTEMROUTEHelper.SynchroSYSTEMROUTE(_transaction, new SYSTEMROUTEModel { SYSTEMROUTE_NAME = name, SYSTEMMODULE_ID = 9170001, SYSTEMROUTE_URL = "/r" }));
            int total = 0;
            SYSTEMROUTEModel route = Assert.Single(SYSTEMROUTEHelper.GetSYSTEMROUTEList(_transaction, ref total, new SearchModel<SYSTEMROUTEModel>
            {
                SearchParameter = new SYSTEMROUTEModel { SYSTEMROUTE_NAME = name }, PageIndex = 1, PageSize = 10
            }));
            // Status 1 and an operate date are set on insert although the model gave neither.
            Assert.Equal((short)1, route.SYSTEMROUTE_STATUS);
            Assert.NotNull(route.OPERATE_DATE);

            route.SYSTEMROUTE_URL = "/s";
            Assert.True(SYSTEMROUTEHelper.SynchroSYSTEMROUTE(_transaction, route));
            Assert.Equal("/s", SYSTEMROUTEHelper.GetSYSTEMROUTEDetail(_transaction, route.SYSTEMROUTE_ID.Value).SYSTEMROUTE_URL);
            // For an unknown id the save returns false.
            Assert.False(SYSTEMROUTEHelper.SynchroSYSTEMROUTE(_transaction, new SYSTEMROUTEModel { SYSTEMROUTE_ID = 999999991 }));

            Assert.True(SYSTEMROUTEHelper.DeleteSYSTEMROUTE(_transaction, route.SYSTEMROUTE_ID));
            // After delete the row remains, with status 0.
            Assert.Equal((short)0, SYSTEMROUTEHelper.GetSYSTEMROUTEDetail(_transaction, route.SYSTEMROUTE_ID.Value).SYSTEMROUTE_STATUS);
        }
    }
}
