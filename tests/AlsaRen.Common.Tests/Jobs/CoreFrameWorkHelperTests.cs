/*
 * Module types and modules are written, found and removed. A type is found by its unique name, and
 * a module is written under it and found by a keyword. The module is then renamed by id, keeping
 * its generated guid, and deleted. Types nest under a parent in index order, and a parent that has
 * children is not deleted. Every name carries a guid tag so lookups by name match only this run's
 * rows.
 */
using System;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class CoreFrameWorkHelperTests
    {
        private readonly Transaction _transaction;

        public CoreFrameWorkHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// Single throws unless exactly one type has this name, which the guid tag in every name
        /// provides.
        /// </summary>
        private int TypeId(string name)
        {
            return CoreFrameWorkHelper.GetModuleTypeList(_transaction, null, name, null).Single().ModuleType_ID.Value;
        }

        [Fact]
        public void ModulesAreWrittenUnderTheirTypeAndFound()
        {
            string tag = Guid.NewGuid().ToString("N");
            // The last argument is the parent type id, as the nesting test shows.
            Assert.True(CoreFrameWorkHelper.SynchroModuleType(_transaction, null, "type-" + tag, 1, null, -9000096));
            int type = TypeId("type-" + tag);
            // The name contains an apostrophe, and the keyword search below on "O'" plus the tag
            // still finds the module.
            Assert.True(CoreFrameWorkHelper.SynchroFrameWorkModule(_transaction, null, type, "mod-O'" + tag, "/m", null, null, null, 3, 1, null, 2, "view"));

            // The list brings in the type name, the guid made on insert and Module_Type 2, which
            // comes from the second-to-last argument.
            var module = Assert.Single(CoreFrameWorkHelper.GetBaseModuleList(_transaction, type, null, "O'" + tag));
            Assert.Equal("type-" + tag, module.ModuleType_Name);
            Assert.False(string.IsNullOrEmpty(module.Module_Guid));
            Assert.Equal(2, module.Module_Type);

            // Passing the module's id updates it: the name changes and Module_Guid stays as first
            // generated.
            Assert.True(CoreFrameWorkHelper.SynchroFrameWorkModule(_transaction, module.Module_ID, type, "renamed-" + tag, "/m", null, null, null, 3, 1, null, 1, "view"));
            var renamed = CoreFrameWorkHelper.GetBaseModuleList(_transaction, null, module.Module_ID, null).Single();
            Assert.Equal("renamed-" + tag, renamed.Module_Name);
            Assert.Equal(module.Module_Guid, renamed.Module_Guid);
            Assert.True(CoreFrameWorkHelper.DeleteFrameWorkModule(_transaction, module.Module_ID));
            // After deletion the lookup by id gives an empty list, whereas a type lookup with no
            // match gives null.
            Assert.Empty(CoreFrameWorkHelper.GetBaseModuleList(_transaction, null, module.Module_ID, null));
        }

        [Fact]
        public void TypeTreeNestsChildrenAndAParentWithChildrenIsNotDeleted()
        {
            string tag = Guid.NewGuid().ToString("N");
            Assert.True(CoreFrameWorkHelper.SynchroModuleType(_transaction, null, "root-" + tag, 1, null, -9000196));
            int root = TypeId("root-" + tag);
            // b is given index 2 and a index 1, so the tree lists a before b even though b was
            // written first.
            Assert.True(CoreFrameWorkHelper.SynchroModuleType(_transaction, null, "b-" + tag, 2, null, root));
            Assert.True(CoreFrameWorkHelper.SynchroModuleType(_transaction, null, "a-" + tag, 1, null, root));
            Assert.Null(CoreFrameWorkHelper.GetModuleTypeList(_transaction, null, "none-" + tag, null));

            var tree = CoreFrameWorkHelper.GetNestingModuleTypeModelLsit(_transaction, -9000196);
            var node = Assert.Single(tree);
            Assert.Equal(new[] { "a-" + tag, "b-" + tag }, node.children.Select(c => c.node.ModuleType_Name));

            // The root still has children and is kept, while the childless a is deleted.
            Assert.False(CoreFrameWorkHelper.DeleteModuleType(_transaction, root));
            Assert.True(CoreFrameWorkHelper.DeleteModuleType(_transaction, TypeId("a-" + tag)));
            Assert.Null(CoreFrameWorkHelper.GetModuleTypeList(_transaction, null, "a-" + tag, null));
        }
    }
}
