/*
 * Exercises the goods-type helper against the shared database and a local HTTP listener that
 * records what the helper posts. The first test saves a root type and a child type, then lists
 * them by area code and reads them back as a nested list and as a tree. It then blocks deletion of
 * a type that goods still point at, and checks that every captured post carries the goods-type
 * download command. The second test builds one price type per retail price of a shop's active
 * goods, then moves one item onto another type and detaches it again. Both tests start the
 * listener before calling any helper and close it only after the expected number of posts has
 * arrived.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// xUnit runs the classes of the "Database" collection one after another and gives each the
    /// shared DatabaseFixture, so every write here goes through that fixture's Transaction.
    /// </summary>
    [Collection("Database")]
    public class USERDEFINEDTYPEHelperTests
    {
        private readonly Transaction _transaction;

        public USERDEFINEDTYPEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        // Stands in for the socket service (SocketServiceUrl) that tells the shops' tills to download the types again.
        private static Task<List<string>> ListenForCommands(HttpListener listener, int count)
        {
            listener.Prefixes.Add("http://127.0.0.1:8080/");
            listener.Start();
            // Start is called before this returns, so requests the helpers send right away are
            // queued. GetContext blocks, which is why the loop runs on a pool thread; the task
            // completes only after exactly count requests have been read.
            return Task.Run(() =>
            {
                var bodies = new List<string>();
                while (bodies.Count < count)
                {
                    var context = listener.GetContext();
                    // Bodies arrive form-encoded and are URL-decoded before the later Contains
                    // check. Closing each response lets the sender's request finish.
                    using (var reader = new StreamReader(context.Request.InputStream)) bodies.Add(WebUtility.UrlDecode(reader.ReadToEnd()));
                    context.Response.Close();
                }
                return bodies;
            });
        }

        [Fact]
        public async Task TypesTakeTheAreaCodeNestUnderTheirParentAndAreKeptWhileGoodsUseThem()
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME) VALUES (9232001, 'SP9232', 'area232')");
            var listener = new HttpListener();
            // Three bodies must arrive within the five-second wait below, or Assert.Same fails.
            var commands = ListenForCommands(listener, 3);
            var root = new USERDEFINEDTYPEModel { USERDEFINEDTYPE_NAME = "drinks", USERDEFINEDTYPE_PID = -1, SERVERPART_ID = 9232001, BUSINESSTYPE = 1000, USERDEFINEDTYPE_STATE = 1, OPERATE_DATE = "2024/03/05 10:00:00" };
            // The save writes the new key into root.USERDEFINEDTYPE_ID, and the child uses that
            // key as its parent id.
            Assert.True(USERDEFINEDTYPEHelper.SynchroUSERDEFINEDTYPE(_transaction, root));
            var child = new USERDEFINEDTYPEModel { USERDEFINEDTYPE_NAME = "tea", USERDEFINEDTYPE_PID = root.USERDEFINEDTYPE_ID, SERVERPART_ID = 9232001, BUSINESSTYPE = 1000, USERDEFINEDTYPE_STATE = 1, OPERATE_DATE = "2024/03/05 10:00:00" };
            Assert.True(USERDEFINEDTYPEHelper.SynchroUSERDEFINEDTYPE(_transaction, child));

            int total = 0;
            // Both models set only SERVERPART_ID, so this search by area code SP9232 passes only
            // if the saved rows carry the code of area 9232001.
            var listed = USERDEFINEDTYPEHelper.GetUSERDEFINEDTYPEList(_transaction, ref total, new SearchModel<USERDEFINEDTYPEModel>
            {
                SearchParameter = new USERDEFINEDTYPEModel { SERVERPARTCODES = "SP9232" }, PageIndex = 1, PageSize = 10, SortStr = "USERDEFINEDTYPE_ID"
            });
            Assert.Equal(new[] { "drinks", "tea" }, listed.Select(t => t.USERDEFINEDTYPE_NAME));
            // USERDEFINEDTYPE_DATE was never set on the model but is expected to be filled in.
            Assert.NotNull(USERDEFINEDTYPEHelper.GetUSERDEFINEDTYPEDetail(_transaction, root.USERDEFINEDTYPE_ID.Value).USERDEFINEDTYPE_DATE);

            var nest = Assert.Single(USERDEFINEDTYPEHelper.GetNestingUSERDEFINEDTYPEList(_transaction, root.USERDEFINEDTYPE_ID.ToString(), null));
            Assert.Equal("tea", Assert.Single(nest.children).node.USERDEFINEDTYPE_NAME);
            var tree = Assert.Single(USERDEFINEDTYPEHelper.GetNestingUSERDEFINEDTYPETree(_transaction, root.USERDEFINEDTYPE_ID.ToString(), null));
            // Tree keys are a level prefix joined to the id; the child one level down is expected
            // as "1-" plus its id.
            Assert.Equal("1-" + child.USERDEFINEDTYPE_ID, Assert.Single(tree.children).node.key);

            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_COMMODITY (COMMODITY_ID, USERDEFINEDTYPE_ID) VALUES (9232001, @t)",
                new System.Collections.Generic.Dictionary<string, object> { { "t", child.USERDEFINEDTYPE_ID } });
            // The goods row now points at the child, so deleting the child must throw. The root,
            // which no goods use, is then deleted and kept with state 0 rather than removed.
            Assert.Throws<Exception>(() => USERDEFINEDTYPEHelper.DeleteUSERDEFINEDTYPE(_transaction, child.USERDEFINEDTYPE_ID, "340000"));
            Assert.True(USERDEFINEDTYPEHelper.DeleteUSERDEFINEDTYPE(_transaction, root.USERDEFINEDTYPE_ID, "340000"));
            Assert.Equal((short)0, USERDEFINEDTYPEHelper.GetUSERDEFINEDTYPEDetail(_transaction, root.USERDEFINEDTYPE_ID.Value).USERDEFINEDTYPE_STATE);
            // WhenAny returns the delay task after five seconds if fewer than three posts came in,
            // so this fails instead of hanging.
            Assert.Same(commands, await Task.WhenAny(commands, Task.Delay(5000)));
            listener.Close();
            Assert.All(await commands, body => Assert.Contains("Command=" + (int)HZQR.Common.WebSocketEnum.DownloadTable.泛商铺参数表商品类型, body));
        }

        [Fact]
        public async Task PriceTypesAreMadeOnePerRetailPriceOnceAndGoodsAreMovedBetweenThem()
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME, SPREGIONTYPE_ID, SPREGIONTYPE_NAME) VALUES (9232101, 'SP9321', 'area', 9232101, 'north')");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPSHORTNAME, ISVALID, SHOPTRADE, SHOPCODE) VALUES (9232101, 9232101, 'cafe', 1, '1000', '01')");
            // Goods 9232101 and 9232102 share price 5, 9232103 costs 8.5, and 9232104 has state 0.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_STORAGE.T_COMMODITY (COMMODITY_ID, COMMODITY_STATE, SERVERPART_ID, BUSINESSTYPE, COMMODITY_RETAILPRICE)
                VALUES (9232101, 1, 9232101, 1000, 5), (9232102, 1, 9232101, 1000, 5), (9232103, 1, 9232101, 1000, 8.5), (9232104, 0, 9232101, 1000, 3)");
            var listener = new HttpListener();
            var commands = ListenForCommands(listener, 4);
            USERDEFINEDTYPEHelper.CreatePriceType(_transaction, "9232101", "1000", null, 1, "staff");
            // A second run for the same area and business type must throw, so price types are made
            // once.
            Assert.Throws<Exception>(() => USERDEFINEDTYPEHelper.CreatePriceType(_transaction, "9232101", "1000", null, 1, "staff"));
            Func<decimal?[]> goodsTypes = () => _transaction.ExecuteDataTable("SELECT USERDEFINEDTYPE_ID FROM HIGHWAY_STORAGE.T_COMMODITY WHERE COMMODITY_ID BETWEEN 9232101 AND 9232104 ORDER BY COMMODITY_ID")
                .AsEnumerable().Select(r => r.IsNull(0) ? (decimal?)null : Convert.ToDecimal(r[0])).ToArray();
            var types = goodsTypes();
            // The two goods priced 5 get the same type, and the inactive item gets none.
            Assert.Equal(types[0], types[1]);
            Assert.Null(types[3]);

            var area = Assert.Single(Assert.Single(USERDEFINEDTYPEHelper.GetServerpartUDTypeTree(_transaction, "9232101", "1000", 1)).children);
            // The labels are built from the shop short name "cafe" and each distinct active price,
            // 5 and 8.5; price 3 belongs only to the inactive item and gets no entry.
            Assert.Equal(new[] { "【cafe】5元区", "【cafe】8.5元区" }, area.children.Select(c => c.node.label));
            // In each pair, label carries the target type id and value the commodity id; here
            // goods 9232101 moves onto the 8.5 type.
            var move = new List<CommonModel> { new CommonModel { label = types[2].ToString(), value = "9232101" } };
            Assert.True(USERDEFINEDTYPEHelper.RelateUDType(_transaction, 340000, move));
            Assert.Equal(types[2], goodsTypes()[0]);
            // Called with the same pair, this clears the item's type back to null.
            Assert.True(USERDEFINEDTYPEHelper.DeleteRTUDType(_transaction, 340000, move));
            Assert.Null(goodsTypes()[0]);
            Assert.Same(commands, await Task.WhenAny(commands, Task.Delay(5000)));
            listener.Close();
        }
    }
}
