/*
 * Saves a machine usage record, finds it by machine id and a partial machine code, updates its pay
 * state and deletes it by status, checking that the update survives the delete. A save whose id
 * matches no row returns false.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class MACHINEUSEAGERECORDHelperTests
    {
        private readonly Transaction _transaction;

        public MACHINEUSEAGERECORDHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void UsageRecordIsWrittenFoundUpdatedAndSoftDeleted()
        {
            // No MACHINEUSEAGERECORD_ID is set, so this save inserts; MACHINEBASEINFO_ID 9000126
            // is the filter used below.
            Assert.True(MACHINEUSEAGERECORDHelper.SynchroMACHINEUSEAGERECORD(_transaction, new MACHINEUSEAGERECORDModel
            {
                MACHINEBASEINFO_ID = 9000126, SERVERPARTCODE = "340101", MACHINECODE = "M01", EXPIRY_DATE = new DateTime(2025, 1, 31), MACHINEUSEAG_STATUS = 1
            }));

            int total = 0;
            // The keyword "M0" on MACHINECODE matches the stored "M01", so the keyword search
            // takes part of a value.
            MACHINEUSEAGERECORDModel row = Assert.Single(MACHINEUSEAGERECORDHelper.GetMACHINEUSEAGERECORDList(_transaction, ref total, new SearchModel<MACHINEUSEAGERECORDModel>
            {
                SearchParameter = new MACHINEUSEAGERECORDModel { MACHINEBASEINFO_ID = 9000126 }, keyWord = new KeyWord { Key = "MACHINECODE", Value = "M0" }, PageIndex = 1, PageSize = 10
            }));
            Assert.Equal(new DateTime(2025, 1, 31), row.EXPIRY_DATE);

            row.RENTPAY_STATE = 2;
            // row carries its id, so this save updates RENTPAY_STATE on the same record.
            Assert.True(MACHINEUSEAGERECORDHelper.SynchroMACHINEUSEAGERECORD(_transaction, row));
            Assert.True(MACHINEUSEAGERECORDHelper.DeleteMACHINEUSEAGERECORD(_transaction, row.MACHINEUSEAGERECORD_ID));
            MACHINEUSEAGERECORDModel detail = MACHINEUSEAGERECORDHelper.GetMACHINEUSEAGERECORDDetail(_transaction, row.MACHINEUSEAGERECORD_ID.Value);
            // Both values are read after the delete: the row remains, with the updated
            // RENTPAY_STATE 2 and MACHINEUSEAG_STATUS 0.
            Assert.Equal(2, detail.RENTPAY_STATE);
            Assert.Equal(0, detail.MACHINEUSEAG_STATUS);
            Assert.False(MACHINEUSEAGERECORDHelper.SynchroMACHINEUSEAGERECORD(_transaction, new MACHINEUSEAGERECORDModel { MACHINEUSEAGERECORD_ID = -9000126 }));
        }
    }
}
