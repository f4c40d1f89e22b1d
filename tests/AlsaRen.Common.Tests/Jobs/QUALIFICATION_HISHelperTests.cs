/*
 * Saves two history records for a random supplier, then finds one of them with a keyword search on
 * its name. That row is then changed, saved back and read again by id. The same save call inserts
 * when the model has no QUALIFICATION_HIS_ID and updates when it has one, so the listed row can be
 * edited directly. Saving with an id that does not exist is expected to return false.
 */
using System;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.Coop.Merchant.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class QUALIFICATION_HISHelperTests
    {
        private readonly Transaction _transaction;

        public QUALIFICATION_HISHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void HistoryIsSavedFoundAndEdited()
        {
            // A random supplier id in 9000000–9899999 keeps these rows apart from other data in
            // the shared database.
            int supplier = new Random().Next(9000000, 9900000);
            // This model stores the end date as the integer 20301231 and the type as a short. The
            // second record carries only a name.
            Assert.True(QUALIFICATION_HISHelper.SynchroQUALIFICATION_HIS(_transaction, new QUALIFICATION_HISModel
            {
                SUPPLIER_ID = supplier, QUALIFICATION_NAME = "food licence", QUALIFICATION_TYPE = 2, QUALIFICATION_ENDDATE = 20301231, QUALIFICATION_STATE = 1
            }));
            Assert.True(QUALIFICATION_HISHelper.SynchroQUALIFICATION_HIS(_transaction, new QUALIFICATION_HISModel { SUPPLIER_ID = supplier, QUALIFICATION_NAME = "tax card" }));

            int total = 0;
            // Key names the column and Value the text to look for. "licence" matches "food
            // licence" but not "tax card", so total is 1.
            var found = QUALIFICATION_HISHelper.GetQUALIFICATION_HISList(_transaction, ref total, new SearchModel<QUALIFICATION_HISModel>
            {
                SearchParameter = new QUALIFICATION_HISModel { SUPPLIER_ID = supplier },
                keyWord = new KeyWord { Key = "QUALIFICATION_NAME", Value = "licence" },
                PageIndex = 1, PageSize = 10
            });
            Assert.Equal(1, total);
            QUALIFICATION_HISModel row = Assert.Single(found);
            Assert.Equal(20301231, row.QUALIFICATION_ENDDATE);
            Assert.Equal((short)2, row.QUALIFICATION_TYPE);

            // The listed row carries its QUALIFICATION_HIS_ID, so saving it updates in place
            // rather than adding a third record.
            row.QUALIFICATION_STATE = 0;
            row.QUALIFICATION_DESC = "expired";
            Assert.True(QUALIFICATION_HISHelper.SynchroQUALIFICATION_HIS(_transaction, row));
            QUALIFICATION_HISModel detail = QUALIFICATION_HISHelper.GetQUALIFICATION_HISDetail(_transaction, row.QUALIFICATION_HIS_ID.Value);
            Assert.Equal("expired", detail.QUALIFICATION_DESC);
            Assert.Equal((short)0, detail.QUALIFICATION_STATE);
            // The supplier id is expected to come through the update unchanged.
            Assert.Equal(supplier, detail.SUPPLIER_ID);
            // An id of -1 is not found, so the save returns false.
            Assert.False(QUALIFICATION_HISHelper.SynchroQUALIFICATION_HIS(_transaction, new QUALIFICATION_HISModel { QUALIFICATION_HIS_ID = -1 }));
        }
    }
}
