// RTPAYMENTRECORDHelper: repayments split onto a receivable; voiding one recomputes the receivable's paid amount and balance;
// the list joins the paying and the receiving voucher.
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class RTPAYMENTRECORDHelperTests
    {
        /// <summary>
        /// Payment is the paying voucher and Receivable the voucher the repayments are split onto.
        /// </summary>
        private const int Payment = 9182001, Receivable = 9182002;
        private readonly Transaction _transaction;

        public RTPAYMENTRECORDHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void VoidingARepaymentRecomputesTheReceivable()
        {
            // Inserts the vouchers with account amounts of 50 and 100, both with ACTUAL_PAYMENT 0
            // and valid.
            foreach (var (id, amount) in new[] { (Payment, 50), (Receivable, 100) })
                _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_PAYMENTCONFIRM (PAYMENTCONFIRM_ID, ACCOUNT_AMOUNT, ACTUAL_PAYMENT, PAYMENTCONFIRM_VALID) VALUES (@id, @a, 0, 1)", new Dictionary<string, object> { { "id", id }, { "a", amount } });
            // Two repayments of 30.5 and 20 from Payment are split onto Receivable.
            foreach (var amount in new[] { 30.5, 20 })
                Assert.True(RTPAYMENTRECORDHelper.SynchroRTPAYMENTRECORD(_transaction, new RTPAYMENTRECORDModel { PAYMENTCONFIRM_ID = Payment, SEPARATE_ID = Receivable, SEPARATE_AMOUNT = amount, OPERATE_DATE = "2023/05/31", RTPAYMENTRECORD_VALID = 1, RTPAYMENTRECORD_DESC = "r182" }));
            // Finds the 30.5 record's id directly in the table; ExecuteScalar yields a decimal, so
            // it is cast to decimal and then to int.
            int id30 = (int)(decimal)_transaction.ExecuteScalar("SELECT RTPAYMENTRECORD_ID FROM CONTRACT_STORAGE.T_RTPAYMENTRECORD WHERE SEPARATE_ID = 9182002 AND SEPARATE_AMOUNT = 30.5");
            // OPERATE_DATE comes back in the same yyyy/MM/dd form it was saved in.
            Assert.Equal("2023/05/31", RTPAYMENTRECORDHelper.GetRTPAYMENTRECORDDetail(_transaction, id30).OPERATE_DATE);

            // Voiding the 30.5 repayment leaves only the 20 repayment valid.
            Assert.True(RTPAYMENTRECORDHelper.DeleteRTPAYMENTRECORD(_transaction, id30));
            Assert.Equal((short)0, RTPAYMENTRECORDHelper.GetRTPAYMENTRECORDDetail(_transaction, id30).RTPAYMENTRECORD_VALID);
            // Paid amounts are recomputed from the valid records, so the receivable's paid amount
            // is 20 and its balance is 100 - 20 = 80; the paying voucher's ACTUAL_PAYMENT is also
            // 20.
            Assert.Equal(20m, _transaction.ExecuteScalar("SELECT ACTUAL_PAYMENT FROM CONTRACT_STORAGE.T_PAYMENTCONFIRM WHERE PAYMENTCONFIRM_ID = 9182002"));
            Assert.Equal(80m, _transaction.ExecuteScalar("SELECT CURRENTBALANCE FROM CONTRACT_STORAGE.T_PAYMENTCONFIRM WHERE PAYMENTCONFIRM_ID = 9182002"));
            Assert.Equal(20m, _transaction.ExecuteScalar("SELECT ACTUAL_PAYMENT FROM CONTRACT_STORAGE.T_PAYMENTCONFIRM WHERE PAYMENTCONFIRM_ID = 9182001"));
            // Deleting an unknown record returns false.
            Assert.False(RTPAYMENTRECORDHelper.DeleteRTPAYMENTRECORD(_transaction, -9182001));
            Assert.False(RTPAYMENTRECORDHelper.SynchroRTPAYMENTRECORD(_transaction, new RTPAYMENTRECORDModel { RTPAYMENTRECORD_ID = -9182001 }));
        }

        [Fact]
        public void ListJoinsThePayingAndTheReceivingVoucher()
        {
            // Both vouchers share merchant 9182900. Only the receiving one, 9182102, has a project
            // and an account date, stored as the number 20230531.
            _transaction.ExecuteNonQuery(@"INSERT INTO CONTRACT_STORAGE.T_PAYMENTCONFIRM (PAYMENTCONFIRM_ID, ACCOUNT_AMOUNT, MERCHANTS_ID, BUSINESSPROJECT_ID, ACCOUNT_DATE)
                VALUES (9182101, 50, 9182900, NULL, NULL), (9182102, 100, 9182900, 9182300, 20230531)");
            // Project, contract-link, contract and service-area rows form the chain the list
            // follows to reach SERVERPART_NAME s182 and BUSINESSPROJECT_NAME p182.
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_BUSINESSPROJECT (BUSINESSPROJECT_ID, BUSINESSPROJECT_NAME, MERCHANTS_ID) VALUES (9182300, 'p182', 9182900)");
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_RTBUSINESSPROJECT (RTBUSINESSPROJECT_ID, BUSINESSPROJECT_ID, REGISTERCOMPACT_ID) VALUES (9182301, 9182300, 9182302)");
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_RTREGISTERCOMPACT (RTREGISTERCOMPACT_ID, REGISTERCOMPACT_ID, SERVERPART_ID) VALUES (9182303, 9182302, 9182304)");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME) VALUES (9182304, 's182')");
            // Two records of 30.5 and 20, both with descriptions that start with "l182".
            foreach (var amount in new[] { 30.5, 20 })
                Assert.True(RTPAYMENTRECORDHelper.SynchroRTPAYMENTRECORD(_transaction, new RTPAYMENTRECORDModel { PAYMENTCONFIRM_ID = 9182101, SEPARATE_ID = 9182102, SEPARATE_AMOUNT = amount, RTPAYMENTRECORD_VALID = 1, RTPAYMENTRECORD_DESC = "l182 " + amount }));
            int total = 0;
            // One row per page, sorted by SEPARATE_AMOUNT ascending, so page 1 holds the 20
            // record. MERCHANTS_ID is passed encrypted with ToEncrypt, while BUSINESSPROJECT_ID is
            // passed as plain text.
            var list = RTPAYMENTRECORDHelper.GetRTPAYMENTRECORDList(_transaction, ref total, new SearchModel<RTPAYMENTRECORDModel> { PageIndex = 1, PageSize = 1, SortStr = "SEPARATE_AMOUNT",
                SearchParameter = new RTPAYMENTRECORDModel { MERCHANTS_ID = 9182900.ToEncrypt(), BUSINESSPROJECT_ID = "9182300" }, keyWord = new KeyWord { Key = "RTPAYMENTRECORD_DESC", Value = "l182" } });
            // total counts both matching records, even though the page holds only one.
            Assert.Equal(2, total);
            var row = Assert.Single(list);
            // The expected 50 and 100 are the ACCOUNT_AMOUNT values inserted for the paying and
            // the receiving voucher, and 20230531 comes back as 2023/05/31.
            Assert.Equal((20.0, 50.0, 100.0, "2023/05/31"), (row.SEPARATE_AMOUNT, row.ACTUAL_PAYMENT, row.ACCOUNT_AMOUNT, row.ACCOUNT_DATE));
            // MERCHANTS_ID comes back in plain form, with the area and project names taken from
            // the joined rows.
            Assert.Equal(("9182900", "s182", "p182"), (row.MERCHANTS_ID, row.SERVERPART_NAME, row.BUSINESSPROJECT_NAME));
        }
    }
}
