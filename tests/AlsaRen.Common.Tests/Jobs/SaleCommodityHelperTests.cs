/*
 * Exercises the sale commodity helper against the database and a local HTTP listener that collects
 * the commands the helper posts. The first test saves, lists, shelves, unshelves and deletes a
 * commodity, and expects three posted commands that each name the shop code. The second checks the
 * failure text returned by the upload for a blank shop list, a missing request and goods absent
 * from the service area. The third lists the goods of an approval request. Each test draws its ids
 * from a random range.
 */
using System;
using System.Linq;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SaleCommodityHelperTests
    {
        private readonly Transaction _transaction;

        public SaleCommodityHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        // Stands in for the socket service (SocketServiceUrl): keeps the body of each command posted to it.
        private static void Serve(HttpListener listener, ConcurrentQueue<string> bodies)
        {
            // Fixed loopback prefix on port 8080; Start throws HttpListenerException if the prefix
            // is already taken.
            listener.Prefixes.Add("http://127.0.0.1:8080/");
            listener.Start();
            // Requests are served on a pool thread while the test keeps calling the helper. The
            // loop ends when stopping or disposing the listener makes GetContext throw.
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                    // Bodies are URL-decoded before queuing so the assertions can match ShopCodes
                    // as plain text.
                    using (var reader = new StreamReader(context.Request.InputStream)) bodies.Enqueue(WebUtility.UrlDecode(reader.ReadToEnd()));
                    // Closing the response answers the request with the default status 200 and no
                    // body.
                    context.Response.Close();
                }
            });
        }

        [Fact]
        public void CommodityIsSavedListedShelvedAndDeleted()
        {
            // The random id serves as service area id, shop id and part of the barcode.
            int sp = new Random().Next(9000000, 9900000);
            var ids = new Dictionary<string, object> { { "sp", sp }, { "code", "J" + sp } };
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME, SERVERPART_CODE) VALUES (@sp, 'area J', @code)", ids);
            // Shop with trade 226 and shop code 01 in area code J plus the id, so commands name
            // the shop as J, the id, then 01.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPTRADE, SHOPSHORTNAME, SERVERPART_CODE, SHOPCODE) VALUES (@sp, @sp, '226', 'shop J', @code, '01')", ids);
            var bodies = new ConcurrentQueue<string>();
            using (var listener = new HttpListener())
            {
                Serve(listener, bodies);
                var tea = new SaleCommodityModel { COMMODITY_NAME = "tea " + sp, COMMODITY_BARCODE = "69" + sp, SERVERPART_ID = sp, BUSINESSTYPE = 226, PROVINCE_CODE = 620000, COMMODITY_STATE = 1, COMMODITY_RETAILPRICE = 5 };
                Assert.True(SaleCommodityHelper.SynchroCOMMODITY(_transaction, tea));
                // The new commodity's id is read back through its unique barcode.
                int id = Convert.ToInt32(_transaction.ExecuteScalar("SELECT COMMODITY_ID FROM HIGHWAY_STORAGE.T_COMMODITY WHERE COMMODITY_BARCODE = @b", new Dictionary<string, object> { { "b", "69" + sp } }));
                Assert.Equal(5, SaleCommodityHelper.GetCOMMODITYDetail(_transaction, id).COMMODITY_RETAILPRICE);

                // Two rows in the whole-commodity view; the second is named cake, so the keyword
                // te must match only tea.
                _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.V_WHOLE_COMMODITY (COMMODITY_ID, COMMODITY_NAME, SERVERPART_ID, BUSINESSTYPE, COMMODITY_STATE) VALUES (@id, 'tea', @sp, 226, 1), (@id + 1, 'cake', @sp, 226, 1)",
                    new Dictionary<string, object> { { "id", id }, { "sp", sp } });
                int total = 0;
                // Keyword filter on COMMODITY_NAME with value te, and QUALIFICATION_ID -1 passed
                // as a string. The returned row carries shop and area names taken from the seeded
                // rows.
                var found = SaleCommodityHelper.GetCOMMODITYList(_transaction, ref total, new SearchModel<SaleCommodityModel>
                {
                    SearchParameter = new SaleCommodityModel { SERVERPART_ID = sp, QUALIFICATION_ID = "-1" }, keyWord = new KeyWord { Key = "COMMODITY_NAME", Value = "te" }, PageIndex = 1, PageSize = 10
                });
                SaleCommodityModel row = Assert.Single(found);
                Assert.Equal(id, row.COMMODITY_ID);
                Assert.Equal("shop J", row.SHOPNAME);
                Assert.Equal("area J", row.SERVERPART_NAME);

                // Taking the commodity off the shelf into state 2 also writes one row to the
                // history table.
                Assert.True(SaleCommodityHelper.LowerShelfCommodity(_transaction, 620000, id.ToString(), 2));
                Assert.Equal(2, SaleCommodityHelper.GetCOMMODITYDetail(_transaction, id).COMMODITY_STATE);
                Assert.Equal(1, Convert.ToInt32(_transaction.ExecuteScalar("SELECT COUNT(*) FROM HIGHWAY_HISTORY.T_COMMODITY WHERE COMMODITY_ID = @id", new Dictionary<string, object> { { "id", id } })));
                // Putting it back sets state 1 and writes a description that starts with the
                // passed operator name.
                Assert.True(SaleCommodityHelper.OnShelfCommodity(_transaction, 620000, id.ToString(), "wang"));
                SaleCommodityModel back = SaleCommodityHelper.GetCOMMODITYDetail(_transaction, id);
                Assert.Equal(1, back.COMMODITY_STATE);
                Assert.StartsWith("wang于", back.COMMODITY_DESC);

                // Delete sets the state to 0; a null id returns false.
                Assert.True(SaleCommodityHelper.DeleteCOMMODITY(_transaction, id));
                Assert.Equal(0, SaleCommodityHelper.GetCOMMODITYDetail(_transaction, id).COMMODITY_STATE);
                Assert.False(SaleCommodityHelper.DeleteCOMMODITY(_transaction, null));
            }
            // Checked after the listener is disposed: three commands were posted, each containing
            // the shop code.
            Assert.Equal(3, bodies.Count);
            Assert.All(bodies, b => Assert.Contains("ShopCodes=J" + sp + "01", b));
        }
            [Fact]
        public void UploadRefusesMissingShopsCaseOrStoredGoods()
        {
            int id = new Random().Next(9000000, 9900000);
            string failure = "";
            var goods = new List<SaleCommodityModel> { new SaleCommodityModel { COMMODITY_ID = id, COMMODITY_NAME = "tea", COMMODITY_BARCODE = "69" + id } };
            // A blank shop list fails at once and sets the shop-selection message.
            Assert.False(SaleCommodityHelper.UploadBusinessCommodity(_transaction, ref failure, null, id, " ", goods, null));
            Assert.Equal("请选择门店！", failure);
            // With a shop id but no request row for the id, the failure reports the missing
            // business record.
            Assert.False(SaleCommodityHelper.UploadBusinessCommodity(_transaction, ref failure, null, id, id.ToString(), goods, null));
            Assert.Equal("业务信息不存在", failure);

            var ids = new Dictionary<string, object> { { "id", id } };
            // Request, area and a shop with trade 226 now exist but no stored commodity. The goods
            // are rejected, and the message ends with the name and the bracketed barcode.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_RUNNING.T_HIGHWAYPROINST (HIGHWAYPROINST_ID, ACCEPT_CODE, DEPT_ID) VALUES (@id, '100200', @id)", ids);
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME) VALUES (@id, 'area')", ids);
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPTRADE) VALUES (@id, @id, '226')", ids);
            Assert.False(SaleCommodityHelper.UploadBusinessCommodity(_transaction, ref failure, null, id, id.ToString(), goods, null));
            Assert.Contains("以下商品不存在于当前服务区，请申请商品新增流程！", failure);
            Assert.EndsWith("tea[69" + id + "]", failure);
        }

        [Fact]
        public void ApprovalListsTheStoredAndPendingGoodsOfAnOpenRequest()
        {
            int req = new Random().Next(9000000, 9900000);
            var p = new Dictionary<string, object> { { "r", req } };
            // The same id serves as a stored commodity, a pending commodity and a request whose
            // next step is 2000.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.V_WHOLE_COMMODITY (COMMODITY_ID, COMMODITY_NAME, SUPPLIER_ID, COMMODITY_STATE, SERVERPART_ID, BUSINESSTYPE) VALUES (@r, 'old tea', @r, 1, @r, 226)", p);
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_RUNNING.T_COMMODITY (COMMODITY_ID, COMMODITY_NAME, SUPPLIER_ID, COMMODITY_STATE, SERVERPART_ID, BUSINESSTYPE) VALUES (@r, 'new tea', @r, 1, @r, 226)", p);
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_RUNNING.T_HIGHWAYPROINST (HIGHWAYPROINST_ID, HIGHWAYPROINST_NEXTID) VALUES (@r, 2000)", p);
            int total = 0;
            var search = new SearchModel<SaleCommodityModel> { SearchParameter = new SaleCommodityModel { HIGHWAYPROINST_ID = req }, PageIndex = 1, PageSize = 10, SortStr = "COMMODITY_NAME" };
            // Sorted by name, the pending new tea comes first with the stored old tea as its
            // originCommodity, followed by the stored row itself.
            var list = SaleCommodityHelper.GetProinstCommodityList(_transaction, ref total, search);
            Assert.Equal(new[] { "new tea", "old tea" }, list.Select(c => c.COMMODITY_NAME));
            Assert.Equal("old tea", list[0].originCommodity.COMMODITY_NAME);

            // Moving the request to step 9000 leaves only the stored commodity in the list.
            _transaction.ExecuteNonQuery("UPDATE HIGHWAY_RUNNING.T_HIGHWAYPROINST SET HIGHWAYPROINST_NEXTID = 9000 WHERE HIGHWAYPROINST_ID = @r", p);
            Assert.Equal("old tea", Assert.Single(SaleCommodityHelper.GetProinstCommodityList(_transaction, ref total, search)).COMMODITY_NAME);
        }
    }
}
