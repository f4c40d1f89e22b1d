/*
 * Tests USERDEFINEDTYPEHelperNew's nested category list and tree, using categories seeded under
 * area 9190101. Filters are expected to keep only business type 1000 and state 1. Children are
 * expected to be ordered by USERDEFINEDTYPE_INDEX.
 */
using System;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class USERDEFINEDTYPEHelperNewTests
    {
        private readonly Transaction _transaction;

        public USERDEFINEDTYPEHelperNewTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void NestingFiltersByAreaTypeAndStateAndOrdersByIndex()
        {
            // Under root are drinks at index 2, snacks at index 1, a retired child with state 0
            // and a child of type 2000; nuts sits beneath snacks.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_STORAGE.T_USERDEFINEDTYPE (USERDEFINEDTYPE_ID, USERDEFINEDTYPE_PID, USERDEFINEDTYPE_NAME, SERVERPART_ID, BUSINESSTYPE, USERDEFINEDTYPE_STATE, USERDEFINEDTYPE_INDEX)
                SELECT 9190001, -1, 'root', 9190101, 1000, 1, 1 FROM DUAL
                UNION ALL SELECT 9190002, 9190001, 'drinks', 9190101, 1000, 1, 2 FROM DUAL
                UNION ALL SELECT 9190003, 9190001, 'snacks', 9190101, 1000, 1, 1 FROM DUAL
                UNION ALL SELECT 9190004, 9190001, 'retired', 9190101, 1000, 0, 0 FROM DUAL
                UNION ALL SELECT 9190005, 9190003, 'nuts', 9190101, 1000, 1, 1 FROM DUAL
                UNION ALL SELECT 9190006, 9190001, 'other type', 9190101, 2000, 1, 0 FROM DUAL");

            // Starting from parent -1 with the area list 9190101, x, the retired and other type
            // children are dropped, and snacks sorts before drinks by index.
            var roots = USERDEFINEDTYPEHelperNew.GetNestingUSERDEFINEDTYPEList(_transaction, "-1", "9190101, x", "1000", "1", null);
            var children = Assert.Single(roots).children;
            Assert.Equal(new int?[] { 9190003, 9190002 }, children.Select(c => c.node.USERDEFINEDTYPE_ID));
            Assert.Equal("nuts", Assert.Single(children[0].children).node.USERDEFINEDTYPE_NAME);
            // Passing 9190001 returns that category itself as the single root, carrying its two
            // matching children.
            var sub = Assert.Single(USERDEFINEDTYPEHelperNew.GetNestingUSERDEFINEDTYPEList(_transaction, "9190001", "9190101", "1000", "1", null));
            Assert.Equal("root", sub.node.USERDEFINEDTYPE_NAME);
            Assert.Equal(2, sub.children.Count);

            var tree = Assert.Single(USERDEFINEDTYPEHelperNew.GetNestingUSERDEFINEDTYPETree(_transaction, "9190001", "9190101", "1000", "1", null));
            Assert.Equal("root", tree.node.label);
            // The tree form labels each node with its name and keys it as 1- followed by the id,
            // in the same index order.
            Assert.Equal(new[] { "1-9190003", "1-9190002" }, tree.children.Select(c => c.node.key));
        }
    }
}
