// PROPERTYASSETSLOGHelper: change records of property assets saved and listed by the changed row.
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class PROPERTYASSETSLOGHelperTests
    {
        private readonly Transaction _transaction;

        public PROPERTYASSETSLOGHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void ChangesAreListedByTheChangedRow()
        {
            // The other row has a different TABLE_ID, which the list filter must exclude.
            var log = new PROPERTYASSETSLOGModel { TABLE_ID = 9155001, TABLE_NAME = "T_PROPERTYASSETS", CHANGE_TYPE = 2, OPERATE_TYPE = "NAME", OPERATE_VALUE = "old", OPERATE_NEWVALUE = "new" };
            Assert.True(PROPERTYASSETSLOGHelper.SynchroPROPERTYASSETSLOG(_transaction, log));
            Assert.True(PROPERTYASSETSLOGHelper.SynchroPROPERTYASSETSLOG(_transaction, new PROPERTYASSETSLOGModel { TABLE_ID = 9155002, TABLE_NAME = "T_PROPERTYASSETS", CHANGE_TYPE = 2 }));

            int total = 0;
            // Filtering by TABLE_ID leaves only the first log row.
            var row = Assert.Single(PROPERTYASSETSLOGHelper.GetPROPERTYASSETSLOGList(_transaction, ref total, new SearchModel<PROPERTYASSETSLOGModel>
            {
                SearchParameter = new PROPERTYASSETSLOGModel { TABLE_ID = 9155001 }, PageIndex = 1, PageSize = 10
            }));
            Assert.Equal("new", row.OPERATE_NEWVALUE);
            // The insert wrote the new id back into the model.
            Assert.Equal(log.PROPERTYASSETSLOG_ID, row.PROPERTYASSETSLOG_ID);

            // Saving a listed row that has an id updates it in place.
            row.OPERATE_DESC = "checked";
            Assert.True(PROPERTYASSETSLOGHelper.SynchroPROPERTYASSETSLOG(_transaction, row));
            Assert.Equal("checked", PROPERTYASSETSLOGHelper.GetPROPERTYASSETSLOGDetail(_transaction, row.PROPERTYASSETSLOG_ID.Value).OPERATE_DESC);
            // An unknown id makes the save return false.
            Assert.False(PROPERTYASSETSLOGHelper.SynchroPROPERTYASSETSLOG(_transaction, new PROPERTYASSETSLOGModel { PROPERTYASSETSLOG_ID = -9155001 }));
        }
    }
}
