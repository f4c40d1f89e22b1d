// SALEADDRESSHelper: an order's delivery address saved, listed by order and updated.
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SALEADDRESSHelperTests
    {
        private readonly Transaction _transaction;

        public SALEADDRESSHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void AddressIsSavedListedByOrderAndUpdated()
        {
            // The model has no SALEADDRESS_ID, so the first save inserts and writes the new id
            // back into it. The second save then updates that same row.
            var address = new SALEADDRESSModel { SALEBILL_ID = 9192001, USER_NAME = "Sun", USER_SEX = 1, ADDRESS = "Hefei", ISVALID = 1, CREATE_DATE = new DateTime(2024, 3, 5, 9, 0, 0) };
            Assert.True(SALEADDRESSHelper.SynchroSALEADDRESS(_transaction, address));
            address.DOORPLATE = "12-3";
            Assert.True(SALEADDRESSHelper.SynchroSALEADDRESS(_transaction, address));

            // Single proves the second save didn't add a second row for bill 9192001.
            SALEADDRESSModel row = Assert.Single(SALEADDRESSHelper.GetSALEADDRESSList(_transaction, new SearchModel<SALEADDRESSModel>
            {
                SearchParameter = new SALEADDRESSModel { SALEBILL_ID = 9192001 }, PageIndex = 1, PageSize = 10
            }));
            Assert.Equal(address.SALEADDRESS_ID, row.SALEADDRESS_ID);
            Assert.Equal("12-3", row.DOORPLATE);
            // USER_SEX comes back as a short.
            Assert.Equal((short)1, row.USER_SEX);
            // The detail keeps the time of day in CREATE_DATE, not just the date.
            Assert.Equal(new DateTime(2024, 3, 5, 9, 0, 0), SALEADDRESSHelper.GetSALEADDRESSDetail(_transaction, row.SALEADDRESS_ID.Value).CREATE_DATE);
            // An id with no row makes the save return false.
            Assert.False(SALEADDRESSHelper.SynchroSALEADDRESS(_transaction, new SALEADDRESSModel { SALEADDRESS_ID = -9192001 }));
        }
    }
}
