// SERVERPARTSHOP_LOGHelper: a shop's change history listed by shop, trade list and whole-day range, newest first.
using System;
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SERVERPARTSHOP_LOGHelperTests
    {
        /// <summary>
        /// All four history rows use this shop id, and the filter names only it.
        /// </summary>
        private const int Shop = 9207001;
        private readonly Transaction _transaction;

        public SERVERPARTSHOP_LOGHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void HistoryIsListedByShopTradeAndDay()
        {
            // Rows a and b carry trades 10 and 20 on 2023-05-03; c has trade 30 that day, and d
            // has trade 10 on the next day.
            foreach (var (name, trade, date) in new[] { ("a", "10", new DateTime(2023, 5, 3, 9, 0, 0)), ("b", "20", new DateTime(2023, 5, 3, 23, 0, 0)), ("c", "30", new DateTime(2023, 5, 3, 10, 0, 0)), ("d", "10", new DateTime(2023, 5, 4)) })
                _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP_LOG (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPNAME, SHOPTRADE, BUSINESS_STATE, OPERATE_DATE) VALUES (@id, 9207, @n, @t, 1000, @d)",
                    new Dictionary<string, object> { { "id", Shop }, { "n", name }, { "t", trade }, { "d", date } });

            int total = 0;
            var found = SERVERPARTSHOP_LOGHelper.GetSERVERPARTSHOP_LOGList(_transaction, ref total, new SearchModel<SERVERPARTSHOP_LOGModel>
            {
                SearchParameter = new SERVERPARTSHOP_LOGModel { SERVERPARTSHOP_IDS = Shop.ToString(), SHOPTRADES = "10,20", OPERATE_DATE_Start = "2023/05/03", OPERATE_DATE_End = "2023/05/03 08:00" },
                SortStr = "OPERATE_DATE DESC", PageIndex = 1, PageSize = 10
            });
            Assert.Equal(2, total);
            // OPERATE_DATE DESC puts b at 23:00 before a at 09:00.
            Assert.Equal(new[] { "b", "a" }, new[] { found[0].SHOPNAME, found[1].SHOPNAME });
            // BUSINESS_STATE, written as 1000, comes back as a short.
            Assert.Equal((short)1000, found[0].BUSINESS_STATE);
        }
    }
}
