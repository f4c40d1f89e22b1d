// Base: owner units read through their Redis cache, the service area's owner unit, and the
// seller list with its filters, count and ROWNUM paging, and a day's valid closings per brand shop.
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BaseTests
    {
        private readonly Transaction _transaction;

        /// <summary>
        /// Every helper call uses the transaction of the shared Database fixture.
        /// </summary>
        public BaseTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void OwnerUnitIsReadAndFoundByServerpartCode()
        {
            // Owner unit 9510001 and its link to area code S10P00, which GetOwnerUnitId resolves
            // below.
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_OWNERUNIT (OWNERUNIT_ID, OWNERUNIT_NAME, OWNERUNIT_NATURE, PROVINCE_CODE, ISSUPPORTPOINT) VALUES (9510001, 'unit 95', 1000, 951000, 1)");
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_OWNERSERVERPART (OWNERSERVERPART_ID, OWNERUNIT_ID, SERVERPART_CODE) VALUES (9510001, 9510001, 'S10P00')");
            // Returns a value holding the name, province code and support-point flag read from the
            // unit row.
            var unit = Base.GetOwnerUnitInfo(_transaction, 9510001);
            Assert.Equal("unit 95", unit.ownerName);
            Assert.Equal(951000, unit.provinceCode);
            Assert.Equal(1, unit.isSupportPoint);
            // An unknown id still returns a value, with a null name, rather than null itself.
            Assert.Null(Base.GetOwnerUnitInfo(_transaction, 9510999).ownerName);
            Assert.Equal(9510001, Base.GetOwnerUnitId(_transaction, "S10P00"));
            // An area code with no owner link gives 0.
            Assert.Equal(0, Base.GetOwnerUnitId(_transaction, "S10P09"));
        }

        [Fact]
        public void SellerListFiltersCountsAndPages()
        {
            // Three sellers in one area and province, each with one scan-order shop; the third
            // seller is invalid.
            foreach (int id in new[] { 9510001, 9510002, 9510003 })
            {
                _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_SERVERPARTSELLER (SERVERPARTSELLER_ID, SELLER_ID, SELLER_NAME, SERVERPART_ID, PROVINCE_CODE, ISVALID, ISSHOW) VALUES (@id, @id, @n, 9510001, 951001, @v, 1)",
                    new Dictionary<string, object> { { "id", id }, { "n", "seller " + id }, { "v", id == 9510003 ? 0 : 1 } });
                _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, PROVINCE_CODE, SELLER_ID, SCANCODE_ORDER) VALUES (@id, 9510001, 951001, @id, 1)",
                    new Dictionary<string, object> { { "id", id } });
            }
            int total = 0;
            DataTable all = Base.SellerList(_transaction, ref total, "951001", sorts: "SELLER_NAME DESC");
            // The invalid seller is not counted, so total is 2.
            Assert.Equal(2, total);
            // Rows follow the requested descending name order.
            Assert.Equal(new[] { "seller 9510002", "seller 9510001" }, all.Rows.Cast<DataRow>().Select(r => r["SELLER_NAME"].ToString()));
            // With these arguments only seller 9510002 comes back, and a sorts text that is not a
            // column order does not make the call fail.
            DataTable page = Base.SellerList(_transaction, ref total, "951001", 9510001, sorts: "x; DROP", rn: 1, rowNum: 2);
            Assert.Equal("seller 9510002", page.Rows.Cast<DataRow>().Single()["SELLER_NAME"]);
        }

        [Fact]
        public void BrandShopRevenueSumsTheValidClosingsOfTheDayPerShop()
        {
            // One valid shop of statistic type 1000.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SERVERPART_NAME, SHOPCODE, SHOPNAME, STATISTIC_TYPE, ISVALID, SHOPTRADE)
                VALUES (9510101, 9510101, 'area 95', '01', 'shop 95', 1000, 1, '1')");
            // Four closings: two valid ones on the asked day, one invalid one on that day and one
            // valid one on the next day; only the first two count.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT_TEMP (ENDACCOUNT_TEMP_ID, ENDACCOUNT_ID, SERVERPART_ID, SERVERPART_NAME, SHOPCODE, SHOPNAME, VALID, CASHPAY, ENDACCOUNT_DATE) VALUES
                (9510101, 9510101, 9510101, 'area 95', '01', 'shop 95', 1, 120, TO_DATE('2024/03/05 10:00','YYYY/MM/DD HH24:MI')),
                (9510102, 9510102, 9510101, 'area 95', '01', 'shop 95', 1, 30, TO_DATE('2024/03/05 20:00','YYYY/MM/DD HH24:MI')),
                (9510103, 9510103, 9510101, 'area 95', '01', 'shop 95', 0, 500, TO_DATE('2024/03/05 21:00','YYYY/MM/DD HH24:MI')),
                (9510104, 9510104, 9510101, 'area 95', '01', 'shop 95', 1, 70, TO_DATE('2024/03/06 10:00','YYYY/MM/DD HH24:MI'))");
            // Exactly one shop entry for the area on the asked day.
            var shop = Base.GetBrandShopRevenue(_transaction, new System.DateTime(2024, 3, 5), 9510101).Single();
            Assert.Equal("shop 95", shop.SHOPNAME);
            Assert.Equal(2, shop.ShopEndAccountList.Count);
            // 150 is 120 plus 30; the invalid 500 and the next day's 70 are left out.
            Assert.Equal(150m, (decimal)shop.CASHPAY_TOTAL);
        }
    }
}
