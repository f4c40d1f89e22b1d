/*
 * Saves one merchant detail on the fixture's shared transaction, finds it by owner unit and a bank
 * account fragment, edits it, reads it back, deletes it, and checks that saving it again fails.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BusinessManDetailHelperTests
    {
        private readonly Transaction _transaction;

        public BusinessManDetailHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void MerchantDetailIsSavedFoundEditedAndDeleted()
        {
            int unit = new Random().Next(9000000, 9900000);
            // A model with no OWNERUNITDETAIL_ID is saved as a new row.
            Assert.True(BusinessManDetailHelper.SynchroBusinessManDetail(_transaction, new BusinessManDetailModel { OWNERUNIT_ID = unit, OWNERUNIT_NAME = "商户甲", BANK_ACCOUNT = "6222001" }));
            int total = 0;
            // "2220" lies inside "6222001", so the keyword matches part of the value.
            var found = BusinessManDetailHelper.GetBusinessManDetailList(_transaction, ref total, new SearchModel<BusinessManDetailModel>
            {
                SearchParameter = new BusinessManDetailModel { OWNERUNIT_ID = unit }, keyWord = new KeyWord { Key = "BANK_ACCOUNT", Value = "2220" }, PageIndex = 1, PageSize = 10
            });
            BusinessManDetailModel detail = Assert.Single(found);

            detail.OWNERUNIT_TELEPHONE = "0551-1234";
            // With its id set, the found detail is saved as an update.
            Assert.True(BusinessManDetailHelper.SynchroBusinessManDetail(_transaction, detail));
            Assert.Equal("0551-1234", BusinessManDetailHelper.GetBusinessManDetailDetail(_transaction, detail.OWNERUNITDETAIL_ID.Value).OWNERUNIT_TELEPHONE);

            Assert.True(BusinessManDetailHelper.DeleteBusinessManDetail(_transaction, detail.OWNERUNITDETAIL_ID));
            // After the delete, the lookup returns a model whose id is null, not null itself.
            Assert.Null(BusinessManDetailHelper.GetBusinessManDetailDetail(_transaction, detail.OWNERUNITDETAIL_ID.Value).OWNERUNITDETAIL_ID);
            // Saving a deleted record returns false.
            Assert.False(BusinessManDetailHelper.SynchroBusinessManDetail(_transaction, detail));
        }
    }
}
