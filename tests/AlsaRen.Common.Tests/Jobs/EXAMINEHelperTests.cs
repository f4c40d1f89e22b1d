// EXAMINEHelper: inspection records saved, listed by day range and type, and soft-deleted.
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class EXAMINEHelperTests
    {
        private readonly Transaction _transaction;

        public EXAMINEHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void ExaminesAreListedByDayRangeAndSoftDeleted()
        {
            var examine = new EXAMINEModel { EXAMINE_GUID = "ex104", SERVERPART_ID = 9104001, SERVERPART_NAME = "sp104", EXAMINE_DATE = "2023/05/15 10:20:30", EXAMINE_TYPE = 2, EXAMINE_STATE = 1, EXAMINE_SCORE = 95.5 };
            Assert.True(EXAMINEHelper.SynchroEXAMINE(_transaction, examine));
            Assert.NotNull(examine.EXAMINE_ID);
            Assert.True(EXAMINEHelper.SynchroEXAMINE(_transaction, new EXAMINEModel { EXAMINE_GUID = "ex104b", SERVERPART_ID = 9104001, EXAMINE_DATE = "2023/06/02", EXAMINE_TYPE = 2, EXAMINE_STATE = 1 }));

            int total = 0;
            var found = EXAMINEHelper.GetEXAMINEList(_transaction, ref total, new SearchModel<EXAMINEModel>
            {
                SearchParameter = new EXAMINEModel { SERVERPART_IDS = "9104001,x", EXAMINE_TYPES = "2", EXAMINE_DATE_Start = "2023/05/01", EXAMINE_DATE_End = "2023/05/31" },
                PageIndex = 1, PageSize = 10
            });
            var row = Assert.Single(found);
            Assert.Equal(1, total);
            Assert.Equal("ex104", row.EXAMINE_GUID);
            Assert.Equal(95.5, row.EXAMINE_SCORE);

            Assert.True(EXAMINEHelper.DeleteEXAMINE(_transaction, examine.EXAMINE_ID));
            Assert.Equal(0, EXAMINEHelper.GetEXAMINEDetail(_transaction, examine.EXAMINE_ID.Value).EXAMINE_STATE);
            Assert.False(EXAMINEHelper.SynchroEXAMINE(_transaction, new EXAMINEModel { EXAMINE_ID = -9104001 }));
            Assert.False(EXAMINEHelper.DeleteEXAMINE(_transaction, -9104001));
        }
    }
}
