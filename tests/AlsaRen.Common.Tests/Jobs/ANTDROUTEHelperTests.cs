/*
 * Tests ANTDROUTEHelper route trees, where each route points to its parent through ANTDROUTE_PID.
 * The Route helper inserts a route and reads it back to learn its id. The test builds a root with
 * two children and one grandchild, deletes one child, and then checks the nested list, the label
 * tree, a rename and a sorted page. All calls share the fixture's transaction.
 */
using System;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// Test classes in the same xUnit collection never run in parallel with each other, so they can
    /// share the DatabaseFixture's transaction.
    /// </summary>
    [Collection("Database")]
    public class ANTDROUTEHelperTests
    {
        private readonly Transaction _transaction;

        public ANTDROUTEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// Sets the name to the path and the state to 1, then looks the route up by parent id and
        /// path. Assert.Single fails if that path already exists under that parent.
        /// </summary>
        private ANTDROUTEModel Route(int? pid, string path, int index)
        {
            var route = new ANTDROUTEModel { ANTDROUTE_PID = pid, ANTDROUTE_PATH = path, ANTDROUTE_NAME = path, ANTDROUTE_INDEX = index, ANTDROUTE_STATE = 1 };
            Assert.True(ANTDROUTEHelper.SynchroANTDROUTE(_transaction, route));
            int total = 0;
            // the insert leaves the model's id unset: the caller reads it back
            return Assert.Single(ANTDROUTEHelper.GetANTDROUTEList(_transaction, ref total, new SearchModel<ANTDROUTEModel>
            {
                SearchParameter = new ANTDROUTEModel { ANTDROUTE_PID = pid, ANTDROUTE_PATH = path }, QueryType = 1, PageIndex = 1, PageSize = 10
            }));
        }

        [Fact]
        public void RoutesNestUnderTheirParentsInIndexOrder()
        {
            // A negative random parent id keeps this run's root apart from other roots, for
            // example -9123456. Queries start from top to reach the root.
            int top = -new Random().Next(9000000, 9900000);
            ANTDROUTEModel root = Route(top, "/root", 1);
            // b is inserted before a but has the higher index, so the order seen later comes from
            // ANTDROUTE_INDEX and not from insertion order.
            ANTDROUTEModel b = Route(root.ANTDROUTE_ID, "/root/b", 2);
            ANTDROUTEModel a = Route(root.ANTDROUTE_ID, "/root/a", 1);
            ANTDROUTEModel leaf = Route(a.ANTDROUTE_ID, "/root/a/x", 1);
            // Once b is deleted, the list filtered with "1" holds only /root/a, while the tree
            // queried with null still shows both children. The delete therefore leaves the row in
            // place.
            Assert.True(ANTDROUTEHelper.DeleteANTDROUTE(_transaction, b.ANTDROUTE_ID));

            var nested = Assert.Single(ANTDROUTEHelper.GetNestingAntdRouteList(_transaction, top, "1"));
            Assert.Equal("/root/a", Assert.Single(nested.children).node.ANTDROUTE_PATH);
            // The grandchild sits two levels down, at children[0].children[0].
            Assert.Equal(leaf.ANTDROUTE_ID, nested.children[0].children[0].node.ANTDROUTE_ID);

            var tree = Assert.Single(ANTDROUTEHelper.GetNestingAntdRouteTree(_transaction, top, null));
            // Route sets each name equal to its path, so these labels match the paths.
            Assert.Equal(new[] { "/root/a", "/root/b" }, tree.children.Select(c => c.node.label));

            // a already carries an id, so the same Synchro call updates the row instead of
            // inserting one.
            a.ANTDROUTE_NAME = "renamed";
            Assert.True(ANTDROUTEHelper.SynchroANTDROUTE(_transaction, a));
            Assert.Equal("renamed", ANTDROUTEHelper.GetANTDROUTEDetail(_transaction, a.ANTDROUTE_ID.Value).ANTDROUTE_NAME);
            int total = 0;
            var list = ANTDROUTEHelper.GetANTDROUTEList(_transaction, ref total, new SearchModel<ANTDROUTEModel>
            {
                SearchParameter = new ANTDROUTEModel { ANTDROUTE_PID = root.ANTDROUTE_ID }, SortStr = "ANTDROUTE_INDEX", PageIndex = 1, PageSize = 10
            });
            // b still appears here after its delete, sorted after a by index 1 then 2.
            Assert.Equal(new[] { a.ANTDROUTE_ID, b.ANTDROUTE_ID }, list.Select(r => r.ANTDROUTE_ID));
        }
    }
}
