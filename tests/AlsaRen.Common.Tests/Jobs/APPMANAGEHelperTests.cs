/*
 * Tests APPMANAGEHelper through one app found by its fresh guid. The app is renamed, then deleted,
 * and the test checks that later deletes and updates of the removed row fail.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class APPMANAGEHelperTests
    {
        private readonly Transaction _transaction;

        public APPMANAGEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void AppIsSavedEditedAndDeleted()
        {
            string guid = Guid.NewGuid().ToString();
            Assert.True(APPMANAGEHelper.SynchroAPPMANAGE(_transaction, new APPMANAGEModel { APP_NAME = "app", APPGUID = guid }));
            int total = 0;
            // total is captured by the lambda and passed by ref on each call.
            Func<APPMANAGEModel> find = () => Assert.Single(APPMANAGEHelper.GetAPPMANAGEList(_transaction, ref total, new SearchModel<APPMANAGEModel>
            {
                SearchParameter = new APPMANAGEModel { APPGUID = guid }, PageIndex = 1, PageSize = 10
            }));
            APPMANAGEModel app = find();
            app.APP_NAME = "renamed";
            Assert.True(APPMANAGEHelper.SynchroAPPMANAGE(_transaction, app));
            Assert.Equal("renamed", APPMANAGEHelper.GetAPPMANAGEDetail(_transaction, app.APPMANAGE_ID.Value).APP_NAME);

            // Unlike the state-0 deletes elsewhere, this row is gone. The detail comes back with a
            // null id, a second delete returns false, and Synchro with the old id does not insert
            // it again.
            Assert.True(APPMANAGEHelper.DeleteAPPMANAGE(_transaction, app.APPMANAGE_ID));
            Assert.Null(APPMANAGEHelper.GetAPPMANAGEDetail(_transaction, app.APPMANAGE_ID.Value).APPMANAGE_ID);
            Assert.False(APPMANAGEHelper.DeleteAPPMANAGE(_transaction, app.APPMANAGE_ID));
            Assert.False(APPMANAGEHelper.SynchroAPPMANAGE(_transaction, app));
        }
    }
}
