/*
 * Runs one MODULECONFIGHelper record through insert, keyword search, update, detail read and
 * deletion within the shared database transaction.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class MODULECONFIGHelperTests
    {
        private readonly Transaction _transaction;

        public MODULECONFIGHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void ConfigIsWrittenFoundUpdatedAndDeleted()
        {
            // With no MODULECONFIG_ID the save inserts a new row.
            Assert.True(MODULECONFIGHelper.SynchroMODULECONFIG(_transaction, new MODULECONFIGModel { MODULE_ID = 9000131, Operation_Type = 2, PROVINCE_CODE = 340000, PAGEPATH = "pages/index" }));

            int total = 0;
            // The PAGEPATH keyword 'index' finds the saved path 'pages/index', so it matches part
            // of the value.
            MODULECONFIGModel row = Assert.Single(MODULECONFIGHelper.GetMODULECONFIGList(_transaction, ref total, new SearchModel<MODULECONFIGModel>
            {
                SearchParameter = new MODULECONFIGModel { MODULE_ID = 9000131 }, keyWord = new KeyWord { Key = "PAGEPATH", Value = "index" }, PageIndex = 1, PageSize = 10
            }));
            Assert.Equal(2, row.Operation_Type);

            // Saving the row again with its ID updates it in place.
            row.Operation_Type = 3;
            Assert.True(MODULECONFIGHelper.SynchroMODULECONFIG(_transaction, row));
            Assert.Equal(3, MODULECONFIGHelper.GetMODULECONFIGDetail(_transaction, row.MODULECONFIG_ID.Value).Operation_Type);
            Assert.True(MODULECONFIGHelper.DeleteMODULECONFIG(_transaction, row.MODULECONFIG_ID));
            // After deletion the row is gone: a second delete returns false, and a save carrying
            // the deleted ID returns false rather than inserting it again.
            Assert.False(MODULECONFIGHelper.DeleteMODULECONFIG(_transaction, row.MODULECONFIG_ID));
            Assert.False(MODULECONFIGHelper.SynchroMODULECONFIG(_transaction, row));
        }
    }
}
