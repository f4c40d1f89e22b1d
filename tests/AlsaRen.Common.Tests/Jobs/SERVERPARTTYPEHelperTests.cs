/*
 * Tests SERVERPARTTYPEHelper on three fronts. The first is save, name search, refusal of an
 * unknown id and soft delete. The second is the nested list and tree built from TYPE_PID links,
 * filtered by province and a name fragment. The third is ModifyRTServerpartType, which links
 * service areas to a type by writing SPREGIONTYPE_ID. Add saves each type with TYPE_STATE 1.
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
    public class SERVERPARTTYPEHelperTests
    {
        private readonly Transaction _transaction;

        public SERVERPARTTYPEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// staticType becomes SERVERPARTSTATICTYPE_ID; only the region test passes a value other
        /// than 1.
        /// </summary>
        private SERVERPARTTYPEModel Add(string name, int pid, int index, string province, int staticType = 1)
        {
            var type = new SERVERPARTTYPEModel { TYPE_NAME = name, TYPE_PID = pid, TYPE_INDEX = index, TYPE_STATE = 1, PROVINCE_CODE = province, SERVERPARTSTATICTYPE_ID = staticType };
            Assert.True(SERVERPARTTYPEHelper.SynchroSERVERPARTTYPE(_transaction, type));
            return type;
        }

        [Fact]
        public void TypeIsWrittenListedAndSoftDeleted()
        {
            string name = "area-" + Guid.NewGuid().ToString("N");
            SERVERPARTTYPEModel type = Add(name, -1, 1, "9500009");
            int total = 0;
            var found = SERVERPARTTYPEHelper.GetSERVERPARTTYPEList(_transaction, ref total, new SearchModel<SERVERPARTTYPEModel>
            {
                SearchParameter = new SERVERPARTTYPEModel { TYPE_NAME = name }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(type.SERVERPARTTYPE_ID, Assert.Single(found).SERVERPARTTYPE_ID);
            Assert.False(SERVERPARTTYPEHelper.SynchroSERVERPARTTYPE(_transaction, new SERVERPARTTYPEModel { SERVERPARTTYPE_ID = 999999991 }));
            Assert.True(SERVERPARTTYPEHelper.DeleteSERVERPARTTYPE(_transaction, type.SERVERPARTTYPE_ID));
            // The delete is soft: the detail still reads the type, with TYPE_STATE 0.
            Assert.Equal((short)0, SERVERPARTTYPEHelper.GetSERVERPARTTYPEDetail(_transaction, type.SERVERPARTTYPE_ID.Value).TYPE_STATE);
        }

        [Fact]
        public void NestingKeepsOnlyThePathsToMatchesInIndexOrder()
        {
            SERVERPARTTYPEModel root = Add("root", -1, 1, "9500001");
            // second is saved before first but has TYPE_INDEX 2, so the expected child order of
            // first then second follows TYPE_INDEX, not save order.
            SERVERPARTTYPEModel second = Add("branch b", root.SERVERPARTTYPE_ID.Value, 2, "9500001");
            SERVERPARTTYPEModel first = Add("branch a", root.SERVERPARTTYPE_ID.Value, 1, "9500001");
            SERVERPARTTYPEModel leaf = Add("needle leaf", second.SERVERPARTTYPE_ID.Value, 1, "9500001");
            // This needle node sits under second but in province 9500002, so the province filter
            // leaves it out.
            Add("needle elsewhere", second.SERVERPARTTYPE_ID.Value, 2, "9500002");

            // Without a name filter the single root comes back with both branches as children.
            var all = SERVERPARTTYPEHelper.GetNestingSERVERPARTTYPEList(_transaction, "9500001", null, root.SERVERPARTTYPE_ID.ToString(), 1, null);
            Assert.Equal(new[] { first.SERVERPARTTYPE_ID, second.SERVERPARTTYPE_ID }, Assert.Single(all).children.Select(c => c.node.SERVERPARTTYPE_ID));

            // With needle only the path root, second, leaf is kept: branch a has no match beneath
            // it, and the other needle node is in another province. The stray x in the province
            // list does not stop the call.
            var matched = SERVERPARTTYPEHelper.GetNestingSERVERPARTTYPEList(_transaction, "9500001, x", null, root.SERVERPARTTYPE_ID.ToString(), 1, "needle");
            var branch = Assert.Single(Assert.Single(matched).children);
            Assert.Equal(second.SERVERPARTTYPE_ID, branch.node.SERVERPARTTYPE_ID);
            Assert.Equal(leaf.SERVERPARTTYPE_ID, Assert.Single(branch.children).node.SERVERPARTTYPE_ID);

            // The tree form wraps each node with a key and a label; the leaf's key is 1- followed
            // by its id, and its label is its TYPE_NAME.
            var tree = SERVERPARTTYPEHelper.GetNestingSERVERPARTTYPETree(_transaction, "9500001", null, root.SERVERPARTTYPE_ID.ToString(), 1, "needle");
            var treeLeaf = Assert.Single(Assert.Single(Assert.Single(tree).children).children).node;
            Assert.Equal("1-" + leaf.SERVERPARTTYPE_ID, treeLeaf.key);
            Assert.Equal("needle leaf", treeLeaf.label);
        }

        [Fact]
        public void RegionTypeLinksStampAndClearTheServiceAreas()
        {
            // A type with SERVERPARTSTATICTYPE_ID 1000 and two bare service areas to link to it.
            SERVERPARTTYPEModel region = Add("region-" + Guid.NewGuid().ToString("N").Substring(0, 8), -1, 7, "9500003", 1000);
            foreach (int id in new[] { 9500101, 9500102 })
                _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID) VALUES (@id)", new Dictionary<string, object> { { "id", id } });
            // Reads a service area's SPREGIONTYPE_ID, the column the link call writes.
            Func<int, object> regionOf = id => _transaction.ExecuteScalar("SELECT SPREGIONTYPE_ID FROM HIGHWAY_STORAGE.T_SERVERPART WHERE SERVERPART_ID = @id", new Dictionary<string, object> { { "id", id } });

            // Linking both areas gives the type two links and stamps its id on 9500101.
            Assert.True(SERVERPARTTYPEHelper.ModifyRTServerpartType(_transaction, region.SERVERPARTTYPE_ID.Value, "9500101,9500102"));
            Assert.Equal(2, SERVERPARTTYPEHelper.GetSERVERPARTTYPEDetail(_transaction, region.SERVERPARTTYPE_ID.Value).RTServerpartList.Count);
            Assert.Equal(region.SERVERPARTTYPE_ID, Convert.ToInt32(regionOf(9500101)));

            // The id list replaces the links: relinking only 9500102 drops 9500101 and clears its
            // SPREGIONTYPE_ID, which is checked as null or DBNull.
            Assert.True(SERVERPARTTYPEHelper.ModifyRTServerpartType(_transaction, region.SERVERPARTTYPE_ID.Value, "9500102"));
            var links = SERVERPARTTYPEHelper.GetSERVERPARTTYPEDetail(_transaction, region.SERVERPARTTYPE_ID.Value).RTServerpartList;
            Assert.Equal(9500102, Assert.Single(links).SERVERPART_ID);
            Assert.True(regionOf(9500101) == null || regionOf(9500101) is DBNull);
            Assert.Equal(region.SERVERPARTTYPE_ID, Convert.ToInt32(regionOf(9500102)));
            // A type id with no stored row makes the call return false.
            Assert.False(SERVERPARTTYPEHelper.ModifyRTServerpartType(_transaction, 999999991, "1"));
        }
    }
}
