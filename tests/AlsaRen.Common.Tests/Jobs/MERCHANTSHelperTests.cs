/*
 * Saves a merchant under a fresh code, finds it by code plus a name keyword containing an
 * apostrophe, then deletes it by setting MERCHANTS_STATE to 0. Ids that match no row make both
 * delete and save return false.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class MERCHANTSHelperTests
    {
        private readonly Transaction _transaction;

        public MERCHANTSHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void MerchantIsWrittenFoundByKeywordAndSoftDeleted()
        {
            string code = "M" + Guid.NewGuid().ToString("N");
            Assert.True(MERCHANTSHelper.SynchroMERCHANTS(_transaction, new MERCHANTSModel { MERCHANTS_CODE = code, MERCHANTS_NAME = "Tea O'House", PROVINCE_CODE = 340000, MERCHANTS_STATE = 1 }));

            int total = 0;
            // The keyword key names an unknown column before MERCHANTS_NAME and the value holds an
            // apostrophe; the search must still return the one row.
            MERCHANTSModel row = Assert.Single(MERCHANTSHelper.GetMERCHANTSList(_transaction, ref total, new SearchModel<MERCHANTSModel>
            {
                SearchParameter = new MERCHANTSModel { MERCHANTS_CODE = code }, keyWord = new KeyWord { Key = "NO_SUCH_COLUMN, MERCHANTS_NAME", Value = "O'House" }, PageIndex = 1, PageSize = 10
            }));
            Assert.Equal((short)1, row.MERCHANTS_STATE);

            Assert.True(MERCHANTSHelper.DeleteMERCHANTS(_transaction, row.MERCHANTS_ID));
            MERCHANTSModel detail = MERCHANTSHelper.GetMERCHANTSDetail(_transaction, row.MERCHANTS_ID.Value);
            // The name with its apostrophe reads back unchanged after the delete.
            Assert.Equal("Tea O'House", detail.MERCHANTS_NAME);
            Assert.Equal((short)0, detail.MERCHANTS_STATE);
            Assert.False(MERCHANTSHelper.DeleteMERCHANTS(_transaction, -9000129));
            Assert.False(MERCHANTSHelper.SynchroMERCHANTS(_transaction, new MERCHANTSModel { MERCHANTS_ID = -9000129 }));
        }
    }
}
