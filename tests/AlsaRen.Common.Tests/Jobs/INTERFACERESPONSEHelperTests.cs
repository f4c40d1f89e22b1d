// INTERFACERESPONSEHelper: an interface's response definitions saved, listed, updated and deleted.
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class INTERFACERESPONSEHelperTests
    {
        private const int Interface = 9122001;
        private readonly Transaction _transaction;

        public INTERFACERESPONSEHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void ResponsesAreListedByInterfaceThenUpdatedAndDeleted()
        {
            // Saved with no INTERFACERESPONSE_ID, so each call inserts a new row; "b122" goes in
            // first, so only the name sort, not insert order, can put "a122" ahead.
            Assert.True(INTERFACERESPONSEHelper.SynchroINTERFACERESPONSE(_transaction, new INTERFACERESPONSEModel { INTERFACE_ID = Interface, INTERFACERESPONSE_NAME = "b122", INTERFACERESPONSE_FORMAT = 2 }));
            Assert.True(INTERFACERESPONSEHelper.SynchroINTERFACERESPONSE(_transaction, new INTERFACERESPONSEModel { INTERFACE_ID = Interface, INTERFACERESPONSE_NAME = "a122", INTERFACERESPONSE_FORMAT = 1 }));

            int total = 0;
            // Page 1 with page size 1, sorted by name: total still reports both matches for this
            // interface while only the first row, "a122", is returned.
            var found = INTERFACERESPONSEHelper.GetINTERFACERESPONSEList(_transaction, ref total, new SearchModel<INTERFACERESPONSEModel>
            {
                SearchParameter = new INTERFACERESPONSEModel { INTERFACE_ID = Interface }, SortStr = "INTERFACERESPONSE_NAME", PageIndex = 1, PageSize = 1
            });
            Assert.Equal(2, total);
            var first = Assert.Single(found);
            Assert.Equal("a122", first.INTERFACERESPONSE_NAME);
            // FORMAT reads back as a short, hence the cast to compare with the stored 1.
            Assert.Equal((short)1, first.INTERFACERESPONSE_FORMAT);

            // first now carries the id it was stored under, so this save updates that row rather
            // than inserting a third.
            first.INTERFACERESPONSE_COMMENT = "c122";
            Assert.True(INTERFACERESPONSEHelper.SynchroINTERFACERESPONSE(_transaction, first));
            Assert.Equal("c122", INTERFACERESPONSEHelper.GetINTERFACERESPONSEDetail(_transaction, first.INTERFACERESPONSE_ID.Value).INTERFACERESPONSE_COMMENT);
            Assert.True(INTERFACERESPONSEHelper.DeleteINTERFACERESPONSE(_transaction, first.INTERFACERESPONSE_ID));
            // A second delete of the same id returns false, as does a save whose negative id
            // matches no row.
            Assert.False(INTERFACERESPONSEHelper.DeleteINTERFACERESPONSE(_transaction, first.INTERFACERESPONSE_ID));
            Assert.False(INTERFACERESPONSEHelper.SynchroINTERFACERESPONSE(_transaction, new INTERFACERESPONSEModel { INTERFACERESPONSE_ID = -9122001 }));
        }
    }
}
