// SENDRECPROINSTHelper: dispatch orders saved, listed by supplier, state list and whole-day range, soft-deleted.
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SENDRECPROINSTHelperTests
    {
        private const int Supplier = 9202001;
        private readonly Transaction _transaction;

        public SENDRECPROINSTHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        private SENDRECPROINSTModel Add(string code, short state, string date)
        {
            var order = new SENDRECPROINSTModel { SENDRECPROINST_CODE = code, SUPPLIER_ID = Supplier, SENDRECPROINST_STATE = state, SENDRECPROINST_DATE = date, TOTAL_PRICE = 88.8 };
            Assert.True(SENDRECPROINSTHelper.SynchroSENDRECPROINST(_transaction, order));
            return order;
        }

        [Fact]
        public void OrdersAreListedByStateAndDayThenSoftDeleted()
        {
            var first = Add("s202a", 1000, "2023/05/03 23:30:00");
            Add("s202b", 2000, "2023/05/03 08:00:00");
            Add("s202c", 9000, "2023/05/03 08:00:00");
            Add("s202d", 1000, "2023/05/04 00:00:00");

            int total = 0;
            var found = SENDRECPROINSTHelper.GetSENDRECPROINSTList(_transaction, ref total, new SearchModel<SENDRECPROINSTModel>
            {
                SearchParameter = new SENDRECPROINSTModel { SUPPLIER_IDS = Supplier.ToString(), SENDRECPROINST_STATES = "1000,2000", SENDRECPROINST_DATE_Start = "2023/05/03", SENDRECPROINST_DATE_End = "2023/05/03 12:00" },
                SortStr = "SENDRECPROINST_CODE", PageIndex = 1, PageSize = 10
            });
            Assert.Equal(2, total);
            Assert.Equal("s202a", found[0].SENDRECPROINST_CODE);
            Assert.Equal(88.8, found[0].TOTAL_PRICE);

            Assert.True(SENDRECPROINSTHelper.DeleteSENDRECPROINST(_transaction, first.SENDRECPROINST_ID));
            Assert.Equal((short)0, SENDRECPROINSTHelper.GetSENDRECPROINSTDetail(_transaction, first.SENDRECPROINST_ID.Value).SENDRECPROINST_STATE);
            Assert.False(SENDRECPROINSTHelper.SynchroSENDRECPROINST(_transaction, new SENDRECPROINSTModel { SENDRECPROINST_ID = -9202001 }));
        }
    }
}
