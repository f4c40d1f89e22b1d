// COMMODITY_BUSINESSHelper: a merchant's commodity saved (qualification type from its end date),
// its qualification authorised with the old version kept in history, and disabled on delete.
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class COMMODITY_BUSINESSHelperTests
    {
        private readonly Transaction _transaction;

        public COMMODITY_BUSINESSHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void CommodityIsSavedAuthorisedAndDisabled()
        {
            // The saved model carries no id, so the new row is found below by its businessman id.
            // From the end date 2024/06/30 the helper stores COMMODITY_QTYPE 2.
            Assert.True(COMMODITY_BUSINESSHelper.SynchroCOMMODITY_BUSINESS(_transaction, new COMMODITY_BUSINESSModel
            {
                COMMODITY_NAME = "tea 42", COMMODITY_BARCODE = "6909542000001", BUSINESSMAN_ID = 9542001, COMMODITY_STATE = 1, QUALIFICATION_ENDDATE = "2024/06/30"
            }));
            int id = Convert.ToInt32(_transaction.ExecuteDataTable("SELECT COMMODITY_BUSINESS_ID FROM HIGHWAY_STORAGE.T_COMMODITY_BUSINESS WHERE BUSINESSMAN_ID = 9542001").Rows[0][0]);
            var saved = COMMODITY_BUSINESSHelper.GetCOMMODITY_BUSINESSDetail(_transaction, id);
            Assert.Equal("tea 42", saved.COMMODITY_NAME);
            Assert.Equal(2m, Convert.ToDecimal(_transaction.ExecuteDataTable("SELECT COMMODITY_QTYPE FROM HIGHWAY_STORAGE.T_COMMODITY_BUSINESS WHERE COMMODITY_BUSINESS_ID = " + id).Rows[0][0]));

            // Authorising moves the stored end date to 20250630, because dates are kept as
            // yyyyMMdd numbers. It also copies the previous row, which still has 20240630, into
            // the HIGHWAY_HISTORY table.
            Assert.True(COMMODITY_BUSINESSHelper.AuthorizeQualification(_transaction, id, "2025/06/30", 9542001, "checker"));
            Assert.Equal(20250630m, Convert.ToDecimal(_transaction.ExecuteDataTable("SELECT QUALIFICATION_ENDDATE FROM HIGHWAY_STORAGE.T_COMMODITY_BUSINESS WHERE COMMODITY_BUSINESS_ID = " + id).Rows[0][0]));
            Assert.Equal(20240630m, Convert.ToDecimal(_transaction.ExecuteDataTable("SELECT QUALIFICATION_ENDDATE FROM HIGHWAY_HISTORY.T_COMMODITY_BUSINESS WHERE BUSINESSMAN_ID = 9542001").Rows[0][0]));
            // An id with no row makes authorising return false, even when every other argument is
            // null.
            Assert.False(COMMODITY_BUSINESSHelper.AuthorizeQualification(_transaction, -9542001, null, null, null));

            // Delete only sets COMMODITY_STATE to 0, so the detail still loads afterwards.
            Assert.True(COMMODITY_BUSINESSHelper.DeleteCOMMODITY_BUSINESS(_transaction, id));
            Assert.Equal((short)0, COMMODITY_BUSINESSHelper.GetCOMMODITY_BUSINESSDetail(_transaction, id).COMMODITY_STATE);
            // Saving with an id that has no row returns false instead of inserting a new row.
            Assert.False(COMMODITY_BUSINESSHelper.SynchroCOMMODITY_BUSINESS(_transaction, new COMMODITY_BUSINESSModel { COMMODITY_BUSINESS_ID = -9542001 }));
        }
    }
}
