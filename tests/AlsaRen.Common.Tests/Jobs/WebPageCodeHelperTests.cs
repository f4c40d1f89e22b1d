/*
 * Checks the generators that write TypeScript for a web front end from interface-model rows and
 * route lists. The cases are a data type with optional and nested fields, the tree interface
 * chosen by data mode, nested routes, and the hidden fields of an edit form. No database is used:
 * every input is an in-memory DataTable or list.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using Xunit;

namespace AlsaRen.Common.Tests
{
    public class WebPageCodeHelperTests
    {
        [Fact]
        public void DataModelTypesFieldsByFormatAndNamesNestedModels()
        {
            var model = new DataTable();
            // Columns whose names end in ID are int and the rest are string, so PID is an int and
            // can hold -1 for the root.
            foreach (string c in new[] { "INTERFACEMODEL_ID", "INTERFACEMODEL_PID", "INTERFACEMODEL_NAME", "INTERFACEMODEL_COMMENT", "INTERFACEMODEL_FORMAT", "INTERFACEMODEL_REQUIRED" })
                model.Columns.Add(c, c.EndsWith("ID") ? typeof(int) : typeof(string));
            // The root row, with PID -1, becomes the exported type, and the rows with PID 1 become
            // its fields.
            model.Rows.Add(1, -1, "ShopModel", "shop", "4", "");
            // Format '1' becomes number and an empty format becomes string. REQUIRED '1' leaves
            // out the '?' that marks every other field optional.
            model.Rows.Add(2, 1, "SHOP_ID", "id", "1", "1");
            model.Rows.Add(3, 1, "SHOP_NAME", "name", "", "");
            // Format '5' makes an array whose element type is named by the lookup row with the
            // same id, 4, which gives DetailModel[].
            model.Rows.Add(4, 1, "Details", "lines", "5", "");
            // A field named index is left out of the output.
            model.Rows.Add(5, 1, "index", "skip", "1", "");
            var lookup = model.Clone();
            lookup.Rows.Add(4, 0, "DetailModel", "", "", "");

            var code = new StringBuilder();
            WebPageCodeHelper.BuildDataModel(code, model, lookup);
            string text = code.ToString();
            // The root's comment is written as a line comment before the type.
            Assert.Contains("// shop", text);
            Assert.Contains("export type ShopModel = {", text);
            Assert.Contains("SHOP_ID: number; // id", text);
            Assert.Contains("SHOP_NAME?: string; // name", text);
            Assert.Contains("Details?: DetailModel[]; // lines", text);
            Assert.DoesNotContain("index", text);
        }

        [Fact]
        public void TreeInterfaceFollowsDataModeUnlessUserDefined()
        {
            // Data mode 1200 maps to the shop tree and 1100 to the area tree. A user-defined mode
            // value overrides the data mode, and an unknown mode gives an empty name.
            Assert.Equal("getServerpartShopTree", WebPageCodeHelper.GetTreeInterfaceName(new TreeViewModel { DataMode = "1200" }));
            Assert.Equal("getServerpartTree", WebPageCodeHelper.GetTreeInterfaceName(new TreeViewModel { DataMode = "1100" }));
            Assert.Equal("getCustomTypeTree", WebPageCodeHelper.GetTreeInterfaceName(new TreeViewModel { DataMode = "1200", UsedDefinedModeValue = "7" }));
            Assert.Equal("", WebPageCodeHelper.GetTreeInterfaceName(new TreeViewModel { DataMode = "9" }));
        }

        [Fact]
        public void RoutesNestActiveChildrenAndHideInvisibleOnes()
        {
            // Route 3 has state 0 and is dropped, and route 2 has visible 0 and gets hideInMenu.
            // The root has no name, so no name line is written for it.
            var routes = new List<ANTDROUTEModel> {
                new ANTDROUTEModel { ANTDROUTE_ID = 1, ANTDROUTE_PID = -1, ANTDROUTE_PATH = "/base", ANTDROUTE_STATE = 1, ANTDROUTE_VISIBLE = 1 },
                new ANTDROUTEModel { ANTDROUTE_ID = 2, ANTDROUTE_PID = 1, ANTDROUTE_PATH = "/base/shop", ANTDROUTE_NAME = "shop", ANTDROUTE_STATE = 1, ANTDROUTE_VISIBLE = 0 },
                new ANTDROUTEModel { ANTDROUTE_ID = 3, ANTDROUTE_PID = 1, ANTDROUTE_PATH = "/base/old", ANTDROUTE_STATE = 0, ANTDROUTE_VISIBLE = 1 } };
            var code = new StringBuilder();
            // Starting from parent -1 at level 1, each level is indented one tab deeper, and
            // children go in a routes array under their parent.
            WebPageCodeHelper.BindChildRoute(code, -1, routes, 1);
            // Carriage returns are removed and line feeds become '|', so the expected text holds
            // whatever newline style is used.
            Assert.Equal("\t{|\t\tpath: '/base',|\t\troutes: [|\t\t\t{|\t\t\t\tpath: '/base/shop',|\t\t\t\tname: 'shop',|\t\t\t\thideInMenu: true,|\t\t\t},|\t\t],|\t},|",
                code.ToString().Replace("\r", "").Replace("\n", "|"));
        }

        [Fact]
        public void HiddenEditFieldsMergeHostAndRelatedTables()
        {
            var host = new DataTable();
            // The NAME and COMMENT columns are strings and the rest are ints; a ShowColumn of 0
            // marks a column as hidden.
            foreach (string c in new[] { "INTERFACEMODEL_ID", "INTERFACEMODEL_NAME", "INTERFACEMODEL_COMMENT", "ShowColumn", "MULTI_SEARCH", "ColumnIndex" })
                host.Columns.Add(c, c.StartsWith("INTERFACEMODEL_N") || c.EndsWith("COMMENT") ? typeof(string) : typeof(int));
            var related = host.Clone();
            // Host hides SHOP_ID and MERCHANT_ID. Related hides COMPACT_ID but shows MERCHANT_ID.
            host.Rows.Add(1, "SHOP_ID", "门店(内码)", 0, 0, 1);
            host.Rows.Add(2, "MERCHANT_ID", "商户", 0, 0, 2);
            host.Rows.Add(3, "SHOP_NAME", "名称", 1, 0, 3);
            related.Rows.Add(4, "MERCHANT_ID", "商户", 1, 0, 1);
            related.Rows.Add(5, "COMPACT_ID", "合同", 0, 0, 2);

            var code = new StringBuilder();
            // SHOP_ID and COMPACT_ID end up in the form. MERCHANT_ID, hidden in one table but
            // shown in the other, is left out, and so is SHOP_NAME, which is shown.
            WebPageCodeHelper.BuildEditModel(code, WebPageCodeHelper.CombineHideColumns(host, related), 2, "", false);
            string text = code.ToString();
            Assert.Contains("name=\"SHOP_ID\"", text);
            // The label drops the part of the comment in brackets, so '门店(内码)' becomes '门店'.
            Assert.Contains("label=\"门店\"", text);
            Assert.Contains("name=\"COMPACT_ID\"", text);
            Assert.DoesNotContain("MERCHANT_ID", text);
            Assert.DoesNotContain("SHOP_NAME", text);
        }
    }
}
