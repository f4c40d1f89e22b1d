// BUSINESSPROJECTSPLITHelper: project splits saved with their day as a number, settled for the
// listed royalty periods of one project (deleted splits keep their state), and soft-deleted.
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BUSINESSPROJECTSPLITHelperTests
    {
        private readonly Transaction _transaction;

        public BUSINESSPROJECTSPLITHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        private BUSINESSPROJECTSPLITModel Split(int royaltyId)
        {
            var split = new BUSINESSPROJECTSPLITModel { BUSINESSPROJECT_ID = 9536001, SHOPROYALTY_ID = royaltyId, STATISTICS_DATE = "2024/03/05", BUSINESSPROJECTSPLIT_STATE = 1, SETTLEMENT_STATE = 0, ROYALTY_PRICE = 12.5m };
            Assert.True(BUSINESSPROJECTSPLITHelper.SynchroBUSINESSPROJECTSPLIT(_transaction, split));
            return split;
        }

        private short? State(BUSINESSPROJECTSPLITModel split)
        {
            return BUSINESSPROJECTSPLITHelper.GetBUSINESSPROJECTSPLITDetail(_transaction, split.BUSINESSPROJECTSPLIT_ID.Value).SETTLEMENT_STATE;
        }

        [Fact]
        public void SplitsAreSettledByRoyaltyPeriod()
        {
            var first = Split(9536001);
            var second = Split(9536002);
            var deleted = Split(9536001);
            var untouched = Split(9536003);
            Assert.Equal(20240305m, Convert.ToDecimal(_transaction.ExecuteDataTable("SELECT STATISTICS_DATE FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT WHERE BUSINESSPROJECTSPLIT_ID = " + first.BUSINESSPROJECTSPLIT_ID).Rows[0][0]));
            Assert.True(BUSINESSPROJECTSPLITHelper.DeleteBUSINESSPROJECTSPLIT(_transaction, deleted.BUSINESSPROJECTSPLIT_ID));

            Assert.True(BUSINESSPROJECTSPLITHelper.UpdateSettlementState(_transaction, 9536001, "9536001, x,9536002", 2));
            Assert.Equal((short)2, State(first));
            Assert.Equal((short)2, State(second));
            Assert.Equal((short)0, State(deleted));
            Assert.Equal((short)0, State(untouched));
            Assert.False(BUSINESSPROJECTSPLITHelper.UpdateSettlementState(_transaction, 9536009, "9536001"));
            Assert.False(BUSINESSPROJECTSPLITHelper.SynchroBUSINESSPROJECTSPLIT(_transaction, new BUSINESSPROJECTSPLITModel { BUSINESSPROJECTSPLIT_ID = -9536001 }));
        }
    }
}
