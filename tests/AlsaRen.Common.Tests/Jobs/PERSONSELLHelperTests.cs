// PERSONSELLHelper: till sales written through SynchroPERSONSELL, listed by service area and shop.
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class PERSONSELLHelperTests
    {
        private readonly Transaction _transaction;

        public PERSONSELLHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void SaleIsListedWithItsPaySums()
        {
            // The shop row gives area 9147001 and shop P147 the short name ps147, which the
            // ShopNames filter matches.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPCODE, SHOPSHORTNAME, BUSINESS_TYPE) VALUES (9147001, 9147001, 'P147', 'ps147', 1)");
            var sale = new PERSONSELLModel { SERVERPART_ID = 9147001, SHOPCODE = "P147", TICKETBILL = 12.5, OTHERPAY = 2, ACTUAL_CASHPAY = 30, SELL_ENDDATE = "2024/03/05 18:00:00" };
            Assert.True(PERSONSELLHelper.SynchroPERSONSELL(_transaction, sale));

            int total = 0;
            var found = PERSONSELLHelper.GetPERSONSELLList(_transaction, ref total, new SearchModel<PERSONSELLModel>
            {
                SearchParameter = new PERSONSELLModel { SERVERPART_IDS = "9147001, x", ShopNames = "ps147", SELL_ENDDATE_Start = "2024/03/05", SELL_ENDDATE_End = "2024/03/05" },
                PageIndex = 1, PageSize = 10
            });
            PERSONSELLModel row = Assert.Single(found);
            Assert.Equal(sale.PERSONSELL_ID, row.PERSONSELL_ID);
            // MobilyPay is 14.5, which is TICKETBILL 12.5 plus OTHERPAY 2. RealActualCashpay
            // matches ACTUAL_CASHPAY, 30, in this case.
            Assert.Equal(14.5m, row.MobilyPay);
            Assert.Equal(30m, row.RealActualCashpay);

            sale.ACTUAL_CASHPAY = 40;
            // Saving with the id set updates the row in place, and the detail read returns the new
            // cash pay of 40.
            Assert.True(PERSONSELLHelper.SynchroPERSONSELL(_transaction, sale));
            Assert.Equal(40, PERSONSELLHelper.GetPERSONSELLDetail(_transaction, sale.PERSONSELL_ID.Value).ACTUAL_CASHPAY);
            // An id that matches no row returns false.
            Assert.False(PERSONSELLHelper.SynchroPERSONSELL(_transaction, new PERSONSELLModel { PERSONSELL_ID = -9147001 }));
        }
    }
}
