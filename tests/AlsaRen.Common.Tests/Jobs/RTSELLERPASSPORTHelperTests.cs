// RTSELLERPASSPORTHelper: a seller's user passports, listed by user ids and by whole warehouse ids
// inside their comma-separated warehouse lists, and deleted.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class RTSELLERPASSPORTHelperTests
    {
        private readonly Transaction _transaction;

        public RTSELLERPASSPORTHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// Lists seller 9185's passports for the two users, sorted by USER_ID and optionally
        /// narrowed to warehouseIds, and keeps only the user ids. The stray " x" in USER_IDS must
        /// not break the search.
        /// </summary>
        private int?[] Users(string warehouseIds)
        {
            return RTSELLERPASSPORTHelper.GetRTSELLERPASSPORTList(_transaction, new SearchModel<RTSELLERPASSPORTModel>
            {
                SearchParameter = new RTSELLERPASSPORTModel { SELLER_ID = 9185, USER_IDS = "9185001,9185002, x", WAREHOUSE_IDS = warehouseIds },
                PageIndex = 1, PageSize = 10, SortStr = "USER_ID"
            }).Select(p => p.USER_ID).ToArray();
        }

        [Fact]
        public void PassportsAreFoundByWholeWarehouseIds()
        {
            // Warehouse 918501 is a prefix of 9185011, so a plain substring match on the comma
            // lists would mix the two up.
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_WAREHOUSE (WAREHOUSE_ID) VALUES (918501), (9185011)");
            var first = new RTSELLERPASSPORTModel { SELLER_ID = 9185, USER_ID = 9185001, WAREHOUSE_ID = "3,9185011,5", STATE = 1 };
            // Synchro writes the generated RTSELLERPASSPORT_ID back into first, and the delete
            // below relies on that id.
            Assert.True(RTSELLERPASSPORTHelper.SynchroRTSELLERPASSPORT(_transaction, first));
            Assert.True(RTSELLERPASSPORTHelper.SynchroRTSELLERPASSPORT(_transaction, new RTSELLERPASSPORTModel { SELLER_ID = 9185, USER_ID = 9185002, WAREHOUSE_ID = "918501", STATE = 1 }));

            // 9185011 sits in the middle of "3,9185011,5" and matches only that list. 918501
            // matches only user 9185002's list, not the longer id that begins with it. Null
            // applies no warehouse filter, so both users come back.
            Assert.Equal(new int?[] { 9185001 }, Users("9185011"));
            Assert.Equal(new int?[] { 9185002 }, Users("918501"));
            Assert.Equal(new int?[] { 9185001, 9185002 }, Users(null));

            Assert.True(RTSELLERPASSPORTHelper.DeleteRTSELLERPASSPORT(_transaction, first.RTSELLERPASSPORT_ID));
            // Once deleted, the passport reads back as an empty model whose id is null.
            Assert.Null(RTSELLERPASSPORTHelper.GetRTSELLERPASSPORTDetail(_transaction, first.RTSELLERPASSPORT_ID.Value).RTSELLERPASSPORT_ID);
            Assert.False(RTSELLERPASSPORTHelper.DeleteRTSELLERPASSPORT(_transaction, first.RTSELLERPASSPORT_ID));
        }
    }
}
