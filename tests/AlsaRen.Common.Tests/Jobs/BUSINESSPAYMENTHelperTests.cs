/*
 * Round-trips payment records through BUSINESSPAYMENTHelper inside the shared fixture transaction.
 * Two payments are saved under one random project id, and a search by project and start day must
 * return only the first. That payment is then edited and soft-deleted through the id the search
 * returned. The detail read afterwards shows that deleting keeps the row and its edited revenue
 * but sets its status to 0, and saving with an id of -1 is refused.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BUSINESSPAYMENTHelperTests
    {
        private readonly Transaction _transaction;

        public BUSINESSPAYMENTHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void PaymentIsSavedFoundEditedAndMarkedDeleted()
        {
            int project = new Random().Next(9000000, 9900000);
            Assert.True(BUSINESSPAYMENTHelper.SynchroBUSINESSPAYMENT(_transaction, new BUSINESSPAYMENTModel { BUSINESSPROJECT_ID = project, STARTDATE = 19870301, ENDDATE = 19870331, ACTUAL_REVENUE = 1500.5, SERVERPARTSHOP_ID = "1,2", BUSINESSPAYMENT_STATUS = 1 }));
            // Same project with a different start day, so the start-day filter below must leave
            // this one out.
            Assert.True(BUSINESSPAYMENTHelper.SynchroBUSINESSPAYMENT(_transaction, new BUSINESSPAYMENTModel { BUSINESSPROJECT_ID = project, STARTDATE = 19870401, BUSINESSPAYMENT_STATUS = 1 }));

            int total = 0;
            var found = BUSINESSPAYMENTHelper.GetBUSINESSPAYMENTList(_transaction, ref total, new SearchModel<BUSINESSPAYMENTModel>
            {
                SearchParameter = new BUSINESSPAYMENTModel { BUSINESSPROJECT_ID = project, STARTDATE = 19870301 }, PageIndex = 1, PageSize = 10
            });
            BUSINESSPAYMENTModel payment = Assert.Single(found);
            Assert.Equal("1,2", payment.SERVERPARTSHOP_ID);
            Assert.Equal(19870331, payment.ENDDATE);

            payment.ACTUAL_REVENUE = 900;
            Assert.True(BUSINESSPAYMENTHelper.SynchroBUSINESSPAYMENT(_transaction, payment));
            Assert.True(BUSINESSPAYMENTHelper.DeleteBUSINESSPAYMENT(_transaction, payment.BUSINESSPAYMENT_ID));
            BUSINESSPAYMENTModel detail = BUSINESSPAYMENTHelper.GetBUSINESSPAYMENTDetail(_transaction, payment.BUSINESSPAYMENT_ID.Value);
            Assert.Equal(900, detail.ACTUAL_REVENUE);
            Assert.Equal((short)0, detail.BUSINESSPAYMENT_STATUS);
            // A model whose id matches no row makes the save return false instead of inserting a
            // new row.
            Assert.False(BUSINESSPAYMENTHelper.SynchroBUSINESSPAYMENT(_transaction, new BUSINESSPAYMENTModel { BUSINESSPAYMENT_ID = -1 }));
        }
    }
}
