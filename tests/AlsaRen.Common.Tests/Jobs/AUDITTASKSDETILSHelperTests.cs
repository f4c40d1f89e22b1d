/*
 * Tests AUDITTASKSDETILSHelper with two details of one task, C1 and C2. The test finds C1 by
 * keyword, changes its end time, and deletes it. It then checks that the row kept the edit and was
 * only flagged with ISVALID 0.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class AUDITTASKSDETILSHelperTests
    {
        private readonly Transaction _transaction;

        public AUDITTASKSDETILSHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void TaskDetailIsSavedFoundEditedAndInvalidated()
        {
            int task = new Random().Next(9000000, 9900000);
            Assert.True(AUDITTASKSDETILSHelper.SynchroAUDITTASKSDETILS(_transaction, new AUDITTASKSDETILSModel { AUDITTASKS_ID = task, STRATTIME = 800, ENDTIME = 900, ISVALID = 1, CHECKACCOUNT_CODE = "C1" }));
            Assert.True(AUDITTASKSDETILSHelper.SynchroAUDITTASKSDETILS(_transaction, new AUDITTASKSDETILSModel { AUDITTASKS_ID = task, STRATTIME = 1000, ISVALID = 1, CHECKACCOUNT_CODE = "C2" }));

            int total = 0;
            // The keyword on CHECKACCOUNT_CODE narrows the task's two details to C1.
            var found = AUDITTASKSDETILSHelper.GetAUDITTASKSDETILSList(_transaction, ref total, new SearchModel<AUDITTASKSDETILSModel>
            {
                SearchParameter = new AUDITTASKSDETILSModel { AUDITTASKS_ID = task }, keyWord = new KeyWord { Key = "CHECKACCOUNT_CODE", Value = "C1" }, PageIndex = 1, PageSize = 10
            });
            AUDITTASKSDETILSModel detail = Assert.Single(found);
            Assert.Equal(900, detail.ENDTIME);

            detail.ENDTIME = 930;
            Assert.True(AUDITTASKSDETILSHelper.SynchroAUDITTASKSDETILS(_transaction, detail));
            // The update is saved before the delete, so the stored row shows both the new ENDTIME
            // and ISVALID 0.
            Assert.True(AUDITTASKSDETILSHelper.DeleteAUDITTASKSDETILS(_transaction, detail.AUDITTASKSDETILS_ID));
            AUDITTASKSDETILSModel stored = AUDITTASKSDETILSHelper.GetAUDITTASKSDETILSDetail(_transaction, detail.AUDITTASKSDETILS_ID.Value);
            Assert.Equal(930, stored.ENDTIME);
            Assert.Equal((short)0, stored.ISVALID);
            // Synchro with an id that matches no row returns false.
            Assert.False(AUDITTASKSDETILSHelper.SynchroAUDITTASKSDETILS(_transaction, new AUDITTASKSDETILSModel { AUDITTASKSDETILS_ID = -1 }));
        }
    }
}
