/*
 * Adds one interface model field under parent 9000120, finds it by parent and name keyword, and
 * updates its comment. It then deletes the field and checks that deleting or saving it again
 * fails.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class INTERFACEMODELHelperTests
    {
        private readonly Transaction _transaction;

        public INTERFACEMODELHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void InterfaceModelIsWrittenFoundUpdatedAndDeleted()
        {
            // Format 1 and required 1 are saved with no id, so this save inserts a new row.
            Assert.True(INTERFACEMODELHelper.SynchroINTERFACEMODEL(_transaction, new INTERFACEMODELModel { INTERFACEMODEL_PID = 9000120, INTERFACEMODEL_NAME = "ORDER_CODE", INTERFACEMODEL_FORMAT = 1, INTERFACEMODEL_REQUIRED = 1 }));

            int total = 0;
            // The keyword "ORDER" is matched against the INTERFACEMODEL_NAME 'ORDER_CODE'.
            INTERFACEMODELModel row = Assert.Single(INTERFACEMODELHelper.GetINTERFACEMODELList(_transaction, ref total, new SearchModel<INTERFACEMODELModel>
            {
                SearchParameter = new INTERFACEMODELModel { INTERFACEMODEL_PID = 9000120 }, keyWord = new KeyWord { Key = "INTERFACEMODEL_NAME", Value = "ORDER" }, PageIndex = 1, PageSize = 10
            }));
            // The required flag reads back as short.
            Assert.Equal((short)1, row.INTERFACEMODEL_REQUIRED);

            row.INTERFACEMODEL_COMMENT = "order code";
            Assert.True(INTERFACEMODELHelper.SynchroINTERFACEMODEL(_transaction, row));
            Assert.Equal("order code", INTERFACEMODELHelper.GetINTERFACEMODELDetail(_transaction, row.INTERFACEMODEL_ID.Value).INTERFACEMODEL_COMMENT);
            Assert.True(INTERFACEMODELHelper.DeleteINTERFACEMODEL(_transaction, row.INTERFACEMODEL_ID));
            Assert.False(INTERFACEMODELHelper.DeleteINTERFACEMODEL(_transaction, row.INTERFACEMODEL_ID));
            // Saving the deleted row, which still carries its id, returns false once its row is
            // gone.
            Assert.False(INTERFACEMODELHelper.SynchroINTERFACEMODEL(_transaction, row));
        }
    }
}
