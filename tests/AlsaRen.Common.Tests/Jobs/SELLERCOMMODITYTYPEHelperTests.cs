/*
 * Builds goods types for seller 9227 under auto type 1000 through the Synchro call. It reads them
 * back as a nested tree, as the goods type tree and as a paged list, checking that a deleted type
 * leaves both trees and that a rename shows up. A second test inserts a warehouse, two levels of
 * commodity types and one raw material straight into the tables, then asks which parent types the
 * warehouse's materials fall under. All writes go through the fixture's Transaction.
 */
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SELLERCOMMODITYTYPEHelperTests
    {
        private readonly Transaction _transaction;

        public SELLERCOMMODITYTYPEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// Saves an active type with the test's seller and auto type, asserts that the save
        /// succeeded and returns the model with its generated id.
        /// </summary>
        private SELLERCOMMODITYTYPEModel Save(string name, int pid, int index)
        {
            var type = new SELLERCOMMODITYTYPEModel { TYPE_NAME = name, TYPE_PID = pid, TYPE_INDEX = index, TYPE_STATE = 1, SELLER_ID = 9227, AUTOTYPE_TYPEID = 1000 };
            Assert.True(SELLERCOMMODITYTYPEHelper.SynchroSELLERCOMMODITYTYPE(_transaction, type));
            return type;
        }

        [Fact]
        public void SellerTypesNestByParentAndADeletedTypeLeavesTheActiveTree()
        {
            // food is the root (parent -1), and fruit and meat hang under it with indexes 2 and 1.
            var food = Save("food", -1, 1);
            var fruit = Save("fruit", food.SELLERCOMMODITYTYPE_ID.Value, 2);
            var meat = Save("meat", food.SELLERCOMMODITYTYPE_ID.Value, 1);

            var root = Assert.Single(SELLERCOMMODITYTYPEHelper.GetNestingSELLERCOMMODITYTYPEList(_transaction, 9227, 1000, "-1", "1", null));
            // meat, index 1, comes before fruit, index 2, even though it was saved after it.
            Assert.Equal(new[] { "meat", "fruit" }, root.children.Select(c => c.node.TYPE_NAME));
            var goodsTypes = Assert.Single(SELLERCOMMODITYTYPEHelper.GetAllGoodsTypeList(_transaction, 1, 340000, 9227));
            Assert.Equal(2, goodsTypes.children.Count);

            // After meat is deleted, only fruit stays under food in both trees.
            Assert.True(SELLERCOMMODITYTYPEHelper.DeleteSELLERCOMMODITYTYPE(_transaction, meat.SELLERCOMMODITYTYPE_ID));
            Assert.Equal("fruit", Assert.Single(SELLERCOMMODITYTYPEHelper.GetNestingSELLERCOMMODITYTYPEList(_transaction, 9227, 1000, food.SELLERCOMMODITYTYPE_ID.ToString(), "1", null)[0].children).node.TYPE_NAME);
            Assert.Equal("fruit", Assert.Single(Assert.Single(SELLERCOMMODITYTYPEHelper.GetAllGoodsTypeList(_transaction, 1, 340000, 9227)).children).node.GoodsTypeName);

            fruit.TYPE_NAME = "fresh fruit";
            Assert.True(SELLERCOMMODITYTYPEHelper.SynchroSELLERCOMMODITYTYPE(_transaction, fruit));
            int total = 0;
            // The renamed fruit is found through its id in the ids list, and the trailing ',x'
            // doesn't stop the query.
            Assert.Equal("fresh fruit", Assert.Single(SELLERCOMMODITYTYPEHelper.GetSELLERCOMMODITYTYPEList(_transaction, ref total, new SearchModel<SELLERCOMMODITYTYPEModel>
            {
                SearchParameter = new SELLERCOMMODITYTYPEModel { SELLERCOMMODITYTYPE_IDS = fruit.SELLERCOMMODITYTYPE_ID + ",x" }, PageIndex = 1, PageSize = 10
            })).TYPE_NAME);
            // An id with no row makes the save return false.
            Assert.False(SELLERCOMMODITYTYPEHelper.SynchroSELLERCOMMODITYTYPE(_transaction, new SELLERCOMMODITYTYPEModel { SELLERCOMMODITYTYPE_ID = 999999927 }));
        }

        [Fact]
        public void DeliveryWarehouseListsTheParentTypesOfItsAreaMaterialsWithTheirIcons()
        {
            // The warehouse links to service area 9227101, where cabbage is an active raw material
            // of type greens, which sits under farm (code 51). idle has no materials.
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_WAREHOUSE (WAREHOUSE_ID, WAREHOUSE_NAME, SERVERPART_ID) VALUES (9227101, 'wh227', '9227101')");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_COMMODITYTYPE (COMMODITYTYPE_ID, COMMODITYTYPE_NAME, COMMODITYTYPE_PID, COMMODITYTYPE_CODE) VALUES (9227101, 'farm', -1, 51), (9227102, 'greens', 9227101, 5101), (9227103, 'idle', -1, 52)");
            _transaction.ExecuteNonQuery("INSERT INTO SENDREC_STORAGE.T_RAWMATERIAL (RAWMATERIAL_ID, RAWMATERIAL_NAME, RAWMATERIAL_TYPEID, RAWMATERIAL_STATE, DELIVER_TYPE, SERVERPART_ID) VALUES (9227101, 'cabbage', 9227102, 1, 2000, 9227101)");

            var type = Assert.Single(SELLERCOMMODITYTYPEHelper.GetGoodsTypeList(_transaction, 9227101, 2));
            Assert.Equal("farm", type.TYPE_NAME);
            // The icon path ends in the type code 51 with .png.
            Assert.EndsWith("/51.png", type.SELLERCOMMODITYTYPE_ICO);
            // An unknown warehouse gives an empty list.
            Assert.Empty(SELLERCOMMODITYTYPEHelper.GetGoodsTypeList(_transaction, 9227109, 2));
        }
    }
}
