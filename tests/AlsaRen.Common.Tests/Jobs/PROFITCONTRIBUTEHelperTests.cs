// PROFITCONTRIBUTEHelper: monthly profit-contribution scores saved, listed by month range, nested by parent.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class PROFITCONTRIBUTEHelperTests
    {
        private const int Serverpart = 9151001;
        private readonly Transaction _transaction;

        public PROFITCONTRIBUTEHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        private PROFITCONTRIBUTEModel Add(int parent, string month, string shop)
        {
            var score = new PROFITCONTRIBUTEModel { PROFITCONTRIBUTE_PID = parent, SERVERPART_ID = Serverpart, SERVERPARTSHOP_ID = shop, STATISTICS_DATE = month, EVALUATE_SCORE = 88.5, PROFITCONTRIBUTE_STATE = 1 };
            Assert.True(PROFITCONTRIBUTEHelper.SynchroPROFITCONTRIBUTE(_transaction, score));
            return score;
        }

        [Fact]
        public void ScoresAreListedByMonthAndNestUnderTheirParent()
        {
            var area = Add(-1, "2023/05/01", "");
            var shop = Add(area.PROFITCONTRIBUTE_ID.Value, "2023/05/01", "s151");
            Add(-1, "2023/06/01", "");

            int total = 0;
            var found = PROFITCONTRIBUTEHelper.GetPROFITCONTRIBUTEList(_transaction, ref total, new SearchModel<PROFITCONTRIBUTEModel>
            {
                SearchParameter = new PROFITCONTRIBUTEModel { SERVERPART_IDS = Serverpart.ToString(), STATISTICS_DATE_Start = "2023/05/01", STATISTICS_DATE_End = "2023/05/20" }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(2, total);
            Assert.All(found, f => Assert.Equal(88.5, f.EVALUATE_SCORE));

            var tree = PROFITCONTRIBUTEHelper.GetNestingPROFITCONTRIBUTEList(_transaction, area.PROFITCONTRIBUTE_ID.ToString(), null);
            Assert.Equal(shop.PROFITCONTRIBUTE_ID, Assert.Single(Assert.Single(tree).children).node.PROFITCONTRIBUTE_ID);

            Assert.True(PROFITCONTRIBUTEHelper.DeletePROFITCONTRIBUTE(_transaction, shop.PROFITCONTRIBUTE_ID));
            Assert.Equal((short)0, PROFITCONTRIBUTEHelper.GetPROFITCONTRIBUTEDetail(_transaction, shop.PROFITCONTRIBUTE_ID.Value).PROFITCONTRIBUTE_STATE);
            Assert.False(PROFITCONTRIBUTEHelper.SynchroPROFITCONTRIBUTE(_transaction, new PROFITCONTRIBUTEModel { PROFITCONTRIBUTE_ID = -9151001 }));
        }
    }
}
