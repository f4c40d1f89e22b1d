using System;
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class ServerpartShopHelperTests
    {
        private readonly Transaction _transaction;

        public ServerpartShopHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void ShopTakesItsAreaIsFoundEditedAndRetired()
        {
            int sp = new Random().Next(9000000, 9900000);
            string code = "J" + sp;
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME, OWNERUNIT_ID, OWNERUNIT_NAME) VALUES (@sp, @code, 'area J', 229, 'owner J')",
                new Dictionary<string, object> { { "sp", sp }, { "code", code } });
            var shop = new SERVERPARTSHOPModel { SERVERPART_ID = sp, SHOPCODE = "01", SHOPNAME = "noodle house", ISVALID = 1, BUSINESS_STATE = 1000, STAFF_ID = 7, STAFF_NAME = "zhou" };
            Assert.True(ServerpartShopHelper.SynchroSERVERPARTSHOP(_transaction, shop));
            Assert.Equal(code, shop.SERVERPART_CODE);
            Assert.True(ServerpartShopHelper.SynchroSERVERPARTSHOP(_transaction, new SERVERPARTSHOPModel { SERVERPART_ID = sp, SHOPCODE = "02", SHOPNAME = "coffee", ISVALID = 1 }));

            var info = ServerpartShopHelper.GetShopInfoByCode(_transaction, code, "01");
            Assert.Equal(shop.SERVERPARTSHOP_ID, info.ServerpartShopId);
            Assert.Equal("owner J", info.OwnerUnit_Name);
            Assert.Null(ServerpartShopHelper.GetShopInfoByCode(_transaction, code, "09").ServerpartShopId);
            int total = 0;
            var found = ServerpartShopHelper.GetSERVERPARTSHOPList(_transaction, ref total, new SearchModel<SERVERPARTSHOPModel>
            {
                SearchParameter = new SERVERPARTSHOPModel { SERVERPART_IDS = sp + ",x" }, keyWord = new KeyWord { Key = "SHOPNAME", Value = "noodle" }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(shop.SERVERPARTSHOP_ID, Assert.Single(found).SERVERPARTSHOP_ID);

            shop.SHOPNAME = "rice house";
            Assert.True(ServerpartShopHelper.SynchroSERVERPARTSHOP(_transaction, shop));
            Assert.Equal("rice house", ServerpartShopHelper.GetSERVERPARTSHOPDetail(_transaction, shop.SERVERPARTSHOP_ID.Value).SHOPNAME);
            Assert.False(ServerpartShopHelper.SynchroSERVERPARTSHOP(_transaction, new SERVERPARTSHOPModel { SERVERPARTSHOP_ID = -1 }));

            Assert.True(ServerpartShopHelper.DeleteSERVERPARTSHOP(_transaction, new BaseOperateModel { Id = shop.SERVERPARTSHOP_ID.Value, OperateId = 7, OperateName = "zhou" }));
            Assert.Equal(0, ServerpartShopHelper.GetSERVERPARTSHOPDetail(_transaction, shop.SERVERPARTSHOP_ID.Value).ISVALID);
            Assert.False(ServerpartShopHelper.DeleteSERVERPARTSHOP(_transaction, new BaseOperateModel { Id = 0 }));
        }
    }
}
