/*
 * Runs one grant between a role and a module through the role-module helper: it is inserted, found
 * by role id, moved to another module and deleted. Unlike the menu, module and route helpers,
 * delete here removes the row, so the detail read afterwards comes back with a null id.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SYSTEMROLEMODULEHelperTests
    {
        private readonly Transaction _transaction;

        public SYSTEMROLEMODULEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void GrantIsWrittenListedByRoleMovedAndDeleted()
        {
            // The role and module ids have no matching rows, and the grant is still written with
            // them.
            Assert.True(SYSTEMROLEMODULEHelper.SynchroSYSTEMROLEMODULE(_transaction, new SYSTEMROLEMODULEModel { SYSTEMROLE_ID = 9160001, SYSTEMMODULE_ID = 9160011 }));
            int total = 0;
            SYSTEMROLEMODULEModel grant = Assert.Single(SYSTEMROLEMODULEHelper.GetSYSTEMROLEMODULEList(_transaction, ref total, new SearchModel<SYSTEMROLEMODULEModel>
            {
                SearchParameter = new SYSTEMROLEMODULEModel { SYSTEMROLE_ID = 9160001 }, PageIndex = 1, PageSize = 10
            }));
            Assert.Equal(9160011, grant.SYSTEMMODULE_ID);
            // OPERATE_DATE is filled by the save although the model left it empty.
            Assert.NotNull(grant.OPERATE_DATE);

            grant.SYSTEMMODULE_ID = 9160012;
            Assert.True(SYSTEMROLEMODULEHelper.SynchroSYSTEMROLEMODULE(_transaction, grant));
            Assert.Equal(9160012, SYSTEMROLEMODULEHelper.GetSYSTEMROLEMODULEDetail(_transaction, grant.SYSTEMROLEMODULE_ID.Value).SYSTEMMODULE_ID);
            // An id with no row makes the save return false rather than insert.
            Assert.False(SYSTEMROLEMODULEHelper.SynchroSYSTEMROLEMODULE(_transaction, new SYSTEMROLEMODULEModel { SYSTEMROLEMODULE_ID = 999999991 }));

            Assert.True(SYSTEMROLEMODULEHelper.DeleteSYSTEMROLEMODULE(_transaction, grant.SYSTEMROLEMODULE_ID));
            Assert.Null(SYSTEMROLEMODULEHelper.GetSYSTEMROLEMODULEDetail(_transaction, grant.SYSTEMROLEMODULE_ID.Value).SYSTEMROLEMODULE_ID);
        }
    }
}
