/*
 * Checks the system menu helper. It covers saving a menu with defaults, updating it and
 * soft-deleting it. It also reads menus as nested trees filtered by status, with modules hung
 * under their menus and limited to those a user or role was granted. MenuTree seeds a fixed root
 * with three child menus, three modules under one child, a role-module grant and a user-role link.
 * The tree tests call it first, and it skips its inserts once the root exists, so both tests can
 * rely on the same seed.
 */
using System;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SYSTEMMENUHelperTests
    {
        private readonly Transaction _transaction;

        public SYSTEMMENUHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void MenuIsInsertedWithDefaultsUpdatedAndSoftDeleted()
        {
            // A GUID-based name lets the name search find exactly this menu.
            string name = "menu-" + Guid.NewGuid().ToString("N");
            Assert.True(SYSTEMMENUHelper.SynchroSYSTEMMENU(_transaction, new SYSTEMMENUModel { SYSTEMMENU_NAME = name, SYSTEMMENU_INDEX = 3 }));
            int total = 0;
            SYSTEMMENUModel row = Assert.Single(SYSTEMMENUHelper.GetSYSTEMMENUList(_transaction, ref total, new SearchModel<SYSTEMMENUModel>
            {
                SearchParameter = new SYSTEMMENUModel { SYSTEMMENU_NAME = name }, PageIndex = 1, PageSize = 10
            }));
            // An insert without a parent or status gets parent -1 and status 1.
            Assert.Equal(-1, row.SYSTEMMENU_PID);
            Assert.Equal((short)1, row.SYSTEMMENU_STATUS);

            row.SYSTEMMENU_DESC = "changed";
            // The row carries SYSTEMMENU_ID, so this save updates it. An id with no row makes the
            // save return false instead of inserting.
            Assert.True(SYSTEMMENUHelper.SynchroSYSTEMMENU(_transaction, row));
            Assert.Equal("changed", SYSTEMMENUHelper.GetSYSTEMMENUDetail(_transaction, row.SYSTEMMENU_ID.Value).SYSTEMMENU_DESC);
            Assert.False(SYSTEMMENUHelper.SynchroSYSTEMMENU(_transaction, new SYSTEMMENUModel { SYSTEMMENU_ID = 999999991 }));

            // Delete only sets the status to 0, so the detail still finds the row. An unknown id
            // yields a model with a null id rather than null.
            Assert.True(SYSTEMMENUHelper.DeleteSYSTEMMENU(_transaction, row.SYSTEMMENU_ID));
            Assert.Equal((short)0, SYSTEMMENUHelper.GetSYSTEMMENUDetail(_transaction, row.SYSTEMMENU_ID.Value).SYSTEMMENU_STATUS);
            Assert.Null(SYSTEMMENUHelper.GetSYSTEMMENUDetail(_transaction, 999999991).SYSTEMMENU_ID);
        }

        private void MenuTree()
        {
            // The second caller finds the root already present and returns before any insert.
            if (Convert.ToInt32(_transaction.ExecuteScalar("SELECT COUNT(1) FROM PLATFORM_FRAMEWORK.T_SYSTEMMENU WHERE SYSTEMMENU_ID = 9140001")) > 0) return;
            // Under the root, 'first' has index 1 and 'second' index 2, while 'off' has status 0.
            // The modules under 'second' follow the same pattern.
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_FRAMEWORK.T_SYSTEMMENU (SYSTEMMENU_ID, SYSTEMMENU_PID, SYSTEMMENU_NAME, SYSTEMMENU_INDEX, SYSTEMMENU_STATUS)
                SELECT 9140001, -1, 'root', 1, 1 FROM DUAL UNION ALL SELECT 9140002, 9140001, 'second', 2, 1 FROM DUAL
                UNION ALL SELECT 9140003, 9140001, 'first', 1, 1 FROM DUAL UNION ALL SELECT 9140004, 9140001, 'off', 0, 0 FROM DUAL");
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_FRAMEWORK.T_SYSTEMMODULE (SYSTEMMODULE_ID, SYSTEMMENU_ID, SYSTEMMODULE_NAME, SYSTEMMODULE_INDEX, SYSTEMMODULE_STATUS, SYSTEMMODULE_GUID)
                SELECT 9140011, 9140002, 'module b', 2, 1, 'g1' FROM DUAL UNION ALL SELECT 9140012, 9140002, 'module a', 1, 1, 'g2' FROM DUAL
                UNION ALL SELECT 9140013, 9140002, 'module off', 0, 0, 'g3' FROM DUAL");
            // Role 9140021 is granted only module b (9140011), and user 9140051 holds that role.
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_SYSTEMROLE (SYSTEMROLE_ID, SYSTEMROLE_NAME) VALUES (9140021, 'role')");
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_SYSTEMROLEMODULE (SYSTEMROLEMODULE_ID, SYSTEMROLE_ID, SYSTEMMODULE_ID) VALUES (9140031, 9140021, 9140011)");
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USERSYSTEMROLE (USERSYSTEMROLE_ID, SYSTEMROLE_ID, USER_ID) VALUES (9140041, 9140021, 9140051)");
        }

        [Fact]
        public void NestingListsActiveMenusInIndexOrderWithTheirModules()
        {
            MenuTree();
            // With parent -1 and both active-only flags on, the root's children come by index,
            // first then second. The modules of second are ordered by index too, a before b, and
            // the inactive module is dropped.
            var children = Assert.Single(SYSTEMMENUHelper.GetNestingSystemMenuList(_transaction, -1, "", true, true), n => n.node.SYSTEMMENU_ID == 9140001).children;
            Assert.Equal(new int?[] { 9140003, 9140002 }, children.Select(c => c.node.SYSTEMMENU_ID));
            Assert.Equal(new int?[] { 9140012, 9140011 }, children[1].node.SystemModuleList.Select(m => m.SYSTEMMODULE_ID));

            // The status list '0, 1' with both flags off returns all three children of the root,
            // including the inactive menu.
            var withOff = SYSTEMMENUHelper.GetNestingSystemMenuList(_transaction, 9140001, "0, 1", false, false);
            Assert.Equal(3, withOff.Count);

            // Tree keys prefix menus with 1- and modules with 2- before the id.
            var tree = SYSTEMMENUHelper.GetNestingSystemMenuTree(_transaction, 9140001, true, true);
            Assert.Equal(new[] { "1-9140003", "1-9140002" }, tree.Select(t => t.node.key));
            Assert.Equal(new[] { "2-9140012", "2-9140011" }, tree[1].node.children.Select(m => m.key));
        }

        [Fact]
        public void UserAndRoleTreesKeepOnlyMenusThatLeadToGrantedModules()
        {
            MenuTree();
            // User 9140051 sees the root with only the menu that holds the granted module, and
            // only that module under it.
            var user = Assert.Single(SYSTEMMENUHelper.GetUserModuleList(_transaction, 9140051), n => n.node.SYSTEMMENU_ID == 9140001);
            var granted = Assert.Single(user.children);
            Assert.Equal(9140002, granted.node.SYSTEMMENU_ID);
            Assert.Equal(9140011, Assert.Single(granted.node.SystemModuleList).SYSTEMMODULE_ID);
            // A user without roles gets no branch for this root.
            Assert.DoesNotContain(SYSTEMMENUHelper.GetUserModuleList(_transaction, 9140052), n => n.node.SYSTEMMENU_ID == 9140001);

            // Role ids come as a comma list with an x entry that is expected to be skipped. The
            // root's single child holds the one granted module key.
            var role = Assert.Single(SYSTEMMENUHelper.GetSystemRoleModuleTree(_transaction, "9140021,x"), n => n.node.value == 9140001);
            Assert.Equal("2-9140011", Assert.Single(Assert.Single(role.children).node.children).key);
        }
    }
}
