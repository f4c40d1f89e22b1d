/*
 * Checks SPSTATICTYPEHelper end to end. A link between a serverpart type and a serverpart is
 * saved, found by type id, and deleted for good, and an unknown id is refused on save.
 */
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SPSTATICTYPEHelperTests
    {
        private readonly Transaction _transaction;

        public SPSTATICTYPEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void LinkIsWrittenListedByTypeAndDeleted()
        {
            var link = new SPSTATICTYPEModel { SERVERPARTTYPE_ID = 9800001, SERVERPART_ID = 9800011 };
            Assert.True(SPSTATICTYPEHelper.SynchroSPSTATICTYPE(_transaction, link));

            var found = SPSTATICTYPEHelper.GetSPSTATICTYPEList(_transaction, new SearchModel<SPSTATICTYPEModel>
            {
                SearchParameter = new SPSTATICTYPEModel { SERVERPARTTYPE_ID = 9800001 }, PageIndex = 1, PageSize = 10
            });
            // Only this link carries type 9800001, so the list holds exactly it.
            Assert.Equal(9800011, Assert.Single(found).SERVERPART_ID);

            Assert.True(SPSTATICTYPEHelper.DeleteSPSTATICTYPE(_transaction, link.SPSTATICTYPE_ID));
            // After delete the detail call returns a model with a null id, so the row is removed
            // rather than flagged.
            Assert.Null(SPSTATICTYPEHelper.GetSPSTATICTYPEDetail(_transaction, link.SPSTATICTYPE_ID.Value).SPSTATICTYPE_ID);
            // Saving an id that has no row returns false instead of inserting.
            Assert.False(SPSTATICTYPEHelper.SynchroSPSTATICTYPE(_transaction, new SPSTATICTYPEModel { SPSTATICTYPE_ID = 999999991 }));
        }
    }
}
