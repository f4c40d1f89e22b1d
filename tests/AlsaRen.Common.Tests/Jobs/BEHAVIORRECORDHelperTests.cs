/*
 * Checks BEHAVIORRECORDHelper with two records of one user a day apart. Both are saved, then found
 * by user, day range, platform and type, and one is deleted. The merchant unit inserted first
 * gives the found record its OWNERUNIT_NAME.
 */
using System;
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BEHAVIORRECORDHelperTests
    {
        private readonly Transaction _transaction;

        public BEHAVIORRECORDHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void RecordTakesTheMerchantsUnitAndIsFoundByDayAndPlatform()
        {
            int user = new Random().Next(9000000, 9900000);
            // The unit takes the same id as the records' user and merchant ids, so the found
            // record can show 商家甲.
            new SuperMap.RealEstate.Coop.Merchant.Business.OWNERUNIT(_transaction) { OWNERUNIT_ID = user, OWNERUNIT_NAME = "商家甲" }.Insert();
            var record = new BEHAVIORRECORDModel { USER_ID = user, BUSINESSMAN_ID = user, BEHAVIORRECORD_TYPE = 1, BEHAVIORRECORD_TIME = "1987/03/05 23:59:00" };
            Assert.True(BEHAVIORRECORDHelper.SynchroBEHAVIORRECORD(_transaction, record));
            // This second record falls one second after midnight on the next day.
            Assert.True(BEHAVIORRECORDHelper.SynchroBEHAVIORRECORD(_transaction, new BEHAVIORRECORDModel { USER_ID = user, BEHAVIORRECORD_TYPE = 2, SOURCE_PLATFORM = "app", BEHAVIORRECORD_TIME = "1987/03/06 00:00:01" }));

            int total = 0;
            Func<BEHAVIORRECORDModel, List<BEHAVIORRECORDModel>> find = p => BEHAVIORRECORDHelper.GetBEHAVIORRECORDList(_transaction, ref total, new SearchModel<BEHAVIORRECORDModel> { SearchParameter = p, PageIndex = 1, PageSize = 10 });
            // The non-numeric ",a" in USER_IDS is tolerated. Start and end on the same day keep
            // the 23:59 record and drop the 00:00:01 one, so the end covers the whole day.
            var found = Assert.Single(find(new BEHAVIORRECORDModel { USER_IDS = user + ",a", BEHAVIORRECORD_TIME_Start = "1987/03/05", BEHAVIORRECORD_TIME_End = "1987/03/05" }));
            Assert.Equal("商家甲", found.OWNERUNIT_NAME);
            Assert.Equal(new DateTime(1987, 3, 5, 23, 59, 0), DateTime.Parse(found.BEHAVIORRECORD_TIME));
            // Only the second record has a platform, and "app" is in the list.
            Assert.Equal(2, Assert.Single(find(new BEHAVIORRECORDModel { USER_IDS = user.ToString(), SOURCE_PLATFORMS = "app,web" })).BEHAVIORRECORD_TYPE);
            Assert.Single(find(new BEHAVIORRECORDModel { USER_IDS = user.ToString(), BEHAVIORRECORD_TYPES = "1" }));

            // Saving filled record.BEHAVIORRECORD_ID, which the delete uses.
            Assert.True(BEHAVIORRECORDHelper.DeleteBEHAVIORRECORD(_transaction, record.BEHAVIORRECORD_ID));
            // A missing record gives a model with a null id rather than null.
            Assert.Null(BEHAVIORRECORDHelper.GetBEHAVIORRECORDDetail(_transaction, record.BEHAVIORRECORD_ID.Value).BEHAVIORRECORD_ID);
            // Saving again with the deleted row's id returns false.
            Assert.False(BEHAVIORRECORDHelper.SynchroBEHAVIORRECORD(_transaction, record));
        }
    }
}
