/*
 * Tests the sale-header query and its totals against rows written inside the shared database
 * transaction. A random service area with one shop is created, and five sales are written through
 * Sale. The paged overload is then queried by shop list and day range, and again by area and
 * single day. The string overload is queried by area code, shop code and date range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class YSSELLMASTERHelperTests
    {
        private readonly Transaction _transaction;

        public YSSELLMASTERHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// Writes one header row for shop SHJ with INTERNAL_AMOUNT fixed at 0; a null payType,
        /// coupon or desc is passed as a parameter value.
        /// </summary>
        private void Sale(string sp, string code, long date, int state, int? payType, int? coupon, decimal cash, decimal amount, string desc = null)
        {
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_SELLDATA.T_YSSELLMASTER (SELLMASTER_CODE, SERVERPARTCODE, SHOPCODE, SELLMASTER_DATE, SELLMASTER_STATE, PAYMENT_TYPE, COUPON_TYPE,
                CASH_AMOUNT, INTERNAL_AMOUNT, SELLMASTER_AMOUNT, SELLMASTER_DESC) VALUES (@c, @sp, 'SHJ', @d, @s, @p, @cp, @cash, 0, @a, @desc)", new Dictionary<string, object>
                { { "c", code }, { "sp", sp }, { "d", date }, { "s", state }, { "p", payType }, { "cp", coupon }, { "cash", cash }, { "a", amount }, { "desc", desc } });
        }

        [Fact]
        public void SalesAreFilteredByShopAndDayAndTotalled()
        {
            // A random id in this range gives area and sale codes that are unlikely to clash with
            // rows already in the tables.
            int id = new Random().Next(9000000, 9900000);
            string sp = "J" + id;
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE) VALUES (@id, @sp)", new Dictionary<string, object> { { "id", id }, { "sp", sp } });
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_CODE, SHOPCODE) VALUES (@id, @sp, 'SHJ')", new Dictionary<string, object> { { "id", id }, { "sp", sp } });
            // A, B and C fall on 1 May with state 1 or 9, D is on the same day but has state 0,
            // and E is on 2 May; C at 23:59:59 is still expected, so the paged end day counts in
            // full.
            Sale(sp, sp + "A", 20260501100000, 1, 1000, null, 20, 20);
            Sale(sp, sp + "B", 20260501110000, 9, null, 2010, 0, 35);
            Sale(sp, sp + "C", 20260501235959, 9, 1010, null, 15.5m, 15.5m, "ALIPAY:12.5,WECHAT:3");
            Sale(sp, sp + "D", 20260501120000, 0, 1000, null, 9, 9);
            Sale(sp, sp + "E", 20260502090000, 1, 1000, null, 7, 7);

            int total = 0;
            var totals = new YSSELLMASTERTotalModel();
            var day = YSSELLMASTERHelper.GetYSSELLMASTERList(_transaction, ref total, new SearchModel<YSSELLMASTERModel>
            {
                SearchParameter = new YSSELLMASTERModel { SERVERPARTSHOP_ID = id + ",x", SELLMASTER_DATE_Start = "2026/05/01", SELLMASTER_DATE_End = "2026/05/01" },
                SortStr = "SELLMASTER_CODE", PageIndex = 1, PageSize = 10
            }, totals);
            Assert.Equal(new[] { sp + "A", sp + "B", sp + "C" }, day.Select(s => s.SELLMASTER_CODE));
            // B was written with INTERNAL_AMOUNT 0 and no payment type, yet 35 and its coupon type
            // 2010 are expected back.
            Assert.Equal(35m, day[1].INTERNAL_AMOUNT);
            Assert.Equal(2010, (int)day[1].PAYMENT_TYPE);
            // CASH expects only A's 20, without C's 15.5.
            Assert.Equal(20m, totals.CASH);
            Assert.Equal(12.5m, totals.OTHERPAY);
            Assert.Equal(18.5m, totals.TICKETBILL);

            // No paging values are set, and only E lies on 2 May.
            var byArea = YSSELLMASTERHelper.GetYSSELLMASTERList(_transaction, ref total, new SearchModel<YSSELLMASTERModel> { SearchParameter = new YSSELLMASTERModel { SERVERPART_ID = id, SELLMASTER_DATE = "2026/05/02" } });
            Assert.Equal(sp + "E", Assert.Single(byArea).SELLMASTER_CODE);

            // With D left out, these counts only fit if the end day is excluded in this overload;
            // both hyphenated and compact dates, and a code list holding an unknown code, are
            // accepted.
            Assert.Equal(3, YSSELLMASTERHelper.GetYSSELLMASTERList(_transaction, sp, "SHJ", null, "2026-05-01", "2026-05-02").Count);
            Assert.Equal(4, YSSELLMASTERHelper.GetYSSELLMASTERList(_transaction, sp + ",other", "SHJ", null, "20260501", "20260503").Count);
        }
    }
}
