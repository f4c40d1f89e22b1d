/*
 * Runs one seller through SELLERHelper in the shared test transaction. The first save inserts the
 * seller and fills SELLER_ID, and the name search and the province lookup then find it. A save
 * with that id updates the row, and the delete leaves it with SELLER_STATE 0. Each step reads what
 * the step before wrote, so the order matters.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SELLERHelperTests
    {
        private readonly Transaction _transaction;

        public SELLERHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void SellerIsWrittenFoundByNameOrProvinceAndSoftDeleted()
        {
            // The GUID suffix keeps the name unique, so Assert.Single can hold for the name search
            // below.
            string name = "seller-" + Guid.NewGuid().ToString("N");
            var seller = new SELLERModel { SELLER_NAME = name, PROVINCE = 9100001, SELLER_STATE = 1, SELLER_COMPANY = "co" };
            Assert.True(SELLERHelper.SynchroSELLER(_transaction, seller));
            Assert.NotNull(seller.SELLER_ID);

            int total = 0;
            var found = SELLERHelper.GetSELLERList(_transaction, ref total, new SearchModel<SELLERModel>
            {
                SearchParameter = new SELLERModel { SELLER_NAME = name }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(seller.SELLER_ID, Assert.Single(found).SELLER_ID);
            // Province 9100001 alone finds this seller, and with id and province both null the
            // lookup returns null.
            Assert.Equal(name, SELLERHelper.GetSELLERDetail(_transaction, null, 9100001).SELLER_NAME);
            Assert.Null(SELLERHelper.GetSELLERDetail(_transaction, null, null));

            seller.SELLER_COMPANY = "changed";
            Assert.True(SELLERHelper.SynchroSELLER(_transaction, seller));
            Assert.Equal("changed", SELLERHelper.GetSELLERDetail(_transaction, seller.SELLER_ID, null).SELLER_COMPANY);
            // An id with no stored row is refused with false rather than inserted.
            Assert.False(SELLERHelper.SynchroSELLER(_transaction, new SELLERModel { SELLER_ID = 999999991 }));

            Assert.True(SELLERHelper.DeleteSELLER(_transaction, seller.SELLER_ID));
            Assert.Equal((short)0, SELLERHelper.GetSELLERDetail(_transaction, seller.SELLER_ID, null).SELLER_STATE);
        }
    }
}
