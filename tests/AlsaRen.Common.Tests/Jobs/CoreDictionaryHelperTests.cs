// CoreDictionaryHelper: a field explanation of a type and its enum values, each value unique per
// field, listed by several values in index order, and not deleted while it has children; types
// nest and stay while they have children or fields; enum trees keep enabled or matching values.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class CoreDictionaryHelperTests
    {
        private readonly Transaction _transaction;

        public CoreDictionaryHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void FieldEnumsAreUniqueListedAndKeptWhileTheyHaveChildren()
        {
            // The explain type is inserted directly, with parent -1.
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_DICTIONARY.T_EXPLAINTYPE (EXPLAINTYPE_ID, EXPLAINTYPE_NAME, EXPLAINTYPE_PID) VALUES (9545001, 'type 45', -1)");
            // A null id makes a Synchro call insert. Given an id, as for "renamed" below, it
            // updates that row.
            Assert.True(CoreDictionaryHelper.SynchroFieldExplain(_transaction, null, 9545001, "field 9545", "FIELD_9545", "1", 1, null));
            int explainId = CoreDictionaryHelper.GetFieldExplainList(_transaction, null, 9545001, null).Single().FieldExplain_ID.Value;

            // "parent" and "second" are top-level values (parent -1) with index 3 and index 2, so
            // the list returns "second" first.
            Assert.True(CoreDictionaryHelper.SynchroFieldEnum(_transaction, null, explainId, "parent", "10", null, 3, 1, -1, null));
            Assert.True(CoreDictionaryHelper.SynchroFieldEnum(_transaction, null, explainId, "second", "20", null, 2, 1, -1, null));
            // Value "20" already belongs to this field, so a third value using it is refused.
            Assert.False(CoreDictionaryHelper.SynchroFieldEnum(_transaction, null, explainId, "again", "20", null, 1, 1, -1, null));
            // The filter "10, '20'" matches both values despite the space and the quotes around
            // 20. A filter that matches nothing gives null rather than an empty list.
            var values = CoreDictionaryHelper.GetFieldEnumList(_transaction, null, explainId, "", "10, '20'");
            Assert.Equal(new[] { "second", "parent" }, values.Select(v => v.FieldEnum_Name));
            Assert.Null(CoreDictionaryHelper.GetFieldEnumList(_transaction, null, explainId, "", "30"));

            // values[1] is "parent" because of the index order above.
            int parentId = values[1].FieldEnum_ID.Value;
            Assert.True(CoreDictionaryHelper.SynchroFieldEnum(_transaction, null, explainId, "child", "11", null, 1, 1, parentId, null));
            // The delete is refused while "child" sits under the parent.
            Assert.False(CoreDictionaryHelper.DeleteFieldEnum(_transaction, parentId));
            // Updating the parent while it keeps its own value "10" is accepted, so the uniqueness
            // check passes over the row being changed.
            Assert.True(CoreDictionaryHelper.SynchroFieldEnum(_transaction, parentId, explainId, "renamed", "10", null, 3, 1, -1, null));
            Assert.Equal("renamed", CoreDictionaryHelper.GetFieldEnum(_transaction, parentId).FieldEnum_Name);
            // "second" has no children and is deleted. The unfiltered list then holds "renamed"
            // and "child", so nested values are listed too.
            Assert.True(CoreDictionaryHelper.DeleteFieldEnum(_transaction, values[0].FieldEnum_ID));
            Assert.Equal(2, CoreDictionaryHelper.GetFieldEnumList(_transaction, null, explainId).Count);
        }

        [Fact]
        public void TypesNestAndStayWhileUsedAndEnumTreesFilterByStatusAndKey()
        {
            // The root type goes under parent 9595000, which then serves as the start of the
            // nested type tree.
            Assert.True(CoreDictionaryHelper.SynchroExeplanType(_transaction, null, "root 95", 9595000, 1, null));
            int rootId = CoreDictionaryHelper.GetExplainTypeList(_transaction, null, "root 95", 9595000).Single().ExplainType_ID.Value;
            Assert.True(CoreDictionaryHelper.SynchroExeplanType(_transaction, null, "child 95", rootId, 1, null));
            // The tree from 9595000 has the root as its one node and the child type as that node's
            // one child.
            var tree = Assert.Single(CoreDictionaryHelper.GetNestingExplainTypeList(_transaction, 9595000));
            int childId = Assert.Single(tree.children).node.ExplainType_ID.Value;
            Assert.True(CoreDictionaryHelper.SynchroFieldExplain(_transaction, null, childId, "field 95", "FIELD_9595", "1", 1, null));
            int explainId = CoreDictionaryHelper.GetFieldExplain(_transaction, childId).FieldExplain_ID.Value;
            // "a" has index 2 and is enabled (1), and "b" has index 1 and is disabled (0). "a1" is
            // then placed under "a".
            Assert.True(CoreDictionaryHelper.SynchroFieldEnum(_transaction, null, explainId, "a", "1", null, 2, 1, -1, null));
            Assert.True(CoreDictionaryHelper.SynchroFieldEnum(_transaction, null, explainId, "b", "2", null, 1, 0, -1, null));
            int aId = CoreDictionaryHelper.GetFieldEnumList(_transaction, null, explainId, "", "1").Single().FieldEnum_ID.Value;
            Assert.True(CoreDictionaryHelper.SynchroFieldEnum(_transaction, null, explainId, "a1", "11", null, 1, 1, aId, null));

            // With both flags true only enabled values appear, so b is left out. Keys join the
            // level and the value: a at level 1 with value 1 gives "1-1", and a1 at level 2 with
            // value 11 gives "2-11".
            var enabled = Assert.Single(CoreDictionaryHelper.GetNestingFieldEnumTree(_transaction, "FIELD_9595", -1, 0, true, true));
            Assert.Equal("1-1", enabled.node.key);
            Assert.Equal("2-11", Assert.Single(enabled.children).node.key);
            // With both flags false the disabled b is kept, and the keyword "b" narrows the tree
            // to it.
            Assert.Equal("b", Assert.Single(CoreDictionaryHelper.GetNestingFieldEnumTree(_transaction, "FIELD_9595", -1, 0, false, false, "b")).node.label);
            // Starting below a at level 1 with both flags false, the one node's key is "2-"
            // followed by aId, rather than a value as in the enabled tree.
            Assert.Equal("2-" + aId, Assert.Single(CoreDictionaryHelper.GetNestingFieldEnumTree(_transaction, "FIELD_9595", aId, 1, false, false)).node.key);

            // Neither type is deleted, because the root still has the child type and the child
            // still has a field explain. Deleting the explain, while enum values a, b and a1 are
            // still under it, returns true and frees the child type.
            Assert.False(CoreDictionaryHelper.DeleteExplainType(_transaction, rootId));
            Assert.False(CoreDictionaryHelper.DeleteExplainType(_transaction, childId));
            Assert.True(CoreDictionaryHelper.DeleteFieldExplain(_transaction, explainId));
            Assert.True(CoreDictionaryHelper.DeleteExplainType(_transaction, childId));
            // After deletion the lookup by id gives null.
            Assert.Null(CoreDictionaryHelper.GetExplainType(_transaction, childId));
        }
    }
}
