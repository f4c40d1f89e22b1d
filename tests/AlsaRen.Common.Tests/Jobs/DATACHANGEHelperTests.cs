// DATACHANGEHelper: data-change records saved, listed by table with a keyword, updated only
// when they exist, and deleted.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class DATACHANGEHelperTests
    {
        private readonly Transaction _transaction;

        public DATACHANGEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// The helper lists this test's table T_9539 sorted by DATACHANGE_ID. A keyword is searched
        /// in both OPERATE_DESC and STAFF_NAME, and a null keyword adds no keyword filter.
        /// </summary>
        private int?[] Ids(string keyword)
        {
            int total = 0;
            return DATACHANGEHelper.GetDATACHANGEList(_transaction, ref total, new SearchModel<DATACHANGEModel>
            {
                SearchParameter = new DATACHANGEModel { TABLE_NAME = "T_9539" },
                keyWord = keyword == null ? null : new KeyWord { Key = "OPERATE_DESC,STAFF_NAME", Value = keyword }, PageIndex = 1, PageSize = 10, SortStr = "DATACHANGE_ID"
            }).Select(d => d.DATACHANGE_ID).ToArray();
        }

        [Fact]
        public void ChangesAreSavedListedEditedAndDeleted()
        {
            var price = new DATACHANGEModel { TABLE_NAME = "T_9539", TABLE_ID = 1, OPERATE_DESC = "price changed", STAFF_NAME = "ann" };
            var name = new DATACHANGEModel { TABLE_NAME = "T_9539", TABLE_ID = 2, OPERATE_DESC = "name changed", STAFF_NAME = "bob" };
            Assert.True(DATACHANGEHelper.SynchroDATACHANGE(_transaction, price));
            Assert.True(DATACHANGEHelper.SynchroDATACHANGE(_transaction, name));
            // This record belongs to another table, so the table filter leaves it out and only two
            // ids come back.
            Assert.True(DATACHANGEHelper.SynchroDATACHANGE(_transaction, new DATACHANGEModel { TABLE_NAME = "T_9549", OPERATE_DESC = "price changed" }));
            int?[] ids = Ids(null);
            Assert.Equal(2, ids.Length);
            // The ids are sorted, so the first is taken as price's, which holds when ids grow in
            // save order.
            price.DATACHANGE_ID = ids[0];
            name.DATACHANGE_ID = ids[1];
            // "bob" matches only name's STAFF_NAME.
            Assert.Equal(new[] { name.DATACHANGE_ID }, Ids("bob"));

            price.OPERATE_DESC = "price reset";
            // price now has an id, so this call updates it instead of inserting.
            Assert.True(DATACHANGEHelper.SynchroDATACHANGE(_transaction, price));
            Assert.Equal("price reset", DATACHANGEHelper.GetDATACHANGEDetail(_transaction, price.DATACHANGE_ID.Value).OPERATE_DESC);
            // An id with no row gives false rather than a new insert.
            Assert.False(DATACHANGEHelper.SynchroDATACHANGE(_transaction, new DATACHANGEModel { DATACHANGE_ID = -9539001 }));

            // After name is deleted, only price's id is listed.
            Assert.True(DATACHANGEHelper.DeleteDATACHANGE(_transaction, name.DATACHANGE_ID));
            Assert.Equal(new[] { price.DATACHANGE_ID }, Ids(null));
        }
    }
}
