/*
 * Saves one staff-meal cost for shop 9200001 and lists it by shop to check that the amount and the
 * full OPERATE_DATE come back unchanged. It then saves again with the filled SENDRECCOST_ID to
 * update the amount in place. A save carrying an id with no stored row returns false.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// Shares the DatabaseFixture transaction with the other classes of the xUnit Database
    /// collection, and xUnit runs the classes of one collection one after another.
    /// </summary>
    [Collection("Database")]
    public class SENDRECCOSTHelperTests
    {
        private readonly Transaction _transaction;

        public SENDRECCOSTHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void CostIsWrittenListedByShopAndUpdated()
        {
            var cost = new SENDRECCOSTModel
            {
                SERVERPARTSHOP_ID = 9200001, STATISTICS_MONTH = "202403", STAFFMEAL_AMOUNT = 1234.5,
                STAFF_NAME = "tester", OPERATE_DATE = new DateTime(2024, 3, 5, 8, 0, 0)
            };
            Assert.True(SENDRECCOSTHelper.SynchroSENDRECCOST(_transaction, cost));
            Assert.NotNull(cost.SENDRECCOST_ID);

            int total = 0;
            var found = SENDRECCOSTHelper.GetSENDRECCOSTList(_transaction, ref total, new SearchModel<SENDRECCOSTModel>
            {
                SearchParameter = new SENDRECCOSTModel { SERVERPARTSHOP_ID = 9200001 }, PageIndex = 1, PageSize = 10
            });
            // Assert.Single expects this shop id to have no other cost row in the transaction.
            SENDRECCOSTModel row = Assert.Single(found);
            Assert.Equal(1234.5, row.STAFFMEAL_AMOUNT);
            Assert.Equal(new DateTime(2024, 3, 5, 8, 0, 0), row.OPERATE_DATE);

            cost.STAFFMEAL_AMOUNT = 10;
            Assert.True(SENDRECCOSTHelper.SynchroSENDRECCOST(_transaction, cost));
            Assert.Equal(10, SENDRECCOSTHelper.GetSENDRECCOSTDetail(_transaction, cost.SENDRECCOST_ID.Value).STAFFMEAL_AMOUNT);
            Assert.False(SENDRECCOSTHelper.SynchroSENDRECCOST(_transaction, new SENDRECCOSTModel { SENDRECCOST_ID = 999999991 }));
        }
    }
}
