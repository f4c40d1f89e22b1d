// PURCHASEDETAILHelper: purchase lines saved, listed with their goods' newest image, soft-deleted.
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class PURCHASEDETAILHelperTests
    {
        private readonly Transaction _transaction;

        public PURCHASEDETAILHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void LineIsListedWithItsNewestImageAndSoftDeleted()
        {
            // Both images belong to commodity 9157001 in T_SELLERCOMMODITY and differ only by
            // date.
            const string image = "INSERT INTO SELLER_STORAGE.T_IMAGE (IMAGE_ID, TABLE_ID, TABLE_NAME, IMAGE_URL, IMAGE_DATE) VALUES (@id, 9157001, 'T_SELLERCOMMODITY', @url, TO_DATE(@d,'YYYY/MM/DD'))";
            _transaction.ExecuteNonQuery(image, new Dictionary<string, object> { { "id", 9157001 }, { "url", "old.jpg" }, { "d", "2024/01/01" } });
            _transaction.ExecuteNonQuery(image, new Dictionary<string, object> { { "id", 9157002 }, { "url", "new.jpg" }, { "d", "2024/02/01" } });
            // IMAGE_PATH is given on save, but the listing replaces it with the newest image's
            // URL.
            var line = new PURCHASEDETAILModel { PURCHASE_ID = 9157001, SELLERCOMMODITY_ID = 9157001, COMMODITY_NAME = "pd157", PURCHASE_COUNT = 3, PURCHASEDETAIL_STATE = 1, IMAGE_PATH = "x" };
            Assert.True(PURCHASEDETAILHelper.SynchroPURCHASEDETAIL(_transaction, line));
            // The second save updates the count in place, so the list below holds one row.
            line.PURCHASE_COUNT = 4;
            Assert.True(PURCHASEDETAILHelper.SynchroPURCHASEDETAIL(_transaction, line));

            int total = 0;
            var found = PURCHASEDETAILHelper.GetPURCHASEDETAILList(_transaction, ref total, new SearchModel<PURCHASEDETAILModel>
            {
                SearchParameter = new PURCHASEDETAILModel { PURCHASE_ID = 9157001 }, PageIndex = 1, PageSize = 10
            });
            PURCHASEDETAILModel row = Assert.Single(found);
            Assert.Equal(4, row.PURCHASE_COUNT);
            // "new.jpg" has the later IMAGE_DATE, so it wins over "old.jpg".
            Assert.Equal("new.jpg", row.IMAGE_PATH);

            // The delete is soft: the state becomes 0 and the row stays readable.
            Assert.True(PURCHASEDETAILHelper.DeletePURCHASEDETAIL(_transaction, line.PURCHASEDETAIL_ID));
            Assert.Equal((short)0, PURCHASEDETAILHelper.GetPURCHASEDETAILDetail(_transaction, line.PURCHASEDETAIL_ID.Value).PURCHASEDETAIL_STATE);
            // An unknown id makes the save return false.
            Assert.False(PURCHASEDETAILHelper.SynchroPURCHASEDETAIL(_transaction, new PURCHASEDETAILModel { PURCHASEDETAIL_ID = -9157001 }));
        }
    }
}
