/*
 * Checks the merchant-contact helper from start to finish: a contact is saved for merchant
 * 9000090, found by merchant and by a partial keyword over two columns, edited, and soft-deleted.
 * The save does not return the id, so the row found by the search supplies it for the edit, delete
 * and detail calls.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class COOPMERCHANTS_LINKERHelperTests
    {
        private readonly Transaction _transaction;

        public COOPMERCHANTS_LINKERHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void LinkerIsWrittenFoundAndSoftDeleted()
        {
            // A GUID makes the name unique, so the keyword search must find exactly this one row.
            string name = "lnk-" + Guid.NewGuid().ToString("N");
            Assert.True(COOPMERCHANTS_LINKERHelper.SynchroCOOPMERCHANTS_LINKER(_transaction, new COOPMERCHANTS_LINKERModel
            {
                COOPMERCHANTS_ID = 9000090, LINKER_NAME = name, LINKER_MOBILEPHONE = "13900000000", LINKER_STATE = 1, OPERATE_DATE = new DateTime(2024, 2, 3)
            }));

            int total = 0;
            // The keyword drops the "lnk-" prefix, so it matches only part of the name.
            // LINKER_ADDRESS, the other listed column, is still empty at this point.
            var found = COOPMERCHANTS_LINKERHelper.GetCOOPMERCHANTS_LINKERList(_transaction, ref total, new SearchModel<COOPMERCHANTS_LINKERModel>
            {
                SearchParameter = new COOPMERCHANTS_LINKERModel { COOPMERCHANTS_ID = 9000090 },
                keyWord = new KeyWord { Key = "LINKER_NAME,LINKER_ADDRESS", Value = name.Substring(4) }, PageIndex = 1, PageSize = 10
            });
            COOPMERCHANTS_LINKERModel row = Assert.Single(found);
            Assert.Equal("13900000000", row.LINKER_MOBILEPHONE);
            // The operate date comes back exactly as it was written.
            Assert.Equal(new DateTime(2024, 2, 3), row.OPERATE_DATE);

            row.LINKER_ADDRESS = "addr";
            Assert.True(COOPMERCHANTS_LINKERHelper.SynchroCOOPMERCHANTS_LINKER(_transaction, row));
            // Delete keeps the row: the detail still loads, with the address from the edit and
            // LINKER_STATE 0. An unknown id makes delete return false.
            Assert.True(COOPMERCHANTS_LINKERHelper.DeleteCOOPMERCHANTS_LINKER(_transaction, row.COOPMERCHANTS_LINKER_ID));
            COOPMERCHANTS_LINKERModel detail = COOPMERCHANTS_LINKERHelper.GetCOOPMERCHANTS_LINKERDetail(_transaction, row.COOPMERCHANTS_LINKER_ID.Value);
            Assert.Equal("addr", detail.LINKER_ADDRESS);
            Assert.Equal((short)0, detail.LINKER_STATE);
            Assert.False(COOPMERCHANTS_LINKERHelper.DeleteCOOPMERCHANTS_LINKER(_transaction, -9000090));
        }
    }
}
