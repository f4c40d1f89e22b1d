// MODULETYPEHelper: an app's menu types, each with its top modules in index order, filtered by state.
using System;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class MODULETYPEHelperTests
    {
        private readonly Transaction _transaction;

        public MODULETYPEHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// Saves an active menu type for the app, then reads it back by app GUID and name to get
        /// the generated MODULETYPE_ID.
        /// </summary>
        private MODULETYPEModel AddType(string app, string name, int index)
        {
            Assert.True(MODULETYPEHelper.SynchroMODULETYPE(_transaction, new MODULETYPEModel { APPGUID = app, MODULETYPE_NAME = name, MODULETYPE_INDEX = index, MODULETYPE_STATE = 1 }));
            int total = 0;
            return Assert.Single(MODULETYPEHelper.GetMODULETYPEList(_transaction, ref total, new SearchModel<MODULETYPEModel>
            {
                SearchParameter = new MODULETYPEModel { APPGUID = app, MODULETYPE_NAME = name }, PageIndex = 1, PageSize = 10
            }));
        }

        [Fact]
        public void TypesCarryTheirTopModulesAndDeletedTypesAreLeftOut()
        {
            // A fresh app GUID keeps the lookups below to the two types made here.
            string app = Guid.NewGuid().ToString();
            // Types are saved with index 2 before index 1, and their modules b before a, so any
            // order seen must come from the index values.
            var second = AddType(app, "second", 2);
            var first = AddType(app, "first", 1);
            foreach (var module in new[] { ("b", 2), ("a", 1) })
                Assert.True(MODULEHelper.SynchroMODULE(_transaction, new MODULEModel { MODULETYPE_ID = first.MODULETYPE_ID, MODULE_NAME = module.Item1, MODULE_INDEX = module.Item2, MODULE_GUID = Guid.NewGuid().ToString(), MODULE_STATE = 1 }));

            // Types come back by MODULETYPE_INDEX, the first carrying its modules by MODULE_INDEX;
            // a type with no modules has a null ModuleList, not an empty one.
            var tree = MODULETYPEHelper.GetModuleTypeList(_transaction, app, "1", "1", null, true);
            Assert.Equal(new[] { "first", "second" }, tree.Select(t => t.node.MODULETYPE_NAME));
            Assert.Equal(new[] { "a", "b" }, tree[0].node.ModuleList.Select(m => m.node.MODULE_NAME));
            Assert.Null(tree[1].node.ModuleList);

            // Deleting sets MODULETYPE_STATE to 0 rather than removing the row, and the deleted
            // type drops out of the tree.
            Assert.True(MODULETYPEHelper.DeleteMODULETYPE(_transaction, second.MODULETYPE_ID));
            Assert.Single(MODULETYPEHelper.GetModuleTypeList(_transaction, app, "1", "1", null, true));
            Assert.Equal((short)0, MODULETYPEHelper.GetMODULETYPEDetail(_transaction, second.MODULETYPE_ID.Value).MODULETYPE_STATE);
            // A save with an ID that matches no row returns false.
            Assert.False(MODULETYPEHelper.SynchroMODULETYPE(_transaction, new MODULETYPEModel { MODULETYPE_ID = -9133001 }));
        }
    }
}
