// RAWMATERIAL_RUNNINGHelper: raw material lines saved and listed by a type with its sub-types.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class RAWMATERIAL_RUNNINGHelperTests
    {
        private readonly Transaction _transaction;

        public RAWMATERIAL_RUNNINGHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void LinesAreListedUnderATypeAndItsSubTypes()
        {
            // Type tree: 9167002 is a child of 9167001, and 9167003 is a separate root (PID -1).
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_COMMODITYTYPE (COMMODITYTYPE_ID, COMMODITYTYPE_PID) VALUES (9167001, -1), (9167002, 9167001), (9167003, -1)");
            // One line per type, all named rm167 at price 2.5, saved in the order 9167002,
            // 9167001, 9167003.
            var models = new[] { 9167002, 9167001, 9167003 }.Select(t => new RAWMATERIAL_RUNNINGModel { RAWMATERIAL_TYPEID = t, RAWMATERIAL_NAME = "rm167", RAWMATERIAL_PURCHASEPRICE = 2.5 }).ToList();
            foreach (var model in models)
                Assert.True(RAWMATERIAL_RUNNINGHelper.SynchroRAWMATERIAL_RUNNING(_transaction, model));
            // The first save wrote the new id into models[0], so this second save updates its
            // price instead of adding a row.
            models[0].RAWMATERIAL_PURCHASEPRICE = 3.75;
            Assert.True(RAWMATERIAL_RUNNINGHelper.SynchroRAWMATERIAL_RUNNING(_transaction, models[0]));

            int total = 0;
            // Type filter "9167001" is expected to include its sub-type 9167002 but not the other
            // root 9167003. Sorting on RAWMATERIAL_TYPEID puts the parent's line first.
            var found = RAWMATERIAL_RUNNINGHelper.GetRAWMATERIAL_RUNNINGList(_transaction, ref total, new SearchModel<RAWMATERIAL_RUNNINGModel>
            {
                SearchParameter = new RAWMATERIAL_RUNNINGModel { RAWMATERIAL_NAME = "rm167", RAWMATERIAL_TYPEIDS = "9167001" },
                PageIndex = 1, PageSize = 10, SortStr = "RAWMATERIAL_TYPEID"
            });
            Assert.Equal(new int?[] { 9167001, 9167002 }, found.Select(m => m.RAWMATERIAL_TYPEID).ToArray());
            // found[1] is the 9167002 line, whose price was updated to 3.75.
            Assert.Equal(3.75, found[1].RAWMATERIAL_PURCHASEPRICE);
            // The 9167003 line is left out of the list but can still be read by its id.
            Assert.Equal("rm167", RAWMATERIAL_RUNNINGHelper.GetRAWMATERIAL_RUNNINGDetail(_transaction, models[2].RAWMATERIAL_RUNNING_ID.Value).RAWMATERIAL_NAME);
            // An id that matches no row makes the save return false.
            Assert.False(RAWMATERIAL_RUNNINGHelper.SynchroRAWMATERIAL_RUNNING(_transaction, new RAWMATERIAL_RUNNINGModel { RAWMATERIAL_RUNNING_ID = -9167001 }));
        }
    }
}
