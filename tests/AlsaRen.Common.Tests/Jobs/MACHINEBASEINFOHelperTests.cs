/*
 * Saves a machine record under a fresh serial, finds it again through the paged list, then deletes
 * it and checks that the row remains with status 0. Ids that match no row make both delete and
 * save return false.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class MACHINEBASEINFOHelperTests
    {
        private readonly Transaction _transaction;

        public MACHINEBASEINFOHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void MachineIsWrittenFoundAndSoftDeleted()
        {
            // A new GUID in the serial makes the serial filter match only this run's row.
            string serial = "SN" + Guid.NewGuid().ToString("N");
            Assert.True(MACHINEBASEINFOHelper.SynchroMACHINEBASEINFO(_transaction, new MACHINEBASEINFOModel { MACHINE_SERNO = serial, MACHINE_MACADDRESS = "00:11:22:33:44:55", STAFF_ID = 7, MACHINEBASEINFO_STATUS = 1 }));

            int total = 0;
            // Searched by serial with QueryType 1, one page of ten rows.
            MACHINEBASEINFOModel row = Assert.Single(MACHINEBASEINFOHelper.GetMACHINEBASEINFOList(_transaction, ref total, new SearchModel<MACHINEBASEINFOModel>
            {
                SearchParameter = new MACHINEBASEINFOModel { MACHINE_SERNO = serial }, QueryType = 1, PageIndex = 1, PageSize = 10
            }));
            Assert.Equal("00:11:22:33:44:55", row.MACHINE_MACADDRESS);

            Assert.True(MACHINEBASEINFOHelper.DeleteMACHINEBASEINFO(_transaction, row.MACHINEBASEINFO_ID));
            // Delete only sets MACHINEBASEINFO_STATUS to 0: the detail still loads by the same id.
            Assert.Equal((short)0, MACHINEBASEINFOHelper.GetMACHINEBASEINFODetail(_transaction, row.MACHINEBASEINFO_ID.Value).MACHINEBASEINFO_STATUS);
            Assert.False(MACHINEBASEINFOHelper.DeleteMACHINEBASEINFO(_transaction, -9000125));
            // A negative id matching no row makes both delete and save return false.
            Assert.False(MACHINEBASEINFOHelper.SynchroMACHINEBASEINFO(_transaction, new MACHINEBASEINFOModel { MACHINEBASEINFO_ID = -9000125 }));
        }
    }
}
