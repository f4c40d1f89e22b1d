/*
 * Holds two tests of AUTOSTATISTICSHelper. The first builds a three-node trade tree for a random
 * province, inserts brands for it with raw SQL, and checks the brand counts per node and the
 * delete. The second adds a DIVISION_CODE dictionary entry and business-type view rows, then lists
 * the trades for that division.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class AUTOSTATISTICSHelperTests
    {
        private readonly Transaction _transaction;

        public AUTOSTATISTICSHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// Saves a type-2000 trade with INELASTIC_DEMAND 1 and reads back its id by province and
        /// name. The random province keeps each name unique within a run.
        /// </summary>
        private int Trade(int province, int pid, string name, int index)
        {
            Assert.True(AUTOSTATISTICSHelper.SynchroAUTOSTATISTICS(_transaction, new AUTOSTATISTICSModel { AUTOSTATISTICS_PID = pid, AUTOSTATISTICS_NAME = name, AUTOSTATISTICS_TYPE = 2000, AUTOSTATISTICS_INDEX = index, INELASTIC_DEMAND = 1, PROVINCE_CODE = province }));
            int total = 0;
            return AUTOSTATISTICSHelper.GetAUTOSTATISTICSList(_transaction, ref total, new SearchModel<AUTOSTATISTICSModel>
            {
                SearchParameter = new AUTOSTATISTICSModel { PROVINCE_CODE = province, AUTOSTATISTICS_NAME = name }, PageIndex = 1, PageSize = 10
            }).Single().AUTOSTATISTICS_ID.Value;
        }

        [Fact]
        public void TradeTreeCountsBrandsUpToTheParents()
        {
            int province = new Random().Next(9000000, 9900000);
            // 中餐 has index 1 and 快餐 has index 2, so 中餐 sorts first even though it is inserted
            // later.
            int parent = Trade(province, -1, "餐饮", 1);
            int fast = Trade(province, parent, "快餐", 2);
            int chinese = Trade(province, parent, "中餐", 1);
            int n = 0;
            // Brand ids are province * 10 + n, for example 91234560 to 91234563. 快餐 gets two
            // active brands, 餐饮 gets one, and 中餐 gets one with state 0.
            foreach (var (industry, state) in new[] { (fast, 1), (fast, 1), (parent, 1), (chinese, 0) })
                _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_BRAND (BRAND_ID, BRAND_INDUSTRY, BRAND_CATEGORY, BRAND_STATE, PROVINCE_CODE) VALUES (@id, @i, 1000, @s, @p)",
                    new Dictionary<string, object> { { "id", province * 10L + n++ }, { "i", industry }, { "s", state }, { "p", province } });

            var root = Assert.Single(AUTOSTATISTICSHelper.GetNestingBusinessTradeTree(_transaction, -1, province, null, 1));
            // The root's 3 is its own brand plus 快餐's two, 1 + 2.
            Assert.Equal(3, root.node.STATISTICS_TYPE);
            Assert.Equal(1, root.node.INELASTIC_DEMAND);
            Assert.Equal(new[] { "中餐", "快餐" }, root.children.Select(c => c.node.AUTOSTATISTICS_NAME));
            // 中餐 counts 0 because its only brand has state 0.
            Assert.Equal(new int?[] { 0, 2 }, root.children.Select(c => c.node.STATISTICS_TYPE));

            // Delete sets the trade's state to 0, and the type-2000, state-1 tree then keeps only
            // 快餐 under 餐饮.
            Assert.True(AUTOSTATISTICSHelper.DeleteAUTOSTATISTICS(_transaction, chinese));
            int total = 0;
            var tree = Assert.Single(AUTOSTATISTICSHelper.GetAutoStatisticsTreeList(_transaction, ref total, -1, province, null, 2000, 1));
            Assert.Equal(fast, Assert.Single(tree.children).node.AUTOSTATISTICS_ID);
            Assert.Equal(0, AUTOSTATISTICSHelper.GetAUTOSTATISTICSDetail(_transaction, chinese).AUTOSTATISTICS_STATE);
        }

        [Fact]
        public void BusinessTradesOfAProvinceFilteredByTrade()
        {
            var explain = SuperMap.RealEstate.CoreFrameWork.DictionaryHelper.GetFieldExplain("DIVISION_CODE", _transaction);
            // The DIVISION_CODE field explain is inserted only when missing. Otherwise its
            // existing id is used for the enum.
            if (explain == null)
                _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_DICTIONARY.T_FIELDEXPLAIN (FIELDEXPLAIN_ID, FIELDEXPLAIN_FIELD) VALUES (9420900, 'DIVISION_CODE')");
            // The view rows store 9420901, the enum id, as PROVINCE_CODE, while GetBusinessTrades
            // is called with the enum value 942000.
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_DICTIONARY.T_FIELDENUM (FIELDENUM_ID, FIELDEXPLAIN_ID, FIELDENUM_VALUE, FIELDENUM_NAME) VALUES (9420901, @e, '942000', 'p942')",
                new Dictionary<string, object> { { "e", explain?.FieldExplain_ID ?? 9420900 } });
            foreach (var (trade, name, type) in new[] { ("1", "fast", "1001"), ("1", "fast", "1001"), ("2", "shop", "1002"), ("1", "other", "9999") })
                _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.V_BUSINESSTYPE_OLD (BUSINESS_TRADE, FIELDENUM_NAME, BUSINESSTYPE, PROVINCE_CODE) VALUES (@b, @n, @y, 9420901)",
                    new Dictionary<string, object> { { "b", trade }, { "n", name }, { "y", type } });

            // The two identical 1001 rows give one entry, and the values come in ascending order.
            Assert.Equal(new[] { "1001", "1002", "9999" }, AUTOSTATISTICSHelper.GetBusinessTrades(_transaction, "942000").Select(c => c.value));
            // The "x" in the trade list is skipped. Of the trade-1 rows only fast comes back,
            // because other is left out under these arguments.
            Assert.Equal("fast", Assert.Single(AUTOSTATISTICSHelper.GetBusinessTrades(_transaction, "942000", "1,x", false)).label);
        }
    }
}
