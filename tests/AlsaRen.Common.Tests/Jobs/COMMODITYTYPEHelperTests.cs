// COMMODITYTYPEHelper: a type is saved, listed, edited and soft-deleted, each change telling the
// province's tills (through the socket service) to download the type table; the type tree nests
// children under their parent.
using System.Collections.Generic;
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
    /// Tests in the "Database" collection share one DatabaseFixture, and xUnit runs tests in one
    /// collection one after another, so their inserts into the shared transaction do not run at the
    /// same time.
    /// </summary>
    [Collection("Database")]
    public class COMMODITYTYPEHelperTests
    {
        /// <summary>
        /// Every helper call and raw insert here goes through the fixture's single transaction, so
        /// rows a test inserts are visible to the helpers it calls next.
        /// </summary>
        private readonly Transaction _transaction;

        public COMMODITYTYPEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        // Stands in for the socket service (SocketServiceUrl): gives the bodies of the commands posted to it.
        private static Task<List<string>> ListenForCommands(HttpListener listener, int count)
        {
            listener.Prefixes.Add("http://127.0.0.1:8080/");
            // Start runs before the background task begins, so the port is already accepting when
            // the helper posts its first command. The returned task finishes only after count
            // requests, so a test that awaits it hangs if fewer arrive.
            listener.Start();
            return Task.Run(() =>
            {
                var bodies = new List<string>();
                while (bodies.Count < count)
                {
                    // GetContext blocks until a request comes in. Each body is URL-decoded so that
                    // form fields such as ShopCodes can be matched as plain text.
                    var context = listener.GetContext();
                    using (var reader = new StreamReader(context.Request.InputStream)) bodies.Add(WebUtility.UrlDecode(reader.ReadToEnd()));
                    // Closing the response ends the poster's request, so the poster does not wait
                    // on the listener.
                    context.Response.Close();
                }
                return bodies;
            });
        }

        [Fact]
        public async Task TypeIsSavedListedEditedAndSoftDeleted()
        {
            // A service area and one shop in province 9086340, the same province as the types
            // below, give the helper a till to notify. The area code 908601 plus the shop code 01
            // makes the 90860101 checked at the end.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, PROVINCE_CODE) VALUES (9086001, '908601', 9086340)");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SERVERPART_CODE, SHOPCODE) VALUES (9086001, 9086001, '908601', '01')");
            using (var listener = new HttpListener())
            {
                // Four posts are awaited, one for each successful change: saving drinks, saving
                // tea, renaming tea and deleting it.
                var commands = ListenForCommands(listener, 4);
                var drinks = new COMMODITYTYPEModel { COMMODITYTYPE_NAME = "drinks 9086", COMMODITYTYPE_PID = -1, COMMODITYTYPE_VALID = 1, COMMODITYTYPE_CODE = 101, PROVINCE_ID = 9086340 };
                Assert.True(COMMODITYTYPEHelper.SynchroCOMMODITYTYPE(_transaction, drinks));
                int total = 0;
                var search = new SearchModel<COMMODITYTYPEModel> { SearchParameter = new COMMODITYTYPEModel { PROVINCE_ID = 9086340 }, PageIndex = 1, PageSize = 10 };
                // The new id is read back through a list filtered by province, and that list must
                // hold only this type.
                drinks.COMMODITYTYPE_ID = Assert.Single(COMMODITYTYPEHelper.GetCOMMODITYTYPEList(_transaction, ref total, search)).COMMODITYTYPE_ID;
                var tea = new COMMODITYTYPEModel { COMMODITYTYPE_NAME = "tea 9086", COMMODITYTYPE_PID = drinks.COMMODITYTYPE_ID, COMMODITYTYPE_VALID = 1, COMMODITYTYPE_CODE = 10101, PROVINCE_ID = 9086340, CIGARETTE_TYPE = 2 };
                Assert.True(COMMODITYTYPEHelper.SynchroCOMMODITYTYPE(_transaction, tea));
                // drinks was given no CIGARETTE_TYPE, so this 1 was filled in by its own save. tea
                // keeps the 2 it was given.
                Assert.Equal(1, drinks.CIGARETTE_TYPE);

                // The keyword matches part of the name, so "tea" finds "tea 9086" but not "drinks
                // 9086", and total counts only the filtered rows.
                search.keyWord = new KeyWord { Key = "COMMODITYTYPE_NAME", Value = "tea" };
                var found = Assert.Single(COMMODITYTYPEHelper.GetCOMMODITYTYPEList(_transaction, ref total, search));
                Assert.Equal(1, total);
                Assert.Equal(drinks.COMMODITYTYPE_ID, found.COMMODITYTYPE_PID);
                tea.COMMODITYTYPE_ID = found.COMMODITYTYPE_ID;

                // Rooted at the drinks id, the tree has drinks alone at the top and tea as its
                // only child. Labels put the code in brackets before the name: 101 and "drinks
                // 9086" give "[101]drinks 9086".
                var tree = Assert.Single(COMMODITYTYPEHelper.GetNestingCOMMODITYTYPETree(_transaction, drinks.COMMODITYTYPE_ID.ToString(), null, null, null, true));
                Assert.Equal("[101]drinks 9086", tree.node.label);
                Assert.Equal("[10101]tea 9086", Assert.Single(tree.children).node.label);
                // A child's key is "1-" followed by its id.
                Assert.Equal("1-" + tea.COMMODITYTYPE_ID, tree.children[0].node.key);

                tea.COMMODITYTYPE_NAME = "green tea 9086";
                Assert.True(COMMODITYTYPEHelper.SynchroCOMMODITYTYPE(_transaction, tea));
                Assert.Equal("green tea 9086", COMMODITYTYPEHelper.GetCOMMODITYTYPEDetail(_transaction, tea.COMMODITYTYPE_ID.Value).COMMODITYTYPE_NAME);
                // Delete keeps the row and sets COMMODITYTYPE_VALID to 0, and the detail still
                // returns it. An id with no row makes delete return false.
                Assert.True(COMMODITYTYPEHelper.DeleteCOMMODITYTYPE(_transaction, tea.COMMODITYTYPE_ID));
                Assert.Equal((short)0, COMMODITYTYPEHelper.GetCOMMODITYTYPEDetail(_transaction, tea.COMMODITYTYPE_ID.Value).COMMODITYTYPE_VALID);
                Assert.False(COMMODITYTYPEHelper.DeleteCOMMODITYTYPE(_transaction, -9086));

                var bodies = await commands;
                // Every posted command names the shop that was found through the province.
                Assert.All(bodies, b => Assert.Contains("ShopCodes=90860101", b));
            }
        }

        [Fact]
        public void NestingListWalksTheTypesFromTheTopLevel()
        {
            // Two top-level types (pid -1) have indexes 2 and 1. drinks has two children: one
            // valid, and one with COMMODITYTYPE_VALID 0.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_STORAGE.T_COMMODITYTYPE (COMMODITYTYPE_ID, COMMODITYTYPE_NAME, COMMODITYTYPE_PID, COMMODITYTYPE_VALID, COMMODITYTYPE_INDEX, PROVINCE_CODE)
                VALUES (9086101, 'food', -1, 1, 2, 9086341), (9086102, 'drinks', -1, 1, 1, 9086341), (9086103, 'tea', 9086102, 1, 1, 9086341), (9086104, 'old', 9086102, 0, 2, 9086341)");
            // Asked from "-1" in province 9086341 with "1", the helper returns drinks before food,
            // ordered by index rather than by id, and it leaves out the invalid child.
            var top = COMMODITYTYPEHelper.GetNestingCOMMODITYTYPEList(_transaction, "-1", "9086341", "1", null);
            Assert.Equal(new[] { "drinks", "food" }, top.Select(n => n.node.COMMODITYTYPE_NAME));
            Assert.Equal("tea", Assert.Single(top[0].children).node.COMMODITYTYPE_NAME);
            // A type with no children gets null rather than an empty list.
            Assert.Null(top[1].children);
        }
    }
}
