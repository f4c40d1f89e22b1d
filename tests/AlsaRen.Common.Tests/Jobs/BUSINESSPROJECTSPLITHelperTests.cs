// BUSINESSPROJECTSPLITHelper: project splits saved with their day as a number, settled for the
// listed royalty periods of one project (deleted splits keep their state), and soft-deleted; a
// project's splits, over several shops, add up per merchant, service area and project.
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// Shares the Database fixture's transaction with the other collection tests and runs one at a
    /// time.
    /// </summary>
    [Collection("Database")]
    public class BUSINESSPROJECTSPLITHelperTests
    {
        private readonly Transaction _transaction;

        public BUSINESSPROJECTSPLITHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// Saves a split for the fixed project 9536001 under the given royalty id and returns the
        /// model, whose BUSINESSPROJECTSPLIT_ID the save has filled in; State relies on that id.
        /// </summary>
        private BUSINESSPROJECTSPLITModel Split(int royaltyId)
        {
            var split = new BUSINESSPROJECTSPLITModel { BUSINESSPROJECT_ID = 9536001, SHOPROYALTY_ID = royaltyId, STATISTICS_DATE = "2024/03/05", BUSINESSPROJECTSPLIT_STATE = 1, SETTLEMENT_STATE = 0, ROYALTY_PRICE = 12.5m };
            Assert.True(BUSINESSPROJECTSPLITHelper.SynchroBUSINESSPROJECTSPLIT(_transaction, split));
            return split;
        }

        /// <summary>
        /// Reads a split's settlement state back from the database; .Value throws if the split
        /// never received an id.
        /// </summary>
        private short? State(BUSINESSPROJECTSPLITModel split)
        {
            return BUSINESSPROJECTSPLITHelper.GetBUSINESSPROJECTSPLITDetail(_transaction, split.BUSINESSPROJECTSPLIT_ID.Value).SETTLEMENT_STATE;
        }

        [Fact]
        public void SplitsAreSettledByRoyaltyPeriod()
        {
            var first = Split(9536001);
            var second = Split(9536002);
            // Shares royalty id 9536001 with first, so only its deletion keeps it out of the
            // settlement below.
            var deleted = Split(9536001);
            var untouched = Split(9536003);
            // The slashed date text is stored as a plain number with the slashes removed.
            Assert.Equal(20240305m, Convert.ToDecimal(_transaction.ExecuteDataTable("SELECT STATISTICS_DATE FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT WHERE BUSINESSPROJECTSPLIT_ID = " + first.BUSINESSPROJECTSPLIT_ID).Rows[0][0]));
            Assert.True(BUSINESSPROJECTSPLITHelper.DeleteBUSINESSPROJECTSPLIT(_transaction, deleted.BUSINESSPROJECTSPLIT_ID));

            // The royalty list contains spaces and a non-numeric entry, yet settling still
            // succeeds and reaches every live split of the project under 9536001 and 9536002.
            Assert.True(BUSINESSPROJECTSPLITHelper.UpdateSettlementState(_transaction, 9536001, "9536001, x,9536002", 2));
            Assert.Equal((short)2, State(first));
            Assert.Equal((short)2, State(second));
            // The deleted split keeps state 0 although its royalty id was in the list.
            Assert.Equal((short)0, State(deleted));
            // Royalty 9536003 is not in the list, so its split is left at 0.
            Assert.Equal((short)0, State(untouched));
            // A project with no matching splits makes the settlement return false.
            Assert.False(BUSINESSPROJECTSPLITHelper.UpdateSettlementState(_transaction, 9536009, "9536001"));
            // Saving a model whose id matches no row returns false.
            Assert.False(BUSINESSPROJECTSPLITHelper.SynchroBUSINESSPROJECTSPLIT(_transaction, new BUSINESSPROJECTSPLITModel { BUSINESSPROJECTSPLIT_ID = -9536001 }));
        }

        [Fact]
        public void MerchantSummaryTotalsSplitsByMerchantAreaAndProject()
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME, SPREGIONTYPE_ID) VALUES (9536101, 'area 72', 9536)");
            // Contract with a sub-record whose BUSINESS_TRADE of 7 is expected on the project node
            // of the summary.
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_REGISTERCOMPACT (REGISTERCOMPACT_ID, COMPACT_TYPE, COMPACT_STATE, COMPACT_DETAILS) VALUES (9536101, 340001, 1000, 1000)");
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_REGISTERCOMPACTSUB (REGISTERCOMPACTSUB_ID, REGISTERCOMPACT_ID, BUSINESS_TRADE) VALUES (9536101, 9536101, 7)");
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_RTREGISTERCOMPACT (RTREGISTERCOMPACT_ID, REGISTERCOMPACT_ID, SERVERPART_ID) VALUES (9536101, 9536101, 9536101)");
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_RTBUSINESSPROJECT (RTBUSINESSPROJECT_ID, REGISTERCOMPACT_ID, BUSINESSPROJECT_ID) VALUES (9536101, 9536101, 9536101)");
            // The project names two shops and merchant 9536; the summary groups it under that
            // merchant's name.
            _transaction.ExecuteNonQuery(@"INSERT INTO CONTRACT_STORAGE.T_BUSINESSPROJECT (BUSINESSPROJECT_ID, REGISTERCOMPACT_ID, SERVERPARTSHOP_ID, BUSINESS_TYPE, SETTLEMENT_MODES, MERCHANTS_ID, MERCHANTS_NAME, PROJECT_VALID, PROJECT_STARTDATE, PROJECT_ENDDATE)
                VALUES (9536101, 9536101, '9536101,9536102', 1000, 1000, 9536, 'merchant 72', 1, DATE '2024-01-01', DATE '2024-12-31')");
            var split = new BUSINESSPROJECTSPLITModel
            {
                BUSINESSPROJECT_ID = 9536101, SHOPROYALTY_ID = 9536101, SERVERPART_ID = 9536101, SERVERPARTSHOP_ID = "9536101,9536102", MERCHANTS_ID = 9536, BUSINESS_TYPE = 1000,
                STATISTICS_DATE = "2024/03/05", BUSINESSPROJECTSPLIT_STATE = 1, ACCOUNT_TYPE = 1000, REVENUEDAILY_AMOUNT = 1000, ROYALTY_PRICE = 200, ROYALTY_THEORY = 200, SUBROYALTY_THEORY = 800
            };
            Assert.True(BUSINESSPROJECTSPLITHelper.SynchroBUSINESSPROJECTSPLIT(_transaction, split));
            // A split's comma-separated shop list is read back unchanged.
            Assert.Equal("9536101,9536102", BUSINESSPROJECTSPLITHelper.GetBUSINESSPROJECTSPLITDetail(_transaction, split.BUSINESSPROJECTSPLIT_ID.Value).SERVERPARTSHOP_ID);

            // Passed by ref and filled by the summary; its ProjectCoopRevenue is checked last.
            var compare = new RevenueCompareModel();
            // Summary for the area over the split's month, with exactly one merchant node at the
            // top.
            var merchant = Assert.Single(BUSINESSPROJECTSPLITHelper.GetProjectMerchantSummary(_transaction, "", "9536101", "", "", "", "", "2024-03-01", "2024-03-31", false, false, ref compare));
            Assert.Equal("merchant 72", merchant.node.MERCHANTS_NAME);
            // The merchant totals equal the single split's revenue, royalty and sub-royalty, even
            // though the project spans two shops.
            Assert.Equal(new decimal?[] { 1000, 200, 800 }, new[] { merchant.node.REVENUE_AMOUNT, merchant.node.ROYALTY_THEORY, merchant.node.SUBROYALTY_THEORY });
            // The nesting goes merchant, then one area child, then one project child.
            var project = Assert.Single(Assert.Single(merchant.children).children).node;
            Assert.Equal(7, project.BUSINESS_TRADE);
            Assert.Equal(1000m, compare.ProjectCoopRevenue);
        }
    }
}
