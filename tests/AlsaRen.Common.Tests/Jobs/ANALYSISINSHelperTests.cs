/*
 * Saves two analysis insights for one random service area and lists them through comma-list
 * filters on area, type and format. It then updates and soft-deletes one insight through
 * ANALYSISINSHelper in the shared transaction.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class ANALYSISINSHelperTests
    {
        private readonly Transaction _transaction;

        public ANALYSISINSHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void InsightIsSavedFilteredByListsAndDisabled()
        {
            int sp = new Random().Next(9000000, 9900000);
            var ins = new ANALYSISINSModel { SERVERPART_ID = sp, ANALYSISINS_TYPE = 1, ANALYSISINS_FORMAT = 2, ANALYSIS_CONTENT = "营收上涨", ANALYSISINS_STATE = 1, OPERATE_DATE = new DateTime(2024, 3, 5, 8, 0, 0) };
            Assert.True(ANALYSISINSHelper.SynchroANALYSISINS(_transaction, ins));
            // The second insight differs only in type, so the type filter alone decides between
            // the two.
            Assert.True(ANALYSISINSHelper.SynchroANALYSISINS(_transaction, new ANALYSISINSModel { SERVERPART_ID = sp, ANALYSISINS_TYPE = 3, ANALYSISINS_FORMAT = 2, ANALYSISINS_STATE = 1 }));

            int total = 0;
            // Each filter is a comma list. The x entry doesn't break SERVERPART_IDS, and the types
            // 1,2 leave out the type 3 insight.
            var found = ANALYSISINSHelper.GetANALYSISINSList(_transaction, ref total, new SearchModel<ANALYSISINSModel>
            {
                SearchParameter = new ANALYSISINSModel { SERVERPART_IDS = sp + ",x", ANALYSISINS_TYPES = "1,2", ANALYSISINS_FORMATS = "2" },
                PageIndex = 1, PageSize = 10
            });
            Assert.Equal(ins.ANALYSISINS_ID, Assert.Single(found).ANALYSISINS_ID);
            // OPERATE_DATE keeps its time of day through the save and the read.
            Assert.Equal(new DateTime(2024, 3, 5, 8, 0, 0), found[0].OPERATE_DATE);

            ins.ANALYSIS_CONTENT = "营收下降";
            Assert.True(ANALYSISINSHelper.SynchroANALYSISINS(_transaction, ins));
            // Delete keeps the row and its updated content, and sets ANALYSISINS_STATE to 0.
            Assert.True(ANALYSISINSHelper.DeleteANALYSISINS(_transaction, ins.ANALYSISINS_ID));
            ANALYSISINSModel detail = ANALYSISINSHelper.GetANALYSISINSDetail(_transaction, ins.ANALYSISINS_ID.Value);
            Assert.Equal("营收下降", detail.ANALYSIS_CONTENT);
            Assert.Equal((short)0, detail.ANALYSISINS_STATE);
            // An id with no row makes the delete return false.
            Assert.False(ANALYSISINSHelper.DeleteANALYSISINS(_transaction, -1));
        }
    }
}
