// INTERFACEHelper: interface registry rows saved, found by controller and keyword, updated and deleted.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class INTERFACEHelperTests
    {
        private readonly Transaction _transaction;

        public INTERFACEHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void InterfacesAreFoundByControllerAndKeywordThenDeleted()
        {
            // Two interfaces under controller Ctl119, with accept verbs 1 and 2.
            Assert.True(INTERFACEHelper.SynchroINTERFACE(_transaction, new INTERFACEModel { INTERFACE_NAME = "GetList119", INTERFACE_ROUTE = "api/a119", INTERFACE_CONTROLLER = "Ctl119", INTERFACE_ACCEPTVERBS = 1 }));
            Assert.True(INTERFACEHelper.SynchroINTERFACE(_transaction, new INTERFACEModel { INTERFACE_NAME = "Save119", INTERFACE_ROUTE = "api/b119", INTERFACE_CONTROLLER = "Ctl119", INTERFACE_ACCEPTVERBS = 2 }));

            int total = 0;
            var found = INTERFACEHelper.GetINTERFACEList(_transaction, ref total, new SearchModel<INTERFACEModel>
            {
                SearchParameter = new INTERFACEModel { INTERFACE_CONTROLLER = "Ctl119" }, keyWord = new KeyWord { Key = "INTERFACE_NAME,INTERFACE_DESC", Value = "List" }, PageIndex = 1, PageSize = 10
            });
            var row = Assert.Single(found);
            Assert.Equal("api/a119", row.INTERFACE_ROUTE);
            // Accept verbs are read back as short.
            Assert.Equal((short)1, row.INTERFACE_ACCEPTVERBS);

            row.INTERFACE_DESC = "d119";
            // Saving the found row, which now carries its id, updates it.
            Assert.True(INTERFACEHelper.SynchroINTERFACE(_transaction, row));
            Assert.Equal("d119", INTERFACEHelper.GetINTERFACEDetail(_transaction, row.INTERFACE_ID.Value).INTERFACE_DESC);
            Assert.True(INTERFACEHelper.DeleteINTERFACE(_transaction, row.INTERFACE_ID));
            // After deletion the detail call returns a model whose id is null, not a null
            // reference.
            Assert.Null(INTERFACEHelper.GetINTERFACEDetail(_transaction, row.INTERFACE_ID.Value).INTERFACE_ID);
            // A second delete of the same id returns false.
            Assert.False(INTERFACEHelper.DeleteINTERFACE(_transaction, row.INTERFACE_ID));
            // Saving a model whose id has no row returns false.
            Assert.False(INTERFACEHelper.SynchroINTERFACE(_transaction, new INTERFACEModel { INTERFACE_ID = -9119001 }));
        }

        [Fact]
        public void ResponsesAreGroupedUnderTheirInterface()
        {
            int total = 0;
            // Each interface here has only a name and controller Sub119.
            foreach (string name in new[] { "a119s", "b119s" })
                Assert.True(INTERFACEHelper.SynchroINTERFACE(_transaction, new INTERFACEModel { INTERFACE_NAME = name, INTERFACE_CONTROLLER = "Sub119" }));
            // Sorting by name makes ids[0] the 'a119s' interface and ids[1] the 'b119s' one.
            var ids = INTERFACEHelper.GetINTERFACEList(_transaction, ref total, new SearchModel<INTERFACEModel>
            {
                SearchParameter = new INTERFACEModel { INTERFACE_CONTROLLER = "Sub119" }, SortStr = "INTERFACE_NAME", PageIndex = 1, PageSize = 10
            }).Select(i => i.INTERFACE_ID).ToList();
            // Two responses go to the first interface and one to the second.
            foreach (var (id, name) in new[] { (ids[0], "r1"), (ids[0], "r2"), (ids[1], "r3") })
                Assert.True(INTERFACERESPONSEHelper.SynchroINTERFACERESPONSE(_transaction, new INTERFACERESPONSEModel { INTERFACE_ID = id, INTERFACERESPONSE_NAME = name }));

            // The controller argument is a comma-separated list, here with an entry holding a
            // quote; total counts the two interfaces, not their three responses.
            var grouped = INTERFACEHelper.GetInterfaceSubList(_transaction, ref total, null, "Sub119,x'", null, null, null, null);
            Assert.Equal(2, total);
            Assert.Equal(new[] { "r1", "r2" }, grouped.Single(g => g.INTERFACE_ID == ids[0]).INTERFACERESPONSESubList.Select(r => r.INTERFACERESPONSE_NAME).OrderBy(n => n));
            // Here total is 3, matching the three responses, while page 1 of size 2 returns only
            // two entries.
            Assert.Equal(2, INTERFACEHelper.GetInterfaceCombineList(_transaction, ref total, null, "Sub119", null, null, null, null, 1, 2).Count);
            Assert.Equal(3, total);
        }
    }
}
