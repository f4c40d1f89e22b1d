/*
 * Checks EXTRANETHelper on area 9000108: an extranet record is saved, found by area plus a partial
 * LOGUSERNAME keyword, updated, deleted, and then refused on a further save.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class EXTRANETHelperTests
    {
        private readonly Transaction _transaction;

        public EXTRANETHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void ExtranetIsWrittenUpdatedAndDeleted()
        {
            var model = new EXTRANETModel { SERVERPART_ID = 9000108, EXTRANET_IP = "127.0.0.1", VIDEOPORT = "8000", LOGUSERNAME = "admin" };
            Assert.True(EXTRANETHelper.SynchroEXTRANET(_transaction, model));
            // A successful insert writes the new EXTRANET_ID back into the model, and the update,
            // detail read and delete below all depend on that ID.
            Assert.NotNull(model.EXTRANET_ID);

            int total = 0;
            var found = EXTRANETHelper.GetEXTRANETList(_transaction, ref total, new SearchModel<EXTRANETModel>
            {
                SearchParameter = new EXTRANETModel { SERVERPART_ID = 9000108 }, keyWord = new KeyWord { Key = "LOGUSERNAME", Value = "adm" }, PageIndex = 1, PageSize = 10
            });
            // The keyword "adm" matches the stored "admin", and exactly one row comes back.
            Assert.Equal(model.EXTRANET_ID, Assert.Single(found).EXTRANET_ID);

            model.VIDEOPORT = "8001";
            Assert.True(EXTRANETHelper.SynchroEXTRANET(_transaction, model));
            Assert.Equal("8001", EXTRANETHelper.GetEXTRANETDetail(_transaction, model.EXTRANET_ID.Value).VIDEOPORT);
            Assert.True(EXTRANETHelper.DeleteEXTRANET(_transaction, model.EXTRANET_ID));
            // After the delete, the detail read returns an empty model with a null ID rather than
            // throwing.
            Assert.Null(EXTRANETHelper.GetEXTRANETDetail(_transaction, model.EXTRANET_ID.Value).EXTRANET_ID);
            Assert.False(EXTRANETHelper.SynchroEXTRANET(_transaction, model));
        }
    }
}
