/*
 * Tests PATROLDETAILHelper end to end. A patrol detail is saved and gets an id. It is then found
 * by patrol id plus a partial keyword on PATROL_POSITION, with its index and record time intact to
 * the second. Finally it is soft-deleted to state 0, while delete and save on an id with no row
 * both report false.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class PATROLDETAILHelperTests
    {
        private readonly Transaction _transaction;

        public PATROLDETAILHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void PatrolDetailIsWrittenFoundAndSoftDeleted()
        {
            // RECORD_DATE carries minutes and seconds, so the read-back checks that the time is
            // kept and not just the date.
            var model = new PATROLDETAILModel { PATROL_ID = 9000140, PATROL_POSITION = "toilet", PATROLDETAIL_INDEX = 2, PATROLDETAIL_STATE = 1, RECORD_DATE = new DateTime(2024, 7, 8, 9, 10, 11) };
            Assert.True(PATROLDETAILHelper.SynchroPATROLDETAIL(_transaction, model));
            Assert.NotNull(model.PATROLDETAIL_ID);

            int total = 0;
            // The keyword Value toi is a partial match on toilet in the field named by Key.
            PATROLDETAILModel row = Assert.Single(PATROLDETAILHelper.GetPATROLDETAILList(_transaction, ref total, new SearchModel<PATROLDETAILModel>
            {
                SearchParameter = new PATROLDETAILModel { PATROL_ID = 9000140 }, keyWord = new KeyWord { Key = "PATROL_POSITION", Value = "toi" }, PageIndex = 1, PageSize = 10
            }));
            Assert.Equal((short)2, row.PATROLDETAIL_INDEX);
            Assert.Equal(new DateTime(2024, 7, 8, 9, 10, 11), row.RECORD_DATE);

            Assert.True(PATROLDETAILHelper.DeletePATROLDETAIL(_transaction, model.PATROLDETAIL_ID));
            // The deleted row stays readable, with PATROLDETAIL_STATE set to 0.
            Assert.Equal((short)0, PATROLDETAILHelper.GetPATROLDETAILDetail(_transaction, model.PATROLDETAIL_ID.Value).PATROLDETAIL_STATE);
            Assert.False(PATROLDETAILHelper.DeletePATROLDETAIL(_transaction, -9000140));
            Assert.False(PATROLDETAILHelper.SynchroPATROLDETAIL(_transaction, new PATROLDETAILModel { PATROLDETAIL_ID = -9000140 }));
        }
    }
}
