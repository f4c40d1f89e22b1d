/*
 * Exercises the user helper against the shared database: saving users with roles and shops,
 * rejecting duplicate passports, changing passwords, and soft-deleting users. Other tests change a
 * user's phone only after an SMS code check and then grant and revoke mobile module access tied to
 * that phone. One test lists users by type, role and service area. Another grants and revokes
 * revenue push for the user's areas. The last edits a user's own info by encrypted id and refills
 * missing passwords from the passport. Several steps depend on earlier ones, such as the save
 * filling USER_ID and the phone change having to come before access is granted.
 */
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
            // The save writes the new key back into user.USER_ID, which every later call uses.
            Assert.True(USERHelper.SynchroUSER(_transaction, user, ref failure));
            Assert.NotNull(user.USER_ID);
            // The same passport in upper case is refused, so the duplicate check ignores case; the
            // reason comes back through failure.
            Assert.False(USERHelper.SynchroUSER(_transaction, new USERModel { USER_PASSPORT = "U9234PASS" }, ref failure));
            Assert.Equal("同步失败，账号已存在！", failure);

            var saved = USERHelper.GetUSERDetail(_transaction, user.USER_ID.Value, false);
            Assert.Equal(new[] { 9234001 }, saved.SystemRoleList);
            Assert.Equal(new[] { 9234101, 9234102 }, saved.ServerpartShopList);
            // USER_PATTERN and USER_STATUS were not set on the model, yet they read back as 1000
            // and 1.
            Assert.Equal((short)1000, saved.USER_PATTERN);
            Assert.Equal((short)1, saved.USER_STATUS);

            // The encrypted id comes from the detail. A wrong original password is refused.
            var change = new UserPassword { DataType = 1000, User_Id_Encrypted = saved.USER_ID_Encrypted, OriginPassword = "wrong", NewPassword = "n3w" };
            Assert.False(USERHelper.ModifyUserPassword(_transaction, change, ref failure));
            // No password was given at creation, so the current one is expected to equal the
            // passport.
            change.OriginPassword = "u9234pass";
            Assert.True(USERHelper.ModifyUserPassword(_transaction, change, ref failure));
            change.OriginPassword = "n3w";
            // Passing "n3w" as the original succeeds only if the previous change was stored.
            Assert.True(USERHelper.ModifyUserPassword(_transaction, change, ref failure));

            // Saving again with an empty shop array removes every shop link.
            user.ServerpartShopList = new int[0];
            Assert.True(USERHelper.SynchroUSER(_transaction, user, ref failure));
            Assert.Empty(USERHelper.GetUSERDetail(_transaction, user.USER_ID.Value, false).ServerpartShopList);
            Assert.True(USERHelper.DeleteUSER(_transaction, user.USER_ID));
            // Deleting sets USER_STATUS to 0, and the row can still be read.
            Assert.Equal((short)0, USERHelper.GetUSERDetail(_transaction, user.USER_ID.Value, false).USER_STATUS);
        }

        [Fact]
        public void PhoneChangesOnlyWithAFreshSmsCodeAndDashboardAccessIsGrantedThenPartlyRevoked()
        {
            var user = new USERModel { USER_PASSPORT = "u9234sms", USER_NAME = "sms234", USER_PROVINCE = 9234, USER_PATTERN = 1000, USER_STATUS = 1 };
            string failure = "";
            Assert.True(USERHelper.SynchroUSER(_transaction, user, ref failure));
            // SYSDATE stamps the code as just issued. The call with 1111 is refused and leaves the
            // phone unset.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_EXCHANGE.T_SMSIDENTITY (CELLPHONE_NUMBER, IDENTITY_CODE, IDENTITY_DATE) VALUES ('13900009234', '8421', SYSDATE)");
            Assert.False(USERHelper.ModifyUserMobilePhone(_transaction, new USERModel { USER_ID = user.USER_ID, USER_MOBILEPHONE = "13900009234", IDENTITY_CODE = "1111" }, ref failure));
            Assert.Equal("验证码不正确！", failure);
            // Granting analysis access fails while the user has no phone number.
            Assert.False(USERHelper.AuthorAnalysis(_transaction, user.USER_ID.Value, true, "boss", ref failure));
            Assert.True(USERHelper.ModifyUserMobilePhone(_transaction, new USERModel { USER_ID = user.USER_ID, USER_MOBILEPHONE = "13900009234", IDENTITY_CODE = "8421" }, ref failure));
            Assert.Equal(user.USER_ID, Assert.Single(USERHelper.GetUserByPhoneNum(_transaction, "13900009234", 1000, 1)).USER_ID);

            // Reads the module ids of the membership that has this phone under owner unit 249, in
            // order.
            const string modules = "SELECT B.MODULE_ID FROM MOBILESERVICE_PLATFORM.T_MEMBERSHIP A, MOBILESERVICE_PLATFORM.T_MODULEAUTHORITY B WHERE A.MEMBERSHIP_ID = B.MEMBERSHIP_ID AND A.MEMBERSHIP_MOBILEPHONE = '13900009234' AND A.OWNERUNIT_ID = 249 ORDER BY B.MODULE_ID";
            Assert.True(USERHelper.AuthorAnalysis(_transaction, user.USER_ID.Value, true, "boss", ref failure));
            // A second grant must not add rows: exactly modules 205 and 209 are expected.
            Assert.True(USERHelper.AuthorAnalysis(_transaction, user.USER_ID.Value, true, "boss", ref failure));
            Assert.Equal(new object[] { 205m, 209m }, _transaction.ExecuteDataTable(modules).Rows.Cast<System.Data.DataRow>().Select(r => r[0]));
            // Revoking removes module 205 and leaves 209.
            Assert.True(USERHelper.AuthorAnalysis(_transaction, user.USER_ID.Value, false, "boss", ref failure));
            Assert.Equal(209m, Assert.Single(_transaction.ExecuteDataTable(modules).Rows.Cast<System.Data.DataRow>())[0]);
            // Exactly three change records for this user are expected after the calls above.
            Assert.Equal(3m, _transaction.ExecuteScalar("SELECT COUNT(1) FROM PLATFORM_FRAMEWORK.T_DATACHANGE WHERE TABLE_NAME = 'T_USER' AND TABLE_ID = " + user.USER_ID));
        }

        [Fact]
        public void UsersAreListedByRoleAndByServiceAreaAsTheirPatternGrantsIt()
        {
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_SYSTEMROLE (SYSTEMROLE_ID, SYSTEMROLE_NAME) VALUES (9234601, 'r6')");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME, SERVERPART_CODE) VALUES (9234601, 'sp6', '923461')");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPNAME) VALUES (9234601, 9234601, 'shop6')");
            string failure = "";
            // The shop user, with pattern 2000, reaches area 9234601 through its shop link.
            var shopUser = new USERModel { USER_PASSPORT = "u9234shop", USER_NAME = "shop234", USERTYPE_ID = 9234, USER_PATTERN = 2000, USER_STATUS = 1, ServerpartShopList = new[] { 9234601 }, SystemRoleList = new[] { 9234601 } };
            // The owner user, with pattern 1000, reaches the area through USER_CITYAUTHORITY,
            // which holds that area's code 923461.
            var ownerUser = new USERModel { USER_PASSPORT = "u9234own", USER_NAME = "own234", USERTYPE_ID = 9234, USER_PATTERN = 1000, USER_STATUS = 1, USER_CITYAUTHORITY = "923461" };
            Assert.True(USERHelper.SynchroUSER(_transaction, shopUser, ref failure));
            Assert.True(USERHelper.SynchroUSER(_transaction, ownerUser, ref failure));
            // Joins the names of matching users in USER_ID order, so the shop user comes first.
            System.Func<USERModel, string> names = p => string.Join(",", USERHelper.GetUSERList(_transaction, new SearchModel<USERModel> { SearchParameter = p, PageIndex = 1, PageSize = 10, SortStr = "USER_ID" }).Select(u => u.USER_NAME));
            Assert.Equal("shop234,own234", names(new USERModel { UserTypeIds = "9234" }));
            Assert.Equal("shop234", names(new USERModel { SYSTEMROLE_IDS = "9234601" }));
            // With pattern 2000 the area filter matches through shops and finds only the shop
            // user; with pattern 1000 it matches through the city authority code and finds only
            // the owner.
            Assert.Equal("shop234", names(new USERModel { USER_PATTERN = 2000, ServerpartIds = "9234601" }));
            Assert.Equal("own234", names(new USERModel { USER_PATTERN = 1000, ServerpartIds = "9234601" }));
        }

        // Revenue push is granted on the owner's province account for the user's service areas, then revoked.
        [Fact]
        public void RevenuePushIsGrantedForTheUsersServiceAreasThenRevoked()
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME, SERVERPART_CODE) VALUES (9234701, 'sp7', '923471')");
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_WECHATPUBLICSIGN (WECHATPUBLICSIGN_ID, WECHATPUBLICSIGN_CODE) VALUES (9234701, 'p9237')");
            // Two push modules hang off one public account, but the detail query looks only at
            // RS7.
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_PUSHMODULE (PUSHMODULE_ID, PUSHMODULE_CODE, PUSHMODULE_NUM, WECHATPUBLICSIGN_ID) VALUES (9234700, 'NO7', 'NewOrder', 9234701), (9234701, 'RS7', 'RevenueSend', 9234701)");
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_RTWECHATPUSH (RTWECHATPUSH_ID, MOBILEPHONE_NUMBER, WECHAT_OPENID, WECHATPUBLICSIGN_ID) VALUES (9234701, '13900009237', 'oid7', 9234701)");
            // The phone matches the push row set up above, USER_CITYAUTHORITY 923471 is the code
            // of area 9234701, and province 9237 is the PROVINCE_CODE the detail query filters on.
            var user = new USERModel { USER_PASSPORT = "u9234push", USER_NAME = "push234", USER_PROVINCE = 9237, USER_PATTERN = 1000, USER_STATUS = 1, USER_CITYAUTHORITY = "923471", USER_MOBILEPHONE = "13900009237" };
            string failure = "";
            Assert.True(USERHelper.SynchroUSER(_transaction, user, ref failure));
            const string detail = "SELECT SERVERPART_IDS FROM MOBILESERVICE_PLATFORM.T_RTWECAHTPUSHDTAIL WHERE RTWECHATPUSH_ID = 9234701 AND GROUP_TYPE = 1010 AND PUSH_MODULE = 'RS7' AND PROVINCE_CODE = 9237";
            // With no group or id list given, a row of group 1010 is written whose area ids,
            // 9234701, come from the user's city authority code.
            Assert.True(USERHelper.AuthorPush(_transaction, user.USER_ID.Value, true, "boss", null, null, ref failure));
            Assert.Equal("9234701", _transaction.ExecuteScalar(detail));
            // An explicit id list replaces the stored ids instead of adding to them.
            Assert.True(USERHelper.AuthorPush(_transaction, user.USER_ID.Value, true, "boss", 1010, "9234701,9234702", ref failure));
            Assert.Equal("9234701,9234702", _transaction.ExecuteScalar(detail));
            Assert.True(USERHelper.GetUSERDetail(_transaction, user.USER_ID.Value).PushPermission);
            // Revoking deletes the detail row.
            Assert.True(USERHelper.AuthorPush(_transaction, user.USER_ID.Value, false, "boss", null, null, ref failure));
            Assert.Empty(_transaction.ExecuteDataTable(detail).Rows);
        }

        [Fact]
        public void OwnInfoIsEditedByEncryptedIdAndMissingPasswordsBecomeThePassport()
        {
            var user = new USERModel { USER_PASSPORT = "u9234info", USER_NAME = "info234" };
            string failure = "";
            Assert.True(USERHelper.SynchroUSER(_transaction, user, ref failure));
            string encrypted = USERHelper.GetUSERDetail(_transaction, user.USER_ID.Value, false).USER_ID_Encrypted;
            // The user is found through the encrypted id alone. USER_NAME is not in this model,
            // yet it is expected to keep its saved value.
            Assert.True(USERHelper.ModifyUserInfo(_transaction, new USERModel { USER_ID_Encrypted = encrypted, USER_PASSWORD = "mine", USER_DESC = "desk" }));
            var saved = USERHelper.GetUSERDetail(_transaction, user.USER_ID.Value, false);
            Assert.Equal("info234", saved.USER_NAME);
            Assert.Equal("desk", saved.USER_DESC);
            var change = new UserPassword { DataType = 1000, User_Id_Encrypted = encrypted, OriginPassword = "mine", NewPassword = "n" };
            // Succeeds with "mine", so the info edit stored the password.
            Assert.True(USERHelper.ModifyUserPassword(_transaction, change, ref failure));

            _transaction.ExecuteNonQuery("UPDATE PLATFORM_FRAMEWORK.T_USER SET USER_PASSWORD = NULL WHERE USER_ID = " + user.USER_ID);
            // CreateUserPassword is expected to fill the emptied password with the passport, which
            // the next change uses as the original.
            Assert.True(USERHelper.CreateUserPassword(_transaction));
            change.OriginPassword = "u9234info";
            Assert.True(USERHelper.ModifyUserPassword(_transaction, change, ref failure));
        }
    }
}
