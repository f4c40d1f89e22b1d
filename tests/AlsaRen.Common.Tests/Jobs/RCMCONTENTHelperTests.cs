// RCMCONTENTHelper: products handed over by a third party become recommendations of the mini
// program: a known barcode updates its recommendation, a new one is added with the app's owner.
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class RCMCONTENTHelperTests
    {
        private readonly Transaction _transaction;

        public RCMCONTENTHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void TransferredProductsUpdateOrAddRecommendations()
        {
            // Sign row for app id wx168 with owner 9168 "owner168". The new recommendation is
            // expected to take its WECHATAPPSIGN_ID and owner name from here.
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_WECHATAPPSIGN (WECHATAPPSIGN_ID, WECHATAPPSIGN_NAME, WECHATAPP_APPID, OWNERUNIT_ID, OWNERUNIT_NAME) VALUES (9168001, 'app168', 'wx168', 9168, 'owner168')");
            // The existing recommendation keeps barcode 690168 in CONTENT, is invalid (ISVALID 0)
            // and has the title "old".
            var known = new RCMCONTENTModel { RCMTAG_ID = 5, ITEM_ID = 0, CONTENT = "690168", TITLE = "old", ISVALID = 0, WECHATAPP_APPID = "wx168" };
            Assert.True(RCMCONTENTHelper.SynchroRCMCONTENT(_transaction, known));

            // Barcode 690168 matches the known recommendation, while 690169 has none and should
            // become a new one. TransferProduct returns nothing, so the results are read back
            // through the list.
            RCMCONTENTHelper.TransferProduct(_transaction, new List<SelectedProductModel>
            {
                new SelectedProductModel { ItemName = "tea", ItemBarCode = "690168", ItemIndex = 2, UpperState = 1, PayMethod = "cash", ProductRetailPrice = 9.5m, WechatAppSignAppId = "wx168" },
                new SelectedProductModel { ItemName = "nuts", ItemBarCode = "690169", ItemIndex = 3, UpperState = 1, ProductRetailPrice = 4m, WechatAppSignAppId = "wx168" },
            });

            int total = 0;
            // Sorting on CONTENT puts the 690168 row before the 690169 row.
            var found = RCMCONTENTHelper.GetRCMCONTENTList(_transaction, ref total, new SearchModel<RCMCONTENTModel>
            {
                SearchParameter = new RCMCONTENTModel { WECHATAPP_APPID = "wx168" }, PageIndex = 1, PageSize = 10, SortStr = "CONTENT"
            });
            // Two rows in total: the known barcode was updated, not added again.
            Assert.Equal(2, total);
            Assert.Equal(known.RCMCONTENT_ID, found[0].RCMCONTENT_ID);
            // The item name is the product name followed by its barcode in 【】 brackets.
            Assert.Equal("tea【690168】", found[0].ITEM_NAME);
            // The transfer turns ISVALID from 0 to 1.
            Assert.Equal(1, found[0].ISVALID);
            // RCMCONTENT_DESC is JSON, and the retail price is under COMMODITY_RETAILPRICE.
            Assert.Equal(9.5m, (decimal)JObject.Parse(found[0].RCMCONTENT_DESC)["COMMODITY_RETAILPRICE"]);
            // The added row takes the product name as its title.
            Assert.Equal("nuts", found[1].TITLE);
            Assert.Equal(9168001, found[1].WECHATAPPSIGN_ID);
            Assert.Equal("owner168", found[1].OWNERUNIT_NAME);
        }
    }
}
