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

        private void Feedback(int id, DateTime date, decimal amount, string ip)
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_EXCHANGE.T_STATEFEEDBACK (STATEFEEDBACK_ID, CONNECT_DATE, CONNECT_IP, CURRENT_SELLAMOUNT, CURRENT_TICKETCOUNT, VERSION_NUM, SERVERPARTCODE, SHOPCODE, MACHINECODE) VALUES (@ID, @D, @IP, @A, 7, 12, 'sp110', 'sh110', 'm110')",
                new Dictionary<string, object> { { "ID", id }, { "D", date }, { "IP", ip }, { "A", amount } });
        }

        [Fact]
        public void MachineStateComesFromTheLatestFeedback()
        {
            Feedback(9110001, new DateTime(2023, 5, 1, 8, 0, 0), 10.5m, "10.0.0.1");
            Feedback(9110002, new DateTime(2023, 5, 2, 8, 0, 0), 20.25m, "10.0.0.2");
            Feedback(9110003, new DateTime(2023, 4, 30, 8, 0, 0), 30m, "10.0.0.3");

            var state = EquipmentHelper.GetMachineState(_transaction, "sp110", "sh110", "m110");
            Assert.Equal(20.25m, state.Current_Amount);
            Assert.Equal("10.0.0.2", state.Machine_IP);
            Assert.Equal(7m, state.CurrentTicket_Count);
            Assert.Null(EquipmentHelper.GetMachineState(_transaction, "sp110", "sh110", "none").Machine_IP);
        }
        [Fact]
        public void DailyReportSumsTodaysFeedbackByAreaAndShopRegion()
        {
            var explain = DictionaryHelper.GetFieldExplain("DIVISION_CODE", _transaction);
            if (explain == null)
                _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_DICTIONARY.T_FIELDEXPLAIN (FIELDEXPLAIN_ID, FIELDEXPLAIN_FIELD) VALUES (9110900, 'DIVISION_CODE')");
            Run("INSERT INTO PLATFORM_DICTIONARY.T_FIELDENUM (FIELDENUM_ID, FIELDEXPLAIN_ID, FIELDENUM_VALUE, FIELDENUM_NAME) VALUES (9110901, @e, '911000', 'p110')", ("e", explain?.FieldExplain_ID ?? 9110900));
            Run("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME, PROVINCE_CODE, SPREGIONTYPE_ID, SPREGIONTYPE_NAME) VALUES (9110010, 'sp110d', 'area110', 9110901, 91101, 'east')");
            foreach (var (id, code, shopRegion, name) in new[] { (9110011, "a110", 10, "inside"), (9110012, "b110", 40, "outside") })
                Run("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPCODE, SHOPREGION, SHOPSHORTNAME) VALUES (@id, 9110010, @c, @r, @n)", ("id", id), ("c", code), ("r", shopRegion), ("n", name));
            foreach (var (code, amount, count, day) in new[] { ("a110", 100, 4, DateTime.Today.AddHours(1)), ("b110", 50, 0, DateTime.Today.AddHours(2)), ("a110", 999, 9, DateTime.Today.AddDays(-1)) })
                Run("INSERT INTO HIGHWAY_STORAGE.T_STATEFEEDBACK (SERVERPARTCODE, SHOPCODE, CURRENT_SELLAMOUNT, CURRENT_SELLCOUNT, CONNECT_DATE) VALUES ('sp110d', @c, @a, @n, @d)", ("c", code), ("a", amount), ("n", count), ("d", day));

            var region = Assert.Single(EquipmentHelper.GetDailyRevenueReport(_transaction, "911000", "9110010", null));
            Assert.Equal(150m, region.node.TotalRevenue.TotalAmount);
            Assert.Equal(37.5m, region.node.TotalRevenue.AvgTicketAmount);
            Assert.Equal(100m, region.node.RevenueA.TotalAmount);
            Assert.Equal(50m, region.node.RevenueB.TotalAmount);
            var area = Assert.Single(region.children);
            Assert.Equal(new[] { "inside", "outside" }, area.children.Select(c => c.node.ServerPartShop_Name));
        }

        private void Run(string sql, params (string, object)[] values)
        {
            _transaction.ExecuteNonQuery(sql, values.ToDictionary(v => v.Item1, v => v.Item2));
        }
    }
}
