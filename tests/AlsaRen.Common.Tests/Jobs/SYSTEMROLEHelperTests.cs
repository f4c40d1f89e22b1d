/*
 * Tests the system role helper. It saves roles together with their module lists and builds nested
 * role trees pruned by name, user and status. It also reads a role's detail with its modules and
 * users, and counts roles per pattern. Save inserts a role in province 9223 and returns the id the
 * helper set on the model, and later roles use that id as their parent.
 */
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SYSTEMROLEHelperTests
    {
        private readonly Transaction _transaction;

        public SYSTEMROLEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// The module ids passed here become role-module rows written by SynchroSYSTEMROLE itself,
        /// as the count check after the first save shows.
        /// </summary>
        private int Save(string name, int? parent, int index, params int[] modules)
        {
            var role = new SYSTEMROLEModel { SYSTEMROLE_NAME = name, SYSTEMROLE_PID = parent, SYSTEMROLE_INDEX = index, SYSTEMROLE_PROVINCE = 9223, SystemModuleList = modules };
            Assert.True(SYSTEMROLEHelper.SynchroSYSTEMROLE(_transaction, role));
            return role.SYSTEMROLE_ID.Value;
        }

        [Fact]
        public void RoleTreeIsPrunedByNameUserAndStatusAndRolesKeepTheirModules()
        {
            // Root 'shop roles' gets two children: cashier with index 2 and two modules, and
            // manager with index 1 and no modules.
            int shop = Save("shop roles", null, 1);
            int cashier = Save("cashier", shop, 2, 9223501, 9223502);
            int manager = Save("manager", shop, 1);
            Assert.Equal(2, _transaction.ExecuteScalar("SELECT COUNT(1) FROM PLATFORM_FRAMEWORK.T_SYSTEMROLEMODULE WHERE SYSTEMROLE_ID = " + cashier).TryParseToInt());

            // With parent -1, active only and province 9223, the single root lists its children by
            // index, manager before cashier.
            var all = Assert.Single(SYSTEMROLEHelper.GetNestingSystemRoleLsit(_transaction, -1, true, 9223, null, null, null));
            Assert.Equal(new[] { "manager", "cashier" }, all.children.Select(c => c.node.SYSTEMROLE_NAME));
            // The name filter 'cash' keeps the root as the path to the matching child and drops
            // manager.
            var named = Assert.Single(SYSTEMROLEHelper.GetNestingSystemRoleLsit(_transaction, -1, true, 9223, null, "cash", null));
            Assert.Equal(cashier, Assert.Single(named.children).node.SYSTEMROLE_ID);

            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USERSYSTEMROLE (USERSYSTEMROLE_ID, USER_ID, SYSTEMROLE_ID) VALUES (9223001, 9223001, " + manager + ")");
            // User 9223001 holds only manager, so the tree shows the root as its ancestor with
            // manager as the only child.
            var mine = Assert.Single(SYSTEMROLEHelper.GetUserSystemRoleTree(_transaction, 9223001));
            Assert.Equal(shop, mine.node.value);
            Assert.Equal(manager, Assert.Single(mine.children).node.value);

            // Saving with an empty module list removes the cashier's existing role-module rows.
            Assert.True(SYSTEMROLEHelper.SynchroSYSTEMROLE(_transaction, new SYSTEMROLEModel { SYSTEMROLE_ID = cashier, SYSTEMROLE_NAME = "cashier", SYSTEMROLE_PID = shop, SystemModuleList = new int[0] }));
            Assert.Equal(0, _transaction.ExecuteScalar("SELECT COUNT(1) FROM PLATFORM_FRAMEWORK.T_SYSTEMROLEMODULE WHERE SYSTEMROLE_ID = " + cashier).TryParseToInt());
            // Once manager is deleted, the drop-down under shop lists only cashier. Saving an
            // unknown id afterwards returns false.
            Assert.True(SYSTEMROLEHelper.DeleteSYSTEMROLE(_transaction, manager));
            Assert.Equal(new int?[] { cashier }, SYSTEMROLEHelper.BindingSystemRoleDDL(_transaction, shop, true, 9223).Select(r => r.node.value));
            Assert.False(SYSTEMROLEHelper.SynchroSYSTEMROLE(_transaction, new SYSTEMROLEModel { SYSTEMROLE_ID = 999999923 }));
        }

        [Fact]
        public void RoleDetailAndUserRolesFollowTheLinksOfTheRoleTypeAndRolesAreCountedPerPattern()
        {
            // The module row that the auditor's module list refers to.
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_SYSTEMMODULE (SYSTEMMODULE_ID, SYSTEMMODULE_NAME) VALUES (9223601, 'audit')");
            // Role type 2, pattern 2000, province 9224. The clerk has pattern 1000 and lies in
            // another province, which keeps the count below at one.
            var auditor = new SYSTEMROLEModel { SYSTEMROLE_NAME = "auditor", SYSTEMROLE_TYPE = 2, SYSTEMROLE_PATTERN = 2000, SYSTEMROLE_PROVINCE = 9224, SystemModuleList = new[] { 9223601 } };
            Assert.True(SYSTEMROLEHelper.SynchroSYSTEMROLE(_transaction, auditor));
            Assert.True(SYSTEMROLEHelper.SynchroSYSTEMROLE(_transaction, new SYSTEMROLEModel { SYSTEMROLE_NAME = "clerk", SYSTEMROLE_TYPE = 2, SYSTEMROLE_PATTERN = 1000, SYSTEMROLE_PROVINCE = 9225 }));
            int role = auditor.SYSTEMROLE_ID.Value;
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USER (USER_ID, USER_NAME, USERTYPE_ID) VALUES (9223101, 'ann', 5), (9223102, 'bob', 6)");
            // Ann's link has role type 2 and bob's has type 1. Only ann's link appears in the
            // detail and in the type-2 user roles.
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USERSYSTEMROLE (USERSYSTEMROLE_ID, USER_ID, SYSTEMROLE_ID, SYSTEMROLE_TYPE) VALUES (9223101, 9223101, @r, 2), (9223102, 9223102, @r, 1)",
                new System.Collections.Generic.Dictionary<string, object> { { "r", role } });

            var detail = SYSTEMROLEHelper.GetSYSTEMROLEDetail(_transaction, role);
            Assert.Equal(new[] { 9223601 }, detail.SystemModuleList);
            Assert.Equal(new[] { 9223101 }, detail.UserIds);
            Assert.Equal(new[] { "ann" }, detail.UserNames);
            Assert.Single(SYSTEMROLEHelper.GetUserRoles(_transaction, 9223101, 2).Rows);
            Assert.Empty(SYSTEMROLEHelper.GetUserRoles(_transaction, 9223102, 2).Rows);
            // Province 9224 with type 2 gives the single pattern-2000 role in MerchantCount and
            // null, not zero, for OwnerUnitCount.
            var count = SYSTEMROLEHelper.GetSystemRoleCount(_transaction, 9224, 2);
            Assert.Equal(1, count.MerchantCount);
            Assert.Null(count.OwnerUnitCount);
        }
    }
}
