// PROJECTSPLITMONTHHelper: a project's monthly split saved as yyyyMM, listed by month range and project, soft-deleted.
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class PROJECTSPLITMONTHHelperTests
    {
        private const int Project = 9152001;
        private readonly Transaction _transaction;

        public PROJECTSPLITMONTHHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void MonthsAreListedByRangeAndProjectThenSoftDeleted()
        {
            var may = new PROJECTSPLITMONTHModel { BUSINESSPROJECT_ID = Project, STATISTICS_MONTH = "2023/05/15", STARTDATE = "2023/05/01", ENDDATE = "2023/05/31", REVENUE_AMOUNT = 1000.5, PROJECTSPLITMONTH_STATE = 1 };
            Assert.True(PROJECTSPLITMONTHHelper.SynchroPROJECTSPLITMONTH(_transaction, may));
            Assert.True(PROJECTSPLITMONTHHelper.SynchroPROJECTSPLITMONTH(_transaction, new PROJECTSPLITMONTHModel { BUSINESSPROJECT_ID = Project, STATISTICS_MONTH = "2023/06/01", PROJECTSPLITMONTH_STATE = 1 }));
            Assert.True(PROJECTSPLITMONTHHelper.SynchroPROJECTSPLITMONTH(_transaction, new PROJECTSPLITMONTHModel { BUSINESSPROJECT_ID = Project, STATISTICS_MONTH = "2023/04/30", PROJECTSPLITMONTH_STATE = 1 }));

            int total = 0;
            var found = PROJECTSPLITMONTHHelper.GetPROJECTSPLITMONTHList(_transaction, ref total, new SearchModel<PROJECTSPLITMONTHModel>
            {
                SearchParameter = new PROJECTSPLITMONTHModel { BUSINESSPROJECT_IDS = Project.ToString(), STATISTICS_MONTH_Start = "2023/05/01", STATISTICS_MONTH_End = "2023/06/01" }, SortStr = "STATISTICS_MONTH", PageIndex = 1, PageSize = 10
            });
            Assert.Equal(2, total);
            Assert.Equal(1000.5, found[0].REVENUE_AMOUNT);

            Assert.True(PROJECTSPLITMONTHHelper.DeletePROJECTSPLITMONTH(_transaction, may.PROJECTSPLITMONTH_ID));
            Assert.Equal((short)0, PROJECTSPLITMONTHHelper.GetPROJECTSPLITMONTHDetail(_transaction, may.PROJECTSPLITMONTH_ID.Value).PROJECTSPLITMONTH_STATE);
            Assert.False(PROJECTSPLITMONTHHelper.SynchroPROJECTSPLITMONTH(_transaction, new PROJECTSPLITMONTHModel { PROJECTSPLITMONTH_ID = -9152001 }));
        }
    }
}
