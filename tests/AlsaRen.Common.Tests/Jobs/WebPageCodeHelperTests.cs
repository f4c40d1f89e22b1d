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
            foreach (string c in new[] { "INTERFACEMODEL_ID", "INTERFACEMODEL_PID", "INTERFACEMODEL_NAME", "INTERFACEMODEL_COMMENT", "INTERFACEMODEL_FORMAT", "INTERFACEMODEL_REQUIRED" })
                model.Columns.Add(c, c.EndsWith("ID") ? typeof(int) : typeof(string));
            model.Rows.Add(1, -1, "ShopModel", "shop", "4", "");
            model.Rows.Add(2, 1, "SHOP_ID", "id", "1", "1");
            model.Rows.Add(3, 1, "SHOP_NAME", "name", "", "");
            model.Rows.Add(4, 1, "Details", "lines", "5", "");
            model.Rows.Add(5, 1, "index", "skip", "1", "");
            var lookup = model.Clone();
            lookup.Rows.Add(4, 0, "DetailModel", "", "", "");

            var code = new StringBuilder();
            WebPageCodeHelper.BuildDataModel(code, model, lookup);
            string text = code.ToString();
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
            Assert.Equal("getServerpartShopTree", WebPageCodeHelper.GetTreeInterfaceName(new TreeViewModel { DataMode = "1200" }));
            Assert.Equal("getServerpartTree", WebPageCodeHelper.GetTreeInterfaceName(new TreeViewModel { DataMode = "1100" }));
            Assert.Equal("getCustomTypeTree", WebPageCodeHelper.GetTreeInterfaceName(new TreeViewModel { DataMode = "1200", UsedDefinedModeValue = "7" }));
            Assert.Equal("", WebPageCodeHelper.GetTreeInterfaceName(new TreeViewModel { DataMode = "9" }));
        }
    }
}
