// BILLHelper: bills saved with their lines, listed by service area and bill date with deleted
// ones hidden, and an invoice written back with its amounts split by the tax rate.
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BILLHelperTests
    {
        private readonly Transaction _transaction;

        public BILLHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void BillsAreListedAndInvoiceWrittenBack()
        {
            var march = new BILLModel { BILL_NO = "B9532001", SERVERPART_ID = 9532001, BILL_DATE = "2024/03/05", BILL_STATE = 1, DUTY_PARAGRAPH = 13, INVOICE_TAXAMOUNT = 112.9m, INVOICE_AMOUNT = 99.9m,
                DetailList = new List<BILLDETAILModel> { new BILLDETAILModel { ITEM_NAME = "rent" } } };
            var april = new BILLModel { BILL_NO = "B9532002", SERVERPART_ID = 9532001, BILL_DATE = "2024/04/05", BILL_STATE = 1 };
            Assert.True(BILLHelper.SynchroBILL(_transaction, march));
            Assert.True(BILLHelper.SynchroBILL(_transaction, april));
            // The April bill is deleted, so the list below hides it even though it meets the
            // filters.
            Assert.True(BILLHelper.DeleteBILL(_transaction, april.BILL_ID));

            int total = 0;
            // Area 9532001 from 2024/03/01 on matches both bills, yet only March is returned.
            var found = BILLHelper.GetBILLList(_transaction, ref total, new SearchModel<BILLSearchModel>
            {
                SearchParameter = new BILLSearchModel { SERVERPART_IDS = "9532001", BILL_DATE_Start = "2024/03/01" }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(march.BILL_ID, Assert.Single(found).BILL_ID);

            string error = "";
            // An unknown bill number fails and puts 票据单号不存在！ in error.
            Assert.False(BILLHelper.WriteBackInvoice(_transaction, new WriteBackInvoiceModel { BillNo = "B9532999", BillAmount = 1 }, ref error));
            Assert.Equal("票据单号不存在！", error);
            // 113 at the bill's rate of 13 splits into 113 / 1.13 = 100 plus 13 of tax, the values
            // asserted below.
            Assert.True(BILLHelper.WriteBackInvoice(_transaction, new WriteBackInvoiceModel { BillNo = "B9532001", SerialNo = "S1", BillAmount = 113m, BillDate = "2024/03/31" }, ref error));
            var bill = BILLHelper.GetBILLDetail(_transaction, march.BILL_ID, null);
            Assert.Equal(100m, bill.BILL_AMOUNT);
            Assert.Equal(13m, bill.TAX_PRICE);
            // Each tail difference is 0.1, which fits 113 against the bill's 112.9 and 100 against
            // its 99.9.
            Assert.Equal(0.1m, bill.TAXTAIL_DIFFERENCE);
            Assert.Equal(0.1m, bill.TAIL_DIFFERENCE);
            // The write-back sets the bill's state to 9200.
            Assert.Equal((short)9200, bill.BILL_STATE);
            // The detail read also returns the bill's saved line.
            Assert.Equal("rent", Assert.Single(bill.DetailList).ITEM_NAME);
        }
    }
}
