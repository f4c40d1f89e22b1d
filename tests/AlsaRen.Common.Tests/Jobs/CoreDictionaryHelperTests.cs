// CoreDictionaryHelper: a field explanation of a type and its enum values, each value unique per
// field, listed by several values in index order, and not deleted while it has children.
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
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_DICTIONARY.T_EXPLAINTYPE (EXPLAINTYPE_ID, EXPLAINTYPE_NAME, EXPLAINTYPE_PID) VALUES (9545001, 'type 45', -1)");
            Assert.True(CoreDictionaryHelper.SynchroFieldExplain(_transaction, null, 9545001, "field 9545", "FIELD_9545", "1", 1, null));
            int explainId = CoreDictionaryHelper.GetFieldExplainList(_transaction, null, 9545001, null).Single().FieldExplain_ID.Value;

            Assert.True(CoreDictionaryHelper.SynchroFieldEnum(_transaction, null, explainId, "parent", "10", null, 3, 1, -1, null));
            Assert.True(CoreDictionaryHelper.SynchroFieldEnum(_transaction, null, explainId, "second", "20", null, 2, 1, -1, null));
            Assert.False(CoreDictionaryHelper.SynchroFieldEnum(_transaction, null, explainId, "again", "20", null, 1, 1, -1, null));
            var values = CoreDictionaryHelper.GetFieldEnumList(_transaction, null, explainId, "", "10, '20'");
            Assert.Equal(new[] { "second", "parent" }, values.Select(v => v.FieldEnum_Name));
            Assert.Null(CoreDictionaryHelper.GetFieldEnumList(_transaction, null, explainId, "", "30"));

            int parentId = values[1].FieldEnum_ID.Value;
            Assert.True(CoreDictionaryHelper.SynchroFieldEnum(_transaction, null, explainId, "child", "11", null, 1, 1, parentId, null));
            Assert.False(CoreDictionaryHelper.DeleteFieldEnum(_transaction, parentId));
            Assert.True(CoreDictionaryHelper.SynchroFieldEnum(_transaction, parentId, explainId, "renamed", "10", null, 3, 1, -1, null));
            Assert.Equal("renamed", CoreDictionaryHelper.GetFieldEnum(_transaction, parentId).FieldEnum_Name);
            Assert.True(CoreDictionaryHelper.DeleteFieldEnum(_transaction, values[0].FieldEnum_ID));
            Assert.Equal(2, CoreDictionaryHelper.GetFieldEnumList(_transaction, null, explainId).Count);
        }
    }
}
