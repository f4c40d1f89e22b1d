// RTPAYMENTRECORDHelper: repayments split onto a receivable; voiding one recomputes the receivable's paid amount and balance.
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class RTPAYMENTRECORDHelperTests
    {
        private const int Payment = 9182001, Receivable = 9182002;
        private readonly Transaction _transaction;

        public RTPAYMENTRECORDHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void VoidingARepaymentRecomputesTheReceivable()
        {
            foreach (var (id, amount) in new[] { (Payment, 50), (Receivable, 100) })
                _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_PAYMENTCONFIRM (PAYMENTCONFIRM_ID, ACCOUNT_AMOUNT, ACTUAL_PAYMENT, PAYMENTCONFIRM_VALID) VALUES (@id, @a, 0, 1)", new Dictionary<string, object> { { "id", id }, { "a", amount } });
            foreach (var amount in new[] { 30.5, 20 })
                Assert.True(RTPAYMENTRECORDHelper.SynchroRTPAYMENTRECORD(_transaction, new RTPAYMENTRECORDModel { PAYMENTCONFIRM_ID = Payment, SEPARATE_ID = Receivable, SEPARATE_AMOUNT = amount, OPERATE_DATE = "2023/05/31", RTPAYMENTRECORD_VALID = 1, RTPAYMENTRECORD_DESC = "r182" }));
            int id30 = (int)(decimal)_transaction.ExecuteScalar("SELECT RTPAYMENTRECORD_ID FROM CONTRACT_STORAGE.T_RTPAYMENTRECORD WHERE SEPARATE_ID = 9182002 AND SEPARATE_AMOUNT = 30.5");
            Assert.Equal("2023/05/31", RTPAYMENTRECORDHelper.GetRTPAYMENTRECORDDetail(_transaction, id30).OPERATE_DATE);

            Assert.True(RTPAYMENTRECORDHelper.DeleteRTPAYMENTRECORD(_transaction, id30));
            Assert.Equal((short)0, RTPAYMENTRECORDHelper.GetRTPAYMENTRECORDDetail(_transaction, id30).RTPAYMENTRECORD_VALID);
            Assert.Equal(20m, _transaction.ExecuteScalar("SELECT ACTUAL_PAYMENT FROM CONTRACT_STORAGE.T_PAYMENTCONFIRM WHERE PAYMENTCONFIRM_ID = 9182002"));
            Assert.Equal(80m, _transaction.ExecuteScalar("SELECT CURRENTBALANCE FROM CONTRACT_STORAGE.T_PAYMENTCONFIRM WHERE PAYMENTCONFIRM_ID = 9182002"));
            Assert.Equal(20m, _transaction.ExecuteScalar("SELECT ACTUAL_PAYMENT FROM CONTRACT_STORAGE.T_PAYMENTCONFIRM WHERE PAYMENTCONFIRM_ID = 9182001"));
            Assert.False(RTPAYMENTRECORDHelper.DeleteRTPAYMENTRECORD(_transaction, -9182001));
            Assert.False(RTPAYMENTRECORDHelper.SynchroRTPAYMENTRECORD(_transaction, new RTPAYMENTRECORDModel { RTPAYMENTRECORD_ID = -9182001 }));
        }
    }
}
