/*
 * Saves one counter under a unique code and lists it by that code to check the name and full
 * OPERATE_DATE. It then renames the counter with a second save and reads the new name by id, which
 * needs the id the first save filled in.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SERVERPARTSHOPCRTHelperTests
    {
        private readonly Transaction _transaction;

        public SERVERPARTSHOPCRTHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void CounterIsWrittenListedByCodeAndUpdated()
        {
            // Twelve hex digits of a new GUID make the code distinct, so Assert.Single holds for
            // the code search.
            string code = "crt-" + Guid.NewGuid().ToString("N").Substring(0, 12);
            var counter = new SERVERPARTSHOPCRTModel { COUNTERCODE = code, COUNTERNAME = "till 1", DATA_TYPE = 1, OPERATE_DATE = new DateTime(2024, 3, 5, 9, 0, 0) };
            Assert.True(SERVERPARTSHOPCRTHelper.SynchroSERVERPARTSHOPCRT(_transaction, counter));

            int total = 0;
            var found = SERVERPARTSHOPCRTHelper.GetSERVERPARTSHOPCRTList(_transaction, ref total, new SearchModel<SERVERPARTSHOPCRTModel>
            {
                SearchParameter = new SERVERPARTSHOPCRTModel { COUNTERCODE = code }, PageIndex = 1, PageSize = 10
            });
            SERVERPARTSHOPCRTModel row = Assert.Single(found);
            Assert.Equal("till 1", row.COUNTERNAME);
            Assert.Equal(new DateTime(2024, 3, 5, 9, 0, 0), row.OPERATE_DATE);

            // The model keeps its SERVERPARTSHOPCRT_ID, so this save updates the row rather than
            // adding one.
            counter.COUNTERNAME = "till 2";
            Assert.True(SERVERPARTSHOPCRTHelper.SynchroSERVERPARTSHOPCRT(_transaction, counter));
            Assert.Equal("till 2", SERVERPARTSHOPCRTHelper.GetSERVERPARTSHOPCRTDetail(_transaction, counter.SERVERPARTSHOPCRT_ID.Value).COUNTERNAME);
        }
    }
}
