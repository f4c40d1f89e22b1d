/*
 * Builds a province-scoped tree of trades through BUSINESSTRADEHelper. The Trade helper saves each
 * trade and then looks its id up by province and exact name, so names must be unique within one
 * province. A random province keeps these rows apart from any others, and a parent id of -1 places
 * a trade at the top. Children are ordered by BUSINESSTRADE_INDEX, deleting a trade sets its state
 * to 0, and the state filter and the name search decide which nodes appear.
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
    public class BUSINESSTRADEHelperTests
    {
        private readonly Transaction _transaction;

        public BUSINESSTRADEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        private int Trade(int province, int pid, string name, int index)
        {
            Assert.True(BUSINESSTRADEHelper.SynchroBUSINESSTRADE(_transaction, new BUSINESSTRADEModel { PROVINCE_CODE = province, BUSINESSTRADE_PID = pid, BUSINESSTRADE_NAME = name, BUSINESSTRADE_INDEX = index, BUSINESSTRADE_STATE = 1 }));
            int total = 0;
            // Exactly one row must match these filters, or Single throws.
            return BUSINESSTRADEHelper.GetBUSINESSTRADEList(_transaction, ref total, new SearchModel<BUSINESSTRADEModel>
            {
                SearchParameter = new BUSINESSTRADEModel { PROVINCE_CODE = province, BUSINESSTRADE_NAME = name }, QueryType = 1, PageIndex = 1, PageSize = 10
            }).Single().BUSINESSTRADE_ID.Value;
        }

        [Fact]
        public void TradesNestAndTheSearchKeepsMatchesWithTheirParents()
        {
            int province = new Random().Next(9000000, 9900000);
            int food = Trade(province, -1, "餐饮", 1);
            Trade(province, food, "中式快餐", 2);
            Trade(province, food, "西餐", 1);
            int shop = Trade(province, -1, "零售", 2);
            Assert.True(BUSINESSTRADEHelper.DeleteBUSINESSTRADE(_transaction, shop));

            var tree = BUSINESSTRADEHelper.GetNestingBUSINESSTRADETree(_transaction, "-1", null, province.ToString(), "1", null);
            Assert.Equal("餐饮", Assert.Single(tree).node.label);
            // The children are ordered by index rather than by save order, so the index-1 child
            // comes first.
            Assert.Equal(new[] { "西餐", "中式快餐" }, tree[0].children.Select(c => c.node.label));

            var list = BUSINESSTRADEHelper.GetNestingBUSINESSTRADEList(_transaction, "-1", null, province.ToString(), null, "快餐");
            // The name search keeps the matching child under its parent, and keeps only that
            // child.
            Assert.Equal(food, Assert.Single(list).node.BUSINESSTRADE_ID);
            Assert.Equal("中式快餐", Assert.Single(list[0].children).node.BUSINESSTRADE_NAME);
            // Allowing states 0 and 1 brings the deleted top-level trade back.
            Assert.Equal(2, BUSINESSTRADEHelper.GetNestingBUSINESSTRADEList(_transaction, "-1", null, province.ToString(), "0,1", null).Count);
            Assert.Equal((short)0, BUSINESSTRADEHelper.GetBUSINESSTRADEDetail(_transaction, shop).BUSINESSTRADE_STATE);
        }
    }
}
