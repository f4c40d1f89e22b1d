/*
 * Covers the system module helper: a saved module receives an id and a generated GUID, is found by
 * name, updated and soft-deleted. Role grants then decide which modules of a menu are listed.
 * GetSystemRoleModules reads the granted modules into a DataTable. GetSystemModuleList and
 * GetSystemModuleTree take only a menu id and that table, and pick that menu's modules from it.
 */
using System;
using System.Data;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SYSTEMMODULEHelperTests
    {
        private readonly Transaction _transaction;

        public SYSTEMMODULEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void ModuleGetsAGuidAndIsListedUpdatedAndSoftDeleted()
        {
            string name = "module-" + Guid.NewGuid().ToString("N");
            var module = new SYSTEMMODULEModel { SYSTEMMODULE_NAME = name, SYSTEMMENU_ID = 9150001, SYSTEMMODULE_URL = "/a" };
            Assert.True(SYSTEMMODULEHelper.SynchroSYSTEMMODULE(_transaction, module));
            // The save fills SYSTEMMODULE_GUID on the passed model when none was given.
            Assert.False(string.IsNullOrEmpty(module.SYSTEMMODULE_GUID));

            int total = 0;
            SYSTEMMODULEModel row = Assert.Single(SYSTEMMODULEHelper.GetSYSTEMMODULEList(_transaction, ref total, new SearchModel<SYSTEMMODULEModel>
            {
                SearchParameter = new SYSTEMMODULEModel { SYSTEMMODULE_NAME = name }, PageIndex = 1, PageSize = 10
            }));
            Assert.Equal(module.SYSTEMMODULE_ID, row.SYSTEMMODULE_ID);
            // The status defaults to 1 on insert.
            Assert.Equal((short)1, row.SYSTEMMODULE_STATUS);

            module.SYSTEMMODULE_URL = "/b";
            // The same model now carries its id, so this save updates the URL.
            Assert.True(SYSTEMMODULEHelper.SynchroSYSTEMMODULE(_transaction, module));
            Assert.Equal("/b", SYSTEMMODULEHelper.GetSYSTEMMODULEDetail(_transaction, module.SYSTEMMODULE_ID.Value).SYSTEMMODULE_URL);
            // Delete sets the status to 0 rather than removing the row; an unknown id returns
            // false.
            Assert.True(SYSTEMMODULEHelper.DeleteSYSTEMMODULE(_transaction, module.SYSTEMMODULE_ID));
            Assert.Equal((short)0, SYSTEMMODULEHelper.GetSYSTEMMODULEDetail(_transaction, module.SYSTEMMODULE_ID.Value).SYSTEMMODULE_STATUS);
            Assert.False(SYSTEMMODULEHelper.DeleteSYSTEMMODULE(_transaction, 999999991));
        }

        [Fact]
        public void RoleModulesFollowTheRoleFilter()
        {
            var kept = new SYSTEMMODULEModel { SYSTEMMODULE_NAME = "kept", SYSTEMMENU_ID = 9150002, SYSTEMMODULE_INDEX = 2 };
            var other = new SYSTEMMODULEModel { SYSTEMMODULE_NAME = "other", SYSTEMMENU_ID = 9150002, SYSTEMMODULE_INDEX = 1 };
            Assert.True(SYSTEMMODULEHelper.SynchroSYSTEMMODULE(_transaction, kept));
            Assert.True(SYSTEMMODULEHelper.SynchroSYSTEMMODULE(_transaction, other));
            // Two roles, each granted one of the two modules under menu 9150002.
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_SYSTEMROLE (SYSTEMROLE_ID) SELECT 9150011 FROM DUAL UNION ALL SELECT 9150012 FROM DUAL");
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_SYSTEMROLEMODULE (SYSTEMROLEMODULE_ID, SYSTEMROLE_ID, SYSTEMMODULE_ID) VALUES (9150021, 9150011, " + kept.SYSTEMMODULE_ID + ")");
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_SYSTEMROLEMODULE (SYSTEMROLEMODULE_ID, SYSTEMROLE_ID, SYSTEMMODULE_ID) VALUES (9150022, 9150012, " + other.SYSTEMMODULE_ID + ")");

            // The filter '9150011, x' keeps only the first role's grant; the non-numeric entry is
            // expected not to break the filter.
            DataTable one = SYSTEMMODULEHelper.GetSystemRoleModules(_transaction, "9150011, x");
            Assert.Equal("kept", Assert.Single(SYSTEMMODULEHelper.GetSystemModuleList(9150002, one)).SYSTEMMODULE_NAME);
            // An empty filter reads the grants of all roles, so both modules come back ordered by
            // SYSTEMMODULE_INDEX: other (1) before kept (2).
            DataTable all = SYSTEMMODULEHelper.GetSystemRoleModules(_transaction, "");
            Assert.Equal(new[] { "other", "kept" }, SYSTEMMODULEHelper.GetSystemModuleTree(9150002, all).Select(m => m.label));
        }
    }
}
