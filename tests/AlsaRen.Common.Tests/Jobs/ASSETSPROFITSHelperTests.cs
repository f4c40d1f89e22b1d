using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class ASSETSPROFITSHelperTests
    {
        private readonly Transaction _transaction;

        public ASSETSPROFITSHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void ProfitRowIsSavedFoundByIdListsAndDateRangeUpdatedAndMarkedDeleted()
        {
            int asset = new Random().Next(9000000, 9900000);
            var row = new ASSETSPROFITSModel { PROPERTYASSETS_ID = asset, SERVERPART_ID = asset, STATISTICS_DATE = 202604, REVENUE_AMOUNT = 5000, LOSS_AMOUNT = 120.5, ASSETSPROFITS_STATE = 1 };
            Assert.True(ASSETSPROFITSHelper.SynchroASSETSPROFITS(_transaction, row));

            int total = 0;
            var search = new SearchModel<ASSETSPROFITSExtendModel>
            {
                SearchParameter = new ASSETSPROFITSExtendModel { PROPERTYASSETS_IDS = asset + ", x", SERVERPART_IDS = asset.ToString(), Start_DATE = 202604, End_DATE = 202604 },
                PageIndex = 1, PageSize = 10
            };
            var found = Assert.Single(ASSETSPROFITSHelper.GetASSETSPROFITSList(_transaction, ref total, search));
            Assert.Equal(120.5, found.LOSS_AMOUNT);
            search.SearchParameter.Start_DATE = 202605;
            Assert.Empty(ASSETSPROFITSHelper.GetASSETSPROFITSList(_transaction, ref total, search));
            // ids that are no numbers give no rows rather than bad SQL
            search.SearchParameter = new ASSETSPROFITSExtendModel { PROPERTYASSETS_IDS = "x" };
            Assert.Empty(ASSETSPROFITSHelper.GetASSETSPROFITSList(_transaction, ref total, search));

            row.REVENUE_AMOUNT = 6000;
            Assert.True(ASSETSPROFITSHelper.SynchroASSETSPROFITS(_transaction, row));
            Assert.Equal(6000, ASSETSPROFITSHelper.GetASSETSPROFITSDetail(_transaction, row.ASSETSPROFITS_ID.Value).REVENUE_AMOUNT);
            Assert.False(ASSETSPROFITSHelper.SynchroASSETSPROFITS(_transaction, new ASSETSPROFITSModel { ASSETSPROFITS_ID = -1 }));

            Assert.True(ASSETSPROFITSHelper.DeleteASSETSPROFITS(_transaction, row.ASSETSPROFITS_ID));
            Assert.Equal((short)0, ASSETSPROFITSHelper.GetASSETSPROFITSDetail(_transaction, row.ASSETSPROFITS_ID.Value).ASSETSPROFITS_STATE);
        }
    }
}
