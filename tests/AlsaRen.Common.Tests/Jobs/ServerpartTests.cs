// Serverpart: a shop found by its area and shop codes, the map list filtered by map type,
// statistics type and province, an area's facility details, and the shops of several areas.
using System.Data;
using System.Linq;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class ServerpartTests
    {
        private readonly Transaction _transaction;

        public ServerpartTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void ShopsAndAreasAreFoundAndFiltered()
        {
            _transaction.ExecuteNonQuery(@"INSERT INTO MOBILESERVICE_PLATFORM.T_SERVERPART (SERVERPART_ID, PROVINCE_CODE, SERVERPART_CODE, SERVERPART_NAME, STATISTICS_TYPE) VALUES
                (9500001, 950000, 'SP951', 'area 1', 1000), (9500002, 950000, 'SP952', 'area 2', 3010)");
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, PROVINCE_CODE, SHOPCODE, SHOPNAME) VALUES (9500001, 9500002, 950000, '01', 'shop a2'), (9500002, 9500001, 950000, '01', 'shop a1')");
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_SERVERPARTMAP (PROVINCE_CODE, SERVERPART_ID, SERVERPARTMAP_TYPE) VALUES (950000, 9500001, 1000), (950000, 9500002, 1000)");
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_SERVERPARTINFO (SERVERPARTINFO_ID, SERVERPART_ID, PROVINCE_CODE, TOILETCOUNT, HASWIFI) VALUES (9500001, 9500001, 950000, 4, 1)");

            var shop = Serverpart.GetServerpartShopInfo(_transaction, "SP951", "01");
            Assert.Equal("shop a1", shop.ServerpartShopName);
            Assert.Equal("area 1", shop.ServerpartName);
            Assert.Equal(950000, shop.ProvinceCode);
            Assert.Equal("shop a2", Serverpart.GetServerpartShopInfoById(_transaction, "950000", 9500001).ServerpartShopName);

            DataTable areas = Serverpart.ServerpartList(_transaction, 1000, "1000", 950000);
            Assert.Equal("SP951", areas.Rows.Cast<DataRow>().Single()["SERVERPART_CODE"]);
            Assert.Equal(2, Serverpart.ServerpartList(_transaction, 1000, Serverpart.GetStatisticsType(3000, "your-other-wechat-appid"), 950000).Rows.Count);

            var detail = Serverpart.GetServerpartDetail(_transaction, 950000, 9500001);
            Assert.Equal(4, detail.ToiletCount);
            Assert.Equal(1, detail.HasWifi);
            Assert.Equal(0, detail.HasChild);
            Assert.Null(Serverpart.GetServerpartDetail(_transaction, 950000, 9500002));
        }

        [Fact]
        public void ShopsOfSeveralAreaCodesAreListed()
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME) VALUES (9500001, 'SP951', 'a1'), (9500002, 'SP952', 'a2'), (9500003, 'SP953', 'a3')");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPCODE) VALUES (9500001, 9500001, '01'), (9500002, 9500002, '01'), (9500003, 9500003, '01')");
            DataTable shops = Serverpart.GetServerpartShopByCode(_transaction, "SP951, 'SP953'");
            Assert.Equal(new[] { "a1", "a3" }, shops.Rows.Cast<DataRow>().Select(r => r["SERVERPART_NAME"].ToString()).OrderBy(n => n));
            Assert.Equal("SP952", Serverpart.GetServerpartByID(_transaction, 9500002).SERVERPART_CODE);
            Assert.Equal(9500003, Serverpart.GetServerpartByCode(_transaction, "SP953").SERVERPART_ID);
        }
    }
}
