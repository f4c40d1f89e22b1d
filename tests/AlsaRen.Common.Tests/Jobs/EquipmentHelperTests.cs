// EquipmentHelper: a till's state from its latest feedback row; today's revenue by region, area and shop, split inside and outside.
using System;
using System.Collections.Generic;
using System.Linq;
using SuperMap.RealEstate.CoreFrameWork;
using AlsaRen.Common.GeneralMethod;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class EquipmentHelperTests
    {
        private readonly Transaction _transaction;

        public EquipmentHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// Inserts one feedback row for the fixed till sp110/sh110/m110 with a ticket count of 7
        /// and version 12. Only the ID, connect time, IP and current sell amount vary between
        /// calls.
        /// </summary>
        private void Feedback(int id, DateTime date, decimal amount, string ip)
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_EXCHANGE.T_STATEFEEDBACK (STATEFEEDBACK_ID, CONNECT_DATE, CONNECT_IP, CURRENT_SELLAMOUNT, CURRENT_TICKETCOUNT, VERSION_NUM, SERVERPARTCODE, SHOPCODE, MACHINECODE) VALUES (@ID, @D, @IP, @A, 7, 12, 'sp110', 'sh110', 'm110')",
                new Dictionary<string, object> { { "ID", id }, { "D", date }, { "IP", ip }, { "A", amount } });
        }

        [Fact]
        public void MachineStateComesFromTheLatestFeedback()
        {
            // The latest row, 2 May, is inserted second, and the highest ID holds the oldest date.
            // Picking by insertion order or by ID would therefore fail the checks below.
            Feedback(9110001, new DateTime(2023, 5, 1, 8, 0, 0), 10.5m, "10.0.0.1");
            Feedback(9110002, new DateTime(2023, 5, 2, 8, 0, 0), 20.25m, "10.0.0.2");
            Feedback(9110003, new DateTime(2023, 4, 30, 8, 0, 0), 30m, "10.0.0.3");

            var state = EquipmentHelper.GetMachineState(_transaction, "sp110", "sh110", "m110");
            // The amount, the IP and the ticket count of 7 all have to come from the 2 May row.
            Assert.Equal(20.25m, state.Current_Amount);
            Assert.Equal("10.0.0.2", state.Machine_IP);
            Assert.Equal(7m, state.CurrentTicket_Count);
            // A till with no feedback yields a state object whose IP is null, not a null object.
            Assert.Null(EquipmentHelper.GetMachineState(_transaction, "sp110", "sh110", "none").Machine_IP);
        }
        [Fact]
        public void DailyReportSumsTodaysFeedbackByAreaAndShopRegion()
        {
            // The DIVISION_CODE dictionary entry is reused if it exists. Otherwise one is inserted
            // with ID 9110900, which the enum insert then falls back to.
            var explain = DictionaryHelper.GetFieldExplain("DIVISION_CODE", _transaction);
            if (explain == null)
                _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_DICTIONARY.T_FIELDEXPLAIN (FIELDEXPLAIN_ID, FIELDEXPLAIN_FIELD) VALUES (9110900, 'DIVISION_CODE')");
            Run("INSERT INTO PLATFORM_DICTIONARY.T_FIELDENUM (FIELDENUM_ID, FIELDEXPLAIN_ID, FIELDENUM_VALUE, FIELDENUM_NAME) VALUES (9110901, @e, '911000', 'p110')", ("e", explain?.FieldExplain_ID ?? 9110900));
            // The area's PROVINCE_CODE holds the enum row ID 9110901, not the enum value 911000
            // that the report is called with.
            Run("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME, PROVINCE_CODE, SPREGIONTYPE_ID, SPREGIONTYPE_NAME) VALUES (9110010, 'sp110d', 'area110', 9110901, 91101, 'east')");
            // Shop a110 has SHOPREGION 10 and b110 has 40. The report puts a110's amount in
            // RevenueA and b110's in RevenueB.
            foreach (var (id, code, shopRegion, name) in new[] { (9110011, "a110", 10, "inside"), (9110012, "b110", 40, "outside") })
                Run("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPCODE, SHOPREGION, SHOPSHORTNAME) VALUES (@id, 9110010, @c, @r, @n)", ("id", id), ("c", code), ("r", shopRegion), ("n", name));
            // Two rows fall today (100 with 4 tickets, and 50 with none), and a 999 row with 9
            // tickets falls yesterday.
            foreach (var (code, amount, count, day) in new[] { ("a110", 100, 4, DateTime.Today.AddHours(1)), ("b110", 50, 0, DateTime.Today.AddHours(2)), ("a110", 999, 9, DateTime.Today.AddDays(-1)) })
                Run("INSERT INTO HIGHWAY_STORAGE.T_STATEFEEDBACK (SERVERPARTCODE, SHOPCODE, CURRENT_SELLAMOUNT, CURRENT_SELLCOUNT, CONNECT_DATE) VALUES ('sp110d', @c, @a, @n, @d)", ("c", code), ("a", amount), ("n", count), ("d", day));

            // Only today's rows count: the total is 100 + 50 = 150, and the average ticket amount
            // is 150 / (4 + 0) = 37.5.
            var region = Assert.Single(EquipmentHelper.GetDailyRevenueReport(_transaction, "911000", "9110010", null));
            Assert.Equal(150m, region.node.TotalRevenue.TotalAmount);
            Assert.Equal(37.5m, region.node.TotalRevenue.AvgTicketAmount);
            Assert.Equal(100m, region.node.RevenueA.TotalAmount);
            Assert.Equal(50m, region.node.RevenueB.TotalAmount);
            var area = Assert.Single(region.children);
            // The one area node lists its two shops as children, in the order inside, outside.
            Assert.Equal(new[] { "inside", "outside" }, area.children.Select(c => c.node.ServerPartShop_Name));
        }

        [Fact]
        public void FeedbackListJoinsShopsAndCountsTheirTradesActiveGoods()
        {
            var explain = DictionaryHelper.GetFieldExplain("DIVISION_CODE", _transaction);
            if (explain == null)
                _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_DICTIONARY.T_FIELDEXPLAIN (FIELDEXPLAIN_ID, FIELDEXPLAIN_FIELD) VALUES (9110900, 'DIVISION_CODE')");
            // The 340000 enum is created only when it is missing. Its KeyID is then read back, so
            // the area's PROVINCE_CODE holds whatever ID the dictionary actually uses.
            if (string.IsNullOrEmpty(DictionaryHelper.GetFieldEnum("DIVISION_CODE", "340000", _transaction)?.KeyID))
                Run("INSERT INTO PLATFORM_DICTIONARY.T_FIELDENUM (FIELDENUM_ID, FIELDEXPLAIN_ID, FIELDENUM_VALUE, FIELDENUM_NAME) VALUES (9110902, @e, '340000', 'p')", ("e", explain?.FieldExplain_ID ?? 9110900));
            string province = DictionaryHelper.GetFieldEnum("DIVISION_CODE", "340000", _transaction).KeyID;
            Run("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME, PROVINCE_CODE) VALUES (9110210, 'sp110f', 'area110f', @p)", ("p", province));
            Run("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPCODE, SHOPNAME, SHOPTRADE) VALUES (9110211, 9110210, 'sh110f', 'shop110f', 9110)");
            // One feedback row falls today and one two days back. The today-to-today range keeps
            // only the first, whose CURRENT_CASHPAY of 12.5 appears as Current_Cash.
            foreach (var day in new[] { DateTime.Today.AddHours(1), DateTime.Today.AddDays(-2) })
                Run("INSERT INTO HIGHWAY_STORAGE.T_STATEFEEDBACK (SERVERPARTCODE, SHOPCODE, CURRENT_CASHPAY, CONNECT_DATE) VALUES ('sp110f', 'sh110f', 12.5, @d)", ("d", day));
            // Of the four commodities, two have trade 9110 with state 1, one has trade 9110 with
            // state 0, and one has trade 9111. PassCommCount of 2 counts only the active goods
            // that match the shop's SHOPTRADE 9110.
            foreach (var (id, trade, active) in new[] { (9110220, 9110, 1), (9110221, 9110, 1), (9110222, 9110, 0), (9110223, 9111, 1) })
                Run("INSERT INTO HIGHWAY_STORAGE.T_COMMODITY (COMMODITY_ID, BUSINESSTYPE, PROVINCE_CODE, COMMODITY_STATE, SERVERPART_ID) VALUES (@id, @t, @p, @s, 9110210)", ("id", id), ("t", trade), ("p", province), ("s", active));

            string today = DateTime.Today.ToString("yyyy/MM/dd");
            var state = Assert.Single(EquipmentHelper.GetStateFeedBackList(_transaction, "340000", "sp110f", null, "9110210", null, today, today));
            Assert.Equal("shop110f", state.ServerpartShop_Name);
            Assert.Equal(12.5m, state.Current_Cash);
            Assert.Equal(2m, state.PassCommCount);
        }

        /// <summary>
        /// Turns the name/value pairs into the dictionary that ExecuteNonQuery takes. A repeated
        /// parameter name would make ToDictionary throw.
        /// </summary>
        private void Run(string sql, params (string, object)[] values)
        {
            _transaction.ExecuteNonQuery(sql, values.ToDictionary(v => v.Item1, v => v.Item2));
        }
    }
}
