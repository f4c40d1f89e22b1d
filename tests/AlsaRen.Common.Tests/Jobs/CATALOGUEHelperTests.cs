// CATALOGUEHelper: menu entries saved (an unknown id is inserted under that id), listed by
// parent with a keyword, updated, and deleted.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class CATALOGUEHelperTests
    {
        private readonly Transaction _transaction;

        public CATALOGUEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// Lists only the children of parent 9540000, sorted by CATALOGUE_ID, and returns just
        /// their ids. A null keyword leaves out the CATALOGUE_NAME filter entirely.
        /// </summary>
        private int?[] Ids(string keyword)
        {
            int total = 0;
            return CATALOGUEHelper.GetCATALOGUEList(_transaction, ref total, new SearchModel<CATALOGUEModel>
            {
                SearchParameter = new CATALOGUEModel { CATALOGUE_PID = 9540000 },
                keyWord = keyword == null ? null : new KeyWord { Key = "CATALOGUE_NAME", Value = keyword }, PageIndex = 1, PageSize = 10, SortStr = "CATALOGUE_ID"
            }).Select(c => c.CATALOGUE_ID).ToArray();
        }

        [Fact]
        public void EntriesAreSavedListedEditedAndDeleted()
        {
            // Id 9540001 is not in the table yet, so saving inserts the entry under exactly that
            // id, which the detail read below relies on.
            var fixedId = new CATALOGUEModel { CATALOGUE_ID = 9540001, CATALOGUE_PID = 9540000, CATALOGUE_NAME = "sales report" };
            // This entry has no id at all, so its save must assign one.
            var fresh = new CATALOGUEModel { CATALOGUE_PID = 9540000, CATALOGUE_NAME = "stock report" };
            Assert.True(CATALOGUEHelper.SynchroCATALOGUE(_transaction, fixedId));
            Assert.True(CATALOGUEHelper.SynchroCATALOGUE(_transaction, fresh));
            Assert.Equal("sales report", CATALOGUEHelper.GetCATALOGUEDetail(_transaction, 9540001).CATALOGUE_NAME);
            Assert.Equal(2, Ids(null).Length);
            // The keyword "sales" finds "sales report", so the name filter matches part of a name,
            // and it leaves out "stock report".
            Assert.Equal(new int?[] { 9540001 }, Ids("sales"));

            fixedId.CATALOGUE_URL = "/sales";
            // A second save with the same id changes the existing entry instead of adding another;
            // the count check below depends on that.
            Assert.True(CATALOGUEHelper.SynchroCATALOGUE(_transaction, fixedId));
            Assert.Equal("/sales", CATALOGUEHelper.GetCATALOGUEDetail(_transaction, 9540001).CATALOGUE_URL);

            Assert.True(CATALOGUEHelper.DeleteCATALOGUE(_transaction, 9540001));
            // After the delete only the entry without a fixed id is still listed under the parent.
            Assert.Single(Ids(null));
        }
    }
}
