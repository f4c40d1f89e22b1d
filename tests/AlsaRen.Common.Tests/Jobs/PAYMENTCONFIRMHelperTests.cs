// PAYMENTCONFIRMHelper: a project's receivables saved with their month, listed by type, and voided unless repaid.
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class PAYMENTCONFIRMHelperTests
    {
        /// <summary>
        /// Business project that every receivable in the first test belongs to.
        /// </summary>
        private const int Project = 9141001;
        private readonly Transaction _transaction;

        public PAYMENTCONFIRMHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// Saves a valid receivable of the given type and amount, dated 2023/05/31, and checks that
        /// an id was assigned.
        /// </summary>
        private PAYMENTCONFIRMModel Add(string type, double amount)
        {
            var payment = new PAYMENTCONFIRMModel { BUSINESSPROJECT_ID = Project, ACCOUNT_TYPE = type, ACCOUNT_NAME = "fee" + type, ACCOUNT_AMOUNT = amount, ACCOUNT_DATE = "2023/05/31", PAYMENTCONFIRM_VALID = 1 };
            Assert.True(PAYMENTCONFIRMHelper.SynchroPAYMENTCONFIRM(_transaction, payment));
            Assert.NotNull(payment.PAYMENTCONFIRM_ID);
            return payment;
        }

        [Fact]
        public void ReceivablesAreListedByTypeAndOnlyUnpaidOnesAreVoided()
        {
            var rent = Add("2000", 100.5);
            var fee = Add("3000", 20);
            Add("4000", 1);

            int total = 0;
            // The type list 2000,3000 leaves out the 4000 row, so total is 2. Sorting on
            // ACCOUNT_TYPE puts the 2000 rent first, and its MANAGEMONTH is derived from the
            // 2023/05/31 date as 202305.
            var found = PAYMENTCONFIRMHelper.GetPAYMENTCONFIRMList(_transaction, ref total, new SearchModel<PAYMENTCONFIRMModel>
            {
                SearchParameter = new PAYMENTCONFIRMModel { BUSINESSPROJECT_ID = Project, ACCOUNT_TYPE = "2000,3000" }, SortStr = "ACCOUNT_TYPE", PageIndex = 1, PageSize = 10
            });
            Assert.Equal(2, total);
            Assert.Equal(100.5, found[0].ACCOUNT_AMOUNT);
            Assert.Equal(202305, found[0].MANAGEMONTH);

            // Valid repayment record pointing at the fee through SEPARATE_ID; this link is what
            // must block voiding the fee.
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_RTPAYMENTRECORD (RTPAYMENTRECORD_ID, SEPARATE_ID, RTPAYMENTRECORD_VALID) VALUES (9141001, @id, 1)",
                new Dictionary<string, object> { { "id", fee.PAYMENTCONFIRM_ID } });
            string failure = "";
            // The fee is refused with a reason in failure. The rent has no repayment, so it is
            // voided and stays readable with PAYMENTCONFIRM_VALID 0.
            Assert.False(PAYMENTCONFIRMHelper.DeletePAYMENTCONFIRM(_transaction, fee.PAYMENTCONFIRM_ID, ref failure));
            Assert.NotEqual("", failure);
            Assert.True(PAYMENTCONFIRMHelper.DeletePAYMENTCONFIRM(_transaction, rent.PAYMENTCONFIRM_ID, ref failure));
            Assert.Equal((short)0, PAYMENTCONFIRMHelper.GetPAYMENTCONFIRMDetail(_transaction, rent.PAYMENTCONFIRM_ID.Value).PAYMENTCONFIRM_VALID);
            // failure is reset so the next check proves that the unknown-id call writes its own
            // message.
            failure = "";
            Assert.False(PAYMENTCONFIRMHelper.DeletePAYMENTCONFIRM(_transaction, -9141001, ref failure));
            Assert.NotEqual("", failure);
        }
        [Fact]
        public void RepaymentIsCappedAtTheReceivableAndSplitFromThePayment()
        {
            // Payment 9141101 of 500 and receivable 9141102 of 100, both under project 9141100
            // with nothing paid yet.
            foreach (var (id, amount) in new[] { (9141101, 500), (9141102, 100) })
                _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_PAYMENTCONFIRM (PAYMENTCONFIRM_ID, BUSINESSPROJECT_ID, ACCOUNT_AMOUNT, ACTUAL_PAYMENT, PAYMENTCONFIRM_VALID) VALUES (@id, 9141100, @a, 0, 1)",
                    new Dictionary<string, object> { { "id", id }, { "a", amount } });

            // Records 120 against receivable 9141102, drawn from payment 9141101, which is named
            // through PAYMENTCONFIRM_PID.
            Assert.True(PAYMENTCONFIRMHelper.SavePaymentRecord(_transaction, new List<PAYMENTCONFIRMModel>
            {
                new PAYMENTCONFIRMModel { PAYMENTCONFIRM_ID = 9141102, PAYMENTCONFIRM_PID = 9141101, ACTUAL_PAYMENT = 120, PAYMENTDATE = "2023/05/31", STAFF_NAME = "clerk" }
            }));
            var receivable = PAYMENTCONFIRMHelper.GetPAYMENTCONFIRMDetail(_transaction, 9141102);
            // The 120 is capped at 100, so the receivable is paid 100 and its balance is 0. The
            // link row records 100 taken from the payment, whose balance drops from 500 − 100 to
            // 400. The remaining 20 is not applied anywhere.
            Assert.Equal(100, receivable.ACTUAL_PAYMENT);
            Assert.Equal(0, receivable.CURRENTBALANCE);
            Assert.Equal(100m, _transaction.ExecuteScalar("SELECT SEPARATE_AMOUNT FROM CONTRACT_STORAGE.T_RTPAYMENTRECORD WHERE SEPARATE_ID = 9141102 AND PAYMENTCONFIRM_ID = 9141101"));
            Assert.Equal(400m, _transaction.ExecuteScalar("SELECT CURRENTBALANCE FROM CONTRACT_STORAGE.T_PAYMENTCONFIRM WHERE PAYMENTCONFIRM_ID = 9141101"));
        }

        [Fact]
        public void AHistoricPaymentFillsTheLatestFreeRentBillElseOpensItsOwnBill()
        {
            // Three unpaid rent bills of type 1000, each for 500, dated April, May and August
            // 2023.
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_PAYMENTCONFIRM (PAYMENTCONFIRM_ID, BUSINESSPROJECT_ID, ACCOUNT_TYPE, ACCOUNT_AMOUNT, ACCOUNT_DATE, ACTUAL_PAYMENT, PAYMENTCONFIRM_VALID) VALUES " +
                "(9141201, 9141200, 1000, 500, 20230401, 0, 1), (9141202, 9141200, 1000, 500, 20230501, 0, 1), (9141203, 9141200, 1000, 500, 20230801, 0, 1)");
            // Historic payment of 120 against an amount of 300, accounted on 2023/06/30.
            PAYMENTCONFIRMModel Paid(int project, string type) => new PAYMENTCONFIRMModel { BUSINESSPROJECT_ID = project, ACCOUNT_TYPE = type, ACCOUNT_DATE = "2023/06/30", ACCOUNT_AMOUNT = 300, ACTUAL_PAYMENT = 120, PAYMENTDATE = "2023/07/01", STAFF_NAME = "clerk" };
            Assert.True(PAYMENTCONFIRMHelper.SaveHisPaymentAccount(_transaction, Paid(9141200, "1000")));
            // The May bill (9141202), the latest one before June 30, takes the 120 and drops to
            // 500 − 120 = 380. The earlier April bill and the later August bill stay unpaid.
            Assert.Equal(380m, _transaction.ExecuteScalar("SELECT CURRENTBALANCE FROM CONTRACT_STORAGE.T_PAYMENTCONFIRM WHERE PAYMENTCONFIRM_ID = 9141202"));
            Assert.Equal(0m, _transaction.ExecuteScalar("SELECT SUM(ACTUAL_PAYMENT) FROM CONTRACT_STORAGE.T_PAYMENTCONFIRM WHERE PAYMENTCONFIRM_ID IN (9141201, 9141203)"));

            // Project 9141250 has no bills, so a type 2000 receivable of 300 is opened with a
            // balance of 300 − 120 = 180. The 120 is linked to it from a type 9000 record created
            // as its payment.
            Assert.True(PAYMENTCONFIRMHelper.SaveHisPaymentAccount(_transaction, Paid(9141250, "2000")));
            Assert.Equal(180m, _transaction.ExecuteScalar("SELECT CURRENTBALANCE FROM CONTRACT_STORAGE.T_PAYMENTCONFIRM WHERE BUSINESSPROJECT_ID = 9141250 AND ACCOUNT_TYPE = 2000"));
            Assert.Equal(120m, _transaction.ExecuteScalar("SELECT B.SEPARATE_AMOUNT FROM CONTRACT_STORAGE.T_PAYMENTCONFIRM A, CONTRACT_STORAGE.T_RTPAYMENTRECORD B " +
                "WHERE A.BUSINESSPROJECT_ID = 9141250 AND A.ACCOUNT_TYPE = 9000 AND B.PAYMENTCONFIRM_ID = A.PAYMENTCONFIRM_ID"));
        }
    }
}
