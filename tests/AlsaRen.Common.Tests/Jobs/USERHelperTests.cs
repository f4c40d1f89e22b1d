using System.Linq;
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

        [Fact]
        public void PhoneChangesOnlyWithAFreshSmsCodeAndDashboardAccessIsGrantedThenPartlyRevoked()
        {
            var user = new USERModel { USER_PASSPORT = "u9234sms", USER_NAME = "sms234", USER_PROVINCE = 9234, USER_PATTERN = 1000, USER_STATUS = 1 };
            string failure = "";
            Assert.True(USERHelper.SynchroUSER(_transaction, user, ref failure));
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_EXCHANGE.T_SMSIDENTITY (CELLPHONE_NUMBER, IDENTITY_CODE, IDENTITY_DATE) VALUES ('13900009234', '8421', SYSDATE)");
            Assert.False(USERHelper.ModifyUserMobilePhone(_transaction, new USERModel { USER_ID = user.USER_ID, USER_MOBILEPHONE = "13900009234", IDENTITY_CODE = "1111" }, ref failure));
            Assert.Equal("验证码不正确！", failure);
            Assert.False(USERHelper.AuthorAnalysis(_transaction, user.USER_ID.Value, true, "boss", ref failure));
            Assert.True(USERHelper.ModifyUserMobilePhone(_transaction, new USERModel { USER_ID = user.USER_ID, USER_MOBILEPHONE = "13900009234", IDENTITY_CODE = "8421" }, ref failure));
            Assert.Equal(user.USER_ID, Assert.Single(USERHelper.GetUserByPhoneNum(_transaction, "13900009234", 1000, 1)).USER_ID);

            const string modules = "SELECT B.MODULE_ID FROM MOBILESERVICE_PLATFORM.T_MEMBERSHIP A, MOBILESERVICE_PLATFORM.T_MODULEAUTHORITY B WHERE A.MEMBERSHIP_ID = B.MEMBERSHIP_ID AND A.MEMBERSHIP_MOBILEPHONE = '13900009234' AND A.OWNERUNIT_ID = 249 ORDER BY B.MODULE_ID";
            Assert.True(USERHelper.AuthorAnalysis(_transaction, user.USER_ID.Value, true, "boss", ref failure));
            Assert.True(USERHelper.AuthorAnalysis(_transaction, user.USER_ID.Value, true, "boss", ref failure));
            Assert.Equal(new object[] { 205m, 209m }, _transaction.ExecuteDataTable(modules).Rows.Cast<System.Data.DataRow>().Select(r => r[0]));
            Assert.True(USERHelper.AuthorAnalysis(_transaction, user.USER_ID.Value, false, "boss", ref failure));
            Assert.Equal(209m, Assert.Single(_transaction.ExecuteDataTable(modules).Rows.Cast<System.Data.DataRow>())[0]);
            Assert.Equal(3m, _transaction.ExecuteScalar("SELECT COUNT(1) FROM PLATFORM_FRAMEWORK.T_DATACHANGE WHERE TABLE_NAME = 'T_USER' AND TABLE_ID = " + user.USER_ID));
        }
    }
}
