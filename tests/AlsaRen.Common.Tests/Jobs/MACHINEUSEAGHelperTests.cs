// MACHINEUSEAGHelper: a till's usage record saved, found by shop and keyword, soft-deleted by status.
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class MACHINEUSEAGHelperTests
    {
        private readonly Transaction _transaction;

        public MACHINEUSEAGHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void UsageIsFoundByShopAndKeywordThenSoftDeleted()
        {
            // Both rows share the shop codes; only this one has "front" in its name, a rent state
            // and an expiry.
            Assert.True(MACHINEUSEAGHelper.SynchroMACHINEUSEAG(_transaction, new MACHINEUSEAGModel { SERVERPARTCODE = "sp127", SHOPCODE = "sh127", MACHINECODE = "m1", MACHINENAME = "front till", RENTPAY_STATE = 1, EXPIRY_DATE = new DateTime(2024, 1, 31), MACHINEUSEAG_STATUS = 1 }));
            // The second row leaves RENTPAY_STATE and EXPIRY_DATE unset and must not match the
            // keyword.
            Assert.True(MACHINEUSEAGHelper.SynchroMACHINEUSEAG(_transaction, new MACHINEUSEAGModel { SERVERPARTCODE = "sp127", SHOPCODE = "sh127", MACHINECODE = "m2", MACHINENAME = "back till", MACHINEUSEAG_STATUS = 1 }));

            int total = 0;
            // The keyword key lists two columns; the lower-case machinename and the unknown NOSUCH
            // still let "front" find one row.
            var found = MACHINEUSEAGHelper.GetMACHINEUSEAGList(_transaction, ref total, new SearchModel<MACHINEUSEAGModel>
            {
                SearchParameter = new MACHINEUSEAGModel { SERVERPARTCODE = "sp127", SHOPCODE = "sh127" }, keyWord = new KeyWord { Key = "machinename,NOSUCH", Value = "front" }, PageIndex = 1, PageSize = 10
            });
            var row = Assert.Single(found);
            Assert.Equal("m1", row.MACHINECODE);
            Assert.Equal(new DateTime(2024, 1, 31), row.EXPIRY_DATE);
            // RENTPAY_STATE reads back as a short, hence the cast.
            Assert.Equal((short)1, row.RENTPAY_STATE);

            // Delete keeps the row and sets its status to 0; the detail still returns the name.
            Assert.True(MACHINEUSEAGHelper.DeleteMACHINEUSEAG(_transaction, row.MACHINEUSEAG_ID));
            var deleted = MACHINEUSEAGHelper.GetMACHINEUSEAGDetail(_transaction, row.MACHINEUSEAG_ID.Value);
            Assert.Equal((short)0, deleted.MACHINEUSEAG_STATUS);
            Assert.Equal("front till", deleted.MACHINENAME);
            // Save and delete both return false for a negative id that matches no row.
            Assert.False(MACHINEUSEAGHelper.SynchroMACHINEUSEAG(_transaction, new MACHINEUSEAGModel { MACHINEUSEAG_ID = -9127001 }));
            Assert.False(MACHINEUSEAGHelper.DeleteMACHINEUSEAG(_transaction, -9127001));
        }
    }
}
