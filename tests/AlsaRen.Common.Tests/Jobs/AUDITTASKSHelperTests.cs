/*
 * Tests AUDITTASKSHelper with two tasks for one service part under shop codes 01 and 02. The test
 * finds 01, changes its count, and deletes it. It then checks that the stored row kept the count
 * with AUDITTASKS_ISVALID 0.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class AUDITTASKSHelperTests
    {
        private readonly Transaction _transaction;

        public AUDITTASKSHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void TaskIsSavedFoundEditedAndInvalidated()
        {
            int sp = new Random().Next(9000000, 9900000);
            var task = new AUDITTASKSModel { SERVERPART_ID = sp, SHOPCODE = "01", AUDITTASKS_COUNT = 3, AUDITTASKS_ISVALID = 1, AUDITTASKS_STARTDATE = new DateTime(1987, 3, 5, 8, 0, 0) };
            // The insert fills task.AUDITTASKS_ID, which the later asserts and calls use.
            Assert.True(AUDITTASKSHelper.SynchroAUDITTASKS(_transaction, task));
            Assert.True(AUDITTASKSHelper.SynchroAUDITTASKS(_transaction, new AUDITTASKSModel { SERVERPART_ID = sp, SHOPCODE = "02", AUDITTASKS_ISVALID = 1 }));

            int total = 0;
            // Filtering on both the service part and the shop code leaves only the 01 task.
            var found = AUDITTASKSHelper.GetAUDITTASKSList(_transaction, ref total, new SearchModel<AUDITTASKSModel>
            {
                SearchParameter = new AUDITTASKSModel { SERVERPART_ID = sp, SHOPCODE = "01" }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(task.AUDITTASKS_ID, Assert.Single(found).AUDITTASKS_ID);
            // The start date comes back with its 08:00 time intact.
            Assert.Equal(new DateTime(1987, 3, 5, 8, 0, 0), found[0].AUDITTASKS_STARTDATE);

            task.AUDITTASKS_COUNT = 5;
            Assert.True(AUDITTASKSHelper.SynchroAUDITTASKS(_transaction, task));
            // Delete flags the row instead of removing it, so the detail read still finds it with
            // the updated count.
            Assert.True(AUDITTASKSHelper.DeleteAUDITTASKS(_transaction, task.AUDITTASKS_ID));
            AUDITTASKSModel stored = AUDITTASKSHelper.GetAUDITTASKSDetail(_transaction, task.AUDITTASKS_ID.Value);
            Assert.Equal(5, stored.AUDITTASKS_COUNT);
            Assert.Equal((short)0, stored.AUDITTASKS_ISVALID);
            Assert.False(AUDITTASKSHelper.SynchroAUDITTASKS(_transaction, new AUDITTASKSModel { AUDITTASKS_ID = -1 }));
        }
    }
}
