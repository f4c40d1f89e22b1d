/*
 * Exercises PAYRECORDHelper against the shared database transaction. A payment row is written
 * through SynchroPAYRECORD and read back by order code through both list overloads and by id. It
 * is then rewritten with refund fields. A fresh order code each run keeps the single-match
 * assertions free of other rows.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class PAYRECORDHelperTests
    {
        /// <summary>
        /// Comes from the Database collection fixture, so the helper's later reads see the rows
        /// written earlier in the same transaction.
        /// </summary>
        private readonly Transaction _transaction;

        public PAYRECORDHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void PaymentIsWrittenFoundAndRefundUpdatesIt()
        {
            string order = "MO" + Guid.NewGuid().ToString("N");
            var model = new PAYRECORDModel { MOBILEORDER_CODE = order, PROVINCE_CODE = 340000, ORDER_AMOUNT = 20, FACTAMOUNT = 18.5, PAY_DATE = new DateTime(2024, 8, 1, 12, 0, 0), PAY_STATE = "1" };
            // The model has no id yet, so the save is expected to insert a row and write the new
            // PAYRECORD_ID back onto the model.
            Assert.True(PAYRECORDHelper.SynchroPAYRECORD(_transaction, model));
            Assert.NotNull(model.PAYRECORD_ID);

            PAYRECORDModel row = Assert.Single(PAYRECORDHelper.GetPAYRECORDList(_transaction, new SearchModel<PAYRECORDModel>
            {
                SearchParameter = new PAYRECORDModel { MOBILEORDER_CODE = order }, QueryType = 1, PageIndex = 1, PageSize = 10
            }));
            Assert.Equal(18.5, row.FACTAMOUNT);
            Assert.Equal(new DateTime(2024, 8, 1, 12, 0, 0), row.PAY_DATE);

            model.REFUND_FEE = 18.5;
            model.REFUND_DATE = new DateTime(2024, 8, 2);
            // The model now carries its id, so this save must update the existing row rather than
            // add a second one; the paged count of 1 below confirms it.
            Assert.True(PAYRECORDHelper.SynchroPAYRECORD(_transaction, model));
            int total = 0;
            PAYRECORDHelper.GetPAYRECORDList(_transaction, ref total, new SearchModel<PAYRECORDModel> { SearchParameter = new PAYRECORDModel { MOBILEORDER_CODE = order }, PageIndex = 1, PageSize = 10 });
            Assert.Equal(1, total);
            PAYRECORDModel detail = PAYRECORDHelper.GetPAYRECORDDetail(_transaction, model.PAYRECORD_ID.Value);
            Assert.Equal(18.5, detail.REFUND_FEE);
            Assert.Equal(new DateTime(2024, 8, 2), detail.REFUND_DATE);
            // An id that matches no row makes SynchroPAYRECORD return false instead of inserting.
            Assert.False(PAYRECORDHelper.SynchroPAYRECORD(_transaction, new PAYRECORDModel { PAYRECORD_ID = -9000142 }));
        }
    }
}
