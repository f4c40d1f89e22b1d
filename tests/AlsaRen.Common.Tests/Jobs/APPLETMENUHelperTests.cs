/*
 * Tests APPLETMENUHelper against a module type and two modules inserted with raw SQL, one with
 * state 1 and one with state 0. Each module gets a menu. The test reads a menu by module id and
 * lists menus grouped by module type for one applet guid. It then checks what a delete leaves
 * behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class APPLETMENUHelperTests
    {
        private readonly Transaction _transaction;

        public APPLETMENUHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void MenusAreSavedAndGroupedByModuleTypeForTheApplet()
        {
            // id serves as the module type id and the first module id, and id + 1 is the second
            // module.
            int id = new Random().Next(9000000, 9900000);
            string app = Guid.NewGuid().ToString();
            var p = new Dictionary<string, object> { { "id", id }, { "app", app } };
            // The module type is tied to the fresh guid in app, so the grouped query for app sees
            // only these rows.
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_MODULETYPE (MODULETYPE_ID, APPGUID, MODULETYPE_NAME, MODULETYPE_INDEX) VALUES (@id, @app, '服务', 1)", p);
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_MODULE (MODULE_ID, MODULETYPE_ID, MODULE_NAME, MODULE_GUID, MODULE_STATE, MODULE_INDEX) VALUES (@id, @id, 'on', 'g1', 1, 1)", p);
            // This module has state 0. Its menu is saved with state 1, yet it is missing from the
            // group list below.
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_MODULE (MODULE_ID, MODULETYPE_ID, MODULE_NAME, MODULE_GUID, MODULE_STATE, MODULE_INDEX) VALUES (@id + 1, @id, 'off', 'g2', 0, 2)", p);

            Assert.True(APPLETMENUHelper.SynchroAPPLETMENU(_transaction, new APPLETMENUModel { MODULE_ID = id, APPLETMENU_NAME = "菜单", APPLETMENU_HOMEURL = "/home", APPLETMENU_STATE = 1 }));
            Assert.True(APPLETMENUHelper.SynchroAPPLETMENU(_transaction, new APPLETMENUModel { MODULE_ID = id + 1, APPLETMENU_NAME = "停用", APPLETMENU_STATE = 1 }));

            // Passing null for the menu id looks the menu up by module id instead.
            var menu = APPLETMENUHelper.GetAPPLETMENUDetail(_transaction, null, id);
            Assert.Equal("/home", menu.APPLETMENU_HOMEURL);

            var groups = APPLETMENUHelper.GetWeChatAppletMenuList(_transaction, app, "1", "1");
            var group = Assert.Single(groups);
            Assert.Equal("服务", group.name);
            var item = Assert.Single(group.list);
            // In each item, name and id come from the module's name and guid, and modelName comes
            // from the menu name.
            Assert.Equal(("on", "g1", "菜单"), (item.name, item.id, item.modelName));

            Assert.True(APPLETMENUHelper.DeleteAPPLETMENU(_transaction, menu.APPLETMENU_ID));
            // With its only menu deleted, the module type drops out of the grouped result
            // entirely.
            Assert.Empty(APPLETMENUHelper.GetWeChatAppletMenuList(_transaction, app, "1", "1"));
            int total = 0;
            var listed = APPLETMENUHelper.GetAPPLETMENUList(_transaction, ref total, new SearchModel<APPLETMENUModel>
            {
                SearchParameter = new APPLETMENUModel { MODULE_ID = id }, PageIndex = 1, PageSize = 10
            });
            // The plain list still returns the deleted menu, now with state 0.
            Assert.Equal((short)0, Assert.Single(listed).APPLETMENU_STATE);
        }
    }
}
