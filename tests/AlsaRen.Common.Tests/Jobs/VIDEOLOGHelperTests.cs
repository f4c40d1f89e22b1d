/*
 * Checks that a comment on a recorded abnormality is saved and can be found again by its area and
 * day. Two abnormalities with the same time in different areas get a comment each, and the search
 * for one area and day must return only that area's comment. A search starting the next day must
 * miss both.
 */
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class VIDEOLOGHelperTests
    {
        private readonly Transaction _transaction;

        public VIDEOLOGHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void CommentOnAnAbnormalityIsWrittenAndFoundThroughItsAreaAndDay()
        {
            // ABNORMALITY_TIME is a yyyyMMddHHmmss number, here noon on 2024-03-05. The two
            // abnormalities differ only in area.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_EXCHANGE.T_YSABNORMALITY (ABNORMALITY_CODE, SERVERPART_ID, ABNORMALITY_TIME)
                SELECT 'VL9239A01', 9239001, 20240305120000 FROM DUAL UNION ALL SELECT 'VL9239B01', 9239002, 20240305120000 FROM DUAL");
            foreach (string code in new[] { "VL9239A01", "VL9239B01" })
                Assert.True(VIDEOLOGHelper.SynchroVIDEOLOG(_transaction, new VIDEOLOGModel { ABNORMALITY_CODE = code, VIDEOLOG_TYPE = 2000, USER_ID = 7, USER_NAME = "it's me", VIDEOLOG_DESC = "ok" }));

            int total = 0;
            var logs = VIDEOLOGHelper.GetVIDEOLOGList(_transaction, ref total, new SearchModel<VIDEOLOGModel>
            {
                SearchParameter = new VIDEOLOGModel { Search_Type = 1, Serverpart_ID = "9239001", Search_StartDate = "2024-03-05", Search_EndDate = "2024-03-05", VIDEOLOG_TYPE = 2000 }
            });
            // Other comments may match the same search, so only codes starting with VL9239 are
            // counted, and exactly one of them must be found.
            var log = Assert.Single(logs, l => l.ABNORMALITY_CODE.StartsWith("VL9239"));
            Assert.Equal("VL9239A01", log.ABNORMALITY_CODE);
            Assert.Equal("it's me", log.USER_NAME);
            Assert.NotNull(log.OPERATE_DATE);
            // The stored SERVERPART_CODE is expected to equal the first six characters of the
            // abnormality code.
            Assert.Equal("VL9239", _transaction.ExecuteScalar("SELECT SERVERPART_CODE FROM HIGHWAY_EXCHANGE.T_VIDEOLOG WHERE VIDEOLOG_ID = " + log.VIDEOLOG_ID));

            // A search starting on 2024-03-06 with no end date must not return these comments.
            Assert.DoesNotContain(VIDEOLOGHelper.GetVIDEOLOGList(_transaction, ref total, new SearchModel<VIDEOLOGModel>
            {
                SearchParameter = new VIDEOLOGModel { Search_Type = 1, Serverpart_ID = "9239001", Search_StartDate = "2024-03-06", VIDEOLOG_TYPE = 2000 }
            }), l => l.ABNORMALITY_CODE.StartsWith("VL9239"));
        }
    }
}
