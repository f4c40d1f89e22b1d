/*
 * Checks the C# source that InterfaceCodeHelper generates for a controller, a helper and data
 * models, all built from one field table describing three columns. The table marks SERVERPART_ID
 * as a required main-table parameter, SHOPNAME as a main-table column sorted descending, and
 * SELL_AMOUNT as a sub-table column. Each test looks for fragments in the returned text rather
 * than compiling it.
 */
using System.Data;
using AlsaRen.Common.GeneralMethod;
using Xunit;

namespace AlsaRen.Common.Tests
{
    public class InterfaceCodeHelperTests
    {
        private static DataTable Fields()
        {
            var table = new DataTable();
            table.Columns.Add("INTERFACEMODEL_ID", typeof(int));
            table.Columns.Add("INTERFACEMODEL_INDEX", typeof(int));
            table.Columns.Add("INTERFACEMODEL_NAME");
            table.Columns.Add("INTERFACEMODEL_COMMENT");
            table.Columns.Add("INTERFACEMODEL_FORMAT", typeof(int));
            table.Columns.Add("INTERFACEMODEL_REQUIRED", typeof(int));
            // Seven int flag columns follow the six field columns; OrderByType is left as text.
            foreach (string name in new[] { "ModelDataType", "ShowParams", "ShowResponse", "ColumnParamsIndex", "ColumnResponseIndex", "DateFormat", "DataSummary" })
                table.Columns.Add(name, typeof(int));
            table.Columns.Add("OrderByType");
            // id, index, name, comment, format, required, data type (1 main, 2 sub), params, response, param index, response index, date, sum, order
            table.Rows.Add(1, 1, "SERVERPART_ID", "服务区内码", 1, 1, 1, 1, 1, 1, 1, 0, 0, "");
            // SHOPNAME's order "desc" becomes the default SortStr "SHOPNAME desc" in the generated
            // action.
            table.Rows.Add(2, 2, "SHOPNAME", "门店名称", 0, 0, 1, 0, 1, 0, 2, 0, 0, "desc");
            // Data type 2 puts SELL_AMOUNT on table B in the SQL and only into the sub model.
            table.Rows.Add(3, 3, "SELL_AMOUNT", "营收", 1, 0, 2, 0, 1, 0, 3, 0, 0, "");
            return table;
        }

        [Fact]
        public void ControllerActionCallsTheHelperNamedAfterTheRoute()
        {
            // The controller and helper names come from the model name with "Model" removed:
            // ShopRevenueModel gives ShopRevenueController, ShopRevenueHelper and the action
            // ShopRevenue.
            string code = InterfaceCodeHelper.GetController("Api", "Revenue", "api/Revenue/GetShopRevenue", "门店营收", "ShopRevenueModel", "1", "", Fields(), "接口").ToString();
            Assert.Contains("public class ShopRevenueController : BaseController", code);
            Assert.Contains("[Route(\"api/Revenue/GetShopRevenue\")]", code);
            // Only SERVERPART_ID has ShowParams 1 and becomes a parameter, typed decimal? as
            // format 1 fields are; paging and sort parameters follow it.
            Assert.Contains("public IHttpActionResult ShopRevenue(decimal? SERVERPART_ID = null, int? PageIndex = null, int? PageSize = null, string SortStr = \"SHOPNAME desc\")", code);
            // The required flag on SERVERPART_ID produces a null check in the action.
            Assert.Contains("if (SERVERPART_ID == null)", code);
            Assert.Contains("ESCG.ShopRevenueHelper.ShopRevenue(", code);
            // The generated call passes the transaction and paging values first, then the
            // parameters in field order.
            Assert.Contains("transaction, ref TotalCount, PageIndex, PageSize, SortStr, SERVERPART_ID);", code);
        }

        [Fact]
        public void HelperJoinsMainAndSubTableAndReturnsItsSql()
        {
            string search = "", sql = "";
            // search and sql are ref outputs holding the WHERE fragment and the SELECT text the
            // helper builds, returned beside the class code.
            string code = InterfaceCodeHelper.GetHelper("SERVERPART", "SuperMap.RealEstate.HighWay.Storage.Business", "HIGHWAY_STORAGE.T_SERVERPART",
                "HIGHWAY_STORAGE.T_REVENUE", "SERVERPART_ID", "SERVERPART_ID", "Revenue", "Revenue", "api/Revenue/GetShopRevenue", "ShopRevenueModel", "",
                "门店营收", ref search, ref sql, Fields(), null, null, "接口").ToString();
            Assert.Contains("public class ShopRevenueHelper", code);
            Assert.Contains("DataTable dtShopRevenue = new Business.SERVERPART(transaction).ExecuteDataTable(SQLString);", code);
            Assert.Contains("WhereSQL += \" AND A.SERVERPART_ID = \" + SERVERPART_ID;", search);
            // Main-table fields are read from alias A and sub-table fields from B, each aliased
            // back to its own name.
            Assert.Contains("SELECT A.SERVERPART_ID AS SERVERPART_ID, A.SHOPNAME AS SHOPNAME, B.SELL_AMOUNT AS SELL_AMOUNT", sql);
            Assert.Contains("FROM HIGHWAY_STORAGE.T_SERVERPART A, HIGHWAY_STORAGE.T_REVENUE B", sql);
            // The tables are joined on the two key columns passed as SERVERPART_ID, and WhereSQL
            // is appended after that condition.
            Assert.Contains("WHERE A.SERVERPART_ID = B.SERVERPART_ID\" + WhereSQL;", sql);
        }

        [Fact]
        public void SecondInterfaceNameAddsListAndSubModels()
        {
            // A second comma-separated interface name makes the generator add the sub model class
            // and a list of it in the main model.
            string code = InterfaceCodeHelper.GetDataModel("门店营收,门店营收明细", "ShopRevenueModel", "ShopRevenueListModel", "营收", "Revenue", Fields()).ToString();
            Assert.Contains("public class ShopRevenueModel", code);
            Assert.Contains("public List<RevenueSubModel> RevenueSubList { get; set; }", code);
            string sub = code.Substring(code.IndexOf("public class RevenueSubModel"));
            Assert.Contains("public decimal? SELL_AMOUNT { get; set; }", sub);
            // Main-table fields such as SHOPNAME stay out of the sub model.
            Assert.DoesNotContain("SHOPNAME", sub);
        }
    }
}
