// EquipmentHelper: a till's state is read from its latest feedback row.
using System;
using System.Collections.Generic;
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
    }
}
