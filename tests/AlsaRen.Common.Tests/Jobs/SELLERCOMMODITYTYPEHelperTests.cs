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

        private SELLERCOMMODITYTYPEModel Save(string name, int pid, int index)
        {
            var type = new SELLERCOMMODITYTYPEModel { TYPE_NAME = name, TYPE_PID = pid, TYPE_INDEX = index, TYPE_STATE = 1, SELLER_ID = 9227, AUTOTYPE_TYPEID = 1000 };
            Assert.True(SELLERCOMMODITYTYPEHelper.SynchroSELLERCOMMODITYTYPE(_transaction, type));
            return type;
        }

        [Fact]
        public void SellerTypesNestByParentAndADeletedTypeLeavesTheActiveTree()
        {
            var food = Save("food", -1, 1);
            var fruit = Save("fruit", food.SELLERCOMMODITYTYPE_ID.Value, 2);
            var meat = Save("meat", food.SELLERCOMMODITYTYPE_ID.Value, 1);

            var root = Assert.Single(SELLERCOMMODITYTYPEHelper.GetNestingSELLERCOMMODITYTYPEList(_transaction, 9227, 1000, "-1", "1", null));
            Assert.Equal(new[] { "meat", "fruit" }, root.children.Select(c => c.node.TYPE_NAME));
            var goodsTypes = Assert.Single(SELLERCOMMODITYTYPEHelper.GetAllGoodsTypeList(_transaction, 1, 340000, 9227));
            Assert.Equal(2, goodsTypes.children.Count);

            Assert.True(SELLERCOMMODITYTYPEHelper.DeleteSELLERCOMMODITYTYPE(_transaction, meat.SELLERCOMMODITYTYPE_ID));
            Assert.Equal("fruit", Assert.Single(SELLERCOMMODITYTYPEHelper.GetNestingSELLERCOMMODITYTYPEList(_transaction, 9227, 1000, food.SELLERCOMMODITYTYPE_ID.ToString(), "1", null)[0].children).node.TYPE_NAME);
            Assert.Equal("fruit", Assert.Single(Assert.Single(SELLERCOMMODITYTYPEHelper.GetAllGoodsTypeList(_transaction, 1, 340000, 9227)).children).node.GoodsTypeName);

            fruit.TYPE_NAME = "fresh fruit";
            Assert.True(SELLERCOMMODITYTYPEHelper.SynchroSELLERCOMMODITYTYPE(_transaction, fruit));
            int total = 0;
            Assert.Equal("fresh fruit", Assert.Single(SELLERCOMMODITYTYPEHelper.GetSELLERCOMMODITYTYPEList(_transaction, ref total, new SearchModel<SELLERCOMMODITYTYPEModel>
            {
                SearchParameter = new SELLERCOMMODITYTYPEModel { SELLERCOMMODITYTYPE_IDS = fruit.SELLERCOMMODITYTYPE_ID + ",x" }, PageIndex = 1, PageSize = 10
            })).TYPE_NAME);
            Assert.False(SELLERCOMMODITYTYPEHelper.SynchroSELLERCOMMODITYTYPE(_transaction, new SELLERCOMMODITYTYPEModel { SELLERCOMMODITYTYPE_ID = 999999927 }));
        }
    }
}
