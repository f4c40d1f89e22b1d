// AUTOTYPEHelper: types saved into a tree, shown as nested lists and trees pruned to the
// branches whose name matches the search, from the roots or from one parent, and disabled.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// xUnit runs the classes of the "Database" collection one at a time, and each test here writes
    /// through the Transaction taken from the injected DatabaseFixture.
    /// </summary>
    [Collection("Database")]
    public class AUTOTYPEHelperTests
    {
        private readonly Transaction _transaction;

        public AUTOTYPEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// Saves an active type under type group 9524, which every tree query below filters on, and
        /// asserts the save worked; callers read AUTOTYPE_ID from the returned model, so the save
        /// must fill the id on insert.
        /// </summary>
        private AUTOTYPEModel Save(string name, int? pid, int index)
        {
            var model = new AUTOTYPEModel { AUTOTYPE_NAME = name, AUTOTYPE_PID = pid, AUTOTYPE_INDEX = index, AUTOTYPE_TYPEID = 9524, AUTOTYPE_VALID = 1 };
            Assert.True(AUTOTYPEHelper.SynchroAUTOTYPE(_transaction, model));
            return model;
        }

        [Fact]
        public void TypesFormATreePrunedBySearch()
        {
            // The tree is root (parent -1) over food (index 2) and drink (index 1), with tea under
            // drink.
            var root = Save("root", -1, 1);
            var food = Save("food", root.AUTOTYPE_ID, 2);
            var drink = Save("drink", root.AUTOTYPE_ID, 1);
            var tea = Save("tea", drink.AUTOTYPE_ID, 1);

            // An empty search from parent -1 returns the single root with its children in
            // AUTOTYPE_INDEX order, so drink comes before food although food was saved first; a
            // leaf such as food has null children, not an empty list.
            var all = Assert.Single(AUTOTYPEHelper.GetNestingAUTOTYPEList(_transaction, 9524, -1, null, ""));
            Assert.Equal(new[] { "drink", "food" }, all.children.Select(c => c.node.AUTOTYPE_NAME));
            Assert.Null(all.children[1].children);

            var found = Assert.Single(AUTOTYPEHelper.GetNestingAUTOTYPEList(_transaction, 9524, -1, null, "tea"));
            Assert.Equal("tea", Assert.Single(Assert.Single(found.children).children).node.AUTOTYPE_NAME);
            // Starting from drink's id, the tree form returns drink itself as the top node, with
            // its name in label and its id in value; from food the search for "tea" finds nothing.
            var fromDrink = Assert.Single(AUTOTYPEHelper.GetNestingAUTOTYPETree(_transaction, 9524, drink.AUTOTYPE_ID.Value, null, ""));
            Assert.Equal("drink", fromDrink.node.label);
            Assert.Equal(tea.AUTOTYPE_ID, Assert.Single(fromDrink.children).node.value);
            Assert.Empty(AUTOTYPEHelper.GetNestingAUTOTYPEList(_transaction, 9524, food.AUTOTYPE_ID.Value, null, "tea"));

            food.AUTOTYPE_NAME = "snacks";
            Assert.True(AUTOTYPEHelper.SynchroAUTOTYPE(_transaction, food));
            Assert.Equal("snacks", AUTOTYPEHelper.GetAUTOTYPEDetail(_transaction, food.AUTOTYPE_ID.Value).AUTOTYPE_NAME);
            // Deleting only sets AUTOTYPE_VALID to 0, so the detail still loads afterwards.
            Assert.True(AUTOTYPEHelper.DeleteAUTOTYPE(_transaction, food.AUTOTYPE_ID));
            Assert.Equal((short)0, AUTOTYPEHelper.GetAUTOTYPEDetail(_transaction, food.AUTOTYPE_ID.Value).AUTOTYPE_VALID);
        }

        /// <summary>
        /// Two names contain "w'" and one does not; a total of 2 with a page of one shows the
        /// keyword is applied before paging, the key may name NO_COLUMN next to AUTOTYPE_NAME, and
        /// the quote in the value is taken as text.
        /// </summary>
        [Fact]
        public void ListFiltersByKeywordBeforePaging()
        {
            foreach (var (name, index) in new[] { ("kw'b", 2), ("kw'a", 1), ("plain", 3) })
                Assert.True(AUTOTYPEHelper.SynchroAUTOTYPE(_transaction, new AUTOTYPEModel { AUTOTYPE_NAME = name, AUTOTYPE_PID = -1, AUTOTYPE_INDEX = index, AUTOTYPE_TYPEID = 9525 }));
            int total = 0;
            var page = AUTOTYPEHelper.GetAUTOTYPEList(_transaction, ref total, new SearchModel<AUTOTYPEModel>
            {
                SearchParameter = new AUTOTYPEModel { AUTOTYPE_TYPEID = 9525 }, keyWord = new KeyWord { Key = "NO_COLUMN,AUTOTYPE_NAME", Value = "w'" },
                SortStr = "AUTOTYPE_INDEX", PageIndex = 1, PageSize = 1
            });
            Assert.Equal(2, total);
            // Sorted by AUTOTYPE_INDEX, page 1 of size 1 holds "kw'a" (index 1), not "kw'b" (index
            // 2).
            Assert.Equal("kw'a", Assert.Single(page).AUTOTYPE_NAME);
        }
    }
}
