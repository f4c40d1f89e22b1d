using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class USERHelperTests
    {
        private readonly Transaction _transaction;

        public USERHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void NewUserGetsRolesShopsAndPassportPasswordThenChangesItAndIsDisabled()
        {
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_SYSTEMROLE (SYSTEMROLE_ID, SYSTEMROLE_NAME) VALUES (9234001, 'r234')");
            var user = new USERModel
            {
                USER_PASSPORT = "u9234pass", USER_NAME = "u234", USER_PROVINCE = 9234,
                SystemRoleList = new[] { 9234001 }, ServerpartShopList = new[] { 9234101, 9234102 }
            };
            string failure = "";
            Assert.True(USERHelper.SynchroUSER(_transaction, user, ref failure));
            Assert.NotNull(user.USER_ID);
            Assert.False(USERHelper.SynchroUSER(_transaction, new USERModel { USER_PASSPORT = "U9234PASS" }, ref failure));
            Assert.Equal("同步失败，账号已存在！", failure);

            var saved = USERHelper.GetUSERDetail(_transaction, user.USER_ID.Value, false);
            Assert.Equal(new[] { 9234001 }, saved.SystemRoleList);
            Assert.Equal(new[] { 9234101, 9234102 }, saved.ServerpartShopList);
            Assert.Equal((short)1000, saved.USER_PATTERN);
            Assert.Equal((short)1, saved.USER_STATUS);

            var change = new UserPassword { DataType = 1000, User_Id_Encrypted = saved.USER_ID_Encrypted, OriginPassword = "wrong", NewPassword = "n3w" };
            Assert.False(USERHelper.ModifyUserPassword(_transaction, change, ref failure));
            change.OriginPassword = "u9234pass";
            Assert.True(USERHelper.ModifyUserPassword(_transaction, change, ref failure));
            change.OriginPassword = "n3w";
            Assert.True(USERHelper.ModifyUserPassword(_transaction, change, ref failure));

            user.ServerpartShopList = new int[0];
            Assert.True(USERHelper.SynchroUSER(_transaction, user, ref failure));
            Assert.Empty(USERHelper.GetUSERDetail(_transaction, user.USER_ID.Value, false).ServerpartShopList);
            Assert.True(USERHelper.DeleteUSER(_transaction, user.USER_ID));
            Assert.Equal((short)0, USERHelper.GetUSERDetail(_transaction, user.USER_ID.Value, false).USER_STATUS);
        }
    }
}
