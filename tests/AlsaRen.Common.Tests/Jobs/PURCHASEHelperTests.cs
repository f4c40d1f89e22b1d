// PURCHASEHelper: purchase orders saved, listed by supplier, state list and whole-day range, soft-deleted.
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class PURCHASEHelperTests
    {
        private const int Supplier = 9158001;
        private readonly Transaction _transaction;

        public PURCHASEHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        private PURCHASEModel Add(string code, int state, string date)
        {
            var order = new PURCHASEModel { PURCHASE_CODE = code, SUPPLIER_ID = Supplier, PURCHASE_STATE = state, PURCHASE_DATE = date, PURCHASE_AMOUNT = 12.5 };
            Assert.True(PURCHASEHelper.SynchroPURCHASE(_transaction, order));
            return order;
        }

        [Fact]
        public void OrdersAreListedByStateAndDayThenSoftDeleted()
        {
            var first = Add("p158a", 1, "2023/05/03 23:59:00");
            Add("p158b", 2, "2023/05/03 08:00:00");
            Add("p158c", 3, "2023/05/03 08:00:00");
            Add("p158d", 1, "2023/05/04 00:00:00");

            int total = 0;
            var found = PURCHASEHelper.GetPURCHASEList(_transaction, ref total, new SearchModel<PURCHASEModel>
            {
                SearchParameter = new PURCHASEModel { SUPPLIER_ID = Supplier, PURCHASE_STATES = "1,2", PURCHASE_DATE_Start = "2023/05/03", PURCHASE_DATE_End = "2023/05/03 12:00" },
                SortStr = "PURCHASE_CODE", PageIndex = 1, PageSize = 10
            });
            Assert.Equal(2, total);
            Assert.Equal("p158a", found[0].PURCHASE_CODE);
            Assert.Equal(12.5, found[0].PURCHASE_AMOUNT);
            Assert.Empty(PURCHASEHelper.GetPURCHASEList(_transaction, ref total, new SearchModel<PURCHASEModel> { SearchParameter = new PURCHASEModel(), PageIndex = 1, PageSize = 10 }));

            Assert.True(PURCHASEHelper.DeletePURCHASE(_transaction, first.PURCHASE_ID));
            Assert.Equal(0, PURCHASEHelper.GetPURCHASEDetail(_transaction, first.PURCHASE_ID.Value).PURCHASE_STATE);
            Assert.False(PURCHASEHelper.SynchroPURCHASE(_transaction, new PURCHASEModel { PURCHASE_ID = -9158001 }));
            Assert.False(PURCHASEHelper.DeletePURCHASE(_transaction, -9158001));
        }
    }
}
