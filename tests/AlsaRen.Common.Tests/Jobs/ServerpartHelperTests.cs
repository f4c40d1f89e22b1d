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
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_DICTIONARY.T_FIELDENUM (FIELDENUM_ID, FIELDEXPLAIN_ID, FIELDENUM_VALUE, FIELDENUM_NAME) VALUES (9228001, 9228001, '922801', 'Lake228'), (9228002, 9228001, '922802', 'Hill228')");
            var area = new SERVERPARTModel { SERVERPART_CODE = "922801", SERVERPART_NAME = "Lake228", PROVINCE_CODE = 9228, STATISTICS_TYPE = "1000", SERVERPART_INDEX = 2, RtServerPart = new RTSERVERPARTModel(), ServerPartInfo = new System.Collections.Generic.List<SERVERPARTINFOModel>() };
            Assert.True(ServerpartHelper.SynchroSERVERPART(_transaction, area));
            Assert.NotNull(area.SERVERPART_ID);
            Assert.Equal(9228001, area.FIELDENUM_ID);
            Assert.False(ServerpartHelper.SynchroSERVERPART(_transaction, new SERVERPARTModel { SERVERPART_CODE = "922801", SERVERPART_NAME = "again" }));
            var hill = new SERVERPARTModel { SERVERPART_CODE = "922802", SERVERPART_NAME = "Hill228", PROVINCE_CODE = 9228, STATISTICS_TYPE = "2000", SERVERPART_INDEX = 1, RtServerPart = new RTSERVERPARTModel(), ServerPartInfo = new System.Collections.Generic.List<SERVERPARTINFOModel>() };
            Assert.True(ServerpartHelper.SynchroSERVERPART(_transaction, hill));

            Assert.Equal("Lake228", ServerpartHelper.GetSERVERPARTDetail(_transaction, area.SERVERPART_ID).SERVERPART_NAME);
            Assert.Equal("Lake228", ServerpartHelper.GetSERVERPARTDetail(_transaction, null, area.FIELDENUM_ID).SERVERPART_NAME);
            Assert.Equal(new[] { area.SERVERPART_ID.ToString() }, ServerpartHelper.GetServerpartIdsByCodes(_transaction, null, "922801,922802", "1000").Split(','));
            Assert.Equal(new[] { "Hill228", "Lake228" }, ServerpartHelper.GetServerpartDDL(_transaction, "922801,922802", null, null, null).Select(d => d.label));
            var node = Assert.Single(ServerpartHelper.GetNestingServerpartTree(_transaction, "922801,922802", null, null, null, "Lake"));
            Assert.Equal("1-" + area.SERVERPART_ID, node.node.key);

            Assert.True(ServerpartHelper.DeleteSERVERPART(_transaction, area.SERVERPART_ID));
            Assert.Equal(new[] { hill.SERVERPART_ID.ToString() }, ServerpartHelper.GetServerpartIdsByCodes(_transaction, null, "922801,922802").Split(','));
        }
    }
}
