/*
 * Saves one check detail, finds it again through id-list and keyword filters, and then updates it
 * in place. A negative id that does not exist must make the save return false instead of
 * inserting.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class CHECKDETAILHelperTests
    {
        private readonly Transaction _transaction;

        public CHECKDETAILHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void CheckDetailIsWrittenFoundAndUpdated()
        {
            // A GUID in "N" format makes the name unique, so the keyword filter can only match
            // this row.
            string name = "chk-" + Guid.NewGuid().ToString("N");
            // The fractional count and the timestamp with seconds show whether either is rounded
            // or truncated on the way through the database.
            var model = new CHECKDETAILModel { CHECKRAWMATERIAL_ID = 9000081, RAWMATERIAL_ID = 9000082, RAWMATERIAL_NAME = name, OVERPLUSCOUNT = 2.5, OPERATE_DATE = new DateTime(2024, 5, 6, 7, 8, 9) };
            Assert.True(CHECKDETAILHelper.SynchroCHECKDETAIL(_transaction, model));
            Assert.NotNull(model.CHECKDETAIL_ID);

            int total = 0;
            var found = CHECKDETAILHelper.GetCHECKDETAILList(_transaction, ref total, new SearchModel<CHECKDETAILModel>
            {
                SearchParameter = new CHECKDETAILModel { RAWMATERIAL_IDS = "9000082", CHECKDETAIL_IDS = model.CHECKDETAIL_ID + ",x" },
                keyWord = new KeyWord { Key = "RAWMATERIAL_NAME", Value = name }, PageIndex = 1, PageSize = 10
            });
            CHECKDETAILModel row = Assert.Single(found);
            // total is filled through ref with the full match count, here 1.
            Assert.Equal(1, total);
            Assert.Equal(2.5, row.OVERPLUSCOUNT);
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), row.OPERATE_DATE);

            model.OVERPLUSCOUNT = 4;
            Assert.True(CHECKDETAILHelper.SynchroCHECKDETAIL(_transaction, model));
            // The second save updated the same row, since reading the id assigned at insert
            // returns the new count of 4.
            Assert.Equal(4, CHECKDETAILHelper.GetCHECKDETAILDetail(_transaction, model.CHECKDETAIL_ID.Value).OVERPLUSCOUNT);
            // An id that does not exist makes the save return false.
            Assert.False(CHECKDETAILHelper.SynchroCHECKDETAIL(_transaction, new CHECKDETAILModel { CHECKDETAIL_ID = -9000081 }));
        }
    }
}
