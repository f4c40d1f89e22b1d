/*
 * Drives ServerpartHelper through the service-area lifecycle and its tree queries inside the
 * fixture's shared transaction. Each test first seeds a DIVISION_CODE field in T_FIELDEXPLAIN with
 * enum rows in T_FIELDENUM, because saved areas are expected to link to the enum entry that
 * matches their code and name. The first test saves two areas, rejects a duplicate code, and reads
 * the areas back by id, by enum id and by code lists. It then checks that deleting an area drops
 * it from code lookups. The second test seeds areas, region types, shops, contracts and business
 * types by SQL, then checks how the tree groups areas, counts royalty shops and lists shop trades.
 */
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class ServerpartHelperTests
    {
        private readonly Transaction _transaction;

        public ServerpartHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void AreaIsSavedWithItsDivisionEntryFoundByCodeAndNameAndDeleted()
        {
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_DICTIONARY.T_FIELDEXPLAIN (FIELDEXPLAIN_ID, FIELDEXPLAIN_FIELD) VALUES (9228001, 'DIVISION_CODE')");
            // Enum values 922801 and 922802 carry the same codes and names as the two areas saved
            // below.
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_DICTIONARY.T_FIELDENUM (FIELDENUM_ID, FIELDEXPLAIN_ID, FIELDENUM_VALUE, FIELDENUM_NAME) VALUES (9228001, 9228001, '922801', 'Lake228'), (9228002, 9228001, '922802', 'Hill228')");
            var area = new SERVERPARTModel { SERVERPART_CODE = "922801", SERVERPART_NAME = "Lake228", PROVINCE_CODE = 9228, STATISTICS_TYPE = "1000", SERVERPART_INDEX = 2, RtServerPart = new RTSERVERPARTModel(), ServerPartInfo = new System.Collections.Generic.List<SERVERPARTINFOModel>() };
            Assert.True(ServerpartHelper.SynchroSERVERPART(_transaction, area));
            Assert.NotNull(area.SERVERPART_ID);
            // The save filled FIELDENUM_ID from the enum row whose value and name match code
            // 922801 and name Lake228.
            Assert.Equal(9228001, area.FIELDENUM_ID);
            // A new area (no id) with a code that already exists is refused.
            Assert.False(ServerpartHelper.SynchroSERVERPART(_transaction, new SERVERPARTModel { SERVERPART_CODE = "922801", SERVERPART_NAME = "again" }));
            var hill = new SERVERPARTModel { SERVERPART_CODE = "922802", SERVERPART_NAME = "Hill228", PROVINCE_CODE = 9228, STATISTICS_TYPE = "2000", SERVERPART_INDEX = 1, RtServerPart = new RTSERVERPARTModel(), ServerPartInfo = new System.Collections.Generic.List<SERVERPARTINFOModel>() };
            Assert.True(ServerpartHelper.SynchroSERVERPART(_transaction, hill));

            Assert.Equal("Lake228", ServerpartHelper.GetSERVERPARTDetail(_transaction, area.SERVERPART_ID).SERVERPART_NAME);
            // With no area id given, the detail lookup goes by the dictionary enum id instead.
            Assert.Equal("Lake228", ServerpartHelper.GetSERVERPARTDetail(_transaction, null, area.FIELDENUM_ID).SERVERPART_NAME);
            // With statistics type 1000 only Lake228's id comes back, because Hill228 has
            // STATISTICS_TYPE 2000; the result is a comma-joined id string.
            Assert.Equal(new[] { area.SERVERPART_ID.ToString() }, ServerpartHelper.GetServerpartIdsByCodes(_transaction, null, "922801,922802", "1000").Split(','));
            // With no type filter both areas come back as dropdown items whose label is the area
            // name.
            Assert.Equal(new[] { "Hill228", "Lake228" }, ServerpartHelper.GetServerpartDDL(_transaction, "922801,922802", null, null, null).Select(d => d.label));
            // The last argument Lake narrows the nested tree to a single node, whose key is the
            // area id prefixed with 1-.
            var node = Assert.Single(ServerpartHelper.GetNestingServerpartTree(_transaction, "922801,922802", null, null, null, "Lake"));
            Assert.Equal("1-" + area.SERVERPART_ID, node.node.key);

            Assert.True(ServerpartHelper.DeleteSERVERPART(_transaction, area.SERVERPART_ID));
            // After Lake228 is deleted, the same code lookup without a type filter returns only
            // Hill228's id.
            Assert.Equal(new[] { hill.SERVERPART_ID.ToString() }, ServerpartHelper.GetServerpartIdsByCodes(_transaction, null, "922801,922802").Split(','));
        }

        [Fact]
        public void TreeGroupsAreasByRegionAndCountsRoyaltyShopsAndTradesComeByAreaOrProvince()
        {
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_DICTIONARY.T_FIELDEXPLAIN (FIELDEXPLAIN_ID, FIELDEXPLAIN_FIELD) VALUES (9228101, 'DIVISION_CODE')");
            // The enum row takes the lowest FIELDEXPLAIN_ID of any DIVISION_CODE row, so it
            // attaches to whichever such row exists, including the one inserted just above.
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_DICTIONARY.T_FIELDENUM (FIELDENUM_ID, FIELDEXPLAIN_ID, FIELDENUM_VALUE, FIELDENUM_NAME)
                SELECT 9228101, MIN(FIELDEXPLAIN_ID), '922899', 'Prov' FROM PLATFORM_DICTIONARY.T_FIELDEXPLAIN WHERE FIELDEXPLAIN_FIELD = 'DIVISION_CODE'");
            // All three areas use 9228101 as PROVINCE_CODE, the enum id of province value 922899.
            // East has region type 9228101, West has none, and Stop has STATISTICS_TYPE 2000.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME, PROVINCE_CODE, STATISTICS_TYPE, STATISTIC_TYPE, SPREGIONTYPE_ID, SPREGIONTYPE_INDEX, SERVERPART_INDEX)
                VALUES (9228101, 'SP8101', 'East', 9228101, 1000, 1000, 9228101, 1, 1), (9228102, 'SP8102', 'West', 9228101, 1000, 1000, NULL, NULL, 2), (9228103, 'SP8103', 'Stop', 9228101, 2000, 1000, NULL, NULL, 3)");
            // The region North is keyed by the province value 922899, not by the enum id.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTTYPE (SERVERPARTTYPE_ID, TYPE_NAME, TYPE_INDEX, SERVERPARTSTATICTYPE_ID, PROVINCE_CODE) VALUES (9228101, 'North', 1, 1000, 922899)");
            // East's shops are cafe twice at rate 0.1, shop at 0.2, and bar with no rate.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPSHORTNAME, ROYALTYRATE)
                VALUES (9228101, 9228101, 'cafe', 0.1), (9228102, 9228101, 'cafe', 0.1), (9228103, 9228101, 'shop', 0.2), (9228104, 9228101, 'bar', NULL)");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.V_BUSINESSTYPE (FIELDENUM_NAME, BUSINESSTYPE, SERVERPART_ID, PROVINCE_CODE) VALUES ('drinks', 1000, 9228101, 9228101)");

            // Province value 922899 resolves to its enum id 9228101, the id stored on the areas.
            Assert.Equal(9228101, ServerpartHelper.GetProvinceIdByCode(_transaction, 922899));
            var tree = ServerpartHelper.GetServerpartTree(_transaction, 922899, null, "1000", null, null, null, true, false, false);
            // Under statistics type 1000, East sits under its region node North and West, which
            // has no region, is a top-level node; Stop, with STATISTICS_TYPE 2000, does not
            // appear.
            Assert.Equal(new[] { "North", "West" }, tree.Select(n => n.label));
            Assert.Equal("1-9228101", Assert.Single(tree[0].children).key);
            // Two contracts are bound to East; they differ only in SECONDPART_ID, 5 against -1.
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_REGISTERCOMPACT (REGISTERCOMPACT_ID, COMPACT_STATE, SECONDPART_ID, SECONDPART_MOBILE, SECONDPART_LINKMAN, ATTACHMENT_STATE) VALUES (9228101, 1, 5, 'm', 'l', 1), (9228102, 1, -1, 'm', 'l', 1)");
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_RTREGISTERCOMPACT (RTREGISTERCOMPACT_ID, REGISTERCOMPACT_ID, SERVERPART_ID) VALUES (9228101, 9228101, 9228101), (9228102, 9228102, 9228101)");
            _transaction.ExecuteNonQuery(@"INSERT INTO CONTRACT_STORAGE.T_REGISTERCOMPACTSUB (REGISTERCOMPACTSUB_ID, REGISTERCOMPACT_ID, COMPACT_CHILDTYPE, BUSINESS_TRADE, BUSINESS_TYPE, OPERATING_AREA, SETTLEMENT_MODES, OPERATING_SCOPE)
                VALUES (9228101, 9228101, 1, '1', 1, 1, 1, 's'), (9228102, 9228102, 1, '1', 1, 1, 1, 's')");
            // With both contract ids listed and the last flag on, the North node's desc reads 1/2
            // for East's two contracts.
            Assert.Equal("1/2", ServerpartHelper.GetServerpartTree(_transaction, 922899, null, "1000", null, "9228101,9228102", null, true, false, true)[0].desc);
            var royalty = Assert.Single(ServerpartHelper.GetServerpartTree(_transaction, 922899, null, "1000", null, null, null, false, true, false));
            // The count 2 matches East's rated shops with the duplicated cafe counted once; bar,
            // which has no rate, is not counted.
            Assert.Equal("2", royalty.desc);
            // Trades are found by province value 922899 or by area id 9228101; label is
            // FIELDENUM_NAME and value is BUSINESSTYPE from V_BUSINESSTYPE.
            Assert.Equal("drinks", Assert.Single(ServerpartHelper.GetServerpartShopTrade(_transaction, 922899, null)).label);
            Assert.Equal("1000", Assert.Single(ServerpartHelper.GetServerpartShopTrade(_transaction, null, 9228101)).value);
        }
    }
}
