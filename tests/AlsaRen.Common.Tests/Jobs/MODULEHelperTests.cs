/*
 * Builds a small module tree for one staff member with MODULEHelper and checks its nesting and
 * order, then looks up, deletes and saves modules. The tree is built from a DataTable read
 * directly from T_MODULE for that staff member. That table is handed to BindChildModule together
 * with the root parent GUID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class MODULEHelperTests
    {
        private const int Staff = 9000132;
        private readonly Transaction _transaction;

        public MODULEHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// Saves an active module for Staff under the given parent GUID and returns the new
        /// module's GUID, the key its children point at.
        /// </summary>
        private string Add(string name, string parent, int index)
        {
            string guid = Guid.NewGuid().ToString();
            Assert.True(MODULEHelper.SynchroMODULE(_transaction, new MODULEModel { MODULE_NAME = name, MODULE_GUID = guid, MODULE_PGUID = parent, MODULE_INDEX = index, MODULE_STATE = 1, STAFF_ID = Staff }));
            return guid;
        }

        [Fact]
        public void ModulesNestUnderTheirParentGuidInIndexOrder()
        {
            // No row is saved for the root GUID; it serves only as the parent of the top module.
            string root = Guid.NewGuid().ToString();
            string menu = Add("menu", root, 1);
            // Children are saved out of index order, so the ordering seen in the tree has to come
            // from MODULE_INDEX.
            Add("second", menu, 2);
            Add("first", menu, 1);

            DataTable modules = _transaction.ExecuteDataTable("SELECT * FROM MOBILESERVICE_PLATFORM.T_MODULE WHERE STAFF_ID = " + Staff);
            var tree = new List<NestingModel<MODULEModel>>();
            MODULEHelper.BindChildModule(_transaction, root, modules, null, tree);
            var node = Assert.Single(tree);
            Assert.Equal("menu", node.node.MODULE_NAME);
            Assert.Equal(new[] { "first", "second" }, node.children.Select(c => c.node.MODULE_NAME));

            var shown = new List<NestingModel<MODULEModel>>();
            // With the extra false argument the same rows yield no nodes.
            MODULEHelper.BindChildModule(_transaction, root, modules, null, shown, false);
            Assert.Empty(shown);

            int total = 0;
            MODULEModel first = Assert.Single(MODULEHelper.GetMODULEList(_transaction, ref total, new SearchModel<MODULEModel>
            {
                SearchParameter = new MODULEModel { STAFF_ID = Staff, MODULE_PGUID = menu, MODULE_NAME = "first" }, PageIndex = 1, PageSize = 10
            }));
            // Deletion keeps the row and sets MODULE_STATE to 0; a save with an ID that matches no
            // row returns false.
            Assert.True(MODULEHelper.DeleteMODULE(_transaction, first.MODULE_ID));
            Assert.Equal((short)0, MODULEHelper.GetMODULEDetail(_transaction, first.MODULE_ID.Value).MODULE_STATE);
            Assert.False(MODULEHelper.SynchroMODULE(_transaction, new MODULEModel { MODULE_ID = -9000132 }));
        }
    }
}
