// OwnerUnitHelper: owner units saved under a parent, nested by parent id with a name search, soft-deleted.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class OwnerUnitHelperTests
    {
        /// <summary>
        /// Province code that every unit in the first test is saved and searched under.
        /// </summary>
        private const int Province = 9139;
        private readonly Transaction _transaction;

        public OwnerUnitHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// Saves a live unit, then finds it by province and name to learn the id that the save
        /// assigned. Assert.Single fails if the name matches more than one unit, so each name here
        /// must be unique.
        /// </summary>
        private OWNERUNITModel Add(string name, int? parent, int index)
        {
            Assert.True(OwnerUnitHelper.SynchroOWNERUNIT(_transaction, new OWNERUNITModel { OWNERUNIT_NAME = name, OWNERUNIT_PID = parent, OWNERUNIT_INDEX = index, PROVINCE_CODE = Province, OWNERUNIT_STATE = 1 }));
            int total = 0;
            return Assert.Single(OwnerUnitHelper.GetOWNERUNITList(_transaction, ref total, new SearchModel<OWNERUNITModel>
            {
                SearchParameter = new OWNERUNITModel { PROVINCE_CODE = Province, OWNERUNIT_NAME = name }, PageIndex = 1, PageSize = 10, QueryType = 1
            }));
        }

        [Fact]
        public void UnitsNestUnderTheirParentAndMatchTheSearchKey()
        {
            // A parent id of -1 marks a root. Indexes set the sibling order, so north (index 1)
            // comes before south (index 2) even though south is added first.
            var root = Add("group139", -1, 1);
            var south = Add("south139", root.OWNERUNIT_ID, 2);
            Add("north139", root.OWNERUNIT_ID, 1);
            Add("port139", south.OWNERUNIT_ID, 1);

            // Tree rooted at the given id, limited to the province and to state "1", with no
            // search key.
            var tree = OwnerUnitHelper.GetNestingOWNERUNITList(_transaction, root.OWNERUNIT_ID.ToString(), Province.ToString(), null, "1", null);
            var top = Assert.Single(tree);
            Assert.Equal("group139", top.node.OWNERUNIT_NAME);
            Assert.Equal(new[] { "north139", "south139" }, top.children.Select(c => c.node.OWNERUNIT_NAME));
            // children[1] is south, which holds port as its only child.
            Assert.Equal("port139", Assert.Single(top.children[1].children).node.OWNERUNIT_NAME);

            // With the key port, only the branch leading to port139 is kept: the root, then south.
            // North is pruned.
            var found = OwnerUnitHelper.GetNestingOWNERUNITList(_transaction, root.OWNERUNIT_ID.ToString(), Province.ToString(), null, "1", "port");
            Assert.Equal("south139", Assert.Single(Assert.Single(found).children).node.OWNERUNIT_NAME);

            // The soft delete sets south to state 0, so the state-1 tree then keeps only north
            // under the root, and port disappears with its parent.
            Assert.True(OwnerUnitHelper.DeleteOWNERUNIT(_transaction, south.OWNERUNIT_ID));
            Assert.Equal((short)0, OwnerUnitHelper.GetOWNERUNITDetail(_transaction, south.OWNERUNIT_ID.Value).OWNERUNIT_STATE);
            Assert.Single(Assert.Single(OwnerUnitHelper.GetNestingOWNERUNITList(_transaction, root.OWNERUNIT_ID.ToString(), Province.ToString(), null, "1", null)).children);
            // Saving with an unknown id reports false.
            Assert.False(OwnerUnitHelper.SynchroOWNERUNIT(_transaction, new OWNERUNITModel { OWNERUNIT_ID = -9139001 }));
        }

        // Tree nodes for pickers: the state filter and name search prune branches, and a province
        // keeps a unit only when it or a descendant belongs to it.
        [Fact]
        public void PickerTreesPruneByStateSearchAndProvince()
        {
            // Fixed-id seed rows: top501 is in 9139, and under it are kid502 (9138, live) and
            // kid503 (9140, state 0). grand504 is in 9139 and sits under kid502.
            _transaction.ExecuteNonQuery(@"INSERT INTO COOP_MERCHANT.T_OWNERUNIT (OWNERUNIT_ID, OWNERUNIT_PID, OWNERUNIT_NAME, OWNERUNIT_NATURE, OWNERUNIT_STATE, OWNERUNIT_INDEX, PROVINCE_CODE, PROVINCE_BUSINESSCODE) VALUES
                (9139501, -1, 'top501', 1000, 1, 1, 9139, 9139), (9139502, 9139501, 'kid502', 2000, 1, 2, 9138, 9138),
                (9139503, 9139501, 'kid503', 2000, 0, 1, 9140, 9140), (9139504, 9139502, 'grand504', 2000, 1, 1, 9139, 9139)");
            // Searching for grand in state 1 across three provinces drops kid503, leaving top501,
            // then kid502, then grand504. Picker nodes expose key and label rather than the unit
            // fields.
            var tree = Assert.Single(OwnerUnitHelper.GetNestingOWNERUNITTree(_transaction, "9139501", "9138,9139,9140", null, "1", "grand"));
            Assert.Equal("1-9139501", tree.node.key);
            Assert.Equal("grand504", Assert.Single(Assert.Single(tree.children).children).node.label);

            // Units below 9139501 for province 9139. kid502 is in 9138 but stays because its child
            // grand504 is in 9139. kid503 is neither live nor in 9139, so it is dropped.
            var units = OwnerUnitHelper.BindingOwnerUnitTree(_transaction, null, 9139501, 1, 9139);
            Assert.Equal(9139502, Assert.Single(units).node.value);
            Assert.Equal(9139504, Assert.Single(units[0].children).node.value);
            // The drop-down for province 9139 returns one entry, with value 9139.
            Assert.Equal(9139, Assert.Single(OwnerUnitHelper.BindingOwnerUnitDDL(_transaction, 9139)).value);
        }
    }
}
