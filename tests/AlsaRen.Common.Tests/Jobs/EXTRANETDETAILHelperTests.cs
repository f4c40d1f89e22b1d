/*
 * Checks that EXTRANETDETAILHelper inserts a detail row for extranet 9000107, finds it by list
 * search, updates and deletes it, and then refuses a save with the deleted ID.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class EXTRANETDETAILHelperTests
    {
        private readonly Transaction _transaction;

        public EXTRANETDETAILHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void DetailIsWrittenFoundUpdatedAndDeleted()
        {
            // The inserted model is not kept, so the row's ID is taken from the list result below.
            Assert.True(EXTRANETDETAILHelper.SynchroEXTRANETDETAIL(_transaction, new EXTRANETDETAILModel { EXTRANET_ID = 9000107, VEDIO_TYPE = 2, VIDEOIP = "127.0.0.1", LOGINPORT = "37777" }));

            int total = 0;
            var found = EXTRANETDETAILHelper.GetEXTRANETDETAILList(_transaction, ref total, new SearchModel<EXTRANETDETAILModel>
            {
                SearchParameter = new EXTRANETDETAILModel { EXTRANET_ID = 9000107 }, PageIndex = 1, PageSize = 10
            });
            EXTRANETDETAILModel row = Assert.Single(found);
            Assert.Equal(2, row.VEDIO_TYPE);

            row.LOGINPORT = "37778";
            Assert.True(EXTRANETDETAILHelper.SynchroEXTRANETDETAIL(_transaction, row));
            Assert.Equal("37778", EXTRANETDETAILHelper.GetEXTRANETDETAILDetail(_transaction, row.EXTRANETDETAIL_ID.Value).LOGINPORT);
            Assert.True(EXTRANETDETAILHelper.DeleteEXTRANETDETAIL(_transaction, row.EXTRANETDETAIL_ID));
            // The deleted row is gone rather than marked: its detail comes back as a model whose
            // EXTRANETDETAIL_ID is null.
            Assert.Null(EXTRANETDETAILHelper.GetEXTRANETDETAILDetail(_transaction, row.EXTRANETDETAIL_ID.Value).EXTRANETDETAIL_ID);
            // Saving the row again with its now-missing ID returns false instead of inserting it
            // anew.
            Assert.False(EXTRANETDETAILHelper.SynchroEXTRANETDETAIL(_transaction, row));
        }
    }
}
