// Serverpart: a shop found by its area and shop codes, the map list filtered by map type,
// statistics type and province, an area's facility details and owners, and the shops of several areas.
using System.Data;
using System.Linq;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class ServerpartTests
    {
        /// <summary>
        /// Taken from the Database collection fixture; all inserts below run in its shared
        /// transaction.
        /// </summary>
        private readonly Transaction _transaction;

        public ServerpartTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void ShopsAndAreasAreFoundAndFiltered()
        {
            // Both areas are in province 951700 in MOBILESERVICE_PLATFORM; area 2 has
            // STATISTICS_TYPE 3010.
            _transaction.ExecuteNonQuery(@"INSERT INTO MOBILESERVICE_PLATFORM.T_SERVERPART (SERVERPART_ID, PROVINCE_CODE, SERVERPART_CODE, SERVERPART_NAME, STATISTICS_TYPE) VALUES
                (9517001, 951700, 'S17P1', 'area 1', 1000), (9517002, 951700, 'S17P2', 'area 2', 3010)");
            // The shop ids cross the area ids: shop 9517001 is in area 2 and shop 9517002 in area
            // 1, so the lookups below show which id each one matches on.
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, PROVINCE_CODE, SHOPCODE, SHOPNAME) VALUES (9517001, 9517002, 951700, '01', 'shop a2'), (9517002, 9517001, 951700, '01', 'shop a1')");
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_SERVERPARTMAP (PROVINCE_CODE, SERVERPART_ID, SERVERPARTMAP_TYPE) VALUES (951700, 9517001, 1000), (951700, 9517002, 1000)");
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_SERVERPARTINFO (SERVERPARTINFO_ID, SERVERPART_ID, PROVINCE_CODE, TOILETCOUNT, HASWIFI) VALUES (9517001, 9517001, 951700, 4, 1)");

            // Area code S17P1 with shop code 01 finds area 1's shop, shop a1, together with its
            // area name and province.
            var shop = Serverpart.GetServerpartShopInfo(_transaction, "S17P1", "01");
            Assert.Equal("shop a1", shop.ServerpartShopName);
            Assert.Equal("area 1", shop.ServerpartName);
            Assert.Equal(951700, shop.ProvinceCode);
            // In province 951700, shop id 9517001 gives shop a2, so this lookup goes by shop id,
            // not area id.
            Assert.Equal("shop a2", Serverpart.GetServerpartShopInfoById(_transaction, "951700", 9517001).ServerpartShopName);

            DataTable areas = Serverpart.ServerpartList(_transaction, 1000, "1000", 951700);
            // Map type 1000 with statistics type 1000 in the province leaves only area 1, because
            // area 2 has 3010.
            Assert.Equal("S17P1", areas.Rows.Cast<DataRow>().Single()["SERVERPART_CODE"]);
            // The statistics filter returned by GetStatisticsType for 3000 lets both mapped areas
            // through.
            Assert.Equal(2, Serverpart.ServerpartList(_transaction, 1000, Serverpart.GetStatisticsType(3000, "your-other-wechat-appid"), 951700).Rows.Count);

            var detail = Serverpart.GetServerpartDetail(_transaction, 951700, 9517001);
            // The toilet count 4 and wifi flag 1 are read as stored in T_SERVERPARTINFO, and
            // HasChild, never set, reads as 0.
            Assert.Equal(4, detail.ToiletCount);
            Assert.Equal(1, detail.HasWifi);
            Assert.Equal(0, detail.HasChild);
            // Area 2 has no info row, so its detail is null.
            Assert.Null(Serverpart.GetServerpartDetail(_transaction, 951700, 9517002));

            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_OWNERUNIT (OWNERUNIT_ID, OWNERUNIT_NATURE, OWNERUNIT_PID) VALUES (9517001, 1000, 9517000), (9517002, 2000, 9517000)");
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_OWNERSERVERPART (OWNERSERVERPART_ID, SERVERPART_ID, OWNERUNIT_ID) VALUES (9517001, 9517001, 9517001), (9517002, 9517002, 9517002)");
            // Only one row of the owner list starts with 95170, the row for area 1; area 2's owner
            // unit, which has nature 2000, contributes no row.
            DataRow owner = Serverpart.ServerpartOwnerList(_transaction).Rows.Cast<DataRow>().Single(r => r["SERVERPART_ID"].ToString().StartsWith("95170"));
            // The list's columns come back as decimal, hence the m suffixes; the parent id is the
            // owner unit's OWNERUNIT_PID.
            Assert.Equal(new object[] { 9517001m, 9517000m }, new[] { owner["SERVERPART_ID"], owner["OWNERUNIT_PID"] });
        }

        [Fact]
        public void ShopsOfSeveralAreaCodesAreListed()
        {
            // These areas and shops are in HIGHWAY_STORAGE, not the schema used by the previous
            // test.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME) VALUES (9517001, 'S17P1', 'a1'), (9517002, 'S17P2', 'a2'), (9517003, 'S17P3', 'a3')");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPCODE) VALUES (9517001, 9517001, '01'), (9517002, 9517002, '01'), (9517003, 9517003, '01')");
            // The code list mixes a bare and a quoted code with a space; S17P1 and S17P3 are both
            // matched and S17P2 is not.
            DataTable shops = Serverpart.GetServerpartShopByCode(_transaction, "S17P1, 'S17P3'");
            Assert.Equal(new[] { "a1", "a3" }, shops.Rows.Cast<DataRow>().Select(r => r["SERVERPART_NAME"].ToString()).OrderBy(n => n));
            Assert.Equal("S17P2", Serverpart.GetServerpartByID(_transaction, 9517002).SERVERPART_CODE);
            Assert.Equal(9517003, Serverpart.GetServerpartByCode(_transaction, "S17P3").SERVERPART_ID);
        }

        // The shop permissions cached under the member's passport user are those Member.GetUserServerPartShop reads back.
        [Fact]
        public void MemberShopCodesComeFromItsPassportUserAndAreCached()
        {
            // Chain from member to shop: membership 9717001, its passport link to user 9717001,
            // and an RTAUTOTYPE grant on shop 05 in area 9701 of province 971700.
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_MEMBERSHIP (MEMBERSHIP_ID, MEMBERSHIP_NAME) VALUES (9717001, 'm97')");
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_RTPASSPORTINFO (RTPASSPORTINFO_ID, MEMBERSHIP_ID, PROVINCE_CODE, USER_ID) VALUES (9717001, 9717001, 0, 9717001)");
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USER (USER_ID, USER_NAME) VALUES (9717001, 'm97')");
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_SERVERPART (SERVERPART_ID, PROVINCE_CODE, SERVERPART_CODE) VALUES (9717001, 971700, '9701')");
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, PROVINCE_CODE, SHOPCODE) VALUES (9717001, 9717001, 971700, '05')");
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_RTAUTOTYPE (RTAUTOTYPE_ID, PROVINCE_CODE, SERVERPARTSHOP_ID, USER_ID) VALUES (9717001, 971700, 9717001, 9717001)");
            // shopCache is used only to clear this member's field in the MemberShipShop hash
            // afterwards.
            var shopCache = new RedisHelp.RedisHelper(5);
            try
            {
                // Both refs start as x, so the expected values show the call overwrites them
                // rather than appending.
                string provinces = "x", shops = "x";
                Serverpart.GetServerpartShopCode(_transaction, 9717001, ref provinces, ref shops);
                // Each shop code is the area code followed by the shop code: 9701 + 05 gives
                // 970105.
                Assert.Equal(new[] { "971700", "970105" }, new[] { provinces, shops });
                provinces = shops = "";
                // Starting from empty refs, the member lookup returns the same values the previous
                // call stored for this member.
                Member.GetUserServerPartShop(9717001, _transaction, ref provinces, ref shops);
                Assert.Equal(new[] { "971700", "970105" }, new[] { provinces, shops });
            }
            finally
            {
                // Removes what the calls stored: the member's field in MemberShipShop and the key
                // named by the member id in the helper built with 3.
                shopCache.HashDelete("MemberShipShop", "9717001");
                new RedisHelp.RedisHelper(3).KeyDelete("9717001");
            }
        }
    }
}
