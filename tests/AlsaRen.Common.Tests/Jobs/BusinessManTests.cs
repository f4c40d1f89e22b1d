// BusinessMan: a merchant added and found by phone, and its user's shop permissions joined
// into the cached province and shop code lists.
using System;
using System.Collections.Generic;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BusinessManTests
    {
        private readonly Transaction _transaction;

        public BusinessManTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void MerchantIsAddedAndFoundWithItsShopPermissions()
        {
            // A random 139-prefixed number keeps each run's phone apart from earlier ones.
            string phone = "139" + new Random().Next(10000000, 99999999);
            // The new merchant is created in state 1000.
            var man = BusinessMan.AddMemberShip(_transaction, phone, "merchant 95", ownerUnitId: 9511001);
            Assert.Equal((short)1000, BusinessMan.GetBusinessManModelById(_transaction, man.BUSINESSMAN_ID.Value).BUSINESSMAN_STATE);
            // The lookup needs both the owner unit and the phone.
            var info = BusinessMan.GetBusinessManByMobile(_transaction, 9511001, phone);
            Assert.Equal(man.BUSINESSMAN_ID, info.WeChat_MemberId);
            Assert.Equal("merchant 95", info.WeChat_MemberName);
            // One extra digit finds nothing, so the phone must match exactly.
            Assert.Null(BusinessMan.GetBusinessManByMobile(_transaction, 9511001, phone + "0"));

            // Links the merchant to user 9511001, the holder of the shop permissions below.
            _transaction.ExecuteNonQuery("UPDATE COOP_MERCHANT.T_BUSINESSMAN SET USER_ID = 9511001 WHERE BUSINESSMAN_ID = @id", new Dictionary<string, object> { { "id", man.BUSINESSMAN_ID } });
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_SERVERPART (SERVERPART_ID, PROVINCE_CODE, SERVERPART_CODE, SERVERPART_NAME) VALUES (9511001, 951100, '9501', 'sp95')");
            // The three shops, with codes 02, 01 and 03, are inserted out of order under server
            // part code 9501.
            _transaction.ExecuteNonQuery(@"INSERT INTO COOP_MERCHANT.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, PROVINCE_CODE, SHOPCODE, SHOPSHORTNAME, SHOPREGION)
                SELECT 9511001, 9511001, 951100, '02', 'b', '1' FROM DUAL UNION ALL SELECT 9511002, 9511001, 951100, '01', 'a', '1' FROM DUAL UNION ALL SELECT 9511003, 9511001, 951100, '03', 'c', '1' FROM DUAL");
            // Permissions cover only the shops coded 02 and 01.
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_RTAUTOTYPE (RTAUTOTYPE_ID, PROVINCE_CODE, SERVERPARTSHOP_ID, USER_ID) SELECT 9511001, 951100, 9511001, 9511001 FROM DUAL UNION ALL SELECT 9511002, 951100, 9511002, 9511001 FROM DUAL");
            // Redis is shared across runs: drop any cached permissions left under this merchant id.
            string cacheId = man.BUSINESSMAN_ID.ToString();
            new RedisHelp.RedisHelper(5).HashDelete("MemberShipShop", cacheId);
            new RedisHelp.RedisHelper(3).KeyDelete(cacheId);
            // "x" shows that both ref arguments are overwritten.
            string provinces = "x", shops = "x";
            BusinessMan.GetUserServerPartShop(man.BUSINESSMAN_ID.Value, _transaction, ref provinces, ref shops);
            Assert.Equal("951100", provinces);
            // Each shop is shown as server part code plus shop code, in ascending order; shop 03
            // has no permission and is left out.
            Assert.Equal("950101,950102", shops);
            // Removes the cache entry that this run wrote.
            new RedisHelp.RedisHelper(5).HashDelete("MemberShipShop", cacheId);
        }
    }
}
