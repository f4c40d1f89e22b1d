// PROPERTYASSETSHelper: assets saved with a code unique per service area, logged on every change, soft-deleted.
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class PROPERTYASSETSHelperTests
    {
        private const int Serverpart = 9154001;
        private readonly Transaction _transaction;

        public PROPERTYASSETSHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        private decimal Logs(int id)
        {
            return (decimal)_transaction.ExecuteScalar("SELECT COUNT(1) FROM HIGHWAY_STORAGE.T_PROPERTYASSETSLOG WHERE TABLE_NAME = 'T_PROPERTYASSETS' AND TABLE_ID = " + id);
        }

        [Fact]
        public void CodesAreUniquePerAreaAndChangesAreLogged()
        {
            int id = 0;
            string message = "";
            var asset = new PROPERTYASSETSModel { SERVERPART_ID = Serverpart, PROPERTYASSETS_CODE = "A154", PROPERTYASSETS_NAME = "shop A", PROPERTYASSETS_TYPE = 1000, PROPERTYASSETS_STATE = 1, OPERATOR_ID = 1, OPERATOR_NAME = "op" };
            Assert.True(PROPERTYASSETSHelper.SynchroPROPERTYASSETS(_transaction, asset, ref id, ref message));
            Assert.Equal(asset.PROPERTYASSETS_ID, id);
            Assert.Equal(1m, Logs(id));

            int other = 0;
            Assert.False(PROPERTYASSETSHelper.SynchroPROPERTYASSETS(_transaction, new PROPERTYASSETSModel { SERVERPART_ID = Serverpart, PROPERTYASSETS_CODE = "A154", PROPERTYASSETS_TYPE = 1000, PROPERTYASSETS_STATE = 1, OPERATOR_ID = 1 }, ref other, ref message));
            Assert.NotEqual("", message);
            message = "";
            Assert.False(PROPERTYASSETSHelper.SynchroPROPERTYASSETS(_transaction, new PROPERTYASSETSModel { SERVERPART_ID = Serverpart }, ref other, ref message));
            Assert.NotEqual("", message);

            asset.PROPERTYASSETS_NAME = "shop B";
            Assert.True(PROPERTYASSETSHelper.SynchroPROPERTYASSETS(_transaction, asset, ref id, ref message));
            Assert.Equal("shop B", PROPERTYASSETSHelper.GetPROPERTYASSETSDetail(_transaction, id).PROPERTYASSETS_NAME);
            Assert.Equal(2m, Logs(id));

            Assert.True(PROPERTYASSETSHelper.DeletePROPERTYASSETS(_transaction, id, 1, "op"));
            Assert.Equal(0, PROPERTYASSETSHelper.GetPROPERTYASSETSDetail(_transaction, id).PROPERTYASSETS_STATE);
            Assert.Equal(3m, Logs(id));
            Assert.False(PROPERTYASSETSHelper.DeletePROPERTYASSETS(_transaction, -9154001, 1, "op"));
        }
    }
}
