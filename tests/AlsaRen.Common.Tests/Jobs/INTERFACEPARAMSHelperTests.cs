/*
 * Adds one parameter under interface 9000121, finds it by interface id, marks it required and
 * deletes it. It then checks that the detail call and a later save behave as they do for a missing
 * row.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class INTERFACEPARAMSHelperTests
    {
        private readonly Transaction _transaction;

        public INTERFACEPARAMSHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void InterfaceParamIsWrittenFoundUpdatedAndDeleted()
        {
            Assert.True(INTERFACEPARAMSHelper.SynchroINTERFACEPARAMS(_transaction, new INTERFACEPARAMSModel { INTERFACE_ID = 9000121, INTERFACEPARAMS_NAME = "pageIndex", INTERFACEPARAMS_FORMAT = 2, OPERATE_DATE = new DateTime(2024, 6, 1) }));

            int total = 0;
            // Only the interface id filters this search; no keyword is given.
            INTERFACEPARAMSModel row = Assert.Single(INTERFACEPARAMSHelper.GetINTERFACEPARAMSList(_transaction, ref total, new SearchModel<INTERFACEPARAMSModel>
            {
                SearchParameter = new INTERFACEPARAMSModel { INTERFACE_ID = 9000121 }, PageIndex = 1, PageSize = 10
            }));
            Assert.Equal("pageIndex", row.INTERFACEPARAMS_NAME);
            // OPERATE_DATE round-trips as a DateTime.
            Assert.Equal(new DateTime(2024, 6, 1), row.OPERATE_DATE);

            row.INTERFACEPARAMS_REQUIRED = 1;
            Assert.True(INTERFACEPARAMSHelper.SynchroINTERFACEPARAMS(_transaction, row));
            // The required flag reads back as short.
            Assert.Equal((short)1, INTERFACEPARAMSHelper.GetINTERFACEPARAMSDetail(_transaction, row.INTERFACEPARAMS_ID.Value).INTERFACEPARAMS_REQUIRED);
            Assert.True(INTERFACEPARAMSHelper.DeleteINTERFACEPARAMS(_transaction, row.INTERFACEPARAMS_ID));
            // The detail of a deleted id is a model with a null id, not a null reference.
            Assert.Null(INTERFACEPARAMSHelper.GetINTERFACEPARAMSDetail(_transaction, row.INTERFACEPARAMS_ID.Value).INTERFACEPARAMS_ID);
            // Saving the deleted row, which still holds its id, returns false.
            Assert.False(INTERFACEPARAMSHelper.SynchroINTERFACEPARAMS(_transaction, row));
        }
    }
}
