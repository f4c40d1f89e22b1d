// COMMODITYHelper: a commodity is saved with its derived code, barcode and price and the area's
// tills told to reload; hotkeys stay unique per area; lists and the standard list find it, and
// delete only sets its state to 0.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class COMMODITYHelperTests
    {
        private readonly Transaction _transaction;

        public COMMODITYHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        // Stands in for the socket service (SocketServiceUrl): gives the body of the command posted to it.
        private static Task<string> ListenForCommand(HttpListener listener)
        {
            listener.Prefixes.Add("http://127.0.0.1:8080/");
            listener.Start();
            // GetContext blocks, so it runs off the test thread while the save posts. Only the
            // first request is taken.
            return Task.Run(() =>
            {
                var context = listener.GetContext();
                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    // The body is URL-decoded so the test can match plain "ShopCodes=..." text.
                    string body = WebUtility.UrlDecode(reader.ReadToEnd());
                    // Closing the response completes the helper's request before the body is
                    // returned.
                    context.Response.Close();
                    return body;
                }
            });
        }

        [Fact]
        public async Task CommodityIsSavedListedAndRetired()
        {
            // Area code '908401' and province 9084340 feed the reload command and the province
            // copied onto the commodity.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME, PROVINCE_CODE, STATISTIC_TYPE) VALUES (9084001, '908401', 'area 84', 9084340, 1000)");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SERVERPART_CODE, SHOPCODE, SHOPTRADE) VALUES (9084001, 9084001, '908401', '01', 1000)");
            // The code has 8 digits, which is the length CreateBarCode turns into a 13-digit
            // barcode.
            var tea = new COMMODITYModel { COMMODITY_NAME = "tea 9084", COMMODITY_CODE = "12345678", SERVERPART_ID = 9084001, BUSINESSTYPE = 1000, COMMODITY_RETAILPRICE = 3, COMMODITY_STATE = 1, COMMODITY_HOTKEY = "K9" };
            // Disposing the listener stops it, freeing port 8080 once the command has been read.
            using (var listener = new HttpListener())
            {
                var command = ListenForCommand(listener);
                Assert.True(COMMODITYHelper.SynchroCOMMODITY(_transaction, tea, "340000"));
                // The shop code sent is the area code followed by the shop code: '908401' + '01'
                // gives 90840101.
                Assert.Contains("ShopCodes=90840101", await command);
            }
            // "26" and "00" go before the code, then an EAN-13 check digit. With weights 1 and 3
            // the digits 260012345678 sum to 96, so the check digit is 4.
            Assert.Equal("2600123456784", tea.COMMODITY_BARCODE);
            // The province comes from the area row (9084340), not from the "340000" argument.
            Assert.Equal(9084340, tea.PROVINCE_CODE);
            // A second commodity in the same area with hotkey K9 makes the save throw.
            Assert.Throws<Exception>(() => COMMODITYHelper.SynchroCOMMODITY(_transaction,
                new COMMODITYModel { COMMODITY_NAME = "water", COMMODITY_CODE = "1", SERVERPART_ID = 9084001, BUSINESSTYPE = 1000, COMMODITY_HOTKEY = "K9" }, "340000"));

            int total = 0;
            var listed = Assert.Single(COMMODITYHelper.GetCOMMODITYList(_transaction, ref total, new SearchModel<COMMODITYModel>
            {
                SearchParameter = new COMMODITYModel { SERVERPART_IDS = "9084001", COMMODITY_STATES = "1" }, PageIndex = 1, PageSize = 10
            }, "340000", null, "9084001"));
            Assert.Equal(tea.COMMODITY_ID, listed.COMMODITY_ID);
            // The current price listed equals the retail price saved, 3.
            Assert.Equal(3, listed.COMMODITY_CURRPRICE);
            // The standard list joins in the area's name.
            var std = Assert.Single(COMMODITYHelper.GetCommodityStdList(_transaction, 340000, "", "9084001", "", "", ref total));
            Assert.Equal("area 84", std.SERVERPART_NAME);

            // Delete keeps the commodity readable, with its state set to 0.
            Assert.True(COMMODITYHelper.DeleteCOMMODITY(_transaction, tea.COMMODITY_ID, "340000"));
            Assert.Equal(0, COMMODITYHelper.GetCOMMODITYDetail(_transaction, tea.COMMODITY_ID.Value, "340000").COMMODITY_STATE);
            Assert.False(COMMODITYHelper.SynchroCOMMODITY(_transaction, new COMMODITYModel { COMMODITY_ID = -9084, SERVERPART_ID = 9084001, COMMODITY_CODE = "1", COMMODITY_BARCODE = "1" }, "340000"));
            // A province argument that is not a number throws ArgumentException.
            Assert.Throws<ArgumentException>(() => COMMODITYHelper.DeleteCOMMODITY(_transaction, 1, "34x"));
        }

        [Fact]
        public void BarCodeCheckDigitWrapsToZeroAndOtherLengthsOnlyGetAZero()
        {
            // The digits 260000000000 sum to 20 under weights 1 and 3, so the check digit is (10 -
            // 0) % 10 = 0.
            Assert.Equal("2600000000000", COMMODITYHelper.CreateBarCode("00000000"));
            // A code that is not 8 digits just gets "0" appended.
            Assert.Equal("1230", COMMODITYHelper.CreateBarCode("123"));
        }
    }
}
