/*
 * Checks the custom-type helper for businessman 9000092. Types with CUSTOMTYPE_TYPE 3 are saved,
 * nested into a tree ordered by index, soft-deleted, and offered as a drop-down tree with or
 * without disabled entries.
 */
using System;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class CUSTOMTYPEHelperTests
    {
        private const int BusinessMan = 9000092;
        private readonly Transaction _transaction;

        public CUSTOMTYPEHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// Saves a type, then finds it by exact name with QueryType 1 to get its id, so each name
        /// must be unique for the businessman.
        /// </summary>
        private int Add(string name, int pid, int index)
        {
            Assert.True(CUSTOMTYPEHelper.SynchroCUSTOMTYPE(_transaction, new CUSTOMTYPEModel
            {
                CUSTOMTYPE_NAME = name, CUSTOMTYPE_PID = pid, CUSTOMTYPE_INDEX = index, CUSTOMTYPE_TYPE = 3, BUSINESSMAN_ID = BusinessMan, CUSTOMTYPE_STATE = 1
            }));
            int total = 0;
            var found = CUSTOMTYPEHelper.GetCUSTOMTYPEList(_transaction, ref total, new SearchModel<CUSTOMTYPEModel>
            {
                SearchParameter = new CUSTOMTYPEModel { CUSTOMTYPE_NAME = name, BUSINESSMAN_ID = BusinessMan }, QueryType = 1, PageIndex = 1, PageSize = 10
            });
            return Assert.Single(found).CUSTOMTYPE_ID.Value;
        }

        [Fact]
        public void TypesAreWrittenAndNestedUnderTheirParent()
        {
            int root = Add("root", -1, 1);
            int second = Add("second", root, 2);
            // first is added after second but has index 1, so it comes first among root's
            // children.
            int first = Add("first", root, 1);
            int grandChild = Add("grand", first, 1);

            var tree = CUSTOMTYPEHelper.GetNestingCustomTypeLsit(_transaction, 3, BusinessMan, null, -1, true);
            var node = Assert.Single(tree);
            Assert.Equal(root, node.node.CUSTOMTYPE_ID);
            Assert.Equal(new[] { first, second }, node.children.Select(c => c.node.CUSTOMTYPE_ID.Value));
            Assert.Equal(grandChild, Assert.Single(node.children[0].children).node.CUSTOMTYPE_ID);

            // Delete sets CUSTOMTYPE_STATE to 0 and keeps the row.
            Assert.True(CUSTOMTYPEHelper.DeleteCUSTOMTYPE(_transaction, first));
            Assert.Equal((short)0, CUSTOMTYPEHelper.GetCUSTOMTYPEDetail(_transaction, first).CUSTOMTYPE_STATE);
            // With true, root shows only second, whose pid is root; first and its grandchild are
            // gone. With false they stay: (1 + 1) for first and grand plus (1 + 0) for second
            // gives 3.
            var ddl = CUSTOMTYPEHelper.BindingCustomTypeDDL(_transaction, 3, BusinessMan, null, -1, true);
            var child = Assert.Single(Assert.Single(ddl).children);
            Assert.Equal("second", child.node.label);
            Assert.Equal(root, child.node.pid);
            Assert.Equal(3, CUSTOMTYPEHelper.BindingCustomTypeDDL(_transaction, 3, BusinessMan, null, -1, false)[0].children.Sum(c => 1 + c.children.Count));
        }
    }
}
