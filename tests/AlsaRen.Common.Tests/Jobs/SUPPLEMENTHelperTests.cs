/*
 * Tests SUPPLEMENTHelper on one sale line. The line is saved, found by its ticket code, and
 * updated. An unknown id is refused, and after delete the detail call returns an empty model.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SUPPLEMENTHelperTests
    {
        private readonly Transaction _transaction;

        public SUPPLEMENTHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void SupplementIsWrittenFoundByTicketUpdatedAndDeleted()
        {
            // A unique ticket on each run, so the ticket filter returns only this line.
            string ticket = "T" + Guid.NewGuid().ToString("N").Substring(0, 12);
            var line = new SUPPLEMENTDetailModel { TICKETCODE = ticket, COMMODITY_NAME = "tea", SELLCOUNT = 2, FACTAMOUNT = 7, SELLDATA_DATE = "2024/03/05 21:00:00" };
            Assert.True(SUPPLEMENTHelper.SynchroSUPPLEMENT(_transaction, line));

            int total = 0;
            SUPPLEMENTDetailModel row = Assert.Single(SUPPLEMENTHelper.GetSUPPLEMENTList(_transaction, ref total, new SearchModel<SUPPLEMENTDetailModel>
            {
                SearchParameter = new SUPPLEMENTDetailModel { TICKETCODE = ticket }, PageIndex = 1, PageSize = 10
            }));
            Assert.Equal(line.SELLDATA_ID, row.SELLDATA_ID);
            // SELLDATA_DATE is a string, so it is compared as a parsed DateTime.
            Assert.Equal(new DateTime(2024, 3, 5, 21, 0, 0), DateTime.Parse(row.SELLDATA_DATE));

            line.FACTAMOUNT = 9;
            // line now has its SELLDATA_ID, so this call updates the amount.
            Assert.True(SUPPLEMENTHelper.SynchroSUPPLEMENT(_transaction, line));
            Assert.Equal(9, SUPPLEMENTHelper.GetSUPPLEMENTDetail(_transaction, line.SELLDATA_ID.Value).FACTAMOUNT);
            // An id with no row is not inserted.
            Assert.False(SUPPLEMENTHelper.SynchroSUPPLEMENT(_transaction, new SUPPLEMENTDetailModel { SELLDATA_ID = 999999991 }));
            Assert.True(SUPPLEMENTHelper.DeleteSUPPLEMENT(_transaction, line.SELLDATA_ID));
            // After delete the detail has a null id, so the row is gone.
            Assert.Null(SUPPLEMENTHelper.GetSUPPLEMENTDetail(_transaction, line.SELLDATA_ID.Value).SELLDATA_ID);
        }
    }
}
