/*
 * Runs seller 9252's goods auto-types through save, list by parent, tree, lookup by codes, update
 * and delete. Saving a root with no parent leaves GOODSAUTOTYPE_PID at -1, and saving fills the
 * model's id, so the child can point at it. A later save with an id updates the row. After
 * deletion, the detail lookup returns a model whose id is null rather than returning null.
 */
using System.Linq;
using AlsaRen.Common.GeneralMethod.Seller;
using AlsaRen.Common.Model;
using AlsaRen.Common.Model.Seller;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class GOODSAUTOTYPEHelperTests
    {
        private readonly Transaction _transaction;

        public GOODSAUTOTYPEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void TypesAreSavedListedByParentNestedAndSoftDeleted()
        {
            var root = new GOODSAUTOTYPEModel { GOODSAUTOTYPE_CODE = "GA9252A", GOODSAUTOTYPE_NAME = "fruit", SELLER_ID = 9252 };
            Assert.True(GOODSAUTOTYPEHelper.SynchroGOODSAUTOTYPE(_transaction, root));
            Assert.Equal(-1, root.GOODSAUTOTYPE_PID);
            var child = new GOODSAUTOTYPEModel { GOODSAUTOTYPE_CODE = "GA9252B", GOODSAUTOTYPE_NAME = "apple", GOODSAUTOTYPE_PID = root.GOODSAUTOTYPE_ID, SELLER_ID = 9252 };
            Assert.True(GOODSAUTOTYPEHelper.SynchroGOODSAUTOTYPE(_transaction, child));

            int total = 0;
            var found = GOODSAUTOTYPEHelper.GetGOODSAUTOTYPEList(_transaction, ref total, new SearchModel<GOODSAUTOTYPEModel>
            {
                SearchParameter = new GOODSAUTOTYPEModel { GOODSAUTOTYPE_PID = root.GOODSAUTOTYPE_ID }, PageIndex = 1, PageSize = 10
            });
            // Listing by parent id returns the child only, not the root itself.
            Assert.Equal("apple", Assert.Single(found).GOODSAUTOTYPE_NAME);

            // The nested list starts at the given id: one root node holding its one child.
            var tree = Assert.Single(GOODSAUTOTYPEHelper.GetGoodsAutoTypeNestList(_transaction, root.GOODSAUTOTYPE_ID));
            Assert.Equal("fruit", tree.node.GOODSAUTOTYPE_NAME);
            Assert.Equal(child.GOODSAUTOTYPE_ID, Assert.Single(tree.children).node.GOODSAUTOTYPE_ID);
            // Codes are passed as one comma-separated string, and both rows come back.
            Assert.Equal(new[] { "GA9252A", "GA9252B" }, GOODSAUTOTYPEHelper.GetGoodsAutoTypeDetailList(_transaction, "GA9252A,GA9252B")
                .Select(t => t.GOODSAUTOTYPE_CODE).OrderBy(c => c));

            child.GOODSAUTOTYPE_NAME = "pear";
            Assert.True(GOODSAUTOTYPEHelper.SynchroGOODSAUTOTYPE(_transaction, child));
            Assert.Equal("pear", GOODSAUTOTYPEHelper.GetGoodsAutoTypeDetail(_transaction, child.GOODSAUTOTYPE_ID.Value).GOODSAUTOTYPE_NAME);
            // Saving with an id that matches no row returns false instead of inserting.
            Assert.False(GOODSAUTOTYPEHelper.SynchroGOODSAUTOTYPE(_transaction, new GOODSAUTOTYPEModel { GOODSAUTOTYPE_ID = 999999952 }));

            Assert.True(GOODSAUTOTYPEHelper.DeleteGOODSAUTOTYPE(_transaction, child.GOODSAUTOTYPE_ID));
            Assert.Null(GOODSAUTOTYPEHelper.GetGoodsAutoTypeDetail(_transaction, child.GOODSAUTOTYPE_ID.Value).GOODSAUTOTYPE_ID);
            // Deleting with a null id returns false.
            Assert.False(GOODSAUTOTYPEHelper.DeleteGOODSAUTOTYPE(_transaction, null));
        }
    }
}
