// GOODSDELIVERHelper: delivery bills saved, listed by supplier, state and day with their tax total, soft-deleted.
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class GOODSDELIVERHelperTests
    {
        private const int Supplier = 9115001;
        private readonly Transaction _transaction;

        public GOODSDELIVERHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        private GOODSDELIVERModel Add(string code, short state, string date, double tax)
        {
            var bill = new GOODSDELIVERModel { GOODSDELIVER_CODE = code, SUPPLIER_ID = Supplier, DELIVER_STATE = state, DELIVER_DATE = date, ACTUAL_TAXAMOUNT = tax, ACTUAL_AMOUNT = 1 };
            Assert.True(GOODSDELIVERHelper.SynchroGOODSDELIVER(_transaction, bill));
            return bill;
        }

        [Fact]
        public void BillsAreFilteredByStateAndDayAndTotalTheirTax()
        {
            var first = Add("gd115a", 1, "2023/05/03 10:00:00", 10.5);
            Add("gd115b", 2, "2023/05/03 23:00:00", 4.25);
            Add("gd115c", 0, "2023/05/03 09:00:00", 100);
            Add("gd115d", 1, "2023/05/04 00:00:00", 100);

            int total = 0;
            decimal amount = 0;
            var found = GOODSDELIVERHelper.GetGOODSDELIVERList(_transaction, ref total, ref amount, new SearchModel<GOODSDELIVERModel>
            {
                SearchParameter = new GOODSDELIVERModel { SUPPLIER_ID = Supplier, DELIVER_DATE_Start = "2023/05/03", DELIVER_DATE_End = "2023/05/03 10:00" },
                PageIndex = 1, PageSize = 1, SortStr = "GOODSDELIVER_CODE"
            });
            Assert.Equal(2, total);
            Assert.Equal(14.75m, amount);
            Assert.Equal("gd115a", Assert.Single(found).GOODSDELIVER_CODE);
            Assert.Equal(2, GOODSDELIVERHelper.GetGOODSDELIVERList(_transaction, new SearchModel<GOODSDELIVERModel>
            {
                SearchParameter = new GOODSDELIVERModel { SUPPLIER_ID = Supplier, DELIVER_STATES = "0,2" }, PageIndex = 1, PageSize = 10
            }).Count);

            first.GOODSDELIVER_DESC = "changed";
            Assert.True(GOODSDELIVERHelper.SynchroGOODSDELIVER(_transaction, first));
            Assert.Equal("changed", GOODSDELIVERHelper.GetGOODSDELIVERDetail(_transaction, first.GOODSDELIVER_ID.Value).GOODSDELIVER_DESC);
            Assert.True(GOODSDELIVERHelper.DeleteGOODSDELIVER(_transaction, first.GOODSDELIVER_ID));
            Assert.Equal(0m, _transaction.ExecuteScalar("SELECT GOODSDELIVER_STATE FROM SELLER_STORAGE.T_GOODSDELIVER WHERE GOODSDELIVER_ID = " + first.GOODSDELIVER_ID));
            Assert.False(GOODSDELIVERHelper.SynchroGOODSDELIVER(_transaction, new GOODSDELIVERModel { GOODSDELIVER_ID = -9115001 }));
            Assert.False(GOODSDELIVERHelper.DeleteGOODSDELIVER(_transaction, null));
        }
    }
}
