/*
 * Tests USERAUTHORITYHelper's shop grants inside the fixture's shared transaction. A user is given
 * grants on shops in two areas. The paged list is expected to filter by user, area and shop id
 * lists and to add the user's name. One grant is then updated and deleted, and a second delete is
 * refused.
 */
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class USERAUTHORITYHelperTests
    {
        private readonly Transaction _transaction;

        public USERAUTHORITYHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void ShopGrantsAreListedByAreaWithTheUsersNameAndDeleted()
        {
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USER (USER_ID, USER_NAME) VALUES (9231001, 'u231')");
            // Shop 9231101 is in area 9231001 and shop 9231102 in area 9231002, so an area filter
            // can tell the two grants apart.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID) SELECT 9231101, 9231001 FROM DUAL UNION ALL SELECT 9231102, 9231002 FROM DUAL");
            var inArea = new USERAUTHORITYModel { USER_ID = 9231001, SERVERPARTSHOP_ID = 9231101 };
            Assert.True(USERAUTHORITYHelper.SynchroUSERAUTHORITY(_transaction, inArea));
            Assert.True(USERAUTHORITYHelper.SynchroUSERAUTHORITY(_transaction, new USERAUTHORITYModel { USER_ID = 9231001, SERVERPARTSHOP_ID = 9231102 }));

            int total = 0;
            // USER_IDS carries a non-numeric x, and the area filter 9231001 keeps only the grant
            // on shop 9231101.
            var grants = USERAUTHORITYHelper.GetUSERAUTHORITYList(_transaction, ref total, new SearchModel<USERAUTHORITYModel>
            {
                SearchParameter = new USERAUTHORITYModel { USER_IDS = "9231001,x", SERVERPART_IDS = "9231001" }, PageIndex = 1, PageSize = 10
            });
            var grant = Assert.Single(grants);
            Assert.Equal(9231101, grant.SERVERPARTSHOP_ID);
            // UserName is filled from T_USER for the granted user.
            Assert.Equal("u231", grant.UserName);
            // A shop-id filter holding only x matches no grant.
            Assert.Empty(USERAUTHORITYHelper.GetUSERAUTHORITYList(_transaction, ref total, new SearchModel<USERAUTHORITYModel>
            {
                SearchParameter = new USERAUTHORITYModel { USER_IDS = "9231001", SERVERPARTSHOP_IDS = "x" }, PageIndex = 1, PageSize = 10
            }));

            inArea.OWNERUNIT_ID = 9231;
            Assert.True(USERAUTHORITYHelper.SynchroUSERAUTHORITY(_transaction, inArea));
            // The OWNERUNIT_ID change was saved onto the existing grant, found by its
            // USERAUTHORITY_ID.
            Assert.Equal(9231, USERAUTHORITYHelper.GetUSERAUTHORITYDetail(_transaction, inArea.USERAUTHORITY_ID.Value).OWNERUNIT_ID);
            Assert.True(USERAUTHORITYHelper.DeleteUSERAUTHORITY(_transaction, inArea.USERAUTHORITY_ID));
            // After the delete, the detail object has a null id.
            Assert.Null(USERAUTHORITYHelper.GetUSERAUTHORITYDetail(_transaction, inArea.USERAUTHORITY_ID.Value).USERAUTHORITY_ID);
            // Deleting the same id a second time returns false.
            Assert.False(USERAUTHORITYHelper.DeleteUSERAUTHORITY(_transaction, inArea.USERAUTHORITY_ID));
        }
    }
}
