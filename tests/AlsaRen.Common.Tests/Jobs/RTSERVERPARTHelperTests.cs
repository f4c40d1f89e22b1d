// RTSERVERPARTHelper: a service area's facts saved, found by its own id or the service area's,
// listed and updated.
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class RTSERVERPARTHelperTests
    {
        private readonly Transaction _transaction;

        public RTSERVERPARTHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void FactsAreFoundByServerpartAndUpdated()
        {
            // No RTSERVERPART_ID is set yet, so the first Synchro inserts and writes the generated
            // id back into facts.
            var facts = new RTSERVERPARTModel { SERVERPART_ID = 9186001, SERVERPART_X = 117.25, FLOORAREA = 1520.5, TOTALPARKING = 80, STARTDATE = new DateTime(2020, 5, 1), EXPRESSWAY_NAME = "G186" };
            Assert.True(RTSERVERPARTHelper.SynchroRTSERVERPART(_transaction, facts));

            // Null second and the area id third finds the row by area. It matches the id held in
            // facts, and the double and date values come back unchanged.
            RTSERVERPARTModel byServerpart = RTSERVERPARTHelper.GetRTSERVERPARTDetail(_transaction, null, 9186001);
            Assert.Equal(facts.RTSERVERPART_ID, byServerpart.RTSERVERPART_ID);
            Assert.Equal(1520.5, byServerpart.FLOORAREA);
            Assert.Equal(new DateTime(2020, 5, 1), byServerpart.STARTDATE);
            // With both ids null the lookup returns an empty model whose id is null, not null
            // itself.
            Assert.Null(RTSERVERPARTHelper.GetRTSERVERPARTDetail(_transaction, null, null).RTSERVERPART_ID);

            facts.TOTALPARKING = 95;
            // facts still carries its id, so this Synchro changes parking from 80 to 95. The list
            // then holds one row, not two.
            Assert.True(RTSERVERPARTHelper.SynchroRTSERVERPART(_transaction, facts));
            int total = 0;
            var found = RTSERVERPARTHelper.GetRTSERVERPARTList(_transaction, ref total, new SearchModel<RTSERVERPARTModel>
            {
                SearchParameter = new RTSERVERPARTModel { SERVERPART_ID = 9186001 }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(95, Assert.Single(found).TOTALPARKING);
            // An id with no row makes Synchro return false.
            Assert.False(RTSERVERPARTHelper.SynchroRTSERVERPART(_transaction, new RTSERVERPARTModel { RTSERVERPART_ID = -9186001 }));
        }
    }
}
