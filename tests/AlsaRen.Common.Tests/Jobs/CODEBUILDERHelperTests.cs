// CODEBUILDERHelper: code-builder entries saved, shown as a nested list under a parent with the
// state filter and control order, and disabled on delete; page and interface code built from the interface tree.
using System.Linq;
using Newtonsoft.Json;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class CODEBUILDERHelperTests
    {
        private readonly Transaction _transaction;

        public CODEBUILDERHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void EntriesNestUnderTheirParentAndAreDisabled()
        {
            // One page with pid -1 has three boxes under it. 'old box' has state 0, and the other
            // two are inserted with CONTROL_INDEX 2 and then 1.
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_FRAMEWORK.T_CODEBUILDER (CODEBUILDER_ID, CODEBUILDER_PID, CODEBUILDER_STATE, CONTROL_INDEX, CONTROL_ID) VALUES
                (9541001, -1, 1, 1, 'page'), (9541002, 9541001, 1, 2, 'name box'), (9541003, 9541001, 1, 1, 'code box'), (9541004, 9541001, 0, 3, 'old box')");
            // With these arguments the page is the only top node, and the state-0 'old box' is not
            // among its children.
            var page = Assert.Single(CODEBUILDERHelper.GetNestingCODEBUILDERList(_transaction, "9541001", null, "1", ""));
            Assert.Equal("page", page.node.CONTROL_ID);
            // The children follow CONTROL_INDEX (code box 1, name box 2), not the order in which
            // they were inserted.
            Assert.Equal(new[] { "code box", "name box" }, page.children.Select(c => c.node.CONTROL_ID));

            var edited = CODEBUILDERHelper.GetCODEBUILDERDetail(_transaction, 9541002);
            edited.CONTROL_VALUE = "Name";
            // An entry read back, edited and saved again updates its row. A save with an id that
            // does not exist returns false.
            Assert.True(CODEBUILDERHelper.SynchroCODEBUILDER(_transaction, edited));
            Assert.Equal("Name", CODEBUILDERHelper.GetCODEBUILDERDetail(_transaction, 9541002).CONTROL_VALUE);
            Assert.False(CODEBUILDERHelper.SynchroCODEBUILDER(_transaction, new CODEBUILDERModel { CODEBUILDER_ID = -9541001 }));

            // After the delete the entry drops out of the state-1 nested list, leaving one child.
            Assert.True(CODEBUILDERHelper.DeleteCODEBUILDER(_transaction, 9541002));
            page = Assert.Single(CODEBUILDERHelper.GetNestingCODEBUILDERList(_transaction, "9541001", null, "1", ""));
            Assert.Equal("code box", Assert.Single(page.children).node.CONTROL_ID);
        }

        [Fact]
        public void WebPageCodeIsBuiltFromTheInterfaceTree()
        {
            // The root (type 0, route 'Merchant') has three type-1 interfaces: a list, a delete,
            // and a tree whose RESPONSE_FORMAT is 4.
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_FRAMEWORK.T_INTERFACE (INTERFACE_ID, INTERFACE_PID, INTERFACE_TYPE, INTERFACE_NAME, INTERFACE_ROUTE, INTERFACE_ACCEPTVERBS, RESPONSE_FORMAT) VALUES
                (9541101, -1, 0, '商户', 'Merchant', 1, NULL), (9541102, 9541101, 1, '获取列表【商户】', '/Merchant/GetMerchantList', 2, NULL),
                (9541103, 9541101, 1, '删除数据【商户】', '/Merchant/DeleteMerchant', 2, NULL), (9541104, 9541101, 1, '商户树', '/Merchant/GetMerchantTree', 1, 4)");
            // One parameter on the root, with format 1 and an enum field, feeds both the params
            // type and the search column.
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_FRAMEWORK.T_INTERFACEPARAMS (INTERFACEPARAMS_ID, INTERFACE_ID, INTERFACEPARAMS_NAME, INTERFACEPARAMS_COMMENT, INTERFACEPARAMS_FORMAT, ENUM_FIELD)
                VALUES (9541105, 9541101, 'MERCHANT_STATE', '状态(1有效)', 1, 'MERCHANT_STATE')");
            // Only the list interface is tied to a response model, MerchantModel (9541107).
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_INTERFACERESPONSE (INTERFACERESPONSE_ID, INTERFACE_ID, INTERFACEMODEL_ID) VALUES (9541106, 9541102, 9541107)");
            // MerchantModel has two fields: MERCHANT_ID with format 1 marked required, and
            // MERCHANT_NAME with format 0, not required.
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_FRAMEWORK.T_INTERFACEMODEL (INTERFACEMODEL_ID, INTERFACEMODEL_PID, INTERFACEMODEL_NAME, INTERFACEMODEL_COMMENT, INTERFACEMODEL_FORMAT, INTERFACEMODEL_REQUIRED)
                VALUES (9541107, -1, 'MerchantModel', '商户', 4, 0), (9541108, 9541107, 'MERCHANT_ID', '内码', 1, 1), (9541109, 9541107, 'MERCHANT_NAME', '名称', 0, 0)");
            // txtParamsName supplies the TypeScript name used for the parameter type.
            var model = new WebPageCodeModel { HostInterfaceId = 9541101, interfaceNameSpaceModel = new InterfaceNameSpaceModel { txtParamsName = "MerchantParams" },
                treeViewModel = new TreeViewModel(), searchControlModel = new SearchControlModel(), tableLayoutModel = new TableLayoutModel() };
            // Through reflection, every string property still null on the four option models is
            // set to "", so each option reaches the builder as an empty string.
            foreach (object part in new object[] { model.interfaceNameSpaceModel, model.treeViewModel, model.searchControlModel, model.tableLayoutModel })
                foreach (var property in part.GetType().GetProperties().Where(p => p.PropertyType == typeof(string))) property.SetValue(part, property.GetValue(part) ?? "");

            var res = CODEBUILDERHelper.BuildWebPageCode(_transaction, model);
            // The delete interface becomes a service function named delmerchant that takes
            // merchantid as a number.
            Assert.Contains("export async function delmerchant(merchantid: number) {", res.txtservice_ts);
            // The tree interface keeps its route name, GetMerchantTree, takes optional
            // MerchantParams, and wraps the returned list into tree nodes.
            Assert.Contains("export async function GetMerchantTree(params?: MerchantParams) {", res.txtservice_ts);
            Assert.Contains("const treeTable = await wrapTreeNode(data.Result_Data.List);", res.txtservice_ts);
            // Carriage returns are removed so the "\n" expectations hold whatever line ending the
            // builder writes.
            string data = res.txtdata_d_ts.Replace("\r", "");
            // The parameter has format 1, so it becomes an optional number, with its comment kept
            // as a trailing line comment.
            Assert.Contains("export type MerchantParams = {\n\tMERCHANT_STATE?: number; // 状态(1有效)", data);
            // Format 1 maps to number and 0 to string. Neither model field gets "?", although only
            // MERCHANT_ID is required.
            Assert.Contains("export type MerchantModel = {\n\tMERCHANT_ID: number; // 内码\n\tMERCHANT_NAME: string; // 名称", data);
            // The column title is the comment text before its parenthesis.
            Assert.Contains("title: '状态',", res.txtIndex_tsx);
            // The field's ENUM_FIELD makes the page load its options through getFieldEnumTree.
            Assert.Contains("getFieldEnumTree({ FieldExplainField: 'MERCHANT_STATE'", res.txtIndex_tsx);
            Assert.Contains("const result = await delmerchant(merchantid);", res.txtIndex_tsx);
            // A host interface that does not exist gives a null page instead of an exception.
            Assert.Null(CODEBUILDERHelper.BuildWebPageCode(_transaction, new WebPageCodeModel { HostInterfaceId = -9541101 }).txtIndex_tsx);
        }

        [Fact]
        public void InterfaceCodeIsBuiltFromTheFieldRowsJson()
        {
            // Two field rows, serialized to JSON below. SERVERPART_ID is shown as a parameter;
            // SELL_AMOUNT has ModelDataType 2 and DataSummary 1.
            var fields = new[] { new { INTERFACEMODEL_ID = 1, INTERFACEMODEL_INDEX = 1, INTERFACEMODEL_NAME = "SERVERPART_ID", INTERFACEMODEL_COMMENT = "服务区", INTERFACEMODEL_FORMAT = 1, INTERFACEMODEL_REQUIRED = 1, ModelDataType = 1, ShowParams = 1, ShowResponse = 1, ColumnParamsIndex = 1, ColumnResponseIndex = 1, DateFormat = 0, DataSummary = 0, OrderByType = "" },
                new { INTERFACEMODEL_ID = 2, INTERFACEMODEL_INDEX = 2, INTERFACEMODEL_NAME = "SELL_AMOUNT", INTERFACEMODEL_COMMENT = "营收", INTERFACEMODEL_FORMAT = 1, INTERFACEMODEL_REQUIRED = 0, ModelDataType = 2, ShowParams = 0, ShowResponse = 1, ColumnParamsIndex = 0, ColumnResponseIndex = 2, DateFormat = 0, DataSummary = 1, OrderByType = "" } };
            // The host table (alias A) and the sub table (alias B) are joined on SERVERPART_ID. No
            // transaction is passed, so everything comes from this model.
            var model = new InterfaceCodeModel { InterfaceDomainName = "Api", InterfaceController = "Revenue", InterfaceRoute = "api/Revenue/GetShopRevenue", InterfaceName = "门店营收",
                CombineModelField = "ShopRevenueModel", HostClassName = "SERVERPART", HostWholetableName = "HIGHWAY_STORAGE.T_SERVERPART", SubWholetableName = "HIGHWAY_STORAGE.T_REVENUE",
                Hostfield = "SERVERPART_ID", Subfield = "SERVERPART_ID", SubclassName = "Revenue", str_dtInterfaceModel = JsonConvert.SerializeObject(fields) };
            var res = CODEBUILDERHelper.BuildInterfaceCode(model);
            // SELL_AMOUNT, the ModelDataType 2 row, becomes a nullable decimal property.
            Assert.Contains("public decimal? SELL_AMOUNT { get; set; }", res.Model_cs);
            // SERVERPART_ID is shown as a parameter, so it adds a condition on the host alias A.
            Assert.Contains("WhereSQL += \" AND A.SERVERPART_ID = \" + SERVERPART_ID;", res.txtSearchParams);
            // DataSummary 1 sums the column over the sub alias B and groups by the host key.
            Assert.Contains("SUM(B.SELL_AMOUNT) AS SELL_AMOUNT", res.txtSQLString);
            Assert.Contains("GROUP BY A.SERVERPART_ID", res.txtSQLString);
            // Truncated JSON makes the builder throw. ThrowsAny accepts any subtype of
            // JsonException.
            model.str_dtInterfaceModel = "[{";
            Assert.ThrowsAny<JsonException>(() => CODEBUILDERHelper.BuildInterfaceCode(model));
        }
    }
}
