// DataIssueHelper: a till downloads its shop's settings (defaults, closed state, owner unit,
// software and payment channel) and the unit's shop categories filtered by type and time.
using System.Linq;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class DataIssueHelperTests
    {
        private readonly Transaction _transaction;

        public DataIssueHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void ShopSettingsAreDownloadedWithDefaults()
        {
            // Shop '01' of area S14X has BUSINESS_STATE 2000, SALECOUNT_LIMIT 5, trade '1005' and
            // owner unit 9514001. It sets no sale amount limit.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_CODE, SHOPCODE, SHOPNAME, SHOPTRADE, ISVALID, BUSINESS_STATE, SALECOUNT_LIMIT, OWNERUNIT_ID) VALUES (9514001, 'S14X', '01', 'shop 95', '1005', 1, 2000, 5, 9514001)");
            // The owner unit and the software config are joined through OWNERUNIT_ID. The pay code
            // is matched by area code and by business type '1005', which equals the shop's
            // SHOPTRADE.
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_OWNERUNIT (OWNERUNIT_ID, OWNERUNIT_GUID) VALUES (9514001, 'guid-95')");
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_SOFTWARECONFIG (SOFTWARE_NAME, OWNERUNIT_ID) VALUES ('soft 95', 9514001)");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_EXCHANGE.T_MOBILEPAYCODE (MOBILEPAYCODE_ID, PAYMENT_CHANNEL, SERVERPART_CODE, BUSINESSTYPE) VALUES (9514001, '3', 'S14X', '1005')");

            // BUSINESS_STATE 2000 gives ShopMessage_State 0. SaleAmount_Limit comes back as 200
            // even though the row has none.
            var shop = DataIssueHelper.DownloadServerpartShopByCode(_transaction, "S14X", "01");
            Assert.Equal("shop 95", shop.ShopMessage_Name);
            Assert.Equal(0, shop.ShopMessage_State);
            Assert.Equal(5, shop.SaleCount_Limit);
            Assert.Equal(200, shop.SaleAmount_Limit);
            Assert.Equal("guid-95", shop.OwnerUnit_Guid);
            Assert.Equal("soft 95", shop.SoftWare_Name);
            Assert.Equal("3", shop.Payment_Channel.ToString());
            // An unknown shop code in the same area gives null.
            Assert.Null(DataIssueHelper.DownloadServerpartShopByCode(_transaction, "S14X", "02"));
        }

        [Fact]
        public void ShopCategoriesAreFilteredByTypeAndTime()
        {
            // Two categories of type 1005 are written, one on each side of the cutoff below, plus
            // one of type 2000 written after it.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_STORAGE.T_USERDEFINEDTYPE (USERDEFINEDTYPE_ID, USERDEFINEDTYPE_NAME, SERVERPARTCODE, BUSINESSTYPE, OPERATE_DATE) VALUES
                (9514001, 'old', 'S14X', 1005, TO_DATE('2024/01/01 08:00:00','YYYY/MM/DD HH24:MI:SS')),
                (9514002, 'new', 'S14X', 1005, TO_DATE('2024/03/01 08:00:00','YYYY/MM/DD HH24:MI:SS')),
                (9514003, 'other type', 'S14X', 2000, TO_DATE('2024/03/01 08:00:00','YYYY/MM/DD HH24:MI:SS'))");
            // The time string uses the same year/month/day hour:minute:second layout as the
            // TO_DATE format above. Only the later 1005 category passes both the type filter and
            // the time filter.
            var types = DataIssueHelper.DownloadUserdefindTypeFromUnit(_transaction, "S14X", "1005", "2024/02/01 00:00:00");
            var type = Assert.Single(types);
            Assert.Equal("new", type.CommodityType_Name);
            // DataType is 2 for that category.
            Assert.Equal(2, type.DataType);
            // An empty time drops the time filter and the comma list takes both types, so all
            // three categories come back.
            Assert.Equal(3, DataIssueHelper.DownloadUserdefindTypeFromUnit(_transaction, "S14X", "1005,2000", "").Count);
        }

        [Fact]
        public void MachineSettingsAreReadAsTextByMacAddress()
        {
            // Two machines each have a PrinterName setting.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_EXCHANGE.T_MACHINECONFIGURATION (MACHINECONFIGURATION_ID, MACHINE_MACADDRESS, CONFIGURATION_NAME, CONFIGURATION_VALUES) VALUES (9514011, 'AA:95', 'PrinterName', 'COM3'), (9514012, 'BB:95', 'PrinterName', 'COM1')");
            // Only the first machine's row comes back, with its value read as text.
            var setting = Assert.Single(DataIssueHelper.GetConfiguration(_transaction, "AA:95"));
            Assert.Equal("PrinterName", setting.Configuration_Name);
            Assert.Equal("COM3", setting.Configuration_Values);
        }
    }
}
