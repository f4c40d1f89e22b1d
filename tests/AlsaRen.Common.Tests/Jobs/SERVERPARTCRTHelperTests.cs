// SERVERPARTCRTHelper: a service area's accounting record saved (its tax copied to the area's shops), found by area and code list, deleted.
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SERVERPARTCRTHelperTests
    {
        private const int Serverpart = 9204001;
        private readonly Transaction _transaction;

        public SERVERPARTCRTHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void RecordIsFoundByAreaAndItsTaxReachesTheShops()
        {
            // One shop in the area gives the save's tax copy a row to land in.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID) VALUES (9204002, @sp)", new Dictionary<string, object> { { "sp", Serverpart } });
            var record = new SERVERPARTCRTModel { SERVERPART_ID = Serverpart, SERVERPART_CODE = "c204", COSTCENTER_NAME = "center", ACCOUNTTAX = 0.06m };
            Assert.True(SERVERPARTCRTHelper.SynchroSERVERPARTCRT(_transaction, record));
            // The record's ACCOUNTTAX of 0.06 is expected in that shop's BUSINESSAREA column.
            Assert.Equal(0.06m, _transaction.ExecuteScalar("SELECT BUSINESSAREA FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP WHERE SERVERPARTSHOP_ID = 9204002"));

            Assert.Equal("center", SERVERPARTCRTHelper.GetSERVERPARTCRTDetail(_transaction, null, Serverpart).COSTCENTER_NAME);
            // With both keys null the detail is an empty model, not null, so the check is on its
            // id.
            Assert.Null(SERVERPARTCRTHelper.GetSERVERPARTCRTDetail(_transaction, null, null).SERVERPARTCRT_ID);
            int total;
            // total is an out parameter here. Besides this record's own values, each list holds
            // one more entry, x204 and a non-numeric x, and only this record is expected back.
            var found = SERVERPARTCRTHelper.GetSERVERPARTCRTList(_transaction, out total, new SearchModel<SERVERPARTCRTModel>
            {
                SearchParameter = new SERVERPARTCRTModel { SERVERPART_CODES = "c204,x204", SERVERPART_IDS = Serverpart + ", x" }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(record.SERVERPARTCRT_ID, Assert.Single(found).SERVERPARTCRT_ID);

            // After deletion by operator 1 named op, the lookup by id returns a model without an
            // id.
            Assert.True(SERVERPARTCRTHelper.DeleteSERVERPARTCRT(_transaction, record.SERVERPARTCRT_ID, 1, "op"));
            Assert.Null(SERVERPARTCRTHelper.GetSERVERPARTCRTDetail(_transaction, record.SERVERPARTCRT_ID, null).SERVERPARTCRT_ID);
            // A negative id with no stored record makes the save return false.
            Assert.False(SERVERPARTCRTHelper.SynchroSERVERPARTCRT(_transaction, new SERVERPARTCRTModel { SERVERPARTCRT_ID = -9204001 }));
        }
    }
}
