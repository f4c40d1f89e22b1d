/*
 * Tests APPLETROUTEHelper route nesting within one applet. The Route helper inserts a route and
 * finds it again by name. The test builds two top-level routes under -1, each with a different
 * type, and two children under one of them, then deletes one child. It checks the ordering, the
 * tree that still holds the deleted child, an update, and the result for an unknown id.
 */
using System;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class APPLETROUTEHelperTests
    {
        private readonly Transaction _transaction;

        public APPLETROUTEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// APPLET_TYPE is fixed at 1. The keyword search may return other rows, so Single also
        /// requires exactly one returned row to carry exactly this name.
        /// </summary>
        private APPLETROUTEModel Route(int applet, int? pid, string name, short type, int index)
        {
            Assert.True(APPLETROUTEHelper.SynchroAPPLETROUTE(_transaction, new APPLETROUTEModel { APPLET_ID = applet, APPLET_TYPE = 1, APPLETROUTE_PID = pid, APPLETROUTE_NAME = name, APPLETROUTE_TYPE = type, APPLETROUTE_INDEX = index, APPLETROUTE_STATE = 1 }));
            int total = 0;
            return APPLETROUTEHelper.GetAPPLETROUTEList(_transaction, ref total, new SearchModel<APPLETROUTEModel>
            {
                SearchParameter = new APPLETROUTEModel { APPLET_ID = applet }, keyWord = new KeyWord { Key = "APPLETROUTE_NAME", Value = name }, PageIndex = 1, PageSize = 10
            }).Single(r => r.APPLETROUTE_NAME == name);
        }

        [Fact]
        public void RoutesOfAnAppletNestByTypeThenIndex()
        {
            int applet = new Random().Next(9000000, 9900000);
            // second has type 2 and index 1, while first has type 1 and index 9. first still sorts
            // ahead, so type is compared before index.
            APPLETROUTEModel second = Route(applet, -1, "second", 2, 1);
            APPLETROUTEModel first = Route(applet, -1, "first", 1, 9);
            APPLETROUTEModel child = Route(applet, first.APPLETROUTE_ID, "child", 1, 1);
            APPLETROUTEModel gone = Route(applet, first.APPLETROUTE_ID, "gone", 1, 2);
            // The deleted child drops out of the state-"1" nesting below but still shows in the
            // tree queried with null.
            Assert.True(APPLETROUTEHelper.DeleteAPPLETROUTE(_transaction, gone.APPLETROUTE_ID));

            var nested = APPLETROUTEHelper.GetNestingAppletRouteList(_transaction, -1, "1", applet.ToString(), "1");
            Assert.Equal(new[] { "first", "second" }, nested.Select(n => n.node.APPLETROUTE_NAME));
            Assert.Equal(child.APPLETROUTE_ID, Assert.Single(nested[0].children).node.APPLETROUTE_ID);

            var tree = APPLETROUTEHelper.GetAppletRouteTree(_transaction, -1, null, applet.ToString(), null);
            // A tree node's value is the route id.
            Assert.Equal(first.APPLETROUTE_ID, tree[0].node.value);
            Assert.Equal(new[] { "child", "gone" }, tree[0].children.Select(c => c.node.label));

            second.APPLETROUTE_VALUE = "v";
            Assert.True(APPLETROUTEHelper.SynchroAPPLETROUTE(_transaction, second));
            Assert.Equal("v", APPLETROUTEHelper.GetAPPLETROUTEDetail(_transaction, second.APPLETROUTE_ID.Value).APPLETROUTE_VALUE);
            // Synchro with an id that matches no row returns false instead of inserting.
            Assert.False(APPLETROUTEHelper.SynchroAPPLETROUTE(_transaction, new APPLETROUTEModel { APPLETROUTE_ID = -1 }));
        }
    }
}
